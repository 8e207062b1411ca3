/*
 * Runs PPMU force-and-measure sequences over the 64 PMU channels, split into four interleaved
 * groups of 16. For each group, a test case switches relays, forces 0 V and then a target voltage,
 * waits, measures under a group-specific label and forces the group back to 0 V. A 3 V pass over
 * all four groups is followed by a 12 V pass, and each pass ends with all PMU relays off and a
 * temperature read. Each test case finishes by binning through the flow context. The two test
 * cases differ mainly in the PPMU current range they force with; the name tables they share are
 * built once by the static constructor.
 */
using System.Linq;
using Ixvotor.Core.Model.Dps;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Relay;

namespace Ixvotor.User.Program
{
    [Ixvotor.Core.Primitives.Extend.IxvotorCodeAttribute(DisplayName="Self Calibration", Author="velreria", Time="2023/08/04", Program="Ixvotor", Description="Migrate from v1.2.0")]
    public partial class UserProgram : Ixvotor.Core.Primitives.Extend.IxvotorCode
    {
        /// <summary>
        /// Eight slots, filled by the static constructor; DpsForce0V drives all of them in one
        /// call.
        /// </summary>
        private static string[] allDpsPins = new string[8];
        /// <summary>
        /// Sixty-four slots, filled by the static constructor so index i holds channel number i+1,
        /// e.g. index 0 holds "A01" and index 63 holds "A64".
        /// </summary>
        private static string[] allPmuChannels = new string[64];
        /// <summary>
        /// Group 1 takes every fourth channel starting at A01. Groups 2 to 4 start at A02, A03 and
        /// A04 with the same stride of four. The four 16-entry tables therefore cover each of the
        /// 64 channels exactly once, and adjacent channel numbers never share a group.
        /// </summary>
        private static string[] PmuPinNames1 = {"A01", "A05", "A09", "A13", "A17", "A21", "A25", "A29", "A33", "A37", "A41", "A45", "A49", "A53", "A57", "A61" };
        private static string[] PmuPinNames2 = {"A02", "A06", "A10", "A14", "A18", "A22", "A26", "A30", "A34", "A38", "A42", "A46", "A50", "A54", "A58", "A62" };
        private static string[] PmuPinNames3 = {"A03", "A07", "A11", "A15", "A19", "A23", "A27", "A31", "A35", "A39", "A43", "A47", "A51", "A55", "A59", "A63" };
        private static string[] PmuPinNames4 = {"A04", "A08", "A12", "A16", "A20", "A24", "A28", "A32", "A36", "A40", "A44", "A48", "A52", "A56", "A60", "A64" };

        /// <summary>
        /// Runs once before the type is first used, so both name tables are complete before any
        /// test case touches them.
        /// </summary>
        static UserProgram()
        {
            // Fills channel names A01 to A64, the same naming the four group tables use.
            for(int i = 0; i < allPmuChannels.Length; i++)
            {
                // Indices 0 to 8 map to channel numbers 1 to 9, the only single-digit numbers,
                // which need a padding zero to match the two-digit form.
                if(i<9)
                {
                    // The literal 00 is the int zero, and the string concatenation turns it into
                    // "0". Because evaluation runs left to right, "A"+00 is already a string, so
                    // (i+1) is appended rather than added. For example, i=3 gives "A" + "0" + "4"
                    // = "A04".
                    allPmuChannels[i] = "A"+00+(i+1); 
                }
                else
                {
                    // From i=9 on, the number already has two digits, e.g. i=9 gives "A10" and
                    // i=63 gives "A64".
                    allPmuChannels[i] = "A"+(i+1); 
                }  
            }
            // Pin names run DPS1 to DPS8.
            for(int i = 0; i < allDpsPins.Length; i++)
                allDpsPins[i] = "DPS"+(i+1); 
        }
        /// <summary>
        /// Both test cases call this as their last step, after every measurement of both passes, so
        /// binning under "API_daq" happens once per test-case run.
        /// </summary>
        private void BinHandle(Ixvotor.Core.Primitives.IFlowRunnerContext context)
        {
            context.BinHandler.Binning("API_daq"); 
        }
        /// <summary>
        /// Forces 0 V on all eight DPS pins in FVMI mode with the 10 mA current range, the 16 V
        /// voltage range and a current limit of 0.
        /// </summary>
        private void DpsForce0V(Ixvotor.Core.Primitives.IFlowRunnerContext context)
        {
            DPS.Force(allDpsPins, voltage:0, Ixvotor.Core.Model.Dps.DpsMode.FVMI, Ixvotor.Core.Model.Dps.DpsIRange.I_10mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, currentLimit:0);
        }
        
        /// <summary>
        /// Uses the I_200mA current range for every force in both passes.
        /// </summary>
        [Ixvotor.Core.Primitives.Extend.IxvotorTestCase]
        public void PMU_FVMV_EXT(Ixvotor.Core.Primitives.IFlowRunnerContext context)
        {
            // Marks the start of the 3 V pass in the raw log, so the measurements that follow can
            // be told apart from the 12 V pass below.
            LogRawText("PMU_FVMV_60mA_3V");
            // Switching AllPmuOff before OSC clears whatever relay state the previous step left,
            // so each group starts from the same relay setup.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // This first force sets the group's mode and ranges at 0 V; the next call then steps
            // the same group from 0 V to the target.
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames1, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            // Waits after the voltage step so the level can settle before the measurement.
            Delay(10);
            // The label names the group, so the 16 readings of each group are recorded separately;
            // the 12 V pass uses different labels, so results of the two passes do not share a
            // name.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_EXT_PmuPinNames1");
            // Waits after measuring before the group is driven back down.
            Delay(10);
            // Brings this group back to 0 V before the relays are switched for the next group.
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Group 2 repeats the same relay, force, delay and measure pattern as group 1.
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames2, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_EXT_PmuPinNames2");
            Delay(10);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Group 3 follows the same pattern with its own label.
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames3, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_EXT_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Group 4 closes the pass; after it, every one of the 64 channels has been forced and
            // measured once at 3 V.
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames4, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_EXT_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            // This switch has no OSC step, so all PMU relays stay off between the two passes.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff);
            // Reads the temperature after the last group of the pass.
            PPMU.ReadTemperature();

            // The 12 V pass repeats the 3 V sequence with the same groups, mode and ranges; only
            // the target voltage and the measurement labels change.
            LogRawText("PMU_FVMV_60mA_12V");
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            // Steps from 0 V to 12 V, still inside the VRange_16Vol range passed to every call
            // here.
            PPMU.Force(PmuPinNames1, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            // Labels in this pass follow the PPN-number-and-voltage pattern, distinct from the 3 V
            // pass labels.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_60mA_PPN1_12V");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames2, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_60mA_PPN2_12V");
            Delay(10);
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Group 3 at 12 V, with the same 0 V first, target second ordering.
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames3, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_60mA_PPN3_12V");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Group 4 completes the 12 V sweep over all 64 channels.
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames4, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_60mA_PPN4_12V");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_200mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            // As in the first pass, relays end with every PMU off and no OSC.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff);
            // Takes a second temperature read, this one after the 12 V pass.
            PPMU.ReadTemperature();
            // Binning happens only here, after both passes have been measured.
            BinHandle(context);
        }
        
        /// <summary>
        /// Follows the same two-pass, four-group sequence as PMU_FVMV_EXT but forces with the I_2mA
        /// current range and writes 2mA-specific labels.
        /// </summary>
        [Ixvotor.Core.Primitives.Extend.IxvotorTestCase]
        public void PMU_FVMV_2mA(Ixvotor.Core.Primitives.IFlowRunnerContext context)
        {
            // Marks the 3 V pass for the 2 mA range in the raw log.
            LogRawText("PMU_FVMV_2mA_3V");
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Configures group 1 at 0 V on the 2 mA range before stepping to 3 V.
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames1, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            // Records group 1 at 3 V under its own 2 mA label.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_2mA_PmuPinNames1");
            Delay(10);
            // Returns group 1 to 0 V before the relays move on to group 2.
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames2, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_2mA_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames3, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_2mA_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Group 4 finishes the 3 V pass on the 2 mA range.
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames4, 3, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_2mA_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            // Turns all PMU relays off with no OSC, ending the 3 V pass.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff);
            // Reads the temperature after the 3 V pass, as the other test case does.
            PPMU.ReadTemperature();

            // Starts the 12 V pass on the 2 mA range, using the same groups and ordering as above.
            LogRawText("PMU_FVMV_2mA_12V");
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            // Steps group 1 from the 0 V setup to 12 V.
            PPMU.Force(PmuPinNames1, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            // Uses the PPN-style label so these 12 V results stay distinct from the 3 V results of
            // this test case.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_2mA_PPN1_12V");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames2, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_2mA_PPN2_12V");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames3, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_2mA_PPN3_12V");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff).Switch(RelayMode.OSC);
            // Group 4 is the last group forced at 12 V.
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            PPMU.Force(PmuPinNames4, 12, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_2mA_PPN4_12V");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0, Ixvotor.Core.Model.Ppmu.PpmuMode.FVMI, Ixvotor.Core.Model.Ppmu.PpmuIRange.I_2mA, Ixvotor.Core.Model.Enums.VRange.VRange_16Vol, CLAMP_VALUE, vrangeCode:1920, currentLimit:0);
            // Turns all PMU relays off, ending the 12 V pass.
            RELAY.Switch(Ixvotor.Core.Model.Relay.RelayMode.AllPmuOff);
            // Takes the closing temperature read after the 12 V pass.
            PPMU.ReadTemperature();
            // Bins once, after both passes of this test case are complete.
            BinHandle(context);
        }
    }
}
