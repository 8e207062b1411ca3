/*
 * The four test cases here drive the per-pin parametric unit over four pin groups in turn,
 * PmuPinNames1 to PmuPinNames4, with each case using one mode and one current range. For each
 * group the relays are set to NORMAL and then ALWAYS, and the group is forced to 0 and then to the
 * test level. The group is then left to wait, measured under its own label, left to wait again and
 * returned to 0 before the next group starts. After the last group the relays go back to NORMAL
 * and the unit's temperature is read. Each case ends by passing its flow context to BinHandle.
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
        /// <summary>
        /// Runs the four-group sequence twice in FVMV mode on Range5uA, first with a level of 3 and
        /// then of 12. A marker text is logged before each pass so that the two sets of readings
        /// can be told apart in the raw log.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_5uA(IFlowRunnerContext context)
        {
            #region Begin

			LogRawText("PMU_FVMV_5uA_3V");
			// Setting NORMAL before ALWAYS takes the relays through the same two states ahead of
			// every group, whatever state the previous group left them in.
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			// Forcing 0 first, in the same mode and range as the test level, means the step to 3
			// starts from zero for every group. The remaining arguments are the same on every
			// Force call in this file, so changing one means changing all of them.
			PPMU.Force(PmuPinNames1,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames1,3,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			// The pause separates the step to the test level from the reading, so Measure does not
			// run right after Force.
			Delay(10);
			// Measure reads the group just forced under a label naming this group. Every label in
			// this file is different, so a new group or level needs its own label.
			PPMU.Measure(PmuPinNames1,true,"API_PMU_FVMV_5uA_PmuPinNames1",1,0);
			Delay(10);
			// Returning the group to 0 before the relays switch for the next group means no group
			// is still held at 3 while another group is measured.
			PPMU.Force(PmuPinNames1,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames2,3,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames2,true,"API_PMU_FVMV_5uA_PmuPinNames2",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames3,3,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames3,true,"API_PMU_FVMV_5uA_PmuPinNames3",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames4,3,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames4,true,"API_PMU_FVMV_5uA_PmuPinNames4",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			// After the fourth group only NORMAL is set, and the relays stay in that state for the
			// temperature read.
			RELAY.Switch(RelayMode.NORMAL);
			// This temperature read closes the 3 pass, so one reading follows each set of four
			// measurements.
			PPMU.ReadTemperature();
			// The second pass repeats the same group order, relay steps and pauses with a level of
			// 12. Its labels use a shorter group tag with a 12V suffix.
			LogRawText("PMU_FVMV_5uA_12V");
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames1,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			// Same zero-then-step order as the first pass, here stepping from 0 to 12 with the
			// same Range5uA and Auto settings.
			PPMU.Force(PmuPinNames1,12,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames1,true,"API_PMU_FVMV_5uA_PPN1_12V",1,0);
			Delay(10);
			// Returning to 0 here keeps the group from staying at 12 while the next group is
			// switched in and measured.
			PPMU.Force(PmuPinNames1,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames2,12,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames2,true,"API_PMU_FVMV_5uA_PPN2_12V",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames3,12,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames3,true,"API_PMU_FVMV_5uA_PPN3_12V",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames4,12,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames4,true,"API_PMU_FVMV_5uA_PPN4_12V",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FVMV,PpmuIRange.Range5uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			// The second temperature read pairs with the 12 pass, just as the first read pairs
			// with the 3 pass.
			PPMU.ReadTemperature();
			#endregion
			#region Bin Setting

			// BinHandle is called once, as the last step, after both passes and both temperature
			// reads.
			BinHandle(context);
			#endregion
        }

        /// <summary>
        /// Runs the same four-group sequence in FIMV mode on RangeExt, with a single level of 0.03
        /// and no second pass.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_EXT(IFlowRunnerContext context)
        {
            #region Begin

			LogRawText("PMU_FIMV_EXT");
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames1,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			// 0.03 is 30 times the 0.001 used with Range2mA and 300 times the 0.0001 used with
			// Range200uA. This is the largest level in the three FIMV cases, and it is the only
			// one paired with RangeExt.
			PPMU.Force(PmuPinNames1,0.03,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames1,true,"API_PMU_FIMV_EXT_PmuPinNames1",1,0);
			Delay(10);
			// The group goes back to 0 in the same mode and range before the relays switch for the
			// next group.
			PPMU.Force(PmuPinNames1,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames2,0.03,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames2,true,"API_PMU_FIMV_EXT_PmuPinNames2",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames3,0.03,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames3,true,"API_PMU_FIMV_EXT_PmuPinNames3",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames4,0.03,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames4,true,"API_PMU_FIMV_EXT_PmuPinNames4",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FIMV,PpmuIRange.RangeExt,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			// A single temperature read follows all four groups, because this case has only one
			// pass.
			PPMU.ReadTemperature();
			#endregion
			#region Bin Setting

			// Binning runs after the four measurements and the temperature read.
			BinHandle(context);
			#endregion
        }

        /// <summary>
        /// Runs the same four-group sequence in FIMV mode on Range2mA with a level of 0.001.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_2mA(IFlowRunnerContext context)
        {
            #region Begin

			LogRawText("PMU_FIMV_2mA");
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames1,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			// Read as amperes, 0.001 is 1 mA, which is half of the 2 mA given in the range name.
			PPMU.Force(PmuPinNames1,0.001,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames1,true,"API_PMU_FIMV_2mA_PmuPinNames1",1,0);
			Delay(10);
			// Zeroing after the reading leaves this group at 0 before the next group's relay
			// steps.
			PPMU.Force(PmuPinNames1,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames2,0.001,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames2,true,"API_PMU_FIMV_2mA_PmuPinNames2",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames3,0.001,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames3,true,"API_PMU_FIMV_2mA_PmuPinNames3",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames4,0.001,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames4,true,"API_PMU_FIMV_2mA_PmuPinNames4",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FIMV,PpmuIRange.Range2mA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			// One temperature read closes the 2mA case after all four groups.
			PPMU.ReadTemperature();
			#endregion
			#region Bin Setting

			BinHandle(context);
			#endregion
        }

        /// <summary>
        /// Runs the same four-group sequence in FIMV mode on Range200uA with a level of 0.0001.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_200uA(IFlowRunnerContext context)
        {
            #region Begin

			LogRawText("PMU_FIMV_200uA");
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames1,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			// Read as amperes, 0.0001 is 100 µA, which is half of the 200 µA given in the range
			// name, the same ratio as in the 2mA case.
			PPMU.Force(PmuPinNames1,0.0001,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames1,true,"API_PMU_FIMV_200uA_PmuPinNames1",1,0);
			Delay(10);
			// The group goes back to 0 before the relays switch for the next group, as in the
			// other cases.
			PPMU.Force(PmuPinNames1,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames2,0.0001,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames2,true,"API_PMU_FIMV_200uA_PmuPinNames2",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames2,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames3,0.0001,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames3,true,"API_PMU_FIMV_200uA_PmuPinNames3",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames3,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			RELAY.Switch(RelayMode.ALWAYS);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			PPMU.Force(PmuPinNames4,0.0001,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			Delay(10);
			PPMU.Measure(PmuPinNames4,true,"API_PMU_FIMV_200uA_PmuPinNames4",1,0);
			Delay(10);
			PPMU.Force(PmuPinNames4,0,PpmuMode.FIMV,PpmuIRange.Range200uA,VRange.Auto,CLAMP_VALUE,1,1920,0);
			RELAY.Switch(RelayMode.NORMAL);
			// The temperature read follows the fourth group, and the relays are left at NORMAL.
			PPMU.ReadTemperature();
			#endregion
			#region Bin Setting

			// BinHandle runs last, after every measurement of this case.
			BinHandle(context);
			#endregion
        }
    }
}
