/*
 * Binds the runtime-info API under C# names ending in _0, with EntryPoint giving each native name.
 * Values are read by RuntimeInfoKeyE key as int, bool, double or string. A change callback is set
 * per key, and unsetting takes only the key. Memory, CPU usage, processor count and per-core
 * frequency are queried directly.
 */
using Tizen.TV.System.Information;
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class RuntimeInfo
    {
        #region Runtime Info
        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_value_int")]
        internal static extern int runtime_info_get_value_int_0(RuntimeInfoKeyE key, out int value);

        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_value_bool")]
        internal static extern int runtime_info_get_value_bool_0(RuntimeInfoKeyE key, out bool value);

        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_value_double")]
        internal static extern int runtime_info_get_value_double_0(RuntimeInfoKeyE key, out double value);

        /// <summary>
        /// out string makes the marshaller copy the native text into a managed string.
        /// </summary>
        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_value_string")]
        internal static extern int runtime_info_get_value_string_0(RuntimeInfoKeyE key, out string value);

        /// <summary>
        /// callback is a raw function pointer. The delegate behind it must stay referenced until
        /// runtime_info_unset_changed_cb_0 is called for the same key.
        /// </summary>
        [DllImport(Libraries.RuntimeInfo, EntryPoint = "runtime_info_set_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int runtime_info_set_changed_cb_0(RuntimeInfoKeyE key, IntPtr callback, IntPtr user_data);

        [DllImport(Libraries.RuntimeInfo, EntryPoint = "runtime_info_unset_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int runtime_info_unset_changed_cb_0(RuntimeInfoKeyE key);

        /// <summary>
        /// info points to memory the caller provides for the native memory record.
        /// </summary>
        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_system_memory_info")]
        internal static extern int runtime_info_get_system_memory_info_0(IntPtr info);

        /// <summary>
        /// This overload and the int[] one bind the same native function. C# picks the int[]
        /// overload when an array is passed, and this one for a single int variable.
        /// </summary>
        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_process_memory_info")]
        internal static extern int runtime_info_get_process_memory_info_0(out int pid, int size, out IntPtr info);

        /// <summary>
        /// pid holds size process ids. info receives a native array that the caller must free.
        /// </summary>
        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_process_memory_info")]
        internal static extern int runtime_info_get_process_memory_info_0(int[] pid, int size, out IntPtr info);

        /// <summary>
        /// usage is a raw pointer to caller memory for the native CPU usage record.
        /// </summary>
        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_cpu_usage")]
        internal static extern int runtime_info_get_cpu_usage_0(IntPtr usage);

        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_process_cpu_usage")]
        internal static extern int runtime_info_get_process_cpu_usage_0(out int pid, int size, out IntPtr usage);

        /// <summary>
        /// As with the memory call, the int[] overload passes size process ids and gets a native
        /// array back through usage.
        /// </summary>
        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_process_cpu_usage")]
        internal static extern int runtime_info_get_process_cpu_usage_0(int[] pid, int size, out IntPtr usage);

        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_processor_count")]
        internal static extern int runtime_info_get_processor_count_0(out int num_core);

        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_processor_current_frequency")]
        internal static extern int runtime_info_get_processor_current_frequency_0(int core_idx, out int cpu_freq);

        [DllImport(Libraries.RuntimeInfo, CallingConvention = CallingConvention.Cdecl, EntryPoint = "runtime_info_get_processor_max_frequency")]
        internal static extern int runtime_info_get_processor_max_frequency_0(int core_idx, out int cpu_freq);
        #endregion
    }
}
