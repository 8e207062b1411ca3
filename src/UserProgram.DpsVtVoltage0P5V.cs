/*
 * Calibration test cases that drive the DPS and PPMU instruments through fixed force-and-measure
 * sequences and then pass the context to BinHandle. Most DPS cases follow one pattern per level:
 * DpsForce0V, close the relays, force a value in a chosen mode and current range, measure under a
 * named label, call DpsForce0V again and read temperature. Force-voltage cases (FVMV) run two
 * levels each, while force-current cases (FIMV) run one level per range. The PPMU case steps
 * through four pin groups in turn, routing each one, measuring at 0 and switching the relays off
 * before the next group. All cases share allDpsPins, CLAMP_VALUE and the PmuPinNames groups, which
 * are declared elsewhere in the partial class.
 */
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;
using Ixvotor.Core.Model.Dps;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Relay;

namespace Ixvotor.User.Program
{
    public partial class UserProgram : IxvotorCode
    {
        #region DPS Calibration

        /// <summary>
        /// Checks the 2mA range in FVMV mode at 3.3 V and then at 12 V. Each level starts with
        /// DpsForce0V and ends with it before ReadTemperature, so the 12 V level does not start
        /// from the 3.3 V left by the first level.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_2mA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_2mA_3.3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            // Each Delay(10) gives a fixed wait between the relay, force and measure steps. The
            // same spacing recurs in every two-level case below.
            Delay(10);
            // The second argument is the forced level, here 3.3. Only this value and the DpsIRange
            // change between the FVMV cases, and every one of them passes CLAMP_VALUE.
            DPS.Force(allDpsPins, 3.3, DpsMode.FVMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            // The label for this level has no suffix and the 12 V label adds _12V. The LogRawText
            // text is not passed to Measure, so these labels are what keep the two levels' results
            // apart.
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_2mA", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            // ReadTemperature follows each return to 0 V, which pairs every level's measurement
            // with a temperature reading taken just after it.
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_2mA_12V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 12, DpsMode.FVMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_2mA_12V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();

            // BinHandle is the last call in every case and receives the same context that was
            // passed in.
            BinHandle(context);
        }

        /// <summary>
        /// Same two-level sequence as DPS_FVMV_2mA, in the 200uA range: 3.3 V and then 12 V.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_200uA(IFlowRunnerContext context)
        {

            LogRawText("DPS_FVMV_200uA_3.3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 3.3, DpsMode.FVMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_200uA", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_200uA_12V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 12, DpsMode.FVMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_200uA_12V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();

            BinHandle(context);
        }

        /// <summary>
        /// Same two-level sequence, in the 20uA range.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_20uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_20uA_3.3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 3.3, DpsMode.FVMV, DpsIRange.IRange20uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_20uA", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_20uA_12V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 12, DpsMode.FVMV, DpsIRange.IRange20uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_20uA_12V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// Same two-level sequence, in the 5uA range.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_5uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_5uA_3.3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 3.3, DpsMode.FVMV, DpsIRange.IRange5uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_5uA", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_5uA_12V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 12, DpsMode.FVMV, DpsIRange.IRange5uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_5uA_12V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// Negative-voltage check in the 60mA range at -3 V and then -8 V. Unlike the lower ranges,
        /// the relays are set to DpsRelayState.IRange1 rather than On. Every 60mA case in this file
        /// uses IRange1, including DPS_FIMV_60mA, DPS_FIMV_60mA_Minus and DPS13.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_60mA_Minus(IFlowRunnerContext context)
        {
            // The first level is -3 V, not the -3.3 V used by the negative cases in the lower
            // ranges.
            LogRawText("DPS_FVMV_60mA_Minus_3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.IRange1);
            Delay(10);
            DPS.Force(allDpsPins, -3, DpsMode.FVMV, DpsIRange.IRange60mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_60mA_Minus", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_60mA_Minus_8V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.IRange1);
            Delay(10);
            DPS.Force(allDpsPins, -8, DpsMode.FVMV, DpsIRange.IRange60mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_60mA_Minus_8V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();

            BinHandle(context);
        }

        /// <summary>
        /// Negative counterpart of DPS_FVMV_2mA, at -3.3 V and then -8 V, with the relays set to
        /// On.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_2mA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_2mA_Minus_3.3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -3.3, DpsMode.FVMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_2mA_Minus", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_2mA_Minus_8V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -8, DpsMode.FVMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_2mA_Minus_8V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();

            BinHandle(context);
        }

        /// <summary>
        /// Negative check in the 200uA range, at -3.3 V and then -8 V.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_200uA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_200uA_Minus_3.3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -3.3, DpsMode.FVMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_200uA_Minus", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_200uA_Minus_8V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -8, DpsMode.FVMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_200uA_Minus_8V", EnableFilter: true);

            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// Negative check in the 20uA range. Both levels log the same text, so only the Measure
        /// labels, with and without _8V, tell the -3.3 V and -8 V results apart.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_20uA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_20uA_Minus");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -3.3, DpsMode.FVMV, DpsIRange.IRange20uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_20uA_Minus", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_20uA_Minus");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -8, DpsMode.FVMV, DpsIRange.IRange20uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_20uA_Minus_8V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// Negative check in the 5uA range, at -3.3 V and then -8 V.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FVMV_5uA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FVMV_5uA_Minus");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -3.3, DpsMode.FVMV, DpsIRange.IRange5uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_5uA_Minus", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            LogRawText("DPS_FVMV_5uA_Minus_8V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -8, DpsMode.FVMV, DpsIRange.IRange5uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FVMV_5uA_Minus_8V", EnableFilter: true);
            Delay(10);
            DpsForce0V(context);
            DPS.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// Forces and measures one pin at a time in the 200uA range, first at 3 V and then at 12 V.
        /// The relays for all pins are closed once per level, and then the pins of allDpsPins are
        /// visited in order. If allDpsPins is empty, neither loop body runs and only the log,
        /// DpsForce0V, relay and BinHandle calls take place.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_per_pin(IFlowRunnerContext context)
        {
            LogRawText("DPS_per_pin_3V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            for (int i = 0; i < allDpsPins.Length; i++)
            {
                // A one-element array lets the same Force and Measure calls that take allDpsPins
                // address a single pin. With pins {A, B}, for example, the first pass forces and
                // measures only A.
                string[] dPin = new string[1] { allDpsPins[i] };
                DPS.Force(dPin, 3, DpsMode.FVMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
                Delay(10);
                // Every pin is measured under the same label, so within a level the results are
                // told apart only by the pin passed in dPin.
                DPS.Measure(dPin, true, "API_DPS_per_pin", EnableFilter: true);
                // DpsForce0V runs after each pin. Unlike in the group cases, no Delay comes
                // between this call and the next pin's Force.
                DpsForce0V(context);
                DPS.ReadTemperature();
            }

            // The 12 V pass repeats the loop with its own label suffix, after closing the relays
            // again for all pins.
            LogRawText("DPS_per_pin_12V");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            for (int i = 0; i < allDpsPins.Length; i++)
            {
                string[] dPin = new string[1] { allDpsPins[i] };
                DPS.Force(dPin, 12, DpsMode.FVMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
                Delay(10);
                DPS.Measure(dPin, true, "API_DPS_per_pin_12V", EnableFilter: true);
                DpsForce0V(context);
                DPS.ReadTemperature();
            }
            BinHandle(context);

        }


        /// <summary>
        /// Measures all DPS pins twice at 0: once after a Force of 0 and once after DpsForce0V,
        /// under labels ending in _1 and _2. This case makes no Relay call and has no Delay between
        /// a force and its measurement, so it runs with whatever relay state earlier steps left.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_0V(IFlowRunnerContext context)
        {
            LogRawText("DPS_0V");
            // This is the only Force in the file that uses DpsMode.FVMI; every other voltage force
            // uses FVMV.
            DPS.Force(allDpsPins, 0, DpsMode.FVMI, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
            DPS.Measure(allDpsPins, true, "API_DPS_0V_1", EnableFilter: true);
            DpsForce0V(context);
            DPS.Measure(allDpsPins, true, "API_DPS_0V_2", EnableFilter: true);
            DPS.ReadTemperature();
            BinHandle(context);
        }

        /// <summary>
        /// Force-current check in the 60mA range with the relays set to IRange1. It is the only
        /// FIMV case that calls DpsForce0V after measuring, and the only DPS force that passes
        /// currentLimit: 0.
        /// </summary>
        [IxvotorTestCase]

        public void DPS_FIMV_60mA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_60mA");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.IRange1);
            Delay(10);
            // 48 / 1000.0 is evaluated in floating point and gives 0.048. Written as 48 / 1000,
            // integer division would give 0. The other FIMV levels use the same form, for example
            // 160 / 1000000.0 = 0.00016.
            DPS.Force(allDpsPins, voltage: 48 / 1000.0, Mode: DpsMode.FIMV, IRange: DpsIRange.IRange60mA, VRange: VRange.On, ClampValue: CLAMP_VALUE, currentLimit: 0);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_60mA", EnableFilter: true);
            DpsForce0V(context);
            BinHandle(context);
        }

        /// <summary>
        /// Like DPS_FIMV_2mA_Minus, this case does not call DpsForce0V. It sets the pins to 0 in
        /// FVMV mode in the 2mA range itself before closing the relays, and it waits Delay(100)
        /// rather than Delay(10) between steps.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FIMV_2mA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_2mA");
            DPS.Force(allDpsPins, 0, DpsMode.FVMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            Delay(100);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(100);
            // 0.0016 is written as a plain literal. Read in the units of its range name, each FIMV
            // level is 80% of the range: 48 of 60mA, 1.6 of 2mA, 160 of 200uA, 16 of 20uA and 4 of
            // 5uA.
            DPS.Force(allDpsPins, 0.0016, DpsMode.FIMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            Delay(100);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_2mA", EnableFilter: true);
            BinHandle(context);
        }

        /// <summary>
        /// Single force-current level of 0.00016 in the 200uA range, measured once and followed
        /// directly by BinHandle.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FIMV_200uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_200uA");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 160 / 1000000.0, DpsMode.FIMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_200uA", EnableFilter: true);
            BinHandle(context);
        }
        /// <summary>
        /// Single force-current level of 16 / 1000000.0 = 0.000016 in the 20uA range.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FIMV_20uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_20uA");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 16 / 1000000.0, DpsMode.FIMV, DpsIRange.IRange20uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_20uA", EnableFilter: true);
            BinHandle(context);
        }
        /// <summary>
        /// Single force-current level of 4 / 1000000.0 = 0.000004 in the 5uA range.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FIMV_5uA(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_5uA");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, 4 / 1000000.0, DpsMode.FIMV, DpsIRange.IRange5uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_5uA", EnableFilter: true);
            BinHandle(context);
        }


        /// <summary>
        /// Negative counterpart of DPS_FIMV_60mA, with the relays again set to IRange1. -48 /
        /// 1000.0 gives -0.048.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FIMV_60mA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_60mA_Minus");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.IRange1);
            Delay(10);
            DPS.Force(allDpsPins, -48 / 1000.0, DpsMode.FIMV, DpsIRange.IRange60mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_60mA_Minus", EnableFilter: true);
            BinHandle(context);
        }

        /// <summary>
        /// Sets the pins to 0 in FVMV mode in the 2mA range before closing the relays, as
        /// DPS_FIMV_2mA does, but uses Delay(10). It then forces -1600 / 1000000.0 = -0.0016.
        /// </summary>
        [IxvotorTestCase]

        public void DPS_FIMV_2mA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_2mA_Minus");
            DPS.Force(allDpsPins, 0.000, DpsMode.FVMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -1600 / 1000000.0, DpsMode.FIMV, DpsIRange.IRange2mA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_2mA_Minus", EnableFilter: true);
            BinHandle(context);
        }

        /// <summary>
        /// Negative force-current level of -0.00016 in the 200uA range.
        /// </summary>
        [IxvotorTestCase]

        public void DPS_FIMV_200uA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_200uA_Minus");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -160 / 1000000.0, DpsMode.FIMV, DpsIRange.IRange200uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_200uA_Minus", EnableFilter: true);
            BinHandle(context);
        }

        /// <summary>
        /// Negative force-current level of -0.000016 in the 20uA range.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FIMV_20uA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_20uA_Minus");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -16 / 1000000.0, DpsMode.FIMV, DpsIRange.IRange20uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_20uA_Minus", EnableFilter: true);
            BinHandle(context);
        }

        /// <summary>
        /// Negative force-current level of -0.000004 in the 5uA range.
        /// </summary>
        [IxvotorTestCase]
        public void DPS_FIMV_5uA_Minus(IFlowRunnerContext context)
        {
            LogRawText("DPS_FIMV_5uA_Minus");
            DpsForce0V(context);
            DPS.Relay(allDpsPins, DpsRelayState.On);
            Delay(10);
            DPS.Force(allDpsPins, -4 / 1000000.0, DpsMode.FIMV, DpsIRange.IRange5uA, VRange.On, CLAMP_VALUE);
            Delay(10);
            DPS.Measure(allDpsPins, true, "API_DPS_FIMV_5uA_Minus", EnableFilter: true);
            BinHandle(context);
        }

        /// <summary>
        /// Sets the relays to IRange1 and forces 3.3 V in FVMV mode in the 60mA range, then bins.
        /// It does not log, measure or call DpsForce0V, so it returns with that force still
        /// applied.
        /// </summary>
        [IxvotorTestCase]
        public void DPS13(IFlowRunnerContext context)
        {
            DPS.Relay(allDpsPins, DpsRelayState.IRange1);
            Delay(10);
            DPS.Force(allDpsPins, 3.3, DpsMode.FVMV, DpsIRange.IRange60mA, VRange.On, CLAMP_VALUE);
            BinHandle(context);
        }

        #endregion

        #region PMU Calibration

        /// <summary>
        /// Applies the same steps to PmuPinNames1 through PmuPinNames4 in order. Each group is
        /// routed with GetRelayCmdByPinName in RelayState.HighCurrent, forced to 0 in
        /// PpmuMode.Voltage and measured under a label ending in the group's name. It is then
        /// forced in PpmuMode.VOVEX before RELAY.Switch turns the relays off, and this ends each
        /// group before the next one is routed.
        /// </summary>
        [IxvotorTestCase]
        public void VT_voltage_0P5V(IFlowRunnerContext context)
        {
            LogRawText("VT_voltage_0P5V");
            // Routing comes before the Force, so the group is already in the HighCurrent relay
            // state when it is driven and measured.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames1, RelayState.HighCurrent, true, context);
            // Clamp low is 1 and the vrange code is 1920 in every force of this case. Keep them
            // identical across the groups so their results are comparable.
            PPMU.Force(PmuPinNames1, ForceValue: 0, Mode: PpmuMode.Voltage, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            Delay(10);
            PPMU.Measure(PmuPinNames1, true, "API_VT_voltage_0P5V_PmuPinNames1", EnableFilter: true);
            Delay(10);
            // After the measurement, the group is forced again at 0 in PpmuMode.VOVEX with the
            // same ranges, clamps and vrange code. This happens before the relays are switched
            // off.
            PPMU.Force(PmuPinNames1, ForceValue: 0, Mode: PpmuMode.VOVEX, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            RELAY.Switch(RelayMode.RElayOff);
            Delay(10);
            // The second group is handled like the first; only the pin group and the measurement
            // label change.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames2, RelayState.HighCurrent, true, context);
            PPMU.Force(PmuPinNames2, ForceValue: 0, Mode: PpmuMode.Voltage, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            Delay(10);
            PPMU.Measure(PmuPinNames2, true, "API_VT_voltage_0P5V_PmuPinNames2", EnableFilter: true);
            Delay(10);
            PPMU.Force(PmuPinNames2, ForceValue: 0, Mode: PpmuMode.VOVEX, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            RELAY.Switch(RelayMode.RElayOff);
            Delay(10);
            // The third group follows the same sequence under its own label.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames3, RelayState.HighCurrent, true, context);
            PPMU.Force(PmuPinNames3, ForceValue: 0, Mode: PpmuMode.Voltage, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            Delay(10);
            PPMU.Measure(PmuPinNames3, true, "API_VT_voltage_0P5V_PmuPinNames3", EnableFilter: true);
            Delay(10);
            PPMU.Force(PmuPinNames3, ForceValue: 0, Mode: PpmuMode.VOVEX, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            RELAY.Switch(RelayMode.RElayOff);
            // The fourth group follows the same sequence under its own label.
            IxvotorSystem.Relay.GetRelayCmdByPinName(PmuPinNames4, RelayState.HighCurrent, true, context);
            PPMU.Force(PmuPinNames4, ForceValue: 0, Mode: PpmuMode.Voltage, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            Delay(10);
            PPMU.Measure(PmuPinNames4, true, "API_VT_voltage_0P5V_PmuPinNames4", EnableFilter: true);
            Delay(10);
            PPMU.Force(PmuPinNames4, ForceValue: 0, Mode: PpmuMode.VOVEX, IRange: PpmuIRange.IRange60mA, VRange: VRange.On, ClampHighValue: CLAMP_VALUE, clampLowValue: 1, vrangeCode: 1920, currentLimit: 0);
            RELAY.Switch(RelayMode.RElayOff);

            // BinHandle runs once, after all four groups have been measured, not once per group.
            BinHandle(context);
        }

        #endregion
    }
}
