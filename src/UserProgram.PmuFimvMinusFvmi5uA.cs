/*
 * Runs five parametric pin tests through the tester's PPMU and relay matrix, and each one works
 * through the four pin groups PmuPinNames1 to PmuPinNames4 in turn. Four tests force a negative
 * current and measure voltage (FIMV), each with a smaller current range and a tenfold smaller
 * current than the last, and the fifth works in a forced-voltage mode. Every group follows the
 * same order: set the relays, force zero, force the target, wait, measure under a per-group label,
 * wait, then force zero again. After the last group each test re-selects the PMU relay, reads the
 * PPMU temperature and hands the flow context to BinHandle.
 */
using System.Diagnostics;
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Model.Relay;

namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        #region PMU
        /// <summary>
        /// Forces -1E-3 A (-1 mA) on each pin group in the I2mA range with a 2 V voltage range, so
        /// the force sits at half of the 2 mA range, and logs one measurement per group. The
        /// trailing numeric arguments and CLAMP_VALUE are the same in every Force call in these
        /// tests.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_2mA_Minus(IFlowRunnerContext context)
        {
            // Function    : PMU_FIMV_2mA_Minus
            LogRawText("PMU_FIMV_2mA_Minus");
            // Each group starts by setting the relays again, in the same order and without any
            // condition, so a group does not rely on the relay state left by the group before it.
            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            // The first Force for a group uses value 0 with the same mode, ranges and clamp as the
            // target. The pins then take the mode and ranges before any non-zero current is
            // applied.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            // Only the value changes from the previous call, so the change the pins see is a step
            // from 0 to -1E-3 within the same mode and range.
            PPMU.Force(PmuPinNames1, -1E-3, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            // The delay comes between the force and the measure and gives the forced condition
            // time to settle before Measure samples it.
            Delay(10);
            // The label holds the test name and the pin-group name, so each of the four groups
            // gets its own result entry. Changing a label changes the result it is logged under.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FIMV_2mA_Minus_PmuPinNames1", 1, 0);
            // A second delay follows the measure before the pins are returned to zero.
            Delay(10);
            // Forcing 0 again before the next group switches relays leaves this group's pins at no
            // forced current while the other groups are measured.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            // This block repeats the first group's sequence with the same arguments on
            // PmuPinNames2. Only the pin list and the label change.
            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -1E-3, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FIMV_2mA_Minus_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -1E-3, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FIMV_2mA_Minus_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -1E-3, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FIMV_2mA_Minus_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I2mA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            // After the last group only SELECT_PMU is switched again, without BIN_DISABLE, and
            // this comes before the temperature read and binning.
            RELAY.Switch(RelayMode.SELECT_PMU);

            // The temperature is read once per test, after all four groups are measured, not once
            // for each group.
            PPMU.ReadTemperature();
            // Binning runs last, after every measurement in the test has been logged, and it takes
            // the flow context the test case received.
            BinHandle(context);
        }

        /// <summary>
        /// This test has the same structure as the 2 mA test, but uses the I200uA range and a force
        /// of -1E-4 A (-100 uA), again half of the range.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_200uA_Minus(IFlowRunnerContext context)
        {
            // Function    : PMU_FIMV_200uA_Minus
            LogRawText("PMU_FIMV_200uA_Minus");
            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            // Here the target is -1E-4 A. If the range is changed, the value must change with it,
            // because each test pairs one current range with one force value.
            PPMU.Force(PmuPinNames1, -1E-4, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FIMV_200uA_Minus_PmuPinNames1", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -1E-4, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FIMV_200uA_Minus_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -1E-4, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FIMV_200uA_Minus_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -1E-4, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FIMV_200uA_Minus_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I200uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);

            PPMU.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// This test uses the I20uA range and a force of -1E-5 A (-10 uA), half of the 20 uA range,
        /// across the same four groups.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_20uA_Minus(IFlowRunnerContext context)
        {
            // Function    : PMU_FIMV_20uA_Minus
            LogRawText("PMU_FIMV_20uA_Minus");
            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            // -1E-5 A is a tenth of the 200 uA test's value, which matches the tenfold step
            // between these two ranges.
            PPMU.Force(PmuPinNames1, -1E-5, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FIMV_20uA_Minus_PmuPinNames1", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -1E-5, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FIMV_20uA_Minus_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -1E-5, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FIMV_20uA_Minus_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -1E-5, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FIMV_20uA_Minus_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I20uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);

            PPMU.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// This test uses the I5uA range and a force of -1E-6 A (-1 uA). That is a fifth of the
        /// range, not half, because the force keeps stepping down tenfold while the range steps
        /// from 20 uA to 5 uA.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_5uA_Minus(IFlowRunnerContext context)
        {
            // Function    : PMU_FIMV_5uA_Minus
            LogRawText("PMU_FIMV_5uA_Minus");
            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            // The target is -1E-6 A for every group in this test, and the range stays I5uA through
            // the zero, target and return forces.
            PPMU.Force(PmuPinNames1, -1E-6, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FIMV_5uA_Minus_PmuPinNames1", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -1E-6, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FIMV_5uA_Minus_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -1E-6, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FIMV_5uA_Minus_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -1E-6, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FIMV_5uA_Minus_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);

            PPMU.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// The name says forced-voltage tests, and this test follows the same per-group sequence,
        /// but the force before each Measure uses PpmuMode.FVMV while the zero forces around it use
        /// FVMI. Every Force here passes a value of 0.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMI_5uA(IFlowRunnerContext context)
        {
            // Function    : PMU_FVMI_5uA
            LogRawText("PMU_FVMI_5uA");
            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            // The first call for each group sets FVMI mode at 0 with the I5uA and 2 V ranges.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            // The second call keeps the value at 0 and the same ranges but selects FVMV mode, so
            // the Measure that follows runs in that mode.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            // The result is logged under the FVMI test name with the group suffix, whichever mode
            // the previous call selected.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMI_5uA_PmuPinNames1", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMI_5uA_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMI_5uA_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            RELAY.Switch(RelayMode.SELECT_PMU);
            RELAY.Switch(RelayMode.BIN_DISABLE);

            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMI_5uA_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMI, PpmuIRange.I5uA, VRange._2V, CLAMP_VALUE, 1, 1920, 0);

            // As in the FIMV tests, only SELECT_PMU is switched again here before the temperature
            // read.
            RELAY.Switch(RelayMode.SELECT_PMU);

            PPMU.ReadTemperature();
            // As in the other tests, BinHandle is the last call and runs after all four group
            // measurements and the temperature read.
            BinHandle(context);
        }

        #endregion
    }
}
