using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.Service.ContentSharing;
using Tizen.TV.Service.ContentSharing.Cache;
using Tizen.TV.Service.ContentSharing.Common;
using Tizen.TV.Service.ContentSharing.Resolver;
using Xunit;

namespace Tests.P121
{
    /// <summary>
    /// Resolves the files of a folder through README's example provider package (built into
    /// packages/org.example.contentprovider and listed in a registry of the test's own): in this process (standalone
    /// mode), and through the content sharing service stand-in run as a program of its own (service mode).
    /// </summary>
    public class ContentResolverTests : IContentResolverListener, IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p121-" + Guid.NewGuid().ToString("N"));
        private readonly BlockingCollection<RequestDoneEventArgs> done = new BlockingCollection<RequestDoneEventArgs>();
        private readonly BlockingCollection<ContentProviderEventType> events = new BlockingCollection<ContentProviderEventType>();

        public ContentResolverTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "media"));
            File.WriteAllText(Path.Combine(dir, "media", "clip.mp4"), "12345");
            File.WriteAllText(Path.Combine(dir, "apps.json"), "[{\"id\":\"org.example.coss-client\",\"exec\":\"testhost\",\"package\":\"org.example.coss-client\"}," +
                "{\"id\":\"com.quavilor.tv.coss\",\"exec\":\"ContentSharingService\",\"package\":\"com.quavilor.tv.coss\"}," +
                "{\"id\":\"org.example.contentprovider\",\"package\":\"org.example.contentprovider\",\"root\":\"" +
                Path.Combine(AppContext.BaseDirectory, "../../../../packages/org.example.contentprovider") + "\",\"privileges\":[\"http://tizen.org/privilege/internal/default/platform\"]," +
                "\"metadata\":{\"http://developer.quavilor.com/tizen/metadata/support-coss-content-provider\":\"true\"}}]");
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", Path.Combine(dir, "apps.json"));
            Environment.SetEnvironmentVariable("TV_RPCPORT_DIR", Path.Combine(dir, "rpc"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
        }

        public void OnRequestDone(RequestDoneEventArgs e) => done.Add(e);

        public void OnContentProviderChanged(ContentProviderEventArgs e) => events.Add(e.EventType);

        public void OnContentSharingFrameworkChanged() { }

        // A resolver, once it reports that it is connected (the service's is, after its IPC connect).
        private ContentResolver Connect(RuntimeMode mode)
        {
            var resolver = new ContentResolver(this, mode);
            ContentProviderEventType type;
            do
            {
                Assert.True(events.TryTake(out type, 10000));
            }
            while (type != ContentProviderEventType.Connected);
            return resolver;
        }

        // Queries the folder's files through the example provider and checks the answer; then an unknown provider fails.
        private void ResolveFolder(RuntimeMode mode)
        {
            // The event queue and the workers that carry the resolver's callbacks, as the app's CoBA start makes them.
            Tests.P120.Engine.StartThreads();
            using (var resolver = Connect(mode))
            {
                resolver.GetContentSharingFrameworkInfo(out ContentSharingFrameworkInfo info);
                Assert.Contains(info.AllContentProviders, provider => provider.ID == "example.folder");

                resolver.SetUserConfigurationInfo(new UserConfigurationInfo { ContentProviderID = "example.folder" });
                Request request = resolver.Query(new SqlQuery { Uri = new Uri("file://" + Path.Combine(dir, "media")), ContentInfoKeyList = new[] { "Filename", "Length" }.ToList() });
                Assert.True(done.TryTake(out RequestDoneEventArgs answer, 10000));
                Assert.Equal(request.ID, answer.RequestID);
                Assert.True(answer.Result);
                Assert.Equal(new[] { "clip.mp4", "5" }, answer.ContentInfoList.Single().Value);
            }
            using (var resolver = Connect(mode))
            {
                resolver.SetUserConfigurationInfo(new UserConfigurationInfo { ContentProviderID = "example.none" });
                Assert.Throws<InvalidOperationException>(() => resolver.Query(new SqlQuery { Uri = new Uri("file://" + dir), ContentInfoKeyList = new[] { "Filename" }.ToList() }));
            }
        }

        [Fact]
        public void Cache_RestartedWithAStoredFile_CountsItOnce()
        {
            string meta = Path.Combine(dir, "meta"), file = Path.Combine(dir, "media", "clip.mp4");
            var first = new LRUCache(meta, false);
            first.EvictNode(CacheStrategy.NodeType.Default, CacheConfiguration.MinCacheSize);
            Assert.True(first.Set("thumbnail", "clip", file));

            // A restarted cache stores the same file again while it restores its index.
            var restarted = new LRUCache(meta, false);
            Assert.True(restarted.Set("thumbnail", "clip", file));
            Thread.Sleep(300);
            Assert.Equal(5, restarted.CurrentCacheSize[CacheStrategy.NodeType.Default]);
        }

        [Fact]
        public void LocalCacheInfo_InAClientWithACachePath_IsUnderThatPath()
        {
            // A provider loaded in the app (standalone mode) asks for its cache in the app's data, under the path it gives.
            PackageInfo.Initialize("org.example.coss-client");
            var config = new UserConfigurationInfo { CacheMode = CacheMode.PrivateNone, CachePath = "thumbs", UseDefaultCachePath = false };
            Assert.True(Helper.GetLocalCacheInfo("example.folder", config, out string path, out long size));
            Assert.Equal(Path.GetFullPath(PackageInfo.DataPath + "/thumbs"), path);
        }

        [Fact]
        public void StandaloneMode_ResolvesThroughTheProviderPackage()
        {
            // The caller is an application (the engine runs under its package): one of the test's own, listed in the
            // registry, started and ended.
            TextReader input = Console.In;
            Application previous = Application.Current;
            Console.SetIn(new StringReader(""));
            var main = new Thread(() => new ServiceApplication().Run(new string[0]));
            main.Start();
            main.Join();
            Console.SetIn(input);

            try
            {
                ResolveFolder(RuntimeMode.Standalone);
            }
            finally
            {
                // The app's process ends with it: the next program run in this process is the running one again.
                typeof(Application).GetProperty(nameof(Application.Current)).SetValue(null, previous);
            }
        }

        [Fact]
        public void ServiceMode_ResolvesThroughTheService()
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "ContentSharingService")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process service = Process.Start(start))
            {
                var output = service.StandardOutput.ReadToEndAsync();
                string socket = Path.Combine(dir, "rpc", "com.quavilor.tv.coss.CoSSIPCPort.sock");
                for (int wait = 0; wait < 300 && !File.Exists(socket); wait++)
                {
                    Thread.Sleep(100);
                }
                try
                {
                    ResolveFolder(RuntimeMode.Service);
                }
                finally
                {
                    service.StandardInput.Close();
                    Assert.True(service.WaitForExit(30000));
                }
            }
        }
    }
}
