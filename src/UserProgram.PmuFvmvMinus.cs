/*
 * Runs negative forced-voltage measurements through the PPMU on four pin groups, PmuPinNames1 to
 * PmuPinNames4, in two test cases that differ only in current range: I_2mA or I_200uA, both on
 * VRange.RANGE_8V. Each case sweeps the four groups at -3.3 and then at -8.0. Every group follows
 * the same order: relay OFF then RELAY, force 0, force the target, delay, measure under its own
 * label, delay, force 0, relay switch. Relay state and forced levels stay on the hardware between
 * steps, so each group is brought back to 0 before the next is touched. A temperature read closes
 * each sweep, and BinHandle(context) runs once at the end of each case.
 */
using Ixvotor.Core.Model;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Model.Relay;
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;

namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        #region PMU
        #region PMU_FVMV_2mA_Minus
        /// <summary>
        /// Test case at the I_2mA range. Its Measure labels carry range, sign and pin group, and in
        /// the second sweep the 8V level too, so every reading in the results has a distinct name.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_2mA_Minus(IFlowRunnerContext context)
        {
            #region 测试前置准备
            // Marks the start of the -3.3 sweep in the raw log. The second sweep writes its own
            // marker before it starts.
            base.LogRawText("PMU_FVMV_2mA_Minus_3.3v");
            // Going through OFF before RELAY starts the first group from a disconnected path,
            // whatever state earlier steps left the relay in.
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            // Forcing 0 first, with the same mode, ranges, clamp and trailing arguments as the
            // target call, sets the ranges at a neutral level. The next call then changes only the
            // voltage, from 0 to -3.3.
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            // Only the level argument differs from the line above. If mode, ranges or CLAMP_VALUE
            // are edited here, the matching 0 V set-up and restore calls must change too, or the
            // group runs on mixed settings.
            base.PPMU.Force(PmuPinNames1, -3.3, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            // Lets the forced level settle before Measure reads it. A matching Delay(10) follows
            // the measurement before the pins return to 0.
            base.Delay(10);
            #endregion

            // Label is unique within this method. A new group or level needs its own label so its
            // reading does not collide with an existing one.
            base.PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_2mA_Minus_PmuPinNames1");
            base.Delay(10);

            #region 测试后置处理
            // Returns the group to 0 on the same ranges before the relay is opened, so the path is
            // never broken while the pins still hold a negative level.
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            // Switching back to RELAY leaves the path connected for the next group, which starts
            // straight at its own 0 V Force with no further OFF cycle.
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames2, -3.3, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_2mA_Minus_PmuPinNames2");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames3, -3.3, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_2mA_Minus_PmuPinNames3");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames4, -3.3, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_2mA_Minus_PmuPinNames4");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            // The last group of a sweep ends with the relay OFF and no switch back to RELAY. The
            // next sweep reconnects the path in its own set-up.
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            #endregion

            // Reads temperature once per sweep, after all four groups are back at 0 and the relay
            // is off.
            base.PPMU.ReadTemperature();

            #region 测试前置准备
            // Second sweep marker. From here the sequence repeats with -8.0 as the target and
            // labels ending in _8V.
            base.LogRawText("PMU_FVMV_2mA_Minus_8v");
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            // -8.0 follows the 0 V step just as -3.3 did, and the range arguments stay at I_2mA
            // and RANGE_8V.
            base.PPMU.Force(PmuPinNames1, -8.0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            // The PPN shorthand plus the _8V suffix keeps these labels apart from the -3.3
            // readings of the same groups.
            base.PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_2mA_Minus_PPN1_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames2, -8.0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_2mA_Minus_PPN2_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames3, -8.0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_2mA_Minus_PPN3_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames4, -8.0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_2mA_Minus_PPN4_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_2mA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            #endregion

            // Second temperature read, taken after the -8.0 sweep has returned every group to 0.
            base.PPMU.ReadTemperature();
            // Binning runs once per case, after both sweeps and both temperature reads, using the
            // flow context passed into the test case.
            BinHandle(context);
        }
        #endregion

        #region PMU_FVMV_200uA_Minus
        /// <summary>
        /// Same two-sweep sequence as PMU_FVMV_2mA_Minus, but with I_200uA in every Force call. The
        /// labels say 200uA, so these readings stay separate from the 2 mA case.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_200uA_Minus(IFlowRunnerContext context)
        {
            #region 测试前置准备
            // This marker spells "3.3V" with a capital V, while the 2 mA case writes "3.3v".
            // Anything that matches these markers in the log must handle both spellings.
            base.LogRawText("PMU_FVMV_200uA_Minus_3.3V");
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            // As in the 2 mA case, 0 is forced first on the target ranges. Every call in the
            // group, including the closing restore, carries I_200uA, so the range never changes
            // partway through a group.
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames1, -3.3, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            // This label differs from its 2 mA counterpart only in the range text.
            base.PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_200uA_Minus_PmuPinNames1");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames2, -3.3, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_200uA_Minus_PmuPinNames2");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames3, -3.3, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_200uA_Minus_PmuPinNames3");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames4, -3.3, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_200uA_Minus_PmuPinNames4");
            base.Delay(10);

            #region 测试后置处理
            // Restores the last group to 0 before the relay is opened and left OFF for the
            // temperature read.
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            #endregion

            // Temperature after the -3.3 sweep at I_200uA.
            base.PPMU.ReadTemperature();

            #region 测试前置准备
            // Starts the -8.0 sweep with a fresh OFF-then-RELAY cycle, because the previous sweep
            // ended with the relay OFF.
            base.LogRawText("PMU_FVMV_200uA_Minus_8V");
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            // Target level for the second sweep. The 0 V step before it and the restore after it
            // use the same I_200uA and RANGE_8V arguments.
            base.PPMU.Force(PmuPinNames1, -8.0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            // Uses the PPN shorthand with the _8V suffix, matching the naming of the 2 mA case's
            // second sweep.
            base.PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_200uA_Minus_PPN1_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames1, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames2, -8.0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_200uA_Minus_PPN2_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames2, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames3, -8.0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_200uA_Minus_PPN3_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames3, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            base.RELAY.Switch(RelayMode.RELAY);  // 切换到测试通路
            #endregion

            #region 测试前置准备
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.PPMU.Force(PmuPinNames4, -8.0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            base.Delay(10);
            #endregion

            base.PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_200uA_Minus_PPN4_8V");
            base.Delay(10);

            #region 测试后置处理
            base.PPMU.Force(PmuPinNames4, 0, PpmuMode.INTV, PpmuIRange.I_200uA, VRange.RANGE_8V, CLAMP_VALUE, 1.0, 1920, 0);
            // Ends the final group with the relay OFF, the same state the earlier sweeps leave
            // before their temperature reads.
            base.RELAY.Switch(RelayMode.OFF);   // 断开Relay
            #endregion

            // Final temperature read, then binning, in the same order as the 2 mA case.
            base.PPMU.ReadTemperature();
            BinHandle(context);
        }
        #endregion
        #endregion
    }
}
