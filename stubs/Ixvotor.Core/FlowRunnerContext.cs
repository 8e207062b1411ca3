// Stand-in for the tester SDK's flow runner context: the sites of the channel map, the test item,
// the site judgements and bins, and the flow's bins. The host (the flow runner) creates it.
using System.Collections.Generic;
using System.Linq;
using Ixvotor.Core.Model.ChannelMap;

namespace Ixvotor.Core.Model.ChannelMap
{
    public class SiteInfo
    {
        public int No { get; set; }
    }
}

namespace Ixvotor.Core.Primitives
{
    public interface IFlowRunnerContext
    {
        Tester Tester { get; }
        TestItemInfo TestItemInfo { get; }
        ChannelMapProvider ChannelMapProvider { get; }
        BinHandler BinHandler { get; }
        Judger Judger { get; }
        FlowCatalog FlowCatalog { get; }
        FlowContext FlowContext { get; }
    }

    public class TestItemInfo
    {
        public string Name { get; set; }
    }

    public class ChannelMapProvider
    {
        private readonly List<SiteInfo> sites;

        public ChannelMapProvider(List<SiteInfo> sites)
        {
            this.sites = sites;
        }

        public List<SiteInfo> GetAllSiteInfos() => sites.ToList();
    }

    /// <summary>
    /// Holds the bin of each site; the last call for a site stands.
    /// </summary>
    public class BinHandler
    {
        private readonly List<SiteInfo> sites;

        public BinHandler(List<SiteInfo> sites)
        {
            this.sites = sites;
        }

        public Dictionary<int, string> Bins { get; } = new Dictionary<int, string>();

        public void Binning(string binName) => Binning(sites.Select(site => site.No).ToArray(), binName);

        public void Binning(int[] siteNos, string binName)
        {
            foreach (var no in siteNos)
            {
                Bins[no] = binName;
            }
        }
    }

    /// <summary>
    /// Holds whether each site passes. Every site starts passing; a site named as failing fails
    /// even when it is also named as passing.
    /// </summary>
    public class Judger
    {
        public Judger(List<SiteInfo> sites)
        {
            SiteStates = sites.ToDictionary(site => site.No, site => true);
        }

        public Dictionary<int, bool> SiteStates { get; }

        public void UpdateSiteState(int[] failSites, int[] passSites = null)
        {
            foreach (var no in passSites ?? new int[0])
            {
                SiteStates[no] = true;
            }
            foreach (var no in failSites)
            {
                SiteStates[no] = false;
            }
        }
    }

    public class BinningInfo
    {
        public string Name { get; set; }
    }

    public class FlowCatalog
    {
        public BinningInfo GetBinningInfo(string name) => new BinningInfo { Name = name };
    }

    public class FlowContext
    {
        public string PassSoftBin { get; set; }
    }
}
