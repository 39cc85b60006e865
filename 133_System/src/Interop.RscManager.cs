/*
 * Binds the TV resource manager. It provides conflict-event subscription, accessors that read a
 * conflict handle, resource state queries, and state-change subscription by category. It also
 * walks resource lists. A list obtained with rm_get_resource_list is traversed with
 * rm_resource_list_get_first and rm_resource_list_get_next, and each element is read with the
 * rm_resource_* getters. The list is then released with rm_free_resource_list.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class RscManager
    {
        // Event Subscribe & Unsubscribe
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_subscribe_resource_conflict_event(IntPtr callback, IntPtr user_data);

        /// <summary>
        /// Takes only the callback pointer, so it must be the one given to
        /// rm_subscribe_resource_conflict_event.
        /// </summary>
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_unsubscribe_resource_conflict_event(IntPtr callback);

        // Resource Conflict Information
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_conflict_get_category_id(IntPtr rsc);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_conflict_get_device_id(IntPtr rsc);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_conflict_get_consumer_id(IntPtr rsc);

        /// <summary>
        /// This and the next accessor read two different zone ids from one conflict handle: one for
        /// the consumer side and one for the requesting side.
        /// </summary>
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_conflict_get_multiview_zone_id_consumer(IntPtr rsc);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_conflict_get_multiview_zone_id_requester(IntPtr rsc);

        /// <summary>
        /// Returns a raw pointer, so the marshaller does not free it and CharSet has no effect on
        /// the result; the caller converts the text.
        /// </summary>
        [DllImport(Libraries.RscManager, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr rm_conflict_get_app_id(IntPtr rsc);

        // APIs for the Resource State
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_get_resource_state(int rsc_id, out Tizen.TV.System.RscMgr.RmResourceState state);

        /// <summary>
        /// StateChangeCb is a managed delegate that must stay referenced for as long as the
        /// subscription lasts. Unsubscribing needs the same category and delegate.
        /// </summary>
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_subscribe_resource_state_change(Tizen.TV.System.RscMgr.RmRscCategory category, Tizen.TV.System.RscMgr.RscManager.StateChangeCb callback, IntPtr user_data);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_unsubscribe_resource_state_change(Tizen.TV.System.RscMgr.RmRscCategory category, Tizen.TV.System.RscMgr.RscManager.StateChangeCb callback);

        /// <summary>
        /// The rm_rsc_state_* accessors read a state handle passed as a raw pointer.
        /// </summary>
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_rsc_state_get_category(IntPtr state);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_rsc_state_get_device_id(IntPtr state);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_rsc_state_get_state(IntPtr state);

        // APIs for the Resource List
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_get_resource_list(Tizen.TV.System.RscMgr.RmRscCategory category, out IntPtr list);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void rm_free_resource_list(IntPtr list);

        // Resource List Iterator
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr rm_resource_list_get_next(IntPtr list);

        /// <summary>
        /// Walking starts here, and rm_resource_list_get_next then steps forward.
        /// </summary>
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr rm_resource_list_get_first(IntPtr list);

        // Resource Information
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int rm_resource_get_id(IntPtr resource);

        /// <summary>
        /// Returns an enum by value, so its members must equal the native numbers; the same holds
        /// for the sampling format getter.
        /// </summary>
        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Tizen.TV.System.RscMgr.RmResolution rm_resource_get_max_resolution(IntPtr resource);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool rm_resource_support_overlay(IntPtr resource);

        [DllImport(Libraries.RscManager, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Tizen.TV.System.RscMgr.RmSamplingFormat rm_resource_get_max_sampling_format(IntPtr resource);
    }
}
