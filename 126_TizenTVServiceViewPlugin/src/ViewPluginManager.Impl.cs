/*
 * Discovers view plugin DLLs in installed packages and merges what they export into the shared
 * class-ID table vvm. It reloads a package when that package finishes installing or updating. Init
 * starts the full load, either inline or on a task, and separately waits for the session bus
 * before subscribing sm_CbProgessChanged to package progress events. LoadViewPluginDlls finds
 * applications whose metadata flag is "true" and runs LoadExtViewPluginDlls for each on its own
 * fiber. That method checks the block list and the platform privilege before LoadDll merges each
 * DLL's entries into vvm under lock(this). After the load, vpCache is rewritten from vvm when the
 * cache is empty or its version check fails.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Security;
using System.Collections.Generic;
using System.Linq;

using Tizen.Applications;
using Tizen.Applications.Exceptions;

using Tizen.TV.Application.Fiber;
using Tizen.TV.Dotnet;
using ReflectionEliminator = Tizen.TV.Dotnet.ReflectionEliminator;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.NUI.BaseComponents;

using Tizen.TV.System.SysEvent;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    public sealed partial class ViewPluginManager
    {
        /// <summary>
        /// An application must carry this metadata key with value "true" for its package to be
        /// scanned at startup, or reloaded after an install event.
        /// </summary>
        static readonly string EXTENSION_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-view-plugin";
        /// <summary>
        /// LoadExtViewPluginDlls loads nothing from a package unless the package declares this
        /// privilege.
        /// </summary>
        static readonly string PLATFORM_PRIVILEGE_NAME = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// Every loaded DLL merges into this table, and Instance and Verification read it. Merges
        /// lock this instance, while lookups lock vvm.hashs.
        /// </summary>
        private ViewPluginVersionManager vvm = new ViewPluginVersionManager();
        /// <summary>
        /// Stored copy of vvm's contents. After a full load it is compared with vvm to detect
        /// version changes.
        /// </summary>
        private ViewPluginManagerCache vpCache = new ViewPluginManagerCache();

        /// <summary>
        /// Package IDs that LoadExtViewPluginDlls skips. Null means nothing is blocked, because
        /// every use goes through the null-conditional operator.
        /// </summary>
        List<string> vpBlockList = null;

        /// <summary>
        /// Preset names already handed to PresetManager, so that CheckPresetRegistered registers
        /// each name only once per manager.
        /// </summary>
        HashSet<string> registeredPreset = new HashSet<string>();

        /// <summary>
        /// Kept in a field so that the finalizer can remove the same delegate from both package
        /// events.
        /// </summary>
        private EventHandler<PackageManagerEventArgs> packageEventHandler = null;

        private ViewPluginManager()
        {
        }

        /// <summary>
        /// Detaches the handler that Init subscribed to the install and update progress events.
        /// </summary>
        ~ViewPluginManager()
        {
            PackageManager.InstallProgressChanged -= packageEventHandler;
            PackageManager.UpdateProgressChanged -= packageEventHandler;

            packageEventHandler = null;
        }

        /// <summary>
        /// Initialization for ViewPlugin Manager, load all ViewPlugins exist
        /// in specfic folder.
        /// </summary>
        internal void Init(List<string> blockList, bool sync = false)
        {
            // With sync true the load finishes before Init returns. Otherwise it runs on the
            // thread pool and Init returns at once. In both cases vpBlockList is assigned just
            // before loading, so the block list applies from that point on.
            if (sync)
            {
                vpBlockList = blockList;
                PrintBlockList();
                LoadViewPluginDlls();
            }
            else
            {
                Task.Run(() =>
                {
                    vpBlockList = blockList;
                    PrintBlockList();
                    LoadViewPluginDlls();
                });
            }
            // Runs independently of the load. It makes up to five waits for the session bus, each
            // with 10000 as the timeout, and subscribes the handler on the first result of 1. If
            // all five waits fail, package events never reach this manager.
            Task.Run(() =>
            {
                FSLogger.InfoC("Wait SESSION_BUS");
                // The increment clause logs the retry count after each attempt that did not break
                // out.
                for (int i = 0; i < 5; i++, FSLogger.ErrorC("SESSION_BUS isn't Ready!!!! -> retry:%d1", i))
                {
                    int ret = SysEvent.WaitDbusReady(SysEvent.BusType.SESSION_BUS, 10000);
                    if (ret == 1)
                    {
                        FSLogger.InfoC("SESSION_BUS is Ready");
                        packageEventHandler = new EventHandler<PackageManagerEventArgs>(sm_CbProgessChanged);
                        PackageManager.InstallProgressChanged += packageEventHandler;
                        PackageManager.UpdateProgressChanged += packageEventHandler;
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Logs each blocked ID with its index. With a null list, i &lt; null is false, so nothing
        /// is logged.
        /// </summary>
        void PrintBlockList()
        {
            for (int i = 0; i < vpBlockList?.Count; i++)
            {
                FSLogger.InfoC("BlockList - %d1. %s1", i, vpBlockList[i]);
            }
        }

        /// <summary>
        /// Initialization for ViewPlugin - Load all ViewPlugins exist
        /// in specfic folder.
        /// </summary>
        internal void LoadViewPluginDlls()
        {
            // Locks on this instance so that whole loads do not run at the same time, except while
            // one waits below for its package fibers, whose LoadDll takes the lock to merge.
            lock (this)
            {
                // A failed cache load is only logged, so plugins still load and vpCache.IsEmpty
                // decides the outcome below.
                try
                {
                    vpCache.Load();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                try
                {
                    using (new CheckTime("Loading External ViewPlugin DLLs"))
                    {
                        //global
                        {
                            try
                            {
                                ApplicationInfoMetadataFilter filter = new ApplicationInfoMetadataFilter();
                                filter.Filter.Add(EXTENSION_METADATA_KEY, "true");
                                // Blocks this thread, which still holds the lock, until the
                                // filtered list of installed applications is available.
                                IEnumerable<ApplicationInfo> apps = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;
                                int loading = 0;

                                foreach(ApplicationInfo app in apps)
                                {
                                    // Each package is loaded on its own fiber. The wait below
                                    // lets go of the lock until every load has merged, so the
                                    // cache comparison sees all of them.
                                    loading++;
                                    FiberFactory.Create(async (Fiber f) => {
                                        FSLogger.InfoC("AppID = %s1", app.PackageId);
                                        LoadExtViewPluginDlls(app.PackageId);
                                        lock (this)
                                        {
                                            loading--;
                                            Monitor.PulseAll(this);
                                        }
                                    }).Run();
                                }
                                while (loading > 0)
                                {
                                    // Wait re-acquires the lock before loading is checked again,
                                    // so the counter is only read and changed under this lock.
                                    Monitor.Wait(this);
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure in the query or the loop is logged, and the cache
                                // comparison below still runs with whatever has been merged so
                                // far.
                                FSLogger.Error(e);
                            }
                        }
                    }

                    // An empty cache, from a first run or a failed Load, is filled from vvm.
                    // Otherwise the cache is rewritten only when CheckVersion returns false, and a
                    // restart request is logged.
                    if (vpCache.IsEmpty())
                    {
                        vpCache.Set(vvm);
                    }
                    else
                    {
                        if (vpCache.CheckVersion(vvm) == false)
                        {
                            vpCache.Set(vvm);
                            FSLogger.DebugC("Extension version mismatch !!! Please restart C#FS");
                        }
                    }
                    FSLogger.DebugC("------- END");
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Load external ViewPlugins via external component installation process
        /// </summary>
        internal void LoadExtViewPluginDlls(string packageId)
        {
            using (new CheckTime($"LoadExtViewPluginDlls - {packageId}"))
            {
                // Every failure in this method is either thrown here or raised by LoadDll, for
                // example a missing package, missing privileges or a missing directory. The catch
                // below only logs it, so the caller cannot tell a skipped package from a loaded
                // one.
                try
                {
                    // A blocked package returns before any package lookup. A null packageId skips
                    // this check and goes on to GetPackage.
                    if (packageId != null && vpBlockList?.Contains(packageId) == true)
                    {
                        FSLogger.InfoC("Block List : %s1", packageId);
                        return;
                    }

                    Package package = PackageManager.GetPackage(packageId);

                    if (package == null || package.Privileges == null)
                    {
                        throw new Exception($"[{packageId}] package is null or package.Privileges is null!!!");
                    }

                    // Before rejecting the package, logs every privilege it does declare.
                    if(!package.Privileges.Contains(PLATFORM_PRIVILEGE_NAME))
                    {
                        foreach(var permission in package.Privileges)
                        {
                            FSLogger.DebugC("  [%s1]", permission);
                        }
                        throw new Exception($"[{packageId}] is not signed as Platform Level!!!");
                    }

                    // DLLs are looked for only in shared/res under the package root, for example
                    // root "/opt/pkg" gives "/opt/pkg/shared/res/".
                    string dll_path = $"{package.RootPath}/shared/res/";
                    LoadDll(packageId, dll_path);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        /// <summary>
        /// Wraps the factory and version in a ViewPluginAgent and adds it under classID to the
        /// manager passed in, which need not be the field. A false result from Add is only logged.
        /// </summary>
        private void AddViewPlugin(ref ViewPluginVersionManager vvm, string classID, string doxygen, int version, DelegateFork function)
        {
            if(!vvm.Add(classID, new ViewPluginAgent(function, version), doxygen))
            {
                FSLogger.ErrorC("Add %s1 failed", classID);
            }
        }

        /// <summary>
        /// Load a specific WIDGET DLL, plus load plugins in DLL
        /// </summary>
        /// <param name="path">A specific WIDGET path</param>
        internal void LoadDll(string packageId, string path)
        {
            FSLogger.DebugC("DIRECTORY:%s1", path);
            // The pattern matches only top-level files whose names start with ViewPlugin.
            string[] files = Directory.GetFiles(path, "ViewPlugin*.dll");
            foreach (string file in files)
            {
                // Skips files ending in "ni.dll" and any path containing "ViewPluginPage". For
                // example "ViewPluginFoo.ni.dll" is skipped and "ViewPluginFoo.dll" is loaded.
                if (file.EndsWith("ni.dll") || file.Contains("ViewPluginPage"))
                {
                    continue;
                }

                ViewPluginVersionManager localVvm = null;
                FSLogger.InfoC("--FILE:%s1", file);

                //Preload dll, and get Export Data.
                try
                {
                    // The loader returns the DLL's exported table. A throw or a null result skips
                    // only this file, and the loop moves on to the next one.
                    localVvm = (ViewPluginVersionManager)ReflectionEliminator.ViewPluginLoader.Invoke(file);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }

                if (localVvm == null)
                {
                    FSLogger.ErrorC("%s1 load nothing", file);
                    continue;
                }


                //Merge content to HashMap
                lock (this)
                {
                    // Uses the same lock as LoadViewPluginDlls, which is how a fiber's merge can
                    // proceed while the full load waits. Each entry is stamped with its owning
                    // packageId and added with no doxygen text.
                    FSLogger.InfoC("localVvm.hashs count : %d1", localVvm.hashs.Count);
                    foreach(var kv in localVvm.hashs)
                    {
                        kv.Value.packageId = packageId;
                        vvm.Add(kv.Key, kv.Value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the plugin's preset name and interpolator type. A null or empty name registers
        /// nothing, and a name seen before is not registered again.
        /// </summary>
        void CheckPresetRegistered(ViewPluginBase vp)
        {
            string preset;
            Type interpolator;
            vp.GetPresetInfo(out preset, out interpolator);
            if (!string.IsNullOrEmpty(preset) && !registeredPreset.Contains(preset))
            {
                FSLogger.InfoC("register preset - %s1", preset);
                registeredPreset.Add(preset);
                PresetManager.RegisterPreset(preset, interpolator);
            }
        }

        /// <summary>
        /// Handles both install and update progress events. It only schedules a reload once a TPK
        /// package reports Completed.
        /// </summary>
        private void sm_CbProgessChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {
                // Packages other than TPK are logged as errors and otherwise ignored.
                if(e.PackageType != PackageType.TPK)
                {
                    FSLogger.ErrorC("Non-TPK package : [%s1|%s2|%d1]", 
                                    e.PackageType.GetEnumName(),
                                    e.PackageId,
                                    e.Progress);
                }
                else
                {
                    FSLogger.DebugC("package : [%s1|%s2|%d1|%s3]", 
                                    e.PackageType.GetEnumName(),
                                    e.PackageId,
                                    e.Progress,
                                    e.State.GetEnumName());

                    // Intermediate states are only logged. The reload runs on a worker task rather
                    // than inside the event callback.
                    if (e.State == PackageEventState.Completed)
                    {
                        FSParallelThread.Task(new WorkerTask(
                            (Object o) => {
                                FSLogger.InfoC("%s1 installed", e.PackageId);
                                //Wait for til all resources are ready.
                                using (var chkPkgInfo = ApplicationManager.GetInstalledApplication(e.PackageId))
                                {
                                    // Looks up an application using the package ID as its
                                    // application ID. If the lookup returns null, the work ends.
                                    if(chkPkgInfo == null)
                                    {
                                        FSLogger.ErrorC("appInfo is null pkgID: [%s1]", 
                                                        e.PackageId);
                                        return null;
                                    }

                                    // Applications whose executable path starts with "/usr/apps"
                                    // are not reloaded.
                                    if (chkPkgInfo.ExecutablePath.StartsWith("/usr/apps"))
                                    {
                                        FSLogger.DebugC("Invalid install path : [%s1]", chkPkgInfo.ExecutablePath);
                                            return null;
                                    }

                                    // val starts as "", so a missing Metadata or a missing key
                                    // makes the comparison fail. The match ignores case, so "TRUE"
                                    // is accepted.
                                    string val = "";
                                    chkPkgInfo.Metadata?.TryGetValue(EXTENSION_METADATA_KEY, out val);
                                    //if external complicate plugin info
                                    if (val?.ToLowerInvariant() == "true")
                                    {
                                        FSLogger.InfoC("A New External Component has been installed : %s1", e.PackageId);
                                        LoadExtViewPluginDlls(e.PackageId);
                                        FSLogger.DebugC("ViewPlugin Cache set");
                                        // Writes the cache straight from vvm, with no CheckVersion
                                        // comparison.
                                        vpCache.Set(vvm);
                                    }
                                }
                            return null;
                        }), null, false, 5000);
                    }
                }
            }
            catch (Exception err)
            {
                FSLogger.Error(err);
            }
        }

    }
}
