namespace Tizen.TV.DownloadableApplications
{
    using System;
    using Tizen.Applications;
    using Tizen.TV.Application.Utility;

    /// <summary>
    /// This provide launch service to launch web app. Web app launch from request or terminate web app, or get current showing app
    /// Only allowed for platfrom App
    /// </summary>
    public class AppLaunch
    {
        /// <summary>
        /// Used as the log tag for every message from this class.
        /// </summary>
        private const string Tag = "DownloadableApplications";
        private Bridge bridge;

        /// <summary>
        /// Delegate function. It is called when the launched web app status is changed
        /// </summary>
        public delegate void LaunchStatusChangedEventHandler(LaunchStatusChangedEventArgs EventArgs);

        /// <summary>
        /// event,It is called when the launched app status is changed
        /// </summary>
        public static event LaunchStatusChangedEventHandler LaunchStatusChanged;

        /// <summary>
        /// Forwards a native status change to the static LaunchStatusChanged event, which is shared
        /// by all instances, so subscribers get notifications for launches started from any
        /// AppLaunch.
        /// </summary>
        private static void LaunchEventNotify(LaunchStatusChangedEventArgs eventArgs)
        {
            LaunchStatusChangedEventArgs Args = eventArgs;
            Log.Info(Tag, string.Format("StoreId = {0} Result = {1}", Args.StoreId, Args.State));
            // The null-conditional invoke makes a status change with no subscribers a no-op
            // instead of a NullReferenceException.
            LaunchStatusChanged?.Invoke(eventArgs);
        }

        /// <summary>
        /// These are custom-defined error codes.
        /// </summary>
        public enum LaunchedErrCode
        {
            /// <summary>Launch timeout</summary>
            TiemOut = 401,

            /// <summary>Smarthub is ungraded when launch</summary>
            SmarthubUpdating = 402,

            /// <summary>Crash network</summary>
            NetWork = 403,

            /// <summary>Other error</summary>
            Others = 404,

            /// <summary>MLS expried</summary>
            MLS = 405,

            /// <summary>Web app updating</summary>
            Updating = 406,

            /// <summary>TV not support best face app</summary>
            NOTSupport = 407,

            /// <summary>App uninstall is needed</summary>
            NeedUninstall = 408,
        };

        /// <summary>
        /// These are status that launched web app in different stage
        /// </summary>
        public enum LanchedState
        {
            /// <summary>Start to launch app</summary>
            LaunchStart = 0,

            /// <summary>Launch success,but can not find id,so create new instance</summary>
            Launched = 1,

            /// <summary>App is showed by webapp service module</summary>
            Showed = 2,

            /// <summary>Resume launch cached instance</summary>
            Resume = 3,

            /// <summary>Resume cached instance fail</summary>
            ResumeFail = 4,

            /// <summary>Lanch fail</summary>
            Fail = 5,
        }

        /// <summary>
        /// These are web apps different running status
        /// </summary>
        public enum AppRunningStatus : uint
        {
            /// <summary>App is stopped</summary>
            STOPPED = 0,

            /// <summary>App is running in forground</summary>
            RUNNING = 1,
        };

        /// <summary>
        /// Provides members to indicate launch status
        /// </summary>
        public class LaunchStatusChangedEventArgs
        {
            /// <summary>StoreId in LaunchStatusChangedEventArgs</summary>
            public string StoreId;

            /// <summary>LaunchedState in LaunchStatusChangedEventArgs</summary>
            public LanchedState State;

            /// <summary>LaunchedErrCode in LaunchStatusChangedEventArgs</summary>
            public LaunchedErrCode Errorcode;

            /// <summary>Userdata in LaunchStatusChangedEventArgs</summary>
            public IntPtr UserData;
        }

        /// <summary>
        /// Stays false until the constructor's privilege check passes.
        /// </summary>
        private bool AllowUse = false;

        /// <summary>
        /// contructor
        /// It will check privielge fisrt. only allow privileged application
        /// app needs the web app service platform privilege
        /// </summary>
        public AppLaunch()
        {
            // The Bridge singleton is shared, so every AppLaunch uses the same native launch
            // callback passed to the native launch call below.
            bridge = Bridge.Instance;
            Log.Info(Tag, "AppLaunch in");

            // The privilege is checked once here and cached; every public method throws
            // DownLoadableAppException when it was not granted, before any native call is made.
            AllowUse = PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform");
            // The static Bridge event holds at most one subscription, however many instances are
            // constructed, so every status change reaches LaunchStatusChanged once.
            Bridge.LaunchStatusChanged -= LaunchEventNotify;
            Bridge.LaunchStatusChanged += LaunchEventNotify;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AppLaunch()
        {
            Log.Info(Tag, "~AppLaunch in");
        }

        /// <summary>
        /// This function send request to launch web app. After call this function,user
        /// app can register StatusChangeCallBack and GetStatuschangeCallBackData in addMetaData function
        /// </summary>
        /// <param name="launchRequest">Tizen AppControl class</param>
        /// <exception cref="DownLoadableAppException">Thrown when the app is not privileged or the launch request fails.</exception>
        public void SendLaunchRequest(AppControl launchRequest)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // launchRequest is dereferenced here without a null check, so a null AppControl raises
            // NullReferenceException rather than DownLoadableAppException.
            Log.Info(Tag, launchRequest.ApplicationId);
            // Delegates to the overload with IntPtr.Zero as user data, so that overload repeats
            // the privilege check.
            SendLaunchRequest(launchRequest, IntPtr.Zero);
        }

        /// <summary>
        /// This function send request to launch web app with user data. After call this function,user
        /// app can register StatusChangeCallBack and GetStatuschangeCallBackData in addMetaData function
        /// </summary>
        /// <param name="launchRequest">AppControl</param>
        /// <param name="userData">User data</param>
        /// <exception cref="DownLoadableAppException">Thrown when the app is not privileged or the launch request fails.</exception>
        public void SendLaunchRequest(AppControl launchRequest, IntPtr userData)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            Log.Info(Tag, "LaunchWebApp");

            // Any nonzero result counts as failure; a zero result only means the request was
            // accepted, and later progress arrives through LaunchStatusChanged.
            int res = Interop.WASLauncherAPI.WASLaunchAppExten(launchRequest.SafeAppControlHandle, bridge.launchandler, userData);
            Log.Info(Tag, res.ToString());

            if (res != 0)
            {
                Log.Error(Tag, string.Format("StoreId = {0} call launch fail, res = {1}", launchRequest.ApplicationId, res));
                throw new DownLoadableAppException("Send launch " + launchRequest.ApplicationId + " request to webappservice module fail, res = " + res);
            }

            Log.Info(Tag, string.Format("StoreId = {0} call launch ok", launchRequest.ApplicationId));
        }

        /// <summary>
        /// This function send request to terminate web app, if app is running
        /// </summary>
        /// <param name="id">Web app ID</param>
        public void TerminateApp(string id)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // A nonzero result is reported as the app not being launched, whatever the native
            // reason was; the raw code is kept in the message.
            int res = Interop.WASLauncherAPI.WASTerminateApp(id);
            if (res != 0)
            {
                Log.Error(Tag, string.Format("Id = {0} is not launched,so can not terminate, res = {1}", id, res));
                throw new DownLoadableAppException(id + " app is not launched,so can not terminate, res = " + res);
            }

            Log.Info(Tag, string.Format("Id = {0} call teminated ok", id));
        }

        /// <summary>
        /// This function send request to terminate web app with preload
        /// </summary>
        /// <param name="id">Web app ID</param>
        public void TerminateAppWithPreload(string id)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // A nonzero result is reported as the app not being preloaded; the raw code is kept in
            // the message.
            int res = Interop.WASLauncherAPI.WASTerminateAppWithPreload(id);
            if (res != 0)
            {
                Log.Error(Tag, string.Format("Id = {0} is not preload,so can not terminate with preload, res = {1}", id, res));
                throw new DownLoadableAppException(id + " app is not preload,so can not terminate, res = " + res);
            }

            Log.Info(Tag, string.Format("Id = {0} call teminated with preload ok", id));
        }

        /// <summary>
        /// This function send request to terminate web app with runitle.
        /// runtitle is a ID got from web app. bestface server read from manifest
        /// </summary>
        /// <param name="runtitle">Web app runtitle</param>
        public void TerminateAppByRuntitle(string runtitle)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // Termination here is by run title, not by store id, so the argument is the run title
            // string.
            int res = Interop.WASLauncherAPI.WASTerminateAppByRuntitle(runtitle);
            if (res != 0)
            {
                Log.Error(Tag, string.Format("runTitle = {0} is not launched,so can not terminate with preload, res = {1}", runtitle, res));
                throw new DownLoadableAppException(runtitle + " app is not launched,so can not terminate, res = " + res);
            }

            Log.Info(Tag, string.Format("runTitle = {0} call teminated with preload ok", runtitle));
        }

        /// <summary>
        /// This function send app running status.
        /// </summary>
        /// <param name="id">Web app id</param>
        /// <param name="status">Web app status</param>
        public void GetAppStatus(string id, out AppRunningStatus status)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // status is always assigned because it is an out parameter, but it only has a
            // meaningful value when res is 0; on failure the exception is thrown.
            int res = Interop.WASLauncherAPI.WASGetAppStatus(id, out status);
            if (res != 0)
            {
                Log.Error(Tag, string.Format("id = {0} app is not installed, res = {1}", id, res));
                throw new DownLoadableAppException(id + " app is not installed, res = " + res);
            }

            Log.Info(Tag, string.Format("id = {0} status {1}", id, status));
        }

        /// <summary>
        /// This function get running web app showed on TV screen. It may be a running app in backgorund via launch API
        /// or a web app when user met TV EPG screen. both seen as showing app
        /// </summary>
        /// <param name="storeid">Web app id[out]</param>
        public void GetCurrentShowingApp(out string storeid)
        {
            if (!AllowUse)
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // storeid is set by the native call even on failure, so the error message below may
            // hold whatever value it left there.
            int res = Interop.WASLauncherAPI.WASGetCurrentShowingApp(out storeid);
            if (res != 0)
            {
                Log.Error(Tag, string.Format("send request {0} to webappservice module fail, res {1}", storeid, res));
                throw new DownLoadableAppException("send request " + storeid + " to webappservice module fail, res = " + res);
            }

            Log.Info(Tag, string.Format("storeid = {0} is running", storeid));
        }
    }
}
