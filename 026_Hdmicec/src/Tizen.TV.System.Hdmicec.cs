/*
 * Declares the P/Invoke bindings from managed code to a native HDMI-CEC shared library, all loaded
 * through the single path held in Libraries.Hdmicec. They cover signal subscription with a managed
 * callback, proxy setup and teardown, key sending, device and receiver queries, receiver power and
 * sound control, and multi-view calls. Every binding except the two proxy calls returns an int
 * straight from native code. Any value beyond that int comes back through out parameters, and
 * several of those are strings that the marshaler builds from native memory.
 */
using System;
using System.Runtime.InteropServices;

internal static class Interop
{
    internal static class Hdmicec
    {
        /// <summary>
        /// signal_id is a plain int, so a CEC_SIGNAL value must be cast. The runtime does not keep
        /// the callback delegate alive for native code, so the caller must hold a reference to it
        /// for as long as the subscription lasts. Otherwise the garbage collector may collect it
        /// and a later native call into it would fail.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_subscribe_signal")]
        internal static extern int cec_subscribe_signal(int signal_id, Tizen.TV.System.Hdmicec.cec_signal_handler_cb callback_function, IntPtr user_data);

        /// <summary>
        /// Only the signal id is passed here; the delegate given to cec_subscribe_signal is not
        /// named in this call.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_unsubscribe_signal")]
        internal static extern int cec_unsubscribe_signal(int signal_id);

        /// <summary>
        /// Both proxy calls return void, so managed code gets no result from either of them.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_init_proxy")]
        internal static extern void cec_init_proxy();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_close_proxy")]
        internal static extern void cec_close_proxy();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_check_status")]
        internal static extern int cec_check_status(int status);

        /// <summary>
        /// The key is a raw int with no managed enum attached, and cec_release_key_to_hdmicec takes
        /// the same form.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_send_key_to_hdmicec")]
        internal static extern int cec_send_key_to_hdmicec(int key);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_release_key_to_hdmicec")]
        internal static extern int cec_release_key_to_hdmicec(int key);

        /// <summary>
        /// key_name is an IntPtr rather than a string, so the caller must allocate a native string
        /// itself (for example with Marshal.StringToHGlobalAnsi) and free it after the call
        /// returns.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_check_remocon_key")]
        internal static extern int cec_check_remocon_key(IntPtr key_name);

        /// <summary>
        /// is_receiver_included is declared int, not bool, so no bool marshaling applies and the
        /// caller passes the integer directly. The count is only written through the out parameter.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_device_count")]
        internal static extern int cec_get_device_count(int is_receiver_included, out int device_count);

        /// <summary>
        /// For an out string, the marshaler reads the native char pointer, copies it into a managed
        /// string and then frees the native buffer. The native side must therefore return memory
        /// that the runtime's allocator can release. The same applies to every out string below.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_device_name")]
        internal static extern int cec_get_device_name(int device_index, out string device_name);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_device_port_num")]
        internal static extern int cec_get_device_port_num(int device_index, out int device_port_num);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_active_device_name")]
        internal static extern int cec_get_active_device_name(out string device_name);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_device_name_by_logical_address")]
        internal static extern int cec_get_device_name_by_logical_address(int logical_address, out string device_name);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_device_type")]
        internal static extern int cec_get_device_type(int device_index, out string device_type);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_tuner_device")]
        internal static extern int cec_is_tuner_device();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_active_source")]
        internal static extern int cec_is_active_source(int device_index);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_has_active_source")]
        internal static extern int cec_has_active_source();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_active_source")]
        internal static extern int cec_set_active_source();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_only_receiver_connected")]
        internal static extern int cec_is_only_receiver_connected(int hdmi_port);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_receiver_available")]
        internal static extern int cec_is_receiver_available();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_toggle_receiver")]
        internal static extern int cec_toggle_receiver();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_receiver_on")]
        internal static extern int cec_set_receiver_on();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_receiver_off")]
        internal static extern int cec_set_receiver_off();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_start_device_searching")]
        internal static extern int cec_start_device_searching();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_stop_device_searching")]
        internal static extern int cec_stop_device_searching();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_volume_control_enable")]
        internal static extern int cec_is_volume_control_enable();

        /// <summary>
        /// Both sources are passed as plain ints in the order from, then to.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_send_routing_change")]
        internal static extern int cec_send_routing_change(int from_source, int to_source);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_enable")]
        internal static extern int cec_is_enable();

        /// <summary>
        /// The flag goes in as an int, matching cec_set_receiver_power_onoff below.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_enable")]
        internal static extern int cec_set_enable(int is_enable);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_determine")]
        internal static extern int cec_determine();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_receiver_power_status")]
        internal static extern int cec_get_receiver_power_status();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_sound_mode")]
        internal static extern int cec_set_sound_mode(int mode);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_receiver_same_vender")]
        internal static extern int cec_is_receiver_same_vender();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_receiver_power_onoff")]
        internal static extern int cec_set_receiver_power_onoff(int onoff);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_factory_test_start")]
        internal static extern int cec_factory_test_start();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_has_tuner")]
        internal static extern int cec_has_tuner();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_tuner_device_port")]
        internal static extern int cec_get_tuner_device_port();

        /// <summary>
        /// Five int values plus a separate size argument are passed by value, so no buffer crosses
        /// the boundary.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_send_receiver_option_data")]
        internal static extern int cec_send_receiver_option_data(int param1, int param2, int param3, int param4, int param5, int size);

        /// <summary>
        /// One native call fills three out values at once: the name string plus two ints.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_device_info_by_hdmi_port")]
        internal static extern int cec_get_device_info_by_hdmi_port(int hdmi_port, out string device_name, out int logical_address, out int vendor_para);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_give_osd_name")]
        internal static extern int cec_give_osd_name();

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_device_power_status_by_hdmi_port")]
        internal static extern int cec_get_device_power_status_by_hdmi_port(int hdmi_port);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_device_stream_path_by_hdmi_port")]
        internal static extern int cec_set_device_stream_path_by_hdmi_port(int hdmi_port);

        /// <summary>
        /// This call returns two out strings, and each is freed natively after it is copied.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_get_receiver_info_data")]
        internal static extern int cec_get_receiver_info_data(out string model_name, out string icon_path);

        /// <summary>
        /// vsid is marshaled in as a null-terminated string with the default DllImport charset. The
        /// same string form is used by the two multi-view calls that follow.
        /// </summary>
        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_receiver_on_in_multi_view")]
        internal static extern int cec_set_receiver_on_in_multi_view(string vsid);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_set_receiver_off_in_multi_view")]
        internal static extern int cec_set_receiver_off_in_multi_view(string vsid);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_check_receiver_availability_in_multiview")]
        internal static extern int cec_check_receiver_availability_in_multiview(string vsid);

        [DllImport(Libraries.Hdmicec, EntryPoint = "cec_is_second_depth_available")]
        internal static extern int cec_is_second_depth_available();
    }

    /// <summary>
    /// This class holds the library path that each DllImport above refers to.
    /// </summary>
    internal static class Libraries
    {
        /// <summary>
        /// The path is absolute and includes the soname suffix, so the loader opens exactly this
        /// file without probing for names. It is a const because attribute arguments must be
        /// compile-time constants.
        /// </summary>
        public const string Hdmicec = "/usr/lib/libhdmicec-api.so.0";
    }
}
