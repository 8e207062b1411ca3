using Ixvotor.User.Program;
using VisaBench;
using Xunit;

namespace UserProgram.Tests
{
    /// <summary>
    /// The drivers over the VISA stand-in, with the instruments attached to the bench. The drivers
    /// keep static state, so these tests run one after another in this class.
    /// </summary>
    public class InstrumentDriverTests
    {
        private static T Attach<T>(string resourceName, double input) where T : Instrument, new()
        {
            var instrument = new T { Input = input };
            Bench.Attach(resourceName, instrument);
            return instrument;
        }

        [Fact]
        public void NiVisaComms_single_read_gives_the_input_level()
        {
            Attach<Dmm3458A>("GPIB0::22::INSTR", 1.25);
            var dmm = new NiVisaComms();

            Assert.True(dmm.Init("GPIB0::22::INSTR"));
            Assert.True(dmm.Setup(NiVisaComms.Dmm3458AMeasureMode.VOLT, 10));
            Assert.True(dmm.TriggerSingleMeasure());
            Assert.Equal(1.25, dmm.SingleRead());
        }

        [Fact]
        public void NiVisaComms_reads_a_current_on_the_1mA_range()
        {
            Attach<Dmm3458A>("GPIB0::21::INSTR", 0.0008);
            var dmm = new NiVisaComms();
            dmm.Init("GPIB0::21::INSTR");

            // On a 0.001 range the overload threshold is 0.0012, so 0.0008 stays below it and
            // reads back as the level.
            Assert.True(dmm.Setup(NiVisaComms.Dmm3458AMeasureMode.CURR, 0.001));
            dmm.TriggerSingleMeasure();
            Assert.Equal(0.0008, dmm.SingleRead());
        }

        [Fact]
        public void NiVisaComms_multi_read_gives_only_the_stored_readings()
        {
            var input = Attach<Dmm3458A>("GPIB0::23::INSTR", 0);
            var dmm = new NiVisaComms();
            dmm.Init("GPIB0::23::INSTR");
            dmm.Setup(NiVisaComms.Dmm3458AMeasureMode.VOLT, 10);
            foreach (var level in new[] { 1.5, -2.5, 3.75 })
            {
                input.Input = level;
                dmm.TriggerSingleMeasure();
            }

            Assert.Equal(new[] { 1.5, -2.5, 3.75 }, dmm.MultiRead(5));
        }

        [Fact]
        public void NiVisaComms_refuses_without_an_instrument()
        {
            // Setup is refused on a driver never initialised, and Init is refused where no
            // instrument is attached.
            Assert.False(new NiVisaComms().Setup(NiVisaComms.Dmm3458AMeasureMode.VOLT, 10));
            Assert.False(new NiVisaComms().Init("GPIB0::9::INSTR"));
        }

        [Fact]
        public void KeysightDMM3458A_takes_a_new_reading_on_each_call()
        {
            var input = Attach<Dmm3458A>("GPIB0::24::INSTR", 0.5);
            var dmm = new KeysightDMM3458A();

            Assert.True(dmm.InitDMM("GPIB0::24::INSTR"));
            Assert.Equal(0.5, dmm.GetDmmMeasureData(KeysightDMM3458A.KeysightMeasMode.VOLT, 1, 10));
            // Changing the level between calls shows the second call takes a new reading rather
            // than repeating the first.
            input.Input = -7.25;
            Assert.Equal(-7.25, dmm.GetDmmMeasureData(KeysightDMM3458A.KeysightMeasMode.VOLT, 1, 10));
        }

        [Fact]
        public void KeysightDMM3458A_sets_the_readings_per_trigger_to_the_count()
        {
            var meter = Attach<Dmm3458A>("GPIB0::27::INSTR", 0.5);
            var dmm = new KeysightDMM3458A();
            dmm.InitDMM("GPIB0::27::INSTR");

            Assert.Equal(0.5, dmm.GetDmmMeasureData(KeysightDMM3458A.KeysightMeasMode.VOLT, 4, 10));
            Assert.Equal(4, meter.ReadingsPerTrigger);
        }

        [Fact]
        public void KeysightDMM3458A_refuses_an_address_shorter_than_5()
        {
            Assert.False(new KeysightDMM3458A().InitDMM("GP0"));
        }

        [Fact]
        public void Keysight53220A_reads_the_input_frequency_and_again_after_ChangeLevel()
        {
            var input = Attach<Counter53220A>("GPIB0::25::INSTR", 12345678.9);
            var counter = new Keysight53220A();

            Assert.True(counter.InitDMM53220A("GPIB0::25::INSTR", Keysight53220A.KeysightMeasMode.FREQ));
            Assert.True(counter.InitMeasure());
            Assert.Equal(12345678.9, counter.GetDmm53220AMeasureData());
            Assert.True(counter.ChangeLevel("1.5"));
            input.Input = 1000;
            counter.InitMeasure();
            Assert.Equal(1000, counter.GetDmm53220AMeasureData());
        }

        /// <summary>
        /// A counter that never answers R?, as one that does not reply within the VISA time-out.
        /// </summary>
        private class SilentCounter : Counter53220A
        {
            public override void Write(string message)
            {
                if (message.Trim() != "R?")
                {
                    base.Write(message);
                }
            }
        }

        [Fact]
        public void Keysight53220A_reports_a_read_failure_when_the_counter_does_not_answer()
        {
            Attach<SilentCounter>("GPIB0::28::INSTR", 1000);
            var counter = new Keysight53220A();
            Assert.True(counter.InitDMM53220A("GPIB0::28::INSTR", Keysight53220A.KeysightMeasMode.FREQ));
            counter.InitMeasure();

            // -2 is what the driver must give when its R? gets no answer.
            Assert.Equal(-2, counter.GetDmm53220AMeasureData());
        }

        [Fact]
        public void Keysight53220A_reads_0_after_a_failed_init()
        {
            Attach<Counter53220A>("GPIB0::26::INSTR", 1000);
            var counter = new Keysight53220A();
            counter.InitDMM53220A("GPIB0::26::INSTR", Keysight53220A.KeysightMeasMode.FREQ);
            counter.InitMeasure();

            // A failed second init must leave the driver reading 0, not the 1000 of the counter
            // opened before.
            Assert.False(counter.InitDMM53220A("GPIB0::8::INSTR", Keysight53220A.KeysightMeasMode.FREQ));
            Assert.Equal(0, counter.GetDmm53220AMeasureData());
        }
    }
}
