using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Application.Utility
{
    /// <summary>
    /// Tv timer type
    /// </summary>
    public enum TVTimerType
    {
        /// <summary>
        /// OnTimer
        /// </summary>
        OnTimer = 0,

        /// <summary>
        /// OffTimer
        /// </summary>
        OffTimer = 1,

        /// <summary>
        /// OnTimer for recording
        /// </summary>
        OnTimerRecord = 2,

        /// <summary>
        /// OnTimer for upgrade
        /// </summary>
        OnTimerUpgrade = 3,

        /// <summary>
        /// OnTimer for downloading Gemstar data
        /// </summary>
        OnTimerGemstarDownload = 4,

        /// <summary>
        /// OnTimer for downloading Common data
        /// </summary>
        OnTimerCommonDataDownload = 5,

        /// <summary>
        /// OnTimer for rf sandby mode
        /// </summary>
        OnTimerSandby = 6,

        /// <summary>
        /// OnTimer for OAD background EPG download
        /// </summary>
        OnTimerBackgroundEpg = 7,

        /// <summary>
        /// OnTimer for downloading SmartGuide data
        /// </summary>
        OnTimerSmartGuideDownload = 8,

        /// <summary>
        /// OnTimer for performing DST upgrade
        /// </summary>
        OnTimerDstUpgrade = 9,

        /// <summary>
        /// TimerTypeNull Null type
        /// </summary>
        TimerTypeNull = 255
    }

    /// <summary>
    /// Called by the native side once per disable period during the enumeration. The dates arrive
    /// by reference and are only read here.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void TVTimerNativeDisabledPeriodItemCallback(ref TimeUtil.TM startDate, ref TimeUtil.TM endDate, int periodId, IntPtr userData);

    /// <summary>
    /// Raised by the native service when a timer expires. The item pointer is wrapped without
    /// taking ownership.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void TVTimerNativeExpiredCallback(IntPtr itemPointer, IntPtr userData);

    /// <summary>
    /// Called once per registered timer while the native side walks its timer list.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void TVTimerNativeTimerItemCallback(IntPtr itemPointer, IntPtr userData);
}
