/*
 * Runs the reflection eliminator service in Initialize mode against a registry file the test
 * writes. It then loads the library the service rewrote and checks which packages' loaders became
 * direct calls. Each test first clears the service's output folder and installs the template
 * library. It then writes the registry, points TV_APPLICATIONS at it and runs Main until the
 * service stops on idle input. Finally it inspects rewrite_complete, the rewritten DLL and the log
 * taken from standard error. Dispose clears TV_APPLICATIONS so later tests do not read this
 * registry.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin;
using Xunit;

namespace Tests.P036
{
    /// <summary>
    /// Runs ReflectionEliminatorService's Main with mode=Initialize on the host stand-in, with a registry of the
    /// test's own listing the built component (005, 006) and view-plugin (138) packages. The service's platform
    /// paths stay literal: the test puts the template (the built 081) at /usr/share/dotnet.tizen/lib first and
    /// clears /opt/usr/home/owner/share/.reflection-eliminator/.
    /// </summary>
    [Collection("Host")]
    public class InitializeCommandTests : IDisposable
    {
        /// <summary>
        /// Folder where the service writes the rewritten library and the rewrite_complete flag; the
        /// constructor deletes it so every test starts as a first run.
        /// </summary>
        private const string Base = "/opt/usr/home/owner/share/.reflection-eliminator/";
        private const string ComponentKey = "http://developer.quavilor.com/tizen/metadata/support-fs-external-component";
        private const string ViewPluginKey = "http://developer.quavilor.com/tizen/metadata/support-view-plugin";
        /// <summary>
        /// Built packages, four folder levels above the test output folder.
        /// </summary>
        private static readonly string Packages = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../packages"));
        /// <summary>
        /// A fresh temporary folder per test instance holds the registry file and any package the
        /// test makes up.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p036-" + Guid.NewGuid().ToString("N"));

        public InitializeCommandTests()
        {
            Directory.CreateDirectory(dir);
            if (Directory.Exists(Base))
            {
                // Deleted recursively; otherwise a second-run check would see the output of an
                // earlier test.
                Directory.Delete(Base, true);
            }
            Directory.CreateDirectory("/usr/share/dotnet.tizen/lib");
            // Overwrites any earlier copy so the service always starts from this build's template.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Tizen.TV.Dotnet.ReflectionEliminator.dll"), "/usr/share/dotnet.tizen/lib/reflection-eliminator.dll", true);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
        }

        /// <summary>
        /// Folder holding a package's libraries; the trailing slash lets callers append file names
        /// directly.
        /// </summary>
        private static string Res(string root) => Path.Combine(root, "shared/res/");

        // Registry entries: (package root, metadata key or null).
        private void Registry(params (string root, string key)[] apps)
        {
            // The JSON is built by hand, one entry per package, with ids p036.app0, p036.app1 and
            // so on. A null key gives an empty metadata object, so that entry carries no marker
            // for the service.
            string json = "[";
            for (int i = 0; i < apps.Length; i++)
            {
                json += (i > 0 ? "," : "") + "{\"id\":\"p036.app" + i + "\",\"root\":\"" + apps[i].root + "\",\"metadata\":{" +
                    (apps[i].key != null ? "\"" + apps[i].key + "\":\"true\"" : "") + "}}";
            }
            File.WriteAllText(Path.Combine(dir, "apps.json"), json + "]");
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", Path.Combine(dir, "apps.json"));
        }

        // Main until the service ends itself (ten idle seconds after its command); returns what it logged.
        private static string Run()
        {
            // Standard input and error are replaced for the run and restored in finally, even if
            // Main throws.
            TextReader oldIn = Console.In;
            TextWriter oldError = Console.Error;
            var log = new StringWriter();
            Console.SetIn(new IdleInput());
            // Synchronized so writes from several threads cannot interleave inside the shared
            // StringWriter.
            Console.SetError(TextWriter.Synchronized(log));
            try
            {
                // Main is not public, so it is found by reflection and invoked with the mode
                // argument; the call returns only when the service ends itself.
                typeof(ReflectionEliminatorService.App).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "mode=Initialize" } });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetError(oldError);
            }
            return log.ToString();
        }

        // Empty lines for at most a minute.
        private class IdleInput : TextReader
        {
            /// <summary>
            /// Count of lines handed out so far; at 500 ms per call, input ends after about a
            /// minute.
            /// </summary>
            private int lines;

            public override string ReadLine()
            {
                Thread.Sleep(500);
                // Prefix increment: calls 1 to 119 return an empty line, and call 120 and later
                // return null, which ends the input.
                return ++lines < 120 ? "" : null;
            }
        }

        // The rewritten library in a context that finds the packages' assemblies in their folders (as the
        // platform does for the CoBA host); the rest comes from this process.
        private class RewrittenContext : AssemblyLoadContext
        {
            private readonly string[] folders;

            /// <summary>
            /// base(true) makes the context collectible.
            /// </summary>
            public RewrittenContext(params string[] folders) : base(true)
            {
                this.folders = folders;
            }

            // Read from its bytes: the runtime keeps a library loaded from a path for later loads of that path.
            public Assembly LoadRewritten()
            {
                using (FileStream stream = File.OpenRead(Base + "reflection-eliminator.dll"))
                {
                    return LoadFromStream(stream);
                }
            }

            protected override Assembly Load(AssemblyName name)
            {
                foreach (string folder in folders)
                {
                    // Folders are tried in the order given, and the first one holding name.dll
                    // wins; each folder must end with a separator, as Res gives.
                    if (File.Exists(folder + name.Name + ".dll"))
                    {
                        return LoadFromAssemblyPath(folder + name.Name + ".dll");
                    }
                }
                // Returning null leaves the assembly to the default context, so shared types
                // resolve to the ones this process already loaded.
                return null;
            }
        }

        /// <summary>
        /// Calls the private static DirectInvoke of the named loader type in the rewritten library,
        /// passing the library path, and returns whatever it gives back.
        /// </summary>
        private static object DirectInvoke(Assembly rewritten, string loader, string dllPath)
        {
            return rewritten.GetType("Tizen.TV.Dotnet.ReflectionEliminator." + loader)
                .GetMethod("DirectInvoke", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { dllPath });
        }

        [Fact]
        public void TwoComponentPackagesAndAViewPlugin_AreCreatedThroughTheRewrittenLoaders()
        {
            string setting = Packages + "/com.quavilor.tv.coba.setting", apps = Packages + "/com.quavilor.tv.coba.apps", plugin = Packages + "/com.quavilor.tv.viewplugin.apps";
            Registry((setting, ComponentKey), (apps, ComponentKey), (plugin, ViewPluginKey));
            Run();

            // The flag file holds Complete once the rewrite has finished.
            Assert.Equal("Complete", File.ReadAllText(Base + "rewrite_complete"));
            Assembly rewritten = new RewrittenContext(Res(setting), Res(apps), Res(plugin)).LoadRewritten();
            // The cast to the test's own ComponentVersionManager holds only because that type
            // resolves from this process; a non-empty hashs shows the manager was created by the
            // direct path.
            Assert.NotEmpty(((ComponentVersionManager)DirectInvoke(rewritten, "ComponentLoader", Res(setting) + "CompSetting.dll")).hashs);
            Assert.NotEmpty(((ComponentVersionManager)DirectInvoke(rewritten, "ComponentLoader", Res(apps) + "CompApps.dll")).hashs);
            Assert.NotEmpty(((ViewPluginVersionManager)DirectInvoke(rewritten, "ViewPluginLoader", Res(plugin) + "ViewPlugin.Apps.dll")).hashs);
            // Any other library still goes the reflection way.
            Assert.Null(DirectInvoke(rewritten, "ComponentLoader", Res(setting) + "CompOther.dll"));
        }

        [Fact]
        public void AppWithoutMetadata_IsLeftOut_SecondRunKeepsTheInstalledLibraryAndFlag()
        {
            string setting = Packages + "/com.quavilor.tv.coba.setting", apps = Packages + "/com.quavilor.tv.coba.apps";
            Registry((setting, ComponentKey), (apps, null));
            Run();
            // Replacing the flag text lets the second run show whether it writes the flag again.
            File.WriteAllText(Base + "rewrite_complete", "first");
            // Timestamp of the installed library, compared after the second run.
            DateTime installed = File.GetLastWriteTimeUtc(Base + "reflection-eliminator.dll");

            Type loader = new RewrittenContext(Res(setting)).LoadRewritten().GetType("Tizen.TV.Dotnet.ReflectionEliminator.ComponentLoader");
            // The rewritten loader has one DirectInvoke_ method per package library it handles:
            // there is one for CompSetting and none for the app registered without metadata.
            Assert.NotNull(loader.GetMethod("DirectInvoke_CompSetting", BindingFlags.NonPublic | BindingFlags.Static));
            Assert.Null(loader.GetMethod("DirectInvoke_CompApps", BindingFlags.NonPublic | BindingFlags.Static));

            // With the flag already present, the second run is expected to leave both the flag and
            // the library untouched.
            Run();
            Assert.Equal("first", File.ReadAllText(Base + "rewrite_complete"));
            Assert.Equal(installed, File.GetLastWriteTimeUtc(Base + "reflection-eliminator.dll"));
        }

        [Fact]
        public void PackageWithoutFactory_IsReportedAndLeftOut()
        {
            string broken = Path.Combine(dir, "broken");
            // A made-up package whose component library is a copy of a resource library, so it has
            // no factory entry point.
            Directory.CreateDirectory(Res(broken));
            File.Copy(Res(Packages + "/com.quavilor.tv.coba.apps") + "ResourceApps.dll", Res(broken) + "CompBroken.dll");
            Registry((broken, ComponentKey));
            string log = Run();

            // The service logs the missing factory type and method to standard error and still
            // completes the rewrite.
            Assert.Contains("Can't Find Entry Point - CompBroken.dll - Tizen.Tv.App.CoBA.Components.Factory - GetComponents", log);
            Assert.Equal("Complete", File.ReadAllText(Base + "rewrite_complete"));
            // With no folders given, the context resolves nothing from packages.
            Type loader = new RewrittenContext().LoadRewritten().GetType("Tizen.TV.Dotnet.ReflectionEliminator.ComponentLoader");
            Assert.Null(loader.GetMethod("DirectInvoke_CompBroken", BindingFlags.NonPublic | BindingFlags.Static));
        }
    }
}
