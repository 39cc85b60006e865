using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.System.RscManCenter
{
    #region Enums
    /// <summary>
    /// The Types of policy.
    /// <since_tizen> 6 </since_tizen>
    public enum rc_rsc_policy_e
    {
        /// Nomal policy
        RC_RSC_POLICY_NORMAL = 0,
        /// MV Nomal policy
        RC_RSC_POLICY_N_DECODING_MV,
        /// MV Secure policy
        RC_RSC_POLICY_S_DECODING_MV
    }

    /// <summary>
    /// Result codes of the resource center API.
    /// </summary>
    internal enum rc_error_code
    {
        /// Success
        RC_ERROR_NONE = 0,
    }
    #endregion Enums

    #region Callbacks
    /// <summary>
    /// Callback function invoked when the best quality zone switch is successed.
    /// <since_tizen> 6 </since_tizen>
    /// </summary>
    /// <param name="prev_zone_id">previous zone id</param>
    /// <param name="cur_zone_id">current zone id</param>
    /// <param name="result">resource request result, success is 0, not 0 is fail.</param>
    /// <param name="userData">data that is registered with add_best_quality_zone_switched_cb function</param>
    /// <since_tizen> 6 </since_tizen>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void RscBestQualityZoneSwitchedCb(int prev_zone_id, int cur_zone_id, int result, IntPtr userData);

    /// <summary>
    /// Callback function invoked when the max resolution is changed.
    /// <since_tizen> 6 </since_tizen>
    /// </summary>
    /// <param name="AppId">max resolution application id</param>
    /// <param name="Width">width size</param>
    /// <param name="Height">height size</param>
    /// <param name="Framerate">refresh rate</param>
    /// <since_tizen> 6 </since_tizen>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void RscMaxResolutionChangedCb(string AppId, int Width, int Height, int Framerate);

    /// <summary>
    /// Callback function invoked when the audio focus is changed.
    /// <since_tizen> 6 </since_tizen>
    /// </summary>
    /// <param name="zone_id">current zone id</param>
    /// <param name="userData">data that is registered with add_audio_focus_changed_cb function</param>
    /// <since_tizen> 6 </since_tizen>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void RscAudioFocusChangedCb(int zone_id, IntPtr userData);
    #endregion Callbacks
}
