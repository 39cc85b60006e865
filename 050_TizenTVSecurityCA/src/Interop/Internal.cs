/*
 * Declares P/Invoke entry points into the native CA client library, all using the Cdecl calling
 * convention, plus the structs that mirror its native data. Most query calls hand back natively
 * owned pointers through out parameters, and a separate release call takes those same pointers
 * back. Signal subscription works through an opaque handle: it is created from a callback pointer,
 * used for subscribe and unsubscribe, then released.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.CA.Interop
{
    static class Internal
    {
        #region Dll Imports
        /// <summary>
        /// Bool return values here use default P/Invoke bool marshalling, which reads a 4-byte
        /// integer where any nonzero value is true.
        /// </summary>
        [DllImport(Library.CAClient, EntryPoint = "ca_general_send_ask_release", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ca_general_send_ask_release();

        /// <summary>
        /// Both out pointers are filled by native code and should later be passed to
        /// ca_op_profile_release_logo_mem, which takes the same pair.
        /// </summary>
        [DllImport(Library.CAClient, EntryPoint = "ca_op_profile_get_logo", CallingConvention = CallingConvention.Cdecl)]
        internal extern static unsafe bool ca_op_profile_get_logo(int type, out char* path_buff, out char* name_buff);

        [DllImport(Library.CAClient, EntryPoint = "ca_op_profile_release_logo_mem", CallingConvention = CallingConvention.Cdecl)]
        internal extern static unsafe void ca_op_profile_release_logo_mem(char* path_buff, char* name_buff);

        [DllImport(Library.CAClient, EntryPoint = "ca_op_profile_select_next_source", CallingConvention = CallingConvention.Cdecl)]
        internal extern static unsafe bool ca_op_profile_select_next_source(out char* path_buff, out char* name_buff);

        [DllImport(Library.CAClient, EntryPoint = "ca_op_profile_release_next_source_mem", CallingConvention = CallingConvention.Cdecl)]
        internal extern static unsafe void ca_op_profile_release_next_source_mem(char* path_buff, char* name_buff);

        /// <summary>
        /// op_data points to number_of_profiles consecutive operator_profile_data records. Reading
        /// them relies on the struct layout below matching native memory exactly.
        /// </summary>
        [DllImport(Library.CAClient, EntryPoint = "ca_op_profile_get_installed_operator_profiles_v2", CallingConvention = CallingConvention.Cdecl)]
        internal extern static unsafe bool ca_op_profile_get_installed_operator_profiles_v2(out operator_profile_data* op_data, out int number_of_profiles);

        [DllImport(Library.CAClient, EntryPoint = "ca_op_profile_release_installed_operator_profiles_mem_v2", CallingConvention = CallingConvention.Cdecl)]
        internal extern static unsafe void ca_op_profile_release_installed_operator_profiles_mem_v2(operator_profile_data* op_data, int number_of_profiles);

        [DllImport(Library.CAClient, EntryPoint = "ca_op_app_try_launch", CallingConvention = CallingConvention.Cdecl)]
        internal extern static void ca_op_app_try_launch(int type);

        /// <summary>
        /// The returned struct is passed back by value to ca_op_app_release_info_mem, so the
        /// applicationURL pointer it holds travels with the copy.
        /// </summary>
        [DllImport(Library.CAClient, EntryPoint = "ca_op_app_get_info", CallingConvention = CallingConvention.Cdecl)]
        internal extern static void ca_op_app_get_info(int type, out OperatorApplicationsInfo info);

        [DllImport(Library.CAClient, EntryPoint = "ca_op_app_release_info_mem", CallingConvention = CallingConvention.Cdecl)]
        internal extern static void ca_op_app_release_info_mem(OperatorApplicationsInfo info);

        /// <summary>
        /// cb is passed as a raw pointer. The returned IntPtr is the handle taken by
        /// ca_sig_subscribe, ca_sig_unsubscribe and ca_sig_sub_release.
        /// </summary>
        [DllImport(Library.CAClient, EntryPoint = "ca_sig_sub_create", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ca_sig_sub_create(IntPtr cb);

        [DllImport(Library.CAClient, EntryPoint = "ca_sig_sub_release", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ca_sig_sub_release(IntPtr handle);

        [DllImport(Library.CAClient, EntryPoint = "ca_sig_subscribe", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ca_sig_subscribe(IntPtr handle, int type, IntPtr prvdata, int profileId, ushort screenId);

        [DllImport(Library.CAClient, EntryPoint = "ca_sig_unsubscribe", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ca_sig_unsubscribe(IntPtr handle, int type, int profileId, ushort screenId);

        #endregion
    }

    static class Library
    {
        /// <summary>
        /// An absolute path, so the loader opens exactly this file and does no library search.
        /// </summary>
        internal const string CAClient = "/usr/lib/libca-api.so";
    }

    /// <summary>
    /// Without a StructLayout attribute, C# structs default to sequential layout. Adding, removing
    /// or reordering fields shifts every later offset and the array stride. The Description
    /// attribute has no effect on marshalling.
    /// </summary>
    [Description("@So : libca-api.so@Function : get_size_of_operator_profile_data_v2")]
    public struct operator_profile_data
    {
        public byte profileId;
        public uint profileType;
        /// <summary>
        /// name is paired with name_length, and supportedAntennaModes with
        /// numberOfSupportedAntennaModes. The pointers carry no length of their own.
        /// </summary>
        public unsafe ushort* name;
        public int name_length;
        public unsafe uint* supportedAntennaModes;
        public int numberOfSupportedAntennaModes;
        public uint antennaMode;
        public uint serviceMode;
        public byte slotId;
        /// <summary>
        /// Embedded inline by value, contributing its two uint fields to this struct's layout.
        /// </summary>
        public tv_mode_data tvMode;
        public int launcher_position;
        public unsafe char* launcher_logo_path;
        public unsafe char* guide_logo_path;
        public unsafe char* source_logo_path;
        public byte active;
        public unsafe char* UUID;
    }

    public struct tv_mode_data
    {
        public uint antennaMode;
        public uint serviceMode;
    }

    [Description("@So : libca-api.so@Function : get_size_of_operator_application_info")]
    public struct OperatorApplicationsInfo
    {
        public unsafe char* applicationURL;

        /// <summary>
        /// Forces a 1-byte field so the struct matches a native one-byte boolean rather than the
        /// 4-byte default.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool mustBeConnected;
    }
}
