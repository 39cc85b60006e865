// Stand-in for NUnitLite's AutoRun (NUnitLite is not served on NuGet): runs the tests of an assembly
// through the NUnit framework's own runner (NUnitTestAssemblyRunner), writes one line per test and a
// summary to the given writer, and the NUnit result XML to the file named by --result=.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NUnit.Framework.Api;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;

namespace NUnitLite
{
    public class AutoRun
    {
        private readonly Assembly _testAssembly;

        public AutoRun(Assembly testAssembly)
        {
            _testAssembly = testAssembly;
        }

        /// <summary>
        /// Runs every test of the assembly; returns the number of failed tests.
        /// </summary>
        public int Execute(string[] args, TextWriter writer, TextReader reader)
        {
            string resultFile = null;
            foreach (string arg in args ?? new string[0])
            {
                if (arg.StartsWith("--result=", StringComparison.Ordinal))
                {
                    resultFile = arg.Substring("--result=".Length);
                }
            }

            var runner = new NUnitTestAssemblyRunner(new DefaultTestAssemblyBuilder());
            runner.Load(_testAssembly, new Dictionary<string, object>());
            var listener = new Listener(writer);
            ITestResult result = runner.Run(listener, TestFilter.Empty);

            writer.WriteLine("Test run: " + _testAssembly.GetName().Name + ", overall result: " + result.ResultState);
            writer.WriteLine(listener.Passed + " passed, " + listener.Failed + " failed" + (listener.Skipped > 0 ? ", " + listener.Skipped + " skipped" : ""));
            writer.Flush();

            if (!string.IsNullOrEmpty(resultFile))
            {
                File.WriteAllText(resultFile, result.ToXml(true).OuterXml);
            }
            return listener.Failed;
        }

        private class Listener : ITestListener
        {
            private readonly TextWriter _writer;

            internal int Passed;
            internal int Failed;
            internal int Skipped;

            internal Listener(TextWriter writer)
            {
                _writer = writer;
            }

            public void TestStarted(ITest test)
            {
            }

            public void TestFinished(ITestResult result)
            {
                if (result.Test.IsSuite)
                {
                    return;
                }
                switch (result.ResultState.Status)
                {
                    case TestStatus.Passed: Passed++; break;
                    case TestStatus.Failed: Failed++; break;
                    default: Skipped++; break;
                }
                _writer.WriteLine(result.ResultState.Status + ": " + result.FullName + (string.IsNullOrEmpty(result.Message) ? "" : " - " + result.Message.Trim()));
            }

            public void TestOutput(TestOutput output)
            {
                _writer.Write(output.Text);
            }

            public void SendMessage(TestMessage message)
            {
            }
        }
    }
}
