/*
 * Two tester test cases run the same force-voltage, measure-voltage sweep through the PPMU, one on
 * the 200 uA current range and one on the 20 uA range. Each sweep steps through four pin groups at
 * a 3 V target and then again at a 12 V target, so each method takes eight labelled measurements.
 * For every group the relays are switched, the pins are forced to 0 V and then to the target, the
 * value is measured, and the pins are forced back to 0 V before the next group. A temperature read
 * closes each voltage pass, and the binning call comes last.
 */
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Relay;
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model.Ppmu;
using System.Diagnostics;
namespace Ixvotor.User.Program
{
    public partial class UserProgram:IxvotorCode
    {
        /// <summary>
        /// Test case for the 200 uA range. Every Force call passes the same range, voltage range,
        /// clamp and trailing arguments, so only the pin group and the forced voltage change
        /// between calls.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_200uA(IFlowRunnerContext context)
        {
            // The raw log marker separates the 3 V pass from the 12 V pass that follows in the
            // same output.
            LogRawText("PMU_FVMV_200uA_3v");
            // The two relay modes are switched in this order before each of the eight pin-group
            // blocks in this method. The same chained call opens every block, so any change to the
            // relay setup has to be made at all eight sites.
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            // Forcing 0 V first means the group always starts the step to the target voltage from
            // zero, even if a previous block or test left it elsewhere.
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            // Same call as the line above except for the 3.0 V level. Keeping the two calls
            // identical apart from the level means only the voltage changes at this step.
            PPMU.Force(PmuPinNames1,3.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            // The delay before measuring gives the forced level time to settle. The second delay
            // after measuring does the same before the pins are returned to 0 V.
            Delay(10);
            // The label string is what identifies this reading among the eight taken here. In the
            // 3 V pass the labels end in the group name, and in the 12 V pass they use a PPN
            // prefix with a 12V suffix, so labels stay distinct across both passes.
            PPMU.Measure(PmuPinNames1,true, "API_PMU_FVMV_200uA_PmuPinNames1");
            Delay(10);
            // Returning the group to 0 V after each measurement keeps the next group's block from
            // starting while this one is still held at the target.
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames2,3.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames2,true, "API_PMU_FVMV_200uA_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames3,3.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames3,true, "API_PMU_FVMV_200uA_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames4,3.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames4,true, "API_PMU_FVMV_200uA_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            // After the fourth group only the first relay mode is switched, unlike the paired
            // switch at the start of each block.
            RELAY.Switch(RelayMode.VARS1);
            // A temperature reading is taken once per voltage pass, after all four groups are
            // measured.
            PPMU.ReadTemperature();
            // The 12 V pass repeats the 3 V block structure call for call. Only the forced level
            // and the measurement labels differ.
            LogRawText("PMU_FVMV_200uA_12v");
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            // 12.0 V is passed with the same voltage-range argument used for the 3 V pass.
            PPMU.Force(PmuPinNames1,12.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames1,true, "API_PMU_FVMV_200uA_PPN1_12V");
            Delay(10);
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames2,12.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames2,true, "API_PMU_FVMV_200uA_PPN2_12V");
            Delay(10);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames3,12.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames3,true, "API_PMU_FVMV_200uA_PPN3_12V");
            Delay(10);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames4,12.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames4,true, "API_PMU_FVMV_200uA_PPN4_12V");
            Delay(10);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I200uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1);
            PPMU.ReadTemperature();
            // Binning runs only after both passes and both temperature reads. Any new measurement
            // has to be placed before this call to take part in it.
            BinHandle(context);
        }
        /// <summary>
        /// Test case for the 20 uA range, with the same structure, levels, delays and labels
        /// pattern as the 200 uA case but using the I20uA current range in every Force call.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_20uA(IFlowRunnerContext context)
        {
            // The log markers here write the V suffix in upper case, unlike the lower-case 3v used
            // in the 200 uA case.
            LogRawText("PMU_FVMV_20uA_3V");
            // The first block uses the chained relay call. Later blocks in this method issue the
            // same two switches as separate statements in the same order.
            RELAY.Switch(RelayMode.VARS1).Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames1,3.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames1,true, "API_PMU_FVMV_20uA_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            // These two separate calls issue the same relay switches as the chained form used in
            // the first block.
            RELAY.Switch(RelayMode.VARS1);
            RELAY.Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames2,3.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames2,true, "API_PMU_FVMV_20uA_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1);
            RELAY.Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames3,3.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames3,true, "API_PMU_FVMV_20uA_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1);
            RELAY.Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames4,3.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames4,true, "API_PMU_FVMV_20uA_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            // As in the 200 uA case, only the first relay mode is switched after the fourth group.
            // The 12 V pass then switches that mode again before switching the second.
            RELAY.Switch(RelayMode.VARS1);
            PPMU.ReadTemperature();
            LogRawText("PMU_FVMV_20uA_12V");
            RELAY.Switch(RelayMode.VARS1);
            RELAY.Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            // Forcing 12.0 V here uses the I20uA range, so this block and its 200 uA counterpart
            // differ only in the current range and the measurement label.
            PPMU.Force(PmuPinNames1,12.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames1,true, "API_PMU_FVMV_20uA_PPN1_12V");
            Delay(10);
            PPMU.Force(PmuPinNames1,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1);
            RELAY.Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames2,12.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames2,true, "API_PMU_FVMV_20uA_PPN2_12V");
            Delay(10);
            PPMU.Force(PmuPinNames2,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1);
            RELAY.Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames3,12.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames3,true, "API_PMU_FVMV_20uA_PPN3_12V");
            Delay(10);
            PPMU.Force(PmuPinNames3,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1);
            RELAY.Switch(RelayMode.VARS3);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            PPMU.Force(PmuPinNames4,12.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            Delay(10);
            PPMU.Measure(PmuPinNames4,true, "API_PMU_FVMV_20uA_PPN4_12V");
            Delay(10);
            PPMU.Force(PmuPinNames4,0.0, PpmuMode.FV, PpmuIRange.I20uA,VRange.NR2V5,CLAMP_VALUE,1,1920);
            RELAY.Switch(RelayMode.VARS1);
            PPMU.ReadTemperature();
            // Binning is the last step, as in the 200 uA case, and it receives the same flow
            // context that was passed into the test case.
            BinHandle(context);
        }
    }
}
