using System;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Xunit;

namespace Tests.P117
{
    /// <summary>
    /// Runs README's example content app (examples/AmbientContentExample) through each content-app base that
    /// runs here, on the host stand-in, and reads the lifecycle calls it prints and the screen it shows.
    /// </summary>
    public class ContentAppTests
    {
        // Made and run on a thread of its own, as the program's Main is (no synchronization context yet).
        private static string Run(Func<CoreApplication> app)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader("screen\n"));
            Console.SetOut(output);
            try
            {
                var main = new Thread(() => app().Run(new[] { "StandAlone=true" }));
                main.Start();
                main.Join();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExampleContentApp_GetsItsLifecycleCallsThroughTheBase(bool flux)
        {
            string output = Run(() => flux ? new Example.FluxExample() : new Example.NuiExample());

            string[] calls = output.Split('\n').Where(l => l.StartsWith("content app: ")).Select(l => l.Substring(13).Trim()).ToArray();
            Assert.Equal(new[] { "OnCreate", "OnAppControlReceived", "OnResume", "OnPause", "OnTerminate" }, calls);
            Assert.Contains("TextLabel name=\"Content\" text=\"" + (flux ? "FLUX" : "NUI") + " content\"", output);
        }
    }
}
