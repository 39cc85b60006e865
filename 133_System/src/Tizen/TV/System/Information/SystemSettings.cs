/*
 * Exposes typed get and set calls for system settings, plus change-callback registration, each
 * gated by a Cynara check of the platform privilege. A nested helper opens one Cynara session,
 * reads the process security label and user id once, and answers every check from that cached
 * context. Native results are returned as raw integers. Only a denied privilege or an unregister
 * of an unknown key throws. Registered delegates are kept in a dictionary under a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Information
{
    /// <summary>
    /// Provides methods to identify detailed information of system setting 
    /// using system_settings_key_e enum values.
    /// </summary>
    public class SystemSettings
    {
        private const string Tag = "DOTNET_SYSTEM_SETTINGS";
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Maps each key to its registered delegate. This reference keeps the delegate alive while
        /// native code holds its function pointer.
        /// </summary>
        private static Dictionary<SystemSettingsKey, system_settings_changed_cb> systemSettingsCallback = new Dictionary<SystemSettingsKey, system_settings_changed_cb>();
        private static readonly object _locker = new object();

        internal class PrivilegeUtil
        {
            private string smackLabel;
            private string uid;
            private string clientSession;

            internal PrivilegeUtil()
            {
                if (Cynara.CynaraInitialize(false) != 0)
                {
                    throw new IOException("Cynara initialization failed");
                }

                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                clientSession = "";
            }
            /// <summary>
            /// The shared session is finished only when this instance is finalized, not after each
            /// check.
            /// </summary>
            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }
            public bool IsAllowed(string privilegeName)
            {
                // Any result other than allowed, including a Cynara error code, is reported as
                // false, which callers turn into MethodAccessException.
                if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName)
                            != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    return false;
                }

                return true;
            }
            public static bool IsAllowedStatic(string privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }

            /// <summary>
            /// Created by the static initializer on first use of PrivilegeUtil. If Cynara fails to
            /// start, the IOException surfaces as a TypeInitializationException, and every later
            /// check fails the same way.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();
        };

        /// <summary>
        /// Sets the system setting value.
        /// </summary>
     public static int SetValueInt(SystemSettingsKey key, int value)
        {
           // Every public method runs this same check before touching native code, with the
           // privilege name as the exception message.
           if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
           {
               throw new global::System.MethodAccessException(PlatformPrivilege);
           }
           return Interop.SystemSettings.system_settings_set_value_int(key, value);
        }
        /// <summary>
        /// Gets the system setting value.
        /// </summary>
        public static int GetValueInt(SystemSettingsKey key, out int value)
        {
           if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
           {
               throw new global::System.MethodAccessException(PlatformPrivilege);
           }
           return Interop.SystemSettings.system_settings_get_value_int(key, out value);
        }
        /// <summary>
        /// Sets the system setting value.
        /// </summary>
        public static int SetValueBool(SystemSettingsKey key, bool value)
        {
           if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
           {
               throw new global::System.MethodAccessException(PlatformPrivilege);
           }
           return Interop.SystemSettings.system_settings_set_value_bool(key, value);
        }
        /// <summary>
        /// Gets the system setting value.
        /// </summary>
         public static int GetValueBool(SystemSettingsKey key, out bool value)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            return Interop.SystemSettings.system_settings_get_value_bool(key, out value);
        }
        /// <summary>
        /// Sets the system setting value.
        /// </summary>
        public static int SetValueString(SystemSettingsKey key, string value)
        {
           if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
           {
               throw new global::System.MethodAccessException(PlatformPrivilege);
           }
           return Interop.SystemSettings.system_settings_set_value_string(key, value);
        }
        /// <summary>
        /// Gets the system setting value.
        /// </summary>
        public static int GetValueString(SystemSettingsKey key, out string value)
        {
           if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
           {
               throw new global::System.MethodAccessException(PlatformPrivilege);
           }
           return Interop.SystemSettings.system_settings_get_value_string(key, out value);
        }
        /// <summary>
        /// Registers a callback function to be invoked when the specified key values are changed.
        /// </summary>
        public static int SetChangedCb(SystemSettingsKey key, system_settings_changed_cb callback, IntPtr userData)
        {
            int ret = 0;
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            // The lock makes the native call and the dictionary update one step relative to other
            // register and unregister calls.
            lock (_locker)
            {
                // A null callback is passed as a null function pointer. Otherwise the pointer is
                // taken from the delegate, which must stay referenced for as long as it is
                // registered.
                ret = Interop.SystemSettings.system_settings_set_changed_cb(key, callback == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(callback), userData);
				if (ret < 0)
				{
				    Log.Error(Tag, "registration failed for key(" + (int)key + "): " + key.ToString() + " with error " + ret);
				}
				else
				{
                    // Stored only after native registration succeeds. Registering the same key
                    // again replaces the entry and drops the dictionary's reference to the earlier
                    // delegate.
                    systemSettingsCallback[key] = callback;
				}
            }
            return ret;
        }
        /// <summary>
        /// Unsets the changed callback for the specified key values.
        /// </summary>
         public static int UnsetChangedCb(SystemSettingsKey key)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            int ret = -1;
            lock (_locker)
            {
                // Throws a plain Exception when this class holds no registration for the key, for
                // example after a failed SetChangedCb.
                if (!systemSettingsCallback.ContainsKey(key))
                {
                    throw new Exception("cannot find registered callback");
                }
                ret = Interop.SystemSettings.system_settings_unset_changed_cb(key);
                // The entry is removed whatever the native unset returned, and that result is
                // passed back to the caller.
                systemSettingsCallback.Remove(key);
            }
            return ret;
        }
    };
}
