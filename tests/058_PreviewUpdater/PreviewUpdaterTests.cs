using System;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tests.P058
{
    /// <summary>
    /// Runs the built PreviewUpdater program on the host stand-in with a registry that lists a preview plug-in package
    /// (README's example plug-in, built into packages/org.example.preview, copied into a package of the test's
    /// own so that each test sees only its own updates).
    /// </summary>
    public class PreviewUpdaterTests : IDisposable
    {
        private const string BlockList = "/tmp/preview-updater-blacklist.json";
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p058-" + Guid.NewGuid().ToString("N"));
        private readonly string package = "p058.preview" + Guid.NewGuid().ToString("N");
        private readonly string library;

        public PreviewUpdaterTests()
        {
            string res = Path.Combine(dir, package, "shared", "res");
            Directory.CreateDirectory(res);
            library = Path.Combine(res, "UpdatePreviewExample.dll");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "../../../../packages/org.example.preview/shared/res/UpdatePreviewExample.dll"), library);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
            File.WriteAllText(BlockList, "{}");
        }

        private string Preview => Path.Combine(Path.GetDirectoryName(library), "preview.txt");

        private void Registry(bool force)
        {
            File.WriteAllText(Path.Combine(dir, "apps.json"), "[{\"id\":\"com.quavilor.tv.preview-updater\",\"exec\":\"PreviewUpdater\",\"package\":\"com.quavilor.tv.preview-updater\"}," +
                "{\"id\":\"" + package + "\",\"package\":\"" + package + "\",\"root\":\"" + Path.Combine(dir, package) + "\",\"metadata\":{" +
                (force ? "\"http://developer.quavilor.com/tizen/metadata/preview-updater-force\":\"true\"," : "") +
                "\"http://developer.quavilor.com/tizen/metadata/preview-updater-support\":\"UpdatePreviewExample.dll\"," +
                "\"http://developer.quavilor.com/tizen/metadata/preview-updater-interval\":\"1\"}}]");
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", Path.Combine(dir, "apps.json"));
        }

        // The built program in a process of its own (its workers and loaded plug-ins are the process's), with
        // these input lines, each after a wait of 1.2 s; then the input ends (when previewed, once the preview is
        // written, a minute at most: a start on a busy or cold machine can take longer than the lines).
        private void Run(bool previewed, params string[] lines)
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "PreviewUpdater"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process updater = Process.Start(start))
            {
                var output = updater.StandardOutput.ReadToEndAsync();
                var error = updater.StandardError.ReadToEndAsync();
                foreach (string line in lines)
                {
                    Thread.Sleep(1200);
                    updater.StandardInput.WriteLine(line);
                }
                Thread.Sleep(1200);
                for (int i = 0; previewed && i < 600 && !File.Exists(Preview); i++)
                {
                    Thread.Sleep(100);
                }
                updater.StandardInput.Close();
                Assert.True(updater.WaitForExit(60000));
                Task.WaitAll(output, error);
            }
        }

        [Fact]
        public void ForcedPackage_PluginIsLoadedAndUpdatedOnItsTimer()
        {
            Registry(force: true);
            Run(true, "", "");

            Assert.True(File.Exists(Preview));
            Assert.True(File.ReadAllLines(Preview).Length >= 1);
        }

        [Fact]
        public void PluginInTheBlockList_IsSkipped_ReplacedLibraryIsNot()
        {
            Registry(force: true);
            string md5;
            using (var stream = File.OpenRead(library))
            {
                md5 = Convert.ToHexString(MD5.Create().ComputeHash(stream)).ToLowerInvariant();
            }
            File.WriteAllText(BlockList, "{\"" + package + "\":\"" + md5 + "\"}");
            Run(false, "", "");
            Assert.False(File.Exists(Preview));

            File.WriteAllText(BlockList, "{\"" + package + "\":\"0123456789abcdef0123456789abcdef\"}");
            Run(true, "", "");
            Assert.True(File.Exists(Preview));
        }

        [Fact]
        public void LauncherListChange_AddsTheWorkerOfTheWebAppPutInIt()
        {
            // The package's app is a web app the TV holds (on the web app service stand-in its store id is its app id);
            // while the program runs, the launcher list changes to hold it.
            Registry(force: false);
            Environment.SetEnvironmentVariable("TV_WAS_APPS", package);
            try
            {
                Run(true, "", "vconf db/eden/launcher/list=s:{\"app_layer\":{\"list\":[{\"id\":\"" + package + "\",\"component_id\":\"d/webapp@" + package + "\"}]}}", "", "");
            }
            finally
            {
                Environment.SetEnvironmentVariable("TV_WAS_APPS", null);
            }

            Assert.True(File.Exists(Preview));
        }

        [Fact]
        public void LauncherListChange_KeepsTheWorkerOfAForcedPackageTakenOutOfIt()
        {
            // The forced package is a web app of the launcher list too; once it is updating, the list takes it
            // in and then out again: its worker keeps updating the preview.
            Registry(force: true);
            Environment.SetEnvironmentVariable("TV_WAS_APPS", package);
            string list = "vconf db/eden/launcher/list=s:{\"app_layer\":{\"list\":[";
            try
            {
                var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "PreviewUpdater")) { RedirectStandardInput = true };
                using (Process updater = Process.Start(start))
                {
                    for (int i = 0; i < 600 && !File.Exists(Preview); i++)
                    {
                        Thread.Sleep(100);
                    }
                    updater.StandardInput.WriteLine(list + "{\"id\":\"" + package + "\",\"component_id\":\"d/webapp@" + package + "\"}]}}");
                    Thread.Sleep(1200);
                    updater.StandardInput.WriteLine(list + "]}}");
                    Thread.Sleep(3000);
                    int lines = File.ReadAllLines(Preview).Length;
                    Thread.Sleep(3000);
                    Assert.True(File.ReadAllLines(Preview).Length > lines);
                    updater.StandardInput.Close();
                    Assert.True(updater.WaitForExit(60000));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TV_WAS_APPS", null);
            }
        }

        [Fact]
        public void InstallEvent_AddsTheWorkerOfThatPackage()
        {
            Registry(force: false);
            Run(true, "", "package install " + package, "", "");

            Assert.True(File.Exists(Preview));
        }
    }
}
