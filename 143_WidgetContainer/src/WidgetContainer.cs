/*
 * Finds installed applications whose widget metadata names this container's app id, loads each
 * one's library in its own assembly load context, and hosts the widget types it finds in a single
 * FLUX widget application. Main first creates the static loader list and then builds a map from
 * widget type to app id through GetWidgetTypes, which calls LoadWidget for each package. Each
 * WidgetAssemblyLoader indexes the .dll files of one package's lib directory and resolves
 * dependency names against that index. The application is constructed and run only when at least
 * one widget type was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.Loader;
using System.Reflection;
using System.Runtime.CompilerServices;
using Tizen;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.Applications;

namespace WidgetContainer
{
    /// <summary>
    /// Wraps Tizen Log under one fixed tag; the caller-info attributes fill in the calling file,
    /// member and line, so callers pass only the message.
    /// </summary>
    internal static class Logger
    {
        public const string LogTag = "WIDGET_CONTAINER";

        public static void Debug(string log,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line  = 0)
        {
            Log.Debug(LogTag, log, file, func, line);
        }

        public static void Info(string log,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line  = 0)
        {
            Log.Info(LogTag, log, file, func, line);
        }

        public static void Warn(string log,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line  = 0)
        {
            Log.Warn(LogTag, log, file, func, line);
        }

        public static void Error(string log,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line  = 0)
        {
            Log.Error(LogTag, log, file, func, line);
        }
    }


    /**
     * This loader resolves dependencies required to load widget dynamic libraries from their installed directory.
     */
    class WidgetAssemblyLoader : AssemblyLoadContext
    {
        private static readonly string[] AssemblySuffixes = { ".dll" };
        private const string DllAssemblySuffix = ".dll";
        private HashSet<FileInfo> AssemblyCache = new HashSet<FileInfo>();

        public WidgetAssemblyLoader()
        {
            // Resolving is raised only after Load and the default context have both failed to find
            // an assembly; the handler repeats the same cache lookup.
            Resolving += OnResolving;
        }

        public void AddSearchableDirectory(string directory)
        {
            // A missing directory leaves the cache unchanged, so every later lookup for that
            // package's dependencies returns null.
            if (!Directory.Exists(directory))
            {
                return;
            }

            // walk the entire top level directory, and cache all assembly names to simplify directory path resolution
            foreach (string entry in Directory.GetFiles(directory))
            {
                FileInfo fi = new FileInfo(entry);
                // Only top-level files are scanned, and the extension match is case-sensitive, so
                // a file ending in ".DLL" is not indexed.
                if (AssemblySuffixes.Contains(fi.Extension))
                {
                    Logger.Info($"assembly: {entry}");
                    AssemblyCache.Add(fi);
                }
            }
        }

        /// <summary>
        /// Returning null here lets the runtime fall back to the default context before raising
        /// Resolving.
        /// </summary>
        protected override Assembly Load(AssemblyName assemblyName)
        {
            Logger.Debug($"{assemblyName}");

            // try to load dependencies from the cached assemblies
            return Resolve(assemblyName);
        }

        private Assembly Resolve(AssemblyName assemblyName)
        {
            // try each assembly suffix
            foreach (string suffix in AssemblySuffixes)
            {
                // Matches on file name only, ignoring version and culture; for example, a request
                // for "Foo.Bar" with suffix ".dll" matches the first cached file named
                // "Foo.Bar.dll".
                FileInfo entry = AssemblyCache.FirstOrDefault(x => {
                    return (x.Name == assemblyName.Name + suffix);
                });

                if (entry != null)
                {
                    Logger.Info($"assembly: {entry.FullName}");
                    // load from assembly path returns Assembly
                    return LoadFromAssemblyPath(entry.FullName);
                }
            }

            return null;
        }

        private Assembly OnResolving(AssemblyLoadContext context, AssemblyName assemblyName)
        {
            Logger.Warn($"{assemblyName}");

            return Resolve(assemblyName);
        }
    }

    class Program : FluxWidgetApplication
    {
        const string AppID = "com.quavilor.tv.widget.container";
        const string WidgetMetadata = "http://tizen.org/metadata/widget/aliasid";
        /// <summary>
        /// Holds every loader created for the life of the process, and must exist before
        /// GetWidgetTypes runs, because LoadWidget adds to it.
        /// </summary>
        static List<WidgetAssemblyLoader> CustomLoaders;

        /// <summary>
        /// widgetTypes maps each widget type to the id of the application that supplied it.
        /// </summary>
        private Program(Dictionary<Type, string> widgetTypes) : base(widgetTypes)
        {
        }

        protected override void OnCreate()
        {
            Logger.Debug($"OnCreate");

            base.OnCreate();

            // Component setup follows base creation, and OnTerminate cleans up before base
            // termination, giving a mirrored order.
            Tizen.TV.FLUX.Component.ComponentEntry.Initialize();
        }

        protected override void OnTerminate()
        {
            Logger.Debug($"OnTerminate");

            Tizen.TV.FLUX.Component.ComponentEntry.CleanUp();

            base.OnTerminate();
        }

        /// <summary>
        /// Returns the first Widget subclass in the assembly, or null; any exception, including
        /// type-load failures from GetTypes, is logged and also yields null. The path is built by
        /// plain concatenation, so assemblyDirectory must end with a separator.
        /// </summary>
        private static Type LoadWidget(string assemblyDirectory, string executableName)
        {
            Type widgetType = null;
            Logger.Debug($"Load");
            try {
                // For each widget library, we need a custom assembly loader, because each library is within their own directory
                var assemblyLoader = new WidgetAssemblyLoader();
                assemblyLoader.AddSearchableDirectory(assemblyDirectory);
                CustomLoaders.Add(assemblyLoader);

                var widgetAssembly = assemblyLoader.LoadFromAssemblyPath(assemblyDirectory + executableName);
                if (widgetAssembly == null)
                {
                    Logger.Error($"Could not load assembly: {assemblyDirectory + executableName}");
                    return null;
                }

                // Use the first NUI widget type found in the assembly
                foreach (var widget in widgetAssembly.GetTypes())
                {
                    Logger.Debug($"{widget.Name}");
                    // IsSubclassOf excludes Widget itself, so only derived types qualify.
                    if (widget.IsSubclassOf(typeof(Widget)))
                    {
                        widgetType = widget;
                        break;
                    }
                }
            } catch (Exception e) {
                Logger.Error($"error: {e.Message}");
            }

            return widgetType;
        }

        private static Dictionary<Type, string> GetWidgetTypes()
        {
            Dictionary<Type, string> widgetDictionary = new Dictionary<Type, string>();

            // Filter to find applications whose widget metadata names this container's app id
            var filter = new ApplicationInfoMetadataFilter();
            filter.Filter.Add(WidgetMetadata, AppID);

            // Get all apps that contain the listed metadata
            IEnumerable<ApplicationInfo> packageInfoList;
            try {
                // Blocks synchronously on the asynchronous query; a failure surfaces as an
                // exception here and leaves the map empty.
                packageInfoList = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;
                if (packageInfoList == null)
                {
                    return widgetDictionary;
                }
            } catch (Exception e) {
                Logger.Error(e.Message);
                return widgetDictionary;
            }

            foreach (ApplicationInfo pkg in packageInfoList)
            {
                // For example, a shared resource path "/opt/app/shared/res" gives
                // "/opt/app/shared/res/lib/", and an executable path "/opt/app/bin/Foo.dll" gives
                // "Foo.dll".
                var widgetDirectory = pkg.SharedResourcePath + "/lib/";
                var widgetExecutable = pkg.ExecutablePath.Split('/').Last();
                Logger.Info($"pkgid: {pkg.PackageId}");
                Logger.Info($"appid: {pkg.ApplicationId}");
                Logger.Info($"exec path: {widgetDirectory}{widgetExecutable}");
                Type widget = LoadWidget(widgetDirectory, widgetExecutable);
                if (widget != null)
                {
                    // Each package is loaded in a separate context, so its widget type is a
                    // distinct Type key.
                    widgetDictionary.Add(widget, pkg.ApplicationId);
                }
                else
                {
                    Logger.Warn($"Could not find a widget class");
                }
            }

            return widgetDictionary;
        }

        static void Main(string[] args)
        {
            CustomLoaders = new List<WidgetAssemblyLoader>();
            Dictionary<Type, string> widgetTypes = GetWidgetTypes();
            // With no widget types, the process exits without starting the application loop.
            if (widgetTypes.Count() == 0)
            {
                Logger.Error($"Could not find any widget types: launch failed");
                return;
            }

            Program app = new Program(widgetTypes);
            // Run blocks until the application exits; disposal follows only after that.
            app.Run(args);
            app.Dispose();
        }
    }
}
