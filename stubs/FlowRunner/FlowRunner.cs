// Stand-in for the tester's flow runner (the host): it loads the test program, creates its
// [IxvotorCode] class on a stand-in tester and calls its test cases on every site.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixvotor.Core.Primitives;
using Ixvotor.Core.Primitives.Extend;

namespace FlowRunner
{
    public class Runner
    {
        public Runner(int siteCount, TextWriter datalog)
        {
            Tester = new Tester(siteCount, datalog);
            Type programType = Assembly.Load("UserProgram").GetTypes().Single(type => type.GetCustomAttribute<IxvotorCodeAttribute>() != null);
            program = (IxvotorCode)Activator.CreateInstance(programType);
            program.Tester = Tester;
        }

        private readonly IxvotorCode program;

        public Tester Tester { get; }

        public MethodInfo[] TestCases => program.GetType().GetMethods().Where(method => method.GetCustomAttribute<IxvotorTestCaseAttribute>() != null).ToArray();

        public void Run(string testCase)
        {
            var context = new FlowRunnerContext(Tester, testCase);
            TestCases.Single(method => method.Name == testCase).Invoke(program, new object[] { context });
        }

        public void WriteSiteResults()
        {
            foreach (var site in Tester.Sites)
            {
                Tester.Datalog.WriteLine("Site {0}\t{1}\t{2}", site.No, Tester.Judger.SiteStates[site.No] ? "PASS" : "FAIL",
                    Tester.BinHandler.Bins.TryGetValue(site.No, out var bin) ? bin : "-");
            }
        }

        /// <summary>
        /// [--sites N] [TestCase ...]: runs the named test cases in order, or all of them, on sites
        /// 0..N-1 (8 by default).
        /// </summary>
        public static int Main(string[] args)
        {
            int siteCount = 8;
            var names = args.ToList();
            int sitesAt = names.IndexOf("--sites");
            if (sitesAt >= 0)
            {
                siteCount = int.Parse(names[sitesAt + 1]);
                names.RemoveRange(sitesAt, 2);
            }
            var runner = new Runner(siteCount, Console.Out);
            var known = runner.TestCases.Select(method => method.Name).ToList();
            var unknown = names.Except(known).ToList();
            if (unknown.Count > 0)
            {
                Console.Error.WriteLine("Unknown test case: " + string.Join(", ", unknown));
                return 1;
            }
            foreach (var name in names.Count > 0 ? names : known)
            {
                runner.Run(name);
            }
            runner.WriteSiteResults();
            return 0;
        }
    }

    public class FlowRunnerContext : IFlowRunnerContext
    {
        public FlowRunnerContext(Tester tester, string testCase)
        {
            Tester = tester;
            TestItemInfo = new TestItemInfo { Name = testCase };
            ChannelMapProvider = new ChannelMapProvider(tester.Sites);
        }

        public Tester Tester { get; }
        public TestItemInfo TestItemInfo { get; }
        public ChannelMapProvider ChannelMapProvider { get; }
        public BinHandler BinHandler => Tester.BinHandler;
        public Judger Judger => Tester.Judger;
        public FlowCatalog FlowCatalog { get; } = new FlowCatalog();
        public FlowContext FlowContext { get; } = new FlowContext { PassSoftBin = "PASS" };
    }
}
