using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.RPCPort;
using Tests.P071;
using Xunit;

namespace Tests.P069
{
    /// <summary>
    /// Starts the Media service as its own process (as the Work service's test does), sends it package events
    /// and reads its sqlite.db.
    /// </summary>
    public class HomeMediaTests
    {
        private const string Db = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/sqlite.db";
        private static readonly string Cache = Path.Combine(Db, "../../../data/.appLayerCache.1");

        [Fact]
        public void StartWritesTheMediaRowsAndPackageEventsUpdateThem()
        {
            List<(string id, string json, long parent, long uid)> uninstalled = null;
            // The engine's text table (menu "move" of an added tile) is read from the platform's API folder setting;
            // the web app to add is one the TV holds.
            var env = new Dictionary<string, string>
            {
                ["TV_VCONF"] = "db/dotnet-tv/tizen_api_path=s:" + System.AppContext.BaseDirectory.TrimEnd('/'),
                ["TV_WAS_APPS"] = "test.webapp",
            };
            var service = new ConcurrentQueue<string>();
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", Db, 3000, env, input =>
            {
                HomeWorkTests.WaitForRows(Db, rows => rows.Exists(row => row.id == "d/launcher"));
                // The home tab package (007, an external component package of the registry) leaves and comes back.
                input.WriteLine("package uninstall com.quavilor.tv.coba.newhome");
                uninstalled = HomeWorkTests.WaitForRows(Db, rows => !rows.Exists(row => row.id == "d/launcher"));
                input.WriteLine("package install com.quavilor.tv.coba.newhome");
                HomeWorkTests.WaitForRows(Db, rows => rows.Exists(row => row.id == "d/launcher"));
                // Add to home: the launcher asks the view to load the media page and adds the app once it is loaded.
                input.WriteLine("launch addToHomeType=app addToHomeId=test.webapp");
                Thread.Sleep(3000);
                // The view loads the page once the service has asked for it (its loop, busy, may take the launch late).
                SpinWait.SpinUntil(() => service.Any(line => line?.Contains("command: RequestLoadPage") == true), 60000);
                ViewSends("com.quavilor.tv.home.media", "OnBPIEvent", "PageLoadingCompleted");
                for (int i = 0; i < 300 && !(File.Exists(Cache) && File.ReadAllText(Cache).Contains("d/webapp@test.webapp")); i++)
                {
                    Thread.Sleep(100);
                }
                Thread.Sleep(1000);
            }, service);

            var rows = HomeWorkTests.Entities(Db);
            Assert.Equal("s/firstscreen", rows[0].id);
            Assert.Contains("Media Home Business", rows[0].json);
            Assert.Contains(uninstalled, row => row.id == "d/media.category");
            Assert.DoesNotContain(uninstalled, row => row.id == "d/launcher");
            var category = Assert.Single(rows, row => row.id == "d/media.category");
            Assert.Contains(rows, row => row.id == "d/launcher" && row.parent == category.uid);
            // The loaded page's launcher takes the app into its list (kept in the app layer's cache) and its tile row,
            // with the icons of the web app's first-screen icon folder, into its layer.
            Assert.Contains("d/webapp@test.webapp", File.ReadAllLines(Cache));
            var layer = Assert.Single(rows, row => row.id == "d/launcher.layer");
            var tile = Assert.Single(rows, row => row.id == "d/webapp@test.webapp" && row.parent == layer.uid);
            Assert.Contains("\"focused_icon\":\"" + System.AppContext.BaseDirectory + "apps/test.webapp/", tile.json);
        }

        internal static void ViewSends(string appId, string function, string param) => ViewSends(appId, function, ("1st_param", param));

        // The view (011's Edenview) connects to the presentation's port of the service and sends it a function
        // (a parcel as 119's CustomIPC proxy writes it: SendAsync (5), the function, the encoded bundle).
        internal static void ViewSends(string appId, string function, params (string key, string value)[] items)
        {
            using (var view = new View())
            using (var bundle = new Bundle())
            using (var parcel = new Parcel())
            {
                view.Connect(appId);
                Assert.True(view.Connected.Wait(10000), "no connection to the service");
                foreach (var (key, value) in items)
                {
                    bundle.AddItem(key, value);
                }
                parcel.WriteInt(5);
                parcel.WriteString(function);
                parcel.WriteString(bundle.Encode());
                parcel.Send(view.MainPort);
                Thread.Sleep(500);
            }
        }

        private class View : ProxyBase
        {
            internal readonly ManualResetEventSlim Connected = new ManualResetEventSlim();
            internal Port MainPort => Port;
            internal void Connect(string appId) => Connect(appId, "DGB_STUB");
            protected override void OnConnectedEvent(string endPoint, string portName, Port port) => Connected.Set();
            protected override void OnDisconnectedEvent(string endPoint, string portName) { }
            protected override void OnReceivedEvent(string endPoint, string portName) { }
            protected override void OnRejectedEvent(string endPoint, string portName) { }
        }
    }
}
