/*
 * Starts the downloadable-app sync after boot, tracks sync progress per storeId for UI listeners,
 * and starts single-app installs. SyncStart posts an event that starts or restarts a timer.
 * OnTimer runs a parallel task; on its first run the task creates the AppManager, subscribes the
 * sync callbacks and registers for the SYNC_STATE_CHANGE_INT config value. If that value is 1, the
 * sync is requested once. If not, the int listener waits for the value to become 1 and calls
 * SyncStart again. Listeners are held weakly in appSyncDic entries, which the sync callbacks
 * update and the APP_INSTALL_COMPLETE_CHANGE_STRING value completes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using FSConfigAdapter = Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
using FSEventManager = Tizen.TV.Service.CoBA.Common.FSEventManager;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;
using FSParallelThread = Tizen.TV.Service.CoBA.Common.FSParallelThread;
using FSWebApp = Tizen.TV.Service.CoBA.Common.FSWebApp;
using BPIFactory = Tizen.TV.Service.CoBA.BPI.BPIFactory;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;
using CSTimer = Tizen.TV.Service.CoBA.BPI.Library.CSTimer;
using WorkerTask = Tizen.TV.Service.CoBA.Common.WorkerTask;
using IConfigIntListener = Tizen.TV.Service.CoBA.Common.IConfigIntListener;
using IConfigStrListener = Tizen.TV.Service.CoBA.Common.IConfigStrListener;
using AppManager = Tizen.TV.DownloadableApplications.AppManager;
using AppDB = Tizen.TV.DownloadableApplications.AppDB;
using InstallControl = Tizen.TV.DownloadableApplications.InstallControl;
using MgrAppInfo = Tizen.TV.DownloadableApplications.MgrAppInfo;
using WASDBSyncState = Tizen.TV.DownloadableApplications.WASDBSyncState;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// AppsSync visual class
    /// </summary>
    public sealed partial class AppSyncManager : Singleton<AppSyncManager>, IConfigStrListener, ITimer, IConfigIntListener
    {
        /// <summary>
        /// The LDB update check time, after app launch. Unit:ms
        /// </summary>
        private static readonly uint TIMER_DELAY = 5000;
        /// <summary>
        /// Prefix for the progress images. ProgressImg appends a two-digit progress, or 100, and
        /// then .png.
        /// </summary>
        private static readonly string LOADING_UI_COMMON_RES_PATH = "/usr/share/resources/image/component/c_progresscircle/circle_progress_black_s/circle_progress_blacks_";

        /// <summary>
        /// Created by the first SyncStart and reused after that.
        /// </summary>
        private CSTimer timer = null;

        /// <summary>
        /// this var is check whether appsync is requested or not
        /// </summary>
        private bool appsyncRequested = false;

        /// <summary>
        /// this var is AppSyncData object
        /// </summary>
        private Dictionary<string, AppSyncData> appSyncDic = new Dictionary<string, AppSyncData>();

        /// <summary>
        /// AppSync state
        /// </summary>
        private bool appSyncState = false;

        /// <summary>
        /// AppManager object
        /// </summary>
        private AppManager appManager = null;

        /// <summary>
        /// Initial value of WASDB:syncState should be -1.
        /// syncState == -1:Initialy, syncState == 0:Processing, syncState ==1:Success
        /// </summary>
        private int prevValue = -1;

        /// <summary>
        /// Install state per storeId. When You want post notification of intall event state.
        /// </summary>
        private Dictionary<string, AppManager.CallBackEventType> appInstallState = new Dictionary<string, AppManager.CallBackEventType>();

        /// <summary>
        /// AppDB object
        /// </summary>
        private static AppDB appDB = new AppDB();

        /// <summary>
        /// The constructor is private because the instance comes from the Singleton base. From
        /// construction on, install-complete string changes are routed to OnAppInstallChange.
        /// </summary>
        private AppSyncManager()
        {
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.APP_INSTALL_COMPLETE_CHANGE_STRING, this);
        }

        /// <summary>
        /// Removes the string-key registration when the instance is finalized.
        /// </summary>
        ~AppSyncManager()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.APP_INSTALL_COMPLETE_CHANGE_STRING, this);
        }

        /// <summary>
        /// Static and separate from the timer flow. It returns true only when AppDB reports
        /// Success; any exception from the query is logged and returns false.
        /// </summary>
        public static bool CheckAppsSyncState()
        {
            try
            {
                WASDBSyncState syncState;
                appDB.GetDBSyncStatus(out syncState);
                FSLogger.DebugC("syncState:%s1", FSLogger.GetEnumName(syncState));

                if (syncState == WASDBSyncState.Success)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                return false;
            }
        }

        internal void OnAppInstallChange(FSConfigAdapter.StrKey key, string storeId)
        {
            FSLogger.DebugC("OnAppInstallChange : %s1", storeId);

            // The config value is taken as the storeId. An id with no entry, meaning no listener
            // and no sync result yet, is ignored.
            lock (appSyncDic)
            {
                if (appSyncDic.ContainsKey(storeId))
                {
                    appSyncDic[storeId].InvokeInstallcomplete();
                }
            }
        }

        /// <summary>
        /// True only between an OK_Complete result and the next sync result or AppSyncStart.
        /// </summary>
        internal bool GetAppSyncState()
        {
            FSLogger.DebugC("appSyncState:%s1", appSyncState ? "T" : "F");
            return appSyncState;
        }

        /// <summary>
        /// This method register timer worker, because possibility of failing AppSync on boot-time
        /// </summary>
        internal void SyncStart()
        {
            // Timer creation and restart are done inside an event posted at normal priority, not
            // on the calling thread.
            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                if (null == timer)
                {
                    timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                    timer.SetHandler(this);
                }
                else
                {
                    // A repeated SyncStart stops the running timer first, so the 5000 ms delay
                    // counts from the latest call.
                    timer.Stop(true);
                }

                timer.Start();
            }, null, FSEventManager.Priority.Normal);
        }

        /// <summary>
        /// This method registers the sync listeners and starts AppSync once the sync state is ready
        /// </summary>
        /// <returns></returns>
        public bool OnTimer()
        {
            // The timer callback only schedules the work. Sync setup and the state read run in a
            // parallel task.
            FSParallelThread.Task(o =>
            {
                try
                {
                    using (new CheckTime("AppSyncManager:Start AppSync"))
                    {
                        // First run only. The int-key listener is registered before the state is
                        // read, so a change to 1 after this read still reaches
                        // IConfigIntListener.OnChange.
                        if (null == appManager)
                        {
                            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.SYNC_STATE_CHANGE_INT, this);
                            appManager = new AppManager();
                            appManager.SyncResultNotify += CbSyncResult;
                            appManager.SyncListNotify += CbSyncList;
                        }

                        int syncState;
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SYNC_STATE_CHANGE_INT, out syncState);
                        FSLogger.ErrorC("SyncState %d1", syncState);

                        // Only state 1 starts a sync. The flag stops later timer runs from
                        // requesting the sync again, for example after SyncStart is called once a
                        // sync has begun.
                        if (syncState == 1)
                        {
                            if (!appsyncRequested)
                            {
                                appsyncRequested = true;
                                AppSyncStart();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                return null;
            }, null, false, 5000);

            return false;
        }

        private void AppSyncStart()
        {
            using (new CheckTime("AppSyncManager:Start AppSync"))
            {
                try
                {
                    // Cleared before the request, so the state stays false until CbSyncResult sees
                    // OK_Complete.
                    appSyncState = false;
                    appManager.AppSync(global::System.IntPtr.Zero);
                }
                catch (Exception e)
                {
                    // Reset on failure so that a later OnTimer run with state 1 can request the
                    // sync again.
                    appsyncRequested = false;
                    FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// This method decide loading image path according to progress value
        /// If progress = 4, it will return LOADING_UI_COMMON_RES_PATH + "04.png"
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="progressImg"></param>
        internal void ProgressImg(int progress, out string progressImg)
        {
            FSLogger.DebugC("progress: %d1", progress);

            // Negative progress is only logged, and the path is still built from it.
            if (progress < 0)
            {
                FSLogger.ErrorC("Wrong progress value: %d1", progress);
            }

            progressImg = "";
            // D2 pads to two digits: 4 gives ...04.png and 57 gives ...57.png. Any value of 100 or
            // more gives ...100.png.
            if (progress < 100)
            {
                progressImg = LOADING_UI_COMMON_RES_PATH + progress.ToString("D2") +".png";
            }
            else
            {
                progressImg = LOADING_UI_COMMON_RES_PATH + "100.png";
            }

            FSLogger.DebugC("progressImg:%s1", progressImg);
        }

        /// <summary>
        /// Register listener
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="listener"></param>
        public void RegisterAppSyncListener(string storeId, IAppSync listener)
        {
            FSLogger.DebugC("");

            lock (appSyncDic)
            {
                // The first registration for a storeId creates an undimmed entry with progress 0
                // and an empty image. Later sync results update this entry in place.
                if (!appSyncDic.ContainsKey(storeId))
                {
                    FSLogger.DebugC("storeId:%s1 / listener:%s2", storeId, listener?.ToString());
                    appSyncDic.Add(storeId, new AppSyncData(false, 0, "", appSyncDic));
                }

                // The listener is held through a WeakReference, so registration does not keep it
                // alive. Registering the same listener twice adds two references.
                appSyncDic[storeId].listListener.Add(new WeakReference<IAppSync>(listener));
            }
        }

        /// <summary>
        /// UnRegister Listener
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="listener"></param>
        public void UnregisterAppSyncListener(string storeId, IAppSync listener)
        {
            FSLogger.DebugC("");

            lock (appSyncDic)
            {
                if (!appSyncDic.ContainsKey(storeId))
                {
                    return;
                }

                FSLogger.DebugC("InstanceID:%s1 / listener:%s2", storeId, listener?.ToString());

                // Removes every reference whose Get() returns this listener, then those whose
                // Get() returns null.
                appSyncDic[storeId].listListener.RemoveAll(item => item.Get() == listener);
                appSyncDic[storeId].listListener.RemoveAll(item => item.Get() == null);

                // With no listeners left, the entry is removed and its dim flag and progress are
                // lost. A later sync result recreates it.
                if (0 == appSyncDic[storeId].listListener.Count)
                {
                    appSyncDic.Remove(storeId);
                }
            }
        }

        internal void AppInstallByStoredId(string storedId)
        {
            using (new CheckTime("AppSyncManager:AppInstall"))
            {
                FSLogger.DebugC("AppInstall");

                // The check and the install run on a thread-pool task, so the caller returns
                // before Install is called.
                global::System.Threading.Tasks.Task.Run(() =>
                {
                    if (IsAvailableToInstallByStoredId(storedId))
                    {
                        // Marked InstallStart before Install is called, so another request for
                        // this id fails the availability check while the attempt runs.
                        SetAppInstallState(storedId, AppManager.CallBackEventType.InstallStart);

                        FSLogger.DebugC("AppInstall! storedId:%s1", storedId);

                        AppManager.InstallEventHandler installCallback = new AppManager.InstallEventHandler(InstallNotify);
                        InstallControl installControl = new InstallControl(storedId);
                        FSLogger.DebugC("=> installControl.Id:%s1", installControl.Id);
                        // This is a separate AppManager from the one used for sync, and its
                        // install events go to InstallNotify.
                        var appManager = new AppManager();
                        appManager.Install(installControl, installCallback);
                    }
                });
            }
        }

        /// <summary>
        /// Only the install-complete key is handled, and its value is passed on as the storeId.
        /// </summary>
        void IConfigStrListener.OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.APP_INSTALL_COMPLETE_CHANGE_STRING:
                    OnAppInstallChange(key, changedValue);
                    break;
            }
        }

        void IConfigIntListener.OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.IntKey.SYNC_STATE_CHANGE_INT:
                    // Acts only when the value becomes 1 and differs from the last seen value. The
                    // listener is then removed, and SyncStart restarts the timer so the next
                    // OnTimer run finds state 1 and requests the sync.
                    if (prevValue != changedValue && changedValue == 1)
                    {
                        prevValue = changedValue;
                        FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.SYNC_STATE_CHANGE_INT, this);
                        SyncStart();
                    }
                    break;
            }
        }
    }
}
