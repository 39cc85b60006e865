using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Tests.P069;
using Tests.P071;
using Xunit;

namespace Tests.P070
{
    /// <summary>
    /// Starts the Sidebar service as its own process with the home server setting pointing at a listener of the
    /// test, and reads its sqlite.db.
    /// </summary>
    public class HomeSidebarTests
    {
        private const string Db = "/home/owner/apps_rw/com.quavilor.tv.home.sidebar/shared/trusted/sqlite.db";

        [Fact]
        public void StartWritesTheSidebarRowsWithTheCategoriesOfTheServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var requests = new List<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = listener.GetContext(); } catch (HttpListenerException) { return; }
                        lock (requests) { requests.Add(context.Request.Url.PathAndQuery); }
                        byte[] body = Encoding.UTF8.GetBytes("{\"rsp\":{\"categories\":[{\"id\":\"d/work.category\"},{\"id\":\"d/media.category\"}]}}");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });

                // The category list is asked for 15 s after the start; the rows are written again half a second later.
                HomeWorkTests.RunService("Com.Quavilor.TV.Home.Sidebar.dll", Db, 15000, new Dictionary<string, string>
                {
                    // The server's categories are shown once the terms and the privacy policy are agreed.
                    ["TV_VCONF"] = $"rtc/db/comss/gpmurl/home=s:http://127.0.0.1:{port};db/homedatacontrol/disclaimeragrees=s:{{\"tnc\":\"TRUE\",\"pp\":\"TRUE\"}}",
                    ["VDCURL_INFOLINK_FIRMCODE"] = "T-TEST",
                }, _ => HomeWorkTests.WaitForRows(Db, rows => rows.Exists(row => row.id == "d/work.category")));
            }

            var rows = HomeWorkTests.Entities(Db);
            Assert.Equal("s/firstscreen", rows[0].id);
            // The server's list takes the place of the default ones (art, media).
            Assert.Contains(rows, row => row.id == "d/work.category" && row.parent == rows[0].uid);
            Assert.Contains(rows, row => row.id == "d/media.category");
            Assert.DoesNotContain(rows, row => row.id == "d/art.category");
            Assert.Contains(requests, request => request.StartsWith("/home/v1/categories?") && request.Contains("firmcode=T-TEST"));
        }

        [Fact]
        public void AddToHomeHandsTheAppToTheMediaHomeOnceThePageIsLoaded()
        {
            var output = new ConcurrentQueue<string>();
            // The setting names the category that takes the apps added to home.
            var env = new Dictionary<string, string> { ["TV_VCONF"] = "db/eden/lifestore/media_category=s:d/media.category" };
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Sidebar.dll", Db, 3000, env, input =>
            {
                HomeWorkTests.WaitForRows(Db, rows => rows.Exists(row => row.id == "d/media.category"));
                input.WriteLine("launch appId=test.webapp");
                Thread.Sleep(3000);
                // The view loads the page once the service has asked for it (its loop, busy, may take the launch late).
                SpinWait.SpinUntil(() => output.Any(line => line?.Contains("command: RequestLoadPage") == true), 60000);
                Assert.DoesNotContain(output, line => line != null && line.Contains("launch request to com.quavilor.tv.home.media"));
                HomeMediaTests.ViewSends("com.quavilor.tv.home.sidebar", "OnBPIEvent", "PageLoadingCompleted");
                Thread.Sleep(2000);
            }, output);

            // The media home (069, whose test takes this launch on) adds the app to its rows.
            Assert.Contains(output, line => line != null && line.EndsWith("launch request to com.quavilor.tv.home.media () addToHomeType=app addToHomeId=test.webapp"));
        }
    }
}
