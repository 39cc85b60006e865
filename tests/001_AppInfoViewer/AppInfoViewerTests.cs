using System;
using System.IO;
using System.Linq;
using AppInfoViewer;
using Tizen.NUI;
using Xunit;

namespace Tests.P001
{
    public class AppInfoViewerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p001-" + Guid.NewGuid().ToString("N"));
        private readonly string oldRegistry = Environment.GetEnvironmentVariable("TV_APPLICATIONS");

        public AppInfoViewerTests()
        {
            Directory.CreateDirectory(dir);
            Package("org.test.beta", "Beta", "dotnet", "2.0.0", "6", "T-INFOLINK-2", "beta app");
            Package("org.test.alpha", "Alpha", "dotnet-nui", "1.0.0", "5", "T-INFOLINK-1", "alpha app");
            File.WriteAllText(Path.Combine(dir, "apps.json"), "[" +
                Entry("org.test.beta", "Beta", "dotnet", "2.0.0") + "," +
                Entry("org.test.alpha", "Alpha", "dotnet-nui", "1.0.0") + "," +
                Entry("org.test.web", "Web", "webapp", "3.0.0") + "]");
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", Path.Combine(dir, "apps.json"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", oldRegistry);
        }

        private string Entry(string id, string label, string type, string version)
        {
            return "{\"id\":\"" + id + "\",\"label\":\"" + label + "\",\"type\":\"" + type + "\",\"package\":\"" + id + "\",\"version\":\"" + version + "\",\"root\":\"" + Path.Combine(dir, id) + "\"}";
        }

        private void Package(string id, string label, string type, string version, string api, string infolink, string description)
        {
            Directory.CreateDirectory(Path.Combine(dir, id));
            File.WriteAllText(Path.Combine(dir, id, "tizen-manifest.xml"),
                "<manifest package=\"" + id + "\"><tv-info api-version=\"" + api + "\"/><infolink>" + infolink + "</infolink><description>" + description + "</description></manifest>");
        }

        private static void Press(string key)
        {
            Window.Instance.FeedKey(new Key(key, Key.StateType.Down));
            Window.Instance.FeedKey(new Key(key, Key.StateType.Up));
        }

        private static Program Start(params string[] args)
        {
            var program = new Program();
            var oldIn = Console.In;
            Console.SetIn(new StringReader(""));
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

        private static string[] Ids(ListAreaView list)
        {
            return Enumerable.Range(0, list.Bridge.GetCount()).Select(i => list.Bridge.GetApp(i).AppID).ToArray();
        }

        [Fact]
        public void Launch_DebugModeExitsAtOnce_ElseShowsFocusedPanel()
        {
            Assert.Null(Start("vs_debug=on").panelView);

            Program program = Start();
            Assert.NotNull(program.panelView);
            Assert.NotNull(FocusManager.Instance.GetCurrentFocusView());
        }

        [Fact]
        public void List_HasOneRowPerDotnetPackage_WithManifestInfo()
        {
            PanelView panel = Start().panelView;

            Assert.Equal(new[] { "org.test.alpha", "org.test.beta" }, Ids(panel.ListArea));
            DotNetApp alpha = panel.ListArea.Bridge.GetApp(0);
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
            FocusManager.Instance.SetCurrentFocusView(panel.TitleArea);

            Press("XF86Green");
            Assert.Equal("XF86Green", panel.ListArea.CurrentListKey);
            Assert.Empty(Ids(panel.ListArea)); // the store server listed none
            Press("XF86Red");
            Assert.Equal(2, Ids(panel.ListArea).Length);
        }
    }
}
