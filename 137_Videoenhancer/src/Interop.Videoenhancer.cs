/*
 * Declares P/Invoke bindings to the native video-enhancement library at a fixed path, and each
 * binding returns the native int status to its caller unchanged. Enum arguments cross as their
 * underlying int values. Out parameters receive whatever the native side writes. The backlight
 * curve array is passed as a pointer to its elements, and the frame-backlight call hands back a
 * raw pointer that the managed wrapper must read record by record.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Security;
using Tizen.TV.Security.Privilege;
using Tizen.TV.System.Videoenhancer.VideoenhancerEnum;

internal static class Interop
{
    internal static class Videoenhancer
    {
        /// <summary>
        /// Every import below resolves against this absolute path, so the library must exist there
        /// at call time or the first call throws DllNotFoundException.
        /// </summary>
        private const string name = "/usr/lib/libvideoenhance.so";

        [DllImport(name, EntryPoint = "cs_ve_set_aging_pattern", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetAgingPattern(VEPPIPanelAgingPattern_k aging_patt);
        /// <summary>
        /// The int is written by the native side and is only meaningful when the returned status
        /// reports success.
        /// </summary>
        [DllImport(name, EntryPoint = "cs_ve_get_panel_config_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeGetPanelConfigType(VEPPIOptionType_k option, out int value);
        [DllImport(name, EntryPoint = "cs_ve_set_frc_pattern", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetFrcPattern(VEPPIFRCPatternType_k frcpattern,int on_off);
        [DllImport(name, EntryPoint = "cs_ve_set_factory_onoff", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetFactoryOnoff(int on_off);
        [DllImport(name, EntryPoint = "cs_ve_set_limit_bright_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetLimitBrightMode(int on_off);
        [DllImport(name, EntryPoint = "cs_ve_set_light_contents_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetLightContentsInfo(int limit_lux);
        [DllImport(name, EntryPoint = "cs_ve_get_sensor_detected", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeGetSensorDetected(out int status);
        [DllImport(name, EntryPoint = "cs_ve_get_colorsensor_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeGetColorsensorInfo(out VEPPIColorSensorInfo_t status);
        [DllImport(name, EntryPoint = "cs_ve_set_lifestyle_enhance", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetLifestyleEnhance(VEPPILifeStyleType_k app_type_info);
        /// <summary>
        /// The array is marshalled as a pointer to its first element with no length, and osdrange
        /// is forced to a 4-byte int.
        /// </summary>
        [DllImport(name, EntryPoint = "cs_ve_set_framecurveinfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetFrameCurveInfo(VEPPIFrameUserBacklightParam_t[] userinfo,[MarshalAs(UnmanagedType.I4)] int osdrange);
        /// <summary>
        /// Receives a native pointer rather than a filled array, and the caller decodes the records
        /// at that address.
        /// </summary>
        [DllImport(name, EntryPoint = "cs_ve_set_framebacklight", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CsVeSetFrameBacklight([MarshalAs(UnmanagedType.I4)] int controlOSD, out IntPtr newuserinfo);
    }
}
