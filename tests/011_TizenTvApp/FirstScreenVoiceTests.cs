using System;
using System.IO;
using Xunit;

namespace Tests.P011
{
    /// <summary>
    /// Voice actions reach the running FirstScreen program (in a process of its own): the voice-interaction
    /// service's message reaches 072's FSVoiceInteraction, the assistant's actions reach Program's Bixby handler.
    /// </summary>
    public class FirstScreenVoiceTests
    {
        [Fact]
        public void VoiceContentContext_ListsTheHomeTiles_AndTheAssistantsClose_HidesTheHome_AndOpen_ShowsItAgain()
        {
            // The app's data folder (the registry's package root): with Dumpinfo.conf there, the content context is dumped too.
            string data = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../packages/com.quavilor.tv.csfs/data"));
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "Dumpinfo.conf"), "");
            File.Delete(Path.Combine(data, "data.json"));
            try
            {
                string output = FirstScreenTests.Run("hold Shift_L 20000",
                    "message com.quavilor.tv.vif com.port.vif.voiceinteraction command=ACTION_REQUEST_CONTENT_CONTEXT strData=x",
                    "screen",
                    // The assistant launches the home (its Bixby actions are set up then) and asks it to close.
                    "launch appid=org.tizen.voice-client", "hold Shift_L 5000",
                    "bixby tvLauncher.Close actionId=tvLauncher.Close item=com.quavilor.tv.csfs action=close",
                    "hold Shift_L 5000", "screen",
                    // Its Open shows the window again: raised after the hide lowered it, the home is resumed.
                    "bixby tvLauncher.Open actionId=tvLauncher.Open item=com.quavilor.tv.csfs action=open",
                    "hold Shift_L 10000", "screen", "quit");

                string context = File.ReadAllText(Path.Combine(data, "data.json"));
                Assert.Contains("\"title\":\"ItemView0-0\"", context);
                Assert.Contains("\"title\":\"ItemView1-0\"", context);
                string[] screens = output.Split("Window title=");
                Assert.Contains("CategoryTileView name=\"ItemView0-0\"", screens[1]);
                Assert.DoesNotContain("CategoryTileView", screens[2]);
                Assert.Contains("CategoryTileView name=\"ItemView0-0\"", screens[3]);
                Assert.Matches("FSNList name=\"\\[LayerView_\\d\\]\\.\\w+\"", screens[3]);
            }
            finally
            {
                File.Delete(Path.Combine(data, "Dumpinfo.conf"));
            }
        }
    }
}
