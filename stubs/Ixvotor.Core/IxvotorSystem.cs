// Stand-in for the tester SDK's system services: relay commands, the pattern card's error memory
// and trim codes, and the site flow of linked test nodes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixvotor.Core.Model.ChannelMap;
using Ixvotor.Core.Model.Enums;
using Ixvotor.Core.Model.Relay;

namespace Ixvotor.Core.Primitives
{
    public static class IxvotorSystem
    {
        public static class Relay
        {
            public static void GetRelayCmdByPinName(string[] pinNames, RelayState state, bool send, IFlowRunnerContext context)
            {
                foreach (var pin in pinNames)
                {
                    context.Tester.RELAY.PinStates[pin] = state.ToString();
                }
            }

            public static void GetRelayCmdAllChannel(RelayMode mode, bool send, IFlowRunnerContext context) => context.Tester.RELAY.Switch(mode);
        }

        public static class ClearAllError
        {
            public static void ClearErrorMemory(IFlowRunnerContext context) => context.Tester.PATTERN.ErrorMemory.Clear();
        }

        public static class TrimPatternCode
        {
            public static void SendTrimInfo(string patternName, int[] indexes, IFlowRunnerContext context, bool allSites)
                => context.Tester.Datalog.WriteLine("Trim info\t{0}\tindexes {1}\tsites {2}", patternName, string.Join(",", indexes),
                    string.Join(",", context.ChannelMapProvider.GetAllSiteInfos().Select(site => site.No)));
        }

        public class ItemNode
        {
            public ItemNode()
            {
            }

            public ItemNode(int nodeNo, bool enable, Action<IFlowRunnerContext, List<int>, List<int>> testCase, NodeType nodeType)
            {
                NodeNo = nodeNo;
                TestCase = testCase;
                NodeType = nodeType;
            }

            public int NodeNo { get; set; }
            public int PassSiteNo { get; set; }
            public int FailSiteNo { get; set; }
            public Action<IFlowRunnerContext, List<int>, List<int>> TestCase { get; set; }
            public string NodeName { get; set; }
            public NodeType NodeType { get; set; }
        }

        /// <summary>
        /// Runs the nodes from node 1 with every site. A node's test case names passing and failing
        /// sites, of which only the sites that reached the node count; a site passes only when it
        /// is named as passing and not as failing. Passing sites go on to the node numbered
        /// PassSiteNo and the others to FailSiteNo, until a PublicFlowEnd node ends their flow.
        /// </summary>
        public class FlowNode
        {
            private readonly IFlowRunnerContext context;
            private readonly List<ItemNode> nodes;
            private readonly List<SiteInfo> sites;
            private readonly Dictionary<int, List<int>> paths = new Dictionary<int, List<int>>();
            private readonly Dictionary<int, bool> lastPassed = new Dictionary<int, bool>();

            public FlowNode(IFlowRunnerContext context, List<ItemNode> nodes, List<SiteInfo> sites)
            {
                this.context = context;
                this.nodes = nodes;
                this.sites = sites;
            }

            public string Start()
            {
                var waiting = new Queue<(int NodeNo, List<int> Sites)>();
                waiting.Enqueue((1, sites.Select(site => site.No).ToList()));
                while (waiting.Count > 0)
                {
                    var (nodeNo, here) = waiting.Dequeue();
                    var node = nodes.First(n => n.NodeNo == nodeNo);
                    var passSites = new List<int>();
                    var failSites = new List<int>();
                    node.TestCase(context, passSites, failSites);
                    var passed = here.Where(site => passSites.Contains(site) && !failSites.Contains(site)).ToList();
                    foreach (var site in here)
                    {
                        paths.TryAdd(site, new List<int>());
                        paths[site].Add(nodeNo);
                        lastPassed[site] = passed.Contains(site);
                    }
                    if (node.NodeType == NodeType.PublicFlowEnd)
                    {
                        continue;
                    }
                    if (passed.Count > 0)
                    {
                        waiting.Enqueue((node.PassSiteNo, passed));
                    }
                    if (passed.Count < here.Count)
                    {
                        waiting.Enqueue((node.FailSiteNo, here.Except(passed).ToList()));
                    }
                }
                var report = new StringBuilder();
                foreach (var site in paths.Keys.OrderBy(no => no))
                {
                    report.AppendLine(string.Format("Site {0}: node {1} {2}", site, string.Join(" -> ", paths[site]), lastPassed[site] ? "pass" : "fail"));
                }
                return report.ToString();
            }

            public string GetSiteNodeSiteNoMsg()
                => string.Join(Environment.NewLine, paths.Keys.OrderBy(no => no).Select(site => string.Format("Site {0} ended at node {1}", site, paths[site].Last())));

            public int[] GetFailSites() => lastPassed.Where(site => !site.Value).Select(site => site.Key).OrderBy(no => no).ToArray();
        }
    }
}
