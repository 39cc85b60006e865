/*
 * Tracks which Android application is current and raises an event when it changes. The current id
 * is the value stored under a vconf key, but only while the Android launcher application is in the
 * foreground; otherwise it is empty. Launcher state changes and vconf key notifications both feed
 * the private CurrentAndroidApplicationId setter. The first subscriber hooks both sources and the
 * last one to leave unhooks them, under thisLock.
 */
using System;
using System.Runtime.InteropServices;
using Tizen;
using Tizen.Applications;
using Tizen.TV.System;

namespace Tizen.TV.Application.Android
{
    /// <summary>
    /// Provides application context data.
    /// </summary>
    public class CurrentAndroidApplicationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the current android application ID.
        /// </summary>
        public string ApplicationId { get; internal set; }
    }

    /// <summary>
    /// Provides the context data for the android application.
    /// </summary>
    public static class AppContext
    {
        private static readonly string LogTag = "CSAPI_ANDROID_APPFW";
        private static readonly object thisLock = new object();
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body. So
        /// this first read happens before the privilege check below, and it can use LogTag and
        /// thisLock because they are already set.
        /// </summary>
        private static string _currentAndroidApplicationId = GetCurrentAndroidApplicationId();

        /// <summary>
        /// A vconfkey for last recent android application id
        /// </summary>
        private const string lastAndroidApplicationIdKey = "db/appfw/last_android_appid";
        private const string androidLauncherApplicationId = "com.quavilor.tv.android-launcher";

        /// <summary>
        /// Every first use of AppContext checks the platform privilege. A denial surfaces as a
        /// failure to initialize the type.
        /// </summary>
        static AppContext()
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }

        /// <summary>
        /// Gets the current android application ID.
        /// </summary>
        /// <exception cref="InvalidOperationException">Failed to get the state of the android launcher.</exception>
        public static string GetCurrentAndroidApplicationId()
        {
            // GetAppState logs its own failures and returns Undefined, which also yields an empty
            // id here. The catch only turns other exceptions into InvalidOperationException.
            try
            {
                // if not rendering android, return empty
                if (GetAppState(androidLauncherApplicationId) != ApplicationRunningContext.AppState.Foreground)
                    return string.Empty;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(e.Message);
            }

            return GetLastAndroidApplicationId();
        }

        /// <summary>
        /// Occurs when the current android application is changed.
        /// </summary>
        public static event EventHandler<CurrentAndroidApplicationChangedEventArgs> CurrentAndroidApplicationChanged
        {
            // The null check on the private event decides registration. Only the step from no
            // handlers to one hooks the vconf key and the app-state source, so later subscribers
            // do not register them again.
            add
            {
                lock (thisLock)
                {
                    if (currentAndroidApplicationChangedHandlers == null)
                        RegisterCurrentAndroidApplicationChangedHandlers();
                    currentAndroidApplicationChangedHandlers += value;
                }
            }
            remove
            {
                lock (thisLock)
                {
                    // After the last handler is removed the list is null, and both sources are
                    // unhooked.
                    currentAndroidApplicationChangedHandlers -= value;
                    if (currentAndroidApplicationChangedHandlers == null)
                        UnregisterCurrentAndroidApplicationChangedHandlers();
                }
            }
        }

        private static event EventHandler<CurrentAndroidApplicationChangedEventArgs> currentAndroidApplicationChangedHandlers;

        private static void RegisterCurrentAndroidApplicationChangedHandlers()
        {
            int ret = Tizen.TV.System.Vconf.NotifyKeyChanged(lastAndroidApplicationIdKey, OnLastAndroidApplicationChanged, IntPtr.Zero);
            if (ret != 0)
                Log.Error(LogTag, $"[{ret}]failed to notify {lastAndroidApplicationIdKey} changed");
            // The delegate is created once and kept in this field, so the same instance can later
            // be removed from AppManagerExtension.appStateChanged.
            if (appStateChangedHandler == null)
                appStateChangedHandler = OnAppStateChanged;
            AppManagerExtension.appStateChanged += appStateChangedHandler;
        }

        private static void UnregisterCurrentAndroidApplicationChangedHandlers()
        {
            AppManagerExtension.appStateChanged -= appStateChangedHandler;
            int ret = Tizen.TV.System.Vconf.IgnoreKeyChanged(lastAndroidApplicationIdKey, OnLastAndroidApplicationChanged);
            if (ret != 0)
                Log.Error(LogTag, $"[{ret}]failed to ignore {lastAndroidApplicationIdKey} changed");
        }

        private static string CurrentAndroidApplicationId
        {
            get
            {
                return _currentAndroidApplicationId;
            }
            set
            {
                // Equal ids, including empty to empty, raise nothing. Handlers run under thisLock
                // before the backing field is updated, so a handler reading
                // CurrentAndroidApplicationId still sees the previous id. Example: with "" cached
                // and a new value of "a", handlers are invoked with ApplicationId "a", and then
                // "a" is stored.
                if (CurrentAndroidApplicationId == value)
                    return;
                var e = new CurrentAndroidApplicationChangedEventArgs { ApplicationId = value };
                lock (thisLock)
                    currentAndroidApplicationChangedHandlers?.Invoke(null, e);

                _currentAndroidApplicationId = value;
            }
        }

        private static event EventHandler<AppStateChangeEventArgs> appStateChangedHandler;

        private static void OnAppStateChanged(object sender, AppStateChangeEventArgs e)
        {
            string packageId;
            try
            {
                packageId = ApplicationManager.GetAppId(e.Pid);
            }
            catch (Exception ex)
            {
                Log.Error(LogTag, ex.Message);
                return;
            }

            if (!packageId.Equals(androidLauncherApplicationId))
                return;

            // Only the launcher's state changes matter. State 2 re-reads the stored last id, state
            // 3 clears the current id to empty, and any other state changes nothing.
            if (e.State == 2)
                CurrentAndroidApplicationId = GetLastAndroidApplicationId();
            else if (e.State == 3)
                CurrentAndroidApplicationId = string.Empty;
        }

        private static void OnLastAndroidApplicationChanged(IntPtr node, IntPtr userData)
        {
            try
            {
                // Key changes count only while the launcher is in the foreground, and an empty
                // stored value is ignored rather than clearing the id. Exceptions are logged
                // instead of escaping the notification callback.
                if (GetAppState(androidLauncherApplicationId) != ApplicationRunningContext.AppState.Foreground)
                    return;
                var keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
                string appId = Vconf.KeynodeGetStr(ref keyNode);
                if (appId.Length == 0)
                    return;
                CurrentAndroidApplicationId = appId;
            }
            catch (Exception e)
            {
                Log.Error(LogTag, e.Message);
            }
        }

        private static string GetLastAndroidApplicationId()
        {
            try
            {
                string lastAppId = Tizen.TV.System.Vconf.GetString(lastAndroidApplicationIdKey);
                if (lastAppId.Length == 0)
                    return string.Empty;
                return lastAppId;
            }
            catch (Exception e)
            {
                Log.Error(LogTag, e.Message);
                return string.Empty;
            }
        }

        private static ApplicationRunningContext.AppState GetAppState(string applicationId)
        {
            // Returns Undefined when the context cannot be created or its state cannot be read.
            // The context is disposed in every case.
            ApplicationRunningContext context = null;
            var state = ApplicationRunningContext.AppState.Undefined;
            try
            {
                context = new ApplicationRunningContext(applicationId);
                state = context.State;
            }
            catch (Exception ex)
            {
                Log.Error(LogTag, ex.Message);
            }
            finally
            {
                context?.Dispose();
            }
            return state;
        }
    }
}
