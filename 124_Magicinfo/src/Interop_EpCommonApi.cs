/*
 * Declares C-calling-convention entry points into two native shared objects whose paths come from
 * Libraries: one group of setting getters plus one setter, and an XML parser driven through opaque
 * IntPtr handles. Text results are written natively into caller-supplied StringBuilder buffers.
 * Counts and flags come back as int or bool return values or through ref int. The parser calls
 * share one handle returned by ep_xmlparser_create_object, which every later parser call takes as
 * its first argument and ep_xmlparser_delete_object takes back.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static class EPCommonApis
    {
        /// <summary>
        /// The native side receives a bare buffer with no length, so the StringBuilder's capacity
        /// must be set before the call to hold the longest text it can write. The same holds for
        /// every StringBuilder parameter here except the one that is passed with a size.
        /// </summary>
        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ep_setting_get_running_network_schedule(StringBuilder NetworkSchedulePath);

        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ep_setting_get_default_content(StringBuilder DefaultContentPath);

        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ep_setting_get_default_storage_path(StringBuilder DefaultStoragePath);

        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ep_setting_set_default_content([MarshalAs(UnmanagedType.LPStr)] string path);

        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ep_setting_get_last_local_channel_no_size();

        /// <summary>
        /// Unlike the other getters, this one passes size alongside the buffer, so the native side
        /// can be given the buffer's length; val is written back through the ref.
        /// </summary>
        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ep_setting_get_last_local_channel_no_entry(StringBuilder DefaultStoragePath, ref int val, int size);

        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ep_setting_get_channel_count(ref int val);

        [DllImport(Libraries.EPCOMMONSETTING_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ep_setting_get_last_network_channel_no(ref int val);

        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ep_xmlparser_create_object();

        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ep_xmlparser_delete_object(IntPtr parserObj);

        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ep_xmlparser_read_xml_from_file(IntPtr parserObj, [MarshalAs(UnmanagedType.LPStr)] string path);

        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ep_xmlparser_get_element_size(IntPtr parserObj, [MarshalAs(UnmanagedType.LPStr)] string name);

        /// <summary>
        /// IntPtr[] is blittable, so it is pinned rather than copied, and element handles the
        /// native side stores appear directly in the managed array. Its length is not passed, so
        /// the array needs at least as many slots as the native side fills.
        /// </summary>
        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ep_xmlparser_get_element_list(IntPtr parserObj, [MarshalAs(UnmanagedType.LPStr)] string name, IntPtr[] elements_array);

        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ep_xmlparser_get_element(IntPtr parserObj, IntPtr eleObj, [MarshalAs(UnmanagedType.LPStr)] string name);

        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ep_xmlparser_get_element_value(IntPtr parserObj, IntPtr eleObj, StringBuilder value);

        [DllImport(Libraries.EPCOMMONXMLPARSER_SO, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ep_xmlparser_get_root_element(IntPtr parserObj);
    }
}
