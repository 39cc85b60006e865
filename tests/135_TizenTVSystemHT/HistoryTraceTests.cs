/*
 * Runs HistoryTraceAPI calls with HTRACE_LOG pointing at a temporary file, then splits the lines
 * written there at spaces. HScope must give each call site one stable number and flag it as new
 * only on its first pass. CallMethod must invoke the named method, return its result, write its
 * out value into the ref argument, and log one begin line and one end line.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Tizen.TV.System.HT;
using Xunit;

namespace Tests.P135
{
    // The history trace stand-in appends its records to the file named by HTRACE_LOG.
    [Collection("Cynara grants")]
    public class HistoryTraceTests
    {
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        public class Target
        {
            public bool Describe(int n, out string text)
            {
                text = "n=" + n;
                return true;
            }
        }

        /// <summary>
        /// Sets HTRACE_LOG before the action runs. It always unsets the variable and deletes the
        /// file afterwards, even when the action throws.
        /// </summary>
        private static string[] Trace(System.Action traced)
        {
            string log = Path.GetTempFileName();
            try
            {
                setenv("HTRACE_LOG", log, 1);
                traced();
                return File.ReadAllLines(log);
            }
            finally
            {
                unsetenv("HTRACE_LOG");
                File.Delete(log);
            }
        }

        [Fact]
        public void EachCallSiteKeepsOneNumberAndIsNewOnlyTheFirstTime()
        {
            IHistoryTrace ht = HistoryTraceAPI.GetHistoryTraceAPI();
            string[] lines = Trace(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    ht.ContextInfo().HScope("loop", i);
                }
                ht.ContextInfo().HScope("other");
            });
            // Fields per line are the kind, the call-site number, the new flag and then file:line.
            // The loop's two passes share one number, and the "other" site gets its own.
            string[][] f = lines.Select(l => l.Split(' ')).ToArray();
            Assert.Equal(3, f.Length);
            Assert.All(f, r => Assert.Equal("scope", r[0]));
            Assert.Equal(f[0][1], f[1][1]);
            Assert.NotEqual(f[0][1], f[2][1]);
            Assert.Equal(new[] { "1", "0", "1" }, f.Select(r => r[2]));
            Assert.Equal("HistoryTraceTests.cs", f[0][3].Split(':')[0].Split('/').Last());
            // The second pass logs i, argument 1 of HScope, as "1": "1".
            Assert.Contains("\"1\": \"1\"", lines[1]);
        }

        [Fact]
        public void CallMethodHandsBackTheOutValueAndTracesInputsAndOutputs()
        {
            IHistoryTrace ht = HistoryTraceAPI.GetHistoryTraceAPI();
            object text = "";
            object result = null;
            string[] lines = Trace(() => result = ht.ContextInfo().CallMethod(new Target(), "Describe", ref text, 7));
            Assert.Equal(true, result);
            Assert.Equal("n=7", text);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("begin ", lines[0]);
            // The traced site is the caller's: its file, line and member.
            Assert.Contains(" " + nameof(CallMethodHandsBackTheOutValueAndTracesInputsAndOutputs) + " 1 ", lines[0]);
            Assert.Contains("\"0\": \"7\"", lines[0]);
            // The end line lists the out value under index 0.
            Assert.Equal("end {   \"0\": \"n=7\" }", lines[1]);
        }
    }
}
