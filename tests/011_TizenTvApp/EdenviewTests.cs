using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Tests.P071;
using Xunit;

namespace Tests.P011
{
    /// <summary>
    /// Edenview's pages (011's src/CoBA in ImplNUI) in the FirstScreen program, on the rows the sidebar (070) and media
    /// (069) services write, the media service running beside it (their RPC ports in a folder of the test's own).
    /// </summary>
    public class EdenviewTests
    {
        private const string SidebarDb = "/home/owner/apps_rw/com.quavilor.tv.home.sidebar/shared/trusted/sqlite.db";
        private const string MediaDb = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/sqlite.db";

        /// <summary>
        /// The home starts on the sidebar's rows (070) and shows the default category's page; the menu page shows the
        /// source and setting rows, which the service writes after the categories.
        /// </summary>
        internal static void WriteSidebarRows()
        {
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Sidebar.dll", SidebarDb, 3000, null,
                _ => HomeWorkTests.WaitForRows(SidebarDb, rows => rows.Exists(row => row.id == "s/source.layer") && rows.Exists(row => row.id == "s/setting.layer")));
        }

        /// <summary>
        /// The rows of the sidebar and of the media home (069), whose page the home shows first.
        /// </summary>
        internal static void WriteServiceRows()
        {
            WriteSidebarRows();
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", MediaDb, 3000, null,
                _ => HomeWorkTests.WaitForRows(MediaDb, rows => rows.Exists(row => row.id == "d/launcher")));
        }

        private static string Read(StringBuilder output)
        {
            lock (output)
            {
                return output.ToString();
            }
        }

        [Fact]
        public void MediaPageShowsTheMediaServiceRows_LoadsOnItsRequest_FinishesItsAddToHome_AndReloadsOnItsUpdate()
        {
            string ports = Path.Combine(Path.GetTempPath(), "rpcport-p011-eden");
            Directory.CreateDirectory(ports);
            WriteSidebarRows();
            var output = new StringBuilder();
            string before = null, loading = null, cache = Path.Combine(MediaDb, "../../../data/.appLayerCache.1");
            bool added = false;
            // The service tells the view (com.quavilor.tv.csfs) of its changes once the first screen is done.
            // Its add to home (of a web app the TV holds) asks the view to load the media page.
            var env = new Dictionary<string, string>
            {
                ["TV_RPCPORT_DIR"] = ports, ["TV_WAS_APPS"] = "test.webapp",
                ["TV_VCONF"] = "memory/eden/share_firstscreen_done=i:1;memory/volt/smarthub_reset_state=i:1;db/dotnet-tv/tizen_api_path=s:" + AppContext.BaseDirectory.TrimEnd('/'),
            };
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", MediaDb, 3000, env, input =>
            {
                HomeWorkTests.WaitForRows(MediaDb, rows => rows.Exists(row => row.id == "d/launcher"));
                var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Tizen.Tv.App.FirstScreen")) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
                start.Environment["TV_RPCPORT_DIR"] = ports;
                start.Environment["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/contextaware.service_enable=1;com.quavilor/featureconf/product.manufacturer=Quavilor";
                using (Process view = Process.Start(start))
                {
                    view.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                    view.ErrorDataReceived += (s, e) => { };
                    view.BeginOutputReadLine();
                    view.BeginErrorReadLine();
                    view.StandardInput.WriteLine("hold Shift_L 20000");
                    view.StandardInput.WriteLine("screen");
                    int screens = 1;
                    var watch = Stopwatch.StartNew();
                    // A busy machine's home may show the page before its last row (the Live TV row): screens until it is there.
                    while (watch.ElapsedMilliseconds < 120000 && !Read(output).Contains("TV_SID_UNIVERSAL_RECENT_KR_USE"))
                    {
                        if (Read(output).Split("Window title=").Length > screens)
                        {
                            view.StandardInput.WriteLine("screen");
                            screens++;
                        }
                        Thread.Sleep(500);
                    }
                    Thread.Sleep(1000);
                    before = Read(output);
                    // The service asks for the page (RequestLoadPage): the full view loads it under its loading popup,
                    // which stays until the page takes the focus or the view's 10 s timeout.
                    input.WriteLine("launch addToHomeType=app addToHomeId=test.webapp");
                    watch.Restart();
                    while (watch.ElapsedMilliseconds < 60000 && !Read(output).Substring(before.Length).Contains("Layout name=\"loadingLayout\""))
                    {
                        view.StandardInput.WriteLine("screen");
                        screens++;
                        Thread.Sleep(1000);
                    }
                    // Once every screen asked for is printed, the update below starts.
                    while (watch.ElapsedMilliseconds < 120000 && Read(output).Split("Window title=").Length <= screens)
                    {
                        Thread.Sleep(500);
                    }
                    loading = Read(output).Substring(before.Length);
                    // The loaded page's PageLoadingCompleted, sent to the service, finishes the add: the app is in its launcher list.
                    watch.Restart();
                    while (watch.ElapsedMilliseconds < 120000 && !added)
                    {
                        Thread.Sleep(500);
                        added = File.Exists(cache) && File.ReadAllText(cache).Contains("d/webapp@test.webapp");
                    }
                    before = Read(output);
                    // The home tab package leaves: the service takes its launcher rows out and notifies the view.
                    input.WriteLine("package uninstall com.quavilor.tv.coba.newhome");
                    view.StandardInput.WriteLine("hold Shift_L 30000");
                    view.StandardInput.WriteLine("screen");
                    view.StandardInput.WriteLine("quit");
                    Assert.True(view.WaitForExit(90000));
                }
            });

            string after = Read(output).Substring(before.Length);
            // The media category's page lists the layers of the service's rows: the top banner, the launcher's
            // apps tile and the Live TV row.
            Assert.Contains("Layout name=\"bgFrame_d/media.category\"", before);
            Assert.Contains("[LayerView_1].list", before);
            Assert.Contains("RoundedCard", before);
            Assert.Contains("TV_SID_UNIVERSAL_RECENT_KR_USE", before);
            // On the service's request the full view shows the media page with the loading popup over it.
            Assert.Contains("Layout name=\"loadingLayout\"", loading);
            Assert.Contains("Layout name=\"bgFrame_d/media.category\"", loading);
            Assert.True(added, "the add to home did not finish");
            // After the update the launcher's row is gone from the page.
            Assert.Contains("Layout name=\"bgFrame_d/media.category\"", after);
            Assert.DoesNotContain("RoundedCard", after);
        }

        [Fact]
        public void LongReturnOnAnAddedAppTile_OpensItsMenu_AndItsRemoveRunsInTheMediaService()
        {
            string ports = Path.Combine(Path.GetTempPath(), "rpcport-p011-menu");
            Directory.CreateDirectory(ports);
            WriteSidebarRows();
            var service = new System.Collections.Concurrent.ConcurrentQueue<string>();
            string output = null;
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", MediaDb, 3000, new Dictionary<string, string>
            {
                ["TV_RPCPORT_DIR"] = ports, ["TV_WAS_APPS"] = "test.webapp",
                ["TV_VCONF"] = "memory/eden/share_firstscreen_done=i:1;memory/volt/smarthub_reset_state=i:1;db/dotnet-tv/tizen_api_path=s:" + AppContext.BaseDirectory.TrimEnd('/'),
            }, input =>
            {
                // A web app added to home (the page-loaded event sent as in 069's test) has a tile in the launcher row
                // with the launcher's menu (Move, Remove).
                HomeWorkTests.WaitForRows(MediaDb, rows => rows.Exists(row => row.id == "d/launcher"));
                input.WriteLine("launch addToHomeType=app addToHomeId=test.webapp");
                Thread.Sleep(3000);
                // The view loads the page once the service has asked for it (its loop, busy, may take the launch late).
                SpinWait.SpinUntil(() => service.Any(line => line?.Contains("command: RequestLoadPage") == true), 60000);
                Environment.SetEnvironmentVariable("TV_RPCPORT_DIR", ports);
                try
                {
                    Tests.P069.HomeMediaTests.ViewSends("com.quavilor.tv.home.media", "OnBPIEvent", "PageLoadingCompleted");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("TV_RPCPORT_DIR", null);
                }
                HomeWorkTests.WaitForRows(MediaDb, rows => rows.Exists(row => row.id == "d/webapp@test.webapp"));
                output = TestInput.RunProgram("Tizen.Tv.App.FirstScreen", new string[0], new Dictionary<string, string>
                {
                    ["TV_RPCPORT_DIR"] = ports,
                    ["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/contextaware.service_enable=1;com.quavilor/featureconf/product.manufacturer=Quavilor",
                }, "hold Shift_L 20000", "focus", "hold Shift_L 2000", "Down", "hold Shift_L 1500", "hold Return 1500", "hold Shift_L 1500", "screen",
                    "Down", "hold Shift_L 500", "Return", "hold Shift_L 8000", "screen", "quit");
            }, service);

            string[] screens = output.Split("Window title=");
            // Down focuses the app's tile (the row's default focus); Return held a second opens its options popup.
            Assert.Contains("ListOption name=\"bListOptionNotInterestedMenu\"", screens[1]);
            Assert.Matches("TextTileSingleLine name=\"Item0-0\" .* focused", screens[1]);
            Assert.Contains("text=\"COM_SID_MOVE\"", screens[1]);
            Assert.Contains("text=\"IDWS_MOIP_SKYPE_REMOVE_KR_LIST\"", screens[1]);
            // Remove goes to the service that wrote the row: its web-app component asks, in the home's message box,
            // whether to remove the tile.
            Assert.Contains(service, line => line?.Contains("OnMenuSelected is called: EntityUID") == true);
            Assert.Contains("PopupBottom name=\"EdenMessage\"", screens[2]);
            Assert.Contains("text=\"TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN", screens[2]);
            // The box takes the focus (WidgetView is the popup's visibility): the menu closes.
            Assert.DoesNotContain("bListOption", screens[2]);
        }

        [Fact]
        public void DownOnASettingsTileWithAMenu_OpensItsOptionsPopup_AndItsItemRunsInTheSidebarService()
        {
            string ports = Path.Combine(Path.GetTempPath(), "rpcport-p011-setmenu");
            Directory.CreateDirectory(ports);
            WriteServiceRows();
            var service = new System.Collections.Concurrent.ConcurrentQueue<string>();
            string output = null;
            // The sidebar service (070) runs beside the home: 006's sleep timer tile in the menu page's settings row has a menu.
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Sidebar.dll", SidebarDb, 3000, new Dictionary<string, string> { ["TV_RPCPORT_DIR"] = ports }, _ =>
            {
                HomeWorkTests.WaitForRows(SidebarDb, rows => rows.Exists(row => row.id == "s/setting.layer.sleeptimer"));
                output = TestInput.RunProgram("Tizen.Tv.App.FirstScreen", new string[0], new Dictionary<string, string>
                {
                    ["TV_RPCPORT_DIR"] = ports,
                    ["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/contextaware.service_enable=1;com.quavilor/featureconf/product.manufacturer=Quavilor",
                }, FirstScreenTests.OnTheMenuPage("launch FocusToSystemByKey=settings", "hold Shift_L 3000", "Right", "Right", "hold Shift_L 2000",
                    "Down", "hold Shift_L 2000", "screen", "Return", "hold Shift_L 6000", "quit"));
            }, service);

            // The settings key focuses the row's first tile (More); Right twice the sleep timer, whose menu Down opens.
            Assert.Contains("ListOption name=\"bListOptionNotInterestedMenu\"", output);
            Assert.Matches("TextTileSingleLine name=\"Item0-0\" .* focused", output);
            // Its item goes to the sidebar service: 006's sleep timer item opens the off-timer settings.
            Assert.Contains(service, line => line?.Contains("OnMenuSelected is called: EntityUID") == true);
            Assert.Contains(service, line => line?.Contains("Extra Data key: type data: offtimer") == true);
        }
    }
}
