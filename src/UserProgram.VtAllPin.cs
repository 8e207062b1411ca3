/*
 * Runs three hardware test cases that apply the same relay-and-PPMU sequence to the four pin
 * groups PmuPinNames1 through PmuPinNames4, one group at a time. For each group, the relays route
 * the pins to the PPMU. The PPMU is then forced in VFIM mode and measured, returned to ADCV mode,
 * and every channel is set back to InstrumentOnly. The same steps repeat with VFVM mode and a
 * second measurement. The three methods issue identical calls, with the same force argument 0,
 * ranges and clamp. They differ only in the label strings handed to Measure, so results from each
 * method are told apart by those labels alone.
 */
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Model.Relay;

namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        #region Test



        /// <summary>
        /// Takes eight measurements, two per pin group, labelled with the 1P5V tag. The groups run
        /// strictly in order 1 to 4, and each starts only after the previous group has released its
        /// relays, so at most one group is routed to the PPMU at a time within this method. Each
        /// group makes six Delay(10) calls, giving 24 calls here.
        /// </summary>
        [IxvotorTestCase]
        public void VT_ALL_PIN_1P5V(IFlowRunnerContext context)
        {
            // Routing the pins to the PPMU comes before the first Force, so the force and the
            // measurement act on pins already connected to the instrument.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.PPMU, true, context);
            // VFIM mode with the second argument 0, RANGE1 for both current and voltage, and
            // CLAMP_VALUE as the limit. Every Force call in this file uses these same ranges,
            // force argument and clamp, and only the mode changes.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            // Gives the forced state time to settle before Measure reads it. The same Delay(10)
            // also follows each Measure and each relay release.
            Delay(10);
            // The label is built as API_VT_ + quantity + _ + tag + _ + group name. Here that gives
            // API_VT_voltage_1P5V_PmuPinNames1, and this voltage label is paired with the VFIM
            // force above.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_1P5V_PmuPinNames1");
            Delay(10);
            // Switching the group to ADCV mode before the relays change means the pins leave the
            // PPMU in the same mode at the end of each half of every block.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            // Applies InstrumentOnly to all channels, not just this group. This clears the per-pin
            // PPMU routing set above before anything else is connected.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            // Routing is requested again because the all-channel command just replaced the per-pin
            // PPMU state. Without this call, the VFVM force would run on pins that are not routed
            // to the PPMU.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.PPMU, true, context);
            // The second half of the block differs from the first only in the mode, VFVM instead
            // of VFIM, and in the label used below.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            // This current label is paired with the VFVM force, the reverse of what the words
            // alone might suggest. Anyone matching results to modes should go by this pairing in
            // the code.
            PPMU.Measure(PmuPinNames1, true, "API_VT_current_1P5V_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            // Ends group 1 with all channels in InstrumentOnly. This is the state in which the
            // group 2 block below expects to start.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);

            // Group 2 repeats the group 1 steps exactly, with only the pin list and the label
            // suffix changed. Any edit to the sequence has to be made in all four blocks of all
            // three methods to keep them alike.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_1P5V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_current_1P5V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);

            // Group 3 follows the same ten-call pattern, and its labels end in PmuPinNames3.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_1P5V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_current_1P5V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);


            // Group 4 is the last block of this method. Its closing release at the end leaves all
            // channels in InstrumentOnly when the method returns.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_1P5V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_current_1P5V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            // This final all-channel release means the next test case in the flow finds no pin
            // routed to the PPMU by this method.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
        }

        /// <summary>
        /// Same call sequence as the 1P5V case, with the 2V tag in every label. For example, group
        /// 3 reports API_VT_voltage_2V_PmuPinNames3 and API_VT_current_2V_PmuPinNames3.
        /// </summary>
        [IxvotorTestCase]
        public void VT_ALL_PIN_2V(IFlowRunnerContext context)
        {
            // As in the other methods, the group is routed to the PPMU before forcing. The force
            // that follows passes 0 as its second argument, the same as in the 1P5V case.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_2V_PmuPinNames1");
            Delay(10);
            // Returning to ADCV before the all-channel release keeps the mode at each relay change
            // the same as in the other two methods.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            // Re-routing is needed here for the same reason as in the first method: the preceding
            // all-channel InstrumentOnly command undid the per-pin PPMU state.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            // The 2V current label for group 1, taken after the VFVM force.
            PPMU.Measure(PmuPinNames1, true, "API_VT_current_2V_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);

            // Group 2 of the 2V case. It starts from the all-channel InstrumentOnly state left by
            // group 1.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_2V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_current_2V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);

            // Group 3 of the 2V case, with the same order of relay, force, delay, measure, ADCV
            // and release.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_2V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_current_2V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);


            // Group 4 of the 2V case. It closes this method's eight measurements.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_2V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_current_2V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            // Leaves every channel in InstrumentOnly on exit, matching the state the first method
            // ends in.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
        }

        /// <summary>
        /// The third and last variant, identical in hardware calls to the two above, with the 2P5V
        /// tag in its eight labels. Across the three methods the file records 24 labelled
        /// measurements and makes 72 Delay(10) calls.
        /// </summary>
        [IxvotorTestCase]
        public void VT_ALL_PIN_2P5V(IFlowRunnerContext context)
        {
            // Group 1 is routed to the PPMU first, exactly as in the 1P5V and 2V cases.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            // API_VT_voltage_2P5V_PmuPinNames1, following the VFIM force with argument 0.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_2P5V_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            // The second routing request for group 1 in this method. It is required after the
            // all-channel release just above.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            // API_VT_current_2P5V_PmuPinNames1, following the VFVM force.
            PPMU.Measure(PmuPinNames1, true, "API_VT_current_2P5V_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);

            // Group 2 of the 2P5V case, unchanged from the other methods apart from the label tag.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_2P5V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_current_2P5V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);

            // Group 3 of the 2P5V case.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_2P5V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_current_2P5V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);


            // Group 4 of the 2P5V case, the final block in the file.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VFIM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_2P5V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            Delay(10);
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.PPMU, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VFVM, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            Delay(10);
            // The last measurement of the file, labelled API_VT_current_2P5V_PmuPinNames4.
            PPMU.Measure(PmuPinNames4, true, "API_VT_current_2P5V_PmuPinNames4");
            Delay(10);
            // ADCV comes before the final release, as at the end of every other half-block.
            PPMU.Force(PmuPinNames4, 0, PpmuMode.ADCV, PpmuIRange.RANGE1, VRange.RANGE1, CLAMP_VALUE);
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.InstrumentOnly, true, context);
            // A trailing Delay(10) after the last release, so this method, like the others,
            // returns only after its closing relay command has had time to settle.
            Delay(10);
        }
        #endregion
    }
}
