/*
 * Binds the native screen-manager library's C entry points, one extern per exported function.
 * Event subscriptions come in subscribe/unsubscribe pairs that share the screen_manager_cb
 * delegate type. Getters write their result through ref parameters and setters take values. Enum
 * arguments come from the Tizen.TV.System.Screen namespace through the Screen alias and cross as
 * plain 32-bit numbers. Every call except the initialization check returns a raw int status, and
 * the marshaler never turns it into an exception, so callers must test it themselves.
 */
using System;
using System.Runtime.InteropServices;
using Screen = Tizen.TV.System.Screen;

internal static partial class Interop
{
    internal static partial class ScreenAPINative
    {
        // ScreenManager API
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_is_initialized")]
        internal static extern bool
        screen_manager_is_initialized();

        /// <summary>
        /// The delegate is turned into a native function pointer, and the IntPtr data crosses as a
        /// raw pointer-sized value. Keep the delegate instance referenced for as long as the
        /// subscription lasts. Nothing in this declaration stops the garbage collector from
        /// reclaiming it while native code still holds the pointer.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_ambientapp_wakeup")]
        internal static extern int
        screen_manager_subscribe_ambientapp_wakeup(screen_manager_cb cb, IntPtr data);

        /// <summary>
        /// Unsubscribe takes only the callback, so pass the same delegate instance used to
        /// subscribe. A freshly created delegate, even for the same method, marshals to a different
        /// function pointer.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_ambientapp_wakeup")]
        internal static extern int
        screen_manager_unsubscribe_ambientapp_wakeup(screen_manager_cb cb);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_mobile_detection_state_changed")]
        internal static extern int
        screen_manager_subscribe_mobile_detection_state_changed(screen_manager_cb cb, IntPtr data);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_mobile_detection_state_changed")]
        internal static extern int
        screen_manager_unsubscribe_mobile_detection_state_changed(screen_manager_cb cb);

        /// <summary>
        /// Each event has its own subscribe/unsubscribe pair with the same callback type. The
        /// ambient-app and lifestyle-app black-screen events use separate entry points, so remove a
        /// delegate registered here with the unsubscribe of the same name.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_ambientapp_show_blackscreen")]
        internal static extern int
        screen_manager_subscribe_ambientapp_show_blackscreen(screen_manager_cb cb, IntPtr data);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_ambientapp_show_blackscreen")]
        internal static extern int
        screen_manager_unsubscribe_ambientapp_show_blackscreen(screen_manager_cb cb);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_lifestyleapp_show_blackscreen")]
        internal static extern int
        screen_manager_subscribe_lifestyleapp_show_blackscreen(screen_manager_cb cb, IntPtr data);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_lifestyleapp_show_blackscreen")]
        internal static extern int
        screen_manager_unsubscribe_lifestyleapp_show_blackscreen(screen_manager_cb cb);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_ambient_screen_state_changed")]
        internal static extern int
        screen_manager_subscribe_ambient_screen_state_changed(screen_manager_cb cb, IntPtr data);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_ambient_screen_state_changed")]
        internal static extern int
        screen_manager_unsubscribe_ambient_screen_state_changed(screen_manager_cb cb);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_ambientapp_sensor_wakeup")]
        internal static extern int
        screen_manager_subscribe_ambientapp_sensor_wakeup(screen_manager_cb cb, IntPtr data);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_ambientapp_sensor_wakeup")]
        internal static extern int
        screen_manager_unsubscribe_ambientapp_sensor_wakeup(screen_manager_cb cb);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_lifestyleapp_wakeup")]
        internal static extern int
        screen_manager_subscribe_lifestyleapp_wakeup(screen_manager_cb cb, IntPtr data);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_lifestyleapp_wakeup")]
        internal static extern int
        screen_manager_unsubscribe_lifestyleapp_wakeup(screen_manager_cb cb);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_subscribe_frame_lux_changed")]
        internal static extern int
        screen_manager_subscribe_frame_lux_changed(screen_manager_cb cb, IntPtr data);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unsubscribe_frame_lux_changed")]
        internal static extern int
        screen_manager_unsubscribe_frame_lux_changed(screen_manager_cb cb);

        /// <summary>
        /// The ref enum becomes a pointer to a 32-bit unsigned value. C# makes the caller assign
        /// the variable first, so read it only after the returned code has been checked.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_ambient_screen_state")]
        internal static extern int
        screen_manager_get_ambient_screen_state(ref Screen.ScreenManagerAmbientScreenState state);

        /// <summary>
        /// The requester crosses by value as its underlying uint; for example,
        /// ScreenManagerLifestyleAppType.Frame is passed as 2 and None as 0.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_screen_state")]
        internal static extern int
        screen_manager_set_ambient_screen_state(Screen.ScreenManagerAmbientScreenState state, Screen.ScreenManagerLifestyleAppType requester);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_screen_poweroff")]
        internal static extern int
        screen_manager_set_ambient_screen_poweroff();

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_master_value")]
        internal static extern int
        screen_manager_set_master_value(int icondition, int value);

        /// <summary>
        /// With default marshaling the bool crosses as a 4-byte integer, true as 1 and false as 0,
        /// not as a single byte.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_notification_result")]
        internal static extern int
        screen_manager_set_ambient_notification_result(bool bOff);

        /// <summary>
        /// A ref bool becomes a pointer to a 4-byte integer, and any nonzero value written by
        /// native code reads back as true.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_auto_brightness_setting_value")]
        internal static extern int
        screen_manager_get_auto_brightness_setting_value(ref bool bOn, Screen.ScreenManagerLifestyleAppType requester);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_auto_brightness_setting_value")]
        internal static extern int
        screen_manager_set_auto_brightness_setting_value(bool bOn, Screen.ScreenManagerLifestyleAppType requester);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_extend_sensor_timer")]
        internal static extern int
        screen_manager_extend_sensor_timer();

        /// <summary>
        /// Both arguments are plain ints with no enum type, so nothing on this side limits which
        /// values reach native code.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_mode")]
        internal static extern int
        screen_manager_set_ambient_mode(int mode, int type);

        /// <summary>
        /// ScreenManagerAmbientappTerminateReason gives both None and Paused the value 0, so a
        /// result of 0 compares equal to either name.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_ambientapp_terminate_reason")]
        internal static extern int
        screen_manager_get_ambientapp_terminate_reason(ref Screen.ScreenManagerAmbientappTerminateReason reason);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambientapp_terminate_reason")]
        internal static extern int
        screen_manager_set_ambientapp_terminate_reason(Screen.ScreenManagerAmbientappTerminateReason reason);

        /// <summary>
        /// This getter reports only a bool, while the setters below take the three-value
        /// ScreenManagerAmbientScreenPictureMode. A value read here therefore can't be passed
        /// straight back to them.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_ambient_screen_picture_setting_mode")]
        internal static extern int
        screen_manager_get_ambient_screen_picture_setting_mode(ref bool mode);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_screen_picture_mode")]
        internal static extern int
        screen_manager_set_ambient_screen_picture_mode(Screen.ScreenManagerAmbientScreenPictureMode mode, Screen.ScreenManagerLifestyleAppType requester);

        /// <summary>
        /// Same parameters as the entry point above; the two declarations differ only in which
        /// native export they call.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_screen_picture_mode_sync")]
        internal static extern int
        screen_manager_set_ambient_screen_picture_mode_sync(Screen.ScreenManagerAmbientScreenPictureMode mode, Screen.ScreenManagerLifestyleAppType requester);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_ambient_offtimer_setting_value")]
        internal static extern int
        screen_manager_get_ambient_offtimer_setting_value(ref Screen.ScreenManagerAmbientOfftimerSettingValue value);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_offtimer_setting_value")]
        internal static extern int
        screen_manager_set_ambient_offtimer_setting_value(Screen.ScreenManagerAmbientOfftimerSettingValue value);

        /// <summary>
        /// The enum runs from Off (0) through Value240Mins (6), with Max (7) as the bound. A cast
        /// integer outside that range is passed through unchecked.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_motion_sensor_setting_value")]
        internal static extern int
        screen_manager_get_motion_sensor_setting_value(ref Screen.ScreenManagerMotionSensorSettingValue value);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_motion_sensor_setting_value")]
        internal static extern int
        screen_manager_set_motion_sensor_setting_value(Screen.ScreenManagerMotionSensorSettingValue value);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_handle_ambient_key")]
        internal static extern int
        screen_manager_handle_ambient_key();

        /// <summary>
        /// The path is marshaled as a null-terminated narrow-character copy for the duration of the
        /// call, and a null string becomes a null pointer.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_install_security_key")]
        internal static extern int
        screen_manager_install_security_key(string path);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_enable_main_scaler")]
        internal static extern int
        screen_manager_enable_main_scaler();

        /// <summary>
        /// Only 0 (SubMainBackground) and 2 (MainSubBackground) are named in
        /// ScreenManagerVideoPlaneOrder. A cast such as (ScreenManagerVideoPlaneOrder)1 still
        /// compiles and crosses unchanged.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_video_plane_order")]
        internal static extern int
        screen_manager_set_video_plane_order(Screen.ScreenManagerVideoPlaneOrder order);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_restore_video_plane_order")]
        internal static extern int
        screen_manager_restore_video_plane_order();

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_restore_origin_video_plane_order")]
        internal static extern int
        screen_manager_restore_origin_video_plane_order();

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_lux_limit")]
        internal static extern int
        screen_manager_set_lux_limit(int value);

        /// <summary>
        /// The setting comes first and the requester last; min and max are filled through pointers.
        /// For example, asking for ScreenManagerAmbientPictureSettingBrightness (0) as Ambient (1)
        /// sends 0 and 1.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_picture_setting_range")]
        internal static extern int
        screen_manager_get_picture_setting_range(Screen.ScreenManagerAmbientPictureSetting mode, ref int min, ref int max, Screen.ScreenManagerLifestyleAppType requester);

        /// <summary>
        /// Unlike the range call, the requester comes first here. The two are distinct enum types,
        /// so swapping them fails to compile instead of sending the numbers in the wrong order.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_picture_setting_value_by_type")]
        internal static extern int
        screen_manager_get_picture_setting_value_by_type(Screen.ScreenManagerLifestyleAppType requester, Screen.ScreenManagerAmbientPictureSetting mode, ref int value);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_picture_setting_value_by_type")]
        internal static extern int
        screen_manager_set_picture_setting_value_by_type(Screen.ScreenManagerLifestyleAppType requester, Screen.ScreenManagerAmbientPictureSetting mode, int value);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_reset_picture_setting_value_by_type")]
        internal static extern int
        screen_manager_reset_picture_setting_value_by_type(Screen.ScreenManagerLifestyleAppType requester, Screen.ScreenManagerAmbientPictureSetting mode);

        /// <summary>
        /// Hour and min cross as plain ints, and nothing on this side checks their ranges. The
        /// timer type selects the on timer (0) or the off timer (1).
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_routine_timer")]
        internal static extern int
        screen_manager_set_ambient_routine_timer(Screen.ScreenManagerAmbientRoutineTimerType type, int hour, int min);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unset_ambient_routine_timer")]
        internal static extern int
        screen_manager_unset_ambient_routine_timer(Screen.ScreenManagerAmbientRoutineTimerType type);

        /// <summary>
        /// Takes the same parameters as the non-async timer call above but targets a different
        /// native export.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_routine_timer_async")]
        internal static extern int
        screen_manager_set_ambient_routine_timer_async(Screen.ScreenManagerAmbientRoutineTimerType type, int hour, int min);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_unset_ambient_routine_timer_async")]
        internal static extern int
        screen_manager_unset_ambient_routine_timer_async(Screen.ScreenManagerAmbientRoutineTimerType type);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_ambient_routine_status")]
        internal static extern int
        screen_manager_set_ambient_routine_status(bool status);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_uaf_support_status")]
        internal static extern int
        screen_manager_get_uaf_support_status(ref bool bSupport);

        /// <summary>
        /// ScreenManagerSensorType is int-backed with None = -1, so the written value is a signed
        /// 32-bit number; Brightness is 0, BLE is 1, and so on.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_suspend_reason")]
        internal static extern int
        screen_manager_get_suspend_reason(ref Screen.ScreenManagerSensorType reason);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_auto_power_control")]
        internal static extern int
        screen_manager_set_auto_power_control(bool onOff);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_brightness_sensor_enable_value")]
        internal static extern int
        screen_manager_get_brightness_sensor_enable_value(ref bool onOff);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_brightness_sensor_enable_value")]
        internal static extern int
        screen_manager_set_brightness_sensor_enable_value(bool onOff);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_frametv_flag")]
        internal static extern int
        screen_manager_set_frametv_flag();

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_frame_backlight_range")]
        internal static extern int
        screen_manager_get_frame_backlight_range(ref int min, ref int max);

        /// <summary>
        /// Unlike screen_manager_is_initialized, which returns bool directly, this call returns a
        /// status code and writes the answer through a ref bool.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_is_frametv_flag_exist")]
        internal static extern int
        screen_manager_is_frametv_flag_exist(ref bool isExist);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_reset_frame_backlight_setting")]
        internal static extern int
        screen_manager_reset_frame_backlight_setting();

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_set_wind")]
        internal static extern int
        screen_manager_set_wind(bool show);

        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_release_main_scaler")]
        internal static extern int
        screen_manager_release_main_scaler();

        /// <summary>
        /// The status arrives through a 4-byte ref bool, so check the returned code before trusting
        /// it.
        /// </summary>
        [DllImport(Libraries.ScreenAPI, EntryPoint = "screen_manager_get_ambient_screen_picture_setting_status")]
        internal static extern int
        screen_manager_get_ambient_screen_picture_setting_status(ref bool status);
    }
}
