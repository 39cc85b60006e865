/*
 * Binds the resource center API for multiview zones. It covers setting a resource policy, moving
 * audio focus between zones, assigning apps to zones, switching and restoring the best-quality
 * zone, and reporting layout state. It also registers callbacks for focus changes, zone switches
 * and maximum video resolution. Zone lists are walked by fetching the list, stepping with
 * rc_get_next_zone, reading each zone's id and app id, and then calling rc_free_zone_list. App
 * lists are built with rc_app_list_create_new and rc_app_list_add, handed to the policy or
 * pre-assign calls, and released with rc_app_list_free.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.System.RscManCenter;

internal static partial class Interop
{
    internal static partial class RscCenter
    {
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_set_resource_policy_internal(rc_rsc_policy_e policy);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_set_audio_focus(int zone_id);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_get_audio_focus(out int zone_id);

        /// <summary>
        /// Takes a raw pointer rather than an out parameter, so anything the native side writes
        /// goes through memory the caller supplies.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_get_multiview_zone_list(IntPtr zone_list);

        /// <summary>
        /// zone is likewise raw caller memory, and the int return is the status of each step.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_get_next_zone(IntPtr zone_list, IntPtr zone);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_get_zone_id(IntPtr zone, out int zone_id);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_free_zone_list(IntPtr zone_list);

        /// <summary>
        /// Returns the app id as a raw pointer, so the marshaller neither copies nor frees it.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr rc_zone_get_app_id(IntPtr zone);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_set_app_zone_info(string app_id, int zone_id);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_set_pre_assigned_app_zone_info(string app_id, int zone_id);

        /// <summary>
        /// callback is a raw function pointer, such as one from
        /// Marshal.GetFunctionPointerForDelegate. The delegate behind it must stay referenced until
        /// it is unregistered with the same pointer.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_register_audio_focus_changed_callback(IntPtr callback, IntPtr user_data);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_unregister_audio_focus_changed_callback(IntPtr callback);

        /// <summary>
        /// Takes both the current and the next zone id.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_switch_best_quality_zone(int cur_zone_id, int next_zone_id);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_register_best_quality_zone_switched_callback(IntPtr callback, IntPtr user_data);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_unregister_best_quality_zone_switched_callback(IntPtr callback);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_restore_best_quality_zone();

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_notify_layout_state(RCLayoutState state);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr rc_app_list_create_new();

        /// <summary>
        /// Returns an IntPtr instead of an int status; appId is copied as a null-terminated string
        /// for the call.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr rc_app_list_add(IntPtr appList, int zoneId, string appId);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void rc_app_list_free(IntPtr appList);

        /// <summary>
        /// appList is a list built with rc_app_list_create_new and rc_app_list_add.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_set_resource_policy_app_zone_info(rc_rsc_policy_e policy, IntPtr appList);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_set_pre_assigned_app_list(IntPtr appList);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_remove_app_zone_info(string app_id, int zone_id);

        /// <summary>
        /// Registration is keyed by app_id as well as by the callback, so unregistering needs the
        /// same pair.
        /// </summary>
        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_register_max_video_resolution_changed_callback(string app_id, IntPtr callback, IntPtr user_data);

        [DllImport(Libraries.RscCenter, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rc_unregister_max_video_resolution_changed_callback(string app_id, IntPtr callback);
    }
}
