using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
using System.IO;

namespace Tizen.TV.System.RscMgr
{

    /// <summary>
    /// Provides a set of APIs related to the Resource Manager.
    /// </summary>
    public class RscManager
    {
        /// <summary>
        /// Each category maps a delegate to itself, so the same delegate instance passed at
        /// subscribe time is found again and handed back at unsubscribe. Holding it here also keeps
        /// the delegate reachable while native code may still call it.
        /// </summary>
        private static Dictionary<RmRscCategory, Dictionary<StateChangeCb, StateChangeCb>> StateChangeCallBack = new Dictionary<RmRscCategory, Dictionary<StateChangeCb, StateChangeCb>>();
        /// <summary>
        /// Guards StateChangeCallBack. Subscribe and unsubscribe both take it before touching the
        /// outer or inner dictionary.
        /// </summary>
        private static readonly object _locker = new object();
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// Privilege is used to check privilege is exist in TV.
        /// </summary>
        internal class PrivilegeUtil
        {
            /// <summary>
            /// Built once, when PrivilegeUtil is first used. If the Cynara setup or the label read
            /// throws, the type initializer fails and every later privilege check throws too.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();

            string smackLabel;
            string uid;
            string clientSession;

            internal PrivilegeUtil()
            {
                if (Cynara.CynaraInitialize(false) != (int) Cynara.CynaraResult.CYNARA_API_SUCCESS)
                {
                    throw new IOException("Cynara initialization failed");
                }
                // The process's own security label is read once and reused for every check, so a
                // label change after startup is not picked up.
                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                // Every check sends an empty client session.
                clientSession = "";
            }

            /// <summary>
            /// The finalizer pairs with the initialize call in the constructor. Because the single
            /// instance is held in a static field, this only runs at process teardown.
            /// </summary>
            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }

            /// <summary>
            /// Check privilege is exist or not
            /// </summary>

            public bool IsAllowed(string privilegeName)
            {
                // Any result other than PERMISSION_CHECK_SUCCESS, including an error code, counts
                // as denied.
                int result = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
                if (result != (int) Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    return false;
                }
                return true;
            }

            public static bool IsAllowedStatic(string privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }
        }

        /// <summary>
        /// State changed function callback definition.
        /// </summary>
        /// <param name="state">The state handle</param>
        /// <param name="userData">The user data</param>
        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        public delegate void StateChangeCb(IntPtr state, IntPtr userData);

        /// <summary>
        /// Reads bytes up to the first zero and decodes them as UTF-8. A null pointer and an empty
        /// string both give "". For example, bytes 0x61 0x62 0x00 give "ab".
        /// </summary>
        private static string PtrToStringUtf8(IntPtr ptr) // ptr is nul-terminated
        {
            if (ptr == IntPtr.Zero)
                return "";
            int len = 0;

            while (Marshal.ReadByte(ptr, len) != 0) len++;
            // An empty string is returned without allocating a zero-length array.
            if (len == 0)
                return "";
            byte[] bytes = new byte[len];
            Marshal.Copy(ptr, bytes, 0, len);
            return global::System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// All conflict subscribers share one native subscription, and this multicast delegate fans
        /// each native notice out to them.
        /// </summary>
        static event EventHandler<RscManConflictEventArgs> ConflictEventHandlers;
        /// <summary>
        /// Kept in a static field so the marshalled delegate stays alive while native code holds
        /// its function pointer. Unsubscribing passes the same pointer back.
        /// </summary>
        static ConflictEventCb ConflictEventListener;

        internal static IntPtr DelegateToPtr(Delegate callback)
        {
            return callback == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(callback);
        }

        /// <summary>
        /// Adds an event handler for the event that is raised when there is a conflict event on Resource Manager.
        /// </summary>
        public static event EventHandler<RscManConflictEventArgs> ConflictCb
        {
            add
            {
                // The native subscription is made only when the first handler arrives. Later
                // handlers just join the multicast.
                if (ConflictEventHandlers == null)
                {
                    StartConflictEventRegister();
                }
                ConflictEventHandlers += value;
            }
            remove
            {
                ConflictEventHandlers -= value;
                // The native subscription is dropped once the last handler is removed. Removing a
                // handler that was never added can also leave the list null and trigger this.
                if (ConflictEventHandlers == null)
                {
                    StopConflictEventRegister();
                }
            }
        }

        static void StartConflictEventRegister()
        {
            // The lambda is built fresh on each start, so the pointer used to unsubscribe is the
            // one from the latest start.
            ConflictEventListener = (rm_conflict_resource_h, userData) =>
            {
                RscManConflictEventArgs e = new RscManConflictEventArgs();
                e.rm_conflict_resource_h = rm_conflict_resource_h;
                e.UserData = userData;
                // The sender is always null. The handler list is read once through ?., so a
                // handler removed while this runs cannot cause a null dereference.
                ConflictEventHandlers?.Invoke(null, e);
            };

            try
            {
                Interop.RscManager.rm_subscribe_resource_conflict_event(DelegateToPtr(ConflictEventListener), IntPtr.Zero);
            }
            catch (Exception e)
            {
                // Only the message is carried over. The original exception type and stack trace
                // are lost.
                throw new Exception(e.Message);
            }
        }

        static void StopConflictEventRegister()
        {
            try
            {
                Interop.RscManager.rm_unsubscribe_resource_conflict_event(DelegateToPtr(ConflictEventListener));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Gets resource manager category id.
        /// </summary>
        /// <param name="rsc">The conflict resource handle</param>
        /// <returns>The resource manager category id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ConflictGetCategoryId(IntPtr rsc)
        {
            // Every public query checks the platform privilege first. A denied caller gets
            // MethodAccessException with the privilege name as its message.
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg rsc: {rsc.ToString()}");
            return Interop.RscManager.rm_conflict_get_category_id(rsc);
        }

        /// <summary>
        /// Gets resource manager device id.
        /// </summary>
        /// <param name="rsc">The conflict resource handle</param>
        /// <returns>The resource manager device id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ConflictGetDeviceId(IntPtr rsc)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg rsc: {rsc.ToString()}");
            return Interop.RscManager.rm_conflict_get_device_id(rsc);
        }

        /// <summary>
        /// Gets resource manager consumer id.
        /// </summary>
        /// <param name="rsc">The conflict resource handle</param>
        /// <returns>The resource manager consumer id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ConflictGetConsumerId(IntPtr rsc)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg rsc: {rsc.ToString()}");
            return Interop.RscManager.rm_conflict_get_consumer_id(rsc);
        }

        /// <summary>
        /// Gets resource manager consumer multiview zone id.
        /// </summary>
        /// <param name="rsc">The conflict resource handle</param>
        /// <returns>The resource manager multiview zone id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ConflictGetMultiviewZoneIdConsumer(IntPtr rsc)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg rsc: {rsc.ToString()}");
            return Interop.RscManager.rm_conflict_get_multiview_zone_id_consumer(rsc);
        }

        /// <summary>
        /// Gets resource manager requester multiview zone id.
        /// </summary>
        /// <param name="rsc">The conflict resource handle</param>
        /// <returns>The resource manager multiview zone id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ConflictGetMultiviewZoneIdRequester(IntPtr rsc)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg rsc: {rsc.ToString()}");
            return Interop.RscManager.rm_conflict_get_multiview_zone_id_requester(rsc);
        }

        /// <summary>
        /// Gets resource manager app id.
        /// </summary>
        /// <param name="rsc">The conflict resource handle</param>
        /// <returns>The Resource Manager app id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static string ConflictGetAppId(IntPtr rsc)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg rsc: {rsc.ToString()}");
            IntPtr ptr = Interop.RscManager.rm_conflict_get_app_id(rsc);
            // A null native result comes back as "", not null.
            return PtrToStringUtf8(ptr);
        }

        /// <summary>
        /// Gets resource state.
        /// </summary>
        /// <param name="rsc_id">The resource id</param>
        /// <param name="state">The resource state</param>
        /// <returns>0 on success, otherwise a negative error value</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int GetResourceState(RmDevice rsc_id, out RmResourceState state)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg rsc_id: {rsc_id.ToString()}");
            return Interop.RscManager.rm_get_resource_state((int)rsc_id, out state);
        }

        /// <summary>
        /// Subscribes resource state changes.
        /// </summary>
        /// <param name="category">The resource category id</param>
        /// <param name="callback">The callback method</param>
        /// <param name="userData">The user data</param>
        /// <returns>0 on success, otherwise a negative error value</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int SubscribeResourceStateChange(RmRscCategory category, StateChangeCb callback, IntPtr userData)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // Null is refused before locking, so a null key never reaches the dictionary.
            if (null == callback)
                throw new ArgumentNullException("Input value is Null");
            Logger.Info($"arg category: {category.ToString()} callback: {callback} userData: {userData.ToString()}");
            lock (_locker)
            {
                // The inner dictionary is created the first time a category is used, and it is
                // never removed, even after it empties.
                if (!StateChangeCallBack.ContainsKey(category))
                {
                    StateChangeCallBack.Add(category, new Dictionary<StateChangeCb, StateChangeCb>());
                }
                try
                {
                    // Adding the same delegate twice to one category throws ArgumentException.
                    // That is turned into -1 without subscribing again natively.
                    StateChangeCallBack[category].Add(callback, callback);
                }
                catch (ArgumentException)
                {
                    Logger.Info($"Already added callback: {callback}");
                    return -1;
                }
            }
            // The native call runs outside the lock. If it fails, the callback stays registered
            // here, so a retry with the same delegate returns -1.
            return Interop.RscManager.rm_subscribe_resource_state_change(category, callback, userData);
        }

        /// <summary>
        /// Unsubscribes resource state changes.
        /// </summary>
        /// <param name="category">The resource category id</param>
        /// <param name="callback">The callback method</param>
        /// <returns>0 on success, otherwise a negative error value</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int UnsubscribeResourceStateChange(RmRscCategory category, StateChangeCb callback)
        {
            int ret = -1;
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (null == callback)
                throw new ArgumentNullException("Input value is Null");
            Logger.Info($"arg category: {category.ToString()} callback: {callback}");
            lock (_locker)
            {
                if (!StateChangeCallBack.ContainsKey(category))
                {
                    // An unknown category or callback throws rather than returning an error code
                    // like the other failures.
                    throw new Exception("cannot find registered callback");
                }
                if (!StateChangeCallBack[category].ContainsKey(callback))
                {
                    throw new Exception("cannot find registered callback");
                }
                // Unsubscribes with the stored instance that was passed to native code at
                // subscribe time.
                ret = Interop.RscManager.rm_unsubscribe_resource_state_change(category, StateChangeCallBack[category][callback]);
                // The entry is removed even when the native unsubscribe returns an error.
                StateChangeCallBack[category].Remove(callback);

            }
            return ret;
        }

        /// <summary>
        /// Gets resource manager category id. 
        /// </summary>
        /// <param name="state">The resource state handle</param>
        /// <returns>The resource mnaager category id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ResourceStateGetCategory(IntPtr state)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg state: {state.ToString()}");
            return Interop.RscManager.rm_rsc_state_get_category(state);
        }

        /// <summary>
        /// Gets resource manager device id. 
        /// </summary>
        /// <param name="state">The resource state handle</param>
        /// <returns>The resource mnaager device id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ResourceStateGetDeviceId(IntPtr state)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg state: {state.ToString()}");
            return Interop.RscManager.rm_rsc_state_get_device_id(state);
        }

        /// <summary>
        /// Gets resource state. 
        /// </summary>
        /// <param name="state">The resource state handle</param>
        /// <returns>The resource state</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ResourceStateGetState(IntPtr state)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg state: {state.ToString()}");
            return Interop.RscManager.rm_rsc_state_get_state(state);
        }

        /// <summary>
        /// Gets a resource list f a specific category. 
        /// </summary>
        /// <param name="category">The resource category</param>
        /// <param name="list">The resource list handle</param>
        /// <returns>0 on success, otherwise a negative error value</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int GetResourceList(RmRscCategory category, out IntPtr list)
        {
            // Unlike the other methods, this logs before the privilege check, so denied calls are
            // still logged.
            Logger.Info($"arg category: {category.ToString()}");
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // On failure the out handle is returned as native code set it, and the caller should
            // not free it.
            int ret = Interop.RscManager.rm_get_resource_list(category, out list);
            if (ret != 0)
            {
                Logger.Info("rm_get_resource_list Fails");
                return ret;
            }
            Logger.Info($"list: {list.ToString()}");
            return 0;
        }

        /// <summary>
        /// Frees the resource list.
        /// </summary>
        /// <param name="list">The resource list handle</param>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static void FreeResourceList(IntPtr list)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg list: {list.ToString()}");
            // Pass only a handle obtained from GetResourceList. Handles from ResourceListGetFirst
            // or ResourceListGetNext point into this list and are invalid once it is freed.
            Interop.RscManager.rm_free_resource_list(list);
        }

        /// <summary>
        /// Gets the next resource from a given resource list.
        /// </summary>
        /// <param name="list">The resource list handle</param>
        /// <returns>The resource list handle's next resource</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static IntPtr ResourceListGetNext(IntPtr list)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg list: {list.ToString()}");
            return Interop.RscManager.rm_resource_list_get_next(list);
        }

        /// <summary>
        /// Gets the first resource from a given resource list.
        /// </summary>
        /// <param name="list">The resource list handle</param>
        /// <returns>The resource list handle's first resource</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static IntPtr ResourceListGetFirst(IntPtr list)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg list: {list.ToString()}");
            return Interop.RscManager.rm_resource_list_get_first(list);
        }

        /// <summary>
        /// Gets the resource id.
        /// </summary>
        /// <param name="resource">The resource handle</param>
        /// <returns>The resource id</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static int ResourceGetId(IntPtr resource)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg resource: {resource.ToString()}");
            return Interop.RscManager.rm_resource_get_id(resource);
        }

        /// <summary>
        /// Gets the resource max resolution.
        /// </summary>
        /// <param name="resource">The resource handle</param>
        /// <returns>The resource max resolution</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static RmResolution ResourceGetMaxResolution(IntPtr resource)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg resource: {resource.ToString()}");
            return Interop.RscManager.rm_resource_get_max_resolution(resource);
        }

        /// <summary>
        /// Gets support overlay.
        /// </summary>
        /// <param name="resource">The resource handle</param>
        /// <returns>The boolean support overlay</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>

        public static bool ResourceSupportOverlay(IntPtr resource)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg resource: {resource.ToString()}");
            return Interop.RscManager.rm_resource_support_overlay(resource);
        }

        /// <summary>
        /// Gets the max sampling format.
        /// </summary>
        /// <param name="resource">The resoruce handle</param>
        /// <returns>The resource max sampling format</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception>
        public static RmSamplingFormat ResourceMaxSamplingFormat(IntPtr resource)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Logger.Info($"arg resource: {resource.ToString()}");
            return Interop.RscManager.rm_resource_get_max_sampling_format(resource);
        }
    }
}
