// Stand-in for the tester SDK's base of a test program: the instruments and the datalog of the
// tester that the host (the flow runner) hands in through Tester.
using System;
using System.Collections.Generic;
using System.Threading;
using Ixvotor.Core.Model.ChannelMap;

namespace Ixvotor.Core.Primitives.Extend
{
    [AttributeUsage(AttributeTargets.Class)]
    public class IxvotorCodeAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Author { get; set; }
        public string Time { get; set; }
        public string Program { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class IxvotorTestCaseAttribute : Attribute
    {
    }

    public class IxvotorCode
    {
        public Tester Tester { get; set; }

        public PpmuInstrument PPMU => Tester.PPMU;
        public DpsInstrument DPS => Tester.DPS;
        public RelayInstrument RELAY => Tester.RELAY;
        public PatternInstrument PATTERN => Tester.PATTERN;

        public void Delay(int milliseconds) => Thread.Sleep(milliseconds);

        public void LogRawText(object text) => Tester.Datalog.WriteLine(text);

        /// <summary>
        /// Writes one line per site: the judged state of the site under the bin's name.
        /// </summary>
        public void LogBoolean(List<SiteInfo> siteInfos, BinningInfo binInfo)
        {
            foreach (var site in siteInfos)
            {
                Tester.Datalog.WriteLine("{0}\tSite {1}\t{2}", binInfo.Name, site.No, Tester.Judger.SiteStates[site.No]);
            }
        }
    }
}
