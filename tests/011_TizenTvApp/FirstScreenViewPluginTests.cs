using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Tests.P071;
using Xunit;

namespace Tests.P011
{
    /// <summary>
    /// A view plug-in's tile in the running FirstScreen home, the media service (069) that wrote its row running beside
    /// it (their RPC ports in a folder of the test's own).
    /// </summary>
    public class FirstScreenViewPluginTests
    {
        private const string MediaDb = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/sqlite.db";

        /// <summary>
        /// The media service (069) runs with its RPC ports in this folder; once it has written its top banner row, run
        /// runs; then the service quits. Its output lines go to service.
        /// </summary>
        private static void BesideTheMediaService(string ports, ConcurrentQueue<string> service, System.Action run)
        {
            Directory.CreateDirectory(ports);
            EdenviewTests.WriteSidebarRows();
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", MediaDb, 3000, new Dictionary<string, string>
            {
                // The service tells the view of its changes once the first screen is done.
                ["TV_RPCPORT_DIR"] = ports, ["TV_VCONF"] = "memory/eden/share_firstscreen_done=i:1;memory/volt/smarthub_reset_state=i:1",
            }, _ =>
            {
                HomeWorkTests.WaitForRows(MediaDb, rows => rows.Exists(row => row.id == "d/topbanner.setup"));
                run();
            }, service);
        }

        /// <summary>
        /// FirstScreen with its RPC ports in this folder, with these input lines; what it printed.
        /// </summary>
        private static string Home(string ports, params string[] lines) => TestInput.RunProgram("Tizen.Tv.App.FirstScreen", new string[0], new Dictionary<string, string>
        {
            ["TV_RPCPORT_DIR"] = ports,
            ["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/contextaware.service_enable=1;com.quavilor/featureconf/product.manufacturer=Quavilor",
        }, lines);

        [Fact]
        public void TopBannerTile_ShowsInTheMediaPage_FollowsItsComponentsUpdates_AndReturnRunsItInTheMediaService_AsTheAppsTile()
        {
            string ports = Path.Combine(Path.GetTempPath(), "rpcport-p011-vp");
            var service = new ConcurrentQueue<string>();
            string output = null;
            BesideTheMediaService(ports, service, () => output = Home(ports, "hold Shift_L 20000", "focus", "hold Shift_L 2000", "Up", "hold Shift_L 1500", "screen",
                "hold Shift_L 6000", "screen", "hold Shift_L 6000", "screen", "hold Shift_L 6000", "screen", "Return", "hold Shift_L 8000",
                "Down", "hold Shift_L 1500", "Return", "hold Shift_L 8000", "screen", "Return", "hold Shift_L 3000", "quit"));

            // The page's top banner row holds the home package's setup banner (139's TopBannerSetupView, loaded from its
            // package through the registry) in a view-plug-in tile, focused.
            Assert.Matches("FSNList name=\"\\[LayerView_\\d\\]\\.bannerlist\" .* focused", output);
            int tile = output.IndexOf("ViewPluginWrapper", output.IndexOf(".bannerlist"));
            Assert.True(tile > 0);
            Assert.Contains("ButtonBasicText name=\"button\" text=\"COM_STR_SETUP\"", output.Substring(tile));
            // Its component changes the banner's hint every 10 s: the service's update reaches the tile.
            Assert.True(Regex.Matches(output, "text=\"(TV_SID_HOME_CBOCT_\\w+)\"").Select(hint => hint.Groups[1].Value).Distinct().Count() > 1);
            // Return sends the select to the service that wrote the row: its component (007's top-banner setup tile)
            // launches the smart hub setup.
            Assert.Contains(service, line => line?.Contains("Receive Selected param1: ") == true);
            Assert.Contains(service, line => line?.Contains("SendLaunchRequest: org.tizen.wizard") == true);
            // The Apps tile below it runs its component in the service, whose message box (the hub is being reset) comes
            // back over IPC to the view's WidgetManager, which shows it.
            string last = output.Substring(output.LastIndexOf("Window title="));
            Assert.Contains("PopupBottom name=\"EdenMessage\"", last);
            Assert.Contains("text=\"COM_TV_SID_SMART_HUB_UPDATED_TRY_AGAIN_LATER_KR_SMARTHUB\"", last);
            // Its OK button's reply reaches the service, over the connection the home's events opened.
            Assert.Contains(service, line => line?.Contains("Receive DelegateInvokeMsgBoxButtonCB") == true);
        }

        [Fact]
        public void Quit_EndsTheHome_AfterTheMediaServiceItWasConnectedToHasEnded()
        {
            string ports = Path.Combine(Path.GetTempPath(), "rpcport-p011-quit");
            var service = new ConcurrentQueue<string>();
            Task<string> home = null;
            BesideTheMediaService(ports, service, () =>
            {
                home = Task.Run(() => Home(ports, "hold Shift_L 50000", "quit"));
                // The service quits once the home's page events have connected the home to it.
                Assert.True(SpinWait.SpinUntil(() => service.Any(line => line?.Contains("OnConnectedEvent sender: com.quavilor.tv.csfs") == true), 45000));
            });

            // The home saw its link to the service drop; its quit still ends its process.
            Assert.True(home.Wait(60000), "the home did not end");
        }
    }
}
