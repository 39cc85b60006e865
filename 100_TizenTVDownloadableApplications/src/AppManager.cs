namespace Tizen.TV.DownloadableApplications
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Runtime.InteropServices;
    using Tizen;
    using Tizen.Applications;
    using Tizen.TV.Application.Utility;

    /// <summary>
    /// Class of app hmamager.
    /// </summary>
    public class AppManager
    {
        /// <summary>
        /// Log tag shared by every message this class writes.
        /// </summary>
        private const string Tag = "DownloadableApplications";
        /// <summary>
        /// Shared bridge instance that owns the native callback delegates passed to every native
        /// call below.
        /// </summary>
        private Bridge bridge;
        private AppDB appDB;
        /// <summary>
        /// Static, so every AppManager instance shares one lock. Callback registration in the
        /// shared bridge is serialized across all of them, not only within one instance.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Privilege result computed once in the constructor. Every public operation checks it
        /// first and throws DownLoadableAppException when it is false, before any native call is
        /// made.
        /// </summary>
        private bool AllowUse = false;

        /// <summary>
        /// App sync status.
        /// </summary>
        public enum AppSyncStatus
        {
            /// <summary>
            /// sync init.
            /// </summary>
            Init,

            /// <summary>
            /// sync start.
            /// </summary>
            Start,

            /// <summary>
            /// sync complete.
            /// </summary>
            Complete,

            /// <summary>
            /// sync fail for other.
            /// </summary>
            FailOther,

            /// <summary>
            /// sync fail for memroy full.
            /// </summary>
            FailMemoryFull,
        }

        /// <summary>
        /// Auto update status.
        /// </summary>
        public enum AutoUpdateStatus
        {
            /// <summary>
            /// auto update init.
            /// </summary>
            Init,

            /// <summary>
            /// auto update start.
            /// </summary>
            Start,

            /// <summary>
            /// auto update complete.
            /// </summary>
            Complete,

            /// <summary>
            /// auto update fail for other.
            /// </summary>
            Fail_Other,

            /// <summary>
            /// auto update fail for memroy full.
            /// </summary>
            Fail_Memory_Full,
        }

        /// <summary>
        /// Sync result.
        /// </summary>
        public enum SyncResult
        {
            /// <summary>
            /// sync success.
            /// </summary>
            SyncSuccess,

            /// <summary>
            /// sync install start.
            /// </summary>
            SyncInstallStart,

            /// <summary>
            /// sync download progress.
            /// </summary>
            SyncDownloadProgress,

            /// <summary>
            /// sync download success.
            /// </summary>
            SyncDownloadSuccess,

            /// <summary>
            /// sync download fail.
            /// </summary>
            SyncDownloadFail,

            /// <summary>
            /// sync download cancel.
            /// </summary>
            SyncDownloadCancel,

            /// <summary>
            /// sync install progress.
            /// </summary>
            SyncInstallProgress,

            /// <summary>
            /// sync install success.
            /// </summary>
            SyncInstallSuccess,

            /// <summary>
            /// sync install fail.
            /// </summary>
            SyncInstallFail,

            /// <summary>
            /// sync uninstall start.
            /// </summary>
            SyncUnInstallStart,

            /// <summary>
            /// sync uninstall progress.
            /// </summary>
            SyncUnInstallProgress,

            /// <summary>
            /// sync uninstall success.
            /// </summary>
            SyncUnInstallSuccess,

            /// <summary>
            /// sync uninstall fail.
            /// </summary>
            SyncUnInstallFail,

            /// <summary>
            /// sync uninstall complete.
            /// </summary>
            SyncUninstallComplete,

            /// <summary>
            /// sync install complete.
            /// </summary>
            SyncInstallComplete,

            /// <summary>
            /// sync fail.
            /// </summary>
            SyncFail,

            // Names the CoBA engine (120) uses for the same results.
            OK_Notify = SyncInstallStart,
            OK_Progress = SyncDownloadProgress,
            OK_Complete = SyncInstallComplete,
            DownloadOK_InstallFail = SyncInstallFail,
            DownloadFail_InstallFail = SyncDownloadFail,
        }

        /// <summary>
        /// Auto update result.
        /// </summary>
        public enum AutoUpdateResult
        {
            /// <summary>
            /// Install start.
            /// </summary>
            InstallStart,

            /// <summary>
            /// Download progress.
            /// </summary>
            DownloadProgress,

            /// <summary>
            /// Download success.
            /// </summary>
            DownloadSuccess,

            /// <summary>
            /// Download fail.
            /// </summary>
            DownloadFailed,

            /// <summary>
            /// Download cancel.
            /// </summary>
            DownloadCanceled,

            /// <summary>
            /// Install progress.
            /// </summary>
            InstallProgress,

            /// <summary>
            /// Install success.
            /// </summary>
            InstallSuccess,

            /// <summary>
            /// Install fail.
            /// </summary>
            InstallFailed,

            /// <summary>
            /// Install complete.
            /// </summary>
            InstallCompleted,

            /// <summary>
            /// success.
            /// </summary>
            Success,

            /// <summary>
            /// fail.
            /// </summary>
            Fail,
        }

        /// <summary>
        /// Time of app needs memory.
        /// </summary>
        public enum NeedMemoryType : uint
        {
            /// <summary>
            /// Memory needed for appsync.
            /// </summary>
            AppSync = 0,

            /// <summary>
            /// Memory needed for operations of app auto update.
            /// </summary>
            AppAutoUpdate = 1,

            /// <summary>
            /// Memory needed for operations of app manual update.
            /// </summary>
            AppManualUpdate = 2,

            /// <summary>
            /// Memory needed for operations of game auto update.
            /// </summary>
            GameAutoUpdate = 3,

            /// <summary>
            /// Memory needed for operations of game manual update.
            /// </summary>
            GameManualUpdate = 4,
        }

        /// <summary>
        /// It represents the status code of the app install.
        /// </summary>
        public enum AppInstallStatusEnum : uint
        {
            /// <summary>
            /// Indicates that the app will be installed.
            /// </summary>
            AppStatusWillBeInstalled,

            /// <summary>
            /// Indicates that the other cases.
            /// </summary>
            AppStatusOthers,
        }

        /// <summary>
        /// It represents the status code of the app.
        /// </summary>
        public enum AppStatus : uint
        {
            /// <summary>
            /// INSTALLED.
            /// </summary>
            AppInstalled = 0,

            /// <summary>
            /// NOT INSTALLED.
            /// </summary>
            AppNotInstalled,

            /// <summary>
            /// Unapproved Apps.
            /// </summary>
            AppNotConfimred,

            /// <summary>
            /// not suppor app install.
            /// </summary>
            AppNotSupport,

            /// <summary>
            /// The run title is not known.
            /// </summary>
            APP_STATUS_INVALID_RUNTITLE,
        }

        /// <summary>
        /// Event types reported to the install callbacks.
        /// </summary>
        public enum CallBackEventType : uint
        {
            /// <summary>
            /// install start.
            /// </summary>
            WAS_EVENT_INSTALL_START = 100,

            /// <summary>
            /// download progress.
            /// </summary>
            WAS_EVENT_DOWNLOAD_PROGRESS = 101,

            /// <summary>
            /// download success.
            /// </summary>
            WAS_EVENT_DOWNLOAD_SUCCESS = 102,

            /// <summary>
            /// download fail.
            /// </summary>
            WAS_EVENT_DOWNLOAD_FAILED = 103,

            /// <summary>
            /// download cancel.
            /// </summary>
            WAS_EVENT_DOWNLOAD_CANCELED = 104,

            /// <summary>
            /// install progress.
            /// </summary>
            WAS_EVENT_INSTALL_PROGRESS = 109,

            /// <summary>
            /// install success.
            /// </summary>
            WAS_EVENT_INSTALL_SUCCESS = 110,

            /// <summary>
            /// install fail.
            /// </summary>
            WAS_EVENT_INSTALL_FALIED = 111,

            // Names the CoBA engine (120) uses for the same events.
            InstallStart = WAS_EVENT_INSTALL_START,
            DownLoadProgress = WAS_EVENT_DOWNLOAD_PROGRESS,
            DownLoadSuccess = WAS_EVENT_DOWNLOAD_SUCCESS,
            DownLoadFailed = WAS_EVENT_DOWNLOAD_FAILED,
            DownLoadCanceled = WAS_EVENT_DOWNLOAD_CANCELED,
            InstallProgress = WAS_EVENT_INSTALL_PROGRESS,
            InstallSuccess = WAS_EVENT_INSTALL_SUCCESS,
            InstallFailed = WAS_EVENT_INSTALL_FALIED,

            /// <summary>
            /// uninstall start.
            /// </summary>
            WAS_EVENT_UNINSTALL_START = 120,

            /// <summary>
            /// uninstall progress.
            /// </summary>
            WAS_EVENT_UNINSTALL_PROGRESS = 121,

            /// <summary>
            /// uninstall success.
            /// </summary>
            WAS_EVENT_UNINSTALL_SUCCESS = 122,

            /// <summary>
            /// uninstall fail.
            /// </summary>
            WAS_EVENT_UNINSTALL_FAILED = 123,

            /// <summary>
            /// download cancel success.
            /// </summary>
            WAS_EVENT_DOWNLOAD_CANCELED_SUCCESS = 130,

            /// <summary>
            /// download cancel fail.
            /// </summary>
            WAS_EVENT_DOWNLOAD_CANCELED_FAILED = 131,

            /// <summary>
            /// multi uninstall start.
            /// </summary>
            WAS_EVENT_MULTI_UNINSTALL_START = 140,

            /// <summary>
            /// multi uninstall progress.
            /// </summary>
            WAS_EVENT_MULTI_UNINSTALL_PROGRESS = 141,

            /// <summary>
            /// multi uninstall canceled.
            /// </summary>
            WAS_EVENT_MULTI_UNINSTALL_CANCELED = 142,

            /// <summary>
            /// multi uninstall complete.
            /// </summary>
            WAS_EVENT_MULTI_UNINSTALL_COMPLETE = 143,

            /// <summary>
            /// cancel multi uninstall complete.
            /// </summary>
            WAS_EVENT_CANCEL_MULTI_UNINSTALL_COMPLETE = 144,

            /// <summary>
            /// builtin app service reset start.
            /// </summary>
            WAS_EVENT_BUILTIN_APP_SERVICE_RESET_START = 500,

            /// <summary>
            /// builtin app service reset progress.
            /// </summary>
            WAS_EVENT_BUILTIN_APP_SERVICE_RESET_PROGRESS = 501,

            /// <summary>
            /// builtin app service reset end.
            /// </summary>
            WAS_EVENT_BUILTIN_APP_SERVICE_RESET_END = 502,
        }

        /// <summary>
        /// Delegate For Install EventHandler.
        /// </summary>
        /// <param name="storeId">storeId.</param>
        /// <param name="type">Install Event Types<see cref="CallBackEventType"/>.</param>
        /// <param name="progress">Progress Percentage.</param>
        /// <param name="errorcode">see <see cref="ErrorCodeEnum"/>.</param>
        /// <param name="userData">UserData.</param>
        public delegate void InstallEventHandler(string storeId, AppManager.CallBackEventType type, int progress, AppManager.ErrorCodeEnum errorcode, IntPtr userData);

        /// <summary>
        /// Delegate For Builtin AppService Reset.
        /// </summary>
        /// <param name="type">Install Event Types<see cref="CallBackEventType"/>.</param>
        /// <param name="progress">Progress Percentage.</param>
        /// <param name="userData">UserData.</param>
        public delegate void BuiltinAppServiceResetHandler(AppManager.CallBackEventType type, int progress, IntPtr userData);

        /// <summary>
        /// Delegate For Request Store id.
        /// </summary>
        /// <param name="storeId">storeId.</param>
        /// <param name="appStatus">App status.</param>
        /// <param name="eTag">ETag.</param>
        /// <param name="userData">userData.</param>
        public delegate void RequestStoreidHandler(string storeId, AppManager.AppStatus appStatus, string eTag, IntPtr userData);

        /// <summary>
        /// Delegate for the app install states.
        /// </summary>
        /// <param name="storeId">storeId.</param>
        /// <param name="status">App install status.</param>
        /// <param name="userData">userData.</param>
        public delegate void AppInstallStatusHandler(string storeId, AppManager.AppInstallStatusEnum status, IntPtr userData);

        /// <summary>
        /// Delegate for the result of remove app user data.
        /// </summary>
        /// <param name="storeId">Store ID.</param>
        /// <param name="result">Result.</param>
        /// <param name="userData">User data.</param>
        public delegate void RequestRemoveAppUserDataHandler(string storeId, int result, IntPtr userData);

        /// <summary>
        /// Initializes a new instance of the <see cref="AppManager"/> class.
        /// </summary>
        public AppManager()
        {
            // The bridge is a single shared instance, so each AppManager adds its own forwarding
            // handlers to the same bridge events.
            this.bridge = Bridge.Instance;
            this.appDB = new AppDB();

            // The privilege is read only here. A change in privilege after construction is not
            // seen by this instance.
            AllowUse = PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform");

            // Forwards bridge sync results to this instance's SyncResultNotify. The
            // null-conditional invoke makes a result with no subscribers a no-op. These handlers
            // are never removed, so the shared bridge keeps this instance reachable.
            bridge.SyncResultNotify += new SyncEventHandler((object sender, SyncResultEventArgs eventArgs) =>
            {
                Log.Info(Tag, string.Format("Result = {0}", eventArgs.Result));
                SyncResultNotify?.Invoke(sender, eventArgs);
            });

            // Forwards the sync app list. Count comes from the bridge and is logged as received.
            bridge.SyncListNotify += new SyncListEventHandler((object sender, MgrListEventArgs eventArgs) =>
            {
                Log.Info(Tag, string.Format("SyncListNotify Count {0}", eventArgs.Count));
                SyncListNotify?.Invoke(sender, eventArgs);
            });

            // Forwards auto update results the same way as sync results.
            bridge.AutoUpdateResultNotify += new AutoUpdateEventHandler((object sender, AutoUpdateResultEventArgs eventArgs) =>
            {
                Log.Info(Tag, string.Format("Result = {0}", eventArgs.Result));
                AutoUpdateResultNotify?.Invoke(sender, eventArgs);
            });

            // Forwards the auto update app list. With no subscriber the list is dropped after
            // logging.
            bridge.AutoUpdateListNotify += new AutoUpdateListEventHandler((object sender, MgrListEventArgs eventArgs) =>
            {
                Log.Info(Tag, string.Format("AutoUpdateListNotify Count {0}", eventArgs.Count));
                AutoUpdateListNotify?.Invoke(sender, eventArgs);
            });
        }

        /// <summary>
        /// The event of sync.
        /// </summary>
        public event SyncEventHandler SyncResultNotify;
        /// <summary>
        /// The event of sync listener.
        /// </summary>
        public event SyncListEventHandler SyncListNotify;
        /// <summary>
        /// The event of auto update.
        /// </summary>
        public event AutoUpdateEventHandler AutoUpdateResultNotify;
        /// <summary>
        /// The event of auto update listen.
        /// </summary>
        public event AutoUpdateListEventHandler AutoUpdateListNotify;

        /// <summary>
        /// The event arguments is sync override Tizen.TV.DownloadableApplications.AppManager.SyncEventHandler(System.Object,Tizen.TV.DownloadableApplications.AppManager.SyncResultEventArgs).
        /// </summary>
        public class SyncResultEventArgs : EventArgs
        {
            /// <summary>
            /// store id.
            /// </summary>
            public string StoreId;

            /// <summary>
            /// Progress.
            /// </summary>
            public int Progress;

            /// <summary>
            /// <see cref="SyncResult"/>.
            /// </summary>
            public SyncResult Result;

            /// <summary>
            /// <see cref="ErrorCodeEnum"/>.
            /// </summary>
            public ErrorCodeEnum ErrorCode;

            /// <summary>
            /// user data.
            /// </summary>
            public IntPtr UserData;
        }

        /// <summary>
        /// async event for sync installation.
        /// </summary>
        /// <param name="sender"><see cref="sender"/>.</param>
        /// <param name="EventArgs"><see cref="SyncResultEventArgs"/>.</param>
        public delegate void SyncEventHandler(object sender, SyncResultEventArgs EventArgs);

        /// <summary>
        /// async event for get apps list.
        /// </summary>
        /// <param name="sender"><see cref="sender"/>.</param>
        /// <param name="EventArgs"><see cref="MgrListEventArgs"/>..</param>
        public delegate void SyncListEventHandler(object sender, MgrListEventArgs EventArgs);

        /// <summary>
        /// Manger List EventArgs.
        /// </summary>
        public class MgrListEventArgs : EventArgs
        {
            /// <summary>
            /// User Data.
            /// </summary>
            public IntPtr UserData;

            /// <summary>
            /// Apps List.
            /// </summary>
            public List<MgrAppInfo> AppsList;

            /// <summary>
            /// Apps Count.
            /// </summary>
            public uint Count;
        }

        /// <summary>
        /// The event arguments is sync override Tizen.TV.DownloadableApplications.AppManager.AutoUpdateEventHandler(System.Object,Tizen.TV.DownloadableApplications.AppManager.AutoUpdateResultEventArgs).
        /// </summary>
        public class AutoUpdateResultEventArgs : EventArgs
        {
            /// <summary>
            /// store id.
            /// </summary>
            public string StoreId;

            /// <summary>
            /// Progress.
            /// </summary>
            public int Progress;

            /// <summary>
            /// <see cref="AutoUpdateResult"/>.
            /// </summary>
            public AutoUpdateResult Result;

            /// <summary>
            /// <see cref="ErrorCodeEnum"/>.
            /// </summary>
            public ErrorCodeEnum ErrorCode;

            /// <summary>
            /// User Data.
            /// </summary>
            public IntPtr UserData;
        }

        /// <summary>
        /// async event for sync installation.
        /// </summary>
        /// <param name="sender"><see cref="sender"/>.</param>
        /// <param name="EventArgs"><see cref="AutoUpdateResultEventArgs"/>.</param>
        public delegate void AutoUpdateEventHandler(object sender, AutoUpdateResultEventArgs EventArgs);

        /// <summary>
        /// async event for get apps list.
        /// </summary>
        /// <param name="sender"><see cref="sender"/>.</param>
        /// <param name="EventArgs"><see cref="MgrListEventArgs"/>.</param>
        public delegate void AutoUpdateListEventHandler(object sender, MgrListEventArgs EventArgs);

        /// <summary>
        /// <see cref="ErrorCodeEnum"/>. define all the errors.
        /// </summary>
        public enum ErrorCodeEnum : uint
        {
            /// <summary>
            /// None Error.
            /// </summary>
            ErrNone = 0,

            /// <summary>
            /// Err mount.
            /// </summary>
            ErrMount = 10,

            /// <summary>
            /// Err un mount.
            /// </summary>
            ErrUMount = 11,

            /// <summary>
            /// Err Copy file.
            /// </summary>
            ErrCopy = 12,

            /// <summary>
            /// Err Move file.
            /// </summary>
            ErrMove = 13,

            /// <summary>
            /// Err remove file or dectory.
            /// </summary>
            ErrRemove = 14,

            /// <summary>
            /// Err invalid input param.
            /// </summary>
            ErrInputParameter = 15,

            /// <summary>
            /// Err file not exist.
            /// </summary>
            ErrFileNotExist = 16,

            /// <summary>
            /// err dectory not exist.
            /// </summary>
            ErrDirNotExist = 17,

            /// <summary>
            /// err Create dectory.
            /// </summary>
            ErrCreateDir = 18,

            /// <summary>
            /// err Create dectory.
            /// </summary>
            ErrCreateFile = 19,

            /// <summary>
            /// Err Input or output.
            /// </summary>
            ErrIO = 20,

            /// <summary>
            /// the specific err for opena pi request app info.
            /// </summary>
            ErrOpenAPIRequestAppDLDInfo = 52,

            /// <summary>
            /// the specific err for reqyest by app in message.
            /// </summary>
            ErrOpenAPIReqestAppIDByRuntitle = 53,

            /// <summary>
            /// the specific err for openAPI icon url is not exist.
            /// </summary>
            ErrOpenAPIAckIconUrlEmpty = 55,

            /// <summary>
            /// the specific err for openAPI app url is not exist.
            /// </summary>
            ErrOpenAPIAckAppUrlEmpty = 56,

            /// <summary>
            /// the specific err for openAPI license  is not exist.
            /// </summary>
            ErrOpenAPIAckLicenseEmpty = 57,

            /// <summary>
            /// the specific err for openAPI checksum is not exist.
            /// </summary>
            ErrOpenAPIAckChecksumEmpty = 58,

            /// <summary>
            /// the specific err for openAPI ACK country is not supported.
            /// </summary>
            ErrOpenAPIAckCountryNotSupport = 59,

            /// <summary>
            /// the specific err for openAPI ACK format error.
            /// </summary>
            ErrOPenAPIAckFormat = 60,

            /// <summary>
            /// the specific err for openAPI ICON type format error.
            /// </summary>
            ErrOPenAPIIconFormat = 61,

            /// <summary>
            /// the specific err for download panel icon.
            /// </summary>
            ErrDownloadPanelIcon = 100,

            /// <summary>
            /// the specific err for download first screen icon.
            /// </summary>
            ErrDownloadFirstscreenIcon,

            /// <summary>
            /// the specific err for download app file .
            /// </summary>
            ErrDownloadApp,

            /// <summary>
            /// the specific err for cancel in down load app .
            /// </summary>
            ErrDownloadCanceled,

            /// <summary>
            /// the specific err for  app type is not supported.
            /// </summary>
            ErrAppPkgTypeNotSupport = 110,

            /// <summary>
            /// the specific err for app is not supported to install by usb.
            /// </summary>
            ErrAppNotSupportUsbInstall = 111,

            /// <summary>
            /// the specific err Invalid usb dectoruy.
            /// </summary>
            ErrInvalidUsbDir = 112,

            /// <summary>
            /// the specific err for checksum.
            /// </summary>
            ErrInvalidChecksum = 113,

            /// <summary>
            /// the specific err for app is in installing.
            /// </summary>
            ErrAppIsInstalling = 114,

            /// <summary>
            /// the specific err for disk is not left enough to install this app.
            /// </summary>
            ErrDiskSpaceNotEnough = 116,

            /// <summary>
            /// the specific err for adk or app version is not changed.
            /// </summary>
            ErrAppVersionNotChanged = 117,

            /// <summary>
            /// the specific err for pkgmgr fail ro call app install.
            /// </summary>
            ErrInstallAppFailedByPkgmgr = 118,

            /// <summary>
            /// the specific err for app package is not right.
            /// </summary>
            ErrInvalidAppPackage = 119,

            /// <summary>
            /// the specific err for pkgmgr app info is fail.
            /// </summary>
            ErrSaveAppInfo = 120,

            /// <summary>
            /// the specific err for app is not romoved.
            /// </summary>
            ErrAppNotRemovable = 131,

            /// <summary>
            /// the specific err for app is not installed.
            /// </summary>
            ErrAppIsNotInstalled = 132,

            /// <summary>
            /// the specific err for all app sync.
            /// </summary>
            ErrAppSyncNetworkError = 200,

            /// <summary>
            /// the specific err for all app sync.
            /// </summary>
            ErrAppSyncSmarthubReset,

            /// <summary>
            /// the specific err for all app sync.
            /// </summary>
            ErrAppSyncCreateThreadError,

            /// <summary>
            /// the specific err for all app sync.
            /// </summary>
            ErrAppSyncAtokenError,

            /// <summary>
            /// the specific err for all app sync.
            /// </summary>
            ErrAppSyncRequestMultiInfoError,

            /// <summary>
            /// the specific err for get db status Error.
            /// </summary>
            ErrAppSyncGetDBStatusError,

            /// <summary>
            /// the specific err for all app sync.
            /// </summary>
            ErrAppSyncEnvrionmentNotReady,

            /// <summary>
            /// the specific err for all app sync.
            /// </summary>
            ErrAppSyncAllAppFailedInstall,

            /// <summary>
            /// the specific err for RM restore.
            /// </summary>
            ErrRMRestoreNetworkError = 210,

            /// <summary>
            /// the specific err for RM restore.
            /// </summary>
            ErrRMRestoreInstallFailed,

            /// <summary>
            /// the specific err for RM restore.
            /// </summary>
            ErrRMRestoreAlreadyDoing,

            /// <summary>
            /// the specific err for RM restore.
            /// </summary>
            ErrRMRestoreOthers,

            /// <summary>
            /// the specific err for RM restore failed by sync environment is not ready.
            /// </summary>
            ErrRMRestoreSyncEnvironmentIsNotReady,

            /// <summary>
            /// the specific err for Appp DRM license request.
            /// </summary>
            ErrAppDRMGenerateLicenseRequest = 300,

            /// <summary>
            /// the specific err for Appp DRM license install.
            /// </summary>
            ErrAppDRMInstallLicenseFile,

            /// <summary>
            /// the specific err for launch web app framework failed.
            /// </summary>
            ErrActiveWebApp = 314,

            /// <summary>
            /// the specific err for kill web app framework failed.
            /// </summary>
            ErrDeactiveWebApp = 315,

            /// <summary>
            /// the specific err for pkgmgr create handler.
            /// </summary>
            ErrPkgmgrNewClient = 330,

            /// <summary>
            /// the specific err for pkgmgr request install in TV.
            /// </summary>
            ErrPkgmgrRequestInstallInTV,

            /// <summary>
            /// the specific err for pkgmgr request install in USB.
            /// </summary>
            ErrPkgmgrRequestInstallInUSB,

            /// <summary>
            /// the specific err for pkgmgr request uninstall.
            /// </summary>
            ErrPkgmgrRequestUninstall,

            /// <summary>
            /// the specific err for return false.
            /// </summary>
            ErrSyncReturnFalse = 400,
        }

        /// <summary>
        /// Auto update the apps.
        /// </summary>
        /// <param name="usedata">user data.</param>
        public void AppSync(IntPtr usedata)
        {
            // AppSync reports a native failure through the sync result handler instead of
            // throwing. Only the privilege check throws here.
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "Start to AppSync");

            // The list handler and result handler are the bridge's delegates. usedata goes to
            // native code unchanged and comes back in the callbacks.
            int ret = Interop.WASManagerAPI.WASAppSync_0(this.bridge.synclisthandler, this.bridge.syncResulthandler, usedata);

            if (ret != 0)
            {
                Log.Error(Tag, string.Format("Call appSync fail, res {0}", ret));
                // A nonzero return means the request never started. The bridge result handler is
                // called synchronously with an empty store id, progress 0,
                // WAS_EVENT_APP_SYNC_FAILED and ErrSyncReturnFalse (400). The caller therefore
                // sees the failure on the same path as asynchronous results.
                this.bridge.syncResulthandler("", Interop.CallBackType.WAS_EVENT_APP_SYNC_FAILED, 0, (int)ErrorCodeEnum.ErrSyncReturnFalse, usedata);
            }
            else
            {
                Log.Info(Tag, "Call appSync successfully");
            }
        }

        /// <summary>
        /// Install the app.
        /// </summary>
        /// <param name="installControl">Install Information.</param>
        /// <param name="InstallEventNotify">install event.</param>
        public void Install(InstallControl installControl, InstallEventHandler InstallEventNotify)
        {
            // callbackid stays 0 unless the bridge returns a new id for this handler.
            int res = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            var id = new Interop.WASManagerAPI.was_app_id_s();

            // Id is either a store id or a run title. The type field below tells native code which
            // one it is.
            id.id = installControl.Id;
            // Only TypeId maps to WAS_APP_ID. Every other TypeEnum value is sent as a run title.
            if (installControl.type == InstallControl.TypeEnum.TypeId)
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_ID;
            }
            else
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_RUNTITLE;
            }

            // Only the registration is under the lock. The native request below runs outside it,
            // so callbacks can arrive while other threads register.
            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, installControl.UserData, Bridge.TypeInstall.TypeInstallUninstall);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // The callback id is passed as the native user data pointer. The bridge's install
            // handler gets it back with each event and can match the stored handler. If
            // registration threw ArgumentException, the id passed is 0.
            res = Interop.WASManagerAPI.WASInstallWebApp_0(id, installControl.PkgPath, installControl.InstallPath, bridge.installhandler, (IntPtr)callbackid);

            // A nonzero result means the request was not accepted. The handler stays registered,
            // but no events are expected for this request.
            if (res != 0)
            {
                Log.Error(Tag, string.Format("id = {0}, PkgPath {1}, InstallPath {2} call install api fail, res {3}", id.id, installControl.PkgPath, installControl.InstallPath, res));
                throw new DownLoadableAppException("send install " + id.id + " request to webappservice module fail, install path = " + installControl.InstallPath + ", pkg path = " + installControl.PkgPath + ", res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("id = {0}, PkgPath {1}, InstallPath {2}, call install api OK", id.id, installControl.PkgPath, installControl.InstallPath));
            }
        }

        /// <summary>
        /// Cancel download the app.
        /// </summary>
        /// <param name="installControl">Install Control.</param>
        /// <param name="InstallEventNotify">The event of cancel installed.</param>
        public void CancelDownload(InstallControl installControl, InstallEventHandler InstallEventNotify)
        {
            // Cancel registers a handler like Install, so the cancel outcome arrives as install
            // events on this handler.
            int res = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            var id = new Interop.WASManagerAPI.was_app_id_s();

            id.id = installControl.Id;
            // Same id mapping as Install: only TypeId is sent as an app id.
            if (installControl.type == InstallControl.TypeEnum.TypeId)
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_ID;
            }
            else
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_RUNTITLE;
            }

            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, installControl.UserData, Bridge.TypeInstall.TypeInstallUninstall);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // The cookie routes the cancel events to the handler stored above, or carries 0 when
            // registration was rejected.
            res = Interop.WASManagerAPI.WASCancelInstallWebApp_0(id, bridge.installhandler, (IntPtr)callbackid);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("id = {0} call cancel download api fail, res = {1}", id.id, res));
                throw new DownLoadableAppException("Send cancel download " + id.id + " request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("id = {0} call cancel download api ok", id.id));
            }
        }

        /// <summary>
        /// Uninstall the app.
        /// </summary>
        /// <param name="installControl">Install Control.</param>
        /// <param name="InstallEventNotify">The event of uninstall.</param>
        public void Uninstall(InstallControl installControl, InstallEventHandler InstallEventNotify)
        {
            // Uninstall uses the same registration type as Install, so both share one event
            // handler path in the bridge.
            int res = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            var id = new Interop.WASManagerAPI.was_app_id_s();

            id.id = installControl.Id;
            if (installControl.type == InstallControl.TypeEnum.TypeId)
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_ID;
            }
            else
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_RUNTITLE;
            }

            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, installControl.UserData, Bridge.TypeInstall.TypeInstallUninstall);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // IsForced selects the force uninstall native call. Both branches pass the same
            // handler and cookie and report failure the same way.
            if (installControl.IsForced)
            {
                // Forced path. A nonzero result throws with the native code in the message.
                res = Interop.WASManagerAPI.WASForceUninstallWebApp_0(id, bridge.installhandler, (IntPtr)callbackid);

                if (res != 0)
                {
                    Log.Error(Tag, string.Format("id = {0} call force uninstall api fail, res = {1}", id.id, res));
                    throw new DownLoadableAppException("Send force uninstall " + id.id + " request to webappservice module fail, res = " + res);
                }
                else
                {
                    Log.Info(Tag, string.Format("id = {0} call force uninstall api ok", id.id));
                }
            }
            else
            {
                // Normal uninstall path.
                res = Interop.WASManagerAPI.WASUninstallWebApp_0(id, bridge.installhandler, (IntPtr)callbackid);

                if (res != 0)
                {
                    Log.Error(Tag, string.Format("id = {0} call uninstall api fail, res = {1}", id.id, res));
                    throw new DownLoadableAppException("Send uninstall" + id.id + " request to webappservice module fail, res = " + res);
                }
                else
                {
                    Log.Info(Tag, string.Format("id = {0} call uninstall api ok", id.id));
                }
            }
        }

        /// <summary>
        /// Update the app.
        /// </summary>
        /// <param name="installControl">Install Control.</param>
        /// <param name="InstallEventNotify">The event of update the app.</param>
        public void Update(InstallControl installControl, InstallEventHandler InstallEventNotify)
        {
            // Update goes through the same install handler and registration type as Install. Only
            // the native entry point differs.
            int res = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            var id = new Interop.WASManagerAPI.was_app_id_s();

            id.id = installControl.Id;
            if (installControl.type == InstallControl.TypeEnum.TypeId)
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_ID;
            }
            else
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_RUNTITLE;
            }

            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, installControl.UserData, Bridge.TypeInstall.TypeInstallUninstall);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // No package or install path is passed. Native code is given only the id.
            res = Interop.WASManagerAPI.WASUpdateWebApp_0(id, bridge.installhandler, (IntPtr)callbackid);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("id = {0} call update api fail, res = {1}", id.id, res));
                throw new DownLoadableAppException("Send update " + id.id + " request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("id = {0} call update api ok", id.id));
            }
        }

        /// <summary>
        /// Multi Uninstall.
        /// </summary>
        /// <param name="storeIds">Store Ids.</param>
        /// <param name="count">Uninstall apps count.</param>
        /// <param name="InstallEventNotify">The event of multi-uninstall.</param>
        /// <param name="UserData">The user data.</param>
        public void MultiUninstall(string[] storeIds, int count, InstallEventHandler InstallEventNotify, IntPtr UserData)
        {
            // Batch uninstall registers under the multi type, so its events are kept apart from
            // single install and uninstall handlers.
            int res = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, UserData, Bridge.TypeInstall.TypeMultiInstallUninstall);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // count is passed as given. The length of storeIds is not consulted here.
            res = Interop.WASManagerAPI.WASMultiUninstallWebApp_0(storeIds, count, bridge.installhandler, (IntPtr)callbackid);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call multi uninstall api fail, storeids = {0}, res = {1}", storeIds, res));
                throw new DownLoadableAppException("Send multi uninstall " + storeIds + " request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call multi uninstall api ok"));
            }
        }

        /// <summary>
        /// Cancel Multi uninstall.
        /// </summary>
        /// <param name="InstallEventNotify">The event of multi uninstall.</param>
        /// <param name="UserData">The user data.</param>
        public void CancelMultiUninstall(InstallEventHandler InstallEventNotify, IntPtr UserData)
        {
            // Cancel uses the same multi registration type as MultiUninstall, so cancel events and
            // the original batch events go through the same bridge path.
            int res = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, UserData, Bridge.TypeInstall.TypeMultiInstallUninstall);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // No store ids are passed. The cancel applies to the batch operation as a whole.
            res = Interop.WASManagerAPI.WASCancelMultiUninstallWebApp_0(bridge.installhandler, (IntPtr)callbackid);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call cancel multi uninstall api fail, res {0}", res));
                throw new DownLoadableAppException("Send cancel multi uninstall request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call cancel multi uninstall api ok"));
            }
        }

        /// <summary>
        /// Monitor install.
        /// </summary>
        /// <param name="installControl">Install Control.</param>
        /// <param name="InstallEventNotify">The event of monitor install.</param>
        public void MonitorInstall(InstallControl installControl, InstallEventHandler InstallEventNotify)
        {
            // Monitoring attaches a handler to an install already in progress, so no package path
            // is sent.
            int res = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            var id = new Interop.WASManagerAPI.was_app_id_s();

            id.id = installControl.Id;
            if (installControl.type == InstallControl.TypeEnum.TypeId)
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_ID;
            }
            else
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_RUNTITLE;
            }

            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, installControl.UserData, Bridge.TypeInstall.TypeMonitor);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            res = Interop.WASManagerAPI.WASMonitorWebAppInstallStatus_0(id, bridge.installhandler, (IntPtr)callbackid);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("id {0} call monitor install api fail, res {1}", id.id, res));
                throw new DownLoadableAppException("Send monitor install " + id.id + " request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("id {0} call monitor install api ok", id.id));
            }
        }

        /// <summary>
        /// Cancel Monitor install.
        /// </summary>
        /// <param name="installControl">Install Control.</param>
        public void CancelMonitorInstall(InstallControl installControl)
        {
            // No callback is registered or released here. Only the native monitor for this id is
            // removed.
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            var id = new Interop.WASManagerAPI.was_app_id_s();
            int res = 0;
            id.id = installControl.Id;
            if (installControl.type == InstallControl.TypeEnum.TypeId)
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_ID;
            }
            else
            {
                id.type = Interop.WASManagerAPI.was_app_id_type_e.WAS_APP_RUNTITLE;
            }

            // Takes only the id, so the monitor is matched by id and type alone.
            res = Interop.WASManagerAPI.WASUnmonitorWebAppInstallStatus_0(id);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("id {0} call cancel monitor install api fail, res {1}", id.id, res));
                throw new DownLoadableAppException("Send cancel monitor install " + id.id + " request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("id {0} call cancel monitor install api ok", id.id));
            }
        }

        /// <summary>
        /// Get install apps.
        /// </summary>
        /// <returns>Installed ids.</returns>
        public List<InstallingApp> GetInstallingApps()
        {
            // Created before the privilege check. A denied caller still gets an exception, not an
            // empty list.
            var appsList = new List<InstallingApp>();

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            int count = 0;
            IntPtr appids = IntPtr.Zero;
            // Stride used to walk the native array. With a struct size of 24, element i is read at
            // appids + 24 * i.
            long size = Marshal.SizeOf<Interop.WASManagerAPI.was_installing_app_s>();
            int res = 0;

            // Native code returns a pointer to a contiguous array and its element count.
            res = Interop.WASManagerAPI.WASGetInstallingApps_0(out appids, out count);

            if (res != 0)
            {
                // Reset only for consistency. The exception below ends the method, so the value is
                // not returned.
                count = 0;
                Log.Error(Tag, string.Format("Call get installing api fail, res {0}", res));
                throw new DownLoadableAppException("Send get installing app request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call get installing api ok, struct size {0}, installing app count {1}", size, count));
                // A count of 0 yields an empty list without reading the pointer.
                for (int i = 0; i < count; ++i)
                {
                    // A null pointer with a nonzero count stops the walk. The list returned then
                    // holds only the elements read before it.
                    if (IntPtr.Zero != appids)
                    {
                        /* Copy C structures to Managed Structures */
                        var info = Marshal.PtrToStructure<Interop.WASManagerAPI.was_installing_app_s>(appids);

                        var v = new InstallingApp();
                        v.Id = info.app_id;
                        v.Title = info.app_title;
                        // Any nonzero native flag becomes true.
                        v.IsHiddenInstall = Convert.ToBoolean(info.is_hidden_install);

                        /* Store converted value in a list */
                        appsList.Add(v);

                        /* increment the pointer by size of bytes */
                        appids = new IntPtr(appids.ToInt64() + size);
                    }
                    else
                    {
                        Log.Error(Tag, "installing applist is NULL, count " + count.ToString());
                        break;
                    }
                }
            }

            // Both counts are logged. They differ when the walk stops early on a null pointer.
            Log.Info(Tag, string.Format("Call get installing api out, out count from was module {0}, installing apps list count {1}", count, appsList.Count));
            return appsList;
        }

        /// <summary>
        /// Get Device needMemoryfor operationtype.
        /// </summary>
        /// <param name="type">App Types define in <see cref="NeedMemoryType"/>.</param>
        /// <param name="size">NeedMemory.</param>
        [Obsolete("GetDeviceNeedMemoryForOperation is deprecated, Please use GetDeviceNeedMemoryForOperation(NeedMemoryType type, out List<DeviceNeedMemory> memoryList, out int deviceCount) instead.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void GetDeviceNeedMemoryForOperation(NeedMemoryType type, out int size)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            // NeedMemoryType is cast by numeric value, so its values 0 to 4 must match the native
            // operation type enum.
            var v = (Interop.WASManagerAPI.was_apps_operation_type_e)type;
            IntPtr ptr = IntPtr.Zero;

            Log.Info(Tag, string.Format("GetDeviceNeedMemoryForOperation in"));
            // The single int out parameter of the native call receives what the newer overload
            // treats as the device count. The returned array pointer is ignored here.
            int res = Interop.WASManagerAPI.WASGetDeviceNeedMemoryForOperation_0(v, out ptr, out size);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call get device need memory api fail, type {0}, res {1}", v, res));
                throw new DownLoadableAppException("Send get device need memory request to webappservice module fail, type = " + v + " res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call get device need memory api ok"));
                // The logged value is the native count output, reported here as NeedMemory.
                Log.Info(Tag, string.Format("NeedMemory {0}", size));
            }
        }

        /// <summary>
        /// Get Device needMemory for operationtype.
        /// </summary>
        /// <param name="type">App Types define in <see cref="NeedMemoryType"/>.</param>
        /// <param name="memoryList">Device's Need Memory.</param>
        /// <param name="deviceCount">Device Count.</param>
        public void GetDeviceNeedMemoryForOperation(NeedMemoryType type, out List<DeviceNeedMemory> memoryList, out int deviceCount)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            var v = (Interop.WASManagerAPI.was_apps_operation_type_e)type;
            IntPtr ptr = IntPtr.Zero;

            Log.Info(Tag, string.Format("GetDeviceNeedMemoryForOperation in"));
            // deviceCount comes straight from native code and bounds the walk below.
            int res = Interop.WASManagerAPI.WASGetDeviceNeedMemoryForOperation_0(v, out ptr, out deviceCount);

            if (res != 0)
            {
                // Zeroed before throwing. The caller's out variable is never read after an
                // exception here.
                deviceCount = 0;
                Log.Error(Tag, string.Format("Call get device need memory api fail, type {0}, res {1}", v, res));
                throw new DownLoadableAppException("Send get device need memory request to webappservice module fail, type = " + v + " res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call get device need memory api ok"));
            }

            // The list is built only after a successful call, so a failed call never hands back a
            // partly filled list.
            memoryList = new List<DeviceNeedMemory>();
            // Stride per element. With a struct size of 16 and a device count of 3, entries start
            // at ptr, ptr + 16 and ptr + 32.
            long size = Marshal.SizeOf<Interop.WASManagerAPI.was_device_need_memory_s>();
            Log.Info(Tag, string.Format("structSize {0} deviceCount {1}", size, deviceCount));
            for (int i = 0; i < deviceCount; ++i)
            {
                // A null array with a nonzero count stops early and returns only the entries read
                // so far.
                if (IntPtr.Zero != ptr)
                {
                    /* Copy C structures to Managed Structures */
                    var info = Marshal.PtrToStructure<Interop.WASManagerAPI.was_device_need_memory_s>(ptr);
                    memoryList.Add(new DeviceNeedMemory(info));

                    /* increment the pointer by size of bytes */
                    ptr = new IntPtr(ptr.ToInt64() + size);
                }
                else
                {
                    Log.Error(Tag, "device_need_memory_list is NULL, device count " + deviceCount.ToString());
                    break;
                }
            }
            Log.Info(Tag, string.Format("GetDeviceNeedMemoryForOperation end"));
        }

        /// <summary>
        /// It represents the device need memmory serial type.
        /// </summary>
        public class DeviceNeedMemory
        {
            /// <summary>
            /// Devices' Path.
            /// </summary>
            public string DevicePath
            {
                get; internal set;
            }

            /// <summary>
            /// It represents the device needed memory.
            /// </summary>
            public string NeedMemory
            {
                get; internal set;
            }

            /// <summary>
            /// Internal, so instances are built only from native structures marshalled by this
            /// class.
            /// </summary>
            internal DeviceNeedMemory(Interop.WASManagerAPI.was_device_need_memory_s memory)
            {
                DevicePath = memory.device_path;
                // NeedMemory is kept as the native string, with no numeric conversion.
                NeedMemory = memory.need_memory;
            }
        }

        /// <summary>
        /// It gets auto update status.
        /// <seealso cref="AutoUpdateStatus"/>
        /// </summary>
        /// <param name="Status">The status of apps auto update<see cref="AutoUpdateStatus"/>.</param>
        public void GetAppAutoUpdateStatus(out AutoUpdateStatus Status)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Interop.WASManagerAPI.was_auto_update_status_e type;

            Log.Info(Tag, string.Format("GetAppAutoUpdateStatus in"));

            // The native status is read as its own enum and converted after the check.
            int res = Interop.WASManagerAPI.WASGetAppAutoUpdateStatus_0(out type);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call get update status  api fail, res = {0}", res));
                throw new DownLoadableAppException("Send get update status request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call get update status api ok"));
            }
            // Converted by numeric value, so the native order must match Init, Start, Complete,
            // Fail_Other, Fail_Memory_Full. An unknown native value passes through as an undefined
            // member.
            Status = (AutoUpdateStatus)type;
            Log.Info(Tag, string.Format("Update status {0}", Status));
        }

        /// <summary>
        /// Monitor Auto Update.
        /// </summary>
        /// <param name="usedata">UserData.</param>
        public void MonitorAppAutoUpdate(IntPtr usedata)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "MonitorAppAutoUpdate in");

            int res = 0;

            // Monitoring uses the bridge's auto update list and result handlers, which feed
            // AutoUpdateListNotify and AutoUpdateResultNotify through the constructor's
            // forwarders.
            res = Interop.WASManagerAPI.WASMonitorAppAutoUpdate_0(this.bridge.autoupdate_listhandler, this.bridge.autoupdate_resulthandler, usedata);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call monitor auto update api fail, res = {0}", res));
                throw new DownLoadableAppException("Send monitor auto update rquest to Webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call monitor auto update api ok"));
            }
        }

        /// <summary>
        /// Auto Update the apps.
        /// </summary>
        public void AppAutoUpdate()
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "AppAutoUpdate in");

            int res = 0;

            // Only starts auto update. Progress arrives through the monitor handlers, so
            // MonitorAppAutoUpdate must be called first for results to be seen.
            res = Interop.WASManagerAPI.WASAppAutoUpdate_0();

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call auto update api fail, res = {0}", res));
                throw new DownLoadableAppException("Send auto update rquest to Webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call auto update api ok"));
            }
        }

        /// <summary>
        /// User Guid messge.
        /// </summary>
        /// <param name="message">Guild message.</param>
        public void GetSCTGuideMessage(out string message)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            Log.Info(Tag, "GetSCTGuideMessage in");

            int res = 0;

            // message is assigned by the native call even when it fails, since the out argument is
            // filled before the check.
            res = Interop.WASManagerAPI.WASSCTGuideMessageString_0(out message);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call get sct guide message api fail, res {0} ", res));
                throw new DownLoadableAppException("Send sct guide message rquest to Webappservice module fail, res = " + res);
            }
            else
            {
                // The message text is written to the log in full.
                Log.Info(Tag, string.Format("Call get sct guide message api ok message {0}", message));
            }
        }

        /// <summary>
        /// Sct diagnose message.
        /// </summary>
        /// <param name="message">Diagnose messge.</param>
        /// <param name="result">Test result.</param>
        public void GetSCTDiagnoseMessage(out string message, out int result)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            Log.Info(Tag, "GetSCTDiagnoseMessage in");

            int res = 0;

            // Both outputs are assigned by the native call whatever its result.
            res = Interop.WASManagerAPI.WASSCTDiagnoseString_0(out message, out result);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call get sct diagnose message api fail, res = {0} ", res));
                throw new DownLoadableAppException("Send sct diagnose message rquest to Webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call get sct diagnose message api ok message {0} result {1}", message, result));
            }
        }

        /// <summary>
        /// Emgs info.
        /// </summary>
        public class DebugInfo
        {
            /// <summary>
            /// It represents app database status.
            /// </summary>
            public string AppsDBStatus
            {
                get; internal set;
            }

            /// <summary>
            /// It represents network adapter status.
            /// </summary>
            public string NetworkStatus
            {
                get; internal set;
            }

            /// <summary>
            /// It represents hubside URL status.
            /// </summary>
            public string HubsiteStatus
            {
                get; internal set;
            }

            /// <summary>
            /// It represents up database and app sync status.
            /// </summary>
            public string SyncStatus
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of server type.
            /// </summary>
            public string ServerType
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of duid.
            /// </summary>
            public string Duid
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of country.
            /// </summary>
            public string Country
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of modlel id.
            /// </summary>
            public string ModelId
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of mac addres.
            /// </summary>
            public string Mac
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of firmware version.
            /// </summary>
            public string FirmwareVer
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of sef version.
            /// </summary>
            public string SefVer
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of wp baseline.
            /// </summary>
            public string WPBaseline
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of local time.
            /// </summary>
            public string LocalTime
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of product type.
            /// </summary>
            public string ProductType
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of category type.
            /// </summary>
            public string CategoryType
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of chip info.
            /// </summary>
            public string ChipInfo
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of lineup.
            /// </summary>
            public string Lineup
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of local set.
            /// </summary>
            public string LocalSet
            {
                get; internal set;
            }

            /// <summary>
            /// It represents infomation of web runtime database.
            /// </summary>
            public string WebRunTimeDataBase
            {
                get; internal set;
            }

            /// <summary>
            /// It represents web app failed to lauch.
            /// </summary>
            public string WebAppLaunchFail
            {
                get; internal set;
            }

            /// <summary>
            /// Internal. It checks the privilege again on every construction, independent of the
            /// AllowUse flag on any AppManager instance.
            /// </summary>
            internal DebugInfo(Interop.WASManagerAPI.was_debug_info_s tinfo)
            {
                if (!PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform"))
                {
                    throw new DownLoadableAppException("Only allowed for platform level privileged app");
                }
                // Each property is copied once from the native structure. The setters are
                // internal, so callers see a snapshot.
                AppsDBStatus = tinfo.apps_db_status;
                NetworkStatus = tinfo.networks_status;
                HubsiteStatus = tinfo.hubsite_status;
                SyncStatus = tinfo.sync_status;
                ServerType = tinfo.server_type;
                Duid = tinfo.duid;
                Country = tinfo.country;
                ModelId = tinfo.model_id;
                // Device identifiers such as the DUID and MAC are copied into the public object as
                // given.
                Mac = tinfo.mac_addr;
                FirmwareVer = tinfo.firmware_version;
                SefVer = tinfo.sef_version;
                WPBaseline = tinfo.wp_baseline;
                LocalTime = tinfo.local_time;
                ProductType = tinfo.product_type;
                CategoryType = tinfo.category_type;
                ChipInfo = tinfo.chip_info;
                Lineup = tinfo.lineup_model;
                LocalSet = tinfo.local_set;
                WebRunTimeDataBase = tinfo.wrt_db;
                WebAppLaunchFail = tinfo.webapp_launchfail;
            }
        }

        /// <summary>
        /// Get sct info.
        /// </summary>
        /// <returns>SCT TV info.</returns>
        public DebugInfo GetDebugInfo()
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "WASGetDebugInfo_0 in");

            Interop.WASManagerAPI.was_debug_info_s tinfo;

            int res = 0;

            // The structure is filled by native code. It is wrapped only after a zero result.
            res = Interop.WASManagerAPI.WASGetDebugInfo_0(out tinfo);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call get debug info api fail, res {0}", res));
                throw new DownLoadableAppException("Send debug info rquest to Webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call get debug info api ok "));
            }

            // Construction re-runs the privilege check, so this path checks the privilege twice.
            return new DebugInfo(tinfo);
        }

        /// <summary>
        /// Request app id by runtitle.
        /// </summary>
        /// <param name="runTitle">Run title.</param>
        /// <param name="eTag">ETag string.</param>
        /// <param name="storeIdEventNotify">Request storeId handler.</param>
        /// <param name="userData">User data passed to the callback.</param>
        /// <returns>True on success, false on failure.</returns>
        public bool RequestStoreidByRuntitle(string runTitle, string eTag, RequestStoreidHandler storeIdEventNotify, IntPtr userData)
        {
            int ret = 0;
            uint callbackid = 0;

            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            lock (_locker)
            {
                // Uses a separate registration from install handlers, so storeid replies reach a
                // RequestStoreidHandler.
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreRequestStoreidCallBack(storeIdEventNotify, userData);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // The cookie identifies the stored handler. If registration threw ArgumentException, 0
            // is passed.
            ret = Interop.WASManagerAPI.WASRequestappidByRuntitle_0(runTitle, eTag, bridge.requeststoreidhandler, (IntPtr)callbackid);

            if (ret != 0)
            {
                Log.Error(Tag, string.Format("runTitle = {0}, eTag {1}, call request storeid by runtitle api fail, res {2}", runTitle, eTag, ret));
                // Unlike the install operations, a native failure here is reported as false, not
                // thrown.
                return false;
            }
            else
            {
                Log.Info(Tag, string.Format("runTitle = {0}, eTag {1} call install api OK", runTitle, eTag));
                return true;
            }
        }

        /// <summary>
        /// Request builtin app service reset.
        /// </summary>
        /// <param name="BuiltinResetEventNotify">Builtin app servicle notify.</param>
        /// <param name="userData">User data.</param>
        public void BuiltinAppServiceReset(BuiltinAppServiceResetHandler BuiltinResetEventNotify, IntPtr userData)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "BuiltinAppServiceReset");

            uint callbackid = 0;

            lock (_locker)
            {
                // Reset handlers have their own registration kind in the bridge.
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreBuiltinServiceResetCallBack(BuiltinResetEventNotify, userData);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // Reset progress is reported through the bridge's reset handler with the cookie above.
            int ret = Interop.WASManagerAPI.WASBuiltinAppServiceReset_0(this.bridge.builtinAppServiceResethandler, (IntPtr)callbackid);

            // The raw native result is logged before it is checked.
            Log.Info(Tag, ret.ToString());

            if (ret != 0)
            {
                Log.Error(Tag, string.Format("Call builtin app service reset api fail, res {0}", ret));
                throw new DownLoadableAppException("Send builtin app service reset to Webappservice module fail, res = " + ret);
            }
            else
            {
                Log.Info(Tag, string.Format("Call builtin app service reset api ok "));
            }
        }

        /// <summary>
        /// Install app by content share request.
        /// </summary>
        /// <param name="installRequest">App control for install.</param>
        /// <param name="InstallEventNotify">Install Event delegate.</param>
        /// <param name="userData">User data.</param>
        public void InstallApp(AppControl installRequest, InstallEventHandler InstallEventNotify, IntPtr userData)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            Log.Info(Tag, "InstallApp");

            uint callbackid = 0;

            lock (_locker)
            {
                try
                {
                    // The handler is registered as an install type, so content share installs
                    // share the install event path with Install.
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, userData, Bridge.TypeInstall.TypeInstallUninstall);
                }
                catch (ArgumentException)
                {
                    // Callback already registered, use the already generated cookie
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // The AppControl's safe handle is passed, so installRequest must not be disposed
            // before this call returns.
            int ret = Interop.WASManagerAPI.WASInstallApp_0(installRequest.SafeAppControlHandle, this.bridge.installhandler, (IntPtr)callbackid);
            Log.Info(Tag, ret.ToString());
            if (ret != 0)
            {
                // ApplicationId is logged as the store id for this request.
                Log.Error(Tag, string.Format("StoreId = {0} call install app fail, res = {1}", installRequest.ApplicationId, ret));
                throw new DownLoadableAppException("Send install " + installRequest.ApplicationId + " request to webappservice module fail, res = " + ret);
            }
            else
            {
                Log.Info(Tag, string.Format("StoreId = {0} call install ok", installRequest.ApplicationId));
            }
        }

        /// <summary>
        /// Uninstall app by content share requst.
        /// </summary>
        /// <param name="installRequest">App control for uninstall.</param>
        /// <param name="InstallEventNotify">Uninstall event deleage.</param>
        /// <param name="userData">User data.</param>
        public void UninstallApp(AppControl installRequest, InstallEventHandler InstallEventNotify, IntPtr userData)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            Log.Info(Tag, "UninstallApp");

            uint callbackid = 0;
            lock (_locker)
            {
                try
                {
                    // Same registration type as UninstallApp's install counterpart.
                    callbackid = bridge.StoreInstallCallBack(InstallEventNotify, userData, Bridge.TypeInstall.TypeInstallUninstall);
                }
                catch (ArgumentException)
                {
                    // Callback already registered, use the already generated cookie
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // Passes the AppControl handle. The app to remove is taken from the request by native
            // code.
            int ret = Interop.WASManagerAPI.WASUninstallApp_0(installRequest.SafeAppControlHandle, this.bridge.installhandler, (IntPtr)callbackid);
            Log.Info(Tag, ret.ToString());
            if (ret != 0)
            {
                Log.Error(Tag, string.Format("StoreId = {0} call uninstall app fail, res = {1}", installRequest.ApplicationId, ret));
                throw new DownLoadableAppException("Send uninstall " + installRequest.ApplicationId + " request to webappservice module fail, res = " + ret);
            }
            else
            {
                Log.Info(Tag, string.Format("StoreId = {0} call uninstall ok", installRequest.ApplicationId));
            }
        }

        /// <summary>
        /// Skip Update Popup.
        /// </summary>
        /// <param name="id">Store Id.</param>
        /// <returns>success or not.</returns>
        public bool SkipUpdatePopup(string id)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
            // Starts true and is cleared only on a nonzero native result. This method returns a
            // flag and never throws on native failure.
            var ok = true;

            int ret = Interop.WASManagerAPI.WASSkipUpdatePopup_0(id);
            if (ret != 0)
            {
                ok = false;
                Log.Error(Tag, string.Format("Id = {0} set skip update popup fail, res = {1}", id, ret));
            }
            else
            {
                Log.Info(Tag, string.Format("Id = {0} set skip update popup ok", id));
            }
            return ok;
        }

        /// <summary>
        /// Reles app sync status.
        /// </summary>
        /// <param name="Status">App sync status.</param>
        /// <see cref="AppSyncStatus"/>
        public void GetAppSyncStatus(out AppSyncStatus Status)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Interop.WASManagerAPI.was_apps_sync_status_e type;

            Log.Info(Tag, string.Format("GetAppSyncStatus in"));

            // Read as the native sync status enum and converted below.
            int res = Interop.WASManagerAPI.WASGetAppsSyncStatus_0(out type);

            if (res != 0)
            {
                Log.Error(Tag, string.Format("Call get app sync status api fail, res = {0}", res));
                throw new DownLoadableAppException("Send get app sync status request to webappservice module fail, res = " + res);
            }
            else
            {
                Log.Info(Tag, string.Format("Call get app sync status api ok"));
            }
            // Numeric conversion. The native order must match Init, Start, Complete, FailOther,
            // FailMemoryFull.
            Status = (AppSyncStatus)type;
            Log.Info(Tag, string.Format("App sync status {0}", Status));
        }

        /// <summary>
        /// Request app state of app by store id.
        /// </summary>
        /// <param name="storeId">Store ID.</param>
        /// <param name="statusNotify">Status notify handler.</param>
        /// <param name="userData">User Data passed to callback.</param>
        public void RequestAppInstallStatus(string storeId, AppInstallStatusHandler statusNotify, IntPtr userData)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "RequestAppInstallStatus");

            uint callbackid = 0;

            lock (_locker)
            {
                try
                {
                    /* store callbackinfo into a list*/
                    callbackid = bridge.StoreAppInstallStatusCallBack(statusNotify, userData);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // The reply is asynchronous. A zero result means only that the request was sent.
            int ret = Interop.WASManagerAPI.WASRequestAppInstallStatus_0(storeId, this.bridge.wasAppStatushandler, (IntPtr)callbackid);
            Log.Info(Tag, ret.ToString());
            if (ret != 0)
            {
                Log.Error(Tag, string.Format("StoreId = {0} call install status fail, res = {1}", storeId, ret));
                throw new DownLoadableAppException("Send request install status of " + storeId + " request to webappservice module fail, res = " + ret);
            }
            else
            {
                Log.Info(Tag, string.Format("StoreId = {0} call api ok", storeId));
            }
        }

        /// <summary>
        /// Get App Installation State.
        /// </summary>
        /// <param name="storeId">Store ID.</param>
        /// <param name="status">Installation state <see cref="AppInstallStatusEnum"/>.</param>
        /// <see cref="AppInstallStatusEnum"/>
        public void CheckAppInstallStatus(string storeId, out AppInstallStatusEnum status)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "CheckAppInstallStatus");
            Interop.WASManagerAPI.was_app_install_status_e type;
            // Synchronous counterpart of RequestAppInstallStatus.
            int ret = Interop.WASManagerAPI.WASCheckAppInstallStatus_0(storeId, out type);
            Log.Info(Tag, ret.ToString());
            if (ret != 0)
            {
                Log.Error(Tag, string.Format("StoreId = {0} call install status fail, res = {1}", storeId, ret));
                throw new DownLoadableAppException("Send get install status of " + storeId + " request to webappservice module fail, res = " + ret);
            }
            else
            {
                // status is assigned only here. The failure branch throws, so the out parameter is
                // always set on return.
                status = (AppInstallStatusEnum)type;
            }
            Log.Info(Tag, string.Format("StoreId = {0} status = {1}", storeId, status));
        }

        /// <summary>
        /// It represents the size information of the app serial type.
        /// </summary>
        public class AppPackageSizeInfo
        {
            /// <summary>
            /// It represents app package size info.
            /// </summary>
            public long AppSize
            {
                get; internal set;
            }

            /// <summary>
            /// It represents app data size info.
            /// </summary>
            public long DataSize
            {
                get; internal set;
            }

            /// <summary>
            /// It represents app cache size info.
            /// </summary>
            public long CacheSize
            {
                get; internal set;
            }

            /// <summary>
            /// Checks the privilege again, independent of the calling instance.
            /// </summary>
            internal AppPackageSizeInfo(Interop.WASManagerAPI.was_app_package_size_info_s size)
            {
                if (!PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform"))
                {
                    throw new DownLoadableAppException("Only allowed for platform level privileged app");
                }

                // Sizes are copied as long values without unit conversion.
                AppSize = size.app_size;
                DataSize = size.data_size;
                CacheSize = size.cache_size;
            }
        }

        /// <summary>
        /// Get App Package Size Information.
        /// </summary>
        /// <param name="storeId">Store ID.</param>
        /// <returns>size information <see cref="AppPackageSizeInfo"/>.</returns>
        /// <see cref="AppPackageSizeInfo"/>
        public AppPackageSizeInfo GetAppPackageSizeInfo(string storeId)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Interop.WASManagerAPI.was_app_package_size_info_s size;
            int ret = 0;
            // size is wrapped only after a zero result.
            ret = Interop.WASManagerAPI.WASGetAppPackageSizeInfo_0(storeId, out size);
            if (ret != 0)
            {
                Log.Error(Tag, string.Format("Get app package size info failure, res {0}", ret));
                throw new DownLoadableAppException("Get app package size info failure, res is " + ret.ToString());
            }

            // The constructor's privilege check can throw here even after a successful native
            // call.
            var v = new AppPackageSizeInfo(size);
            Log.Info(Tag, string.Format("{0} AppSize:{1}, DataSize:{2}, CacheSize:{3}", storeId, v.AppSize, v.DataSize, v.CacheSize));
            return v;
        }

        /// <summary>
        /// Request remove data of App.
        /// </summary>
        /// <param name="storeId">Store ID.</param>
        /// <param name="handler">Remove app user data handler.</param>
        /// <param name="userData">User data.</param>
        public void RequestRemoveAppUserData(string storeId, RequestRemoveAppUserDataHandler handler, IntPtr userData)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            uint callbackid = 0;

            lock (_locker)
            {
                try
                {
                    // Remove data handlers have their own registration kind. A duplicate leaves
                    // the cookie at 0.
                    callbackid = bridge.StoreRemoveAppUserDataCallBack(handler, userData);
                }
                catch (ArgumentException)
                {
                    /* same callback already registered, so use the already generated cookie */
                    Log.Info(Tag, string.Format("callback was already registered with same callback"));
                }
            }

            // The result arrives later through the bridge handler with this cookie. A zero return
            // means only that the request was accepted.
            int ret = Interop.WASManagerAPI.WASRequestRemoveAppUserData_0(storeId, this.bridge.removeAppUserDataResethandler, (IntPtr)callbackid);
            Log.Info(Tag, ret.ToString());
            if (ret != 0)
            {
                Log.Error(Tag, string.Format("Call request remove app user data api fail, res {0}", ret));
                throw new DownLoadableAppException("Send request remove app user data to Webappservice module fail, res = " + ret);
            }
            else
            {
                Log.Info(Tag, string.Format("Call request remove app user data api ok "));
            }
        }
    }
}
