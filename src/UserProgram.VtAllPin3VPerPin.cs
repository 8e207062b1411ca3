/*
 * Defines three test cases on the partial UserProgram class. Each one drives pins through the PPMU
 * and records labelled measurements. Every block follows the same order: relays put the target
 * pins in Pmu state, PPMU.Force sets a mode, a Delay lets it settle, PPMU.Measure records a
 * reading under a label, the pins are released (HiZ or back to FVMV), and all channels return to
 * BoundaryScan before the next block. VT_ALL_PIN_3V walks four named pin groups, measuring each
 * once in FVMV and once in FIMV. The two per-pin cases split A01 to A16 into four interleaved
 * groups and measure each with A17 to A64 also routed, then measure current on the group alone.
 */
using System.Linq;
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
        /// This clamp string is passed unchanged into every PPMU.Force call of these three test
        /// cases, so editing it changes the clamp for all blocks at once. It is handed over as
        /// text, not as a number.
        /// </summary>
        string CLAMP_VALUE = "1.92";
        /// <summary>
        /// Runs eight blocks: for PmuPinNames1 through PmuPinNames4 in turn, an FVMV voltage
        /// reading and then an FIMV current reading, all with Use2000000uA2MA and RangeG2V. Each
        /// block ends with every channel in BoundaryScan, so the next block starts from the same
        /// relay state and only its own group is connected.
        /// </summary>
        [IxvotorTestCase]
        public void VT_ALL_PIN_3V(IFlowRunnerContext context)
        {
            // Routes the first group to the PPMU. The Force below reaches the pins through these
            // relays, so routing has to come first.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.Pmu, true, context);
            // Force value 0 in FVMV mode. Every Force in this method uses this same argument list
            // and changes only the mode and the pin group.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FVMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            // Gives the forced condition time to settle before the reading. Every FVMV or FIMV
            // Force and every Measure in this method is followed by Delay(10).
            Delay(10);
            // The label names the quantity and the group. The four voltage labels and four current
            // labels are all distinct, so each reading is stored under its own name.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_3V_PmuPinNames1", 1, 0);
            Delay(10);
            // HiZ releases the pins before the relays switch away, so the group is no longer
            // driven when it leaves the PPMU.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            // Resets every channel, not just this group, to BoundaryScan; the next block
            // reconnects only the pins it needs.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);
            // The relays are routed again for the current block because the reset above moved them
            // to BoundaryScan.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.Pmu, true, context);
            // FIMV with force value 0 gives the current reading labelled below. Range, clamp and
            // the remaining arguments match the voltage block.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.FIMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_VT_current_3V_PmuPinNames1", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);
            // Runs the same voltage-then-current pair for PmuPinNames2; only the group and the
            // labels differ from the blocks above.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.Pmu, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FVMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_3V_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.Pmu, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.FIMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_current_3V_PmuPinNames2", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);
            // Third group, PmuPinNames3, with the identical sequence.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.Pmu, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FVMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_3V_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.Pmu, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.FIMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_current_3V_PmuPinNames3", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);
            // Fourth and last group, PmuPinNames4.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.Pmu, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FVMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_3V_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.Pmu, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.FIMV, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_current_3V_PmuPinNames4", 1, 0);
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HiZ, PpmuIRange.Use2000000uA2MA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            // After this final reset, every channel is in BoundaryScan when the test case returns.
            Delay(10);
        }

        /// <summary>
        /// Measures A01 to A16 in four groups of four, in the order group 1, 2, 3, 4, with each
        /// voltage block before its current block. A voltage block routes the group plus the ground
        /// set and forces allPmuChannels in FVMV at 0 with Use200uA, then reads both the group and
        /// the grounds. A current block routes the group alone, uses FIMV with Use2000uA, and reads
        /// only the group.
        /// </summary>
        [IxvotorTestCase]
        public void VT_per_pin_voltage_1V(IFlowRunnerContext context)
        {
            // The groups take every fourth channel: group 1 is A01, A05, A09, A13, group 2 starts
            // at A02, and so on. Together the four arrays cover A01 to A16 once each.
            string[] signalChannels1 = new string[] { "A01", "A05", "A09", "A13" };
            string[] signalChannels2 = new string[] { "A02", "A06", "A10", "A14" };
            string[] signalChannels3 = new string[] { "A03", "A07", "A11", "A15" };
            string[] signalChannels4 = new string[] { "A04", "A08", "A12", "A16" };
            // Holds exactly the channels of allPmuChannels after the first 16, A17 to A64,
            // so the forces over allPmuChannels cover this whole set.
            string[] grounds = new string[] { "A17", "A21", "A25", "A29", "A33", "A37", "A41", "A45", "A49", "A53", "A57", "A61",
                                                "A18", "A22", "A26", "A30", "A34", "A38", "A42", "A46", "A50", "A54", "A58", "A62",
                                                "A19", "A23", "A27", "A31", "A35", "A39", "A43", "A47", "A51", "A55", "A59", "A63",
                                                "A20", "A24", "A28", "A32", "A36", "A40", "A44", "A48", "A52", "A56", "A60", "A64" };
            // Two relay calls, first the signal group and then the ground set, so during the
            // voltage block 4 + 48 = 52 channels are in Pmu state.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels1, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            // Force targets allPmuChannels rather than only the routed channels. The other three
            // signal groups also get this Force, but this block does not switch their relays to
            // Pmu.
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            // The group's reading gets a label that ends in its group number, 1 to 4.
            PPMU.Measure(signalChannels1, true, "API_VT_per_pin_voltage_1V_1", 1, 0);
            Delay(10);
            // All four voltage blocks, and those of the 2V case too, read the grounds under the
            // same label API_VT_per_pin_voltage_A17_A64, so readings from different blocks share
            // one name.
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            // Repeats the earlier Force with identical arguments instead of switching to HiZ, so
            // the channels are left in FVMV at 0 when the relays reset.
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            // Returns every channel to BoundaryScan, which disconnects the grounds before the
            // current block.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            // The current block routes only the signal group. The grounds are not routed, so only
            // these four channels are in Pmu state during the FIMV reading.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels1, RelayState.Pmu, true, context);
            // Uses Use2000uA here against Use200uA in the voltage block, and the Force targets the
            // group alone.
            PPMU.Force(signalChannels1, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            // The current label pairs with the voltage label of the same group number.
            PPMU.Measure(signalChannels1, true, "API_VT_per_pin_current_1V_1", 1, 0);
            Delay(10);
            // Puts the group back to FVMV at 0 with the current block's range before switching
            // relays. Unlike the voltage block, no Delay separates this Force from the reset that
            // follows.
            PPMU.Force(signalChannels1, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            // Group 2 repeats the pair of blocks with its own labels. The grounds are routed again
            // because the last reset moved them back to BoundaryScan.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels2, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels2, true, "API_VT_per_pin_voltage_1V_2", 1, 0);
            Delay(10);
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels2, RelayState.Pmu, true, context);
            PPMU.Force(signalChannels2, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels2, true, "API_VT_per_pin_current_1V_2", 1, 0);
            Delay(10);
            PPMU.Force(signalChannels2, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            // Group 3 follows the same voltage block with grounds, then a current block without
            // them.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels3, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels3, true, "API_VT_per_pin_voltage_1V_3", 1, 0);
            Delay(10);
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels3, RelayState.Pmu, true, context);
            PPMU.Force(signalChannels3, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels3, true, "API_VT_per_pin_current_1V_3", 1, 0);
            Delay(10);
            PPMU.Force(signalChannels3, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            // Group 4's voltage block is the last one to route the ground set.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels4, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels4, true, "API_VT_per_pin_voltage_1V_4", 1, 0);
            Delay(10);
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use200uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            // In the last current block of this case, only signalChannels4 is routed.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels4, RelayState.Pmu, true, context);
            PPMU.Force(signalChannels4, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels4, true, "API_VT_per_pin_current_1V_4", 1, 0);
            Delay(10);
            PPMU.Force(signalChannels4, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            // This final reset leaves every channel in BoundaryScan on return.
            Delay(10);
        }

        /// <summary>
        /// Follows the same sequence, groups and ground set as the 1V case. The voltage blocks use
        /// Use2000uA instead of Use200uA and the labels say 2V, while the force value argument
        /// stays 0.
        /// </summary>
        [IxvotorTestCase]
        public void VT_per_pin_voltage_2V(IFlowRunnerContext context)
        {
            // These local arrays are built again on each call with the same contents as in the 1V
            // case, so editing one method's channel lists does not change the other.
            string[] signalChannels1 = new string[] { "A01", "A05", "A09", "A13" };
            string[] signalChannels2 = new string[] { "A02", "A06", "A10", "A14" };
            string[] signalChannels3 = new string[] { "A03", "A07", "A11", "A15" };
            string[] signalChannels4 = new string[] { "A04", "A08", "A12", "A16" };
            string[] grounds = new string[] { "A17", "A21", "A25", "A29", "A33", "A37", "A41", "A45", "A49", "A53", "A57", "A61",
                                                "A18", "A22", "A26", "A30", "A34", "A38", "A42", "A46", "A50", "A54", "A58", "A62",
                                                "A19", "A23", "A27", "A31", "A35", "A39", "A43", "A47", "A51", "A55", "A59", "A63",
                                                "A20", "A24", "A28", "A32", "A36", "A40", "A44", "A48", "A52", "A56", "A60", "A64" };
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels1, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            // This is the only difference in the voltage block from the 1V case: the Use2000uA
            // range, which matches the range the current blocks use.
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels1, true, "API_VT_per_pin_voltage_2V_1", 1, 0);
            Delay(10);
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            // Apart from its labels, this current block is identical to the 1V case's.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels1, RelayState.Pmu, true, context);
            PPMU.Force(signalChannels1, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels1, true, "API_VT_per_pin_current_2V_1", 1, 0);
            Delay(10);
            PPMU.Force(signalChannels1, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels2, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels2, true, "API_VT_per_pin_voltage_2V_2", 1, 0);
            Delay(10);
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels2, RelayState.Pmu, true, context);
            PPMU.Force(signalChannels2, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels2, true, "API_VT_per_pin_current_2V_2", 1, 0);
            Delay(10);
            PPMU.Force(signalChannels2, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels3, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels3, true, "API_VT_per_pin_voltage_2V_3", 1, 0);
            Delay(10);
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels3, RelayState.Pmu, true, context);
            PPMU.Force(signalChannels3, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels3, true, "API_VT_per_pin_current_2V_3", 1, 0);
            Delay(10);
            PPMU.Force(signalChannels3, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            // Group 4's voltage block again routes the group and the 48 ground channels together.
            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels4, RelayState.Pmu, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(grounds, RelayState.Pmu, true, context);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels4, true, "API_VT_per_pin_voltage_2V_4", 1, 0);
            Delay(10);
            PPMU.Measure(grounds, true, "API_VT_per_pin_voltage_A17_A64", 1, 0);
            Delay(10);
            PPMU.Force(allPmuChannels, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            Delay(10);

            IxvotorSystem.Relay.GetRelayCmdByPinName(signalChannels4, RelayState.Pmu, true, context);
            PPMU.Force(signalChannels4, 0, PpmuMode.FIMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(signalChannels4, true, "API_VT_per_pin_current_2V_4", 1, 0);
            Delay(10);
            // As in every current block, the group is put back in FVMV at 0 right before the relay
            // reset, with no Delay between them.
            PPMU.Force(signalChannels4, 0, PpmuMode.FVMV, PpmuIRange.Use2000uA, VRange.RangeG2V, CLAMP_VALUE, 1, 1920, 0);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.BoundaryScan, true, context);
            // The closing delay follows the last all-channel reset, leaving every channel in
            // BoundaryScan.
            Delay(10);
        }
    }
}
