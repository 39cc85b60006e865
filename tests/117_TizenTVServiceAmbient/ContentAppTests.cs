using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests.P117
{
    /// <summary>
    /// Runs README's example content app (examples/AmbientContentExample) through each content-app base that
    /// runs here, on the host stand-in (in a process of its own), and reads the lifecycle calls it prints and the screen it shows.
    /// </summary>
    public class ContentAppTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExampleContentApp_GetsItsLifecycleCallsThroughTheBase(bool flux)
        {
            string output = TestInput.RunProgram("AmbientContentExample", flux ? new[] { "StandAlone=true" } : new[] { "StandAlone=true", "base=nui" },
                new Dictionary<string, string>(), "screen");

            string[] calls = output.Split('\n').Where(l => l.StartsWith("content app: ")).Select(l => l.Substring(13).Trim()).ToArray();
            Assert.Equal(new[] { "OnCreate", "OnAppControlReceived", "OnResume", "OnPause", "OnTerminate" }, calls);
            Assert.Contains("TextLabel name=\"Content\" text=\"" + (flux ? "FLUX" : "NUI") + " content\"", output);
        }
    }
}
