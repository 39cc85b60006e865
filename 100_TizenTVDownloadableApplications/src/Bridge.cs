/*
 * Bridges native app-store service callbacks into managed events and per-request handlers. A
 * lazily created singleton builds one delegate per native callback kind in its constructor and
 * keeps each in an instance field. Those delegates forward to methods here that either translate
 * an Interop.CallBackType into a public event (sync, auto-update, launch) or look up a registered
 * handler. Per-request handlers go through a shared static dictionary: a Store method wraps a
 * handler and the caller's pointer in a StorCallBackInfo, files it under a rolling uint index and
 * returns that index. The matching notify method later recovers the index from its userData
 * argument, calls the handler and, for one-shot kinds, drops the entry; listener entries stay
 * until the matching Remove method deletes them by handler equality.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// Only one instance is ever created, through Instance. The callback registry and its index
    /// counter are static, so every caller shares them no matter which reference to Bridge it
    /// holds.
    /// </summary>
    internal class Bridge
    {
        /// <summary>
        /// Guards only the creation of the singleton in Instance; no other member of this class
        /// takes this lock.
        /// </summary>
        private static Object _lock = new Object();
        private static Bridge _instance = null;
        private const string Tag = "DownloadableApplications";
        /// <summary>
        /// Upper bound for registry indices, equal to Int32.MaxValue. Keeping every index at or
        /// below it keeps the index representable as a non-negative int, which the
        /// (uint)((int)userData) conversion in the notify methods needs in order to return the same
        /// number that GetCallBackIndex handed out.
        /// </summary>
        private const uint uCallBackMaxIndex = UInt32.MaxValue >> 1; /// 2147483647
        /// <summary>
        /// Next index GetCallBackIndex will hand out. It starts at 0 and goes back to 0 right after
        /// uCallBackMaxIndex has been issued.
        /// </summary>
        private static uint uIndex = 0;
        /// <summary>
        /// Registry of pending and listening handlers keyed by index. One-shot entries are removed
        /// by their notify method after the event that ends them; listener entries are removed only
        /// by the Remove methods.
        /// </summary>
        private static Dictionary<uint, StorCallBackInfo> registerCallbacks = new Dictionary<uint, StorCallBackInfo>();

        /// <summary>
        /// One registry entry. Each Store method fills exactly one handler property plus UserData
        /// (and Einstall for installs); every other handler property stays null.
        /// </summary>
        internal class StorCallBackInfo
        {
            public AppManager.InstallEventHandler InstallHandler { get; set; }
            public AppManager.RequestStoreidHandler StoreidHandler { get; set; }
            public AppManager.BuiltinAppServiceResetHandler BuiltinResetHandler { get; set; }
            public AppManager.AppInstallStatusHandler InstallStatusHandler { get; set; }
            public AppManager.RequestRemoveAppUserDataHandler RemoveUserDataHandler { get; set; }
            /// <summary>
            /// Chooses which install events end the registration in InstallNotifyCallBack; entries
            /// of other kinds keep the default and the value is not read for them.
            /// </summary>
            public TypeInstall Einstall { get; set; }
            /// <summary>
            /// The caller's own pointer, handed back unchanged as the last argument of the handler.
            /// The notify methods read their native userData as the registry index, so the caller's
            /// pointer travels here instead.
            /// </summary>
            public IntPtr UserData { get; set; }
            public AppDB.FactoryResetTypeChangeHandler FactoryResetTypeHandler { get; set; }
            public AppDB.AppsyncStartChangeHandler AppsyncStartHandler { get; set; }
            public AppDB.SmarthubResetChangeHandler SmarthubResetHandler { get; set; }
            public AppDB.InstalledAppIdChangeHandler InstalledAppIdHandler { get; set; }
            /// <summary>
            /// These defaults make an entry look like a single install/uninstall with no caller
            /// pointer until a Store method overwrites them.
            /// </summary>
            public StorCallBackInfo()
            {
                Einstall = TypeInstall.TypeInstallUninstall;
                UserData = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lazily creates the single Bridge with double-checked locking. The outer null test skips
        /// the lock once the instance exists, and the inner test stops two threads that both passed
        /// the outer test from each building an instance.
        /// </summary>
        public static Bridge Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new Bridge();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Builds one delegate per native callback kind. Anonymous delegates wrap instance methods
        /// so this singleton's events get raised, while the launch, install and store-id delegates
        /// point straight at static methods.
        /// </summary>
        private Bridge()
        {
            syncResulthandler = delegate (string appId, Interop.CallBackType type, int progress, int result, IntPtr userDat)
            {
                SyncNotifyCallBack(appId, type, progress, result, userDat);
            };

            synclisthandler = delegate (IntPtr userData, int result, IntPtr appsinfo, uint count)
            {
                ListNotifyCallBack(userData, result, appsinfo, count);
            };

            launchandler = LaunchNotifyCallBack;

            autoupdate_listhandler = delegate (IntPtr userData, int result, IntPtr appsinfo, uint count)
            {
                AutoUpdateListNotifyCallBack(userData, result, appsinfo, count);
            };

            autoupdate_resulthandler = delegate (string appId, Interop.CallBackType type, int progress, int result, IntPtr userDat)
            {
                AutoUpdateNotifyCallBack(appId, type, progress, result, userDat);
            };

            installhandler = InstallNotifyCallBack;

            requeststoreidhandler = RequestStoreidNotifyCallBack;

            builtinAppServiceResethandler = delegate (Interop.CallBackType type, int progress, IntPtr userDat)
            {
                BuiltinAppServiceResetNotifyCallBack(type, progress, userDat);
            };

            wasAppStatushandler = delegate (string appId, Interop.WASManagerAPI.was_app_install_status_e status, IntPtr userDat)
            {
                AppInstallStatusNotifyCallBack(appId, status, userDat);
            };

            factoryResetTypeChangehandler = delegate (Interop.WASDBAPI.was_factory_reset_type_e type, IntPtr userDat)
            {
                FactoryResetTypeChangeNotifyCallBack(type, userDat);
            };

            appsyncStartChangehandler = delegate (Interop.WASDBAPI.was_appsync_start_status_e status, IntPtr userDat)
            {
                AppsyncStartChangeNotifyCallBack(status, userDat);
            };

            smarthubResetChangehandler = delegate (Interop.WASDBAPI.was_smarthub_reset_status_e status, IntPtr userDat)
            {
                SmarthubResetChangeNotifyCallBack(status, userDat);
            };

            installedAppIdChangehandler = delegate (string app_id, IntPtr userDat)
            {
                InstalledAppIdChangeNotifyCallBack(app_id, userDat);
            };

            removeAppUserDataResethandler = delegate(string storeId, int result, IntPtr userData)
            {
                RemoveAppUserDataNotifyCallBack(storeId, result, userData);
            };
        }


        /// <summary>
        /// Raised by SyncNotifyCallBack for each mapped sync event, with this Bridge as the sender.
        /// </summary>
        public event AppManager.SyncEventHandler SyncResultNotify = null;

        /// <summary>
        /// Raised by ListNotifyCallBack once per native list delivery.
        /// </summary>
        public event AppManager.SyncListEventHandler SyncListNotify = null;

        /// <summary>
        /// Raised by AutoUpdateNotifyCallBack with this Bridge as the sender, and also by
        /// AppNotifyCallBack with a null sender when an auto-update completes.
        /// </summary>
        public event AppManager.AutoUpdateEventHandler AutoUpdateResultNotify = null;

        /// <summary>
        /// Raised by AutoUpdateListNotifyCallBack once per native list delivery.
        /// </summary>
        public event AppManager.AutoUpdateListEventHandler AutoUpdateListNotify = null;

        /// <summary>
        /// Static, unlike the other events, because LaunchNotifyCallBack is static and raises it
        /// without an instance.
        /// </summary>
        public static event AppLaunch.LaunchStatusChangedEventHandler LaunchStatusChanged = null;

        private delegate void NotifyCallBackEventHandler(Object sender, NotifyCallBackEventArgs e);

        /// <summary>
        /// Raised by AppNotifyCallBack for both terminate success and terminate failure; handlers
        /// tell the two apart by e.type.
        /// </summary>
        private event NotifyCallBackEventHandler Terminated;

        /// <summary>
        /// Raw copy of a native notification's arguments. In the sync and app paths it only feeds
        /// the log lines; in the terminate path it is the payload of Terminated.
        /// </summary>
        internal class NotifyCallBackEventArgs : EventArgs
        {
            public string storeId;
            public Interop.CallBackType type;
            public int progress;
            public int result;
            public IntPtr userData;
        }

        /// <summary>
        /// Turns a native launch notification into a LaunchStatusChanged event. Errorcode is cast
        /// from result by numeric value for every type, and only the six launch and resume types
        /// below raise the event; any other type is logged and dropped. For example,
        /// WAS_EVENT_SHOWED with result 0 gives State Showed and an Errorcode whose numeric value
        /// is 0.
        /// </summary>
        internal static void LaunchNotifyCallBack(string appId, Interop.CallBackType type, int progress, int result, IntPtr userData)
        {
            AppLaunch.LaunchStatusChangedEventArgs args = new AppLaunch.LaunchStatusChangedEventArgs();
            args.StoreId = appId;
            args.UserData = userData;
            args.Errorcode = (AppLaunch.LaunchedErrCode)result;
            Log.Info(Tag, String.Format("LaunchNotifyCallBack in appId {0} type {1} result {2}", appId, type, result));

            switch (type)
            {
                case Interop.CallBackType.WAS_EVENT_LAUNCH_START:
                    {
                        args.State = AppLaunch.LanchedState.LaunchStart;
                        Log.Info(Tag, "Interop.CallBackType.WAS_EVENT_LAUNCH_START");
                        LaunchStatusChanged?.Invoke(args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_LAUNCHED:
                    {
                        args.State = AppLaunch.LanchedState.Launched;
                        Log.Info(Tag, "Interop.CallBackType.WAS_EVENT_LAUNCHED");
                        LaunchStatusChanged?.Invoke(args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_SHOWED:
                    {
                        args.State = AppLaunch.LanchedState.Showed;
                        Log.Info(Tag, "Interop.CallBackType.WAS_EVENT_SHOWED");
                        LaunchStatusChanged?.Invoke(args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_LAUNCH_FAILED:
                    {
                        args.State = AppLaunch.LanchedState.Fail;
                        Log.Info(Tag, "Interop.CallBackType.WAS_EVENT_LAUNCH_FAILED");
                        LaunchStatusChanged?.Invoke(args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_RESUME:
                    {
                        args.State = AppLaunch.LanchedState.Resume;
                        Log.Info(Tag, "WAS_EVENT_RESUME");
                        LaunchStatusChanged?.Invoke(args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_RESUME_FAILED:
                    {
                        args.State = AppLaunch.LanchedState.ResumeFail;
                        Log.Info(Tag, "WAS_EVENT_RESUME_FAILED");
                        LaunchStatusChanged?.Invoke(args);
                        break;
                    }
            }
        }

        /// <summary>
        /// Turns one native sync notification into a SyncResultNotify event. The args start with an
        /// empty StoreId, progress 0 and ErrNone, then each case sets Result and overwrites only
        /// what that event carries: start and progress events pass progress, download results and
        /// failures pass result as ErrorCode, and install or uninstall success always reports
        /// ErrNone. For WAS_EVENT_DOWNLOAD_PROGRESS with appId "a" and progress 40, subscribers see
        /// SyncDownloadProgress, StoreId "a", Progress 40 and ErrNone.
        /// </summary>
        internal void SyncNotifyCallBack(string appId, Interop.CallBackType type, int progress, int result, IntPtr userData)
        {
            // Built only for the log lines below; subscribers receive appsyncargs instead.
            NotifyCallBackEventArgs args = new NotifyCallBackEventArgs();
            args.storeId = appId;
            args.type = type;
            args.progress = progress;
            args.result = result;
            args.userData = userData;

            Log.Info(Tag, String.Format("SyncNotifyCallBack in type {0}", type));
            Log.Info(Tag, String.Format("storeId={0}, progress={1}, result={2}, type={3}", args.storeId, args.progress.ToString(), args.result.ToString(), args.type.ToString()));

            // Defaults set here are what a case sees for any field it does not overwrite.
            AppManager.SyncResultEventArgs appsyncargs = new AppManager.SyncResultEventArgs();
            appsyncargs.StoreId = string.Empty;
            appsyncargs.Progress = 0;
            appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
            appsyncargs.UserData = userData;
            switch (type)
            {
                case Interop.CallBackType.WAS_EVENT_INSTALL_START:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncInstallStart;
                        appsyncargs.StoreId = appId;
                        appsyncargs.Progress = progress;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }

                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_PROGRESS:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncDownloadProgress;
                        appsyncargs.StoreId = appId;
                        appsyncargs.Progress = progress;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                // Download success passes result through as ErrorCode, unlike install success, and
                // leaves Progress at the default 0.
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_SUCCESS:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncDownloadSuccess;
                        appsyncargs.StoreId = appId;
                        appsyncargs.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_FAILED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncDownloadFail;
                        appsyncargs.StoreId = appId;
                        appsyncargs.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_CANCELED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncDownloadCancel;
                        appsyncargs.StoreId = appId;
                        appsyncargs.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_PROGRESS:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncInstallProgress;
                        appsyncargs.StoreId = appId;
                        appsyncargs.Progress = progress;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                // Install success reports ErrNone whatever the native result value is, and
                // Progress stays 0.
                case Interop.CallBackType.WAS_EVENT_INSTALL_SUCCESS:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncInstallSuccess;
                        appsyncargs.StoreId = appId;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_FALIED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncInstallFail;
                        appsyncargs.StoreId = appId;
                        appsyncargs.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_UNINSTALL_START:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncUnInstallStart;
                        appsyncargs.StoreId = appId;
                        appsyncargs.Progress = progress;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_UNINSTALL_PROGRESS:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncUnInstallProgress;
                        appsyncargs.StoreId = appId;
                        appsyncargs.Progress = progress;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_UNINSTALL_SUCCESS:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncUnInstallSuccess;
                        appsyncargs.StoreId = appId;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_UNINSTALL_FAILED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncUnInstallFail;
                        appsyncargs.StoreId = appId;
                        appsyncargs.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                // The whole-sync completion and failure events leave StoreId as the empty string
                // set above, so subscribers get no app id with these four results.
                case Interop.CallBackType.WAS_EVENT_APP_SYNC_COMPLETED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncSuccess;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_APP_SYNC_UNINSTALL_COMPLETED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncUninstallComplete;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_APP_SYNC_INSTALL_COMPLETED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncInstallComplete;
                        appsyncargs.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                // Sync failure is the only whole-sync result that carries the native result as
                // ErrorCode.
                case Interop.CallBackType.WAS_EVENT_APP_SYNC_FAILED:
                    {
                        appsyncargs.Result = AppManager.SyncResult.SyncFail;
                        appsyncargs.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        SyncResultNotify?.Invoke(this, appsyncargs);
                        break;
                    }
                // Plugin events match a case but raise nothing; any type not listed in this switch
                // is dropped the same way.
                case Interop.CallBackType.WAS_EVENT_INSTALL_PLUGIN:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_PLUGIN_FAILED:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_PLUGIN_SUCCESS:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_PLUGIN_FAILED:
                    {
                        break;
                    }
            }

        }

        /// <summary>
        /// Handles app-level notifications outside the sync path. Restore results are logged only,
        /// auto-update completion raises AutoUpdateResultNotify, and terminate success or failure
        /// both raise Terminated with the raw args.
        /// </summary>
        internal void AppNotifyCallBack(string appId, Interop.CallBackType type, int progress, int result, IntPtr userData)
        {
            NotifyCallBackEventArgs args = new NotifyCallBackEventArgs();
            args.storeId = appId;
            args.type = type;
            args.progress = progress;
            args.result = result;
            args.userData = userData;
            Log.Info(Tag, String.Format("AppNotifyCallBack type {0}", type));
            Log.Info(Tag, String.Format("storeId1={0}, progress={1}, result={2}, type={3}", args.storeId, args.progress.ToString(), args.result.ToString(), args.type.ToString()));
            switch (type)
            {
                case Interop.CallBackType.WAS_EVENT_RM_RESTORE_SUCCESS:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_RM_RESTORE_FAILED:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_APP_AUTO_UPDATE_COMPLETE:
                    {
                        // Only Result and UserData are set here, so StoreId, Progress and
                        // ErrorCode reach subscribers at their defaults, and the sender is null
                        // rather than this Bridge.
                        AppManager.AutoUpdateResultEventArgs aargs = new AppManager.AutoUpdateResultEventArgs();
                        aargs.Result = AppManager.AutoUpdateResult.Success;
                        aargs.UserData = userData;
                        AutoUpdateResultNotify?.Invoke(null, aargs);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_TERMINATE:
                    {
                        Log.Info(Tag, "Interop.CallBackType.WAS_EVENT_TERMINATE");
                        // Terminate success and failure share this event; e.type holds which one
                        // happened.
                        Terminated?.Invoke(null, args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_TERMINATE_FAILED:
                    {
                        Log.Info(Tag, "Interop.CallBackType.WAS_EVENT_TERMINATE_FAILED");
                        Terminated?.Invoke(null, args);
                        break;
                    }
            }
        }

        /// <summary>
        /// Maps native auto-update notifications to AutoUpdateResultNotify. Unlike the sync path,
        /// StoreId and Progress are copied for every type before the switch, so even success and
        /// failure events carry the native progress value. ErrorCode takes result only for download
        /// results and install failure; the other cases report ErrNone.
        /// </summary>
        internal void AutoUpdateNotifyCallBack(string appId, Interop.CallBackType type, int progress, int result, IntPtr userData)
        {
            Log.Info(Tag, String.Format("AutoUpdateNotifyCallBack in type {0}", type));
            Log.Info(Tag, String.Format("appId={0}, progress={1}, result={2}, type={3}", appId, progress.ToString(), result.ToString(), type.ToString()));
            AppManager.AutoUpdateResultEventArgs args = new AppManager.AutoUpdateResultEventArgs();
            args.UserData = userData;
            args.StoreId = appId;
            args.Progress = progress;
            switch (type)
            {
                case Interop.CallBackType.WAS_EVENT_INSTALL_START:
                    {
                        args.Result = AppManager.AutoUpdateResult.InstallStart;
                        args.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }

                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_PROGRESS:
                    {
                        args.Result = AppManager.AutoUpdateResult.DownloadProgress;
                        args.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                // Download success passes the native result through as ErrorCode, matching the
                // sync path.
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_SUCCESS:
                    {
                        args.Result = AppManager.AutoUpdateResult.DownloadSuccess;
                        args.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_FAILED:
                    {
                        args.Result = AppManager.AutoUpdateResult.DownloadFailed;
                        args.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_CANCELED:
                    {
                        args.Result = AppManager.AutoUpdateResult.DownloadCanceled;
                        args.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_PROGRESS:
                    {
                        args.Result = AppManager.AutoUpdateResult.InstallProgress;
                        args.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_SUCCESS:
                    {
                        args.Result = AppManager.AutoUpdateResult.InstallSuccess;
                        args.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_FALIED:
                    {
                        args.Result = AppManager.AutoUpdateResult.InstallFailed;
                        args.ErrorCode = (AppManager.ErrorCodeEnum)result;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                // The sync-level install completion is reported here as InstallCompleted for the
                // auto-update subscribers.
                case Interop.CallBackType.WAS_EVENT_APP_SYNC_INSTALL_COMPLETED:
                    {
                        args.Result = AppManager.AutoUpdateResult.InstallCompleted;
                        args.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                // Same Result as the completion raised from AppNotifyCallBack, but here StoreId,
                // Progress and this Bridge as sender are filled in.
                case Interop.CallBackType.WAS_EVENT_APP_AUTO_UPDATE_COMPLETE:
                    {
                        args.Result = AppManager.AutoUpdateResult.Success;
                        args.ErrorCode = AppManager.ErrorCodeEnum.ErrNone;
                        AutoUpdateResultNotify?.Invoke(this, args);
                        break;
                    }
                // Plugin events and any unlisted type raise no auto-update event.
                case Interop.CallBackType.WAS_EVENT_INSTALL_PLUGIN:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_DOWNLOAD_PLUGIN_FAILED:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_PLUGIN_SUCCESS:
                    {
                        break;
                    }
                case Interop.CallBackType.WAS_EVENT_INSTALL_PLUGIN_FAILED:
                    {
                        break;
                    }
            }

        }

        /// <summary>
        /// Reads listCount consecutive native AppSyncListData structs starting at app_list and
        /// wraps each in a MgrAppInfo. The pointer advances by the unmanaged struct size, so if
        /// that size were 48 bytes and listCount 3, reads happen at offsets 0, 48 and 96. A zero
        /// app_list yields an empty list whatever listCount says, and listCount 0 yields an empty
        /// list without reading memory.
        /// </summary>
        internal List<MgrAppInfo> MarshalSyncStructArrayToList(IntPtr app_list, uint listCount)
        {
            //Get the listCount struct Array
            List<MgrAppInfo> listret = new List<MgrAppInfo>();
            // Marshal.SizeOf gives the unmanaged size, which is the stride between elements of the
            // native array.
            long structSize = Marshal.SizeOf<Interop.AppSyncListData>();
            Log.Info(Tag, String.Format("MarshalSyncStructArrayToList structSize {0}, listCount {1}, app_list {2}", structSize, listCount, app_list));

            // i is an int compared with a uint, so both are widened to long and the comparison
            // holds for any listCount.
            for (int i = 0; i < listCount; i++)
            {
                // Once the start pointer is non-zero, adding a positive stride keeps it non-zero,
                // so in practice this branch only ends the loop when app_list starts as zero.
                if (IntPtr.Zero != app_list)
                {
                    // Each element is copied into a managed struct before MgrAppInfo is built from
                    // it.
                    Interop.AppSyncListData tmp = Marshal.PtrToStructure<Interop.AppSyncListData>(app_list);
                    listret.Add(new MgrAppInfo(tmp));
                    // The address is advanced through its 64-bit value, so the same arithmetic
                    // serves 32- and 64-bit pointers.
                    app_list = new IntPtr(app_list.ToInt64() + structSize);
                    Log.Error(Tag, "app_list" + app_list + "list count " + listCount);
                }
                else
                {
                    Log.Error(Tag, "app_list is NULL,sync list count " + listCount);
                    break;
                }
            }
            Log.Info(Tag, String.Format("MarshalSyncStructArrayToList out"));
            return listret;
        }

        /// <summary>
        /// Marshals a native app list and raises SyncListNotify. Count is taken from the list
        /// actually read, so when appsinfo is zero subscribers see 0 even if the native count was
        /// larger; result is only logged and not passed on.
        /// </summary>
        internal void ListNotifyCallBack(IntPtr userData, int result, IntPtr appsinfo, uint count)
        {
            List<MgrAppInfo> list = MarshalSyncStructArrayToList(appsinfo, count);
            int i = 0;
            Log.Error(Tag, "ListNotifyCallBack count " + count + ", result" + result + ", appsinfo " + appsinfo + ", userData  " + userData + ", count out" + list.Count);
            for (i = 0; i < list.Count; i++)
            {
                Log.Info(Tag, String.Format("StoreId={0}, State={1}, Title={2}, AppIcon={3}, AppPanelIcon={4},FirstScreenIcon={5},Version={6}, UpdateDate={7}, Size={8}, Featured={9}, IconClorPick={10}, FontClorPick={11}, IsDisplay={12}, FirstScreenIconDir={13}, HiddenInstall={14}",
                                    list[i].StoreId, list[i].State, list[i].Title, list[i].AppIcon, list[i].AppPanelIcon, list[i].FirstScreenIcon, list[i].Version, list[i].UpdateDate, list[i].Size, list[i].Featured, list[i].IconClorPick, list[i].FontClorPick, list[i].IsDisplay, list[i].FirstScreenIconDir, list[i].IsHiddenInstall));
            }

            // UserData is the raw native pointer here, not a registry lookup; list callbacks do
            // not go through registerCallbacks.
            AppManager.MgrListEventArgs args = new AppManager.MgrListEventArgs();
            args.UserData = userData;
            args.AppsList = list;
            args.Count = (uint)list.Count;
            SyncListNotify?.Invoke(this, args);
            Log.Info(Tag, String.Format("ListNotifyCallBack out"));
        }

        /// <summary>
        /// Same flow as ListNotifyCallBack but raises AutoUpdateListNotify, and Count is the native
        /// count as received rather than the number of entries read, so the two can differ when
        /// appsinfo is zero.
        /// </summary>
        internal void AutoUpdateListNotifyCallBack(IntPtr userData, int result, IntPtr appsinfo, uint count)
        {
            List<MgrAppInfo> list = MarshalSyncStructArrayToList(appsinfo, count);
            int i = 0;
            Log.Info(Tag, String.Format("AutoUpdateListNotifyCallBack count {0}", count));
            for (i = 0; i < list.Count; i++)
            {
                Log.Info(Tag, String.Format("StoreId={0}, State={1}, Title={2}, AppIcon={3}, AppPanelIcon={4}, FirstScreenIcon={5} Version={6},UpdateDate={7}, Size={8}, Featured={9}, IconClorPick={10}, FontClorPick={11}, IsDisplay={12}, FirstScreenIconDir={13}, HiddenInstall={14}",
                                                list[i].StoreId, list[i].State, list[i].Title, list[i].AppIcon, list[i].AppPanelIcon, list[i].FirstScreenIcon, list[i].Version, list[i].UpdateDate, list[i].Size, list[i].Featured, list[i].IconClorPick, list[i].FontClorPick, list[i].IsDisplay, list[i].FirstScreenIconDir, list[i].IsHiddenInstall));
            }

            AppManager.MgrListEventArgs args = new AppManager.MgrListEventArgs();
            args.UserData = userData;
            args.AppsList = list;
            args.Count = count;
            AutoUpdateListNotify?.Invoke(this, args);
            Log.Info(Tag, String.Format("AutoUpdateListNotifyCallBack out"));
        }

        /// <summary>
        /// Install registration modes. InstallNotifyCallBack removes a TypeInstallUninstall entry
        /// on any final download, cancel, install or uninstall result, a TypeMultiInstallUninstall
        /// entry only on install success or failure or multi-uninstall completion, and never
        /// removes a TypeMonitor entry.
        /// </summary>
        internal enum TypeInstall
        {
            TypeInstallUninstall = 0,
            TypeMultiInstallUninstall,
            TypeMonitor,
        }

        /// <summary>
        /// Files storeInfo under the current counter value and returns that value as its key; the
        /// assignment indexer replaces any entry still held under that key. Normally the counter
        /// moves up by one: the first call returns 0 and leaves uIndex at 1. When uIndex has
        /// reached uCallBackMaxIndex (2147483647), that value is returned and the counter restarts
        /// at 0, so the next registration takes key 0 again.
        /// </summary>
        internal uint GetCallBackIndex(StorCallBackInfo storeInfo)
        {
            // The entry is stored before the counter changes, so the key returned by either branch
            // below is always the one it was filed under.
            registerCallbacks[uIndex] = storeInfo;
            Log.Info(Tag, String.Format("StoreCallBack {0}, hashcode {1}", uIndex, uIndex.GetHashCode()));

            if (uIndex < uCallBackMaxIndex)
            {
                // Incrementing first and returning uIndex - 1 gives back the value just used as
                // the key.
                uIndex++;
                return (uIndex - 1);
            }
            else
            {
                /// MAX index
                uint remax = uIndex;
                uIndex = 0;
                return remax;
            }
        }

        /// <summary>
        /// Registers a handler for one install, uninstall or monitoring operation; eType decides
        /// when InstallNotifyCallBack drops it. The returned index is what the install notify path
        /// expects back as its userData.
        /// </summary>
        internal uint StoreInstallCallBack(AppManager.InstallEventHandler eventNotify, IntPtr userData, TypeInstall eType)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.Einstall = eType;
            storeInfo.UserData = userData;
            storeInfo.InstallHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// One-shot: RequestStoreidNotifyCallBack removes this entry right after its first call.
        /// </summary>
        internal uint StoreRequestStoreidCallBack(AppManager.RequestStoreidHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.StoreidHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// Stays registered through every progress notification until
        /// WAS_EVENT_BUILTIN_APP_SERVICE_RESET_END arrives.
        /// </summary>
        internal uint StoreBuiltinServiceResetCallBack(AppManager.BuiltinAppServiceResetHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.BuiltinResetHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// One-shot: removed after the first install-status notification for its index.
        /// </summary>
        internal uint StoreAppInstallStatusCallBack(AppManager.AppInstallStatusHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.InstallStatusHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// Listener entry: notifications never remove it; only RemoveFactoryResetTypeChangeCallBack
        /// does.
        /// </summary>
        internal uint StoreFactoryResetTypeChangeCallBack(AppDB.FactoryResetTypeChangeHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.FactoryResetTypeHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// Listener entry kept until RemoveAppsyncStartStatusChangeCallBack is called with the same
        /// handler.
        /// </summary>
        internal uint StoreAppsyncStartChangeCallBack(AppDB.AppsyncStartChangeHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.AppsyncStartHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// Listener entry kept until RemoveSmarthubResetStatusChangeCallBack is called with the
        /// same handler.
        /// </summary>
        internal uint StoreSmarthubResetChangeCallBack(AppDB.SmarthubResetChangeHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.SmarthubResetHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// Listener entry kept until RemoveInstalledAppIdChangeCallBack is called with the same
        /// handler.
        /// </summary>
        internal uint StoreInstalledAppIdChangeCallBack(AppDB.InstalledAppIdChangeHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.InstalledAppIdHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// Removes every entry whose factory-reset handler equals the given delegate under delegate
        /// equality (same method and target), so a handler registered twice goes away in one call.
        /// The loop walks a copied list because removing from the dictionary while enumerating it
        /// directly would throw InvalidOperationException.
        /// </summary>
        internal void RemoveFactoryResetTypeChangeCallBack(AppDB.FactoryResetTypeChangeHandler FactoryResetTypeChangeEventNotify)
        {
            foreach (var item in new List<KeyValuePair<uint, StorCallBackInfo>>(registerCallbacks))
            {
                StorCallBackInfo storInfo = item.Value;
                if (FactoryResetTypeChangeEventNotify == storInfo.FactoryResetTypeHandler)
                {
                    Log.Info(Tag, String.Format("jdoe-x-RemoveFactoryResetTypeChangeCallBack index is {0} ", item.Key));
                    registerCallbacks.Remove(item.Key);
                }
                Log.Info(Tag, String.Format("registerCallbacks-item.Key = " + item.Key + ", item.Value = " + item.Value));
            }
        }

        /// <summary>
        /// Same snapshot-and-remove pattern as RemoveFactoryResetTypeChangeCallBack, matching on
        /// AppsyncStartHandler.
        /// </summary>
        internal void RemoveAppsyncStartStatusChangeCallBack(AppDB.AppsyncStartChangeHandler AppsyncStartChangeEventNotify)
        {
            foreach (var item in new List<KeyValuePair<uint, StorCallBackInfo>>(registerCallbacks))
            {
                StorCallBackInfo storInfo = item.Value;
                if (AppsyncStartChangeEventNotify == storInfo.AppsyncStartHandler)
                {
                    Log.Info(Tag, String.Format("RemoveAppsyncStartStatusChangeCallBack index is {0} ", item.Key));
                    registerCallbacks.Remove(item.Key);
                }
                Log.Info(Tag, String.Format("registerCallbacks-item.Key = " + item.Key + ", item.Value = " + item.Value));
            }
        }

        /// <summary>
        /// Same snapshot-and-remove pattern, matching on SmarthubResetHandler.
        /// </summary>
        internal void RemoveSmarthubResetStatusChangeCallBack(AppDB.SmarthubResetChangeHandler SmarthubResetChangeEventNotify)
        {
            foreach (var item in new List<KeyValuePair<uint, StorCallBackInfo>>(registerCallbacks))
            {
                StorCallBackInfo storInfo = item.Value;
                if (SmarthubResetChangeEventNotify == storInfo.SmarthubResetHandler)
                {
                    Log.Info(Tag, String.Format("RemoveSmarthubResetStatusChangeCallBack index is {0} ", item.Key));
                    registerCallbacks.Remove(item.Key);
                }
                Log.Info(Tag, String.Format("registerCallbacks-item.Key = " + item.Key + ", item.Value = " + item.Value));
            }
        }

        /// <summary>
        /// Same snapshot-and-remove pattern, matching on InstalledAppIdHandler.
        /// </summary>
        internal void RemoveInstalledAppIdChangeCallBack(AppDB.InstalledAppIdChangeHandler InstalledAppIdChangeEventNotify)
        {
            foreach (var item in new List<KeyValuePair<uint, StorCallBackInfo>>(registerCallbacks))
            {
                StorCallBackInfo storInfo = item.Value;
                if (InstalledAppIdChangeEventNotify == storInfo.InstalledAppIdHandler)
                {
                    Log.Info(Tag, String.Format("RemoveInstalledAppIdChangeCallBack index is {0} ", item.Key));
                    registerCallbacks.Remove(item.Key);
                }
                Log.Info(Tag, String.Format("registerCallbacks-item.Key = " + item.Key + ", item.Value = " + item.Value));
            }
        }

        /// <summary>
        /// One-shot: RemoveAppUserDataNotifyCallBack removes this entry after the first result.
        /// </summary>
        internal uint StoreRemoveAppUserDataCallBack(AppManager.RequestRemoveAppUserDataHandler eventNotify, IntPtr userData)
        {
            StorCallBackInfo storeInfo = new StorCallBackInfo();
            storeInfo.UserData = userData;
            storeInfo.RemoveUserDataHandler = eventNotify;
            return GetCallBackIndex(storeInfo);
        }

        /// <summary>
        /// Routes a native install notification to the handler registered under the index carried
        /// in userData. The handler runs first, with type and result cast by numeric value to the
        /// AppManager enums, and then the entry is dropped if the event ends its TypeInstall mode.
        /// For example, under TypeInstallUninstall a WAS_EVENT_DOWNLOAD_PROGRESS leaves the entry
        /// in place while WAS_EVENT_INSTALL_SUCCESS removes it, so later events for that index only
        /// log that the key is missing.
        /// </summary>
        internal static void InstallNotifyCallBack(string appId, Interop.CallBackType type, int progress, int result, IntPtr userData)
        {
            // Recovers the index returned by the Store method; this relies on the index fitting a
            // non-negative int, which uCallBackMaxIndex keeps true.
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("InstallNotifyCallBack in {0}  type {1}, progress {2}, result {3}, Index {4}, callback count {5}", appId, type, progress, result, uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].InstallHandler(appId, (AppManager.CallBackEventType)type, progress, (AppManager.ErrorCodeEnum)result, registerCallbacks[uIndex].UserData);

                if (registerCallbacks[uIndex].Einstall == TypeInstall.TypeInstallUninstall)
                {
                    // Casting Interop.CallBackType to AppManager.CallBackEventType relies on the
                    // two enums sharing numeric values.
                    AppManager.CallBackEventType callBackType = (AppManager.CallBackEventType)type;
                    switch (callBackType)
                    {
                        case AppManager.CallBackEventType.WAS_EVENT_DOWNLOAD_FAILED:
                        case AppManager.CallBackEventType.WAS_EVENT_DOWNLOAD_CANCELED:
                        case AppManager.CallBackEventType.WAS_EVENT_INSTALL_SUCCESS:
                        case AppManager.CallBackEventType.WAS_EVENT_INSTALL_FALIED:
                        case AppManager.CallBackEventType.WAS_EVENT_UNINSTALL_SUCCESS:
                        case AppManager.CallBackEventType.WAS_EVENT_UNINSTALL_FAILED:
                        case AppManager.CallBackEventType.WAS_EVENT_DOWNLOAD_CANCELED_SUCCESS:
                        case AppManager.CallBackEventType.WAS_EVENT_DOWNLOAD_CANCELED_FAILED:
                            registerCallbacks.Remove(uIndex);
                            break;
                        default:
                            break;
                    }
                }
                else if (TypeInstall.TypeMultiInstallUninstall == registerCallbacks[uIndex].Einstall)
                {
                    // Multi-operation entries survive download failures and single uninstall
                    // results and end only on install success or failure or the overall
                    // multi-uninstall completion.
                    AppManager.CallBackEventType callBackType = (AppManager.CallBackEventType)type;
                    switch (callBackType)
                    {
                        case AppManager.CallBackEventType.WAS_EVENT_INSTALL_SUCCESS:
                        case AppManager.CallBackEventType.WAS_EVENT_INSTALL_FALIED:
                        case AppManager.CallBackEventType.WAS_EVENT_MULTI_UNINSTALL_COMPLETE:
                            {
                                registerCallbacks.Remove(uIndex);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            else
            {
                // An unknown index is only logged; no handler runs and nothing is thrown.
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// One-shot lookup: the handler gets status cast by value to AppStatus plus the eTag
        /// string, and the entry is removed right after, so a second notification with the same
        /// index finds nothing.
        /// </summary>
        internal static void RequestStoreidNotifyCallBack(string storeId, Interop.WASManagerAPI.was_apps_status_e status, string eTag, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("RequestStoreidNotifyCallBack in storeId {0}, status {1}, eTag {2}, Index {3}, callback count {4}", storeId, status, eTag, uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].StoreidHandler(storeId, (AppManager.AppStatus)status, eTag, registerCallbacks[uIndex].UserData);
                registerCallbacks.Remove(uIndex);
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// Forwards every reset progress notification to the registered handler and removes the
        /// entry only on WAS_EVENT_BUILTIN_APP_SERVICE_RESET_END, after the handler has already
        /// seen that final event.
        /// </summary>
        internal static void BuiltinAppServiceResetNotifyCallBack(Interop.CallBackType type, int progress, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("BuiltinAppServiceResetNotifyCallBack in type {0}, progress {1}, Index {2}, callback count {3}", type, progress, uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].BuiltinResetHandler((AppManager.CallBackEventType)type, progress, registerCallbacks[uIndex].UserData);
                AppManager.CallBackEventType callBackType = (AppManager.CallBackEventType)type;
                switch (callBackType)
                {
                    case AppManager.CallBackEventType.WAS_EVENT_BUILTIN_APP_SERVICE_RESET_END:
                        {
                            Log.Info(Tag, String.Format("BuiltinAppServiceResetNotifyCallBack remove Index {0}", uIndex));
                            registerCallbacks.Remove(uIndex);
                            break;
                        }
                    default:
                        break;
                }
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// One-shot: the handler gets the status cast by value to AppInstallStatusEnum, and the
        /// entry is removed afterwards.
        /// </summary>
        internal static void AppInstallStatusNotifyCallBack(string storeId, Interop.WASManagerAPI.was_app_install_status_e status, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("AppInstallStatusNotifyCallBack in store id {0}, status {1}, Index {2}, callback count {3}", storeId, status, uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].InstallStatusHandler(storeId, (AppManager.AppInstallStatusEnum)status, registerCallbacks[uIndex].UserData);
                Log.Info(Tag, String.Format("AppInstallStatusNotifyCallBack remove Index {0}", uIndex));
                registerCallbacks.Remove(uIndex);
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// Listener path: the entry stays registered after the call, so each later change reaches
        /// the same handler until RemoveFactoryResetTypeChangeCallBack runs.
        /// </summary>
        internal static void FactoryResetTypeChangeNotifyCallBack(Interop.WASDBAPI.was_factory_reset_type_e type, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("FactoryResetTypeChangeNotifyCallBack in Index {0}, callback count {1}", uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].FactoryResetTypeHandler((AppDB.FactoryResetType)type, registerCallbacks[uIndex].UserData);
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// Listener path like the factory-reset one; the status is cast by value to
        /// AppsyncStartStatus and the entry is kept.
        /// </summary>
        internal static void AppsyncStartChangeNotifyCallBack(Interop.WASDBAPI.was_appsync_start_status_e status, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("AppsyncTypeChangeNotifyCallBack in Index {0}, callback count {1}", uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].AppsyncStartHandler((AppDB.AppsyncStartStatus)status, registerCallbacks[uIndex].UserData);
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// Listener path; the status is cast by value to SmarthubResetStatus and the entry is kept
        /// for later changes.
        /// </summary>
        internal static void SmarthubResetChangeNotifyCallBack(Interop.WASDBAPI.was_smarthub_reset_status_e status, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("SmarthubResetChangeNotifyCallBack in Index {0}, callback count {1}", uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].SmarthubResetHandler((AppDB.SmarthubResetStatus)status, registerCallbacks[uIndex].UserData);
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// Listener path; the app id string is passed through unchanged and the entry is kept.
        /// </summary>
        internal static void InstalledAppIdChangeNotifyCallBack(string app_id, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("InstalledAppIdChangeNotifyCallBack in Index {0}, callback count {1}", uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].InstalledAppIdHandler(app_id, registerCallbacks[uIndex].UserData);
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// One-shot: the handler receives the raw int result, and the entry is removed after it
        /// returns.
        /// </summary>
        internal static void RemoveAppUserDataNotifyCallBack(string storeId, int result, IntPtr userData)
        {
            uint uIndex = (uint)((int)userData);
            Log.Info(Tag, String.Format("RemoveAppUserDataNotifyCallBack in store id {0}, result {1}, Index {2}, callback count {3}", storeId, result, uIndex, registerCallbacks.Count));
            if (registerCallbacks.ContainsKey(uIndex))
            {
                registerCallbacks[uIndex].RemoveUserDataHandler(storeId, result, registerCallbacks[uIndex].UserData);
                Log.Info(Tag, String.Format("RemoveAppUserDataNotifyCallBack remove Index {0}", uIndex));
                registerCallbacks.Remove(uIndex);
            }
            else
            {
                Log.Error(Tag, String.Format("no Index key {0}", uIndex));
            }
        }

        /// <summary>
        /// Delegates handed to the native registration calls. They live in fields of the singleton,
        /// which is never released, so they stay reachable and are not garbage collected while
        /// native code may still call through them.
        /// </summary>
        internal Interop.was_app_notify_cb syncResulthandler = null;
        internal Interop.WASManagerAPI.was_app_list_cb synclisthandler = null;
        /// <summary>
        /// Points at the static LaunchNotifyCallBack, so launch events reach the static
        /// LaunchStatusChanged event.
        /// </summary>
        internal Interop.was_app_notify_cb launchandler = null;
        internal Interop.WASManagerAPI.was_app_list_cb autoupdate_listhandler = null;
        internal Interop.was_app_notify_cb autoupdate_resulthandler = null;
        /// <summary>
        /// Install and the handlers below it find their target through the registry index in
        /// userData rather than through this instance's events.
        /// </summary>
        internal Interop.was_app_notify_cb installhandler = null;
        internal Interop.WASManagerAPI.was_app_id_notify_cb requeststoreidhandler = null;
        internal Interop.WASManagerAPI.was_builtin_app_service_reset_cb builtinAppServiceResethandler = null;
        internal Interop.WASManagerAPI.was_app_install_status_cb wasAppStatushandler = null;
        internal Interop.WASDBAPI.was_factory_reset_type_changed_cb factoryResetTypeChangehandler = null;
        internal Interop.WASDBAPI.was_appsync_start_changed_cb appsyncStartChangehandler = null;
        internal Interop.WASDBAPI.was_smarthub_reset_status_changed_cb smarthubResetChangehandler = null;
        internal Interop.WASDBAPI.was_installed_appid_changed_cb installedAppIdChangehandler = null;
        internal Interop.WASManagerAPI.was_remove_app_user_data_cb removeAppUserDataResethandler = null;
    }
}
