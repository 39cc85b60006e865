/*
 * Keeps one registry of component factories, keyed by class ID, filled first with built-in classes
 * and then with classes from DLLs inside installed packages whose metadata marks them as external
 * components. PreStart subscribes to package install, update and uninstall events and starts a
 * thread that queries the matching installed applications; Start then runs m_LoadDllComponents on
 * a fiber, which waits for that query, orders the packages by saved history and a caller-supplied
 * loading order, and loads them. Instance creates components from the registry, and while loading
 * is still running it uses cached versions to either create at once, pull the owning package to
 * the head of the queue, or give up. Module records the order in which packages are first used,
 * which SaveHistory writes to the "cobaorder" file and LoadHistory reads back on the next start.
 * Package events reload or unload a package's classes and swap live instances through
 * ReplaceComponent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Application.Fiber;
using Tizen.TV.Dotnet;
using ReflectionEliminator = Tizen.TV.Dotnet.ReflectionEliminator;
using Tizen.TV.Service.CoBA.Common;
namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Reached through GetInstance from the Singleton base; the private constructor leaves that as
    /// the only way to get an instance.
    /// </summary>
    public sealed class ComponentManager : Singleton<ComponentManager>
    {
        #region Class Variables
        private ComponentManager() { }
        /// <summary>
        /// Finalizer logs and calls Stop, detaching the three package-event handlers stored by
        /// PreStart.
        /// </summary>
        ~ComponentManager()
        {
            FSLogger.DebugC("Destructor");
            Stop();
        }

        /// <summary>
        /// Sets escape and releases semDelay, which ends m_LoadDllComponents' wait of up to 10
        /// seconds before it invokes the no_delete_on_smarthub_reset service.
        /// </summary>
        internal void Finish()
        {
            escape = true;
            semDelay.Release();
        }

        /// <summary>
        /// The handler delegates are stored in fields so Stop can remove the same instances. The
        /// installed-app query runs on its own thread so this call returns at once; that thread
        /// releases semFilter, which m_LoadDllComponents waits on. PreStart must therefore run
        /// before loading reaches that wait, or the loader blocks for good.
        /// </summary>
        internal void PreStart()
        {
            using (var cc = new CheckTime("PackageEventHandler", "PreStart"))
            {
                packageEventHandler = new EventHandler<PackageManagerEventArgs>(sm_CbProgressChanged);
                packageUninstallEventHandler = new EventHandler<PackageManagerEventArgs>(sm_CbUninstallProgressChanged);
                packageUpdateEventHandler = new EventHandler<PackageManagerEventArgs>(sm_CbUpdateProgressChanged);
                PackageManager.InstallProgressChanged += packageEventHandler;
                cc.Check();
                PackageManager.UpdateProgressChanged += packageUpdateEventHandler;
                PackageManager.UninstallProgressChanged += packageUninstallEventHandler;
            }
            (new Thread((unused) => m_GetInstalledApplication())).Start();
        }

        /// <summary>
        /// Loading runs inside a fiber because m_LoadDllComponents blocks on semaphores and sleeps
        /// until every package load has finished.
        /// </summary>
        internal void Start()
        {
            Fiber fiber = FiberFactory.Create(async f =>
            {
                using (new CheckTime("ComponentManager Start", "Start"))
                {
                    m_LoadDllComponents();
                }
            });
            fiber.Run();
        }

        /// <summary>
        /// Adds the metadata condition (key set to "true") to the shared filter and runs the
        /// installed-app query, storing the result in listApp.
        /// </summary>
        void m_GetInstalledApplication()
        {
            FSThread.SetName("GetInstallApp");
            lock (filter)
            {
                FSLogger.DebugC(".");
                filter.Filter.Add(EXTERNAL_COMPONENT_METADATA_KEY, "true");
                FSLogger.DebugC(".");
                // Blocks this thread until the asynchronous query finishes; the lock on filter
                // keeps RecheckLoadDll from querying with the same filter object at the same time.
                listApp = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;
                FSLogger.DebugC(".");
            }
            // Released after the lock ends, so the loader waiting on semFilter reads a listApp
            // that is already assigned.
            semFilter.Release();
            FSLogger.DebugC(".");
        }

        /// <summary>
        /// Stores the current registry in the cache when the cache is empty, or when CheckVersion
        /// reports that the running versions differ from the cached ones. In the second case the
        /// error log asks for a restart, because components already created may have used the older
        /// cached versions.
        /// </summary>
        private void UpdateCache()
        {
            lock (compCache)
            {
                if (compCache.IsEmpty())
                {
                    compCache.Set(cvm);
                }
                else
                {
                    if (!compCache.CheckVersion(cvm))
                    {
                        compCache.Set(cvm);
                        FSLogger.ErrorC("Component version mismatch !!! Please restart the application using CoBA");
                    }
                }
            }
        }

        /// <summary>
        /// Runs the whole startup load. The lock on this is held while built-ins are registered,
        /// the cache is loaded and every package is dispatched; the wait for the loads to finish,
        /// the cache update and the delayed service call come after the lock is released.
        /// </summary>
        void m_LoadDllComponents()
        {
            FSThread.SetName("ComponentMgr");
            FSLogger.DebugC("m_LoadDllComponents Start");
            lock (this)
            {
                m_AllocInstance();
                FSLogger.DebugC(".");
                // The cache is created before sem is released, so a caller let through by Sync
                // finds compCache assigned.
                compCache = new ComponentManagerCache();
                FSLogger.DebugC(".");
                lock (compCache)
                {
                    FSLogger.DebugC(".");
                    // Released while the compCache lock is held, so a caller let through by Sync
                    // that calls UpdateCache waits until Load below has finished.
                    sem.Release();
                    FSLogger.DebugC(".");
                    compCache.Load();
                    FSLogger.DebugC(".");
                }
                // External Component
                try
                {
                    using (var cc = new CheckTime("Loading External Components", "m_LoadDllComponents"))
                    {
                        // Waits until m_GetInstalledApplication has filled listApp.
                        semFilter.WaitOne();
                        cc.Check();
                        // load processes
                        PackageManagerAgent.GetInstance();   // build id-path table

                        // Set listPackage
                        foreach (var info in listApp)
                        {
                            if (listBlacklist != null)
                            {
                                if (listBlacklist.Contains(info.PackageId))
                                {
                                    FSLogger.DebugC("DenyList:{0}", info.PackageId);
                                    continue;   // skip if denied
                                }
                            }
                            lock (listPackage)
                            {
                                listPackage.Add(info.PackageId);
                            }
                            loadedListApp.Add(info.PackageId);
                        }

                        // arrange order
                        LoadHistory();
                        ArrangeOrder();

                        // loading
                        object compCountLock = new object();
                        lock (listPackage)
                        {
                            // The counter starts at the number of queued packages and is
                            // decremented once per finished load; Instance and the wait loop below
                            // treat a value above zero as loading still in progress.
                            compLoadingCount = listPackage.Count();
                        }
                        FSLogger.ErrorC("Loading {0} CoBA Components", compLoadingCount);
                        // The head is popped under the lock one item at a time because Instance
                        // may move a package to the front of listPackage while this loop runs.
                        while (true)
                        {
                            string pkginfo = "";
                            lock (listPackage)
                            {
                                if (listPackage.Count() == 0)
                                    break;
                                pkginfo = listPackage[0];
                                listPackage.RemoveAt(0);
                            }
                            // Processing Component
                            if (FSSystemProperty.IsTizenLite)
                            {
                                LoadExtComponent(pkginfo);
                                compLoadingCount--;
                            }
                            else
                            {
                                // pkginfo is declared inside the loop, so each task captures its
                                // own package ID.
                                Task.Run(() =>
                                {
                                    LoadExtComponent(pkginfo);
                                    lock (compCountLock)
                                    {
                                        compLoadingCount--;
                                        FSLogger.DebugC("compLoadingCount : {0}", compLoadingCount);
                                    }
                                }).ConfigureAwait(false);
                            }
                        }
                        cc.Check();
                    }
                    FSLogger.DebugC("------- END");
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
            }

            // Marks dispatch as done; Instance keeps polling while this is false or the counter is
            // above zero.
            complete = true;

            // Polls every 100 ms until every dispatched load has decremented the counter, so
            // UpdateCache below sees the complete registry.
            while (compLoadingCount > 0)
            {
                Thread.Sleep(100);
            }

            UpdateCache();

            // recheck reinstalled package (Known issue: TC# Tizen.TV.Service.CoBA.Api_Special.ComponentManager_ACLATest_002)
            FSParallelThread.Task(o =>
            {
                RecheckLoadDll();
                return null;
            }, null, false, 5000);

            // wait until ready to send registerer information (especially WebAppCommon)
            semDelay.WaitOne(10000);

            // The service is invoked only when ServiceManager reports it ready; otherwise this
            // step is skipped.
            if (ServiceManager.GetInstance().IsServiceReady("no_delete_on_smarthub_reset"))
            {
                ServiceManager.GetInstance().InvokeService("no_delete_on_smarthub_reset", new Dictionary<string, string>(){ 
                    {"0", "cobaorder.1"},
                    {"1", "cobaorder.2"}});
            }

            FSLogger.DebugC("m_LoadDllComponents Finished");
        }

        /// <summary>
        /// Reruns the filtered query and keeps only packages that are neither denied nor in
        /// loadedListApp. loadedListApp is then cleared, so this comparison works once. Each new
        /// package is loaded through FSEventManager with refresh set, so live instances of its
        /// classes are replaced, and one cache update is queued after them when anything was found.
        /// Exceptions inside the try are logged by message only.
        /// </summary>
        async void RecheckLoadDll()
        {
            IEnumerable<ApplicationInfo> newAppList = null;
            try
            {
                await Task.Run(() =>
                {
                    lock (filter)
                    {
                        newAppList = ApplicationManager.GetInstalledApplicationsAsync(filter).Result;
                    }
                });
                var newListPackage = new List<string>();
                // Set listPackage
                foreach (var info in newAppList)
                {
                    if (listBlacklist != null)
                    {
                        if (listBlacklist.Contains(info.PackageId))
                        {
                            continue;   // skip if denied
                        }
                    }
                    if (loadedListApp.Contains(info.PackageId))
                    {
                        FSLogger.DebugC("Already loaded:{0}", info.PackageId);
                    }
                    else
                    {
                        FSLogger.DebugC("load:{0}", info.PackageId);
                        newListPackage.Add(info.PackageId);
                    }
                }

                // loading
                loadedListApp.Clear();

                bool needUpdate = false;
                while (true)
                {
                    string pkginfo = "";
                    if (newListPackage.Count() == 0)
                        break;
                    needUpdate = true;
                    pkginfo = newListPackage[0];
                    newListPackage.RemoveAt(0);

                    FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(s =>
                    {
                        LoadExtComponent(pkginfo, true);
                    }));
                }
                if (needUpdate)
                {
                    FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(s =>
                    {
                        this.UpdateCache();
                    }));
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("{0}", e.Message);
            }
        }

        /// <summary>
        /// Blocks the caller until m_LoadDllComponents releases sem; each release lets one WaitOne
        /// through.
        /// </summary>
        internal void Sync()
        {
            using (new CheckTime("Sync", "Sync"))
            {
                sem.WaitOne();
            }
        }

        /// <summary>
        /// Removes the stored delegates and clears the fields; removing a null delegate is a no-op
        /// in C#, so a second call, for example from the finalizer, does nothing.
        /// </summary>
        internal void Stop()
        {
            PackageManager.InstallProgressChanged -= packageEventHandler;
            PackageManager.UpdateProgressChanged -= packageUpdateEventHandler;
            PackageManager.UninstallProgressChanged -= packageUninstallEventHandler;
            
            packageEventHandler = null;
            packageUpdateEventHandler = null;
            packageUninstallEventHandler = null;
        }

        /// <summary>
        /// Registers the built-in classes, each wrapped in a ComponentAgent around its Alloc
        /// factory; two are keyed by literal IDs instead of a CLASS_ID constant.
        /// </summary>
        bool m_AllocInstance()
        {
            using (new CheckTime("m_AllocInstance", "m_AllocInstance"))
            {
                GetInstance().cvm.Add(ComponentFirstScreen.CLASS_ID, new ComponentAgent(new DelegateFork(ComponentFirstScreen.Alloc)));
                GetInstance().cvm.Add(ComponentSystemLayerBase.CLASS_ID, new ComponentAgent(new DelegateFork(ComponentSystemLayer.Alloc)));
                GetInstance().cvm.Add(ComponentAppLayerBase.CLASS_ID, new ComponentAgent(new DelegateFork(ComponentAppLayer.Alloc)));
                GetInstance().cvm.Add(CompWebApp.CLASS_ID, new ComponentAgent(new DelegateFork(CompWebApp.Alloc)));
                GetInstance().cvm.Add(CompWebAppRow.CLASS_ID, new ComponentAgent(new DelegateFork(CompWebAppRow.Alloc)));
                GetInstance().cvm.Add(CompWebAppLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompWebAppLayer.Alloc)));
                GetInstance().cvm.Add(CompWebAppTile.CLASS_ID, new ComponentAgent(new DelegateFork(CompWebAppTile.Alloc)));
                GetInstance().cvm.Add("s/setup.layer", new ComponentAgent(new DelegateFork(CompSetupLayer.Alloc)));
                GetInstance().cvm.Add("s/setup.layer.preview", new ComponentAgent(new DelegateFork(CompSetupPreview.Alloc)));
            }
            return true;
        }
        /// <summary>
        /// Empties the whole registry under the same lock used for registration.
        /// </summary>
        void ReleaseInstance()
        {
            FSLogger.DebugC("ReleaseInstance");
            lock (this)
            {
                GetInstance().cvm.Clear();
            }
        }

        /// <summary>
        /// Gets the package's DLL list from ComponentFileManager and loads each DLL through
        /// ComponentLoader, which yields a ComponentVersionManager of the classes that DLL
        /// provides. Only the first agent of each class is stamped with packageId and path and
        /// merged into the registry; that stamp is what UnloadComponent later searches for. With
        /// refresh set, live instances of every class from the DLL are swapped for new ones.
        /// </summary>
        protected internal void LoadDllComponents(string packageId, string path, bool refresh)
        {
            using (var cc = new CheckTime("path:" + path, "LoadDllComponents"))
            {
                List<string> dllFileList = Singleton<ComponentFileManager>.GetInstance().Files(packageId, path);

                foreach (string dllPath in dllFileList)
                {
                    // A loader result of another type throws InvalidCastException here;
                    // LoadExtComponent catches it, and the package is then not marked as loaded,
                    // so a later call tries again.
                    ComponentVersionManager localCvm = (ComponentVersionManager)ReflectionEliminator.ComponentLoader.Invoke(dllPath);
                    cc.Check();
                    lock (this)
                    {
                        FSLogger.DebugC("localCvm.hashs count : {0}", localCvm.hashs.Count);
                        foreach (var kv in localCvm.hashs)
                        {
                            kv.Value[0].packageId = packageId;
                            kv.Value[0].path = path;
                            cvm.Add(kv.Key, kv.Value[0]);
                        }
                    }

                    if (refresh)
                    {
                        foreach (var kv in localCvm.hashs)
                        {
                            ReplaceComponent(kv.Key);
                        }
                    }
                }
                // In develop mode the IDs of every registered class are joined into one log line,
                // for example " - ID:a, b, ".
                if (FSSystemProperty.IsDevelopMode)
                {
                    FSLogger.DebugC("------- BEGIN : Loaded Dll Components : {0}", cvm.hashs.Count);
                    string loaded = " - ID:";
                    lock (cvm.hashs)
                    {
                        foreach (var item in cvm.hashs)
                        {
                            loaded += item.Key + ", ";
                        }
                    }
                    FSLogger.DebugC("{0}", loaded);
                }
            }
        }

        /// <summary>
        /// Loads a package's components unless loadPackageID already holds it. The directory is the
        /// package path from PackageManagerAgent plus "/shared/res/". Any exception is logged and
        /// swallowed, so a startup task still decrements the loading counter.
        /// </summary>
        protected internal void LoadExtComponent(string packageId, bool refresh = false)
        {
            // The managed thread ID in the label tells apart loads that run in parallel tasks.
            using (var cc = new CheckTime(string.Format("LoadExtComponent ({1})- {0}", packageId, global::System.Threading.Thread.CurrentThread.ManagedThreadId)))
            {
                try
                {
                    // check component that is loaded already
                    bool check = false;
                    lock (loadPackageID)
                    {
                        check = loadPackageID.Contains(packageId);
                    }

                    if (!check)
                    {
                        string path = PackageManagerAgent.GetInstance().Path(packageId);
                        path += "/shared/res/";
                        cc.Check();
                        LoadDllComponents(packageId, path, refresh);
                        lock (loadPackageID)
                        {
                            // Added only after LoadDllComponents returns without an exception.
                            loadPackageID.Add(packageId);
                        }
                    }
                    else
                    {
                        FSLogger.InfoC("{0} already loaded", packageId);
                    }
                }

                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        /// <summary>
        /// Drops the package from loadPackageID so a later install loads it again, then, for each
        /// class, finds the first agent stamped with this package and removes that class and
        /// version from the registry. ReplaceComponent then rebuilds live instances from what is
        /// left for the class, or as a CompDummy if nothing is.
        /// </summary>
        void UnloadComponent(string packageId)
        {
            FSLogger.DebugC("UnloadComponent of {0}", packageId);
            lock (loadPackageID)
            {
                if (loadPackageID.Contains(packageId))
                {
                    loadPackageID.Remove(packageId);
                }
            }

            // Class ID to version; one entry per class because the inner loop stops at the first
            // match.
            Dictionary<string, int> listID = new Dictionary<string, int>();
            lock (cvm.hashs)
            {
                foreach (var tempClassID in cvm.hashs)
                {
                    foreach (var tempAgent in tempClassID.Value)
                    {
                        if (tempAgent.packageId == packageId)
                        {
                            FSLogger.DebugC("Remove {0}, {1}", tempAgent.version, tempClassID.Key);
                            listID.Add(tempClassID.Key, tempAgent.version);
                            break;
                        }
                    }
                }
            }

            foreach (var tempClassID in listID)
            {
                FSLogger.DebugC("Remove {0} from cvm", tempClassID.Key);
                cvm.Remove(tempClassID.Key, tempClassID.Value);
                ReplaceComponent(tempClassID.Key);
            }
        }

        /// <summary>
        /// Swaps every live component with this ID for a fresh instance at the same position under
        /// the same parent. Under CoBA_1 the old child is removed with RemoveChild and the new one
        /// is run after its previous sibling. Otherwise the new one runs with 0, takes the old
        /// one's place in the list, inherits its children unless it is a dummy, takes over its
        /// items, and the old one exits before the new one reloads its children.
        /// </summary>
        void ReplaceComponent(string id)
        {
            using (new CheckTime("ReplaceComponent : " + id, "ReplaceComponent"))
            {
                List<Component> items = new List<Component>();
                AppListManager.GetInstance().GetComponents(id, ref items);
                foreach (var comp in items)
                {
                    FSLogger.DebugC("replace {0}", comp.ID);
                    Component parent = comp.Parent;
                    // Position of the old component among its siblings; the previous sibling is
                    // looked up only when that position is above 0, so the first child runs with a
                    // null predecessor.
                    int index = parent.m_control.listComponent.FindIndex(_comp => _comp.ID == comp.ID);
                    FSLogger.DebugC("replace index {0}", index);
                    Component prevComponent = null;
                    if (index > 0)
                    {
                        prevComponent = parent.m_control.listComponent[index - 1];
                        FSLogger.DebugC("previous componet : {0}", prevComponent.ID);
                    }
                    
                    // Instance waits while loading is in progress; a null result means no factory
                    // is left for the ID, and a CompDummy built from the split class and instance
                    // IDs keeps the slot filled.
                    Component newComponent = GetInstance().Instance(id, parent);
                    bool dummy = false;
                    if (newComponent == null)
                    {
                        Component.SeperateComponentID(id, out string classId, out string instanceId);
                        newComponent = new CompDummy(parent, classId, instanceId);
                        dummy = true;
                    }
                    newComponent.LoadDepth = comp.LoadDepth;
                    if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
                    {
                        FSLogger.DebugC("[YY] Remove {0} from {1}", comp.ID, parent.ID);
                        parent.RemoveChild(comp);
                        FSLogger.DebugC("[YY] Run {0}", newComponent.ID);
                        newComponent.Run(prevComponent);
                    }
                    else
                    {
                        newComponent.Run(0);
                    }

                    // change items uesd this comp
                    parent.m_control.listComponent.Insert(index, newComponent);
                    if (comp.ID == "s/terra.layer")
                    {
                        ContentListManager.GetInstance().ClearTerraLayer();
                    }
                    if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
                    {
                        // nothing to do
                    }
                    else
                    {
                        parent.m_control.listComponent.Remove(comp);
                        if (!dummy)
                        {
                            // change parent in child
                            // change control
                            if (comp.m_control != null)
                            {
                                // Children of the old component are appended to the new one's
                                // list, then every child in that list, inherited or its own, is
                                // pointed at the new parent.
                                foreach (var child in comp.m_control.listComponent)
                                {
                                    newComponent.m_control?.listComponent.Add(child);
                                }
                            }
                            if (newComponent.m_control != null)
                            {
                                foreach (var newchild in newComponent.m_control.listComponent)
                                {
                                    newchild.ChangeParent(newComponent);
                                }
                            }
                        }

                        // The old component hands its items over before OnExit runs, so they move
                        // across before it shuts down.
                        newComponent.ReplaceItem(comp);
                        comp.OnExit();
                        
                        newComponent.ReloadChild();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the agent for a class and optional instance ID and records package usage. The
        /// first time an agent with a non-empty packageId is returned for a package, it is appended
        /// to listRequest, so requests for packages B, A, B give the order [B, A]. The dirty flag
        /// lets only one SaveHistory callback be queued until SaveHistory clears it.
        /// </summary>
        internal ComponentAgent Module(string classId, string instanceId = null)
        {
            ComponentAgent ret = cvm.DataComponentAgent(classId, instanceId);
            using (new CheckTime("Module", "Module"))
            {
                // history
                if (ret != null)
                {
                    if (!string.IsNullOrEmpty(ret.packageId))
                    {
                        lock (listRequest)
                        {
                            if (!dicPackageId.ContainsKey(ret.packageId))
                            {
                                listRequest.Add(ret);
                                dicPackageId.Add(ret.packageId, ret);
                                if (!dirty)
                                {
                                    dirty = true;
                                    FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(o =>
                                    {
                                        SaveHistory();
                                    }));
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the saved order: the first line is a format version, and only "1" is understood,
        /// followed by one package ID per line. An unknown version gives an empty list; any
        /// exception, such as a missing file, also gives an empty list.
        /// </summary>
        List<string> LoadCobaOrder()
        {
            List<string> items = new List<string>();
            try
            {
                using (var strm = new FSStreamReader(DB.PATH_DATA + "cobaorder"))
                {
                    string version = strm.ReadLine();
                    switch (version)
                    {
                        case "1":
                            {
                                while (!strm.EndOfStream())
                                {
                                    string item = strm.ReadLine();
                                    FSLogger.DebugC("        ---> {0}", item);
                                    items.Add(item);
                                }
                                break;
                            }
                        default:
                            {
                                FSLogger.DebugC("Unknown version : {0}", version);
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message);
                items.Clear();
            }

            return items;
        }

        /// <summary>
        /// Reports a change when more packages are requested now than are stored, or when any
        /// requested package differs from the stored one at the same position. With stored [A, B,
        /// C], a request order of [A, B] counts as unchanged and [A, C] as changed at the second
        /// entry.
        /// </summary>
        bool CheckOrderChange()
        {
            // file
            List<string> stored = LoadCobaOrder();
            // current
            lock (listRequest)
            {
                if (listRequest.Count > stored.Count)
                {
                    FSLogger.InfoC("count changed: {0} -> {1}", stored.Count, listRequest.Count);
                    return true;
                }

                int i = 0;
                foreach (var item in listRequest)
                {
                    if (item.packageId != stored[i])
                    {
                        FSLogger.InfoC("item changed: {0}", item.packageId);
                        return true;
                    }
                    i++;
                }
            }
            FSLogger.InfoC("not changed");
            return false;
        }

        /// <summary>
        /// Clears dirty at once so later first uses can queue another save, then defers the work to
        /// FSLazyThread. The file is overwritten with version "1" and the request order only when
        /// CheckOrderChange reports a difference.
        /// </summary>
        void SaveHistory()
        {
            FSLogger.DebugC("SaveHistory");
            dirty = false;
            FSLazyThread.RegisterJob(
                new DelegateJob(o =>
                {
                    try
                    {
                        if (CheckOrderChange())
                        {
                            using (var strm = new FSStreamWriter(DB.PATH_DATA + "cobaorder"))
                            {
                                strm.WriteLine("1");
                                lock (listRequest)
                                {
                                    foreach (var item in listRequest)
                                    {
                                        strm.WriteLine(item.packageId);
                                        FSLogger.DebugC("   --> {0}", item.packageId);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                }),
                "ComponentManager.SaveHistory");
        }
        /// <summary>
        /// Appends the saved package order to listOrder using the same format as LoadCobaOrder; on
        /// an error, whatever was read before it stays in listOrder. Runs during startup loading,
        /// before ArrangeOrder.
        /// </summary>
        void LoadHistory()
        {
            FSLogger.DebugC("LoadHistory");
            try
            {
                using (var strm = new FSStreamReader(DB.PATH_DATA + "cobaorder"))
                {
                    string version = strm.ReadLine();
                    FSLogger.DebugC("Version: {0}", version);
                    switch (version)
                    {
                        case "1":
                            {
                                while (!strm.EndOfStream())
                                {
                                    string item = strm.ReadLine();
                                    FSLogger.DebugC("        ---> {0}", item);
                                    listOrder.Add(item);
                                }
                                break;
                            }
                        default:
                            {
                                FSLogger.DebugC("Unknown version : {0}", version);
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
        /// <summary>
        /// Walks each priority list from its last entry to its first and moves every entry found in
        /// the queue to the front, which leaves the found entries at the head in list order. With
        /// queue [a, b, c, d] and history [c, a], the queue becomes [c, a, b, d]; a loading order
        /// of [d] then gives [d, c, a, b]. IDs that are not queued are ignored.
        /// </summary>
        void ArrangeOrder()
        {
            using (new CheckTime("ArrangeOrder", "ArrangeOrder"))
            lock (listPackage)
            {
                if (listOrder != null)
                {
                    List<string> list = new List<string>(listOrder);
                    while (list.Count > 0)
                    {
                        int index = list.Count - 1;
                        string id = list[index];
                        // Find returns null when the ID is not queued, which the empty-string
                        // check below treats as absent.
                        string element = listPackage.Find((match) => ((match == id)));
                        if (!string.IsNullOrEmpty(element))
                        {
                            // replace
                            listPackage.Remove(element);
                            listPackage.Insert(0, element);
                        }
                        list.RemoveAt(index);
                    }
                }

                if (listLoadingOrder != null)
                {
                    List<string> list = new List<string>(listLoadingOrder);
                    while (list.Count > 0)
                    {
                        int index = list.Count - 1;
                        string id = list[index];
                        string element = listPackage.Find((match) => ((match == id)));
                        if (!string.IsNullOrEmpty(element))
                        {
                            // replace
                            listPackage.Remove(element);
                            listPackage.Insert(0, element);
                        }
                        list.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the factory for the class and instance ID, falling back to the class alone.
        /// Only the lookup runs under the registry lock; the factory is called outside it, and the
        /// observer is told about the new component. Both lookups go through Module, so creation
        /// also records package usage.
        /// </summary>
        internal Component _Instance(string classId, string instanceId, Component parent)
        {
            DelegateFork func = null;
            Component newComponent;
            lock (cvm.hashs)
            {
                func = Module(classId, instanceId)?.function;
                if (func == null)
                {
                    func = Module(classId, null)?.function;
                    if (func == null)
                    {
                        FSLogger.DebugC("Can't find the key Component class ");
                        return null;
                    }
                }
            }
            newComponent = func(parent, instanceId);

            Singleton<ComponentObserver>.GetInstance().SetNotify(CompNotifyType.Create, newComponent);
            return newComponent;
        }

        /// <summary>
        /// Splits the ID into class and instance parts and creates the component. While loading is
        /// in progress it polls every 10 ms. After loading, a class that is not registered is
        /// logged with all registered keys and gives null, as does any exception.
        /// </summary>
        internal Component Instance(string id, Component parent = null)
        {
            using (new CheckTime("Instance:" + id, "Instance"))
            {
                Component.SeperateComponentID(id, out string classId, out string instanceId);
                try
                {
                    // The cache is checked by the full ID first and then by the class ID. A
                    // registered class whose cached version equals the first registered agent's
                    // version is created at once. If the class is missing, or the versions differ,
                    // and the cache knows the owning package, that package is moved to the head of
                    // the queue so the loader takes it next. With no cache entry in that case,
                    // null is returned at once. If the class is registered but not cached, polling
                    // simply continues.
                    while (!complete || compLoadingCount > 0)
                    {
                        // check cache
                        ComponentManagerCache.Object cobaObj = compCache.Data(id);
                        var key = id;
                        if (cobaObj == null)
                        {
                            cobaObj = compCache.Data(classId);
                            key = classId;
                        }
                        // check version mismatch
                        bool createComp = false;
                        bool check = false;
                        lock (cvm.hashs)
                        {
                            if (cvm.hashs.ContainsKey(key))
                            {
                                if (cobaObj != null)
                                {
                                    if (cobaObj.version == cvm.hashs[key][0].version)
                                    {
                                        FSLogger.DebugC("Check TRUE");
                                        createComp = true;
                                    }
                                    else
                                    {
                                        FSLogger.DebugC("Version Mismatch : {0} vs. {1}", cobaObj.version, cvm.hashs[key][0].version);
                                        check = true;
                                    }
                                }
                                else
                                {
                                    FSLogger.DebugC("CoBA Object is null : {0}", id);
                                }
                            }
                            else
                            {
                                FSLogger.DebugC("CHECK");
                                check = true;
                            }
                        }

                        if (createComp)
                        {
                            return _Instance(classId, instanceId, parent);
                        }
                        if (check && cobaObj != null)
                        {
                            FSLogger.DebugC("CHECK");
                            lock (listPackage)
                            {
                                // An index of 0 means the package is already next, and -1 means
                                // the loader has already taken it, so only a later position is
                                // moved.
                                if (listPackage.FindIndex(p => p == cobaObj.packageId) > 0)
                                {
                                    FSLogger.DebugC("CHECK");
                                    listPackage.Remove(cobaObj.packageId);
                                    listPackage.Insert(0, cobaObj.packageId);
                                }
                            }
                        }
                        else if (check && cobaObj == null)
                        {
                            FSLogger.ErrorC("  {0} is not in Cache.", id);
                            return null;
                        }

                        Thread.Sleep(10);
                    }

                    lock (cvm.hashs)
                    {
                        if (!cvm.hashs.ContainsKey(classId))
                        {
                            FSLogger.ErrorC("Can't find the key Component class:{0}, CNT:{1}", id, cvm.hashs.Count);
                            foreach (var tpItem in cvm.hashs)
                            {
                                FSLogger.DebugC("     => {0}", tpItem.Key);
                            }
                            return null;
                        }
                    }
                    return _Instance(classId, instanceId, parent);
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }

                return null;
            }
        }

        /// <summary>
        /// Removes the ID from the registry with the single-argument Remove, while UnloadComponent
        /// removes one specific version.
        /// </summary>
        internal void RemoveComponent(string id)
        {
            lock (this)
            {
                cvm.Remove(id);
            }
        }
        #endregion // Class Variables

        #region PackageInfo Event
        /// <summary>
        /// Install handler, also called by the update handler. On Started, for any package type,
        /// the package's cached file list and path entry are dropped so a reload reads fresh data.
        /// Only TPK packages go further. On Completed, a package whose external-component metadata
        /// is "true", in any letter case, is loaded with refresh and the cache is updated.
        /// </summary>
        void sm_CbProgressChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {
                if (e.State == PackageEventState.Started)
                {
                    FSLogger.DebugC(e.PackageId);
                    Singleton<ComponentFileManager>.GetInstance().Delete(e.PackageId);
                    PackageManagerAgent.GetInstance().Remove(e.PackageId);
                }

                if (e.PackageType != PackageType.Tpk)
                {
                    FSLogger.DebugC("Non-TPK package : [{0}|{1}|{2}]", e.Progress,
                        FSLogger.GetEnumName(e.PackageType),
                        e.PackageId);
                    return;
                }

                if (e.State == PackageEventState.Completed)
                {
                    using (ApplicationInfo info = ApplicationManager.GetInstalledApplication(e.PackageId))
                    {
                        if (info == null)
                        {
                            FSLogger.ErrorC("appInfo is null pkgID: [{0}]", e.PackageId);
                            return;
                        }

                        string metadataValue = "";
                        // TryGetValue leaves null when the key is missing; the null-conditional
                        // call then compares null to "true", which is false.
                        info.Metadata.TryGetValue(EXTERNAL_COMPONENT_METADATA_KEY, out metadataValue);
                        if (metadataValue?.ToLowerInvariant() == "true")
                        {
                            FSLogger.DebugC("A New External Component has been installed : {0}", e.PackageId);
                            this.LoadExtComponent(e.PackageId, true);
                            this.UpdateCache();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
        }

        /// <summary>
        /// Uninstall handler, also called by the update handler. For TPK packages on Started or
        /// Completed, a package with installed app info, an executable path outside /usr/apps and
        /// external-component metadata of "true" has its components unloaded.
        /// </summary>
        void sm_CbUninstallProgressChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {
                if (e.PackageType != PackageType.Tpk)
                {
                    return;
                }

                FSLogger.DebugC("Uninstall package : [{0}|{1}|{2}|{3}]", e.Progress,
                    FSLogger.GetEnumName(e.PackageType),
                    e.PackageId, FSLogger.GetEnumName(e.State));

                if (e.State == PackageEventState.Started || e.State == PackageEventState.Completed)
                {
                    FSLogger.DebugC("{0} uninstall started", e.PackageId);
                    using (ApplicationInfo info = ApplicationManager.GetInstalledApplication(e.PackageId))
                    {
                        if (info == null)
                        {
                            FSLogger.ErrorC("appInfo is null pkgID: [{0}]", e.PackageId);
                            return;
                        }

                        if (info.ExecutablePath.StartsWith("/usr/apps"))
                        {
                            FSLogger.DebugC("Invalid install path : [{0}]", info.ExecutablePath);
                            return;
                        }

                        string metadataValue = "";
                        info.Metadata.TryGetValue(EXTERNAL_COMPONENT_METADATA_KEY, out metadataValue);
                        if (metadataValue?.ToLowerInvariant() == "true")
                        {
                            FSLogger.DebugC("External Component has been uninstalled : {0}", e.PackageId);
                            UnloadComponent(e.PackageId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
        }

        /// <summary>
        /// Update handler. A reload is needed when app info exists and the update-in-realtime
        /// metadata is not "noneed". On Started, caches are dropped, the components are unloaded
        /// and the package is remembered in unloadPackage. On Completed, a remembered package is
        /// only reloaded; a package whose Started step did no unload is unloaded and reloaded in
        /// one go.
        /// </summary>
        void sm_CbUpdateProgressChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {
                bool needUpdateApp = false;

                if (e.State == PackageEventState.Started || e.State == PackageEventState.Completed)
                {
                    FSLogger.DebugC(e.PackageId);
                    using (ApplicationInfo info = ApplicationManager.GetInstalledApplication(e.PackageId))
                    {
                        if (info != null)
                        {
                            string metadataValue = "";
                            info.Metadata.TryGetValue(UPDATE_IN_REALTIME, out metadataValue);
                            FSLogger.DebugC(" metadataValue: {0}, {1}", metadataValue, FSLogger.GetEnumName(e.State));
                            if (metadataValue?.ToLowerInvariant() == "noneed")
                            {
                                FSLogger.DebugC("No need to update in realtime : {0}", e.PackageId);
                                needUpdateApp = false;
                            }
                            else
                                needUpdateApp = true;
                        }
                    }
                }

                if (e.State == PackageEventState.Started)
                {
                    if (needUpdateApp)
                    {
                        Singleton<ComponentFileManager>.GetInstance().Delete(e.PackageId);
                        PackageManagerAgent.GetInstance().Remove(e.PackageId);
                        unloadPackage.Add(e.PackageId);
                        sm_CbUninstallProgressChanged(sender, e);
                    }
                }
                else if (e.State == PackageEventState.Completed)
                {
                    // RemoveAll drops every copy of the ID, so repeated Started events still need
                    // only one Completed event.
                    if (unloadPackage.Contains(e.PackageId))
                    {
                        unloadPackage.RemoveAll(item => item == e.PackageId);
                        sm_CbProgressChanged(sender, e);
                    }
                    else if (needUpdateApp)
                    {
                        Singleton<ComponentFileManager>.GetInstance().Delete(e.PackageId);
                        PackageManagerAgent.GetInstance().Remove(e.PackageId);
                        sm_CbUninstallProgressChanged(sender, e);
                        sm_CbProgressChanged(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
        }
        #endregion // PackageInfo Event
        #region Class Variables
        /// <summary>
        /// Kept so Stop can unsubscribe the exact delegates that PreStart added.
        /// </summary>
        EventHandler<PackageManagerEventArgs> packageEventHandler = null;
        EventHandler<PackageManagerEventArgs> packageUninstallEventHandler = null;
        EventHandler<PackageManagerEventArgs> packageUpdateEventHandler = null;
        /// <summary>
        /// Metadata key whose value "true" marks a package as carrying external components; used by
        /// the installed-app filter and by the install and uninstall handlers.
        /// </summary>
        const string EXTERNAL_COMPONENT_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-fs-external-component";
        const string PLATFORM_PRIVILEGE_NAME = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Metadata key whose value "noneed" stops the update handler from reloading the package's
        /// components.
        /// </summary>
        const string UPDATE_IN_REALTIME = "http://developer.quavilor.com/tizen/metadata/update-in-realtime";
        #endregion Class Variables

        #region Class Variables
        /// <summary>
        /// Released once per startup load after the cache is created; Sync waits on it.
        /// </summary>
        Semaphore sem = new Semaphore(0, 5);
        /// <summary>
        /// Released by the installed-app query thread once listApp is set; the loader waits on it
        /// before reading listApp.
        /// </summary>
        Semaphore semFilter = new Semaphore(0, 5);
        /// <summary>
        /// Maximum count 1; released by Finish and waited on for up to 10 seconds by the loader.
        /// </summary>
        Semaphore semDelay = new Semaphore(0, 1);

        bool escape = false;

        /// <summary>
        /// Packages whose DLLs have loaded without an exception; guarded by a lock on itself and
        /// cleared per package by UnloadComponent.
        /// </summary>
        List<string> loadPackageID = new List<string>();

        // For versioning
        ApplicationInfoMetadataFilter filter = new ApplicationInfoMetadataFilter();
        /// <summary>
        /// Result of the filtered installed-app query; read by the loader only after semFilter has
        /// been released.
        /// </summary>
        IEnumerable<ApplicationInfo> listApp = null;
        /// <summary>
        /// Packages queued at startup; RecheckLoadDll compares its new query against this and then
        /// clears it.
        /// </summary>
        List<string> loadedListApp = new List<string>();
        /// <summary>
        /// Work queue of package IDs, head first; reordered by ArrangeOrder and by Instance, and
        /// always accessed under a lock on itself.
        /// </summary>
        List<string> listPackage = new List<string>();
        /// <summary>
        /// Null means no package is denied; packages listed here are skipped at startup and by
        /// RecheckLoadDll.
        /// </summary>
        List<string> listBlacklist = null;
        /// <summary>
        /// Priority order set through SetLoadingOrder; read by ArrangeOrder during startup and
        /// placed ahead of the saved history.
        /// </summary>
        List<string> listLoadingOrder = null;
        /// <summary>
        /// Registry of class ID to agents; lookups take the first agent of a key.
        /// </summary>
        ComponentVersionManager cvm = new ComponentVersionManager();
        /// <summary>
        /// Null until m_LoadDllComponents creates and loads it.
        /// </summary>
        ComponentManagerCache compCache = null;
        bool complete = false;

        /// <summary>
        /// Number of startup package loads not yet finished.
        /// </summary>
        int compLoadingCount = 0;

        // history
        List<ComponentAgent> listRequest = new List<ComponentAgent>();
        Dictionary<string, ComponentAgent> dicPackageId = new Dictionary<string, ComponentAgent>();
        /// <summary>
        /// True while a SaveHistory callback is queued but has not yet run.
        /// </summary>
        bool dirty = false;
        #endregion Class Variables

        /// <summary>
        /// Wraps the factory and version in an agent and returns the registry's result for the add.
        /// </summary>
        public bool AddComponent(string id, DelegateFork callback, int version = 1)
        {
            lock (this)
            {
                return cvm.Add(id, new ComponentAgent(callback, version));
            }
        }
        /// <summary>
        /// Registers with the default version 1 through the overload above.
        /// </summary>
        public bool AddComponent(string id, DelegateFork callback, ComponentCategory category)
        {
            return AddComponent(id, callback);
        }
        /// <summary>
        /// True once any agent is registered for the ID; during startup loading the answer can
        /// change from one call to the next.
        /// </summary>
        public bool AvailableClassID(string id)
        {
            lock (this)
            {
                return cvm.hashs.ContainsKey(id);
            }
        }

        /// <summary>
        /// Stores the given list itself rather than a copy, so later changes to it by the caller
        /// change filtering; it affects only the startup queue and RecheckLoadDll runs that read it
        /// afterwards.
        /// </summary>
        public void SetBlackList(List<string> listPackage)
        {
            lock (this)
            {
                listBlacklist = listPackage;
            }
        }
        /// <summary>
        /// Returns a copy, so callers cannot change the stored deny list through it; null when none
        /// is set.
        /// </summary>
        internal List<string> GetBlackList()
        {
            lock (this)
            {
                if (listBlacklist == null)
                {
                    return null;
                }
                return new List<string>(listBlacklist);
            }
        }

        /// <summary>
        /// Stores the list itself; ArrangeOrder reads it during startup, so it needs to be set
        /// before loading reaches that point to change the order.
        /// </summary>
        public void SetLoadingOrder(List<string> listPackage)
        {
            FSLogger.DebugC("SetLoadingOrder :%d1",listPackage.Count);
            lock (this)
            {
                listLoadingOrder = listPackage;
            }
        }

        /// <summary>
        /// Packages unloaded at the start of an update and waiting for its Completed event to be
        /// reloaded.
        /// </summary>
        List<string> unloadPackage = new List<string>();

        /// <summary>
        /// Package order read from the "cobaorder" file by LoadHistory.
        /// </summary>
        List<string> listOrder = new List<string>();
    }
}
