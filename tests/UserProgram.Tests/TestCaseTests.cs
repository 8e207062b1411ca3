/*
 * Runs named test cases through the flow runner on an 8-site tester, then checks the tab-separated
 * label, pin and level lines they write to an in-memory datalog. It also checks the bins, site
 * states and PPMU ranges left on the tester. Each test instance gets a new runner and datalog, so
 * no state carries over between tests. Helpers split the 64 pins A01 to A64 into four interleaved
 * groups of 16, matching how the cases log group readings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FlowRunner;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Pattern;
using Ixvotor.Core.Model.Ppmu;
using Xunit;

namespace UserProgram.Tests
{
    /// <summary>
    /// Runs test cases through the flow runner on 8 sites and reads what they wrote to the datalog.
    /// </summary>
    public class TestCaseTests
    {
        /// <summary>
        /// The two-digit format gives A01 rather than A1.
        /// </summary>
        private static readonly string[] AllPins = Enumerable.Range(1, 64).Select(n => "A" + n.ToString("00")).ToArray();
        private static readonly string[] DpsPins = Enumerable.Range(1, 8).Select(n => "DPS" + n).ToArray();
        private readonly StringWriter datalog = new StringWriter();
        private readonly Runner runner;

        public TestCaseTests()
        {
            // 8 sites, with the runner's datalog lines collected in the StringWriter.
            runner = new Runner(8, datalog);
        }

        private void Run(params string[] testCases)
        {
            foreach (var testCase in testCases)
            {
                runner.Run(testCase);
            }
        }

        /// <summary>
        /// The (pin, level) readings written under a label, in the order they were taken.
        /// </summary>
        private List<(string Pin, double Level)> Readings(string label)
            => datalog.ToString().Split(Environment.NewLine)
                .Select(line => line.Split('\t'))
                .Where(fields => fields.Length == 3 && fields[0] == label)
                .Select(fields => (fields[1], double.Parse(fields[2], CultureInfo.InvariantCulture)))
                .ToList();

        /// <summary>
        /// Each 16-pin group (A01, A05, ... for group 1) reads the level under the group's label.
        /// </summary>
        private void AssertGroupsRead(string labelBefore, string labelAfter, double level)
        {
            // Group g takes the pins whose index leaves g − 1 when divided by 4, so group 2 is
            // A02, A06, …, A62. Its label is labelBefore + g + labelAfter, for example
            // API_PMU_FVMV_60mA_PPN + 2 + _12V gives API_PMU_FVMV_60mA_PPN2_12V. Pins and readings
            // must match in order.
            for (int group = 1; group <= 4; group++)
            {
                var pins = AllPins.Where((pin, index) => index % 4 == group - 1);
                Assert.Equal(pins.Select(pin => (pin, level)), Readings(labelBefore + group + labelAfter));
            }
        }

        /// <summary>
        /// Forces 5 V on every pin first, so a later reading of 0 shows that the test case itself
        /// set the level.
        /// </summary>
        private void ForceAllPins(double level)
            => runner.Tester.PPMU.Force(AllPins, level, PpmuMode.FV, PpmuIRange.I2MA, VRange.V8, "1.92");

        /// <summary>
        /// Compared as Enum, so both the enum type and the value must match.
        /// </summary>
        private void AssertAllPinsOn(PpmuIRange range)
            => Assert.All(AllPins, pin => Assert.Equal<Enum>(range, runner.Tester.PPMU.Pins[pin].IRange));

        /// <summary>
        /// Passes vacuously when no bins exist, so the tests that rely on bins also check that
        /// there are 8.
        /// </summary>
        private void AssertBins(string bin) => Assert.All(runner.Tester.BinHandler.Bins.Values, value => Assert.Equal(bin, value));

        [Fact]
        public void PMU_FVMV_EXT_reads_each_group_at_3V_then_12V()
        {
            Run("PMU_FVMV_EXT");

            AssertGroupsRead("API_PMU_FVMV_EXT_PmuPinNames", "", 3);
            AssertGroupsRead("API_PMU_FVMV_60mA_PPN", "_12V", 12);
            Assert.Equal(8, runner.Tester.BinHandler.Bins.Count);
            AssertBins("API_daq");
        }

        [Fact]
        public void PMU_FIMV_2mA_Minus_reads_the_forced_minus_1mA()
        {
            Run("PMU_FIMV_2mA_Minus");

            // The forced −1 mA reads back as −1E-3 on every pin of each group.
            AssertGroupsRead("API_PMU_FIMV_2mA_Minus_PmuPinNames", "", -1E-3);
        }

        [Fact]
        public void PMU_FIMV_20uA_forces_every_group_on_the_20uA_range()
        {
            Run("PMU_FIMV_20uA");

            AssertGroupsRead("API_PMU_FIMV_20uA_PmuPinNames", "", 1E-5);
            AssertAllPinsOn(PpmuIRange.I20UA);
        }

        [Fact]
        public void PMU_FVMI_5uA_holds_every_group_at_0V()
        {
            ForceAllPins(5);

            Run("PMU_FVMI_5uA");

            AssertGroupsRead("API_PMU_FVMI_5uA_PmuPinNames", "", 0);
        }

        [Fact]
        public void PMU_per_pin_reads_A01_to_A64_in_order()
        {
            Run("PMU_per_pin");

            // One reading per pin from A01 to A64, first at 3 V, then at 12 V under the _12V
            // label.
            Assert.Equal(AllPins.Select(pin => (pin, 3.0)), Readings("API_PMU_per_pin"));
            Assert.Equal(AllPins.Select(pin => (pin, 12.0)), Readings("API_PMU_per_pin_12V"));
        }

        [Fact]
        public void DPS_per_pin_reads_each_DPS_pin_at_3V_then_12V()
        {
            Run("DPS_per_pin");

            Assert.Equal(DpsPins.Select(pin => (pin, 3.0)), Readings("API_DPS_per_pin"));
            Assert.Equal(DpsPins.Select(pin => (pin, 12.0)), Readings("API_DPS_per_pin_12V"));
        }

        [Fact]
        public void DPS_1A_and_60mA_cases_log_each_level_under_its_own_label()
        {
            Run("DPS_FVMI_1A", "DPS_FVMV_1A", "DPS_FVMV_60mA");

            // The FVMI case reads 0, and the FVMV cases read their forced 3.3 V and 12 V, each
            // under its own label.
            Assert.Equal(DpsPins.Select(pin => (pin, 0.0)), Readings("API_DPS_FVMI_1A"));
            Assert.Equal(DpsPins.Select(pin => (pin, 3.3)), Readings("API_DPS_FVMV_1A"));
            Assert.Equal(DpsPins.Select(pin => (pin, 12.0)), Readings("API_DPS_FVMV_1A_12V"));
            Assert.Equal(DpsPins.Select(pin => (pin, 12.0)), Readings("API_DPS_FVMV_60mA_12V"));
        }

        [Fact]
        public void DPS_FIMV_60mA_reads_48mA()
        {
            Run("DPS_FIMV_60mA");

            Assert.Equal(DpsPins.Select(pin => (pin, 0.048)), Readings("API_DPS_FIMV_60mA"));
        }

        [Fact]
        public void VT_current_cases_measure_on_the_range_they_name()
        {
            Run("VT_current_FVMI_2mA");
            // Ranges are checked after each case, so the second case must change the range the
            // first one left.
            AssertAllPinsOn(PpmuIRange.R_2mA);

            Run("VT_current_FVMI_200uA");
            AssertAllPinsOn(PpmuIRange.R_200uA);
        }

        [Fact]
        public void VT_ALL_PIN_3V_forces_each_16_pin_group()
        {
            ForceAllPins(5);

            Run("VT_ALL_PIN_3V");

            AssertGroupsRead("API_VT_voltage_3V_PmuPinNames", "", 0);
            AssertGroupsRead("API_VT_current_3V_PmuPinNames", "", 0);
        }

        [Fact]
        public void VT_per_pin_voltage_3V_forces_all_64_channels()
        {
            ForceAllPins(5);

            Run("VT_per_pin_voltage_3V");

            var grounds = Readings("API_VT_per_pin_voltage_A17_A64");
            // A17 to A64 is 48 pins, so 4 × 48 = 192 readings, all 0 after the 5 V forced
            // beforehand.
            Assert.Equal(4 * 48, grounds.Count);
            Assert.All(grounds, reading => Assert.Equal(0.0, reading.Level));
        }

        [Fact]
        public void RAM_PAT_and_NOR_PAT_log_a_result_for_each_burst()
        {
            Run("RAM_PAT", "NOR_PAT");

            var results = datalog.ToString().Split(Environment.NewLine).Where(line => line.StartsWith("Pattern ")).ToList();
            // Expects 51 pattern lines: the first two for the ram patterns, and the third the
            // first NOR pattern line.
            Assert.Equal(2 + 49, results.Count);
            Assert.StartsWith("Pattern ram_5M_1KLn on A02, 100 times, period 200: site 0 pass", results[0]);
            Assert.StartsWith("Pattern ram_20M_250Ln on A02, 20 times, period 50:", results[1]);
            Assert.StartsWith("Pattern NOR_20_10M_50Ln on A01, 10 times, period 0:", results[2]);
            AssertBins("API_daq");
        }

        [Fact]
        public void FlowJumpTest_fails_sites_2_6_and_7()
        {
            Run("FlowJumpTest");

            // The sites whose judged state is false, in the order the site table enumerates them.
            Assert.Equal(new[] { 2, 6, 7 }, runner.Tester.Judger.SiteStates.Where(site => !site.Value).Select(site => site.Key));
            Assert.Contains("Site 3: node 1 -> 2 -> 5 -> 8 pass", datalog.ToString());
        }

        [Fact]
        public void DynamicPatLoadTest_passes_every_site_whose_memory_matches()
        {
            Run("DynamicPatLoadTest");

            AssertBins("PASS");
            Assert.Equal(8, runner.Tester.BinHandler.Bins.Count);
            Assert.All(runner.Tester.Judger.SiteStates.Values, Assert.True);
        }

        [Fact]
        public void DynamicPatLoadTest_fails_every_site_when_one_memory_differs()
        {
            // Alters the Calibration pattern on A01 before the run, after which every site is
            // expected to fail and land in the test case's bin.
            runner.Tester.PATTERN.Update("Calibration", "A01", 3, OpCode.JMPM_FFF, 2);

            Run("DynamicPatLoadTest");

            AssertBins("API_DynamicPatLoadTest");
            Assert.All(runner.Tester.Judger.SiteStates.Values, Assert.False);
        }

        [Fact]
        public void DynamicPatUpdateTest_passes_every_site_after_updating_every_slot()
        {
            Run("DynamicPatUpdateTest");

            AssertBins("PASS");
            Assert.All(runner.Tester.Judger.SiteStates.Values, Assert.True);
        }

        [Fact]
        public void An_unknown_test_case_name_is_refused()
        {
            // A known name followed by an unknown one must make Main return a nonzero code.
            Assert.NotEqual(0, Runner.Main(new[] { "PMU_FVMV_EXT", "NoSuchTestCase" }));
        }
    }
}
