using System;
using System.IO;
using System.Reflection;
using Tizen.Tv.App.FirstScreen.Common;
using Tizen.Tv.App.FirstScreen.Common.Manager;
using Xunit;

namespace Tests.P012
{
    public class DownloadManagerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p012-" + Guid.NewGuid().ToString("N"));

        // A handler that keeps every image it is asked about.
        private sealed class KeepAll : ICheckRemoveHandler
        {
            public void Begin() { }
            public void End() { }
            public bool CheckRemove(string url) => false;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AnImageAHandlerKeepsKeepsItsFile()
        {
            // The cache as a run leaves it: one unreferenced image in its index, list and folder.
            string images = Path.Combine(dir, "image") + "/";
            string image = images + "1.png";
            Directory.CreateDirectory(images);
            File.WriteAllText(image, "png");
            File.WriteAllText(Path.Combine(dir, "downloadmanagerindex.txt.1"), "1\n{\"index\":1,\"timeIndex\":1}");
            File.WriteAllText(Path.Combine(dir, "downloadmanagerlist.txt.1"), "1\n{\"http://example.com/kept.png\":{\"uri\":\"" + image + "\"}}");
            // The manager's default folders are read from the app's data folder, which a program's DB.Initialize gives
            // from its package; here nothing is read from them.
            FieldInfo data = typeof(DB).GetField("_PATH_DATA", BindingFlags.NonPublic | BindingFlags.Static);
            data.SetValue(null, data.GetValue(null) ?? dir + "/");
            DownloadManager.Initialize(dir + "/", images);
            var manager = new DownloadManager();
            manager.SubscribeHandler(new KeepAll());

            manager.RemoveUnnecessaryImage();

            Assert.Equal(image, manager.GetPath("http://example.com/kept.png", false));
            Assert.True(File.Exists(image));
        }
    }
}
