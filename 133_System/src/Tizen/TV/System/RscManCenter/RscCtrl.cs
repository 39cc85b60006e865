using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.RscManCenter
{

    /// <summary>
    /// Sends every message under one fixed tag. The caller attributes are filled in by the compiler
    /// at each call site.
    /// </summary>
    internal class Logger
    {
        private const string LogTag = "RSC_CENTER_API_CS";

        public static void Info(string log,
            [global::System.Runtime.CompilerServices.CallerFilePath] string file = null,
            [global::System.Runtime.CompilerServices.CallerMemberName] string member = null,
            [global::System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            InternalLog.Info(LogTag, log, file, member, line);
        }
    }

    public class RscAudioFocusEventArgs : EventArgs
    {
        public int zone_id { get; internal set; }
        /// <summary>
        /// Carries the user-data pointer passed back by the native callback. Registration always
        /// supplies IntPtr.Zero.
        /// </summary>
        public IntPtr UserData { get; internal set; }
    }

    public class RscMaxResolutionChangedEventArgs : EventArgs
    {
        public string AppId { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public int Framerate { get; internal set; }
    }

    public class RscBestQualityZoneSwitchedEventArgs : EventArgs
    {
        public int prev_zone_id { get; internal set; }
        public int cur_zone_id { get; internal set; }
        /// <summary>
        /// Negative values are native error codes. Any non-negative native result is reported as 0.
        /// </summary>
        public int result { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class RscZone
    {
        private int zoneId;
        private string appId;

        /// <summary>
        /// Reads a NUL-terminated native string byte by byte and decodes it as UTF-8. A null
        /// pointer or an empty string both give "".
        /// </summary>
        private static string PtrToStringUtf8(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return "";
            int len = 0;
            // Scans to the terminating zero byte, so the native string must be NUL-terminated or
            // the read runs past its end.
            while (global::System.Runtime.InteropServices.Marshal.ReadByte(ptr, len) != 0)
                len++;
            if (len == 0)
                return "";
            byte[] bytes = new byte[len];
            global::System.Runtime.InteropServices.Marshal.Copy(ptr, bytes, 0, len);
            return global::System.Text.Encoding.UTF8.GetString(bytes);
        }
        internal RscZone(IntPtr zPtr)
        {
            int zId;
            int result;
            result = Interop.RscCenter.rc_get_zone_id(zPtr, out zId);

            // On failure zoneId stays 0 and appId stays null, and the object is still constructed.
            if (result != 0)
            {
                Logger.Info("rc_get_zone_id Fails");
                return;
            }
            zoneId = zId;
            // The app id is copied into a managed string here, so the zone object does not keep
            // the native pointer.
            appId = PtrToStringUtf8(Interop.RscCenter.rc_zone_get_app_id(zPtr));
            Logger.Info("zone id: " + zoneId + ", app id : " + appId);
        }

        public int GetZoneId()
        {
            return zoneId;
        }

        public string GetAppId()
        {
            return appId;
        }
    }

    public class RscAppList
    {
        /// <summary>
        /// Keyed by zone id, so each zone holds at most one app.
        /// </summary>
        private Dictionary<int, string> apps;
        private IntPtr appList;

        internal RscAppList()
        {
            apps = new Dictionary<int, string>();
            appList = IntPtr.Zero;
        }

        public void AddApp(int zoneId, string appId)
        {
            Logger.Info("zone id: " + zoneId + ", app id : " + appId);
            // Dictionary.Add throws ArgumentException when the zone id was already added.
            apps.Add(zoneId, appId);
            Logger.Info("zone id: " + zoneId + ", app id : " + appId + " done");
        }

        /// <summary>
        /// Builds the native list once and caches it. Apps added after that are not included until
        /// FreeAppList clears the cache.
        /// </summary>
        private IntPtr BuildAppList()
        {
            // Returns the cached native list so repeated calls never build a second one.
            if (appList != IntPtr.Zero)
                return appList;
            appList = Interop.RscCenter.rc_app_list_create_new();

            foreach (KeyValuePair<int, string> entry in apps)
            {
                Interop.RscCenter.rc_app_list_add(appList, entry.Key, entry.Value);
            }
            return appList;
    }

    internal IntPtr GetAppList()
    {
        return BuildAppList();
    }

    /// <summary>
    /// Releases the native list and clears the cache, so a later GetAppList rebuilds it from the
    /// current dictionary. Calling this twice is harmless.
    /// </summary>
    internal void FreeAppList()
    {
        if (appList == IntPtr.Zero)
            return;
        Interop.RscCenter.rc_app_list_free(appList);
        // Cleared so a second free does nothing and the next build starts fresh.
        appList = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The RscManager class provides a resource mangement method by use of ResourcePolicy setting
    /// 
    /// @since_tizen 5.0 [Deprecated]
    /// A Function duplicated with setting APIs of Video Multi View WM \n
    /// http://org.tizen.videomultiviewwm/Tizen.VideoMultiViewWM.html
    /// </summary>
    public class RscCenter
    {
        /// <summary>
        /// These static fields keep the delegates alive while native code holds function pointers
        /// to them. Without them the garbage collector could collect a delegate that native code
        /// still calls.
        /// </summary>
        private static RscAudioFocusChangedCb RscAudioFocusEventListener;
        private static RscBestQualityZoneSwitchedCb RscBestQualityZoneEventListener;
        private static RscMaxResolutionChangedCb RscMaxResolutionChangedEventListener;

        static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Empty until SetApplicationId is called. The max-resolution event refuses subscriptions
        /// while it is empty.
        /// </summary>
        static string ApplicationId = string.Empty;
        static string RegisteredApplicationId = string.Empty;
        /// <summary>
        /// Holds a single Cynara session for the whole process, opened by the static instance
        /// below. The finalizer closes it.
        /// </summary>
        internal class PrivilegeUtil
        {
            internal PrivilegeUtil()
            {
                // Any nonzero code from initialization throws IOException, and it surfaces as a
                // TypeInitializationException on first use.
                int ret = Cynara.CynaraInitialize(false);
                if (ret != 0)
                {
                    throw new global::System.IO.IOException("Cynara initialization failed");
                }
                // The SMACK label of this process, read from procfs. It is used as the client
                // identity in every check.
                try { smackLabel = global::System.IO.File.ReadAllText("/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                clientSession = "";
            }

            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }

            public bool IsAllowed(string privilegeName)
            {
                Logger.Info("IsAllowed " + privilegeName);
                int ret = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
                // Only code 2 counts as allowed. Every other code, errors included, denies access.
                if (ret != 2)
                {
                    return false;
                }
                return true;
            }

            public static bool IsAllowedStatic(string privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }

            private string smackLabel;
            private string uid;
            private string clientSession;
            /// <summary>
            /// Created when the class is first used, so the first privilege check pays for the
            /// Cynara setup.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();
        }


        /// <summary>
        /// A null delegate becomes a null function pointer. The caller must keep the delegate alive
        /// as long as native code may call it.
        /// </summary>
        internal static IntPtr DelegateToPtr(Delegate callback)
        {
            if (callback == null)
                return IntPtr.Zero;
            return Marshal.GetFunctionPointerForDelegate(callback);
        }

        /// <summary>
        /// This function set the resource policy.
        /// @since_tizen 5.0 [Deprecated]
        /// \n
        /// Use OverrideResourcePolicy API of Video Multi View WindowManager \n
		/// @privlevel platform
        /// http://org.tizen.videomultiviewwm/Tizen.VideoMultiViewWM.html
        /// </summary>
        /// <param name="policy">the resource policy</param>
        /// <returns> 0 on success, otherwise negative error value.</returns>
        public static int SetResourcePolicy(rc_rsc_policy_e policy)
        {
            Logger.Info("set resource policy " + policy);
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            int ret = Interop.RscCenter.rc_set_resource_policy_internal(policy);
            Logger.Info("set resource policy " + policy + " done");
            return ret;
        }

        /// <summary>
        /// This function returns an empty RscAppList 
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        public static RscAppList GetEmptyAppList()
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            return new RscAppList();
        }



        /// <summary>
        /// This function set the resource policy with app list
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="policy"> the resource policy</param>
        /// <param name="appList"> app zone infomation</param>
        /// <returns>returns 0 on success, otherwise negative error value.</returns>
        public static int SetResourcePolicy(rc_rsc_policy_e policy, RscAppList appList)
        {
            Logger.Info("set resource policy " + policy);
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // Builds the native list only for this call and frees it right after, so appList can
            // be reused later.
            IntPtr ptrAppList = appList.GetAppList();
            int ret = Interop.RscCenter.rc_set_resource_policy_app_zone_info(policy, ptrAppList);
            // Freed even when ret reports failure, so the native list never outlives the call.
            appList.FreeAppList();
            Logger.Info("set resource policy " + policy + " done");
            return ret;
        }

        /// <summary>
        /// This function grants the audio-focus to the Application of the given zone id
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="zone_id"> zone id to change</param>
        /// <returns> 0 on success, otherwise negative error value.</returns>
        public static int SetAudioFocus(int zone_id)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            int ret = Interop.RscCenter.rc_set_audio_focus(zone_id);
            return ret;
        }

        /// <summary>
        /// This function grants the audio-focus to the Application belongs zone
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="zone"> zone to change</param>
        /// <returns> 0 on success, otherwise negative error value.</returns>
        public static int SetAudioFocus(RscZone zone)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            int ret = Interop.RscCenter.rc_set_audio_focus(zone.GetZoneId());
            return ret;
        }

        /// <summary>
        /// This function gets the zone id which has the audio-focus 
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="zone_id"> current audio focused zone id </param>
        /// <returns> 0 on success, otherwise negative error value.</returns>
        public static int GetAudioFocus(out int zone_id)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // zone_id is whatever the native call writes. Check ret before using it.
            int ret = Interop.RscCenter.rc_get_audio_focus(out zone_id);
            return ret;
        }

        /// <summary>
        /// This function gets the list of RscZone objects
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <returns> 
        ///    On success, a list of RscZone objects is returned. 
        ///    On failure, null is returned.
        /// </returns>
        public unsafe static List<RscZone> GetZoneList()
        {
            List<RscZone> zoneList = new List<RscZone>();
            // Allocated before the privilege check, so these two blocks are not freed when the
            // check throws.
            IntPtr zonePtr = Marshal.AllocHGlobal(sizeof(IntPtr));
            IntPtr iterHandlePtr = Marshal.AllocHGlobal(sizeof(IntPtr));

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {

                throw new MethodAccessException(PlatformPrivilege);


            }
            // The native call writes the list handle into the memory at iterHandlePtr.
            int ret = Interop.RscCenter.rc_get_multiview_zone_list(iterHandlePtr);
            if (ret != (int)rc_error_code.RC_ERROR_NONE)
            {
                Logger.Info("Native Fails");
                // Both native blocks are freed before returning null, so the failure path frees
                // all it allocated.
                Marshal.FreeHGlobal(iterHandlePtr);
                Marshal.FreeHGlobal(zonePtr);
                return null;
            }

            Marshal.FreeHGlobal(zonePtr);
            // Reads the list handle out of the out-buffer. zonePtr now holds the native list, not
            // memory from AllocHGlobal.
            zonePtr = (IntPtr)Marshal.PtrToStructure(iterHandlePtr, typeof(IntPtr));
            Marshal.FreeHGlobal(iterHandlePtr);
            while (true)
            {
                // A fresh pointer-sized out-buffer on each pass, freed on both the break and the
                // success paths.
                IntPtr zonePtrTmp = Marshal.AllocHGlobal(sizeof(IntPtr));
                // Any nonzero return ends iteration, so an error partway through yields a shorter
                // list rather than an exception.
                if (0 != Interop.RscCenter.rc_get_next_zone(zonePtr, zonePtrTmp))
                {
                    Marshal.FreeHGlobal(zonePtrTmp);
                    break;
                }
                // The RscZone constructor copies the id and app id out, so the native zone can be
                // released with the list below.
                RscZone zone = new RscZone((IntPtr)Marshal.PtrToStructure(zonePtrTmp, typeof(IntPtr)));
                Marshal.FreeHGlobal(zonePtrTmp);
                zoneList.Add(zone);
            }
            // Freed only after every zone has been copied into managed objects.
            Interop.RscCenter.rc_free_zone_list(zonePtr);
            return zoneList;
        }



        /// <summary>
        /// This function sets the zone id with app id
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="zone_id"> zone id to change</param>
        /// <param name="app_id"> application id to be set </param>
        /// <returns> 
        ///    On success, returns 0. 
        ///    On failure, returns an error code.
        /// </returns>
        public static int SetAppZoneInfo(string app_id, int zone_id)
        {
            Logger.Info("SetAppZoneInfo ::" + app_id);
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // Logged before the native call runs, so "done" does not mean the call succeeded.
            Logger.Info("SetAppZoneInfo done ::" + app_id);
            int ret = Interop.RscCenter.rc_set_app_zone_info(app_id, zone_id);
            return ret;
        }

        /// <summary>
        /// This function sets the zone with app id
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="app_id"> application id to be set </param>
        /// <param name="zone"> zone to change</param>
        /// <returns> 
        ///    On success, returns 0. 
        ///    On failure, returns an error code.
        /// </returns>
        public static int SetAppZoneInfo(string app_id, RscZone zone)
        {
            Logger.Info("SetAppZoneInfo ::" + app_id);
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {

                throw new MethodAccessException(PlatformPrivilege);

            }
            Logger.Info("SetAppZoneInfo done ::" + app_id);
            int ret = Interop.RscCenter.rc_set_app_zone_info(app_id, zone.GetZoneId());
            return ret;
        }

        /// <summary>
        /// This function remove the zone with app
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="app_id"> application to be removed</param>
        /// <param name="zone"> zone to remove</param>
        /// <returns> 
        ///    On success, returns 0. 
        ///    On failure, returns an error code.
        /// </returns>
        public static int RemoveAppZoneInfo(string app_id, RscZone zone)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            int ret = Interop.RscCenter.rc_remove_app_zone_info(app_id, zone.GetZoneId());
            return ret;
        }

        /// <summary>
        /// This function sets the zone id of the Pre-assigned Application
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="app_id"> application id to be set </param>
        /// <param name="zone"> zone to assign</param>
        /// <returns> 
        ///    On success, returns 0. 
        ///    On failure, returns an error code.
        /// </returns>
        public static int SetPreAssignedAppZoneInfo(string app_id, RscZone zone)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {

                throw new MethodAccessException(PlatformPrivilege);

            }
            int ret = Interop.RscCenter.rc_set_pre_assigned_app_zone_info(app_id, zone.GetZoneId());
            return ret;
        }

        /// <summary>
        /// This function sets the given application list as a list of the Pre-assigned Applications.
        /// Applications in the list always have best quality zone.
        /// In the case of priority conflict, higher priority application will have best quality.
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="appList"> application list as a list of the Pre-assigned Applications. </param>
        /// <returns> 
        ///    On success, returns 0. 
        ///    On failure, returns an error code.
        /// </returns>
        public static int SetPreAssignedAppList(RscAppList appList)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            // As in SetResourcePolicy, the native list lasts only for this call and is freed
            // whatever the result.
            IntPtr ptrAppList = appList.GetAppList();
            int ret = Interop.RscCenter.rc_set_pre_assigned_app_list(ptrAppList);
            appList.FreeAppList();
            return ret;
        }

        /// <summary>
        /// This function switches the best quality zone to the next zone.
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="cur_zone"> zone now using resources as best quality.</param>
        /// <param name="next_zone"> zone which will use resource as best quality.</param>
        /// <returns> 
        ///    On success, returns 0. 
        ///    On failure, returns an error code.
        /// </returns>
        public static int SwitchBestQualityZone(RscZone cur_zone, RscZone next_zone)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            int ret = Interop.RscCenter.rc_switch_best_quality_zone(cur_zone.GetZoneId(), next_zone.GetZoneId());
            // Any non-negative native result is reported as 0. Only negative error codes pass
            // through.
            return ret >= 0 ? 0 : ret;
        }

        /// <summary>
        /// This function restores the best quality zone to the previous zone.
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <returns>
        ///    On success, returns 0.
        ///    On failure, returns an error code.
        /// </returns>
        public static int RestoreBestQualityZone()
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            int ret = Interop.RscCenter.rc_restore_best_quality_zone();
            return ret;
        }

        /// <summary>
        ///  At multiview mode, this function notifies the current layout state from the resource manager and to this function when the layout is changed
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        /// <param name="state"> current layout state. </param>
        /// <returns> 
        ///    On success, returns 0. 
        ///    On failure, returns an error code.
        /// </returns>
        public static int NotifyLayoutState(RCLayoutState state)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }

            int ret = Interop.RscCenter.rc_notify_layout_state(state);
            return ret;
        }


        static event EventHandler<RscAudioFocusEventArgs> RscAudioFocusHandlers;
        /// <summary>
        /// Register the callback to Resource Manager which gets called whenever the audio focus is changed
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        public static event EventHandler<RscAudioFocusEventArgs> RscAudioFocusCb
        {
            add
            {
                // The native callback is registered only for the first subscriber, so native code
                // holds one registration at a time.
                if (RscAudioFocusHandlers == null)
                {
                    StartAudioFocusRegister();
                }

                RscAudioFocusHandlers += value;
            }
            remove
            {
                RscAudioFocusHandlers -= value;
                // Unregisters once the last handler is gone. A removal that empties the list
                // triggers it, even one that never matched.
                if (RscAudioFocusHandlers == null)
                {
                    StopAudioFocusRegister();
                }
            }
        }

        static void StartAudioFocusRegister()
        {
            RscAudioFocusEventListener = (zone_id, userData) =>
            {
                // The native user data is passed through untouched. Registration always passes
                // IntPtr.Zero for it.
                var RscAudioFocusEventData = new RscAudioFocusEventArgs { zone_id = zone_id, UserData = userData };
                RscAudioFocusHandlers?.Invoke(null, RscAudioFocusEventData);
            };
            try
            {
                Interop.RscCenter.rc_register_audio_focus_changed_callback(DelegateToPtr(RscAudioFocusEventListener), IntPtr.Zero);
            }
            catch (Exception e)
            {
                // Rethrows with the message only, so the original exception type and stack trace
                // are lost.
                throw new Exception(e.Message);
            }
        }

        static void StopAudioFocusRegister()
        {
            try
            {
                // Builds the function pointer again from the same stored delegate, so it matches
                // the pointer that was registered.
                Interop.RscCenter.rc_unregister_audio_focus_changed_callback(DelegateToPtr(RscAudioFocusEventListener));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        static event EventHandler<RscBestQualityZoneSwitchedEventArgs> RscBestQualityZoneHandlers;
        /// <summary>
        /// This function registers the callback when the state of best quality zone is changed
        /// @since_tizen 5.0 [Deprecated]
        /// </summary>
        public static event EventHandler<RscBestQualityZoneSwitchedEventArgs> RscBestQualityZoneCb
        {
            add
            {
                if (RscBestQualityZoneHandlers == null)
                {
                    StartBestQualityZoneRegister();
                }

                RscBestQualityZoneHandlers += value;
            }
            remove
            {
                RscBestQualityZoneHandlers -= value;
                if (RscBestQualityZoneHandlers == null)
                {
                    StopBestQualityZoneRegister();
                }
            }
        }

        static void StartBestQualityZoneRegister()
        {
            RscBestQualityZoneEventListener = (prev_zone_id, cur_zone_id, result, userData) =>
            {
                var RscBestQualityZoneData = new RscBestQualityZoneSwitchedEventArgs
                {
                    prev_zone_id = prev_zone_id,
                    cur_zone_id = cur_zone_id,
                    result = result >= 0 ? 0 : result,
                    UserData = userData
                };
                RscBestQualityZoneHandlers?.Invoke(null, RscBestQualityZoneData);
            };
            try
            {
                Interop.RscCenter.rc_register_best_quality_zone_switched_callback(DelegateToPtr(RscBestQualityZoneEventListener), IntPtr.Zero);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        static void StopBestQualityZoneRegister()
        {
            try
            {
                Interop.RscCenter.rc_unregister_best_quality_zone_switched_callback(DelegateToPtr(RscBestQualityZoneEventListener));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// This function sets the app id that needs to register in callback.
        /// @since_tizen 6.0 [Deprecated]
        /// </summary>
        /// <param name="AppId"> application id to be set </param>
        public static void SetApplicationId(string AppId)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // Changing the id does not re-register an existing max-resolution callback. It stays
            // registered under the id in use when it was added.
            Logger.Info("Application Id (" + ApplicationId + " > " + AppId + " )");
            ApplicationId = AppId;
        }

        static event EventHandler<RscMaxResolutionChangedEventArgs> RscMaxResolutionChangedHandlers;
        /// <summary>
        /// This function registers the callback when the max resolution is changed for given application.
        /// @since_tizen 5.0 [Deprecated]
        /// \n
        /// This function is deprecated, please use the alternative API of VideoMultiViewManager 
        /// </summary>
        public static event EventHandler<RscMaxResolutionChangedEventArgs> RscMaxResolutionChanged
        {
            add
            {
                // With no application id the handler is dropped silently and only a log entry is
                // written.
                if (string.IsNullOrEmpty(ApplicationId))
                {
                    Logger.Info("Application id is not set yet");
                }
                else
                {
                    if (RscMaxResolutionChangedHandlers == null)
                    {
                        StartMaxResolutionChangedRegister();
                    }
                    RscMaxResolutionChangedHandlers += value;
                }
            }
            remove
            {
                RscMaxResolutionChangedHandlers -= value;
                if (RscMaxResolutionChangedHandlers == null)
                {
                    StopMaxResolutionChangedRegister();
                }
            }
        }

        static void StartMaxResolutionChangedRegister()
        {
            RscMaxResolutionChangedEventListener = (AppId, Width, Height, Framerate) =>
            {
                var RscMaxResolutionChangedEventData = new RscMaxResolutionChangedEventArgs
                {
                    AppId = AppId,
                    Width = Width,
                    Height = Height,
                    Framerate = Framerate
                };
                RscMaxResolutionChangedHandlers?.Invoke(null, RscMaxResolutionChangedEventData);
            };
            try
            {
                // Registration is tied to the ApplicationId current at this moment.
                RegisteredApplicationId = ApplicationId;
                Interop.RscCenter.rc_register_max_video_resolution_changed_callback(RegisteredApplicationId, DelegateToPtr(RscMaxResolutionChangedEventListener), IntPtr.Zero);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        static void StopMaxResolutionChangedRegister()
        {
            try
            {
                // Uses the ApplicationId that was in use when the callback was registered.
                Interop.RscCenter.rc_unregister_max_video_resolution_changed_callback(RegisteredApplicationId, DelegateToPtr(RscMaxResolutionChangedEventListener));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
