/*
 * Checks the downloadable-app manager and database against one shared web app service: installs,
 * lists, uninstalls, syncs and launches. Install callbacks run before the call returns, so each
 * test reads its recorded events right away. Because the database persists across tests in the
 * process, every test uses its own store ids and filters lists by them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.TV.DownloadableApplications;
using Xunit;

namespace Tests.P100
{
    // One class: the web app service stand-in's database is one per process.
    [Collection("Cynara grants")]
    public class DownloadableAppsTests
    {
        private static List<string> Install(AppManager manager, string storeId)
        {
            var events = new List<string>();
            // Each event is logged as store id, numeric event type and error name joined by
            // colons, so a success reads as the id, the SUCCESS type number and ErrNone.
            manager.Install(new InstallControl(storeId), (id, type, progress, error, userData) => events.Add(id + ":" + (int)type + ":" + error));
            return events;
        }

        [Fact]
        public void InstalledAppIsFoundByStoreIdInListsAndAsJson()
        {
            var manager = new AppManager();
            var events = Install(manager, "p100.store.found");
            Assert.Equal(new[]
            {
                "p100.store.found:" + (int)AppManager.CallBackEventType.WAS_EVENT_INSTALL_START + ":ErrNone",
                "p100.store.found:" + (int)AppManager.CallBackEventType.WAS_EVENT_INSTALL_PROGRESS + ":ErrNone",
                "p100.store.found:" + (int)AppManager.CallBackEventType.WAS_EVENT_INSTALL_SUCCESS + ":ErrNone",
            }, events);

            var db = new AppDB();
            DownloadableApp app = db.GetDownloadableApp("p100.store.found");
            Assert.Equal("p100.store.found", app.StoreId);
            Assert.Equal(DownloadableApp.AppsType.APPS_TYPE_TIZEN_WEB_APP, app.AppType);
            Assert.False(app.IsLocked);
            // The app id equals the store id for this install.
            Assert.Equal("p100.store.found", db.GetAppId("p100.store.found"));
            Assert.Contains("\"app_id\":\"p100.store.found\"", db.GetDownloadableAppJson("p100.store.found"));
            Assert.Contains(db.GetAppList(), a => a.StoreId == "p100.store.found");
        }

        [Fact]
        public void AppListIsSortedByTitleForTheAlphabeticalViewModes()
        {
            var manager = new AppManager();
            Install(manager, "p100.sort.b");
            // b is installed before a, so the A_TO_Z order below comes from sorting, not from
            // install order.
            Install(manager, "p100.sort.a");

            var db = new AppDB();
            // Only this test's apps are kept, since other tests' apps share the list.
            var az = db.GetAppList(APPFeature.FEATURED_ALL, APPViewMode.A_TO_Z).Select(a => a.StoreId).Where(s => s.StartsWith("p100.sort.")).ToList();
            var za = db.GetAppList(APPFeature.FEATURED_ALL, APPViewMode.Z_TO_A).Select(a => a.StoreId).Where(s => s.StartsWith("p100.sort.")).ToList();
            Assert.Equal(new[] { "p100.sort.a", "p100.sort.b" }, az);
            Assert.Equal(new[] { "p100.sort.b", "p100.sort.a" }, za);
            // A feature the apps don't carry lists none of them.
            Assert.DoesNotContain(db.GetAppList(APPFeature.FEATURED_AMBIENT), a => a.StoreId.StartsWith("p100.sort."));
        }

        [Fact]
        public void InstallHandlerIsDroppedAfterItsLastEventAndRepeatInstallFails()
        {
            var manager = new AppManager();
            var first = Install(manager, "p100.store.twice");
            // The same store id is installed again: this run starts and then fails because the
            // version has not changed.
            var second = Install(manager, "p100.store.twice");

            // The first list still has only its three events, so its handler was dropped after
            // success and did not hear the second install.
            Assert.Equal(3, first.Count);
            Assert.Equal(new[]
            {
                "p100.store.twice:" + (int)AppManager.CallBackEventType.WAS_EVENT_INSTALL_START + ":ErrNone",
                "p100.store.twice:" + (int)AppManager.CallBackEventType.WAS_EVENT_INSTALL_FALIED + ":ErrAppVersionNotChanged",
            }, second);

            var uninstall = new List<int>();
            manager.Uninstall(new InstallControl("p100.store.twice"), (id, type, progress, error, userData) => uninstall.Add((int)type));
            Assert.Equal(new[] { (int)AppManager.CallBackEventType.WAS_EVENT_UNINSTALL_START, (int)AppManager.CallBackEventType.WAS_EVENT_UNINSTALL_SUCCESS }, uninstall);
            // After uninstall, the lookup throws rather than returning null.
            var ex = Assert.Throws<DownLoadableAppException>(() => new AppDB().GetDownloadableApp("p100.store.twice"));
            Assert.Contains("p100.store.twice this app dose not exist in WASDB", ex.ErrorMessage);
        }

        [Fact]
        public void SyncCompletesAndTheDatabaseReportsItsState()
        {
            var manager = new AppManager();
            var results = new List<AppManager.SyncResult>();
            manager.SyncResultNotify += (sender, e) => results.Add(e.Result);
            // The sync result arrives through SyncResultNotify before AppSync returns, which is
            // why results is checked right after.
            manager.AppSync(IntPtr.Zero);

            Assert.Contains(AppManager.SyncResult.SyncSuccess, results);
            new AppDB().GetDBSyncStatus(out WASDBSyncState state);
            Assert.Equal(WASDBSyncState.SETUP_SUCCESSFUL, state);

            AppManager.DebugInfo info = manager.GetDebugInfo();
            // SyncStatus holds the sync state's number as text, and AppsDBStatus holds the count
            // of all apps as text.
            Assert.Equal(((int)WASDBSyncState.SETUP_SUCCESSFUL).ToString(), info.SyncStatus);
            Assert.Equal(new AppDB().GetAllAppList().Count.ToString(), info.AppsDBStatus);
        }

        [Fact]
        public void LaunchWithoutAWebRuntimeFailsAndNoAppIsShowing()
        {
            var launch = new AppLaunch();
            // Without a web runtime, the launch request fails with an exception naming the app id.
            var ex = Assert.Throws<DownLoadableAppException>(() => launch.SendLaunchRequest(new AppControl { ApplicationId = "p100.launch" }));
            Assert.Contains("Send launch p100.launch request to webappservice module fail", ex.Message);
            Assert.Throws<DownLoadableAppException>(() => launch.GetCurrentShowingApp(out _));
        }
    }
}
