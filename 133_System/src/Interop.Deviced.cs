/*
 * Binds the device daemon's power and boot API. Callers request poweroff or reboot with a reason
 * code, read and set the power state, and hold or release per-state locks with a timeout in
 * milliseconds. They can also query the wake-up reason and count, ambient mode and boot mode.
 * Lifecycle notifications (poweroff, standby, the wake-up phases and state changes) come in
 * subscribe and unsubscribe pairs; some take a typed delegate and others a raw function pointer
 * made from one. Boot details follow a fixed order: obtain a handle with device_get_boot_info,
 * read it with the device_boot_info_get_* functions, then release it with device_boot_info_free.
 */
using Tizen.TV.System.Manager;
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    /// <summary>
    /// Holds no state. check_wakeup_state marshals its return as one byte to match a C bool; under
    /// the default four-byte rule, extra bytes would be read too and could turn a false into true.
    /// Each unsubscribe takes only the callback, so it must receive the same callback given to
    /// subscribe. That delegate must stay referenced while subscribed, or its native pointer
    /// dangles. The boot-info getters return IntPtr, so the marshaller neither copies nor frees the
    /// text, and the caller converts it.
    /// </summary>
    internal static class Deviced

    {
        // check_wakeup_state
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool check_wakeup_state(PowerWakeupState state, PowerWakeupReason reason);

        // device_power_request_poweroff
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_request_poweroff(int reason);

        // device_power_request_reboot
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_request_reboot(int reason);

        //device_power_subscribe_poweroff
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_poweroff(IntPtr cb, IntPtr data);

        //device_power_unsubscribe_poweroff
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_poweroff(IntPtr cb);

        //device_power_subscribe_post_poweroff
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_post_poweroff(PowerOffCb cb, IntPtr data);

        //device_power_unsubscribe_post_poweroff
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_post_poweroff(PowerOffCb cb);

        //device_power_subscribe_standby
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_standby(IntPtr cb, IntPtr data);

        //device_power_unsubscribe_standby
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_standby(IntPtr cb);

        //device_power_subscribe_early_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_early_wakeup(WakeUpCb cb, IntPtr data);

        //device_power_unsubscribe_early_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_early_wakeup(WakeUpCb cb);

        //device_power_subscribe_pre_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_pre_wakeup(WakeUpCb cb, IntPtr data);

        //device_power_unsubscribe_pre_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_pre_wakeup(WakeUpCb cb);

        //device_power_subscribe_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_wakeup(WakeUpCb cb, IntPtr data);

        //device_power_unsubscribe_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_wakeup(WakeUpCb cb);

        //device_power_subscribe_post_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_post_wakeup(WakeUpCb cb, IntPtr data);

        //device_power_unsubscribe_post_wakeup
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_post_wakeup(WakeUpCb cb);

        //device_power_subscribe_state_changed_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_state_changed_event(PowerStateChangedCb cb, IntPtr user_data);

        //device_power_unsubscribe_state_changed_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_state_changed_event(PowerStateChangedCb cb);

        //device_power_set_state
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_set_state(Tizen.TV.System.Manager.PowerState state, int force);

        //device_power_get_state
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Tizen.TV.System.Manager.PowerState device_power_get_state();

        //device_power_get_ambient_mode
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Tizen.TV.System.Manager.AmbientMode device_power_get_ambient_mode();

        //device_power_get_ambient_mode_type
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Tizen.TV.System.Manager.AmbientModeType device_power_get_ambient_mode_type();

        //device_power_get_ambient_type
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_get_ambient_type();

        //device_power_set_wakeup_reason
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_set_wakeup_reason(Tizen.TV.System.Manager.PowerWakeupReason reason);

        //device_power_get_wakeup_reason
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Tizen.TV.System.Manager.PowerWakeupReason device_power_get_wakeup_reason();

        //device_power_is_master_power_on
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_is_master_power_on();

        //device_power_get_wakeup_count
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_get_wakeup_count();

        // device_power_lock_state
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_lock_state(Tizen.TV.System.Manager.PowerState powerState, int timeoutms);

        // device_power_unlock_state
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unlock_state(Tizen.TV.System.Manager.PowerState powerState);

        // device_power_get_lock_count
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_get_lock_count(Tizen.TV.System.Manager.PowerState powerState);

        // Power
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int power_request_poweroff(int option);

        // Power
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int power_request_restart(int option);

        //power_subscribe_poweroff
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int power_subscribe_poweroff(IntPtr cb, IntPtr data);

        //power_unsubscribe_poweroff
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int power_unsubscribe_poweroff(IntPtr cb);

        //power_subscribe_standby
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int power_subscribe_standby(IntPtr cb, IntPtr data);

        //power_unsubscribe_standby
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int power_unsubscribe_standby(IntPtr cb);

        // device_set_screen_state
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_set_screen_state(int onoff);

        // device_power_subscribe_pre_state_changed_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_pre_state_changed_event(PowerStateChangedCb cb, IntPtr data);

        // device_power_unsubscribe_pre_state_changed_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_pre_state_changed_event(PowerStateChangedCb cb);

        // device_power_subscribe_poweroff_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_poweroff_event(PowerOffCb cb, IntPtr data);

        // device_power_unsubscribe_poweroff_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_poweroff_event(PowerOffCb cb);

        // device_power_subscribe_standby_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_subscribe_standby_event(PowerOffCb cb, IntPtr data);

        // device_power_unsubscribe_standby_event
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_power_unsubscribe_standby_event(PowerOffCb cb);


        // device_power_get_boot_mode
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Tizen.TV.System.Manager.PowerBootMode device_power_get_boot_mode(Tizen.TV.System.Manager.PowerWakeupReason reason);

        //device_get_boot_info
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_get_boot_info(out IntPtr info);

        //device_boot_info_get_reason
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr device_boot_info_get_reason(IntPtr info);

        //device_boot_info_get_subreason
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr device_boot_info_get_subreason(IntPtr info);

        //device_boot_info_get_detail_bool
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_boot_info_get_detail_bool(IntPtr info, string key, out bool val);

        //device_boot_info_get_detail_int
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_boot_info_get_detail_int(IntPtr info, string key, out int val);

        //device_boot_info_get_detail_str
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr device_boot_info_get_detail_str(IntPtr info, string key);

        //device_boot_info_free
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void device_boot_info_free(IntPtr info);

        /// <summary>
        /// subreason is marshalled as a null-terminated copy that lives only for the call; the int
        /// result is the native status.
        /// </summary>
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_set_boot_info(string subreason);

        /// <summary>
        /// Like device_get_boot_info, returns a status and hands a native handle back through info,
        /// here keyed by an integer reason id.
        /// </summary>
        [DllImport(Libraries.Deviced, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int device_get_boot_info_by_reasonid(int reasonid, out IntPtr info);

        /// <summary>
        /// Signature shared by the early, pre, normal and post wake-up subscriptions. option comes
        /// from the native side, and data is the pointer given at subscribe time. The int return
        /// goes back to the native caller.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int WakeUpCb(int option, IntPtr data);

        /// <summary>
        /// Used by both the state-changed and the pre-state-changed subscriptions. info arrives as
        /// a raw pointer, and the delegate does no marshalling of its contents.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int PowerStateChangedCb(IntPtr info, IntPtr data);

        /// <summary>
        /// Shared by the post-poweroff, poweroff-event and standby-event subscriptions, with the
        /// same pointer pair as PowerStateChangedCb.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int PowerOffCb(IntPtr info, IntPtr data);
    }
}
