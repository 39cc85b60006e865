/*
 * Runs the AppInfoViewer program end to end against a throwaway application registry. Each test
 * instance makes a temporary folder holding package manifests and an apps.json, and points
 * TV_APPLICATIONS at it; Dispose puts the old value back. Start runs the program with a chosen
 * standard input. The tests then drive it with key presses and read the resulting views, which
 * they find by walking the view tree. Variables that must reach the process environment are set
 * through libc and removed in finally blocks. Singleton and preference state is cleared the same
 * way, so one test doesn't leak into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using AppInfoViewer;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI;
using Tizen.TV.System;
using Tizen.TV.System.Information;
using Xunit;
using static Tests.TestInput;

namespace Tests.P001
{
    public class AppInfoViewerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and
        /// registry.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p001-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can restore the variable. If it was unset this is null, and setting null
        /// removes the variable again.
        /// </summary>
        private readonly string oldRegistry = Environment.GetEnvironmentVariable("TV_APPLICATIONS");

        public AppInfoViewerTests()
        {
            Directory.CreateDirectory(dir);
            Package("org.test.beta", "Beta", "dotnet", "2.0.0", "6", "T-INFOLINK-2", "beta app");
            Package("org.test.alpha", "Alpha", "dotnet-nui", "1.0.0", "5", "T-INFOLINK-1", "alpha app");
            Registry();
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", Path.Combine(dir, "apps.json"));
        }

        /// <summary>
        /// Rewrites apps.json with beta, alpha, an update client (type capp), any extras, and then
        /// a web app (type webapp). Each extra carries its own trailing comma and the web entry
        /// always closes the array, so with no extras the text is [beta,alpha,update,web] and stays
        /// valid JSON.
        /// </summary>
        private void Registry(params string[] more)
        {
            File.WriteAllText(Path.Combine(dir, "apps.json"), "[" +
                Entry("org.test.beta", "Beta", "dotnet", "2.0.0") + "," +
                Entry("org.test.alpha", "Alpha", "dotnet-nui", "1.0.0") + "," +
                Entry("com.quavilor.tizen.update-client", "UpdateClient", "capp", "1.0.0") + "," +
                string.Concat(more.Select(e => e + ",")) +
                Entry("org.test.web", "Web", "webapp", "3.0.0") + "]");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", oldRegistry);
        }

        /// <summary>
        /// Builds one registry object by plain concatenation without escaping, so the values must
        /// hold no quote or backslash. The package always equals the id, and the root is the
        /// package's folder under dir.
        /// </summary>
        private string Entry(string id, string label, string type, string version)
        {
            return "{\"id\":\"" + id + "\",\"label\":\"" + label + "\",\"type\":\"" + type + "\",\"package\":\"" + id + "\",\"version\":\"" + version + "\",\"root\":\"" + Path.Combine(dir, id) + "\"}";
        }

        /// <summary>
        /// Only packages made here get a folder and a tizen-manifest.xml with api-version, infolink
        /// and description. The update client and the web app have roots but no manifest.
        /// </summary>
        private void Package(string id, string label, string type, string version, string api, string infolink, string description)
        {
            Directory.CreateDirectory(Path.Combine(dir, id));
            File.WriteAllText(Path.Combine(dir, id, "tizen-manifest.xml"),
                "<manifest package=\"" + id + "\"><tv-info api-version=\"" + api + "\"/><infolink>" + infolink + "</infolink><description>" + description + "</description></manifest>");
        }

        private static Program Start(params string[] args)
        {
            return Start(new StringReader(""), args);
        }

        /// <summary>
        /// Console.In is swapped only for the Run call and is restored in finally even if Run
        /// throws. With an empty reader, Run returns once start-up is done, and the program is then
        /// driven by key presses.
        /// </summary>
        private static Program Start(TextReader input, params string[] args)
        {
            var program = new Program();
            var oldIn = Console.In;
            Console.SetIn(input);
            try
            {
                program.Run(args);
            }
            finally
            {
                Console.SetIn(oldIn);
            }
            return program;
        }

        /// <summary>
        /// On Unix, Environment.SetEnvironmentVariable changes only the runtime's own copy of the
        /// environment. setenv and unsetenv change the process environment that native getenv
        /// reads; overwrite 1 replaces an existing value.
        /// </summary>
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        /// <summary>
        /// Yields the view and then each child's subtree, depth first: a root with children A
        /// (holding A1) and B gives root, A, A1, B. Children is copied with ToArray, so a change to
        /// the children during the walk doesn't break the loop.
        /// </summary>
        private static IEnumerable<View> Tree(View view)
        {
            yield return view;
            foreach (View child in view.Children.ToArray())
            {
                foreach (View v in Tree(child))
                {
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Standard input that gives its lines, then waits (never ends): only the program's Exit
        /// ends its main loop.
        /// </summary>
        private class OpenInput : TextReader
        {
            private readonly Queue<string> lines;

            public OpenInput(params string[] lines)
            {
                this.lines = new Queue<string>(lines);
            }

            /// <summary>
            /// Once the queue is empty this blocks the reading thread forever, so the return below
            /// is never reached. Only ReadLine is overridden; the other TextReader reads keep their
            /// base behaviour.
            /// </summary>
            public override string ReadLine()
            {
                if (lines.Count > 0)
                {
                    return lines.Dequeue();
                }
                Thread.Sleep(Timeout.Infinite);
                return null;
            }
        }

        /// <summary>
        /// Gives the row ids in the bridge's order, index 0 to GetCount() - 1; the sort and
        /// list-switch tests compare this order.
        /// </summary>
        private static string[] Ids(ListAreaView list)
        {
            return Enumerable.Range(0, list.Bridge.GetCount()).Select(i => list.Bridge.GetApp(i).AppID).ToArray();
        }

        [Fact]
        public void Launch_DebugModeExitsAtOnce_ElseShowsFocusedPanel()
        {
            // Debug mode exits in OnAppControlReceived: the main loop is not entered, so input that never ends doesn't hold it.
            Task<Program> debug = Task.Run(() => Start(new OpenInput(), "vs_debug=on"));
            // Had debug mode gone on into the main loop, OpenInput would block Run forever and
            // this 30-second wait would fail. A null panelView shows that the panel was never
            // built.
            Assert.True(debug.Wait(30000));
            Assert.Null(debug.Result.panelView);

            // Without the debug argument the panel is built and some view holds the focus right
            // after start-up.
            Program program = Start();
            Assert.NotNull(program.panelView);
            Assert.NotNull(FocusManager.Instance.GetCurrentFocusView());
        }

        [Fact]
        public void List_HasOneRowPerDotnetPackage_WithManifestInfo()
        {
            PanelView panel = Start().panelView;

            // Four registry entries give two rows: the capp and webapp entries are left out. Alpha
            // comes first although beta was registered first, so the rows are sorted by id
            // ascending.
            Assert.Equal(new[] { "org.test.alpha", "org.test.beta" }, Ids(panel.ListArea));
            DotNetApp alpha = panel.ListArea.Bridge.GetApp(0);
            // 5, T-INFOLINK-1 and "alpha app" are exactly what Package wrote into alpha's
            // manifest.
            Assert.Equal("5", alpha.ApiVersion);
            Assert.Equal("T-INFOLINK-1", alpha.InfoLinkVersion);
            Assert.Equal("alpha app", alpha.Description);
            Assert.Equal(AOTTypes.None, alpha.AOTType);
            Assert.Equal(InstallStates.Installed, alpha.InstallState);
        }

        [Fact]
        public void ReturnOnHeader_SortsDescendingThenAscending()
        {
            PanelView panel = Start().panelView;
            // Return on the header toggles the sort. The list starts ascending, so the first press
            // gives beta, alpha and the second gives alpha, beta again.
            FocusManager.Instance.SetCurrentFocusView(panel.TitleArea);

            Press("Return");
            Assert.Equal(new[] { "org.test.beta", "org.test.alpha" }, Ids(panel.ListArea));
            Press("Return");
            Assert.Equal(new[] { "org.test.alpha", "org.test.beta" }, Ids(panel.ListArea));
        }

        [Fact]
        public void ColourKeys_SwitchLists()
        {
            PanelView panel = Start().panelView;
            FocusManager.Instance.SetCurrentFocusView(panel.ListArea); // a row takes the focus

            // The list switched to is named by the colour key that chose it.
            Press("XF86Green");
            Assert.Equal("XF86Green", panel.ListArea.CurrentListKey);
            Assert.Empty(Ids(panel.ListArea)); // the store server listed none
            Press("XF86Red"); // the empty list keeps the focus, so the key still arrives
            // Red brings back the two installed dotnet rows.
            Assert.Equal(2, Ids(panel.ListArea).Length);
        }

        [Fact]
        public void AudioPause_InstallsFocusedAppAsWebApp()
        {
            PanelView panel = Start().panelView;
            FocusManager.Instance.SetCurrentFocusView(panel.ListArea);

            // The list has just taken the focus, so the focused row is the first one, alpha, and
            // that is the app the pause key asks to install.
            Press("XF86AudioPause");

            Assert.Equal("Install requested: org.test.alpha", Tree(panel.ListArea).OfType<TextLabel>().First(l => l.Name == "ListArea Message").Text);
            // The Blue list then includes the app just requested.
            Press("XF86Blue");
            Assert.Contains("org.test.alpha", Ids(panel.ListArea));
        }

        [Fact]
        public void RewindAndFastForward_MoveFocusAPageAtATime()
        {
            var more = new List<string>();
            // Twenty more dotnet packages, page00 to page19. The D2 format keeps text order equal
            // to number order (page02 before page10).
            for (int i = 0; i < 20; i++)
            {
                string id = "org.test.page" + i.ToString("D2");
                Package(id, "Page" + i, "dotnet", "1.0.0", "5", "-", "-");
                more.Add(Entry(id, "Page" + i, "dotnet", "1.0.0"));
            }
            // Extras go between the update client and the web app. The list then has 22 rows:
            // alpha, beta, and page00 to page19 at indices 2 to 21.
            Registry(more.ToArray());
            PanelView panel = Start().panelView;
            FocusManager.Instance.SetCurrentFocusView(panel.ListArea);

            Press("XF86AudioFastForward");
            // From row 0 one press reaches row 19: not the next row (1) and not the last (21).
            Assert.Equal(19, panel.ListArea.FocusedIndex);
            // The focused DotNetAppView's first label shows the focused app's id, so the keyboard
            // focus followed FocusedIndex.
            Assert.Equal(panel.ListArea.GetFocusedApp().AppID, (FocusManager.Instance.GetCurrentFocusView() as DotNetAppView)?.Children.OfType<TextLabel>().First().Text);
            Press("XF86AudioRewind");
            Assert.Equal(0, panel.ListArea.FocusedIndex);
        }

        [Fact]
        public void Record_SavesPackageListToTheUsbStorage_OrSaysNoneIsConnected()
        {
            string usb = Path.Combine(dir, "usb");
            PanelView panel = Start().panelView;
            FocusManager.Instance.SetCurrentFocusView(panel.ListArea);
            // Looked up once, because the same label shows both messages.
            TextLabel message = Tree(panel.ListArea).OfType<TextLabel>().First(l => l.Name == "ListArea Message");

            // Cleared first so the first press sees no USB storage, whatever the environment held.
            unsetenv("USB_MASS_STORAGE");
            Press("XF86AudioRecord");
            Assert.Equal("USB is not connected", message.Text);

            // The value is given as a device name and a mount path joined by a colon.
            setenv("USB_MASS_STORAGE", "sda1:" + usb, 1);
            try
            {
                Press("XF86AudioRecord");
            }
            finally
            {
                // Removed in finally so no later test sees a connected USB storage.
                unsetenv("USB_MASS_STORAGE");
            }
            // The message names a new app-installers- folder under the mount path, and the log
            // inside it is read back.
            Assert.StartsWith("Saved: " + usb + "/app-installers-", message.Text);
            string log = Path.Combine(message.Text.Substring("Saved: ".Length), "package-list.log");
            // Alpha's line holds its id, Tpk, its root folder and its version, separated by bars
            // with spaces.
            string expected = "org.test.alpha | Tpk | " + Path.Combine(dir, "org.test.alpha") + " | 1.0.0";
            Assert.Contains(expected, File.ReadAllText(log));
        }

        [Fact]
        public async Task StoreCheck_FillsTheListsKeepsTheETag_ExpiredTokenSendsNothing()
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped at once so
            // that the HttpListener below can take that port.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var seen = new List<string>();
            // Answers every request. It records the AToken header and the If-None-Match ETag. For
            // ETag "e1" it returns 304 with an empty body, otherwise 200 with two apps, and it
            // always sends ETag "e1".
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    string etag = context.Request.Headers["If-None-Match"];
                    lock (seen)
                    {
                        // A missing header is null and concatenates as empty text, so a request
                        // without an ETag is recorded as "token-1 " with a trailing space.
                        seen.Add(context.Request.Headers["AToken"] + " " + etag);
                    }
                    context.Response.StatusCode = etag == "\"e1\"" ? 304 : 200;
                    context.Response.Headers.Add("ETag", "\"e1\"");
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(etag == "\"e1\"" ? "" :
                        "{\"rsp\":{\"stat\":\"ok\",\"apps\":[{\"packageId\":\"org.test.alpha\",\"version\":\"1.1.0\"},{\"packageId\":\"org.test.beta\",\"version\":\"2.0.0\"}]}}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            Vconf.SetString("rtc/db/comss/gpmurl/store", "http://127.0.0.1:" + port);
            SystemSettings.SetValueString(SystemSettingsKey.AccountAccessToken, "token-1");
            try
            {
                SystemSettings.SetValueString(SystemSettingsKey.AccountATokenExpiredTime, "1000"); // long past
                await ServerAdapter.Instance.LoadAppListAsync();
                // An expired token fails the load before any request is made, so seen stays empty.
                Assert.Equal(ServerAdapter.ResponseStatus.Failed, ServerAdapter.Instance.Response);
                Assert.Empty(seen);

                // An expiry one hour ahead, in Unix seconds like the 1000 above.
                SystemSettings.SetValueString(SystemSettingsKey.AccountATokenExpiredTime, DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds().ToString());
                await ServerAdapter.Instance.LoadAppListAsync();
                await ServerAdapter.Instance.LoadAppListAsync(); // the kept ETag: 304, the kept answer is read again
                Assert.Equal(ServerAdapter.ResponseStatus.Ok, ServerAdapter.Instance.Response);
                Assert.Equal(2, ServerAdapter.Instance.AppInfoList.Count); // read again, not added again
                // Exactly two requests: the first carries no ETag, and the second sends back the
                // "e1" that the first answer carried.
                Assert.Equal(new[] { "token-1 ", "token-1 \"e1\"" }, seen);

                PanelView panel = Start().panelView;
                Press("XF86Green");
                // The Green list shows both apps the server returned.
                Assert.Equal(new[] { "org.test.alpha", "org.test.beta" }, Ids(panel.ListArea));
                // Yellow keeps only alpha: the server has 1.1.0 against the installed 1.0.0, while
                // beta is 2.0.0 on both sides.
                Press("XF86Yellow");
                Assert.Equal(new[] { "org.test.alpha" }, Ids(panel.ListArea)); // the server has another version
            }
            finally
            {
                // ServerAdapter.Instance is shared by every test, so its list and the preferences
                // are cleared even when an assertion fails.
                ServerAdapter.Instance.AppInfoList.Clear();
                Preference.RemoveAll();
            }
        }

        [Fact]
        public void InfoPanel_ShowsServerInfolinkFrameworkSesAppSyncAndUpgrader()
        {
            Vconf.SetString("db/dotnet-tv/tizen_api_version", "10.0");
            Vconf.SetInt("memory/was/boot_status", 5);
            SystemSettings.SetValueString(SystemSettingsKey.SystemInformationInfoLink, "T-INFOLINK2026-0001");
            // The key is given as the enum value's number. Developing level 1 is what the
            // DEVELOPMENT server type below is checked against.
            setenv("TV_SYSTEM_INFO", (uint)Tizen.TV.System.Config.SystemInfoKeye.TV_BUILD_DEVELOPING_LEVEL + "=1", 1);
            InfoAreaView info;
            try
            {
                info = Start().panelView.InfoArea;
            }
            finally
            {
                // The variable only has to exist while Start builds the panel. Removing it in
                // finally keeps it from later tests.
                unsetenv("TV_SYSTEM_INFO");
            }

            Assert.Equal("DEVELOPMENT", info.serverTypeText.Text);
            Assert.Equal("T-INFOLINK2026-0001", info.infolinkText.Text);
            Assert.Equal("10.0", info.fwkVersionText.Text);
            // boot_status 5 shows as Running; the 8 set below shows as Done.
            Assert.Equal("Running", info.appSyncStatus.Text);
            Assert.Equal("Ready", info.inUpgradeText.Text);
            Assert.Equal("-", info.sesVersionText.Text);

            // Until the update client replies, the SES version shows -. The reply carries sesV and
            // sesApiLevel as name=value pairs, and the labels are checked only after
            // MainLoop.RunPending.
            MainLoop.RunCommand("reply com.quavilor.tizen.update-client sesV=2.5.1 sesApiLevel=7");
            Vconf.SetInt("memory/was/boot_status", 8);
            MainLoop.RunPending();
            Assert.Equal("2.5.1", info.sesVersionText.Text);
            Assert.Equal("7", info.sesApiLevelText.Text);
            Assert.Equal("Done", info.appSyncStatus.Text);
        }

        [Fact]
        public void Radios_SetServerUpgradeOnlyInDebugMode_AndWasAutoUpdateFlagFile()
        {
            Directory.CreateDirectory("/opt/share/webappservice/common");
            // Deleting the flag file and clearing the server upgrade flag give every run the same
            // starting state.
            File.Delete(ComDef.APP_UPDATE_FAIL_FILE);
            Vconf.SetBool(ComDef.VCONF_SERVER_UPGRADE_ENABLED, false);
            // The radios come in tree order: server On, server Off, WAS On, WAS Off.
            RadioItem[] items = Tree(Start().panelView.InfoArea).OfType<RadioItem>().ToArray();
            Assert.True(items[2].CheckState); // no flag file: auto update on

            FocusManager.Instance.SetCurrentFocusView(items[0]);
            Press("Return");
            Vconf.GetBool(ComDef.VCONF_SERVER_UPGRADE_ENABLED, out bool enabled);
            // Server On takes effect only when /etc/debug or /etc/perf exists, so the expected
            // value depends on the machine running the test.
            Assert.Equal(File.Exists("/etc/debug") || File.Exists("/etc/perf"), enabled);

            FocusManager.Instance.SetCurrentFocusView(items[3]);
            Press("Return");
            // WAS Off writes the flag file and WAS On deletes it, so the file's presence means
            // auto update is off.
            Assert.True(File.Exists(ComDef.APP_UPDATE_FAIL_FILE));
            FocusManager.Instance.SetCurrentFocusView(items[2]);
            Press("Return");
            Assert.False(File.Exists(ComDef.APP_UPDATE_FAIL_FILE));
        }

        [Fact]
        public void InfoArea_HandsTheFocusToTheWasItems_WhenTheServerItemsAreDisabled()
        {
            InfoAreaView info = Start().panelView.InfoArea;
            FocusManager.Instance.SetCurrentFocusView(info);
            // Without the debug/perf marker files the server items are disabled.
            bool debug = File.Exists("/etc/debug") || File.Exists("/etc/perf");
            RadioItem[] items = Tree(info).OfType<RadioItem>().ToArray(); // server On/Off, then WAS On/Off
            // The info area hands its focus to server On when a marker file exists, else to WAS
            // On.
            Assert.Same(debug ? items[0] : items[2], FocusManager.Instance.GetCurrentFocusView());
        }

        [Fact]
        public void DebugInfo_ReturnOpensDeviceFields_BackClosesIt()
        {
            InfoAreaView info = Start().panelView.InfoArea; // the program's start registers the popup's style (TVUIApplication)
            // The button is found by its text and focused, so that Return opens the popup.
            FocusManager.Instance.SetCurrentFocusView(Tree(info).OfType<Button>().First(b => b.Text == "DebugInfo"));

            setenv("TV_SYSTEM_INFO", "com.quavilor/featureconf/epop.webid=NONE", 1); // the TV's feature key: no ePOP web app
            try
            {
                Press("Return");
            }
            finally
            {
                // Unset in finally so later tests don't see the feature key.
                unsetenv("TV_SYSTEM_INFO");
            }
            Assert.NotNull(info.popupCtr);
            // All the fields sit in one label whose text starts with field 1; fields 14 and 24 are
            // looked for inside it.
            string fields = Tree(info.popupCtr).OfType<TextLabel>().Select(l => l.Text).First(t => t != null && t.StartsWith("[1] apps_db_status"));
            Assert.Contains("[14] model_id : ", fields);
            Assert.Contains("[24] comss_error_msg : ", fields);

            // Back closes the popup: popupCtr returns to null and bPopup to false.
            Press("XF86Back");
            Assert.Null(info.popupCtr);
            Assert.False(info.bPopup);
        }

        [Fact]
        public void Exit_FadesThePanelOutThenEndsTheProgram()
        {
            Program program = null;
            // After its single line the input blocks. Run returning within 10 seconds therefore
            // shows that Exit ended the main loop, and program is read only after the wait.
            Task run = Task.Run(() => program = Start(new OpenInput("XF86Exit")));

            Assert.True(run.Wait(TimeSpan.FromSeconds(10)), "the main loop did not end");
            // Opacity 0 shows the fade-out had finished before the loop ended.
            Assert.Equal(0.0f, program.panelView.Opacity);
        }
    }
}
