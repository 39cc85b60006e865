/*
 * Maps web app store ids to package names and other app ids, and tracks a lock flag, a USB flag
 * and weakly held change listeners for each store id. Every public WebAppCommon method forwards to
 * one WebAppCommonST instance, held in a static field that a reference count creates and clears.
 * Lookups first check in-memory dictionaries under autolock. On a miss they fall back to the
 * platform package and application managers or to AppDB, then store the answer through
 * UpdateCache, which queues one rewrite of a versioned text cache file. Config changes for USB app
 * status and locked state re-query FSWebApp and notify listeners after the shared state has been
 * copied, so the callbacks run outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.DownloadableApplications;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Threading;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// 웹앱 기본 서비스 구현체
    /// </summary>
    public sealed class WebAppCommon : Singleton<WebAppCommon>
    {
        //
        // WebAppCommon 인터페이스 구현
        //

        public void RegisterListenerByStoreId(string storedId, IChangedWebAppListener _listener)
        {
            // Listeners are keyed by store id and held through weak references, so the caller must
            // keep its own strong reference for callbacks to keep arriving.
            singleton.RegisterListener(storedId, _listener);
        }

        public void UnregisterListenerByStoreId(string storedId, IChangedWebAppListener _listener)
        {
            // Removes every registration of this listener under the store id, including
            // duplicates, and also drops entries whose targets have been collected.
            singleton.UnregisterListener(storedId, _listener);
        }

        public bool GetStoredId(string packageName, ref string storedId)
        {
            // On true, storedId is set from the cache or the app database. On false, the database
            // path may already have overwritten storedId with null.
            return singleton.GetStoredId(packageName, ref storedId);
        }

        public bool GetPackageName2(string storeId, ref string packageName)
        {
            // Resolves through GetPackageName, which checks the cached store-to-package map before
            // asking the app database.
            return singleton.GetPackageName(storeId, ref packageName);
        }

        public ApplicationInfo GetInstalledApplicationByStoreId(string storeId)
        {
            // Resolves the store id to a package name, then to ApplicationInfo. Returns null when
            // either step fails.
            return singleton.GetInstalledApplicationByStoreId(storeId);
        }

        public void OnWASIconUpdated()
        {
            // Calls OnWASIconUpdated on every live listener of every registered store id.
            singleton.OnWASIconUpdated();
        }
        
        public bool LockStatus(string storedId)
        {
            // Returns the cached lock flag, or queries it once and caches it. A null or empty id
            // gives false.
            return singleton.LockStatus(storedId);
        }
        
        /// <summary>
        /// Returns false when the component is already on the app list or when any step throws.
        /// </summary>
        public bool AddToHomeByStoreId(string storeId)
        {
            return singleton.AddToHomeByStoreId(storeId);
        }

        public bool GetNativeId(string storeId, ref string nativeId)
        {
            // A cache hit returns true even when the cached nativeId is empty. A miss reads the
            // value from the installed application's metadata.
            return singleton.GetNativeId(storeId, ref nativeId);
        }

        public bool GetApplicationId(string storeId, ref string applicationId)
        {
            // applicationId is the platform ApplicationId of the installed app, unlike GetAppId,
            // which reads the app database.
            return singleton.GetApplicationId(storeId, ref applicationId);
        }

        public bool GetAppId(string storeId, ref string applicationId)
        {
            // Fills appId from the cache or from the app database record for the store id.
            // Database exceptions are not caught on that path.
            return singleton.GetAppId(storeId, ref applicationId);
        }

        public bool IsHbbTV(string appId)
        {
            // The nested implementation treats this argument as a store id and caches the answer
            // as "T" or "F".
            return singleton.IsHbbTV(appId);
        }

        public bool IsRevoked(string storeId)
        {
            // The revocation list is read from config on first use and then kept in memory.
            return singleton.IsRevoked(storeId);
        }

        //
        // Interface
        //

        internal bool Check(string id, ref string packageName, ref string storedId)
        {
            // Numeric ids are handled as store ids and anything else as package names; the other
            // id is filled in on success.
            return singleton.Check(id, ref packageName, ref storedId);
        }

        internal ApplicationInfo GetInstalledApplication(string appId)
        {
            // Results are cached in dicAppInfo under whatever key is passed, so later calls with
            // the same key skip the platform call.
            return singleton.GetInstalledApp(appId);
        }

        internal void OnChangedSetupPreivew(string storedId)
        {
            // Only listeners registered under that store id receive OnChangedSetupPreview.
            singleton.OnChangedSetupPreivew(storedId);
        }
        
        internal string ReconstructExtraData(string data, Component comp)
        {
            // Stateless JSON rewrite that does not touch the shared caches.
            return WebAppCommonST.ReconstructExtraData(data, comp);
        }
        
        internal List<DownloadableApp> InstalledAppList()
        {
            // Each call builds a new AppDB. Returns null on failure.
            return WebAppCommonST.InstalledAppList();
        }
        //
        // Module implementation
        //

        /// <summary>
        /// Singleton implementation
        /// </summary>
        private WebAppCommon()
        {
            FSLogger.DebugC(".");

            // The same lock guards the count and the finalizer's decrement, because finalizers run
            // on a different thread. The first live instance creates the shared implementation,
            // and later instances reuse it.
            lock (autolock)
            {
                if (refcnt == 0)
                {
                    singleton = new WebAppCommonST();
                }
                refcnt++;
            }

            FSLogger.DebugC(".");
        }

        /// <summary>
        /// Deleter
        /// </summary>
        ~WebAppCommon()
        {
            // When the last instance is finalized the shared implementation is dropped. The next
            // instance then builds a new one, which reloads the file cache and registers config
            // listeners again.
            lock (autolock)
            {
                refcnt--;
                if (refcnt == 0)
                {
                    singleton = null;
                }
            }
        }



        /// <summary>
        /// Singleton class instance
        /// </summary>
        private static WebAppCommonST singleton = null;

        /// <summary>
        /// Reference count
        /// </summary>
        private static int refcnt = 0;

        /// <summary>
        /// One static lock guards the reference count, every dictionary of WebAppCommonST and
        /// revocationList.
        /// </summary>
        private static object autolock = new object();

        /// <summary>
        /// Nested Singleton
        /// </summary>
        private class WebAppCommonST : IConfigIntListener, IConfigBoolListener
        {
            /// <summary>
            /// Appended to DB.PATH_DATA. The file holds VERSION on the first line, followed by six
            /// lines per entry.
            /// </summary>
            private static readonly string FILE_CACHE = "/webapps.txt";

            /// <summary>
            /// Null means the list has not been read yet or the last parse found no list, which
            /// makes IsRevoked read the config again.
            /// </summary>
            private List<string> revocationList = null;
            /// <summary>
            /// Config key whose JSON value IsRevoked parses for revoked ids.
            /// </summary>
            private static string revocationVconf = "db/app_revocation/info";

            /// <summary>
            /// storeId 기준 잠금/USB 상태와 리스너 정보
            /// </summary>
            private Dictionary<String, WebAppInfo> infoStore = new Dictionary<String, WebAppInfo>();

            /// <summary>
            /// storedId 기준 App 정보
            /// </summary>
            private Dictionary<string, OtherIds> fromStoreToOthers = new Dictionary<string, OtherIds>();

            /// <summary>
            /// 패키지로 storedId를 뽑아내기 위한 캐시
            /// </summary>
            private Dictionary<string, string> fromPackageToStore = new Dictionary<string, string>();

            /// <summary>
            /// storedId으로 패키지를 뽑아내기 위한 캐시
            /// </summary>
            private Dictionary<string, string> fromStoreToPackage = new Dictionary<string, string>();


            /// <summary>
            /// Load compares the file's first line with this value and ignores the rest on a
            /// mismatch, so changing it empties the cache on the next start.
            /// </summary>
            private static readonly string VERSION = "3";

            /// <summary>
            /// dirty flags
            /// </summary>
            private bool dirty = false;

            /// <summary>
            /// App 정보 캐시
            /// </summary>
            private Dictionary<string, ApplicationInfo> dicAppInfo = new Dictionary<string, ApplicationInfo>();

            /// <summary>
            /// Static AppDB shared by all store-id lookups. InstalledAppList creates its own
            /// instead.
            /// </summary>
            private static AppDB appDB = new AppDB();

            /// <summary>
            /// Load runs synchronously first so that fromPackageToStore is filled before the
            /// warm-up thread snapshots its keys.
            /// </summary>
            public WebAppCommonST()
            {
                Load();

                // Warms dicAppInfo in the background. Foreground GetInstalledApp calls may race
                // with it, but both sides write dicAppInfo under autolock.
                Thread threadLoadInstalledApp = new Thread(delegate (object unused) { LoadInstalledAppAsync(); });
                threadLoadInstalledApp.Start();

                // Only these two keys are registered, and they are the only cases the two OnChange
                // overloads accept without throwing.
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.USBAppListStatus, this);
                FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.IsLockedWasApp, this);
            }

            ~WebAppCommonST()
            {
            }

            #region Fields and properties implement
            #endregion Fields and properties implement

            #region Method implement
            /// <summary>
            /// 캐시 정보 읽기
            /// </summary>
            protected void Load()
            {
                // The using block only times the load. Reading and parsing happen inside the try
                // so that a corrupt file can be discarded.
                using (new CheckTime("WebAppCommon:Load", "Load"))
                {
                    try
                    {
                        // Entries are built into a separate map and swapped in only after the
                        // whole file has been read, so a half-parsed file never becomes visible.
                        Dictionary<string, OtherIds> tmp = new Dictionary<string, OtherIds>();
                        using (FSStreamReader r = new FSStreamReader(DB.PATH_DATA + FILE_CACHE))
                        {
                            string version = r.ReadLine();
                            // On a version mismatch tmp stays empty and still replaces
                            // fromStoreToOthers, so the cache starts empty.
                            if (version == VERSION)
                            {
                                while (!r.EndOfStream())
                                {
                                    string storedId = r.ReadLine();
                                    string packageName = r.ReadLine();
                                    string nativeId = r.ReadLine();
                                    string applicationId = r.ReadLine();
                                    string appId = r.ReadLine();
                                    string isHbbTV = r.ReadLine();

                                    OtherIds otherIds = new OtherIds(
                                        packageName, nativeId, applicationId, appId, isHbbTV
                                    );

                                    // Dictionary.Add throws on a repeated store id, which sends
                                    // the load to the catch block and deletes the file.
                                    tmp.Add(storedId, otherIds);
                                }
                            }
                        }

                        if (tmp != null)
                        {
                            lock (autolock)
                            {
                                fromStoreToOthers = tmp;
                            }
                        }
                        else
                        {
                            FSLogger.ErrorC("webAppInfos is null");
                        }


                        lock (autolock)
                        {
                            // Rebuilds both direction maps from the loaded entries. If two store
                            // ids share a package name, the first one enumerated wins in
                            // fromPackageToStore.
                            foreach (KeyValuePair<string, OtherIds> item in fromStoreToOthers)
                            {
                                string storedId = item.Key;
                                string packageName = item.Value.packageName;
                                if (!fromPackageToStore.ContainsKey(packageName))
                                {
                                    fromPackageToStore.Add(packageName, storedId);
                                }
                                if (!fromStoreToPackage.ContainsKey(storedId))
                                {
                                    fromStoreToPackage.Add(storedId, packageName);
                                }
                                FSLogger.DebugC("  PackageName:%s1, StoredId:%s2, nativeId:%s3", packageName, storedId, item.Value.nativeId);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The unreadable cache file is deleted so that the next save writes a
                        // fresh file.
                        FSFile.Remove(DB.PATH_DATA + FILE_CACHE);
                        FSLogger.ErrorC("MESSAGE : %s1", e.Message);

                        lock (autolock)
                        {
                            // Only the store-keyed map is reset here. Entries already added to the
                            // two direction maps stay.
                            fromStoreToOthers = new Dictionary<string, OtherIds>();
                        }
                    }
                }
            }

            /// <summary>
            /// 캐시 정보 저장
            /// </summary>
            protected void Save()
            {
                // While dirty is set, one save is already queued, and further calls return at
                // once. For example, three UpdateCache calls before the event runs produce one
                // file write.
                FSLogger.DebugC("dirty:%s1", dirty ? "T" : "F");

                if(dirty)
                {
                    return;
                }

                dirty = true;
                // The write itself runs later, inside the FSEventManager callback, and it writes
                // the map as it stands at that moment.
                FSEventManager.Send(
                    OnSaveOnMainThread,
                    new FSEventManager.Object(this),
                    FSEventManager.Priority.High
                );
            }

            protected void OnSaveOnMainThread(FSEventManager.Object obj)
            {
                using (new CheckTime("OnSaveOnMainThread", "OnSaveOnMainThread"))
                {
                    try
                    {
                        // Clearing dirty before throwing lets a later Save queue a new attempt.
                        lock (autolock)
                        {
                            if (fromStoreToOthers == null)
                            {
                                dirty = false;
                                throw new Exception("fromStoreToOthers should not be null.");
                            }
                        }

                        // The file is rewritten in full on every save, version line first.
                        using (FSStreamWriter w = new FSStreamWriter(DB.PATH_DATA + FILE_CACHE))
                        {
                            w.WriteLine(VERSION);
                            // The lock is held while entries are written, so no lookup can change
                            // the map partway through the write.
                            lock (autolock)
                            {
                                foreach (KeyValuePair<string, OtherIds> item in fromStoreToOthers)
                                {
                                    w.WriteLine(item.Key);
                                    w.WriteLine(item.Value.packageName);
                                    w.WriteLine(item.Value.nativeId);
                                    w.WriteLine(item.Value.applicationId);
                                    w.WriteLine(item.Value.appId);
                                    w.WriteLine(item.Value.isHbbTV);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("MESSAGE : %s1", e.Message);
                    }
                }

                // Cleared after both success and failure, so the next Save queues a new write.
                dirty = false;
            }

            /// <summary>
            /// Fetches ApplicationInfo for every cached package name, so the first GetInstalledApp
            /// for those packages hits the cache.
            /// </summary>
            private void LoadInstalledAppAsync()
            {
                FSThread.SetName("LoadInstallApp");

                List<string> keys = new List<string>();
                // Keys are copied under the lock so that the slow platform calls below run without
                // holding autolock.
                lock (autolock)
                {
                    foreach (KeyValuePair<string, string> item in fromPackageToStore)
                    {
                        keys.Add(item.Key);
                    }
                }

                foreach (string k in keys)
                {
                    bool fetch = false;
                    lock (autolock)
                    {
                        // Skips keys that a foreground GetInstalledApp call has already filled
                        // since the snapshot.
                        if(!dicAppInfo.ContainsKey(k))
                        {
                            fetch = true;
                        }
                    }

                    ApplicationInfo app = null;
                    if (fetch)
                    {
                        try
                        {
                            // A failed fetch leaves the key absent, so GetInstalledApp tries the
                            // platform again on demand.
                            app = ApplicationManager.GetInstalledApplication(k);
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error(e);
                        }

                        if (app != null)
                        {
                            lock (autolock)
                            {
                                // Indexer assignment overwrites any value stored between the check
                                // and the fetch.
                                dicAppInfo[k] = app;
                            }
                        }
                    }
                    
                }
            }


            /// <summary>
            /// storeId별 잠금, USB 앱 여부와 리스너 목록
            /// </summary>
            private class WebAppInfo
            {
                /// <summary>
                /// Last known values. They are compared with fresh FSWebApp queries to decide
                /// whether listeners need a notification.
                /// </summary>
                public bool isUSBApp = false;
                public bool islocked = false;

                /// <summary>
                /// Entries are pruned only in UnregisterListener. Collected targets are skipped by
                /// every dispatch loop.
                /// </summary>
                public List<WeakReference<IChangedWebAppListener>> listHandler = new List<WeakReference<IChangedWebAppListener>>();
            }

            /// <summary>
            /// storedId 기준 App 정보 
            /// </summary>
            private class OtherIds
            {
                /// <summary>
                /// isHbbTV holds "T" or "F" once computed; a null or empty value means it is not
                /// known yet. The other ids stay empty until some lookup supplies them.
                /// </summary>
                public string packageName;
                public string nativeId;
                public string applicationId;
                public string appId;
                public string isHbbTV;

                /// <summary>
                /// Used by UpdateCache when a store id has no entry yet. The fields are filled
                /// afterwards.
                /// </summary>
                public OtherIds()
                {
                }

                public OtherIds(string packageName, string nativeId, string applicationId, string appId, string isHbbTV)
                {
                    this.packageName = packageName;
                    this.nativeId = nativeId;
                    this.applicationId = applicationId;
                    this.appId = appId;
                    this.isHbbTV = isHbbTV;
                }
            }

            /// <summary>
            /// 리스트를 돌리면서 Dispatch할 때 쓰는 작은 클래스 
            /// </summary>
            private class AppObj
            {
                /// <summary>
                /// Pairs each live listener with its store id so that callbacks can be made after
                /// the shared dictionaries are no longer being read.
                /// </summary>
                public IChangedWebAppListener listener;
                public string storeId;
                public bool isExist;

                public AppObj(IChangedWebAppListener listener, string storeId, bool isExist)
                {
                    this.listener = listener;
                    this.storeId = storeId;
                    this.isExist = isExist;
                }
            }
            #endregion Method implement



            #region IConfigIntListener
            /// <summary>
            /// Config callback for integer keys. Only the USB app list status key is expected.
            /// </summary>
            public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
            {
                switch (key)
                {
                    case FSConfigAdapter.IntKey.USBAppListStatus:
                        // A USB list change also re-checks lock state, because apps may have
                        // appeared or disappeared.
                        OnChangedUSBApp(key, changedValue);
                        OnChangedLockApp();
                        break;
                    default:
                        // Any other key throws back into the config adapter.
                        throw new Exception(string.Format("Unknown key:{0}", key));
                }
            }
            #endregion IConfigIntListener

            #region IConfigBoolListener
            /// <summary>
            /// Config callback for boolean keys. Only the locked web app key is expected.
            /// </summary>
            public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
            {
                switch (key)
                {
                    case FSConfigAdapter.BoolKey.IsLockedWasApp:
                        OnChangedLockApp();
                        break;
                    default:
                        throw new Exception(string.Format("Unknown key:{0}", key));
                }
            }
            #endregion IConfigBoolListener

            public void OnWASIconUpdated()
            {
                FSLogger.DebugC("");
                
                Dictionary<string, WebAppInfo> list = null;
                List<AppObj> noticeList = new List<AppObj>();

                lock (autolock)
                {
                    // The copy is shallow: the WebAppInfo objects and their listener lists are the
                    // same objects as in infoStore. Only the set of store ids is fixed for this
                    // loop.
                    list = new Dictionary<string, WebAppInfo>(infoStore);
                }

                foreach (KeyValuePair<string, WebAppInfo> item in list)
                {
                    string storeId = item.Key;
                    // Existence is checked once per store id, before any listener of that id is
                    // collected.
                    bool isExist = FSWebApp.CheckExistApp(storeId);
                    FSLogger.DebugC("============> isExist:%s1", isExist ? "T" : "F");

                    foreach (WeakReference<IChangedWebAppListener> item2 in item.Value.listHandler)
                    {
                        IChangedWebAppListener notice = null;
                        item2.TryGetTarget(out notice);
                        if (notice != null)
                        {
                            noticeList.Add(
                                new AppObj(notice, storeId, isExist)
                            );
                        }
                    }
                }

                // All callbacks run after collection and outside autolock, so listeners can
                // register or unregister from inside the callback.
                foreach (AppObj item in noticeList)
                {
                    item.listener.OnWASIconUpdated();
                }
            }

            internal bool AddToHomeByStoreId(string storeId)
            {
                try
                {
                    FSLogger.DebugC("AddToHomeByStoreId :%s1",storeId);

                    string compID = "";
                    // The browser's id is used directly as the component id. Every other store id
                    // is turned into a component id under the web app class id.
                    if(storeId == "org.tizen.browser")
                    {
                        compID = storeId;
                    }
                    else
                    {
                        compID = Component.ComponentID(CompWebApp.CLASS_ID, storeId);
                    }

                    // The list manager is queried for a duplicate before any preview data is
                    // written, so a repeated add changes nothing.
                    AppListManager listmanager = new AppListManager(null);
                    // if the comp. already on the list, it can't be added
                    if (listmanager.CheckComponent(compID))
                        return false;

                    String title, focused_icon, unfocused_icon, extra_data;

                    // Fills title, both icons and extra_data for the store id; an exception here
                    // lands in the catch and returns false.
                    FSWebApp.AddToHome(storeId, out title, out focused_icon, out unfocused_icon, out extra_data);

                    PreviewManager preview_mgr = PreviewManager.GetInstance();

                    // Every value except the final title is stored with true as the last argument.
                    preview_mgr.Set(storeId, "focused_icon", focused_icon, true);
                    preview_mgr.Set(storeId, "unfocused_icon", unfocused_icon, true);
                    preview_mgr.Set(storeId, "stored_id", storeId, true);
                    preview_mgr.Set(storeId, "type", "WebAppLauncher", true);
                    preview_mgr.Set(storeId, "default_focus", "true", true);

                    // title should be saved at last, it triggers rearrange of component jobs which could cause a race condition!!
                    preview_mgr.Set(storeId, "title", title, false);
                    // The component is added to the app list only after all of its preview values
                    // have been stored.
                    listmanager.AddComponent(compID, true);
                    return true;
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                    return false;
                }
            }

            /// <summary>
            /// Dispatches synchronously on the calling thread, after copying infoStore under the
            /// lock.
            /// </summary>
            public void OnChangedSetupPreivew(string storeId)
            {
                FSLogger.DebugC("storeId:%s1", storeId);

                Dictionary<string, WebAppInfo> list = null;
                lock (autolock)
                {
                    list = new Dictionary<string, WebAppInfo>(infoStore);
                }

                if (list.ContainsKey(storeId))
                {
                    foreach (WeakReference<IChangedWebAppListener> item2 in list[storeId].listHandler)
                    {
                        IChangedWebAppListener listener = null;
                        item2.TryGetTarget(out listener);
                        FSLogger.DebugC("change");
                        // Entries whose listener has been collected are skipped, and the loop
                        // continues with the rest.
                        if (listener == null)
                            continue;

                        listener.OnChangedSetupPreview(storeId);
                    }
                }
            }

            /// <summary>
            /// Only entries already flagged as USB apps are reported. The cached isUSBApp flag is
            /// not refreshed here.
            /// </summary>
            private void OnChangedUSBApp(FSConfigAdapter.IntKey key, int changedValue)
            {
                List<AppObj> noticeList = new List<AppObj>();

                FSLogger.DebugC("changedValue:%d1", changedValue);

                Dictionary<string, WebAppInfo> list = null;
                lock (autolock)
                {
                    list = new Dictionary<string, WebAppInfo>(infoStore);
                }

                foreach (KeyValuePair<string, WebAppInfo> item in list)
                {
                    string storeId = item.Key;
                    bool flagUSBApp = item.Value.isUSBApp;

                    FSLogger.InfoC("storeId:%s1, item.Value.isUSBApp:%s2", storeId, item.Value.isUSBApp ? "T" : "F");

                    if (!flagUSBApp)
                        continue;

                    // isExist is passed to listeners as the new state. For example, a USB app
                    // whose drive was removed would report false if CheckExistApp no longer finds
                    // it.
                    bool isExist = FSWebApp.CheckExistApp(storeId);
                    FSLogger.InfoC("%s1============> isExist:%s2", storeId, isExist ? "T" : "F");

                    foreach (WeakReference<IChangedWebAppListener> item2 in item.Value.listHandler)
                    {
                        IChangedWebAppListener notice = null;
                        item2.TryGetTarget(out notice);
                        if (notice != null)
                        {
                            noticeList.Add(
                                new AppObj(notice, storeId, isExist)
                            );
                        }
                    }
                }

                foreach (AppObj item in noticeList)
                {
                    item.listener.OnChangedUSBApp(item.storeId, item.isExist);
                }
            }

            /// <summary>
            /// Copies the store ids under the lock, then re-checks each lock state on a
            /// parallel-thread task so that the config callback returns without waiting.
            /// </summary>
            private async void OnChangedLockApp()
            {
                FSLogger.DebugC("");

                Dictionary<string, WebAppInfo> dic = null;
                lock (autolock)
                {
                    dic = new Dictionary<string, WebAppInfo>(infoStore);
                }

                FSParallelThread.Task(
                    delegate (object o)
                    {
                        try{
                            foreach (KeyValuePair<string, WebAppInfo> item in dic)
                            { 
                                string storeId = item.Key;

                                bool isLocked = false;
                                // Each store id is queried on the worker thread, one at a time.
                                isLocked = FSWebApp.IsLocked(storeId);

                                FSLogger.DebugC("storeId:%s1, flag:%s2 / item.Value.islocked:%s3",
                                    storeId,
                                    isLocked ? "T" : "F",
                                    item.Value.islocked ? "T" : "F"
                                );

                                // 상태가 바뀐 것이 없으면 그냥 무시.
                                if (item.Value.islocked == isLocked)
                                    continue;

                                // Because the copy is shallow, this updates the same WebAppInfo
                                // that infoStore holds, so later comparisons see the new value.
                                item.Value.islocked = isLocked;
                                
                                foreach (WeakReference<IChangedWebAppListener> item2 in item.Value.listHandler)
                                {
                                    IChangedWebAppListener listener = null;
                                    item2.TryGetTarget(out listener);
                                    if (listener != null)
                                    {
                                        // The callback is queued through FSEventManager. storeId
                                        // and isLocked are loop locals, so each queued callback keeps
                                        // its own values.
                                        FSEventManager.Send(delegate (FSEventManager.Object obj)
                                        {
                                            listener.OnChangedLockApp(storeId, isLocked);
                                        },
                                        null,
                                        FSEventManager.Priority.High);
                                    }
                                }
                            }
                        }catch(Exception e){
                            FSLogger.Exception(e);
                        }
                        // The task's result is not used.
                        return null;
                    },
                    null,
                    false,
                    5000
                );
            }

            /// <summary>
            /// First-time queries cache both the lock and USB flags, so later calls and change
            /// comparisons start from real values.
            /// </summary>
            public bool LockStatus(string storeId)
            {
                try{
                    FSLogger.DebugC("storeId:%s1", storeId);

                    // Empty ids are rejected before they can become dictionary keys.
                    if (string.IsNullOrEmpty(storeId))
                    {
                        FSLogger.DebugC("store id is null or empty!");
                        return false;
                    }

                    lock (autolock)
                    {
                        if (infoStore.ContainsKey(storeId))
                        {
                            // Cached value; no FSWebApp query is made for a known store id.
                            return infoStore[storeId].islocked;
                        }
                    }

                    FSLogger.DebugC("new key");
                    // Both queries run outside the lock because they can be slow.
                    bool islocked = FSWebApp.IsLocked(storeId);
                    bool isUSBApp = FSWebApp.IsUSBApp(storeId);

                    lock (autolock)
                    {
                        // Re-checked because another thread may have added the entry while the
                        // queries ran.
                        if (!infoStore.ContainsKey(storeId))
                        {
                            infoStore.Add(storeId, new WebAppInfo());
                        }

                        // The fresh query results overwrite whatever the other thread stored.
                        infoStore[storeId].islocked = islocked;
                        infoStore[storeId].isUSBApp = isUSBApp;

                        return infoStore[storeId].islocked;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    // The exception is logged and then passed on to the caller.
                    throw e;
                }
            }

            /// <summary>
            /// A first registration for a store id creates the entry with both flags false, then
            /// queries the real state off the caller's thread and reports only the flags that
            /// differ.
            /// </summary>
            public void RegisterListener(string storeId, IChangedWebAppListener listener)
            {
                if (string.IsNullOrEmpty(storeId))
                {
                    FSLogger.DebugC("packageName is null or empty");
                    return;
                }

                FSLogger.DebugC("storeId:%s1, listener:%s2", storeId, listener != null ? listener.ToString() : null);

                bool exists2 = false;
                lock (autolock)
                {
                    // Existence is read under one lock and acted on under another, so two first
                    // registrations can both take the new-entry branch.
                    exists2 = infoStore.ContainsKey(storeId);
                }

                if (exists2)
                {
                    lock (autolock)
                    {
                        FSLogger.DebugC("storeId:%s1, exist", storeId);
                        // The same listener registered twice gets two entries and is notified
                        // twice per change.
                        infoStore[storeId].listHandler.Add(new WeakReference<IChangedWebAppListener>(listener));
                    }
                }
                else
                {
                    lock (autolock)
                    {
                        FSLogger.DebugC("storeId:%s1, new register", storeId);

                        // Indexer assignment replaces any entry that another thread created after
                        // the existence check.
                        infoStore[storeId] = new WebAppInfo();
                        infoStore[storeId].islocked = false;
                        infoStore[storeId].isUSBApp = false;

                        infoStore[storeId].listHandler.Add(new WeakReference<IChangedWebAppListener>(listener));
                    }
                    // Querying lock and USB state is deferred to FSLazyThread, so RegisterListener
                    // returns without waiting for FSWebApp.
                    FSLazyThread.RegisterJob(
                        new DelegateJob(delegate (object oo)
                        {
                            using (CheckTime t = new CheckTime("Task.IsLocked" + storeId))
                            {
                                bool flagLocked = false;
                                bool flagUsbApp = false;

                                // 여기는 Delegate로 돌아간다.
                                bool locked = FSWebApp.IsLocked(storeId);
                                t.Check();
                                bool usbapp = FSWebApp.IsUSBApp(storeId);
                                t.Check();

                                // Results are applied and dispatched through FSEventManager rather
                                // than on the lazy thread.
                                FSEventManager.Send(delegate (FSEventManager.Object o)
                                {
                                    lock (autolock)
                                    {
                                        // For example, with cached defaults false/false and fresh
                                        // results locked=true and usbapp=false, only flagLocked is
                                        // set and only OnChangedLockApp(storeId, true) is sent.
                                        if (infoStore[storeId].islocked != locked)
                                        {
                                            infoStore[storeId].islocked = locked;
                                            flagLocked = true;
                                        }

                                        if (infoStore[storeId].isUSBApp != usbapp)
                                        {
                                            infoStore[storeId].isUSBApp = usbapp;
                                            flagUsbApp = true;
                                        }
                                    }

                                    if (flagLocked | flagUsbApp)
                                    {
                                        using (new CheckTime("ProcessLockEvent:" + storeId))
                                        {
                                            List<WeakReference<IChangedWebAppListener>> clone = null;
                                            lock (autolock)
                                            {
                                                if (infoStore.ContainsKey(storeId))
                                                {
                                                    // The listener list is cloned under the lock, and
                                                    // the callbacks below run from the clone without
                                                    // holding autolock.
                                                    clone = new List<WeakReference<IChangedWebAppListener>>(infoStore[storeId].listHandler);
                                                }
                                            }

                                            if (clone == null)
                                                return;

                                            foreach (WeakReference<IChangedWebAppListener> item2 in clone)
                                            {
                                                IChangedWebAppListener noti = null;
                                                item2.TryGetTarget(out noti);
                                                if (noti != null)
                                                {
                                                    FSLogger.DebugC("StoreId[%s1] = locked:%s2, usbapp:%s3", storeId, locked ? "T" : "F", usbapp ? "T" : "F");

                                                    // Each listener hears only about the flags that
                                                    // actually changed.
                                                    if (flagLocked) { noti.OnChangedLockApp(storeId, locked); }
                                                    if (flagUsbApp) { noti.OnChangedUSBApp(storeId, usbapp); }
                                                }
                                            }
                                        }
                                    }
                                },
                                null,
                                FSEventManager.Priority.High);
                            }
                        })
                        , "WebAppCommonST.RegisterListener"
                    );
                }
            }


            /// <summary>
            /// An unknown store id is ignored. The entry itself stays even when its list becomes
            /// empty.
            /// </summary>
            public void UnregisterListener(string storeId, IChangedWebAppListener listener)
            {
                FSLogger.DebugC("storeId:%s1, listener:%s2", storeId, listener?.ToString());
                lock (autolock)
                {
                    if (infoStore.ContainsKey(storeId))
                    {
                        // Both passes use Get() on the weak reference: the first removes this
                        // listener, and the second prunes references whose target is gone.
                        infoStore[storeId].listHandler.RemoveAll(item => (item.Get() == listener));
                        infoStore[storeId].listHandler.RemoveAll(item => item.Get() == null);
                    }
                }
            }

            /// <summary>
            /// Optional ids default to empty, which means "leave the cached value alone". Callers
            /// pass only the field they have just learned.
            /// </summary>
            private void UpdateCache(string packageName, string storedId, string nativeId = "", string applicationId = "", string appId = "", string isHbbTV = "")
            {
                FSLogger.DebugC("UpdateCache: packageName:%s1, storedId:%s2, nativeId:%s3, applicationId:%s4, isHbbTV: %s5", packageName, storedId, nativeId, applicationId, isHbbTV);

                try
                {
                    // Both keys are required, because they index the two direction maps.
                    if (string.IsNullOrEmpty(storedId) || string.IsNullOrEmpty(packageName))
                    {
                        FSLogger.ErrorC("storedId or packageName should not be null");
                        return;
                    }

                    // SIT_178 [HA][Application] Back is blinked when check the Web Application information
                    if (packageName == storedId)
                    {
                        // When the ids are equal nothing is cached, so later lookups for this id
                        // repeat the slow path.
                        FSLogger.DebugC("packageName:%s1 / storedId:%s2 <- same!! return", packageName, storedId);
                        return;
                    }

                    lock (autolock)
                    {
                        // Remove-then-Add replaces the mapping. For example, a package moving from
                        // store id A to B now maps to B, while the reverse entry for A is not
                        // removed here.
                        if (fromPackageToStore.ContainsKey(packageName))
                        {
                            fromPackageToStore.Remove(packageName);
                        }
                        fromPackageToStore.Add(packageName, storedId);

                        if (fromStoreToPackage.ContainsKey(storedId))
                        {
                            fromStoreToPackage.Remove(storedId);
                        }
                        fromStoreToPackage.Add(storedId, packageName);

                        // A store id seen for the first time gets an empty OtherIds record that
                        // the lines below fill in.
                        if (!fromStoreToOthers.ContainsKey(storedId))
                        {
                            FSLogger.DebugC("Add new cache %s1", storedId);
                            OtherIds tmp = new OtherIds();
                            fromStoreToOthers.Add(storedId, tmp);
                        }

                        fromStoreToOthers[storedId].packageName = packageName;

                        // Only non-empty arguments overwrite. A nativeId cached earlier therefore
                        // survives a later call that passes only appId.
                        if (!string.IsNullOrEmpty(nativeId))
                        {
                            fromStoreToOthers[storedId].nativeId = nativeId;
                        }
                        if (!string.IsNullOrEmpty(applicationId))
                        {
                            fromStoreToOthers[storedId].applicationId = applicationId;
                        }
                        if (!string.IsNullOrEmpty(appId))
                        {
                            fromStoreToOthers[storedId].appId = appId;
                        }

                        if (!string.IsNullOrEmpty(isHbbTV))
                        {
                            fromStoreToOthers[storedId].isHbbTV = isHbbTV;
                        }
                    }

                    // 이벤트가 정지되면 이게 돌 수 없음.
                    Save();
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }

            /// <summary>
            /// PackageName으로 StoreId 가져오기
            /// </summary>
            /// <param name="packageName"></param>
            /// <param name="storedId"></param>
            public bool GetStoredId(string packageName, ref string storedId)
            {
                // The cache is consulted first, and a hit returns without any platform or database
                // call.
                using (new CheckTime("GetStoredId", "GetStoredId"))
                {
                    lock (autolock)
                    {
                        // The cache is keyed by package name.
                        if (fromPackageToStore.ContainsKey(packageName))
                        {
                            storedId = fromPackageToStore[packageName];

                            FSLogger.DebugC("packageId:%s1->storeId:%s2", packageName, storedId);
                            return true;
                        }
                    }

                    try
                    {
                        // A miss resolves the package to its first UI application, then asks the
                        // app database for that application's store id.
                        Package pkg = PackageManager.GetPackage(packageName);
                        ApplicationInfo info = pkg?.GetApplications(ApplicationType.Ui).FirstOrDefault();

                        using (new CheckDeadlock("GetDownloadableApp: " + info?.ApplicationId))
                        {
                            try
                            {
                                // A null info makes the lookup run with a null application id. A
                                // null result leaves storedId null, which the check below turns
                                // into false.
                                DownloadableApp downloadableApp = appDB.GetDownloadableApp(info?.ApplicationId);
                                storedId = downloadableApp?.StoreId;
                            }
                            catch (DownLoadableAppException)
                            {
                                // The database raises this exception type when it cannot provide
                                // the app, and it is reported as a plain false.
                                FSLogger.ErrorC("DownLoadableAppException: %s1", pkg?.ToString());
                                return false;
                            }
                        }
                        FSLogger.DebugC("ApplicationId: %s1 /storedId: %s2", info?.ApplicationId, storedId);
                        FSLogger.DebugC("PackageName:%s1", info?.PackageId);

                        // A null or empty storedId means no store id was found.
                        if (string.IsNullOrEmpty(storedId))
                        {
                            // Nothing is cached for a package that has no store id, so the next
                            // call repeats the lookup.
                            return false;
                        }
                        // Only the package and store id pair is cached. The other ids are filled
                        // later by their own lookups.
                        UpdateCache(packageName, storedId);
                    }
                    catch (Exception)
                    {
                        // Any other failure, including from PackageManager, is reported as false.
                        FSLogger.ErrorC("Fail to get storeId : %s1", packageName);
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Get PackageName from stored id
            /// 
            /// <remarks>storedId is not a primary key to find package</remarks>
            /// </summary>
            public bool GetPackageName(string storedId, ref string packageName)
            {
                // The cache is checked first. An empty cached package name is logged and then
                // treated as a miss.
                lock (autolock)
                {
                    if (fromStoreToPackage.ContainsKey(storedId))
                    {
                        packageName = fromStoreToPackage[storedId];
                        FSLogger.DebugC("storeId:%s1->packageName:%s2", storedId, packageName);

                        // In that case the code falls through to the database lookup below instead
                        // of returning.
                        if(string.IsNullOrEmpty(packageName)){
                            FSLogger.Exception(new Exception("packageName should not be null"));
                        }else{
                            return true;
                        }
                    }
                }

                try
                {

                    FSLogger.DebugC("stored id [%s1]", storedId);
                    // Two database steps are needed: the store id gives an app id, and the app id
                    // gives the DownloadableApp that holds the package name.
                    string appId = appDB.GetAppId(storedId);
                    FSLogger.DebugC("AppId:%s1", appId);
                    DownloadableApp app = appDB.GetDownloadableApp(appId);
                    packageName = app.PackageName;
                    FSLogger.DebugC("PackageName: %s1", packageName);

                    if (string.IsNullOrEmpty(packageName))
                    {
                        FSLogger.Exception(new Exception("packageName should not be null"));
                        return false;
                    }

                    // The appId found on the way is cached as well, so a later GetAppId can hit
                    // the cache.
                    UpdateCache(packageName, storedId, "", "", appId);
                    FSLogger.DebugC("After UpdateCache");
                }
                catch (DownLoadableAppException e)
                {
                    // The database raises this exception when the app is not installed yet. The
                    // caller gets false.
                    FSLogger.ErrorC("Apps is not installed yet : %s1", e.Message);
                    return false;
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("MESSAGE : %s1", e.Message);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Get AppId from stored id
            /// 
            /// </summary>
            public bool GetAppId(string storedId, ref string appId)
            {
                // A cache hit counts only when appId is non-empty. Otherwise the code falls
                // through to the database.
                lock (autolock)
                {
                    if (fromStoreToOthers.ContainsKey(storedId))
                    {
                        appId = fromStoreToOthers[storedId].appId;
                        FSLogger.DebugC("storeId:%s1->appId:%s2", storedId, appId);

                        if (!string.IsNullOrEmpty(appId))
                        {
                            return true;
                        }
                    }
                }

                // Here the database is asked with the store id directly, and this path has no try
                // block.
                DownloadableApp app = appDB.GetDownloadableApp(storedId);

                // id to packageName
                string packageName = app.PackageName;
                appId = app.AppId;
                FSLogger.DebugC("PackageName: %s1, appId: %s2", packageName, appId);

                if (string.IsNullOrEmpty(appId))
                {
                    FSLogger.Exception(new Exception("appId should not be null"));
                    return false;
                }

                // Caches the package and appId so that GetPackageName and GetAppId can hit the
                // cache next time.
                UpdateCache(packageName, storedId, "", "", appId);
                FSLogger.DebugC("After UpdateCache");

                return true;
            }

            /// <summary>
            /// hbbtv인지 아닌지 체크 (무거우니 가급적 사용하지 말것)
            /// </summary>
            /// <param name="storedId">앱별</param>
            public bool IsHbbTV(string storedId)
            {
                // The cached string is a tri-state: "T" gives true, "F" gives false, and empty
                // falls through to the slow path.
                lock (autolock)
                {
                    if (fromStoreToOthers.ContainsKey(storedId))
                    {
                        string isHbbTV = fromStoreToOthers[storedId].isHbbTV;
                        FSLogger.DebugC("storeId:%s1->isHbbTV:%s2", storedId, isHbbTV);

                        if (!string.IsNullOrEmpty(isHbbTV))
                        {
                            return (isHbbTV == "T");
                        }
                    }
                }

                try
                {

                    // The slow path resolves store id to package to ApplicationInfo, which can
                    // reach the platform on a cache miss.
                    ApplicationInfo info = GetInstalledApplicationByStoreId(storedId);

                    if (info == null || info.Metadata == null)
                    {
                        FSLogger.ErrorC("Fail to get app info storeId:%s1", storedId);
                        return false;
                    }

                    // Only the presence of the metadata key matters; its value is never read.
                    bool hbbtv = info.Metadata.ContainsKey("http://quavilor.com/tv/metadata/hbbtv.link");

                    FSLogger.DebugC("storeId:%s1->hbbtv:%s2, packageName: %s3", storedId, hbbtv ? "T" : "F", info.PackageId);

                    // The answer is cached as "T" or "F", so later calls return from the cache
                    // without any lookup.
                    UpdateCache(info.PackageId, storedId, "", "", "", hbbtv ? "T" : "F");
                    return hbbtv;
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC(e.Message);
                    return false;
                }
            }

            /// <summary>
            /// 애플리케이션 정보에서 NativeID 정보 가져오기
            /// </summary>
            /// <param name="storedId"></param>
            /// <param name="nativeId"></param>
            public bool GetNativeId(string storedId, ref string nativeId)
            {
                // Any cached entry counts as a hit, even one whose nativeId is still null or
                // empty, unlike GetApplicationId.
                lock (autolock)
                {
                    if (fromStoreToOthers.ContainsKey(storedId))
                    {
                        nativeId = fromStoreToOthers[storedId].nativeId;
                        FSLogger.DebugC("cache : storeId:%s1->nativeId:%s2", storedId, nativeId);
                        // Returns true with whatever nativeId the entry holds.
                        return true;
                    }
                }

                try
                {

                    FSLogger.DebugC("stored id [%s1]", storedId);

                    ApplicationInfo applicationInfo = GetInstalledApplicationByStoreId(storedId);

                    if (applicationInfo == null)
                    {
                        FSLogger.ErrorC("stored id %s1's GetInstalledApplicationByStoreId is null ", storedId);
                        return false;
                    }

                    // When the metadata key is absent nothing is cached, and the method still
                    // returns true with nativeId unchanged.
                    if (applicationInfo.Metadata.ContainsKey("http://quavilor.com/tv/metadata/nativeID"))
                    {
                        // 고속
                        nativeId = applicationInfo.Metadata["http://quavilor.com/tv/metadata/nativeID"];
                        FSLogger.DebugC("nativeID:%s1", nativeId);

                        FSLogger.DebugC("PackageId:%s1", applicationInfo.PackageId);
                        if(string.IsNullOrEmpty(applicationInfo.PackageId))
                        {
                            FSLogger.Exception(new Exception("applicationInfo.PackageId is null"));
                        }
                        // Caches the package and nativeId under the store id.
                        UpdateCache(applicationInfo.PackageId, storedId, nativeId);
                        FSLogger.DebugC("After UpdateCache");
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("MESSAGE : %s1", e.Message);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// 애플리케이션 정보에서 ApplicationID 정보 가져오기
            /// </summary>
            /// <param name="storedId"></param>
            /// <param name="applicationId"></param>
            /// 
            public bool GetApplicationId(string storedId, ref string applicationId)
            {
                // Only a non-empty cached applicationId counts as a hit.
                lock (autolock)
                {
                    if (fromStoreToOthers.ContainsKey(storedId))
                    {
                        if (!string.IsNullOrEmpty(fromStoreToOthers[storedId].applicationId))
                        {
                            applicationId = fromStoreToOthers[storedId].applicationId;
                            FSLogger.DebugC("cache : storeId:%s1->applicationId:%s2", storedId, applicationId);
                            return true;
                        }
                    }

                }

                try
                {
                    FSLogger.DebugC("stored id [%s1]", storedId);
                    ApplicationInfo applicationInfo = GetInstalledApplicationByStoreId(storedId);

                    if (applicationInfo != null)
                    {
                        // Taken from the installed ApplicationInfo found through the store id.
                        applicationId = applicationInfo.ApplicationId;
                        FSLogger.DebugC("applicationId:%s1", applicationId);

                        FSLogger.DebugC("PackageId:%s1", applicationInfo.PackageId);
                        if (string.IsNullOrEmpty(applicationInfo.PackageId))
                        {
                            FSLogger.Exception(new Exception("applicationInfo.PackageId is null"));
                        }
                        // Caches the package and applicationId for later hits.
                        UpdateCache(applicationInfo.PackageId, storedId, "", applicationId);
                        FSLogger.DebugC("After UpdateCache");
                    }
                    else
                    {
                        FSLogger.ErrorC("stored id %s1's GetInstalledApplicationByStoreId is null ", storedId);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("MESSAGE : %s1", e.Message);
                    return false;
                }
                return true;
            }
            #region Internal or private methods implement

            /// <summary>
            /// App에 대한 이런 저런 정보를 알아오는 놈 
            /// </summary>
            public bool Check(string id, ref string packageName, ref string storedId)
            {
                // The id is classified by whether it parses as a long. Numeric ids take the store
                // id path and all others take the package name path.
                bool needToCheckStoredId = false;

                try
                {
                    // Any successful parse leaves needToCheckStoredId false whether or not the
                    // round-trip matches. For example, "3201" goes to the store id path and
                    // "org.example.app" throws and goes to the package path.
                    if (long.Parse(id, NumberStyles.Any, CultureInfo.InvariantCulture).ToString() == id)
                    {
                        FSLogger.DebugC("AAAAA : %s1", id);
                    }
                }
                catch (Exception)
                {
                    needToCheckStoredId = true;
                }

                if (needToCheckStoredId)
                {
                    // For a package name, storedId is looked up and packageName is set to the
                    // given id.
                    if (GetStoredId(id, ref storedId))
                    {
                        packageName = id;
                    }
                    else return false;
                }
                else if (GetPackageName(id, ref packageName))
                {
                    // For a numeric id that resolves to a package, storedId is set to the given
                    // id.
                    storedId = id;
                }
                else
                {
                    // A numeric id that resolves to no package still fills an empty storedId with
                    // the id, but the method returns false.
                    if( string.IsNullOrEmpty(storedId))
                    {
                        storedId = id;
                    }

                    FSLogger.DebugC("ID:%s1 is not packageName and storedId", id);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// storeId 기준으로 App 정보 가져오기 
            /// </summary>
            public ApplicationInfo GetInstalledApplicationByStoreId(string storeId)
            {
                // Store id to package name first. GetInstalledApp then serves the ApplicationInfo
                // from dicAppInfo or the platform.
                string packageName = "";
                if (GetPackageName(storeId, ref packageName))
                {
                    return GetInstalledApp(packageName);
                }
                else return null;
            }

            /// <summary>
            /// package id를 기준으로 app 정보 가져오기
            /// </summary>
            /// <param name="appId"></param>
            public ApplicationInfo GetInstalledApp(string appId)
            {
                // The parameter name is kept as is. Through GetInstalledApplicationByStoreId and
                // the warm-up thread, the keys passed here are package names.
                ApplicationInfo applicationInfo = null;
                try
                {
                    lock (autolock)
                    {
                        // Cache hit; no platform call is made.
                        if (dicAppInfo.ContainsKey(appId))
                        {
                            FSLogger.DebugC("GetInstalledApplication  %s1 ", appId);
                            return dicAppInfo[appId];
                        }
                    }

                    // Exceptions from the platform call skip caching and return null, so the next
                    // call tries again.
                    applicationInfo = ApplicationManager.GetInstalledApplication(appId);
                    lock (autolock)
                    {
                        // Stores the result for later calls, overwriting any value the warm-up
                        // thread wrote meanwhile.
                        dicAppInfo[appId] = applicationInfo;
                    }
                    FSLogger.DebugC("GetInstalledApplication  %s1  %s2", appId, applicationInfo.PackageId);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                    return null;
                }

                return applicationInfo;
            }

            /// <summary>
            /// Takes a preview JSON object and returns a rewritten copy; when anything fails, the
            /// original text is returned unchanged.
            /// </summary>
            public static string ReconstructExtraData(string data, Component comp)
            {
                string json_data = data;
                
                try{
                    JObject top_json = JObject.Parse(data);
                    
                    // Default type. A non-empty type inside extra_data replaces it below.
                    top_json["type"] = "ImagePreview";

                    JToken t_extra_data;
                    if (top_json.TryGetValue("extra_data", out t_extra_data)
                        && !string.IsNullOrEmpty(t_extra_data?.ToString())
                    ){
                        // extra_data arrives as a JSON string and is parsed into an object,
                        // replacing the string form in the output.
                        JObject extra_data = JObject.Parse(t_extra_data.ToString());

                        top_json.Remove("extra_data");
                        top_json.Add("extra_data", extra_data);
                        
                        JToken type;
                        if (extra_data.TryGetValue("type", out type)
                            && !string.IsNullOrEmpty((type?.ToString()))
                        ){
                            // For example, extra_data "{\"type\":\"VideoPreview\"}" makes the
                            // top-level type "VideoPreview" instead of "ImagePreview".
                            top_json["type"] = extra_data["type"];
                            FSLogger.DebugC("Reconstruced Data: %s1", json_data);
                        }
                    }

                    // content_detail copies the top-level title. JObject.Add throws if the input
                    // already has content_detail or select_loading_time, which returns the
                    // original data.
                    JObject content_detail = new JObject();
                    content_detail.Add("content_title", top_json["title"]);

                    top_json.Add("content_detail", content_detail);

                    top_json.Add("select_loading_time", 20);

                    // Only reached when every step succeeded, so json_data is either the full
                    // rewrite or the untouched input.
                    json_data = top_json.ToString();
                }
                catch(Exception e){
                    FSLogger.Error(e);
                }

                return json_data;
            }


            public static List<DownloadableApp> InstalledAppList()
            {
                try
                {
                    using (new CheckTime("GetAppList"))
                    {
                        // A new AppDB per call, separate from the static appDB.
                        AppDB appDB = new AppDB();     // 항시 생성.
                        return appDB.GetAppList(APPFeature.AllFeatures, APPViewMode.INSTALLED_MODE);
                    }
                }
                catch (DownLoadableAppException e)
                {
                    FSLogger.ErrorC("Failed to GetAppList: %s1", e.Message);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                // Both failure paths end here with null rather than an empty list.
                return null;
            }


            public bool IsRevoked(string id)
            {
                // The config is read only while the list is null, including after a parse that
                // found no list.
                if(revocationList == null)
                {
                    string revocations;
                    FSConfigAdapter.GetInstance().GetConfigStr(revocationVconf, out revocations);
                    
                    ParseRevocation(revocations);
                }

                lock (autolock)
                {
                    // The == true comparison makes a null list count as not revoked.
                    if (revocationList?.Contains(id) == true)
                    {
                        FSLogger.Error(id + " is revocated");
                        return true;
                    }
                }

                return false;
            }
            
            /// <summary>
            /// Expects an object whose app_revocation_list member is a JSON array of id strings,
            /// such as {"app_revocation_list":["a","b"]}.
            /// </summary>
            private void ParseRevocation(string json)
            {
                lock (autolock)
                {
                    try
                    {
                        FSLogger.Debug("json : " + json);
                        JObject jsonData = JObject.Parse(json);
                        // A missing member resets the list to null, so the next IsRevoked reads
                        // the config again.
                        if (jsonData["app_revocation_list"] == null)
                        {
                            FSLogger.Debug("json error");
                            revocationList = null;
                            return;
                        }
                        
                        if (revocationList == null)
                        {
                            revocationList = new List<string>();
                        }
                        else
                        {
                            revocationList.Clear();
                        }

                        FSLogger.Debug("list = " + jsonData["app_revocation_list"].ToString());
                        // The deserialized list replaces the one prepared above. On a parse
                        // exception the previous list is kept.
                        revocationList = JsonConvert.DeserializeObject<List<string>>(jsonData["app_revocation_list"].ToString());
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                }
            }
            #endregion Internal or private methods implement
        }
    }
}
