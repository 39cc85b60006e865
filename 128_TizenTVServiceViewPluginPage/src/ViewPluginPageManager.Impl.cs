/*
 * Finds view plugin pages in installed packages and loads them into the shared registry vvm. Init
 * stores the block list and runs LoadViewPluginDlls, either inline or on a worker task. On its own
 * task, Init also waits for the session bus and then subscribes CbProgessChanged to package
 * install and update progress. LoadViewPluginDlls queries applications that carry the extension
 * metadata flag, moves the caller's own package to the front and passes each package to
 * LoadExtViewPluginDlls. That method rejects blocked or non-platform packages, then LoadDll
 * reflects over each ViewPluginPage*.dll in the package's shared/res folder and merges each
 * Factory's entries into vvm under lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.SysEvent;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public sealed partial class ViewPluginPageManager : Singleton<ViewPluginPageManager>
    {
        /// <summary>
        /// Holds the delegate subscribed to both package progress events, so the finalizer removes
        /// the same instance; it stays null until the session bus check succeeds.
        /// </summary>
        EventHandler<PackageManagerEventArgs> packageEventHandler = null;

        ~ViewPluginPageManager()
        {
            // Detaches the stored handler from both static PackageManager progress events before
            // clearing the field.
            PackageManager.InstallProgressChanged -= packageEventHandler;
            PackageManager.UpdateProgressChanged -= packageEventHandler;
            packageEventHandler = null;
        }

        internal void Init(string packageName, List<string> blockList, bool sync = false)
        {
            // With sync true, the block list is set and DLLs are loaded before Init returns;
            // otherwise that work runs on a thread-pool task and Init returns at once.
            if (sync)
            {
                vpBlockList = blockList;
                PrintBlockList();
                LoadViewPluginDlls(packageName);
            }
            else
            {
                Task.Run(() =>
                {
                    vpBlockList = blockList;
                    PrintBlockList();
                    LoadViewPluginDlls(packageName);
                });
            }

            // The session-bus wait always runs on its own task, so event subscription may happen
            // before or after the initial load finishes.
            Task.Run(() =>
            {
                FSLogger.InfoC("wait SESSION_BUS");
                /* Wait for the SESSION_BUS to be ready for external dlls */
                for (int retry = 0; retry < 5; retry++)
                {
                    // Each attempt waits up to 10000 ms; after five failed attempts (about 50
                    // seconds) the handler is never subscribed, and later installs are not picked
                    // up at runtime.
                    int ret = SysEvent.WaitDbusReady(SysEvent.BusType.SESSION_BUS, 10000);
                    if (ret == SysEvent.ready)
                    {
                        FSLogger.InfoC("SESSION_BUS is Ready");
                        // Subscription happens only once the bus is ready, and the return ends the
                        // retry loop.
                        packageEventHandler = CbProgessChanged;
                        PackageManager.InstallProgressChanged += packageEventHandler;
                        PackageManager.UpdateProgressChanged += packageEventHandler;
                        return;
                    }
                    FSLogger.ErrorC("SESSION_BUS isn't Ready!!!! -> retry:%d1", retry + 1);
                }
            });
        }

        private void PrintBlockList()
        {
            // The null-conditional Count makes the loop run zero times when no block list was
            // given, because comparing an int with null yields false.
            for (var i = 0; i < vpBlockList?.Count; ++i)
            {
                FSLogger.InfoC("BlockList - %d1. %s1", i, vpBlockList[i]);
            }
        }

        // Load ViewPlugin DLLs installed at /usr/apps/..../shared/res/ViewPluginPage_*.dll
        internal void LoadViewPluginDlls(string packageName)
        {
            // Locking on the singleton serialises whole load passes; LoadDll takes the same lock
            // per DLL, which works because Monitor locks are reentrant on the owning thread.
            lock (this)
            {
                try
                {
                    // A failure while reading the cache is only logged, and loading continues.
                    vpCache.Load();
                }
                catch(Exception e)
                {
                    FSLogger.Exception(e);
                }

                try
                {
                    using (new CheckTime("Loading External ViewPlugin DLLs"))
                    {
                        try
                        {
                            var filter = new ApplicationInfoMetadataFilter();
                            filter.Filter.Add(EXTENSION_METADATA_KEY, "true");
                            // The async query is started on the thread pool and blocked on through
                            // Result, so this method stays synchronous.
                            var tasks = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(filter));

                            var info = tasks.Result.ToList<ApplicationInfo>();
                            // The package named in Init is moved to index 0 so its plugins are
                            // merged into vvm first. Example: found packages [B, A, C] with
                            // packageName A load in the order A, B, C.
                            var findInfo = info?.Find(item => item.PackageId == packageName);
                            if (findInfo != null)
                            {
                                info.Remove(findInfo);
                                info.Insert(0, findInfo);
                            }

                            // Each package's failures are caught inside LoadExtViewPluginDlls, so
                            // one bad package does not stop the others.
                            foreach (var item in info)
                            {
                                FSLogger.InfoC("AppID = %s1", item.PackageId);
                                LoadExtViewPluginDlls(item.PackageId);
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error(e);
                        }
                    }

                    // An empty cache is filled from the freshly built vvm; a cache that fails
                    // CheckVersion against vvm is overwritten, and a restart is asked for in the
                    // log.
                    if (vpCache.IsEmpty())
                    {
                        vpCache.Set(vvm);
                    }
                    else if (!vpCache.CheckVersion(vvm))
                    {
                        vpCache.Set(vvm);
                        FSLogger.DebugC("Extension version mismatch !!! Please restart C#FS");
                    }
                    FSLogger.DebugC("------- END");
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        internal void LoadExtViewPluginDlls(string packageId)
        {
            using (new CheckTime("LoadExtViewPluginDlls - " + packageId))
            {
                try
                {
                    // Blocked packages are skipped with only a log line; a null packageId bypasses
                    // the block check.
                    if (packageId != null && vpBlockList?.Contains(packageId) == true)
                    {
                        FSLogger.InfoC("Block List : %s1", packageId);
                        return;
                    }

                    Package package = PackageManager.GetPackage(packageId);
                    if (package == null || package.Privileges == null)
                        throw new Exception("[" + packageId + "] package is null or package.Privileges is null!!!");

                    // DLLs load only from packages holding the platform-level internal privilege;
                    // otherwise the granted privileges are logged and the thrown exception is
                    // caught and logged below.
                    if (!package.Privileges.Contains(PLATFORM_PRIVILEGE_NAME))
                    {
                        foreach (var privilege in package.Privileges)
                        {
                            FSLogger.DebugC("  [%s1]", privilege);
                        }

                        throw new Exception("[" + packageId + "] is not signed as Platform Level!!!");
                    }

                    // DLLs are looked for only in the shared/res folder under the package root
                    // path.
                    string path = package.RootPath + "/shared/res/";
                    /* Load ExtViewPlugins */
                    LoadDll(packageId, path);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        /// <summary>
        /// Wraps a factory delegate and its version in a ViewPluginAgent and registers it with
        /// documentation text; a rejected add is only logged.
        /// </summary>
        private void AddViewPlugin(ref ViewPluginPageVersionManager vvm, string classID, string doxygen, int version, DelegateFork function)
        {
            if (!vvm.Add(classID, new ViewPluginAgent(function, version), doxygen))
            {
                FSLogger.ErrorC("Add %s1 failed", classID);
            }
        }

        internal void LoadDll(string packageId, string path)
        {
            FSLogger.DebugC("DIRECTORY:%s1", path);
            // Only top-level files matching ViewPluginPage*.dll are searched; names ending in
            // ni.dll are skipped just below.
            string[] dlls = Directory.GetFiles(@path, "ViewPluginPage*.dll");

            foreach (string dll in dlls)
            {
                if (dll.EndsWith("ni.dll"))
                    continue;

                Assembly dllAssembly = null;
                FSLogger.InfoC("--FILE:%s1", dll);

                try
                {
                    // Loading by full assembly name is tried first; if that throws, the file is
                    // loaded by path, and an exception from LoadFile leaves LoadDll for the
                    // caller's catch.
                    AssemblyName assemblyName = AssemblyName.GetAssemblyName(dll);
                    dllAssembly = Assembly.Load(assemblyName.FullName);
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Assembly.Load failed : %s1", e.Message);
                    FSLogger.DebugC("Assembly.LoadFile: %s1", dll);
                    dllAssembly = Assembly.LoadFile(dll);
                }

                if (dllAssembly == (Assembly)null)
                {
                    FSLogger.ErrorC("ERR LoadFile : %s1", dll);
                    continue;
                }

                // Each DLL must define a Factory class with exactly this full name and a
                // GetViewPlugin method taking the version manager; DLLs missing either are logged
                // and skipped.
                Type type = dllAssembly.GetType("Tizen.TV.Service.ViewPlugin.Page.Factory");
                if (type == null)
                {
                    FSLogger.ErrorC("Tizen.TV.Service.ViewPlugin.Page.Factory class does not exist");
                    continue;
                }

                object factoryObj = Activator.CreateInstance(type);
                MethodInfo GetViewPluginInfo = factoryObj.GetType().GetTypeInfo().GetMethod("GetViewPlugin");
                if (GetViewPluginInfo == (MethodInfo)null)
                {
                    FSLogger.ErrorC("GetViewPlugin method does not exist");
                    continue;
                }

                // A fresh manager per DLL lets the factory register entries away from vvm, so a
                // factory that throws contributes nothing.
                ViewPluginPageVersionManager localVvm = new ViewPluginPageVersionManager();

                try
                {
                    GetViewPluginInfo.Invoke(factoryObj, new object[] { localVvm });
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                    continue;
                }

                // The merge into the shared vvm runs under the singleton lock; each agent is
                // tagged with its source packageId and added without documentation.
                lock (this)
                {
                    FSLogger.InfoC("localVvm.hashs count : %d1", localVvm.hashs.Count);
                    //local vvm collects the data and save the infomation in vvm. (extension)
                    foreach (var vp in localVvm.hashs)
                    {
                        vp.Value.packageId = packageId;
                        vvm.Add(vp.Key, vp.Value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Only completed TPK events trigger work, and the loading is handed to FSParallelThread
        /// rather than run on the event callback's thread.
        /// </summary>
        private void CbProgessChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {
                if (e.PackageType != PackageType.Tpk)
                {
                    FSLogger.ErrorC("Non-TPK package : [%s1|%s2|%d1]", e.Progress, FSLogger.GetEnumName(e.PackageType), e.PackageId);
                    return;
                }
                FSLogger.DebugC("package : [%s1|%s2|%d1|%s3]", e.Progress, FSLogger.GetEnumName(e.PackageType), e.PackageId, FSLogger.GetEnumName(e.State));
                if (e.State == PackageEventState.Completed)
                {
                    var thDeal = FSParallelThread.Task(o =>
                    {
                        FSLogger.InfoC("%s1 installed", e.PackageId);
                        using (var appInfo = ApplicationManager.GetInstalledApplication(e.PackageId))
                        {
                            if (appInfo == null)
                            {
                                FSLogger.ErrorC("appInfo is null pkgID: [%s1]", e.PackageId);
                                return null;
                            }

                            // Applications whose executable path starts with /usr/apps are ignored
                            // by this callback.
                            if (appInfo.ExecutablePath.StartsWith("/usr/apps"))
                            {
                                FSLogger.DebugC("Invalid install path : [%s1]", appInfo.ExecutablePath);
                                return null;
                            }

                            // With null Metadata the value stays empty, and a failed TryGetValue
                            // sets it to null; neither matches, while the lowercase compare
                            // accepts True or TRUE.
                            string metadata = "";
                            appInfo.Metadata?.TryGetValue(EXTENSION_METADATA_KEY, out metadata);
                            if (metadata?.ToLowerInvariant() == "true")
                            {
                                FSLogger.InfoC("A New External Component has been installed : %s1", e.PackageId);
                                LoadExtViewPluginDlls(e.PackageId);
                                FSLogger.DebugC("ViewPlugin Cache set");
                                // After a runtime install the cache is overwritten without the
                                // version check used at startup.
                                vpCache.Set(vvm);
                            }
                        }
                        return null;
                    }, null, false, 5000);
                }
            }
            catch(Exception e1)
            {
                FSLogger.Error(e1);
            }
        }
    }
}
