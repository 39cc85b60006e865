/*
 * Wraps the native vconf key-value store for managed callers. Every public method first asks
 * Cynara whether the process holds the platform privilege, through one shared PrivilegeUtil
 * instance, and throws MethodAccessException if it does not. Each then rejects null arguments and
 * forwards to Interop.Vconf, returning the native result code unchanged. Change-notification
 * callbacks are recorded per key in a static dictionary under a lock, so a repeated registration
 * never reaches native code twice, and IgnoreKeyChanged only accepts callbacks that were recorded
 * there. Strings read from the store arrive as native buffers that are decoded as UTF-8 and then
 * freed.
 */
using System;
using Tizen.TV.System;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
using System.Collections.Generic;
using System.Text;

namespace Tizen.TV.System
{
    public class Vconf
    {
        private const string LogTag = "BXT_DOTNET_TEST";
        /// <summary>
        /// Checked by every public method before any native call is made.
        /// </summary>
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// The values of the low-memory key (memory/sysman/low_memory) that the home services compare.
        /// </summary>
        public enum LowMemoryStatus
        {
            /// <summary>
            /// The values are powers of two, so each status sits in its own bit.
            /// </summary>
            VCONFKEY_SYSMAN_LOW_MEMORY_NORMAL = 0x01,
            VCONFKEY_SYSMAN_LOW_MEMORY_SOFT_WARNING = 0x02,
            VCONFKEY_SYSMAN_LOW_MEMORY_HARD_WARNING = 0x04,
        }

        /// <summary>
        /// A single instance is built by the static field initializer the first time the type is
        /// used. Cynara is initialized once, and the label and uid are read once, so later checks
        /// reuse them. If initialization fails, the IOException surfaces as a
        /// TypeInitializationException, and every later privilege check in the process fails the
        /// same way.
        /// </summary>
        internal class PrivilegeUtil
        {
            static private PrivilegeUtil privUtil = new PrivilegeUtil();
            private string smackLabel;
            private string uid;
            private string clientSession;
            internal PrivilegeUtil()
            {
                if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
                {
                    throw new global::System.IO.IOException("Cynara initialization failed");
                }

                try { smackLabel = global::System.IO.File.ReadAllText("/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                clientSession = "";
            }
            /// <summary>
            /// Pairs with the CynaraInitialize in the constructor. The instance is held by a static
            /// field, so it is not collected while the type stays loaded.
            /// </summary>
            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }

            public bool IsAllowed(string privilegeName)
            {
                // The session is always empty. Any result other than ACCESS_ALLOWED, including
                // error codes, is treated as a denial.
                int retVal = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);

                if (retVal != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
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
            /// Takes ownership of ptr. It counts bytes up to the nul terminator, copies them, frees
            /// the native buffer with free_native_data and decodes the copy as UTF-8. For example,
            /// bytes 'a', 'b', 0 give len 2 and return "ab". A zero pointer returns "" without
            /// freeing anything.
            /// </summary>
            static string PtrToStringUtf8(IntPtr ptr) // ptr is nul-terminated
            {
                if (ptr == IntPtr.Zero)
                    return "";
                int len = 0;

                while (Marshal.ReadByte(ptr, len) != 0)
                    len++;

                // An empty native string is still freed before returning, so the buffer does not
                // leak.
                if (len == 0)
                {
                    Interop.CommonBridge.free_native_data(ptr);
                    return "";
                }
                byte[] bytes = new byte[len];
                Marshal.Copy(ptr, bytes, 0, len);
                Interop.CommonBridge.free_native_data(ptr);
                return Encoding.UTF8.GetString(bytes);
            }

        /// <summary>
        /// The signature native vconf calls back with. node points at the changed key node, which
        /// the Keynode* accessors read.
        /// </summary>
        public delegate void VconfCallBack(IntPtr node, IntPtr userData);

        /// <summary>
        /// Maps each key to the callbacks registered for it. The inner dictionary maps every
        /// delegate to itself and serves as a set. Holding the delegate here keeps it referenced
        /// while native code may still call it, until IgnoreKeyChanged removes it.
        /// </summary>
        private static Dictionary<string, Dictionary<VconfCallBack, VconfCallBack>> vconfCallBack =
                   new Dictionary<string, Dictionary<VconfCallBack, VconfCallBack>>();
        /// <summary>
        /// Guards every read and write of vconfCallBack, so a check and the add or remove that
        /// follows it happen together.
        /// </summary>
        private static readonly object _locker = new object();

        public static string KeynodeGetName(ref VconfKeyNode keynode)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (keynode == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            // Reads the name as an ANSI string. The node's memory is not freed here.
            string keyname = Marshal.PtrToStringAnsi(keynode.keyname);
            return keyname;
        }

        public static VconfType KeynodeGetType(ref VconfKeyNode keynode)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (keynode == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            return keynode.type;
        }

        public static int KeynodeGetInt(ref VconfKeyNode keynode)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (keynode == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            // Returns -1 when the node holds another type. A stored -1 looks the same, so callers
            // that must tell these apart check KeynodeGetType first.
            if (keynode.type == VconfType.Int)
            {
                return keynode.intValue;
            }
            else
            {
                return -1;
            }
        }

        public static double KeynodeGetDbl(ref VconfKeyNode keynode)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (keynode == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            if (keynode.type == VconfType.Double)
            {
                return keynode.dblValue;
            }
            else
            {
                return -1.0;
            }
        }

        public static int KeynodeGetBool(ref VconfKeyNode keynode)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (keynode == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            // The boolean comes back as an int, and -1 means the node is not a Bool.
            if (keynode.type == VconfType.Bool)
            {
                return keynode.boolValue;
            }
            else
            {
                return -1;
            }
        }

        public static string KeynodeGetStr(ref VconfKeyNode keynode)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (keynode == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            // A non-string node gives string.Empty. Unlike GetString, the pointer is copied
            // without being freed.
            if (keynode.type == VconfType.String)
            {
                string strValue = Marshal.PtrToStringAnsi(keynode.strValue);
                return strValue;
            }
            else
            {
                return string.Empty;
            }
        }

        public static int SetBool(string key, bool value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            // The native return code is passed straight through, and no exception is thrown on a
            // native failure.
            int result = Interop.Vconf.vconf_set_bool(key, value);
            return result;
        }

        public static int GetBool(string key, out bool value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            int result = Interop.Vconf.vconf_get_bool(key, out value);
            return result;
        }

        public static int SetInt(string key, int value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            int result = Interop.Vconf.vconf_set_int(key, value);
            return result;
        }

        public static int GetInt(string key, out int value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            int result = Interop.Vconf.vconf_get_int(key, out value);
            return result;
        }

        public static int SetDouble(string key, double value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            int result = Interop.Vconf.vconf_set_dbl(key, value);
            return result;
        }

        public static double GetDouble(string key, out double value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            // The native int code is returned widened to double, so 0 becomes 0.0, and the value
            // itself comes back through the out parameter.
            int result = Interop.Vconf.vconf_get_dbl(key, out value);
            return result;
        }

        public static int SetString(string key, string value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // Unlike the other setters, a null value is rejected as well as a null key.
            if (key == null || value == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            int result = Interop.Vconf.vconf_set_str(key, value);
            return result;
        }

        public static string GetString(string key)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            // The native call returns an allocated buffer, which PtrToStringUtf8 frees. A zero
            // pointer yields "", so a failed read and an empty value look alike.
            IntPtr value = Interop.Vconf.vconf_get_str(key);
            return PtrToStringUtf8(value);
        }

        public static int NotifyKeyChanged(string key, VconfCallBack callback, IntPtr userData)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if ((key == null) || (callback == null))
            {
                throw new ArgumentNullException("Input value is Null");
            }
            // Checking for the key and adding the callback happen under one lock, so two threads
            // cannot both create the inner dictionary.
            lock (_locker)
            {
                if (!vconfCallBack.ContainsKey(key))
                {
                    vconfCallBack.Add(key, new Dictionary<VconfCallBack, VconfCallBack>());
                }
                try
                {
                    // Dictionary.Add throws ArgumentException when this exact delegate is already
                    // registered for the key. That case returns 0 without registering again
                    // natively. For example, calling NotifyKeyChanged("k", cb) twice leaves only
                    // one native registration.
                    vconfCallBack[key].Add(callback, callback);
                }
                catch (global::System.ArgumentException)
                {
                    return 0;
                }
            }
            // The native registration happens after the lock is released, with the same delegate
            // instance that was stored.
            int result = Interop.Vconf.vconf_notify_key_changed(key, callback, userData);
            return result;
        }
        public static int IgnoreKeyChanged(string key, VconfCallBack callback)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if ((key == null) || (callback == null))
            {
                throw new ArgumentNullException("Input value is Null");
            }
            int result = 0;
            lock (_locker)
            {
                if (!vconfCallBack.ContainsKey(key))
                {
                    // A plain Exception is thrown when the key was never registered. Removing the
                    // same callback twice throws on the second call.
                    throw new Exception("cannot find registered callback");
                }
                if (!vconfCallBack[key].ContainsKey(callback))
                {
                    throw new Exception("cannot find registered callback");
                }
                // Passes the stored delegate, which is the same instance used at registration, and
                // then drops it from the set. The inner dictionary stays even when empty, and a
                // later NotifyKeyChanged reuses it.
                result = Interop.Vconf.vconf_ignore_key_changed(key, vconfCallBack[key][callback]);
                vconfCallBack[key].Remove(callback);
            }
            return result;
        }

        public static int SetIntAsync(string key, int value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            // The null completion callback and zero user data mean the outcome of the write is
            // never reported back. Only the immediate native return code is returned.
            int result = Interop.Vconf.vconf_set_int_async(key, value, null, IntPtr.Zero);
            return result;
        }

        public static int SetBoolAsync(string key, bool value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            int result = Interop.Vconf.vconf_set_bool_async(key, value, null, IntPtr.Zero);
            return result;
        }

        public static int SetDoubleAsync(string key, double value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            int result = Interop.Vconf.vconf_set_dbl_async(key, value, null, IntPtr.Zero);
            return result;
        }

        public static int SetStringAsync(string key, string value)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            if (key == null || value == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            int result = Interop.Vconf.vconf_set_str_async(key, value, null, IntPtr.Zero);
            return result;
        }
    }
}
