/*
 * Adds three test cases and a set of helper methods to the partial UserProgram class.
 * VT_per_pin_voltage_3V runs four pin groups one after another through two stages: a voltage stage
 * in which the group is measured alongside the large group E, and a current stage in which only
 * that group is reconnected. DynamicPatLoadTest compares pattern memory with the "Calibration"
 * pattern and gives every site one shared verdict. DynamicPatUpdateTest first updates that pattern
 * per site and sends trim info, then compares and bins the same way. The TestAction_ helpers only
 * append fixed site numbers to lists the caller passes in.
 */
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model.Enums;
using System.Collections.Generic;
using System;
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Model.ChannelMap;
using Ixvotor.Core.Model.Pattern;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Model.Relay;
using System.Text;
namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        /// <summary>
        /// Every stage follows the same order: relay command, PPMU force, Delay, then measure. Each
        /// stage ends with the all-channel KL relay command so the next group starts from the same
        /// relay state.
        /// </summary>
        [IxvotorTestCase]
        public void VT_per_pin_voltage_3V(IFlowRunnerContext context)
        {
            // Groups A to D split A01–A16 with a stride of four. Group A is A01, A05, A09, A13,
            // and group D is A04, A08, A12, A16. Each group is handled in turn by one copy of the
            // two-stage block below.
            string[] forceON_groupA = { "A01", "A05", "A09", "A13" };
            string[] forceON_groupB = { "A02", "A06", "A10", "A14" };
            string[] forceON_groupC = { "A03", "A07", "A11", "A15" };
            string[] forceON_groupD = { "A04", "A08", "A12", "A16" };
            // Group E holds the 48 pins A17–A64, listed by stride four: A17, A21 … A61, then A18 …
            // A62, and so on. It is connected and measured in the voltage stage of every group,
            // each time under the same result name.
            string[] forceON_groupE = { "A17", "A21", "A25", "A29", "A33", "A37", "A41", "A45", "A49", "A53", "A57", "A61", "A18", "A22", "A26", "A30", "A34", "A38", "A42", "A46", "A50", "A54", "A58", "A62", "A19", "A23", "A27", "A31", "A35", "A39", "A43", "A47", "A51", "A55", "A59", "A63", "A20", "A24", "A28", "A32", "A36", "A40", "A44", "A48", "A52", "A56", "A60", "A64" };
            
            // Group A and group E are switched ON together before forcing, so both are connected
            // for this voltage stage.
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupA, RelayState.ON, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupE, RelayState.ON, true, context);
            
            //'DUT supplies VDD
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            // A Delay(10) follows each force, measure and relay command, so no step starts right
            // after the previous one.
            Delay(10);
            
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupA, true, "API_VT_per_pin_voltage_3V_1");
            Delay(10);
            
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupE, true, "API_VT_per_pin_voltage_A17_A64");
            // This measurement repeats in all four voltage stages under the same name,
            // API_VT_per_pin_voltage_A17_A64.
            Delay(10);
            
            
            //'Close ForceON
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            // Only group A is switched back on after this all-channel KL command, which leaves
            // group E out of the current stage.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
            
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupA, RelayState.ON, true, context);
            // Forcing 0.0 in FI mode on group A alone, in the 2 mA range, is the setup for the
            // current measurement that follows.
            PPMU.Force(forceON_groupA, 0.0, PpmuMode.FI, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupA, true, "API_VT_per_pin_current_3V_1");
            Delay(10);
            
            //'Close ForceON
            PPMU.Force(forceON_groupA, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            
            // The FV force just above puts group A back in voltage mode before this all-channel
            // relay command ends group A's stages.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
            
            
            // The same two-stage block repeats for group B. Only the group and the result-name
            // suffix change.
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupB, RelayState.ON, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupE, RelayState.ON, true, context);
            
            //'DUT supplies VDD
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupB, true, "API_VT_per_pin_voltage_3V_2");
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupE, true, "API_VT_per_pin_voltage_A17_A64");
            Delay(10);
            
            //'Close ForceON
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
            
            // In this current stage only group B is forced in FI; all other channels keep the FV
            // state set at the end of the voltage stage.
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupB, RelayState.ON, true, context);
            PPMU.Force(forceON_groupB, 0.0, PpmuMode.FI, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupB, true, "API_VT_per_pin_current_3V_2");
            Delay(10);
            
            
            //'Close ForceON
            PPMU.Force(forceON_groupB, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
            
            // The third repetition, for group C, with suffix _3.
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupC, RelayState.ON, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupE, RelayState.ON, true, context);
            
            //'DUT supplies VDD
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupC, true, "API_VT_per_pin_voltage_3V_3");
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupE, true, "API_VT_per_pin_voltage_A17_A64");
            Delay(10);
            
            //'Close ForceON
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
            
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupC, RelayState.ON, true, context);
            PPMU.Force(forceON_groupC, 0.0, PpmuMode.FI, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupC, true, "API_VT_per_pin_current_3V_3");
            Delay(10);
            
            //'Close ForceON
            PPMU.Force(forceON_groupC, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
            
            
            // The fourth repetition, for group D, with suffix _4.
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupD, RelayState.ON, true, context);
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupE, RelayState.ON, true, context);
            
            //'DUT supplies VDD
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupD, true, "API_VT_per_pin_voltage_3V_4");
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupE, true, "API_VT_per_pin_voltage_A17_A64");
            Delay(10);
            
            //'Close ForceON
            PPMU.Force(allPmuChannels, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
            
            IxvotorSystem.Relay.GetRelayCmdByPinName(forceON_groupD, RelayState.ON, true, context);
            PPMU.Force(forceON_groupD, 0.0, PpmuMode.FI, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            Delay(10);
            
            //'DUT supplies VDD
            PPMU.Measure(forceON_groupD, true, "API_VT_per_pin_current_3V_4");
            Delay(10);
            
            //'Close ForceON
            PPMU.Force(forceON_groupD, 0.0, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, CLAMP_VALUE, 1, 1920, 0);
            
            // This final all-channel KL command leaves the relays in the same state as at the end
            // of every earlier group.
            IxvotorSystem.Relay.GetRelayCmdAllChannel(RelayMode.KL, true, context);
            Delay(10);
        }

        /// <summary>
        /// Gives all sites one shared verdict: each site number goes either into failSites or into
        /// passSites as a whole, never split by site.
        /// </summary>
        [IxvotorTestCase]
        public void DynamicPatLoadTest(IFlowRunnerContext context)
        {
            string binName = "API_DynamicPatLoadTest";                               
            // siteInfos supplies the site numbers that fill activeSites. Its Count also drives the
            // loop that builds that list.
            var siteInfos = context.ChannelMapProvider.GetAllSiteInfos();      
            List<int> activeSites = new List<int>();                 
            // Both arrays start empty. One of them is replaced by the active-site list below, and
            // the other stays empty when it is passed to the judger and the binner.
            int[] failSites = new int[0];
            int[] passSites = new int[0];
            string patternName = "Calibration";
            // hasfail chooses which log lines are written. It is set from the comparison entries
            // and not from siteInfos.
            bool hasfail = false;

            // Compares each site's pattern memory with the pattern; true where they match.
            var siteResults = base.PATTERN.CompareRamPat(context, patternName);



            // Save result's info.
            StringBuilder resultInfo = new StringBuilder();
            // The header has three lines: the test item name, a timestamp with milliseconds, then
            // the bin name followed by a colon.
            resultInfo.AppendLine($"{context.TestItemInfo.Name} Result: {Environment.NewLine}{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff}{Environment.NewLine}{binName}:");
            for (int index = 0; index < siteInfos.Count; index++)
            {
                // The list holds each site's No, so failSites and passSites below receive site
                // numbers and not indexes into siteInfos.
                activeSites.Add(siteInfos[index].No);
            }

          
            // If the comparison returns no entries, hasfail stays false and passSites stays empty,
            // so no site is logged or binned as passing.
            foreach (var siteResult in siteResults)  
            {
                // The first false entry logs its key and value, copies every active site into
                // failSites, and ends the loop. Entries after it are not logged.
                if (!siteResult.Value)
                {
                    resultInfo.AppendLine($"{siteResult.Key}:{siteResult.Value}");
                    failSites = activeSites.ToArray();
                    hasfail = true;
                    break;
                }
                else
                {
                    // Each true entry copies the whole active-site list into passSites again. With
                    // sites 1 and 2 and entries {1:true, 2:true}, passSites becomes [1,2] and the
                    // log gets "1:True" and "2:True".
                    hasfail = false;
                    resultInfo.AppendLine($"{siteResult.Key}:{siteResult.Value}");
                    passSites = activeSites.ToArray();
                }
            }

            // The log always has both lines, and the side with no sites prints its label with
            // nothing after it.
            if (hasfail)
            {
                resultInfo.AppendLine("PassSites:");
                resultInfo.AppendLine("FailSites:" + string.Join(",", failSites));
            }
            else
            {
                resultInfo.AppendLine("PassSites:" + string.Join(",", passSites));
                resultInfo.AppendLine("FailSites:");
            }

            // binInfo is used only by LogBoolean. Binning below takes binName directly.
            var binInfo = context.FlowCatalog.GetBinningInfo(binName);
            // The judger gets both arrays, and one of them stays empty unless both were filled in
            // the loop.
            context.Judger.UpdateSiteState(failSites, passSites);
            LogRawText(resultInfo.ToString());
            LogBoolean(siteInfos, binInfo);
            // Passing sites go to the flow's pass soft bin and failing sites to the bin named by
            // binName, so one of these two calls usually gets an empty array.
            context.BinHandler.Binning(passSites, context.FlowContext.PassSoftBin);
            context.BinHandler.Binning(failSites, binName);
        }

        [IxvotorTestCase]
        public void DynamicPatUpdateTest(IFlowRunnerContext context)
        {
            // Works like DynamicPatLoadTest, except that it changes the pattern before the
            // comparison.
            string binName = "API_DynamicPatUpdateTest";
            var siteInfos = context.ChannelMapProvider.GetAllSiteInfos();        // 获取站点信息      
            List<int> activeSites = new List<int>();                 // 使能的工位
            // Both arrays start empty. One of them is replaced by the active-site list below, and
            // the other stays empty when it is passed to the judger and the binner.
            int[] failSites = new int[0];
            int[] passSites = new int[0];
            string patternName = "Calibration";
            bool hasfail = false;

            // Save result's info.
            StringBuilder resultInfo = new StringBuilder();
            resultInfo.AppendLine($"{context.TestItemInfo.Name} Result: {Environment.NewLine}{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff}{Environment.NewLine}{binName}:");


            // Refresh pattern.
            // Update coefficient.“VDD”pattern index 6 & 7
            for (int index = 0; index < siteInfos.Count; index++)
            {
                // slot is the site number, so each active site gets its own update.
                int slot = siteInfos[index].No;
                // Each call targets pin A01 with OpCode.JMPM_FFF and the argument 2, passed on as
                // given.
                base.PATTERN.Update(patternName, "A01", slot, OpCode.JMPM_FFF,2);
            }
            // Runs once after every per-site update and before CompareRamPat, so the comparison
            // sees both changes. The indices 6 and 7 match the ones named in the comment above.
            IxvotorSystem.TrimPatternCode.SendTrimInfo(patternName, new int[]{6,7}, context, true);


            // Compares each site's pattern memory with the pattern; true where they match.
            var siteResults = base.PATTERN.CompareRamPat(context, patternName);



            // The active-site list is built only after the comparison, from the same siteInfos
            // used for the updates.
            for (int index = 0; index < siteInfos.Count; index++)
            {
                activeSites.Add(siteInfos[index].No);
            }

          
            // If the comparison returns no entries, hasfail stays false and passSites stays empty,
            // so no site is logged or binned as passing.
            foreach (var siteResult in siteResults)  
            {
                // As in the load test, the first mismatch logs its entry, marks every active site
                // failing, and stops the loop.
                if (!siteResult.Value)
                {
                    resultInfo.AppendLine($"{siteResult.Key}:{siteResult.Value}");
                    failSites = activeSites.ToArray();
                    hasfail = true;
                    break;
                }
                else
                {
                    resultInfo.AppendLine($"{siteResult.Key}:{siteResult.Value}");
                    passSites = activeSites.ToArray();
                    hasfail = false;
                }
            }

            // The log lines are built the same way as in DynamicPatLoadTest.
            if (hasfail)
            {
                resultInfo.AppendLine("PassSites:");
                resultInfo.AppendLine("FailSites:" + string.Join(",", failSites));
            }
            else
            {
                resultInfo.AppendLine("PassSites:" + string.Join(",", passSites));
                resultInfo.AppendLine("FailSites:");
            }


            var binInfo = context.FlowCatalog.GetBinningInfo(binName);
            context.Judger.UpdateSiteState(failSites, passSites);
            // Here LogBoolean runs before LogRawText, the opposite of DynamicPatLoadTest.
            LogBoolean(siteInfos, binInfo);
            LogRawText(resultInfo.ToString());
            // Binning follows the same rule as in DynamicPatLoadTest: pass sites go to the pass
            // soft bin and fail sites to binName.
            context.BinHandler.Binning(passSites, context.FlowContext.PassSoftBin);
            context.BinHandler.Binning(failSites, binName);
        }


        /// <param name="context"> 流程运行的上下文,包含所有的运行参数 </param>
        /// <param name="passSites"> 测试通过的工位 </param>
        /// <param name="failSites"> 测试不通过的工位</param>
        private void TestAction_1(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {
            // None of the TestAction_ helpers reads context or clears the lists. Calling one twice
            // with the same lists adds its numbers twice, for example 0,1,2,3,0,1,2,3.
            passSites.AddRange(new int[] { 0,1,2,3 });
            failSites.AddRange(new int[] { 4,5,6,7 });
        }

        /// <summary>
        /// Marks site 0 as passing and sites 1 to 3 as failing.
        /// </summary>
        private void TestAction_2(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {
            passSites.AddRange(new int[] { 0 });

            failSites.AddRange(new int[] { 1, 2, 3 });
        }

        /// <summary>
        /// Adding the empty array leaves failSites unchanged, so only site 0 is appended.
        /// </summary>
        private void TestAction_4(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {
            passSites.AddRange(new int[] { 0 });
            failSites.AddRange(new int[] { });
        }

        /// <summary>
        /// Marks site 1 as passing and sites 2 and 3 as failing. TestAction_7 appends the same
        /// numbers.
        /// </summary>
        private void TestAction_5(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {


            passSites.AddRange(new int[] { 1 });

            failSites.AddRange(new int[] { 2, 3 });
        }

        /// <summary>
        /// Same sites as TestAction_5: 1 passes, 2 and 3 fail.
        /// </summary>
        private void TestAction_7(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {


            passSites.AddRange(new int[] { 1 });

            failSites.AddRange(new int[] { 2, 3 });
        }

        /// <summary>
        /// Marks site 3 as passing and site 2 as failing, in the reverse order of the other
        /// helpers.
        /// </summary>
        private void TestAction_8(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {


            passSites.AddRange(new int[] { 3 });
            failSites.AddRange(new int[] { 2 });
        }
        /// <summary>
        /// Adds nothing to failSites. Sites 4 to 7 are appended as passing, the same sites
        /// TestAction_1 marks as failing.
        /// </summary>
        private void TestAction_3(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {
            passSites.AddRange(new int[] {4,5,6,7 });
        }

        /// <summary>
        /// Splits sites 4 to 7: sites 4 and 5 pass, sites 6 and 7 fail.
        /// </summary>
        private void TestAction_6(IFlowRunnerContext context, List<int> passSites, List<int> failSites)
        {
            passSites.AddRange(new int[] {4,5 });
            failSites.AddRange(new int[] {6,7 });
        }
    }
}
