using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Information
{
    /// <summary>
    /// Provides method to get current usage of resources such as memory and cpu
    /// and detect hardware specificaition including number of processor.
    /// </summary>
    public class RuntimeInfo
    {
        /// <summary>
        /// This dictionary keeps each registered delegate reachable, so the garbage collector
        /// cannot reclaim it while native code still holds its function pointer.
        /// </summary>
        private static Dictionary<RuntimeInfoKeyE, RuntimeInfoChangedCb> runtimeInfoCallback = new Dictionary<RuntimeInfoKeyE, RuntimeInfoChangedCb>();
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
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
            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }
            public bool IsAllowed(string privilegeName)
            {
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

            private static PrivilegeUtil privUtil = new PrivilegeUtil();
        };

    /// <summary>
    /// Gets the integer value of the runtime information.
    /// </summary>
        public static int RuntimeInfoGetValueInt(RuntimeInfoKeyE key,out int value)
        {
           if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
           {
               throw new global::System.MethodAccessException(PlatformPrivilege);
           }
           return Interop.RuntimeInfo.runtime_info_get_value_int_0(key, out value);
        }
        /// <summary>
        /// Gets the boolean value of the runtime information.
        /// </summary>
        public static int RuntimeInfoGetValueBool(RuntimeInfoKeyE key, out bool value)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            return Interop.RuntimeInfo.runtime_info_get_value_bool_0(key, out value);
        }
        /// <summary>
        /// Gets the double value of the runtime information.
        /// </summary>
        public static int RuntimeInfoGetValueDouble(RuntimeInfoKeyE key, out double value)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            return Interop.RuntimeInfo.runtime_info_get_value_double_0(key, out value);
        }
        /// <summary>
        /// Gets the string value of the runtime information.
        /// </summary>
        public static int RuntimeInfoGetValueString(RuntimeInfoKeyE key, out string value)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            return Interop.RuntimeInfo.runtime_info_get_value_string_0(key, out value);
        }
        /// <summary>
        /// Registers a callback invoked when the runtime information of the key changes.
        /// </summary>
        public static int RuntimeInfoSetChangedCb(RuntimeInfoKeyE key, RuntimeInfoChangedCb callBack, IntPtr userData)
        {

            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }

            // Holding the lock means registering and unregistering the same key cannot interleave
            // while the dictionary is being updated.
            lock (_locker)
            {
                try
                {
                    // Indexer assignment replaces any earlier entry for the key, so registering
                    // twice keeps only the newer delegate alive.
                    runtimeInfoCallback[key] = callBack;
                }
                catch (ArgumentException)
                {
                    return -1;
                }
                // A null callback is passed to native code as a zero pointer, yet it is still stored
                // in the dictionary, so a later unset for this key finds an entry.
                return Interop.RuntimeInfo.runtime_info_set_changed_cb_0(key, callBack == null ? IntPtr.Zero: Marshal.GetFunctionPointerForDelegate(callBack), userData);
            }
        }
        /// <summary>
        /// Unregisters the changed callback of the key.
        /// </summary>
        public static int RuntimeInfoUnsetChangedCb(RuntimeInfoKeyE key)
        {
            int ret = -1;
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            lock (_locker)
            {
                // Unsetting a key that was never registered throws and never reaches native code.
                if (!runtimeInfoCallback.ContainsKey(key))
                {
                    throw new Exception("cannot find registered callback");
                }
                // The native unregister runs before the delegate is dropped from the dictionary,
                // so the delegate stays alive until native code has let go of its pointer.
                ret = Interop.RuntimeInfo.runtime_info_unset_changed_cb_0(key);
                runtimeInfoCallback.Remove(key);
            }
            return ret;
        }
        /// <summary>
        /// Gets the system memory information.
        /// </summary>
        public static int RuntimeInfoGetSystemMemoryInfo(ref RuntimeMemoryInfoS info)
        {
            // A null argument is rejected before the privilege check, so a null input throws
            // ArgumentNullException whatever the privilege.
            if (info == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            // The struct is copied to unmanaged memory for native code to fill, then read back
            // into info. If the call between throws, this block is never freed.
            IntPtr memInfoHandle = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, memInfoHandle, false);
            int ret = Interop.RuntimeInfo.runtime_info_get_system_memory_info_0(memInfoHandle);
            info = (RuntimeMemoryInfoS)Marshal.PtrToStructure(memInfoHandle, typeof(RuntimeMemoryInfoS));
            Marshal.FreeHGlobal(memInfoHandle);
            memInfoHandle = IntPtr.Zero;
            return ret;
        }
        /// <summary>
        /// Gets the memory information of the given processes.
        /// </summary>
        public static int RuntimeInfoGetProcessMemoryInfo(int[] pid, int size, ref ProcessMemoryInfoS[] info)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            IntPtr tempHandle;
            // The whole pid array is passed, and native code reads size ids from it.
            int ret = Interop.RuntimeInfo.runtime_info_get_process_memory_info_0(pid, size, out tempHandle);
            if (ret != 0)
            {
                return ret;
            }

            // Each result is read at a fixed stride. For example, with a 12 byte struct, entry 2
            // starts 24 bytes past tempHandle.
            int structSize = Marshal.SizeOf(typeof(ProcessMemoryInfoS));
            // The loop trusts size; info must hold at least size elements, and
            // tempHandle is read only when ret reports success.
            for (int i = 0; i < size; i++)
            {
                info[i] = (ProcessMemoryInfoS)Marshal.PtrToStructure(tempHandle + structSize * i, typeof(ProcessMemoryInfoS));
            }
            Marshal.FreeHGlobal(tempHandle);
            return ret;
        }
            /// <summary>
            /// Gets the system CPU usage.
            /// </summary>
            public static int RuntimeInfoGetCpuUsage(ref RuntimeCpuUsageS usage)
        {
            if (usage == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }

            // This follows the same copy, native fill and copy back pattern as the system memory
            // query.
            IntPtr memInfoHandle = Marshal.AllocHGlobal(Marshal.SizeOf(usage));
            Marshal.StructureToPtr(usage, memInfoHandle, false);
            int ret = Interop.RuntimeInfo.runtime_info_get_cpu_usage_0(memInfoHandle);
            usage = (RuntimeCpuUsageS)Marshal.PtrToStructure(memInfoHandle, typeof(RuntimeCpuUsageS));
            Marshal.FreeHGlobal(memInfoHandle);
            memInfoHandle = IntPtr.Zero;
            return ret;
        }
        /// <summary>
        /// Gets the CPU usage of the given processes.
        /// </summary>
        public static int RuntimeInfoGetProcessCpuUsage(int[] pid, int size, ref ProcessCpuUsageS[] usage)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            IntPtr tempHandle;
            // This has the same layout as the process memory query: the pid array is passed, and
            // size entries are read at a stride of one struct.
            int ret = Interop.RuntimeInfo.runtime_info_get_process_cpu_usage_0(pid, size, out tempHandle);
            if (ret != 0)
            {
                return ret;
            }
            int structSize = Marshal.SizeOf(typeof(ProcessCpuUsageS));
            for (int i = 0; i < size; i++)
            {
                usage[i] = (ProcessCpuUsageS)Marshal.PtrToStructure(tempHandle + structSize * i, typeof(ProcessCpuUsageS));
            }
            Marshal.FreeHGlobal(tempHandle);
            return ret;
        }
        /// <summary>
        /// Gets the number of processor cores.
        /// </summary>
        public static int RuntimeInfoGetProcessorCount(out int num_core)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                    throw new global::System.MethodAccessException(PlatformPrivilege);
             }
            return Interop.RuntimeInfo.runtime_info_get_processor_count_0(out num_core);
        }
        /// <summary>
        /// Gets the current frequency of the processor core.
        /// </summary>
        public static int RuntimeInfoGetProcessorCurrentFrequency(int core_idx, out int cpu_freq)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            return Interop.RuntimeInfo.runtime_info_get_processor_current_frequency_0(core_idx, out cpu_freq);
        }
        /// <summary>
        /// Gets the maximum frequency of the processor core.
        /// </summary>
        public static int RuntimeInfoGetProcessorMaxFrequency(int core_idx, out int max_cpu_freq)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            return Interop.RuntimeInfo.runtime_info_get_processor_max_frequency_0(core_idx, out max_cpu_freq);
        }
    };


}
