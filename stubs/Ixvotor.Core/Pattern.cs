// Stand-in for the tester SDK's pattern types: the edges of a timing and the result of a burst.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvotor.Core.Model.Pattern;

namespace Ixvotor.Core.Model.ACTiming
{
    public class EdgeInfo
    {
        public double Ons { get; set; }
        public double Data { get; set; }
        public double Return { get; set; }
        public double Open { get; set; }
        public double Close { get; set; }
        public CompareMode CompareMode { get; set; }
    }
}

namespace Ixvotor.Core.Model.Pattern
{
    /// <summary>
    /// Which pattern ran, on which pins, how often, with which period, and whether each site passed.
    /// </summary>
    public class Result
    {
        public string PatternName { get; set; }
        public string[] PinNames { get; set; }
        public int Count { get; set; }
        public double Period { get; set; }
        public Dictionary<int, bool> SitePass { get; } = new Dictionary<int, bool>();

        public override string ToString()
            => string.Format(CultureInfo.InvariantCulture, "Pattern {0} on {1}, {2} times, period {3}: {4}", PatternName, string.Join(",", PinNames), Count, Period,
                string.Join(", ", SitePass.Select(site => string.Format("site {0} {1}", site.Key, site.Value ? "pass" : "fail"))));
    }
}
