/*
 * Declares the P/Invoke entry points of the native PVR service library, whose absolute path comes
 * from Library.PvrLib. Every call uses the C calling convention and returns an int status code.
 * Outputs come back through ref parameters, caller-allocated StringBuilder buffers, or arrays the
 * native side fills. Recording and playback work uses plain int handles: the svc_pvr_get_handle
 * calls produce them, the play, record and progress calls take them, and svc_pvr_release_handle
 * gives them back. Callback registration is grouped in the nested Internal struct, and because
 * every method is internal, only code in this assembly can call them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;

namespace Tizen.TV.Broadcast.Pvr
{
    ///<Summary> Safe C API Wrapper for libpvr-service-api </Summary>
    public class PvrServiceCTypeAPI
    {
        /// <summary>
        /// internal callback registration functions.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300", Justification = "Hiding struct to follow framework guidelines")]
        public struct Internal
        {
            /// <summary>
            /// func must be a native function pointer, such as one from
            /// Marshal.GetFunctionPointerForDelegate. The delegate behind it must stay referenced
            /// for as long as it is registered, because the garbage collector cannot see the raw
            /// address held by native code. user_data is passed through as an opaque pointer.
            /// </summary>
            [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int svc_pvr_register_result_pvr_cb(IntPtr func, IntPtr user_data);

            /// <summary>
            /// Unregistering takes only the function pointer, so the caller has to keep the exact
            /// value it passed when registering.
            /// </summary>
            [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int svc_pvr_unregister_result_pvr_cb(IntPtr func);

            /// <summary>
            /// Follows the same pointer lifetime and register/unregister pairing as the result
            /// callback above.
            /// </summary>
            [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int svc_pvr_register_signal_cb(IntPtr func, IntPtr user_data);

            [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int svc_pvr_unregister_signal_cb(IntPtr func);

            /// <summary>
            /// Follows the same pointer lifetime and register/unregister pairing as the other
            /// callback registrations.
            /// </summary>
            [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int svc_pvr_register_to_other_apps_cb(IntPtr func, IntPtr user_data);

            [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int svc_pvr_unregister_to_other_apps_cb(IntPtr func);
        }


        /// <summary>
        /// Takes no arguments, so any service state set up here lives inside the native library
        /// rather than in managed objects.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_service_init();

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_service_destroy();

        /// <summary>
        /// The handle comes back through ref, so the caller's variable must be assigned before the
        /// call. C# requires that for ref arguments.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_handle(ref int handle);

        /// <summary>
        /// The caller allocates handle_list and passes its size as length, because a managed array
        /// carries no length across the boundary. The number of handles returned comes back through
        /// count.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_handle_for_record(int[] handle_list, int length, ref int count);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_handle_for_playback(ref int handle);

        /// <summary>
        /// Returns a handle produced by one of the svc_pvr_get_handle calls.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_release_handle(int handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_pause(int handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_step_frame(int handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_resume(int handle);

        /// <summary>
        /// Enum arguments are marshalled as their underlying integer values, so the enum's
        /// numbering must match the native definitions.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_forward(int handle, Types.PsPlayForwardType forward_type);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_rewind(int handle, Types.PsPlayRewindType rewind_type);

        /// <summary>
        /// skip_type is marshalled as an integer like the other enums. skip_pos and rate travel as
        /// plain ints next to it.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_skip(int handle, Types.PsPlaySkipType skip_type, int skip_pos, int rate);

        /// <summary>
        /// uri is marshalled as a null-terminated char string that exists only for the duration of
        /// the call.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_start(int handle, string uri, int start_pos);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_stop(int handle);

        /// <summary>
        /// Acts on no handle, unlike svc_pvr_play_stop.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_play_stop_all();

        /// <summary>
        /// Service IDs are 64-bit unsigned here, the same type as
        /// Macro.CompositeRecordingServiceId.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_record_start(int handle, ulong service_id, Types.PsRecordType record_type);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_record_stop(int handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_switch_to_record(int handle, Types.PsSwitchType switch_type);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_stop_pvr(int handle);

        /// <summary>
        /// Takes the service ID as a signed long, unlike the ulong used by the other service-ID
        /// calls, so a caller holding a ulong has to cast it.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_stop_pvr_sync(long serviceID, string called_app);

        /// <summary>
        /// Returns three outputs through ref: a PsResult struct and two 64-bit values. The struct's
        /// managed layout must match the native one.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_progress(int handle, ref Types.PsResult result, ref long time, ref long duration);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_set_recording_duration(int handle, int duration);

        /// <summary>
        /// The duration setter takes its int by value, while this getter writes the duration into a
        /// ref int.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_recording_duration(int handle, ref int duration);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_ch_change_available_on_recording(ulong service_id, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_pre_channel_change_on_recording(ulong service_id, ref int result, ref int iHandle);

        /// <summary>
        /// No buffer length is passed, so the StringBuilder's Capacity must already be large enough
        /// for whatever the native side writes. The marshaller allocates a native buffer of that
        /// size and copies the text back after the call.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_recording_uri(int handle, StringBuilder uri);

        /// <summary>
        /// Uses the same caller-sized StringBuilder rule as svc_pvr_get_recording_uri, but looks
        /// the recording up by service ID instead of by handle.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_recording_uri_by_service_id(ulong service_id, StringBuilder uri);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_current_service_id(ref ulong service_id);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_current_livetv_service_id(ref ulong service_id);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_inf_uri(int handle, StringBuilder uri);

        /// <summary>
        /// The timeshift choice is passed as a PsRecordType value, and the answer comes back in the
        /// PsResult struct rather than in the int return.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_precheck_recording_available(ulong service_id, Types.PsRecordType is_timeshift, ref Types.PsResult result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_need_performance_test(ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_start_performance_test(int dev_handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_performance_test_result(int dev_handle, ref Types.PsResult result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_set_default_rec_device(int dev_handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_default_rec_device(ref int dev_handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_potential_rec_dev(ref int dev_handle);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_next_def_rec_dev(ref int dev_handle);

        /// <summary>
        /// [Out] makes the marshaller copy the array contents from native to managed after the
        /// call. length tells the native side how many slots exist, and num_of_list reports how
        /// many were filled.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_device_list([Out] int[] device_handle_list, int length, ref int num_of_list);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_rec_device_list([Out] int[] device_handle_list, int length, ref int num_of_list);

        /// <summary>
        /// dev_info is passed by reference as a pointer to the struct, so PsDeviceInfo's field
        /// order and sizes must match the native struct.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_device_info(int dev_handle, ref Types.PsDeviceInfo dev_info);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_dev_total(ref int dev_total);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_rec_dev_total(ref int rec_dev_total);

        /// <summary>
        /// Like the URI getters, this passes no length, so the StringBuilder's capacity sets the
        /// buffer size.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_default_rec_dev_name(StringBuilder dev_name);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_rec_dev_name(int device_key, StringBuilder dev_name);

        /// <summary>
        /// mnt_path is an input string, and product_name is an output buffer sized by its capacity.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_rec_product_name(string mnt_path, StringBuilder product_name);

        /// <summary>
        /// The yes/no answer comes back in result, separate from the int status return, so a caller
        /// has to check both values.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_timeshifting(ulong service_id, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_recording(ulong service_id, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_timer_recording(ulong service_id, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_recording_now(ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_playing_multimedia(ref uint result);

        /// <summary>
        /// The file information is an input here but is still passed by ref, which sends a pointer
        /// to the caller's struct.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_set_pvr_file_info_ex(string file_path, ref Types.PvrFileInfo pvr_info);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_pvr_file_info(string file_path, ref Types.PvrFileInfo pvr_info);

        /// <summary>
        /// Both sizes come back as 64-bit values through ref.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_rec_dev_capacity(ref long total_size, ref long avail_size);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_exist_rec_device(ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_available(ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_current_recording_count(ref int count);

        /// <summary>
        /// Whether the deletion took effect is reported in result, separate from the status return.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_delete_record_file(string file_path, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_file_recorded_local(string file_path, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_recording_file(string file_path, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_support_pvr(ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_system_record_num(ref int count);

        /// <summary>
        /// The flag is set as an int but read back through a ref uint in
        /// svc_pvr_get_ts_auto_start_flag, so callers convert between the two.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_set_ts_auto_start_flag(int ts_auto_start_flag);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_ts_auto_start_flag(ref uint ts_auto_start_flag);

        /// <summary>
        /// The thumbnail type comes back as an enum through ref, and result carries a separate
        /// answer.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_ci_thumb_type(string file_name, ref Types.PsPvrThumbType thumb_type, ref uint result);

        /// <summary>
        /// info_type and play_count are both outputs, alongside result and the status return.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_content_info(string file_name, ref Types.PsPvrInfoType info_type, ref int play_count, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_this_whole_file_exceeded_retention_limit(string file_name, ref uint limit_file);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_expired_content_sections(string file_name, ref Types.PsExpiredContentSection expired_content_sections, ref int expired_content_sections_len, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_thumbnail_valid(string file_name, int position, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_rec_device_key_by_index(int index, ref int key);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_rec_default_dev_index(ref int index);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_recording_available(ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_all_descrambled(ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_max_recordable_time(ref int time);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_timeshifting_now(ref uint result);

        /// <summary>
        /// source_type is a plain int rather than an enum.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_is_source_change_available_on_recording(int source_type, ref uint result);

        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int _get_pvr_macro_name(int source_type, int enum_value);

        /// <summary>
        /// The caller allocates service_id_list with 64-bit entries, passes its size as length, and
        /// reads how many IDs were filled from count.
        /// </summary>
        [DllImport(Library.Library.PvrLib, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int svc_pvr_get_recording_service_id_list([Out] ulong[] service_id_list, int length, ref int count);
    }
}
