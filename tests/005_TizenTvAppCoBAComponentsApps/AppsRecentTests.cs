using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tests.P007;
using Tests.P009;
using Tests.P120;
using Xunit;

namespace Tests.P005
{
    // The apps package (CompApps.dll with 082's ResourceApps.dll and TextResourceApps.dll), loaded by the engine
    // from its shared/res as the registry lists it.
    [Collection("P120 engine")]
    public class AppsRecentTests
    {
        public AppsRecentTests(Engine engine)
        {
        }

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        private static string[] Recent(Component layer, int count)
        {
            for (int i = 0; i < 250 && layer.ChildAll().Count != count; i++)
            {
                Thread.Sleep(20);
            }
            // The count changes as the reload adds a tile, before the tile has its menu: the events queued before this
            // one (the reload among them) have ended when it runs.
            var reloaded = new ManualResetEventSlim();
            FSEventManager.Send<object>(_ => reloaded.Set());
            reloaded.Wait(5000);
            return layer.ChildAll().Select(c => c.ID).ToArray();
        }

        [Fact]
        public void InstalledAppsLaunchedListAndTheirMenuUninstallsMovesToHomeRemovesAndClearsAll()
        {
            var presentation = new BoxPresentation();
            BPIFactory.SetInstance(presentation);
            ComponentManager manager = ComponentManager.GetInstance();
            for (int i = 0; i < 500 && !manager.AvailableClassID("s/apps.recent_layer"); i++)
            {
                Thread.Sleep(20);
            }
            // The TV supports downloaded apps (its system information), so their menus offer Uninstall.
            setenv("TV_SYSTEM_INFO", (uint)Tizen.TV.System.Config.SystemInfoKeye.SystemInfoKeyAppsDownloadable + "=1", 1);
            // The store installs four apps; the recent apps (at most three shown) are kept in the engine's data folder: none at the start.
            var apps = new AppManager();
            apps.Install(new InstallControl("p005one"), (id, type, progress, error, userData) => { });
            apps.Install(new InstallControl("p005two"), (id, type, progress, error, userData) => { });
            apps.Install(new InstallControl("p005three"), (id, type, progress, error, userData) => { });
            apps.Install(new InstallControl("p005four"), (id, type, progress, error, userData) => { });
            Array.ForEach(Directory.GetFiles(DB.PATH_DATA, ".appsRecentCache*"), File.Delete);
            // The home program's launcher list, which the recent row checks its apps against.
            HomeRowsTests.RegisterMedia();
            Component layer = manager.Instance("s/apps.recent_layer");
            try
            {
                Run(layer, presentation);
            }
            finally
            {
                unsetenv("TV_SYSTEM_INFO");
            }
        }

        private static void Run(Component layer, BoxPresentation presentation)
        {
            Assert.Equal("CompApps", layer.GetType().Assembly.GetName().Name);
            layer.LoadDepth = 1;
            layer.Run(2);

            // Each launch is told through the recent-app setting; the latest comes first.
            foreach (string app in new[] { "p005one", "p005two", "p005three" })
            {
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.AppRecentChanged, "{\"app_id\":\"" + app + "\"}");
                Recent(layer, layer.ChildAll().Count + 1);
            }
            Assert.Equal(new[] { "s/apps.layer.recent@p005three", "s/apps.layer.recent@p005two", "s/apps.layer.recent@p005one" }, Recent(layer, 3));

            // Its menu. Uninstall, confirmed, drops the app from the row and from the store's installed apps.
            var menu = layer.ChildAll()[0].CurrentElement.Menu;
            Assert.Equal(new[] { "UninstallMenuItem", "ClearAllMenuItem", "RemoveMenuItem", "AddToHomeMenuItem" }, menu.Select(m => m.GetType().Name));
            menu[0].OnSelected();
            presentation.Box.ListButtons()[0].Handler()();
            Assert.Equal(new[] { "s/apps.layer.recent@p005two", "s/apps.layer.recent@p005one" }, Recent(layer, 2));
            Assert.False(FSWebApp.CheckExistApp("p005three"));
            Assert.True(FSWebApp.CheckExistApp("p005two"));

            // Added to home, the app leaves the recent row.
            layer.ChildAll()[0].CurrentElement.Menu[3].OnSelected();
            Assert.Equal(new[] { "s/apps.layer.recent@p005one" }, Recent(layer, 1));

            // Launched again, an app comes first; remove, confirmed, hides it.
            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.AppRecentChanged, "{\"app_id\":\"p005four\"}");
            Assert.Equal(new[] { "s/apps.layer.recent@p005four", "s/apps.layer.recent@p005one" }, Recent(layer, 2));
            layer.ChildAll()[0].CurrentElement.Menu[2].OnSelected();
            presentation.Box.ListButtons()[0].Handler()();
            Assert.Equal(new[] { "s/apps.layer.recent@p005one" }, Recent(layer, 1));

            // Clear all, confirmed.
            layer.ChildAll()[0].CurrentElement.Menu[1].OnSelected();
            presentation.Box.ListButtons()[0].Handler()();
            Assert.Empty(Recent(layer, 0));
        }
    }
}
