/*
 * Wraps each native binding in a public static method that logs through Tizen.Log and returns the
 * native status code unmodified. Getters and the curve setter log after the native call, because
 * their out values or results exist only then, while the other setters log before it. The
 * frame-backlight method alone does manual marshalling. It takes the pointer the library returns
 * and copies 21 fixed-size records into the caller's array.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Security;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Videoenhancer
{
    public class Videoenhancer
    {
        private const string LogTag = "Tizen.TV.Videoenhancer";
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        public static int CsVeSetAgingPattern(VideoenhancerEnum.VEPPIPanelAgingPattern_k VEPPIPanelAgingPattern)
        {
            // Concatenating an enum writes its member name, for example VE_AGING_PATTERN_RED, and
            // an undefined value prints as its number.
            Log.Info("Tag", "Public CsVeSetAgingPattern " + VEPPIPanelAgingPattern + " ");
            return Interop.Videoenhancer.CsVeSetAgingPattern(VEPPIPanelAgingPattern);
        }
        public static int CsVeGetPanelConfigType(VideoenhancerEnum.VEPPIOptionType_k option, out int value)
        {
            Log.Info("Tag", "Public CsVeGetPanelConfigType " + option + " ");
            return Interop.Videoenhancer.CsVeGetPanelConfigType(option, out value);
        }
        public static int CsVeSetFrcPattern(VideoenhancerEnum.VEPPIFRCPatternType_k frcpattern, int on_off)
        {
            Log.Info("Tag", "Public CsVeSetFrcPattern " + frcpattern + " [on_off]" + on_off + " ");
            return Interop.Videoenhancer.CsVeSetFrcPattern(frcpattern,on_off);
        }
        public static int CsVeSetFactoryOnoff(int on_off)
        {
            Log.Info("Tag", "Public CsVeSetFactoryOnoff " + on_off + " ");
            return Interop.Videoenhancer.CsVeSetFactoryOnoff(on_off);
        }
        public static int CsVeSetLimitBrightMode(int on_off)
        {
            Log.Info("Tag", "Ambient Shop mode " + on_off + " ");
            return Interop.Videoenhancer.CsVeSetLimitBrightMode(on_off);
        }
        public static int CsVeSetLightContentsInfo(int limit_lux)
        {
            Log.Info("Tag", "light contents lux: " + limit_lux + " ");
            return Interop.Videoenhancer.CsVeSetLightContentsInfo(limit_lux);
        }
        public static int CsVeGetSensorDetected(out int status)
        {
            // The call comes first because status is assigned only by the native side.
            int ret = Interop.Videoenhancer.CsVeGetSensorDetected(out status);
            Log.Info("Tag", "sensor detected: " + status + " ");
            return ret;
        }
        public static int CsVeGetColorsensorInfo(out VideoenhancerEnum.VEPPIColorSensorInfo_t status)
        {
            int ret = Interop.Videoenhancer.CsVeGetColorsensorInfo(out status);
            // Reads two of the eight sensor fields for the log, and they hold whatever the native
            // call wrote even when ret signals failure.
            Log.Info("Tag", "sensor Lux: " + status.iLux + " CCT:"+ status.iCCT);
            return ret;
        }
        public static int CsVeSetLifestyleEnhance(VideoenhancerEnum.VEPPILifeStyleType_k app_type_info)
        {
            Log.Info("Tag", "App type is: " + app_type_info + " ");
            return Interop.Videoenhancer.CsVeSetLifestyleEnhance(app_type_info);
        }
        public static int CsVeSetFrameCurveInfo(VideoenhancerEnum.VEPPIFrameUserBacklightParam_t[] userinfo, int osdrange)
        {
            int ret = Interop.Videoenhancer.CsVeSetFrameCurveInfo(userinfo, osdrange);
            // Indexes 3 to 5 are read after the native call, so userinfo needs at least six
            // entries or an IndexOutOfRangeException replaces the returned status.
            Log.Info("Tag", " controlOSD:" + userinfo[3].osd_level + " controlOSD:" + userinfo[4].osd_level + " controlOSD:" + userinfo[5].osd_level);
            return ret;
        }
        public static int CsVeSetFrameBacklight(int controlOSD, [Out] VideoenhancerEnum.VEPPIFrameUserBacklightParam_t[] newuserinfo)
        {
            // With the 8-byte record layout, 8 × 21 gives 168 bytes.
            IntPtr Pntr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(VideoenhancerEnum.VEPPIFrameUserBacklightParam_t)) * 21);
            int AllocedSize = (Marshal.SizeOf(typeof(VideoenhancerEnum.VEPPIFrameUserBacklightParam_t)) * 21);
            Log.Info("Tag", "allocated size is " + AllocedSize);
            // The out argument overwrites Pntr with the address the native side returns.
            int ret = Interop.Videoenhancer.CsVeSetFrameBacklight(controlOSD, out Pntr);
            // A null address returns the native status directly, and newuserinfo is left
            // untouched.
            if (Pntr == IntPtr.Zero)
            {
                Log.Info("Tag", " [Call failed Null pointer is returned from libave ]");
                return ret;
            }
            else
            {
                IntPtr iterator = Pntr;
                int StructSize = Marshal.SizeOf(typeof(VideoenhancerEnum.VEPPIFrameUserBacklightParam_t));
                // Exactly 21 records are copied, so newuserinfo must hold at least 21 elements.
                for (int i = 0; i < 21; i++)
                {
                    // Each read decodes one 8-byte record at the current address.
                    VideoenhancerEnum.VEPPIFrameUserBacklightParam_t Data = (VideoenhancerEnum.VEPPIFrameUserBacklightParam_t)Marshal.PtrToStructure(iterator, typeof(VideoenhancerEnum.VEPPIFrameUserBacklightParam_t));
                    newuserinfo[i].osd_level = Data.osd_level;
                    newuserinfo[i].user_controled = Data.user_controled;
                    Log.Info("Tag"," controlOSD:["+newuserinfo[i].osd_level+"]["+newuserinfo[4].user_controled+"]");
                    // Advances by the marshalled record size, so record i sits at Pntr plus i × 8
                    // bytes.
                    iterator = IntPtr.Add(iterator, StructSize);
                }
                // Release happens only after the loop, because every copy above reads from this
                // block.
                Marshal.FreeHGlobal(Pntr);
                return ret;
            }
        }
    }
}
