using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tests.P071;
using Xunit;

namespace Tests.P011
{
    /// <summary>
    /// Runs the built FirstScreen program (018's engine with the presentation ImplNUI loaded from its package through
    /// the registry) in a process of its own.
    /// </summary>
    public class FirstScreenTests
    {
        /// <summary>
        /// FirstScreen on the home services' rows (Edenview's half), with these input lines; what it printed.
        /// </summary>
        internal static string Run(params string[] lines)
        {
            EdenviewTests.WriteServiceRows();
            return Program(lines);
        }

        private static string Program(params string[] lines) => TestInput.RunProgram("Tizen.Tv.App.FirstScreen", new string[0], new Dictionary<string, string>
        {
            ["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/contextaware.service_enable=1;com.quavilor/featureconf/product.manufacturer=Quavilor",
        }, lines);

        /// <summary>
        /// The input that opens the menu page (the focus in the page, Left to the sidebar, Down to the menu tile, Return), then these lines.
        /// </summary>
        internal static string[] OnTheMenuPage(params string[] lines) => new[] { "hold Shift_L 20000", "focus", "hold Shift_L 2000", "Left", "Left",
            "Left", "Left", "hold Shift_L 1500", "Down", "hold Shift_L 2000", "Return", "hold Shift_L 3000" }.Concat(lines).ToArray();

        [Fact]
        public void Keys_MoveFromThePageToTheSidebarAndAlongIt_AndReturnOpensTheSearchComponent()
        {
            string output = Run("hold Shift_L 20000", "focus", "hold Shift_L 2000", "screen", "Left", "Left", "Left", "Left", "hold Shift_L 1500", "screen",
                "Up", "hold Shift_L 1500", "screen", "Return", "hold Shift_L 2000", "screen", "quit");

            string[] screens = output.Split("Window title=");
            // The sidebar page takes the folded bar's width and the window's height, so its list loads the category tiles.
            Assert.Contains("Layout name=\"sidebarPageLayout\" pos=(0,0) size=(96,1080)", screens[1]);
            Assert.Contains("CategoryTileView name=\"ItemView1-0\"", screens[1]);
            // The window's focus puts the focus in the page; Left from a row's first tile moves it to the sidebar's tile of
            // the shown page (media), Up to the one above it (search).
            Assert.Matches("FSNList name=\"\\[LayerView_\\d\\]\\.\\w+\" .* focused", screens[1]);
            Assert.Contains("CategoryTileView name=\"ItemView0-1\" pos=(0,96) size=(288,96) focused", screens[2]);
            Assert.Contains("CategoryTileView name=\"ItemView0-0\" pos=(0,0) size=(288,96) focused", screens[3]);
            // Return runs the search component (009, from its package): without the search app it tells the service is not ready.
            Assert.Contains("PopupBottom name=\"EdenMessage\"", screens[4]);
            Assert.Contains("text=\"SourceServiceNotReadyTitle\"", screens[4]);
        }

        [Fact]
        public void ReturnOnTheMenuTile_FocusesItsPage_WithTheSourceAndSettingRows()
        {
            string output = Run(OnTheMenuPage("screen", "quit"));

            // The sidebar service (070) writes the source (010) and setting (006) packages' rows under the menu; its page lists
            // them and takes the focus.
            string page = output.Substring(output.IndexOf("systemPageLayout"));
            Assert.Matches("FSNList name=\"\\[LayerView_\\d\\]\\.list\" .* focused", page);
            Assert.Contains("text=\"TV_SID_HOME_CBSEP_CONNECTED_DEVICES\"", page);
            Assert.Contains("text=\"COM_TV_SID_SETTINGS\"", page);
        }

        [Fact]
        public void SourceAndSettingKeys_FocusTheirTilesInTheMenuPage_AndReturnRunsTheirComponentsInTheSidebarService()
        {
            // The source service is up (the file it makes).
            Directory.CreateDirectory("/run/user/5001");
            File.WriteAllText("/run/user/5001/source_service_ready", "");
            EdenviewTests.WriteServiceRows();
            var service = new ConcurrentQueue<string>();
            string output = null, db = "/home/owner/apps_rw/com.quavilor.tv.home.sidebar/shared/trusted/sqlite.db";
            // The sidebar service (070), with two inputs detected, runs beside the home from its own build output (not the
            // tests', which holds every package's dependencies), the TV viewer in its registry: the menu page's tiles are its rows.
            string own = Environment.GetEnvironmentVariable("TV_OUT") is string o && o != "" ? Path.Combine(o, "bin/070_ComQuavilorTVHomeSidebar/Debug/net10.0")
                : Path.Combine(AppContext.BaseDirectory, "../../../../070_ComQuavilorTVHomeSidebar/bin/Debug/net10.0"), registry = Path.Combine(Path.GetTempPath(), "p011-sidebar-apps.json");
            File.WriteAllText(registry, "[ { \"id\": \"org.tizen.tv-viewer\" }," + File.ReadAllText(Path.Combine(own, "applications.json")).TrimStart().Substring(1));
            HomeWorkTests.RunService(Path.Combine(own, "Com.Quavilor.TV.Home.Sidebar.dll"), db, 3000, new Dictionary<string, string> { ["TV_SOURCES"] = "13=HDMI1;14=HDMI2", ["TV_APPLICATIONS"] = registry }, _ =>
            {
                HomeWorkTests.WaitForRows(db, rows => rows.Exists(row => row.id == "s/source.layer.hdmi@HDMI2") && rows.Exists(row => row.id == "s/setting.layer.more"));
                output = Program(OnTheMenuPage("launch FocusToSystemByKey=source_key", "hold Shift_L 4000", "Right",
                    "hold Shift_L 2000", "screen", "Return", "hold Shift_L 6000", "launch FocusToSystemByKey=settings", "hold Shift_L 4000", "Return",
                    "hold Shift_L 6000", "quit"));
            }, service);

            // The Source key's request focuses the first input's tile in the menu page, under the source tile; Right moves to the next.
            Assert.Matches("FSNList name=\"\\[LayerView_\\d\\]\\.list\" .* focused", output);
            Assert.Contains("text=\"TV_SID_EDEN_SOURCES\"", output);
            // Return sends the select to the sidebar service: 010's input tile asks the TV viewer to switch to it.
            Assert.Contains(service, line => line?.Contains("[s/source.layer.hdmi@HDMI2] OnSelected!!!") == true);
            Assert.Contains(service, line => line?.Contains("launch request to org.tizen.tv-viewer () change_source=14 sourceType=14 sourceName=HDMI2") == true);
            // The settings key's request focuses the settings row's first tile; Return runs 006's More tile: the settings app.
            Assert.Contains(service, line => line?.Contains("CompSettingMore OnSelected") == true);
            Assert.Contains(service, line => line?.Contains("org.tizen.menu launched!") == true);
        }

        [Fact]
        public void MultiviewKeyWithATileId_FocusesTheMenuPage()
        {
            string output = Run("hold Shift_L 20000", "focus", "hold Shift_L 2000",
                "launch FocusToSystemByKey=multiview_key FocusTileID=s/setting.layer.more", "hold Shift_L 4000", "screen", "quit");

            // The key's request names a settings tile by its id: the menu page (072's stand-in for the partial UI) takes the focus.
            Assert.Contains("systemPageLayout", output);
            Assert.Matches("FSNList name=\"\\[LayerView_\\d\\]\\.list\" .* focused", output.Substring(output.IndexOf("systemPageLayout")));
        }

        [Fact]
        public void Back_InTheMediaPage_HidesTheHomeAndItsPage()
        {
            string output = Run("hold Shift_L 20000", "focus", "hold Shift_L 2000", "screen", "XF86Back", "hold Shift_L 3000", "screen", "quit");

            string[] screens = output.Split("Window title=");
            // The media category's page (140's MultiMediaLayer) holds the focus; Back hides the home (the window hider's
            // full mode), the page's layers with it.
            Assert.Matches("FSNList name=\"\\[LayerView_\\d\\]\\.\\w+\" .* focused", screens[1]);
            Assert.DoesNotContain("[LayerView_", screens[2]);
        }
    }
}
