/*
 * Four test cases drive groups of pins through PPMU force and measure calls, switching relays
 * between steps, and finish by passing the flow context to BinHandle. Three of them repeat one
 * block for each of PmuPinNames1 to PmuPinNames4 in order: disconnect then connect the relays,
 * force zero, force the test level, wait, measure under a label, wait, force zero again.
 * PMU_per_pin instead walks allPmuChannels one channel at a time, switching that channel and one
 * neighbour to the digital card before each measurement. All four share the pin-name fields,
 * allPmuChannels and CLAMP_VALUE of the class, and all but PMU_per_pin end with the relays
 * disconnected.
 */
using System;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Relay;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Primitives;

namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        /// <summary>
        /// Each of the four group blocks uses FIMV with the I20UA range and measures under its own
        /// label, so the four results stay separate in the log.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_20uA(IFlowRunnerContext context)
        {
            LogRawText("PMU_FIMV_20uA");
            // Each group starts by disconnecting and then connecting the relays, so every block
            // passes through the same two relay steps whatever state the block before it left.
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            // Forcing zero with the same mode, range and clamp as the measurement means the next
            // call differs only in level.
            PPMU.Force(PmuPinNames1, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            // This is the non-zero level that is measured. The two Delay(10) calls around Measure
            // separate the reading from the change to this level and from the return to zero.
            PPMU.Force(PmuPinNames1, 0.00001, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            // The label names the group, so a copied block for another group must change this
            // string as well as the pin names.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FIMV_20uA_PmuPinNames1");
            Delay(10);
            // Returning to zero before the disconnect means the relays switch while the pins are
            // forced to zero rather than to the test level.
            PPMU.Force(PmuPinNames1, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames2, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, 0.00001, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FIMV_20uA_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames3, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, 0.00001, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FIMV_20uA_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames4, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, 0.00001, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FIMV_20uA_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.000, PpmuMode.FIMV, PpmuIRange.I20UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            // The method ends with a disconnect and no connect, so the relays stay open when the
            // next test case starts.
            RELAY.Switch(RelayMode.DISCONNECT);
            PPMU.ReadTemperature();//avoid GPIB/USB timeout
            // BinHandle runs once, after all four groups. It is the only use of context in the
            // method.
            BinHandle(context);
        }


        /// <summary>
        /// The same sequence as the 20uA test, step for step. Only the range (I5UA), the non-zero
        /// level and the labels change.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FIMV_5uA(IFlowRunnerContext context)
        {
            LogRawText("PMU_FIMV_5uA");
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames1, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            // This level, 0.000001, is one tenth of the 0.00001 used in the 20uA test.
            PPMU.Force(PmuPinNames1, 0.000001, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FIMV_5uA_PmuPinNames1");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames2, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, 0.000001, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FIMV_5uA_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames3, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, 0.000001, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FIMV_5uA_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames4, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, 0.000001, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FIMV_5uA_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.000, PpmuMode.FIMV, PpmuIRange.I5UA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            PPMU.ReadTemperature();   //avoid GPIB/USB timeout
            BinHandle(context);
        }
        /// <summary>
        /// Two passes, first at 3.000 and then at 12.000, both in FVMV with I64MA, each measuring
        /// one channel at a time. The 12V pass adds Delay(10) waits that the 3V pass lacks.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_per_pin(IFlowRunnerContext context)
        {
            //=======3V========
            LogRawText("PMU_per_pin_3V");
            // Before the loop, all channels are forced to zero in FVMI with I2MA and the relays
            // are connected. The same two steps restore this state after each pass.
            PPMU.Force(allPmuChannels, 0.000, PpmuMode.FVMI, PpmuIRange.I2MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);//PMU
            RELAY.Switch(RelayMode.CONNECT);
            for (int count = 0; count < allPmuChannels.Length; count++)
            {
                // Each iteration begins by forcing zero on every channel and then disconnecting,
                // in this order, before anything specific to count is set up.
                PPMU.Force(allPmuChannels, 0.000, PpmuMode.FVMI, PpmuIRange.I2MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);//PMU
                RELAY.Switch(RelayMode.DISCONNECT);
                // This is a one-element array because Measure and SwitchToDigitalCard take arrays.
                // It holds only the channel under test.
                String[] PmuChannel = { allPmuChannels[count] };
                // The 3.000 level is forced on all channels, not just the one under test. Only
                // PmuChannel is passed to Measure.
                PPMU.Force(allPmuChannels, 3.000, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
                String[] PmuChannelsForNear;
                // The last channel has no next one, so it takes the channel before it as its
                // neighbour. Every other count switches count + 1.
                if (count != allPmuChannels.Length - 1)
                {
                    PmuChannelsForNear = new String[] { allPmuChannels[count + 1] };
                }
                else
                {
                    PmuChannelsForNear = new String[] { allPmuChannels[count - 1] };
                }
                // The neighbour is switched to the digital card before the channel under test, and
                // both switches come before the Measure call.
                RELAY.SwitchToDigitalCard(PmuChannelsForNear);//change near pin
                RELAY.SwitchToDigitalCard(PmuChannel);
                // Every iteration of this pass uses the same label, so the results differ only by
                // the channel in PmuChannel.
                PPMU.Measure(PmuChannel, true, "API_PMU_per_pin");
            }
            // After the loop, zero force and connect are applied again. The 12V pass then repeats
            // these same two lines before its own loop.
            PPMU.Force(allPmuChannels, 0.000, PpmuMode.FVMI, PpmuIRange.I2MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);//PMU
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.ReadTemperature();//avoid GPIB/USB timeout

            //=======12V========
            LogRawText("PMU_per_pin_12V");
            PPMU.Force(allPmuChannels, 0.000, PpmuMode.FVMI, PpmuIRange.I2MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);//PMU
            RELAY.Switch(RelayMode.CONNECT);

            // The loop matches the 3V loop except for the 12.000 level, the two Delay(10) calls
            // and the label.
            for (int count = 0; count < allPmuChannels.Length; count++)
            {

                PPMU.Force(allPmuChannels, 0.000, PpmuMode.FVMI, PpmuIRange.I2MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);//PMU
                RELAY.Switch(RelayMode.DISCONNECT);
                String[] PmuChannel = { allPmuChannels[count] };
                // The Delay(10) after this force and the one before Measure are the only timing
                // differences from the 3V iteration.
                PPMU.Force(allPmuChannels, 12.000, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);//PPMU
                Delay(10);
                String[] PmuChannelsForNear;
                // The neighbour choice is the same as in the 3V pass, with the same need for at
                // least two channels.
                if (count != allPmuChannels.Length - 1)
                {
                    PmuChannelsForNear = new String[] { allPmuChannels[count + 1] };
                }
                else
                {
                    PmuChannelsForNear = new String[] { allPmuChannels[count - 1] };
                }
                RELAY.SwitchToDigitalCard(PmuChannelsForNear);//change near pin
                RELAY.SwitchToDigitalCard(PmuChannel);
                Delay(10);
                // A distinct label keeps the 12V readings apart from the 3V readings of the same
                // channels.
                PPMU.Measure(PmuChannel, true, "API_PMU_per_pin_12V");
            }
            PPMU.Force(allPmuChannels, 0.000, PpmuMode.FVMI, PpmuIRange.I2MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);//PMU
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.ReadTemperature();//avoid GPIB/USB timeout
            // BinHandle is called only once, after both passes, so it runs after every channel has
            // been measured at both levels.
            BinHandle(context);
        }
        /// <summary>
        /// The same per-group block as the FIMV tests, but in FVMV with I64MA and negative levels.
        /// There are two sweeps over the four groups, at -3.3 and then at -8.0.
        /// </summary>
        [IxvotorTestCase]
        public void PMU_FVMV_EXT_Minus(IFlowRunnerContext context)
        {
            //=============================V============================
            LogRawText("PMU_FVMV_EXT_Minus_3.3V");
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            // Each group is forced to 0.0 and then to -3.3, so the change to the negative level
            // always starts from zero.
            PPMU.Force(PmuPinNames1, -3.3, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_EXT_Minus_PmuPinNames1");
            Delay(10);
            // Forcing back to 0.0 before the disconnect leaves the group at zero before the next
            // group is connected.
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -3.3, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_EXT_Minus_PmuPinNames2");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -3.3, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_EXT_Minus_PmuPinNames3");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -3.3, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_EXT_Minus_PmuPinNames4");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            // The first sweep ends disconnected, and its temperature read follows before the
            // second sweep begins.
            RELAY.Switch(RelayMode.DISCONNECT);
            PPMU.ReadTemperature();   //avoid GPIB/USB timeout

            //=============================V============================
            LogRawText("PMU_FVMV_EXT_Minus_8V");
            // The second sweep repeats the disconnect even though the relays were just
            // disconnected, keeping each group block identical in form.
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            // Only the level, -8.0 in place of -3.3, and the labels differ from the first sweep.
            PPMU.Force(PmuPinNames1, -8.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            // The labels here use PPN1 to PPN4 with an _8V suffix, unlike the PmuPinNames labels
            // of the -3.3 sweep. Anything that reads results by label must match both forms.
            PPMU.Measure(PmuPinNames1, true, "API_PMU_FVMV_EXT_Minus_PPN1_8V");
            Delay(10);
            PPMU.Force(PmuPinNames1, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames2, -8.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_PMU_FVMV_EXT_Minus_PPN2_8V");
            Delay(10);
            PPMU.Force(PmuPinNames2, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames3, -8.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_PMU_FVMV_EXT_Minus_PPN3_8V");
            Delay(10);
            PPMU.Force(PmuPinNames3, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            RELAY.Switch(RelayMode.DISCONNECT);
            RELAY.Switch(RelayMode.CONNECT);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            PPMU.Force(PmuPinNames4, -8.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_PMU_FVMV_EXT_Minus_PPN4_8V");
            Delay(10);
            PPMU.Force(PmuPinNames4, 0.0, PpmuMode.FVMV, PpmuIRange.I64MA, VRange.AUTO, CLAMP_VALUE, 1, 1920, 0);
            // As in the FIMV tests, the method leaves the relays disconnected.
            RELAY.Switch(RelayMode.DISCONNECT);
            PPMU.ReadTemperature();   //avoid GPIB/USB timeout
            // BinHandle runs once, after both sweeps have measured all four groups.
            BinHandle(context);
        }
    }
}
