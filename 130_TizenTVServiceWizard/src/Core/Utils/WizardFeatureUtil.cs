/*
 * Answers yes/no questions about the device's product type and supported features by reading the
 * platform's system configuration, mostly through custom feature-configuration keys. Every method
 * is static and reads the configuration afresh on each call, except IsShowDebug, which remembers
 * its first successful answer in the class's static fields. Each read is wrapped in a try/catch
 * that logs the exception through FSLogger and falls back to false (or 0 for GetTVModelType), so
 * callers never see a configuration exception. FlagSupportIRBlasterForBuiltIn builds on
 * GetTVModelType, so its answer depends on that method's fallback as well as on its own keys.
 */
using System;
using System.IO;
using System.Reflection;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    /// <summary>
    /// Stateless apart from the three static fields used by IsShowDebug; the class holds no
    /// instances and every member is static.
    /// </summary>
    internal class WizardFeatureUtil
    {
        /// <summary>
        /// Set to true once IsShowDebug has reached a decision without an exception; after that,
        /// IsShowDebug returns showDebug without reading the configuration again.
        /// </summary>
        private static bool duplicateCallFlag = false;
        /// <summary>
        /// The remembered IsShowDebug answer; it is only meaningful once duplicateCallFlag is true.
        /// </summary>
        private static bool showDebug = false;
        /// <summary>
        /// Holds the last FLAG_SUPPORT_CES value IsShowDebug read; it is reassigned only on calls
        /// that get past the build-type check.
        /// </summary>
        private static bool supportCES = false;

        /// <summary>
        /// Reads the product-type integer and returns true only when it equals 4; any other value,
        /// or a failed read, gives false.
        /// </summary>
        public static bool IsLFDType()
        {
            try
            {
                int eNpType = (int)global::Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/product.product_type");
                FSLogger.Info(string.Format("type:{0}", eNpType), MethodInfo.GetCurrentMethod().Name);
                if ((int)eNpType == 4)
                {
                    FSLogger.Info("LFD type", MethodInfo.GetCurrentMethod().Name);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            return false;
        }

        /// <summary>
        /// Reads the sbb-type string and returns true only on an exact, case-sensitive match with
        /// "SBOX"; CompareTo returns 0 only for equal strings, so "sbox" or "SBOX " give false.
        /// </summary>
        public static bool IsSBOXType()
        {
            try
            {
                string nSbbType = (string)global::Tizen.TV.System.Config.system_info.GetCustomString("com.quavilor/featureconf/lfd_sbb_type");
                FSLogger.Info("type:" + nSbbType, MethodInfo.GetCurrentMethod().Name);
                // If the configuration returns null, calling CompareTo on it throws a
                // NullReferenceException, which the catch below turns into a false result.
                if (nSbbType.CompareTo("SBOX") == 0)
                {
                    FSLogger.Info("SBOX type", MethodInfo.GetCurrentMethod().Name);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            return false;
        }

        /// <summary>
        /// Reads the same sbb-type key as IsSBOXType but matches "KIOSK"; since one string cannot
        /// equal both, the two methods never return true for the same reading.
        /// </summary>
        public static bool IsKIOSKType()
        {
            try
            {
                string nSbbType = (string)global::Tizen.TV.System.Config.system_info.GetCustomString("com.quavilor/featureconf/lfd_sbb_type");
                FSLogger.Info("type:" + nSbbType, MethodInfo.GetCurrentMethod().Name);
                if (nSbbType.CompareTo("KIOSK") == 0)
                {
                    FSLogger.Info("KIOSK type", MethodInfo.GetCurrentMethod().Name);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            return false;
        }
        
        /// <summary>
        /// Needs two flags: returns true only when iwb_support is true and pensee_support is false,
        /// so a device reporting both gives false.
        /// </summary>
        public static bool IsIWBMode()
        {
            bool nResult = false;
            bool nPResult = false;
            try
            {
                // The reads run in order; if the second one throws after the first succeeded,
                // control goes to the catch and the method still returns false.
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/iwb_support");
                nPResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/pensee_support");
                FSLogger.Error(string.Format("iwb_support= {0}, pensee_support = {1}", nResult, nPResult), MethodInfo.GetCurrentMethod().Name);
                if (nResult == true && nPResult == false)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            return false;
        }

        /// <summary>
        /// Returns the pensee_support flag directly; this is the same key IsIWBMode uses to exclude
        /// a device, so IsPenSeeType true always makes IsIWBMode false.
        /// </summary>
        public static bool IsPenSeeType()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/pensee_support");
                FSLogger.Error(string.Format("com.quavilor/featureconf/pensee_support value is {0}", nResult), MethodInfo.GetCurrentMethod().Name);
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            return nResult;
        }

        /// <summary>
        /// Unlike the methods above, the value is logged after the try/catch, so the log shows the
        /// false fallback even when the read failed.
        /// </summary>
        public static bool IsPortlandSupported()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/display_rotator_supported");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("com.quavilor/featureconf/display_rotator_supported value is {0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the rotation-accessory flag, or false if the read throws; the result is logged
        /// whether or not the read succeeded.
        /// </summary>
        public static bool IsRotationAccessorySupported()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.rotation_accessory_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("com.quavilor/featureconf/product.rotation_accessory_support value is {0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the b2b option flag, defaulting to false on failure; logged at info level after
        /// the try/catch.
        /// </summary>
        public static bool IsB2BOptionSupported()
        {
            bool bSupported = false;
            try
            {
                bSupported = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.b2b_option_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Info(string.Format("supported = {0}", bSupported), MethodInfo.GetCurrentMethod().Name);
            return bSupported;
        }

        /// <summary>
        /// Returns the projector feature flag, or false when the read throws.
        /// </summary>
        public static bool IsProjectorSupported()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/projector_feature_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("com.quavilor/featureconf/projector_feature_support  value is {0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the smart-monitor feature flag, or false when the read throws.
        /// </summary>
        public static bool IsSmartMonitorSupported()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.smart_monitor_feature_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("com.quavilor/featureconf/product.smart_monitor_feature_support  value is {0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the mbr_support flag, or false when the read throws.
        /// </summary>
        public static bool IsMBRSupported()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/mbr_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("MBR Support is :{0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the raw tv_model_type integer; a failed read yields 0, which callers cannot tell
        /// apart from a configured value of 0.
        /// </summary>
        public static int GetTVModelType()
        {
            int nResult = 0;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/tv_model_type");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Info(string.Format("TV Model Type is [{0}]", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the autodetection.mvpd_support flag, or false when the read throws.
        /// </summary>
        public static bool IsSupportAutoDetection()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/autodetection.mvpd_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Info(string.Format("Auto Detect Support = {0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Decides once per process whether debug content may be shown, checking in order: build
        /// type, CES flag, then whether /etc/release exists. Each check that decides the answer
        /// sets duplicateCallFlag first, so later calls return the cached showDebug. If a read
        /// throws, nothing is cached and false is returned, so the next call tries again.
        /// </summary>
        public static bool IsShowDebug()
        {
            if (duplicateCallFlag == true)
            {
                return showDebug;
            }

            try
            {
                // Uses the platform's built-in BUILD_TYPE_INFO key rather than a custom feature
                // key.
                int value = global::Tizen.TV.System.Config.system_info.GetInt(global::Tizen.TV.System.Config.SystemInfoKeye.BUILD_TYPE_INFO);
                FSLogger.Error(string.Format("value [{0}]", value), MethodInfo.GetCurrentMethod().Name);
                if (value == 1
                    || value == 2
                    || value == 3
                    )
                {
                    FSLogger.Error("cert option have been set hide, should not show not for sale", MethodInfo.GetCurrentMethod().Name);
                    duplicateCallFlag = true;
                    showDebug = false;
                    return showDebug;
                }

                // Only reached for other build-type values; the result is also kept in the
                // supportCES field.
                supportCES = global::Tizen.TV.System.Config.system_info.GetBoolean(global::Tizen.TV.System.Config.SystemInfoKeye.FLAG_SUPPORT_CES);
                FSLogger.Error(string.Format("value[{0}]", supportCES), MethodInfo.GetCurrentMethod().Name);

                if (supportCES == true)
                {
                    duplicateCallFlag = true;
                    showDebug = false;
                    return showDebug;
                }

                // Last check: with the build type not 1 to 3 and CES off, debug output is shown
                // only when /etc/release is absent. For example, build type 0, CES false and no
                // such file gives true, which is cached.
                if (File.Exists("/etc/release"))
                {
                    duplicateCallFlag = true;
                    showDebug = false;
                    return showDebug;
                }
                else
                {
                    duplicateCallFlag = true;
                    showDebug = true;
                    return showDebug;
                }

            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            // Reached only through the catch; duplicateCallFlag stays unchanged here, so a failure
            // is not remembered.
            return false;
        }

        /// <summary>
        /// Returns the bt_profile_bt_smart_control flag, or false when the read throws; logged at
        /// info level after the try/catch.
        /// </summary>
        public static bool FlagSupportSmartControl()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/bt_profile_bt_smart_control");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Info(string.Format("status : {0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns true only when GetTVModelType returns 0 and at least one of two IR keys is true.
        /// Because GetTVModelType also returns 0 after a failed read, such a failure still leads
        /// into the key checks.
        /// </summary>
        public static bool FlagSupportIRBlasterForBuiltIn()
        {
            if (WizardFeatureUtil.GetTVModelType() == 0)
            {
                bool nResult1 = false;
                bool nResult2 = false;

                try
                {
                    // Checked first; when it is true, the second key is never read and the method
                    // returns true.
                    nResult1 = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/cx_core_ir_one_remote");
                    FSLogger.Info(string.Format("com.quavilor/featureconf/cx_core_ir_one_remote, nResult = {0}", nResult1), MethodInfo.GetCurrentMethod().Name);

                    // Only when cx_core_ir_one_remote is false is cx_core_ir_blasting consulted.
                    // For example, one_remote false and blasting true returns true; both false
                    // returns false.
                    if (nResult1 == false)
                    {
                        nResult2 = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/cx_core_ir_blasting");
                        FSLogger.Info(string.Format("option = com.quavilor/featureconf/cx_core_ir_blasting, bCxCoreIrBlasting = {0}", nResult2), MethodInfo.GetCurrentMethod().Name);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
                }

                // If the first read throws, both results stay false and the method returns false.
                return nResult1 || nResult2 ? true : false;
            }
            else
            {
                // Any non-zero model type returns false without reading either IR key.
                return false;
            }
        }

        /// <summary>
        /// Returns the serif_tv flag, or false when the read throws.
        /// </summary>
        public static bool IsSupportSerifTV()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/serif_tv");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("IsSerifTV[{0}]", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the outdoor_tv_product_image_support flag, or false when the read throws.
        /// </summary>
        public static bool IsSupportOutdoorTV()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/outdoor_tv_product_image_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("return ={0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the the_wall_support flag, or false when the read throws.
        /// </summary>
        public static bool IsWallSupported()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/the_wall_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("return ={0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the frame_tv flag, or false when the read throws; logged at error level even on
        /// success.
        /// </summary>
        public static bool IsFrameTV()
        {
            bool isSupportFrameTVfeature = false;
            try
            {
                isSupportFrameTVfeature = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_tv");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("bSupport : {0}", isSupportFrameTVfeature), MethodInfo.GetCurrentMethod().Name);
            return isSupportFrameTVfeature;
        }

        /// <summary>
        /// Returns the artmode_only_support flag from the artapp key group, or false when the read
        /// throws.
        /// </summary>
        public static bool IsArtModeOnly()
        {
            bool isSupportArtModeOnly = false;
            try
            {
                isSupportArtModeOnly = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/artapp.artmode_only_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("bSupport : {0}", isSupportArtModeOnly), MethodInfo.GetCurrentMethod().Name);
            return isSupportArtModeOnly;
        }

        /// <summary>
        /// Returns the frame_portrait_mode_support flag, or false when the read throws; logged at
        /// info level.
        /// </summary>
        public static bool IsFramePortraitMode()
        {
            bool nResult = false;
            try
            {
                nResult = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_portrait_mode_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Info(string.Format("frame32={0}", nResult), MethodInfo.GetCurrentMethod().Name);
            return nResult;
        }

        /// <summary>
        /// Returns the eco_brightness_optimization_disable flag; true means the configuration sets
        /// this disable option, and false is also the result when the read fails.
        /// </summary>
        public static bool IsEcoBrightnessOptimizationDisable()
        {
            bool isEcoBrightnessOptimizationDisable = false;
            try
            {
                isEcoBrightnessOptimizationDisable = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.eco_brightness_optimization_disable");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("eco_brightness_optimization_disable :{0}", isEcoBrightnessOptimizationDisable), MethodInfo.GetCurrentMethod().Name);
            return isEcoBrightnessOptimizationDisable;
        }
        
        /// <summary>
        /// The result comes from the pixel_shift_support menu-item key, not from a key named after
        /// the type checked; the method returns that flag, or false when the read throws.
        /// </summary>
        public static bool IsQDType()
        {
            bool isQDType = false;
            try
            {
                isQDType = global::Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/setting.menuitem.pixel_shift_support");
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Error(string.Format("menuitem.pixel_shift_support :{0}", isQDType), MethodInfo.GetCurrentMethod().Name);
            return isQDType;
        }

        /// <summary>
        /// Reads the DTV type code and compares it with the DVB member of SystemInfoDtvTypeE. A
        /// failed read leaves dtvType at 0, so the fallback answer depends on whether that enum
        /// member equals 0.
        /// </summary>
        public static bool CheckDVB()
        {
            int dtvType = 0;

            try
            {
                dtvType = global::Tizen.TV.System.Config.system_info.GetInt(global::Tizen.TV.System.Config.SystemInfoKeye.DTV_TYPE_CODE);
            }
            catch (Exception e)
            {
                FSLogger.Error(e, MethodInfo.GetCurrentMethod().Name);
            }
            FSLogger.Info(string.Format("dtvType:{0}", dtvType), MethodInfo.GetCurrentMethod().Name);

            // The conditional operator only restates the comparison's own bool result.
            return (dtvType == (int)global::Tizen.TV.System.Config.SystemInfoDtvTypeE.SystemInfoDtvTypeDvb) ? true : false;
        }
    }

}
