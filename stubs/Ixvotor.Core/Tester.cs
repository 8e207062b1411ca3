// Stand-in for the tester's hardware: its sites, PPMU, DPS, relays and pattern card, which keep
// the state that the test program sets and write what they measure to the datalog.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ixvotor.Core.Model.ACTiming;
using Ixvotor.Core.Model.ChannelMap;
using Ixvotor.Core.Model.Dps;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Pattern;
using Ixvotor.Core.Model.Ppmu;
using Ixvotor.Core.Model.Relay;

namespace Ixvotor.Core.Primitives
{
    public class Tester
    {
        public Tester(int siteCount, TextWriter datalog)
        {
            Datalog = datalog;
            Sites = Enumerable.Range(0, siteCount).Select(no => new SiteInfo { No = no }).ToList();
            PPMU = new PpmuInstrument(datalog);
            DPS = new DpsInstrument(datalog);
            PATTERN = new PatternInstrument(Sites);
            Judger = new Judger(Sites);
            BinHandler = new BinHandler(Sites);
        }

        public TextWriter Datalog { get; }
        public List<SiteInfo> Sites { get; }
        public PpmuInstrument PPMU { get; }
        public DpsInstrument DPS { get; }
        public RelayInstrument RELAY { get; } = new RelayInstrument();
        public PatternInstrument PATTERN { get; }
        public Judger Judger { get; }
        public BinHandler BinHandler { get; }
    }

    public record PinState(Enum Mode, Enum IRange, VRange VRange, double Level);

    /// <summary>
    /// A force sets each named pin's mode, ranges and level; a measurement reads back the level
    /// last forced on each pin (0 on a pin never forced).
    /// </summary>
    public abstract class SourceMeasureUnit
    {
        private readonly TextWriter datalog;
        private readonly string name;

        protected SourceMeasureUnit(TextWriter datalog, string name)
        {
            this.datalog = datalog;
            this.name = name;
        }

        public Dictionary<string, PinState> Pins { get; } = new Dictionary<string, PinState>();

        protected void Set(string[] pinNames, double level, Enum mode, Enum iRange, VRange vRange)
        {
            foreach (var pin in pinNames)
            {
                Pins[pin] = new PinState(mode, iRange, vRange, level);
            }
        }

        public void Measure(string[] pinNames, bool datalog, string label, int avgTimes = 1, double samDelay = 0, bool EnableFilter = false)
        {
            foreach (var pin in pinNames)
            {
                double level = Pins.TryGetValue(pin, out var state) ? state.Level : 0;
                if (datalog)
                {
                    this.datalog.WriteLine("{0}\t{1}\t{2}", label, pin, level.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// The stand-in board sits at room temperature.
        /// </summary>
        public void ReadTemperature() => datalog.WriteLine("{0} temperature\t25", name);
    }

    public class PpmuInstrument : SourceMeasureUnit
    {
        public PpmuInstrument(TextWriter datalog) : base(datalog, "PPMU")
        {
        }

        public void Force(string[] pinNames, double ForceValue, PpmuMode Mode, PpmuIRange IRange, VRange VRange, string ClampHighValue,
            double clampLowValue = 1, int vrangeCode = 1920, double currentLimit = 0)
            => Set(pinNames, ForceValue, Mode, IRange, VRange);
    }

    public class DpsInstrument : SourceMeasureUnit
    {
        public DpsInstrument(TextWriter datalog) : base(datalog, "DPS")
        {
        }

        public Dictionary<string, DpsRelayState> RelayStates { get; } = new Dictionary<string, DpsRelayState>();

        /// <summary>
        /// The span of the 8 V and 16 V ranges: a voltage forced past it stops at the span.
        /// </summary>
        private static readonly Dictionary<VRange, double> spans = new Dictionary<VRange, double> { [VRange.VRange_8V] = 8, [VRange.VRange_16Vol] = 16 };

        public void Force(string[] pinNames, double voltage, DpsMode Mode, DpsIRange IRange, VRange VRange, string ClampValue, double currentLimit = 0)
            => Set(pinNames, Mode != DpsMode.FIMV && spans.TryGetValue(VRange, out double span) ? Math.Clamp(voltage, -span, span) : voltage, Mode, IRange, VRange);

        public void Relay(string[] pinNames, DpsRelayState state)
        {
            foreach (var pin in pinNames)
            {
                RelayStates[pin] = state;
            }
        }
    }

    /// <summary>
    /// A mode switches every channel; a pin switched on its own keeps its state until the next mode.
    /// </summary>
    public class RelayInstrument
    {
        public RelayMode Mode { get; private set; }
        public Dictionary<string, string> PinStates { get; } = new Dictionary<string, string>();

        public RelayInstrument Switch(RelayMode mode)
        {
            Mode = mode;
            PinStates.Clear();
            return this;
        }

        public void SwitchToDigitalCard(string[] pinNames)
        {
            foreach (var pin in pinNames)
            {
                PinStates[pin] = "DigitalCard";
            }
        }
    }

    public class AcTimingSetting
    {
        public double Period { get; set; }
        public string[] PinName { get; set; }
        public FmtMode FmtMode { get; set; }
        public EdgeInfo EdgeInfo { get; set; }

        internal AcTimingSetting Copy() => (AcTimingSetting)MemberwiseClone();
    }

    public class AcTiming
    {
        public Dictionary<string, AcTimingSetting> Settings { get; } = new Dictionary<string, AcTimingSetting>();

        public void Set(AcTimingSetting setting)
        {
            var copy = setting.Copy();
            foreach (var pin in setting.PinName)
            {
                Settings[pin] = copy;
            }
        }
    }

    /// <summary>
    /// Holds the vectors of each pattern and what each site's pattern memory holds of it. A site
    /// passes a pattern while its memory matches the pattern.
    /// </summary>
    public class PatternInstrument
    {
        private readonly List<SiteInfo> sites;
        private readonly Dictionary<string, Dictionary<(string Pin, int Index), OpCode>> patterns = new Dictionary<string, Dictionary<(string, int), OpCode>>();
        private readonly Dictionary<(int Site, string Pattern), Dictionary<(string Pin, int Index), OpCode>> memory = new Dictionary<(int, string), Dictionary<(string, int), OpCode>>();

        public PatternInstrument(List<SiteInfo> sites)
        {
            this.sites = sites;
        }

        public AcTiming AcTiming { get; } = new AcTiming();

        /// <summary>
        /// The sites that failed a burst since the error memory was last cleared.
        /// </summary>
        public HashSet<int> ErrorMemory { get; } = new HashSet<int>();

        public Result Burst(string patternName, string[] pinNames, int count, bool waitForEnd, bool compare, bool stopOnFail)
        {
            var result = new Result
            {
                PatternName = patternName,
                PinNames = pinNames,
                Count = count,
                Period = AcTiming.Settings.TryGetValue(pinNames[0], out var setting) ? setting.Period : 0,
            };
            foreach (var site in sites)
            {
                bool pass = Matches(site.No, patternName);
                result.SitePass[site.No] = pass;
                if (!pass)
                {
                    ErrorMemory.Add(site.No);
                }
            }
            return result;
        }

        public void Update(string patternName, string pinName, int slot, OpCode opCode, int index)
        {
            Vectors(patterns, patternName)[(pinName, index)] = opCode;
            Vectors(memory, (slot, patternName))[(pinName, index)] = opCode;
        }

        public Dictionary<int, bool> CompareRamPat(IFlowRunnerContext context, string patternName)
            => context.ChannelMapProvider.GetAllSiteInfos().ToDictionary(site => site.No, site => Matches(site.No, patternName));

        private bool Matches(int site, string patternName)
        {
            var wanted = Vectors(patterns, patternName);
            var held = Vectors(memory, (site, patternName));
            return wanted.Count == held.Count && wanted.All(vector => held.TryGetValue(vector.Key, out var opCode) && opCode == vector.Value);
        }

        private static Dictionary<(string Pin, int Index), OpCode> Vectors<TKey>(Dictionary<TKey, Dictionary<(string, int), OpCode>> store, TKey key)
        {
            if (!store.TryGetValue(key, out var vectors))
            {
                store[key] = vectors = new Dictionary<(string, int), OpCode>();
            }
            return vectors;
        }
    }
}
