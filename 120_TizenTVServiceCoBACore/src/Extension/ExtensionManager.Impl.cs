/*
 * Discovers extension factories in installed packages and loads them. LoadDllExtension asks for
 * installed applications whose metadata marks them as extension carriers. For each one,
 * LoadExtDllExtension checks that the package holds the platform privilege. The path overload then
 * loads the package's DLLs and calls each factory's GetExtensions to fill the shared evm table.
 * After the scan, the registered class IDs and versions are compared with the on-disk cache, and a
 * mismatch rewrites the cache and is logged as an error. sm_CbProgessChanged runs the same
 * per-package load when a TPK install or update completes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TizenV2 = Tizen.Applications;

using Tizen.TV.Service.CoBA.BPI.Extension;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Extension
{
    /// <summary>
    /// Describes the factory an extension assembly provides, whose GetExtensions fills the table it
    /// is given. The loader below finds the factory by type name and method name through
    /// reflection, not through this interface.
    /// </summary>
    public interface IExtensionFactory
    {
        bool GetExtensions(ref ExtensionVersionManager evm);
    }

    public sealed partial class ExtensionManager
    {
        /// <summary>
        /// Metadata key whose value "true" marks an application as carrying extensions; the startup
        /// query and the install handler both use it.
        /// </summary>
        private static readonly string EXTENSION_METADATA_KEY =
            "http://developer.quavilor.com/tizen/metadata/support-coba-extension";
        /// <summary>
        /// A package must declare this privilege before any of its DLLs are loaded.
        /// </summary>
        private static readonly string PLATFORM_PRIVILEGE_NAME = "http://tizen.org/privilege/internal/default/platform";


        /// <summary>
        /// Runs under the manager lock, so Instance lookups cannot interleave with the scan. The
        /// cache is read first, so the comparison after the scan is made against the values saved
        /// by the previous run.
        /// </summary>
        internal void LoadDllExtension()
        {
            lock (this)
            {
                extensionCache.Load();

                try
                {
                    using (new CheckTime("Loading External Components"))
                    {
                        try
                        {
                            TizenV2.ApplicationInfoMetadataFilter filter = new TizenV2.ApplicationInfoMetadataFilter();
                            filter.Filter.Add(EXTENSION_METADATA_KEY, "true");
                            // The async query runs on a thread-pool task and Result blocks until
                            // the full list arrives. A failure here lands in the inner catch,
                            // which skips to the cache check with whatever evm already holds.
                            IEnumerable<TizenV2.ApplicationInfo> list =
                                global::System.Threading.Tasks.Task.Run(() => Tizen.Applications.ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;
                            foreach (TizenV2.ApplicationInfo info in list)
                            {
                                // Each package is handled on its own, and its errors are logged
                                // inside LoadExtDllExtension, so one bad package does not stop the
                                // loop.
                                LoadExtDllExtension(info.PackageId);
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error(string.Format("Exception: {0}", e));
                        }
                    }

                    // An empty cache, either on a first run or from an unreadable file, is simply
                    // filled from what was just loaded.
                    if (extensionCache.IsEmpty())
                    {
                        extensionCache.Set(evm);
                    }
                    else
                    {
                        // Example: the cache holds A/1 and the scan finds A/2. CheckVersion
                        // returns false and the cache is rewritten to A/2. The thrown exception is
                        // caught and logged below, so the loaded extensions stay in evm.
                        if (!extensionCache.CheckVersion(evm))
                        {
                            extensionCache.Set(evm);
                            throw new Exception("Extension version mismatch !!! Please restart C#FS");
                        }
                    }

                    FSLogger.Debug("------- END");

                }
                catch ( Exception e)
                {
                    Tizen.TV.Service.CoBA.Common.FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Validates one package and loads its extensions. Every failure, including a missing
        /// package or privilege, is logged rather than thrown, so callers never see an exception
        /// from here.
        /// </summary>
        internal void LoadExtDllExtension(string packageId)
        {
            using (new CheckTime("LoadExtDllExtension - " + packageId))
            {
                try
                {
                    TizenV2.Package package = TizenV2.PackageManager.GetPackage(packageId);
                    if (package == null || package.Privileges == null)
                    {
                        throw new Exception("[" + packageId + "] package is null or package.Privileges is null!!!");
                    }

                    IEnumerable<string> privileges = package.Privileges;
                    if (!privileges.Contains(PLATFORM_PRIVILEGE_NAME))
                    {
                        // The package's privileges are logged before rejection, so the missing one
                        // can be seen in the log.
                        foreach (string privilege in package.Privileges)
                            FSLogger.Debug("  [" + privilege + "]");

                        throw new Exception("[" + packageId + "] is not signed as Platform Level!!!");
                    }

                    // Extension DLLs are looked for under the package root's shared/res folder.
                    string dir = package.RootPath + "/shared/res/";
                    LoadDllExtension(packageId, dir);
                }
                catch (Exception e)
                {
                    FSLogger.Error(string.Format("Exception: {0}", e));
                }

            }
        }

        /// <summary>
        /// Loads each Extension*.dll in path and merges what its factory registers into evm,
        /// tagging every agent with packageId so the cache can record where it came from.
        /// Exceptions here are not caught, so a missing folder, a bad assembly or a throwing
        /// factory propagates to LoadExtDllExtension and abandons the package's remaining DLLs.
        /// </summary>
        internal void LoadDllExtension(string packageId, string path)
        {
            FSLogger.Debug("DIRECTORY:" + Directory.GetCurrentDirectory() + "        " + path);
            string[] dlls = Directory.GetFiles(path, "Extension*.dll");
            foreach (string dll in dlls)
            {
                if (dll.EndsWith("ni.dll")) continue;

                Assembly asm = Assembly.LoadFile(dll);
                if (asm == null) continue;

                // The factory is found by its full type name, and assemblies without it are
                // skipped, not treated as errors.
                Type builderType = asm.GetType("Tizen.TV.Service.CoBA.Extension.Factory");
                if (builderType == null)
                {
                    FSLogger.Debug("Tizen.TV.Service.CoBA.Extension.Factory class does not exist");
                    continue;
                }

                // CreateInstance requires the factory to have a public parameterless constructor.
                object builderObj = Activator.CreateInstance(builderType);
                // GetMethod with a name alone throws if the factory declares more than one public
                // GetExtensions overload.
                MethodInfo method = builderObj.GetType().GetTypeInfo().GetMethod("GetExtensions");
                if (method == null)
                {
                    FSLogger.Debug("GetExtensions method does not exist");
                    continue;
                }

                // A fresh table per DLL collects the factory's registrations before they are
                // merged. Only this instance is read back, so a factory that replaces the object
                // through a ref parameter, instead of filling it, adds nothing.
                ExtensionVersionManager hashs = new ExtensionVersionManager();
                method.Invoke(builderObj, new object[] { hashs });

                foreach (KeyValuePair<string, ExtensionAgent> item in hashs.hashs)
                {
                    item.Value.packageId = packageId;
                    // When two DLLs register the same key, evm.Add keeps the agent with the higher
                    // version; on a tie, the one loaded first stays.
                    evm.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Handles both install and update progress events. Only completed TPK packages go further,
        /// and they are loaded only when the application lies outside /usr/apps and its metadata
        /// sets the extension key to "true", ignoring case.
        /// </summary>
        private void sm_CbProgessChanged(object sender, Tizen.Applications.PackageManagerEventArgs e)
        {
            try
            {
                if (e.PackageType != Tizen.Applications.PackageType.Tpk)
                {
                    FSLogger.Debug(string.Format("Non-TPK package : [{0}|{1}|{2}]", e.PackageType, e.PackageId, e.Progress));
                    return;
                }

                if (e.State == TizenV2.PackageEventState.Completed)
                {
                    FSLogger.Debug(e.PackageId + " installed");

                    using (TizenV2.ApplicationInfo appInfo = TizenV2.ApplicationManager.GetInstalledApplication(e.PackageId))
                    {
                        if (appInfo == null)
                        {
                            FSLogger.Error("appInfo is null pkgID: [" + e.PackageId + "]");
                            return;
                        }

                        if (appInfo.ExecutablePath.StartsWith("/usr/apps"))
                        {
                            FSLogger.Debug("Invalid install path : [" + appInfo.ExecutablePath + "]");
                            return;
                        }

                        // TryGetValue sets metaValue to null when the key is absent, and the
                        // null-conditional comparison below treats that as not "true".
                        string metaValue = "";

                        // If AppInfo's metadata has key EXTENSION_METADATA_KEY and value true,
                        // Core load extension binary
                        appInfo.Metadata.TryGetValue(EXTENSION_METADATA_KEY, out metaValue);
                        if (metaValue?.ToLowerInvariant() == "true")
                        {
                            FSLogger.Debug("A New External Component has been installed : " + e.PackageId);
                            Tizen.TV.Service.CoBA.Common.PackageManagerAgent.GetInstance().Remove(e.PackageId);

                            // The new agents are merged into evm here, but the cache is neither
                            // compared nor rewritten; that happens only during the startup scan.
                            LoadExtDllExtension(e.PackageId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(string.Format("Exception: {0}", ex));
            }
        }
    }
}
