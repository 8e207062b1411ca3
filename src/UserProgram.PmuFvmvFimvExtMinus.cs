/*
 * Runs negative-polarity PPMU measurements on four pin groups, PmuPinNames1 to PmuPinNames4, in
 * three test cases. Each case takes the groups one at a time through the same steps: relays to
 * InitState and then PPMU_LOAD, force 0, force the target value, wait, measure under a label,
 * wait, force 0 again, and relays back to InitState. The two FVMV cases do a pass at -3.3 and a
 * pass at -8, on the I20uA or I5uA range. The FIMV case makes one pass at -0.03 on the EXT range.
 * Every pass ends with a temperature read, and each case calls BinHandle with the runner context
 * after all its measurements.
 */
using Ixvotor.Core;
using Ixvotor.Core.Model;
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Relay;
using Ixvotor.Core.Model.Ppmu;
namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        /// <summary>
        /// Makes eight measurements: the four pin groups at -3.3 and then at -8. All of them use
        /// FVMV mode, the I20uA current range and the V16V voltage range. Every Force call repeats
        /// CLAMP_VALUE and the trailing 1, 1920, 0, so a change to one call needs the same change
        /// in the others to keep the setups alike.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_20uA_Minus(IFlowRunnerContext context)
        {
            // This raw log line marks where the -3.3 results start. The second LogRawText further
            // down marks the -8 pass, so the log splits into the two voltage groups.
            LogRawText("PMU_FVMV_20uA_Minus_3.3V");
            // Switching to InitState before PPMU_LOAD starts the relays from a known state,
            // whatever an earlier test case left behind. Later blocks depend on the block before
            // them having ended in InitState.
            RELAY.Switch(RelayMode.InitState);
            RELAY.Switch(RelayMode.PPMU_LOAD);
            // The first call forces 0 with the final mode and ranges. The next call then changes
            // only the value, rather than changing mode, ranges and level at once.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            // Only the value differs from the call above: -3.3, within the V16V range.
            PPMU.Force(PmuPinNames1, -3.3, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            // Waits so the forced level can settle before Measure samples it.
            Delay(10);
            // Measures the pins just forced. The string names the result, and every label in this
            // method is different: PmuPinNames1 here, PPN1_8V in the -8 pass. The true flag and
            // the trailing 1, 0 are the same in every Measure call.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_20uA_Minus_PmuPinNames1", 1, 0);
            Delay(10);
            // Forcing back to 0 before the relay switch means the pins leave this block at zero
            // rather than at -3.3.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            // Ending in InitState leaves the relays as the next block expects, because it switches
            // straight to PPMU_LOAD.
            RELAY.Switch(RelayMode.InitState);

            // Repeats the sequence above for PmuPinNames2; only the pin group and the label
            // change.
            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -3.3, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_20uA_Minus_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -3.3, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_20uA_Minus_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -3.3, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_20uA_Minus_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);
            // Reads the temperature once after all four groups of the -3.3 pass, and again at the
            // end of the -8 pass. This code does not use the result.
            PPMU.ReadTemperature();


            // Second pass: the same steps at -8. Its labels end in "_8V" and use PPN plus the
            // group number.
            LogRawText("PMU_FVMV_20uA_Minus_8V");
            RELAY.Switch(RelayMode.InitState);
            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames1, -8, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_20uA_Minus_PPN1_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -8, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_20uA_Minus_PPN2_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -8, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_20uA_Minus_PPN3_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.InitState);
            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -8, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_20uA_Minus_PPN4_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I20uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);
            PPMU.ReadTemperature();

            // BinHandle gets the flow context only after all eight measurements and both
            // temperature reads.
            BinHandle(context);
        }

        /// <summary>
        /// Same structure as PMU_FVMV_20uA_Minus, but every Force call uses the I5uA current range,
        /// the zeroing calls included. Labels are prefixed API_PMU_FVMV_5uA_Minus.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_5uA_Minus(IFlowRunnerContext context)
        {
            LogRawText("PMU_FVMV_5uA_Minus_3.3V");
            RELAY.Switch(RelayMode.InitState);
            RELAY.Switch(RelayMode.PPMU_LOAD);
            // The zero force already uses I5uA, so the range stays the same when -3.3 follows.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames1, -3.3, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_5uA_Minus_PmuPinNames1", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -3.3, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_5uA_Minus_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -3.3, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_5uA_Minus_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -3.3, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_5uA_Minus_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);
            PPMU.ReadTemperature();


            // The -8 pass on the I5uA range, with labels in the PPN1_8V to PPN4_8V form.
            LogRawText("PMU_FVMV_5uA_Minus_8V");
            RELAY.Switch(RelayMode.InitState);
            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames1, -8, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_5uA_Minus_PPN1_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -8, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_5uA_Minus_PPN2_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -8, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_5uA_Minus_PPN3_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -8, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_5uA_Minus_PPN4_8V", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);
            PPMU.ReadTemperature();

            // Bins once, after both passes and their temperature reads.
            BinHandle(context);
        }
        
        /// <summary>
        /// One pass over the four groups in FIMV mode with the EXT current range. Each group gets
        /// -0.03 as its only non-zero value, and there is no second value pass.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_EXT_Minus(IFlowRunnerContext context)
        {
            LogRawText("PMU_FIMV_EXT_Minus");
            RELAY.Switch(RelayMode.InitState);
            RELAY.Switch(RelayMode.PPMU_LOAD);
            // As in the other cases, the first call forces zero with the final mode and range
            // (FIMV, EXT), so the next call changes only the value.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            // -0.03 is the only forced value in this case and is the same for all four groups. Its
            // meaning follows FIMV mode and the EXT range, not the FVMV settings of the cases
            // above.
            PPMU.Force(PmuPinNames1, -0.03, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            // Each group's result is labelled API_PMU_FIMV_EXT_Minus plus the pin group name, one
            // label per group.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FIMV_EXT_Minus_PmuPinNames1", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -0.03, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FIMV_EXT_Minus_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -0.03, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FIMV_EXT_Minus_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);

            RELAY.Switch(RelayMode.PPMU_LOAD);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -0.03, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FIMV_EXT_Minus_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.EXT, VRange.V16V, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.InitState);
            // With only one pass, this is the single temperature read in this case.
            PPMU.ReadTemperature();

            // Bins after the four FIMV measurements and the temperature read.
            BinHandle(context);
        }
    }
}
