/*
 * Builds the registry of view plugin classes that the manager draws on. At construction two
 * built-in classes are registered and the saved version cache is loaded. Then every installed
 * application whose metadata flags plugin support is scanned: its package must hold the platform
 * privilege, and each VIV*.dll under its shared resource folder is loaded by reflection, its
 * Factory is asked through GetVIV for agents, and those agents are merged in under a lock. The
 * registry is then compared with the cache, and the cache is rewritten when it is empty or
 * differs. Completed TPK install and update events repeat the scan for that package and rewrite
 * the cache.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;


namespace Tizen.TV.Service.VIV
{
    public sealed partial class VIVManager : Singleton<VIVManager>
    {
        /// <summary>
        /// Metadata key that an application must set to "true" to be picked up as a plugin source,
        /// both at startup and on install events.
        /// </summary>
        private static readonly string EXTENSION_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-viv-plugin";
        /// <summary>
        /// Privilege a package must list, or its DLLs are never loaded.
        /// </summary>
        private static readonly string PLATFORM_PRIVILEGE_NAME = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Live registry of class id to agent, shared with Instance in the other part of this class
        /// and guarded by lock(this).
        /// </summary>
        private VIVVersionManager vvm = new VIVVersionManager();
        private VIVManagerCache vivCache = new VIVManagerCache();
        private EventHandler<PackageManagerEventArgs> packageEventHandler = null;

        /// <summary>
        /// DLLs are loaded before the package events are subscribed, so packages installed later
        /// are caught by sm_CbProgessChanged rather than by the startup scan.
        /// </summary>
        private VIVManager()
        {
            LoadVIVDlls();
            packageEventHandler = new EventHandler<PackageManagerEventArgs>(sm_CbProgessChanged);
            PackageManager.InstallProgressChanged += packageEventHandler;
            PackageManager.UpdateProgressChanged += packageEventHandler;
        }

        /// <summary>
        /// Detaches the same handler instance from both events it was attached to in the
        /// constructor.
        /// </summary>
        ~VIVManager()
        {
            PackageManager.InstallProgressChanged -= packageEventHandler;
            PackageManager.UpdateProgressChanged -= packageEventHandler;
            packageEventHandler = null;
        }

        internal void LoadVIVDlls()
        {
            // LoadDll takes lock(this) again on the same thread; C# locks are reentrant, so this
            // does not deadlock.
            lock (this)
            {
                try
                {
                    // Built-ins go in first, so an external class with the same id replaces them
                    // only with a strictly higher version than 1.
                    m_AllocInstance();

                    vivCache.Load();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                try
                {
                    using (CheckTime ct = new CheckTime("Loading External VIV DLLs"))
                    {
                        try
                        {
                            ApplicationInfoMetadataFilter filter = new ApplicationInfoMetadataFilter();
                            filter.Filter.Add(EXTENSION_METADATA_KEY, "true");
                            // Blocks until the async query finishes; a failure surfaces here as an
                            // exception, is logged, and leaves the external set unloaded while the
                            // cache check below still runs.
                            var info = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;
                            foreach (ApplicationInfo applicationInfo in info)
                            {
                                LoadExtVIVDlls(applicationInfo.PackageId);
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error(string.Format("Exception: {0}", e));
                        }
                    }

                    // First run, or a cache that could not be read: Load leaves an empty
                    // dictionary, so the current registry is simply saved.
                    if (vivCache.IsEmpty())
                    {
                        vivCache.Set(vvm);
                    }
                    else
                    {
                        // CheckVersion fails when any registered class is missing from the cache
                        // or has a different version; the cache is then overwritten with the
                        // current registry.
                        if (!(vivCache.CheckVersion(vvm)))
                        {
                            vivCache.Set(vvm);
                            FSLogger.Error("Extension version mismatch !!! Please restart C#FS");
                        }
                    }

                    FSLogger.Debug("------- END");
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Registers each built-in class at version 1 and always returns true.
        /// </summary>
        private bool m_AllocInstance()
        {
            using (CheckTime ct = new CheckTime("m_AllocInstance"))
            {
                vvm.Add(VIVSimple.CLASS_ID,  new VIVAgent(new DelegateFork(VIVSimple.Alloc),  1));
                vvm.Add(VIVImage.CLASS_ID,   new VIVAgent(new DelegateFork(VIVImage.Alloc),   1));
            }

            return true;
        }

        /// <summary>
        /// Any rejection or load error is thrown or raised inside this try and only logged, so one
        /// bad package does not stop the loop over the other packages.
        /// </summary>
        internal void LoadExtVIVDlls(string packageId)
        {
            using (CheckTime ct = new CheckTime("LoadExtVIVDlls - " + packageId))
            {
                try
                {
                    Package package = PackageManager.GetPackage(packageId);

                    // A missing package or privilege list is treated like a failed privilege
                    // check.
                    if (package == null || package.Privileges == null)
                    {
                        throw new Exception("[" + packageId + "] package is null or package.Privileges is null!!!");
                    }

                    // The privileges actually held are logged before rejecting, to show what the
                    // package declared.
                    if (!package.Privileges.Contains(PLATFORM_PRIVILEGE_NAME))
                    {
                        foreach (string p in package.Privileges)
                        {
                            FSLogger.Debug("  [" + p + "]");
                        }
                        throw new Exception("[" + packageId + "] is not signed as Platform Level!!!");
                    }

                    // DLLs are searched only in the package's shared/res folder.
                    string path = package.RootPath + "/shared/res/";
                    LoadDll(packageId, path);
                }
                catch (Exception e)
                {
                    FSLogger.Error(string.Format("Exception: {0}", e));
                }
            }
        }

        /// <summary>
        /// There is no per-file handler here, so when this is called from LoadExtVIVDlls, an
        /// exception from one DLL skips the rest of that package's DLLs.
        /// </summary>
        internal void LoadDll(string packageId, string path)
        {
            FSLogger.Debug("DIRECTORY:" + Directory.GetCurrentDirectory() + "        " + path);
            // Directory.GetFiles throws if the folder does not exist; that exception reaches the
            // caller.
            string[] dllFileNames = Directory.GetFiles(path, "VIV*.dll");

            foreach (string dllFileName in dllFileNames)
            {
                // Files ending in ni.dll are skipped even though they match the VIV*.dll pattern.
                if (dllFileName.EndsWith("ni.dll"))
                {
                    continue;
                }
                Assembly assembly = Assembly.LoadFile(dllFileName);
                if (assembly == null)
                {
                    continue;
                }

                // Each DLL must define a type with exactly this full name; Activator then needs a
                // public parameterless constructor.
                Type class_type = assembly.GetType("Tizen.TV.Service.VIV.Factory");
                if (class_type == null)
                {
                    FSLogger.Debug("Tizen.TV.Service.VIV.Factory class does not exist");
                    continue;
                }

                object obj = Activator.CreateInstance(class_type);

                MethodInfo method = obj.GetType().GetTypeInfo().GetMethod("GetVIV");
                if (method == null)
                {
                    FSLogger.Debug("GetVIV method does not exist");
                    continue;
                }

                // Each DLL fills its own empty registry, so its agents can be tagged with the
                // package before merging.
                VIVVersionManager new_vvm = new VIVVersionManager();
                object[] param = { new_vvm };
                method.Invoke(obj, param);

                lock (this)
                {
                    // Merging goes through Add, so a class id already present is replaced only by
                    // a strictly higher version; for example, an external version 1 of a built-in
                    // class is dropped.
                    foreach (KeyValuePair<string, VIVAgent> pair in new_vvm.hashs)
                    {
                        pair.Value.packageId = packageId;
                        vvm.Add(pair.Key, pair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Shared handler for install and update progress; it acts only on TPK packages that reach
        /// the Completed state.
        /// </summary>
        private void sm_CbProgessChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {
                if (e.PackageType != PackageType.Tpk)
                {
                    FSLogger.Debug(string.Format("Non-TPK package : [{0}|{1}|{2}]", e.PackageType, e.PackageId, e.Progress));
                    return;
                }
                FSLogger.Debug(string.Format("package : [{0}|{1}|{2}|{3}]", e.PackageType, e.PackageId, e.Progress, e.State));

                if (e.State == PackageEventState.Completed)
                {
                    FSLogger.Debug(e.PackageId + " installed");

                    // The package id is used as the application id for this lookup.
                    ApplicationInfo appInfo = ApplicationManager.GetInstalledApplication(e.PackageId);
                    if (appInfo == null)
                    {
                        FSLogger.Error("appInfo is null pkgID: [" + e.PackageId + "]");
                        return;
                    }
                    else if (appInfo.ExecutablePath.StartsWith("/usr/apps"))
                    {
                        FSLogger.Debug("Invalid install path : [" + appInfo.ExecutablePath + "]");
                        return;
                    }

                    // TryGetValue sets isComponent to null when the key is absent, which is why
                    // null is checked next.
                    string isComponent = "";
                    appInfo.Metadata.TryGetValue(EXTENSION_METADATA_KEY, out isComponent);
                    // Unlike the startup filter, this comparison ignores case, so "TRUE" also
                    // qualifies.
                    if (isComponent != null && isComponent.ToLowerInvariant() == "true")
                    {
                        FSLogger.Debug("A New External Component has been installed : " + e.PackageId);

                        LoadExtVIVDlls(e.PackageId);
                        FSLogger.Debug("VIV Cache set");
                        // The cache is rewritten right away, so it reflects the newly merged
                        // agents.
                        vivCache.Set(vvm);
                    }
                }
            }
            catch (Exception err)
            {
                FSLogger.Error(string.Format("Exception: {0}", err));
            }
        }
    }
}
