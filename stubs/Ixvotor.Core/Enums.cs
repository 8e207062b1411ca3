// Stand-in for the tester SDK's enumerations: each lists the names the test program uses.
namespace Ixvotor.Core.Model.Enums
{
    public enum VRange { AUTO, Auto, NR2V5, On, RANGE1, RANGE_8V, RangeG2V, V16V, V7, V8, VRange_16Vol, VRange_8V, V_6P00, _2V }

    public enum FmtMode { NRZ }

    public enum NodeType { SingleCase, PublicFlowEnd }
}

namespace Ixvotor.Core.Model.Ppmu
{
    public enum PpmuMode { ADCV, CURRENT_COMPARE, FI, FIMV, FV, FVMI, FVMV, HIGH_IMPEDANCE, HiZ, INTV, SIMV, SVMC, VFIM, VFVM, VOLTAGE_COMPARE, VOVEX, Voltage }

    public enum PpmuIRange
    {
        EXT, I100mA, I200UA, I200uA, I20UA, I20uA, I2MA, I2mA, I5UA, I5uA, I64MA, IRange60mA, IRange_200uA, IRange_20uA, IRange_2mA,
        IRange_60mA, I_200mA, I_200uA, I_2mA, RANGE1, R_200uA, R_2mA, Range200uA, Range2mA, Range5uA, RangeExt, Use2000000uA2MA, Use2000uA, Use200uA
    }
}

namespace Ixvotor.Core.Model.Dps
{
    public enum DpsMode { FIMV, FVMI, FVMV }

    public enum DpsIRange { IRange200uA, IRange20uA, IRange2mA, IRange5uA, IRange60mA, IRange_200mA, IRange_200uA, IRange_20mA, IRange_2mA, IRange_2uA, IRange_3A, I_10mA }

    public enum DpsRelayState { IRange1, On, Relay_1A, Relay_2uA, Relay_60mA }
}

namespace Ixvotor.Core.Model.Relay
{
    public enum RelayMode
    {
        ALWAYS, AllPmuOff, BIN_DISABLE, BoundaryScan, CONNECT, DISCONNECT, IFV, InitState, InstrumentOnly, KL, NORMAL, OFF, OSC, Off,
        PPMU_LOAD, RELAY, RElayOff, Read, SELECT_PMU, VARS1, VARS3, Write
    }

    public enum RelayState { HighCurrent, IFV, K7, ON, PPMU, Pmu }
}

namespace Ixvotor.Core.Model.Pattern
{
    public enum CompareMode { CompareLow }

    public enum OpCode { JMPM_FFF }
}
