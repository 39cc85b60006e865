using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.System.RscMgr
{
    #region Enums
    /// <summary>
    /// Enumeration for State.
    /// <since_tizen> 3 </since_tizen>
    public enum RmResourceState
    {
        /// <since_tizen> 3 </since_tizen>
        RmRscStateFree = 0,
        /// <since_tizen> 3 </since_tizen>
        RmRscStateSharable,
        /// <since_tizen> 3 </since_tizen>
        RmRscStateShared,
        /// <since_tizen> 3 </since_tizen>
        RmRscStateExclusive,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        RM_RESOURCE_STATE_FREE = RmRscStateFree,
        RM_RESOURCE_STATE_OCCUPIED = RmRscStateExclusive,
    }

    /// <summary>
    /// Enumeration for Device number.
    /// <since_tizen> 3 </since_tizen>
    public enum RmDevice
    {
        /// <since_tizen> 3 </since_tizen>
        RmDeviceNone = 0,
        /// <since_tizen> 3 </since_tizen>
        RmDeviceScaler = 11,
        /// <since_tizen> 3 </since_tizen>
        RmDeviceScalerSub = 18,
        /// <since_tizen> 3 </since_tizen>
        RmDeviceGraphicPlane = 65,
        /// <since_tizen> 4 </since_tizen>
        RmDeviceScalerSub2 = 74,
        /// <since_tizen> 4 </since_tizen>
        RmDeviceScalerSub3,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        RM_DEVICE_SCALER1_0 = RmDeviceScaler,
    }

    /// <summary>
    /// Enumeration for Category number.
    /// <since_tizen> 3 </since_tizen>
    public enum RmRscCategory
    {
        /// <since_tizen> 3 </since_tizen>
        RmCategoryNone = 0,
        /// <since_tizen> 3 </since_tizen>
        RmCategoryScaler = 7,
        /// <since_tizen> 3 </since_tizen>
        RmCategoryScalerSub = 16,
        /// <since_tizen> 3 </since_tizen>
        RmCategoryScalerBg = 50,
        /// <since_tizen> 3 </since_tizen>
        RmCategoryGraphicPlane = 52,
        /// <since_tizen> 3 </since_tizen>
        RmCategoryDisplayOut = 53,
        /// <since_tizen> 3 </since_tizen>
        RmCategoryScalerSub2 = 902,
        /// <since_tizen> 3 </since_tizen>
        RmCategoryScalerSub3 = 903,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        RM_VIDEO_MAIN = RmCategoryScaler,
        RM_VIDEO_SUBNUM = RmCategoryScalerSub,
        RM_VIDEO_OSD = RmCategoryGraphicPlane,
        RM_VIDEO_DISPLAY = RmCategoryDisplayOut,
    }

    /// <summary>
    /// Enumeration for Resolution.
    /// <since_tizen> 3 </since_tizen>
    public enum RmResolution
    {
        /// <since_tizen> 3 </since_tizen>
        RmRscResolutionHD = 0,
        /// <since_tizen> 3 </since_tizen>
        RmRscResolutionFHD,
        /// <since_tizen> 3 </since_tizen>
        RmRscResolution4K,
        /// <since_tizen> 3 </since_tizen>
        RmRscResolution8K,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        RmRes8K = RmRscResolution8K,
    }

    /// <summary>
    /// Enumeration for SamplingFormat.
    /// <since_tizen> 3 </since_tizen>
    public enum RmSamplingFormat
    {
        /// <since_tizen> 3 </since_tizen>
        RmRscSamplingFormatARGB = 0,
        /// <since_tizen> 3 </since_tizen>
        RmRscSamplingFormat420,
        /// <since_tizen> 3 </since_tizen>
        RmRscSamplingFormat422,
        /// <since_tizen> 3 </since_tizen>
        RmRscSamplingFormat444
    }
    #endregion Enums

    #region Callbacks
    /// <summary>
    /// You need to register the following callback with rm_add_rsc_conflict_event_handler() in order to get notified of this event. This will be invoked if a conflict occurs over any resources owned by the other application.
    /// After this callback function is invoked, you must call rm_revoke_resource_request() to release any device in conflict.
    /// If you failed to release the resources in time, All owned resources of your app will be revoked by RMS. (1 second timeout)
    /// That means, your can not occupy any RM-controlled resources before your app is terminated.
    /// <since_tizen> 3 </since_tizen>
    /// </summary>
    /// <param name="rm_conflict_resource_h">Conflict event handler</param>
    /// <param name="userData">data that is registered with add_rsc_conflict_event_handler function</param>
    /// <since_tizen> 3 </since_tizen>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void ConflictEventCb(IntPtr rm_conflict_resource_h, IntPtr userData);
    #endregion Callbacks
}
