/*
 * Defines bench test cases on the UserProgram partial class, each marked with IxvotorTestCase and
 * taking the flow runner context. The PMU cases step through the pin-set fields PmuPinNames1 to
 * PmuPinNames4 in turn. For each set they switch the relay to Write, force at 0.0 twice, measure
 * under a label, force again, and switch back to Read. The DPS cases act on allDpsPins at once.
 * They call DpsForce0V, set a relay state, force in the FVMI or FVMV mode, measure, call
 * DpsForce0V again and read temperature. Every case ends with BinHandle(context), so all of its
 * Force and Measure calls come before it.
 */
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Relay;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Model.Dps;

namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        #region Relay && PMU Test Item
        /// <summary>
        /// Runs the four-block pin-set sequence with IRange_20uA in every Force call. The other
        /// three PMU cases repeat this body line for line, changing only the current range and the
        /// range part of each Measure label.
        /// </summary>
        [IxvotorTestCase()]
        public void PMU_FVMI_20uA(IFlowRunnerContext context)
        {
            // The case name is logged before any relay or PPMU call, so every log entry this case
            // produces follows this marker.
            LogRawText("PMU_FVMI_20uA");

            /*---------sub test items---------*/
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);
            // The relay is put in Read once before the first block, and each block opens with
            // Write and closes with Read. Each pin set is therefore forced and measured between a
            // Write and a Read switch, and the relay is in Read when BinHandle runs.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            // First force on the set: mode FVMI at 0.0, this case's current range, VRange_8V. The
            // trailing arguments CLAMP_VALUE, 1.0, 1920, 0.0 are identical in all 48 PMU Force
            // calls of the file (4 cases × 4 blocks × 3 forces), so changing one of them
            // consistently means editing all 48.
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            // The second force keeps every argument except the mode, which becomes FVMV. Being the
            // last Force before Measure, it sets the mode the pins are in when measured.
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            // The Delay(10) calls sit on both sides of Measure, so the read happens 10 delay units
            // after the last force and the next force starts 10 units after the read.
            Delay(10);
            // The label is "API_" plus the case name plus the pin-set field name. Each label
            // occurs once in the file, so the 16 PMU measurements (4 ranges × 4 sets) stay apart.
            // The arguments true, 1 and 0.0 are the same in every PMU Measure call.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMI_20uA_PmuPinNames1", 1, 0.0);
            Delay(10);
            // After measuring, the set is forced back to FVMI at 0.0 in the same range, so it
            // leaves the block in the mode its first force used.
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            // Switching back to Read ends the block; the next block's Write starts the following
            // pin set from that state.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            // Second block, the same six steps on PmuPinNames2, with the label ending in
            // PmuPinNames2.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMI_20uA_PmuPinNames2", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            // Third block, for PmuPinNames3.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMI_20uA_PmuPinNames3", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            // Fourth and last block, for PmuPinNames4. Its closing Read is the relay state left
            // for BinHandle.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMI_20uA_PmuPinNames4", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_20uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);

            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Same sequence as PMU_FVMI_20uA, with IRange_200uA in all twelve Force calls and labels
        /// carrying 200uA.
        /// </summary>
        [IxvotorTestCase()]
        public void PMU_FVMI_200uA(IFlowRunnerContext context)
        {
            LogRawText("PMU_FVMI_200uA");

            /*---------sub test items---------*/
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);
            // Each block again brackets one pin set between Write and Read; only the range
            // argument differs from the 20uA case.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            // The label "API_PMU_FVMI_200uA_PmuPinNames1" differs from the 20uA case's label only
            // in the range part, which keeps the two cases' results apart.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMI_200uA_PmuPinNames1", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMI_200uA_PmuPinNames2", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMI_200uA_PmuPinNames3", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMI_200uA_PmuPinNames4", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);

            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Same sequence with IRange_2mA in every Force call and labels carrying 2mA.
        /// </summary>
        [IxvotorTestCase()]
        public void PMU_FVMI_2mA(IFlowRunnerContext context)
        {
            LogRawText("PMU_FVMI_2mA");

            /*---------sub test items---------*/
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            // As in the other PMU cases, this measurement follows the FVMV force and is bracketed
            // by the two Delay(10) calls.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMI_2mA_PmuPinNames1", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMI_2mA_PmuPinNames2", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMI_2mA_PmuPinNames3", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMI_2mA_PmuPinNames4", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);

            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Same sequence with IRange_60mA, the widest range these PMU cases use; labels carry 60mA.
        /// </summary>
        [IxvotorTestCase()]
        public void PMU_FVMI_60mA(IFlowRunnerContext context)
        {
            LogRawText("PMU_FVMI_60mA");

            /*---------sub test items---------*/
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            // The measurement label for set 1 in the 60mA case. A fifth range would need a new
            // method of this shape with its own range and labels.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMI_60mA_PmuPinNames1", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMI_60mA_PmuPinNames2", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMI_60mA_PmuPinNames3", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);


            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Write);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMI_60mA_PmuPinNames4", 1, 0.0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMI, PpmuIRange.IRange_60mA, VRange.VRange_8V, CLAMP_VALUE, 1.0, 1920, 0.0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.Read);

            /*-----------------BIN------------------*/
            BinHandle(context);
        }
        #endregion

        #region Relay && DPS Test Item

        /// <summary>
        /// Single-pass DPS case: relay Relay_1A, FVMI at 0 with IRange_3A and VRange_8V, one
        /// Measure labelled "API_DPS_FVMI_1A".
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMI_1A(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMI_1A");
            // DpsForce0V is called before the relay changes and again after the measurement. Every
            // DPS case and pass in the file follows this order, so each relay switch comes after a
            // DpsForce0V call.
            DpsForce0V(context);
            // Unlike the PMU cases, the relay is set once for the whole allDpsPins group instead
            // of per pin set.
            DPS.Relay(allDpsPins, DpsRelayState.Relay_1A);
            Delay(10);

            // Relay_1A is paired with IRange_3A. Each DPS case chooses the relay state and the
            // current range separately, so the two must be changed together.
            DPS.Force(allDpsPins, 0, DpsMode.FVMI, DpsIRange.IRange_3A, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMI模式，需要设置合理的Clamp范围
            Delay(10);
            // One Measure call covers all DPS pins under a single label. The 1 is the same in
            // every DPS Measure call.
            DPS.Measure(allDpsPins, true, "API_DPS_FVMI_1A", 1);
            Delay(10);
            DpsForce0V(context);
            // ReadTemperature is called as a statement after the return to DpsForce0V, so nothing
            // it returns is kept by this method.
            DPS.ReadTemperature();

            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Same shape as DPS_FVMI_1A, with relay Relay_60mA and current range IRange_200mA.
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMI_60mA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMI_60mA");
            DpsForce0V(context);//FORCE 0V
            DPS.Relay(allDpsPins, DpsRelayState.Relay_60mA);//Switch RELAY 60mA
            Delay(10);

            // The forced value stays 0 and VRange_8V is kept; only the current range and relay
            // state differ from the 1A case.
            DPS.Force(allDpsPins, 0, DpsMode.FVMI, DpsIRange.IRange_200mA, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMI模式，需要设置合理的Clamp范围
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMI_60mA", 1);
            Delay(10);
            DpsForce0V(context);//FORCE 0V
            DPS.ReadTemperature();//温度
            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// FVMI case labelled 2mA. It uses relay state Relay_2uA, applied by two identical calls,
        /// and current range IRange_20mA.
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMI_2mA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMI_2mA");
            DpsForce0V(context);//FORCE 0V
            DPS.Relay(allDpsPins, DpsRelayState.Relay_2uA);//Switch RELAY 2uA
            DPS.Relay(allDpsPins, DpsRelayState.Relay_2uA);//Switch RELAY 2uA
            Delay(10);

            // The four cases that use Relay_2uA pair it with different current ranges: 2mA with
            // IRange_20mA, 200uA with IRange_2mA, 20uA with IRange_200uA and 5uA with IRange_2uA.
            DPS.Force(allDpsPins, 0, DpsMode.FVMI, DpsIRange.IRange_20mA, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMI模式，需要设置合理的Clamp范围
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMI_2mA", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();//温度
            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Same shape with Relay_2uA and IRange_2mA; labelled 200uA.
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMI_200uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMI_200uA");
            DpsForce0V(context);//FORCE 0V
            DPS.Relay(allDpsPins, DpsRelayState.Relay_2uA);//Switch RELAY 2uA
            Delay(10);

            DPS.Force(allDpsPins, 0, DpsMode.FVMI, DpsIRange.IRange_2mA, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMI模式，需要设置合理的Clamp范围
            Delay(10);
            // The label matches the method name, as in the other single-pass DPS cases.
            DPS.Measure(allDpsPins, true, "API_DPS_FVMI_200uA", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Same shape with Relay_2uA and IRange_200uA; labelled 20uA.
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMI_20uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMI_20uA");
            DpsForce0V(context);//FORCE 0V
            DPS.Relay(allDpsPins, DpsRelayState.Relay_2uA);//Switch RELAY 2uA
            Delay(10);

            DPS.Force(allDpsPins, 0, DpsMode.FVMI, DpsIRange.IRange_200uA, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMI模式，需要设置合理的Clamp范围
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMI_20uA", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Same shape with Relay_2uA and IRange_2uA, the smallest current range used in this file;
        /// labelled 5uA.
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMI_5uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMI_5uA");
            DpsForce0V(context);//FORCE 0V
            DPS.Relay(allDpsPins, DpsRelayState.Relay_2uA);//Switch RELAY 2uA
            Delay(10);

            // Only the current range differs from the 20uA case; the relay state, forced value and
            // voltage range are unchanged.
            DPS.Force(allDpsPins, 0, DpsMode.FVMI, DpsIRange.IRange_2uA, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMI模式，需要设置合理的Clamp范围
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMI_5uA", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();//温度
            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Two passes in one case, at 3.3 and then 12 in FVMV mode, both with Relay_1A and
        /// IRange_3A. Each pass is fully bracketed by DpsForce0V before and DpsForce0V plus
        /// ReadTemperature after, and BinHandle runs only once, after both passes.
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMV_1A(IFlowRunnerContext context)
        {
            // The log text adds the voltage ("_3.3V") to the case name, so the two passes are told
            // apart in the log.
            LogRawText("DPS_FVMV_1A_3.3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.Relay_1A);//Switch RELAY 1A
            Delay(10);

            // The first pass forces 3.3 in FVMV mode on the 8 V range with the same current range
            // as DPS_FVMI_1A.
            DPS.Force(allDpsPins, 3.3, DpsMode.FVMV, DpsIRange.IRange_3A, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMV模式，需要设置合理的Clamp范围
            Delay(10);
            // The 3.3 V label has no voltage suffix, while the second pass's label ends in "_12V".
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_1A", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();//温度

            LogRawText("DPS_FVMV_1A_12V");
            // DpsForce0V runs again here right after the first pass's DpsForce0V and temperature
            // read, and the relay is reselected to the same Relay_1A. The second pass thus repeats
            // the full opening sequence.
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.Relay_1A);//Switch RELAY 1A
            Delay(10);

            // 12 V is requested here, so the voltage range is the 16 V one, not the 8 V range of the
            // 3.3 V pass.
            DPS.Force(allDpsPins, 12, DpsMode.FVMV, DpsIRange.IRange_3A, VRange.VRange_16Vol, CLAMP_VALUE, 0);//设置为FVMV模式，需要设置合理的Clamp范围
            Delay(10);
            // The separate label keeps the 12 V result apart from the 3.3 V result of the same
            // case.
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_1A_12V", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();//温度
            /*-----------------BIN------------------*/
            BinHandle(context);
        }

        /// <summary>
        /// Two FVMV passes at 3 and then 12 with Relay_60mA and IRange_200mA. They follow the same
        /// bracketing as DPS_FVMV_1A.
        /// </summary>
        [IxvotorTestCase()]
        public void DPS_FVMV_60mA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_60mA_3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.Relay_60mA);//Switch RELAY 60mA
            Delay(10);

            // This first pass forces 3, not the 3.3 of DPS_FVMV_1A, on VRange_8V.
            DPS.Force(allDpsPins, 3, DpsMode.FVMV, DpsIRange.IRange_200mA, VRange.VRange_8V, CLAMP_VALUE, 0);//设置为FVMV模式，需要设置合理的Clamp范围
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_60mA", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();//温度

            LogRawText("DPS_FVMV_60mA_12V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.Relay_60mA);//Switch RELAY 60mA
            Delay(10);

            // As in the 1A case, the 12 V pass uses VRange_16Vol instead of VRange_8V; the current
            // range and relay state are unchanged.
            DPS.Force(allDpsPins, 12, DpsMode.FVMV, DpsIRange.IRange_200mA, VRange.VRange_16Vol, CLAMP_VALUE, 0);//设置为FVMV模式，需要设置合理的Clamp范围
            Delay(10);
            // The label ends in "_12V" to keep it apart from "API_DPS_FVMV_60mA" of the 3 V pass.
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_60mA_12V", 1);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();//温度
            /*-----------------BIN------------------*/
            BinHandle(context);
        }
        #endregion
    }
}
