/*
 * Seven test cases each take one reading on four pin groups in turn and then pass the run context
 * to BinHandle. Each group goes through the same steps. GetRelayCmdByPinName selects relays for
 * the group with K7 and true, and PPMU forces the pins. After a wait, Measure stores a result
 * under a label, and after another wait the same pins are forced to HIGH_IMPEDANCE and
 * RELAY.Switch turns relays off. The five voltage cases pass identical force arguments in
 * CURRENT_COMPARE mode. The two current cases use VOLTAGE_COMPARE and differ from each other only
 * in current range. All seven cases share the pin-name fields and CLAMP_VALUE.
 */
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
        /// The four voltage cases below repeat this one step for step and change only the label
        /// text. A change to one socket block or to the force arguments has to be made in all five
        /// cases, and in all four blocks of each, or their results will no longer be taken under
        /// the same conditions.
        /// </summary>
        [IxvotorTestCase]
        public void VT_voltage_1V(IFlowRunnerContext context)
        {
            // Writes the case name to the raw log before any hardware step, so the measurements
            // that follow sit under it in the log.
            LogRawText("VT_voltage_1V");
            
            //sock 1
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.K7, true, context);
            // The relays for PmuPinNames1 are selected just above, so this force starts only once
            // that path is set. The value argument is 0, with CURRENT_COMPARE mode, the R_2mA
            // current range and the V_6P00 voltage range, and every voltage case passes exactly
            // these values.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            // Gives the forced condition time to settle before Measure reads it.
            Delay(10);
            // The label joins the case name with the pin-group field name. Every label in this
            // file is distinct, so the 28 readings (seven cases times four groups) stay apart.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_1V_PmuPinNames1");
            // Second wait, after the reading and before the pins are released.
            Delay(10);
            // Releases the pins with HIGH_IMPEDANCE on the same ranges as the force above. It
            // comes before the relays open, so the PPMU has stopped forcing by the time the path
            // is broken.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            // RELAY.Switch takes no pin argument, and turning relays off here leaves the next
            // group's relay selection to start from an off state.
            RELAY.Switch(RelayMode.OFF);
            // Pause after the relays open and before the second group's relays are selected.
            Delay(10);
            
            //sock 2
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.K7, true, context);
            // Second group, with the same order of relay select, force, wait, measure, wait,
            // release and relays off, on PmuPinNames2.
            PPMU.Force(PmuPinNames2, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Label carries PmuPinNames2, so this result is kept apart from the first group's.
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_1V_PmuPinNames2");
            Delay(10);
            // Same release as for the first group, before the relays open.
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 3
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.K7, true, context);
            // Third group runs the same steps on PmuPinNames3.
            PPMU.Force(PmuPinNames3, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Third-group reading for this case.
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_1V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);

            
            //Sock4
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.K7, true, context);
            // Fourth and last group runs the same steps on PmuPinNames4.
            PPMU.Force(PmuPinNames4, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Fourth-group reading, the last one of this case.
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_1V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            // Last relay release in the case. BinHandle runs right after it.
            RELAY.Switch(RelayMode.OFF);
            
            // Called once, after all four groups have been measured, with the same context the
            // relay selections used.
            BinHandle(context);
        }
        
        /// <summary>
        /// Same sequence and force arguments as VT_voltage_1V, value 0 included. Only the logged
        /// header and the four labels differ.
        /// </summary>
        [IxvotorTestCase]
        public void VT_voltage_1P5V(IFlowRunnerContext context)
        {
            // Header for this case in the raw log.
            LogRawText("VT_voltage_1P5V");
            //sock 1
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.K7, true, context);
            // First-group force, identical to the one in VT_voltage_1V.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Label for the first group of this case.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_1P5V_PmuPinNames1");
            Delay(10);
            // Release to HIGH_IMPEDANCE before the relays open.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 2
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Second-group reading.
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_1P5V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 3
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Third-group reading.
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_1P5V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);

            
            //Sock4
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Fourth-group reading.
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_1P5V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            
            // Runs once, after the fourth group.
            BinHandle(context);
        }
        
        /// <summary>
        /// Same sequence and force arguments as the two cases above. Only the header and the labels
        /// differ.
        /// </summary>
        [IxvotorTestCase]
        public void VT_voltage_2V(IFlowRunnerContext context)
        {
            // Header for this case in the raw log.
            LogRawText("VT_voltage_2V");
            //sock 1
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.K7, true, context);
            // First-group force, the same value 0 and the same ranges as in the other voltage
            // cases.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Label for the first group of this case.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_2V_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 2
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Second-group reading.
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_2V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 3
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Third-group reading.
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_2V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);

            
            //Sock4
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Fourth-group reading.
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_2V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            
            // Runs after all four groups of this case.
            BinHandle(context);
        }
        
        /// <summary>
        /// Same sequence and force arguments as the other voltage cases. Only the header and the
        /// labels differ.
        /// </summary>
        [IxvotorTestCase]
        public void VT_voltage_2P5V(IFlowRunnerContext context)
        {
            // Header for this case in the raw log.
            LogRawText("VT_voltage_2P5V");
            //sock 1
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.K7, true, context);
            // First-group force, unchanged from the other voltage cases.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Label for the first group of this case.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_2P5V_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 2
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Second-group reading.
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_2P5V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 3
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Third-group reading.
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_2P5V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);

            
            //Sock4
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Fourth-group reading.
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_2P5V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            
            // Runs after all four groups of this case.
            BinHandle(context);
        }
        /// <summary>
        /// Last voltage case, with the same sequence and force arguments as the four before it.
        /// Only the header and the labels differ.
        /// </summary>
        [IxvotorTestCase]
        public void VT_voltage_3V(IFlowRunnerContext context)
        {
            // Header for this case in the raw log.
            LogRawText("VT_voltage_3V");
            //sock 1
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.K7, true, context);
            // First-group force, unchanged from the other voltage cases.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Label for the first group of this case.
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_3V_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 2
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Second-group reading.
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_3V_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 3
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Third-group reading.
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_3V_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);

            
            //Sock4
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.K7, true, context);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.CURRENT_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Fourth-group reading.
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_3V_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            
            // Runs after all four groups of this case.
            BinHandle(context);
        }
        
        /// <summary>
        /// Current test case. It uses the same per-socket sequence as the voltage cases, but forces
        /// in VOLTAGE_COMPARE mode, and its current range is R_2mA in both the force and the
        /// release call. No header is logged, so its results appear only under their measurement
        /// labels.
        /// </summary>
        [IxvotorTestCase]
        public void VT_current_FVMI_2mA(IFlowRunnerContext context)
        {
            //sock 1
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.K7, true, context);
            // Forces in VOLTAGE_COMPARE mode on the R_2mA current range. The relays closed just
            // above must be in place first.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            // Same settling wait as in the voltage cases, now after a VOLTAGE_COMPARE force.
            Delay(10);
            // The label names this case and the first group, so it stays apart from the
            // voltage-case results.
            PPMU.Measure(PmuPinNames1, true, "API_VT_current_FVMI_2mA_PmuPinNames1");
            Delay(10);
            // Release keeps R_2mA, so between force and release only the mode changes.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            // Relays open only after the pins are released.
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 2
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.K7, true, context);
            // Second group is forced the same way on PmuPinNames2.
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Second-group reading.
            PPMU.Measure(PmuPinNames2, true, "API_VT_current_FVMI_2mA_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 3
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.K7, true, context);
            // Third group is forced the same way on PmuPinNames3.
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Third-group reading.
            PPMU.Measure(PmuPinNames3, true, "API_VT_current_FVMI_2mA_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);

            
            //Sock4
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.K7, true, context);
            // Fourth group is forced the same way on PmuPinNames4.
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Fourth-group reading.
            PPMU.Measure(PmuPinNames4, true, "API_VT_current_FVMI_2mA_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_2mA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            
            // Runs after all four groups of this case.
            BinHandle(context);
        }

        /// <summary>
        /// Second current test case. It has the same sequence and mode as the case above, but the
        /// current range is R_200uA in both the force and the release call.
        /// </summary>
        [IxvotorTestCase]
        public void VT_current_FVMI_200uA(IFlowRunnerContext context)
        {
            //sock 1
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.K7, true, context);
            // Forces in VOLTAGE_COMPARE mode on the R_200uA current range once the relays for this
            // socket are closed.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            // Wait before the reading, as in the other cases.
            Delay(10);
            // The label names this case, so its readings stay apart from the R_2mA case.
            PPMU.Measure(PmuPinNames1, true, "API_VT_current_FVMI_200uA_PmuPinNames1");
            Delay(10);
            // Release stays on R_200uA, the same current range as the force for this case.
            PPMU.Force(PmuPinNames1, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            // Relays open only after the pins are released.
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 2
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.K7, true, context);
            // Second group is forced on R_200uA as well.
            PPMU.Force(PmuPinNames2, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Second-group reading.
            PPMU.Measure(PmuPinNames2, true, "API_VT_current_FVMI_200uA_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            Delay(10);
            
            //sock 3
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.K7, true, context);
            // Third group is forced on R_200uA as well.
            PPMU.Force(PmuPinNames3, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Third-group reading.
            PPMU.Measure(PmuPinNames3, true, "API_VT_current_FVMI_200uA_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);

            
            //Sock4
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.K7, true, context);
            // Fourth group is forced on R_200uA as well.
            PPMU.Force(PmuPinNames4, 0, PpmuMode.VOLTAGE_COMPARE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            Delay(10);
            // Fourth-group reading, the last of this file.
            PPMU.Measure(PmuPinNames4, true, "API_VT_current_FVMI_200uA_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, PpmuMode.HIGH_IMPEDANCE, PpmuIRange.R_200uA, VRange.V_6P00, CLAMP_VALUE, 1, 1920);
            RELAY.Switch(RelayMode.OFF);
            
            // Runs after all four groups of this case.
            BinHandle(context);
        }
    }
}
