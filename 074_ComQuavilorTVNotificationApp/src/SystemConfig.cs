/*
 * Gathers device and runtime settings into one static class that the notification app reads to
 * decide whether it may show itself. Init reads fixed platform facts once into private-set
 * properties: release image, form factor, feature flags and product type. On B2B products, Init
 * also subscribes to the emergency key so that a native callback keeps
 * IsEmergencyMessageBeingDisplaying current, and DeInit removes that subscription. Most other
 * properties query system info, vconf or system settings on every read instead of caching.
 * IsApplicationDisplayable combines these live checks in a fixed order and returns false at the
 * first blocking state, logging which one it was.
 */
using System;
using System.IO;
using LitJson;
using Tizen.TV.System;
using Tizen.TV.System.Information;
using Tizen.TV.System.Manager;
using Tizen.TV.System.Config;
using static Tizen.TV.System.Information.SystemSettings;
using static Tizen.TV.System.Vconf;

namespace Com.Quavilor.TV.NotificationApp
{
    /// <summary>
    /// SystemConfig class
    /// </summary>
    public static class SystemConfig
    {
        /// <summary>
        /// Bounds the loop in WizardMode and matches the five entries of wizardSteps; changing one
        /// without the other would skip entries or index past the array.
        /// </summary>
        private const int COUNT_WIZARD_STEP = 5;
        /// <summary>
        /// Setup step names that count as the wizard being shown; WizardMode compares the
        /// CisSetupStep value against them with exact, case-sensitive equality.
        /// </summary>
        private static readonly string[] wizardSteps =
        {
            "PNP_SETUP",
            "INITIAL_SETUP",
            "SMARTHUB_SETUP",
            "HOTPLUG_SETUP",
            "TERMS_SETUP"
        };

        /// <summary>
        /// Key read by IsTlogMode, whose string value is compared to "uneditable_tlog".
        /// </summary>
        private const string LastContentType = "db/lifestyle/lastcontenttype";

        /// <summary>
        /// Integer key where the value 1 means the emergency message is showing; it is read in Init
        /// and again in OnEmergencyStateChanged.
        /// </summary>
        private const string keyEmergencyMode = "memory/protocol/protocol_htv_osd_text";

        private const string keyEdgeBlendingMode = "memory/edgeblending/mode";

        /// <summary>
        /// Keeps the delegate given to NotifyKeyChanged so the same instance can be passed to
        /// IgnoreKeyChanged in DeInit, and the static field keeps it reachable while it is
        /// registered. A non-null value means a subscription is active.
        /// </summary>
        private static VconfCallBack emergencyModeChangedCallback = null;


        /// <summary>
        /// Must run before the properties it sets are read; until then they keep their defaults,
        /// which is false for the flags and TV for CurrentProductType, since TV has the value 0.
        /// </summary>
        public static void Init()
        {
            // A release image is detected only by whether this file exists.
            IsReleaseImage = File.Exists("/etc/release");
            // Only a form factor value of exactly 1 sets IsTizenLite.
            IsTizenLite = system_info.GetInt(SystemInfoKeye.PLATFORM_FORM_FACTOR) == 1;
            IsAnimationSupported = system_info.GetCustomBoolean("com.quavilor/featureconf/uifw.support_animation");
            IsB2BProduct = system_info.GetCustomBoolean("com.quavilor/featureconf/product.b2b_option_support");
            if (IsB2BProduct)
            {
                // Subscribing before the first read means a change that lands between the two
                // steps still reaches the callback.
                emergencyModeChangedCallback = OnEmergencyStateChanged;
                NotifyKeyChanged(keyEmergencyMode, emergencyModeChangedCallback, IntPtr.Zero);
                // The return code is discarded here, unlike in OnEmergencyStateChanged, which
                // updates the flag only on a zero result.
                _ = GetInt(keyEmergencyMode, out int value);
                IsEmergencyMessageBeingDisplaying = (value == 1);
                NotiLogger.Info("B2B true. IsEmergencyMessageBeingDisplaying ? " + IsEmergencyMessageBeingDisplaying);
            }

            // Maps product type codes: 0 gives TV, 4 gives LFD and 2 gives BD. These codes differ
            // from the ProductType enum values; for example, code 4 yields LFD, whose enum value
            // is 1. Any other code leaves CurrentProductType at TV.
            int type = system_info.GetCustomInt("com.quavilor/featureconf/product.product_type");
            switch (type)
            {
                case 0:
                    CurrentProductType = ProductType.TV;
                    // The wall flag is read only on TVs that are not Tizen Lite; on every other
                    // device TheWallSupport stays false.
                    if (!IsTizenLite)
                    {
                        TheWallSupport = system_info.GetCustomBoolean("com.quavilor/featureconf/the_wall_support");
                    }
                    break;
                case 4:
                    CurrentProductType = ProductType.LFD;
                    // IsFlip is set only for LFD products and stays false elsewhere.
                    IsFlip = system_info.GetCustomBoolean("com.quavilor/featureconf/pensee_support");
                    break;
                case 2:
                    CurrentProductType = ProductType.BD;
                    break;
                default:
                    break;
            }

            // Any exception from RotateManager.Init is swallowed so that it cannot abort Init;
            // every property above has already been set by this point.
            try
            {
                RotateManager.Init();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unsubscribes only when Init registered the callback, and clears the field so that a
        /// second call skips it. RotateManager.DeInit runs regardless, even if its Init threw.
        /// </summary>
        public static void DeInit()
        {
            if (emergencyModeChangedCallback != null)
            {
                IgnoreKeyChanged(keyEmergencyMode, emergencyModeChangedCallback);
                emergencyModeChangedCallback = null;
            }
            RotateManager.DeInit();
        }

        /// <summary>
        /// Animation support or not.
        /// </summary>
        /// <returns>animation</returns>
        public static bool IsAnimationSupported { get; private set; }

        public static bool IsTizenLite { get; private set; }

        /// <summary>
        /// The boolean value returns true when the current image is release image.
        /// </summary>
        public static bool IsReleaseImage { get; private set; }

        public static bool IsB2BProduct { get; private set; } = false;

        /// <summary>
        /// Changes only on B2B products, first in Init and then through OnEmergencyStateChanged; it
        /// stays false everywhere else.
        /// </summary>
        public static bool IsEmergencyMessageBeingDisplaying { get; private set; } = false;

        /// <summary>
        /// Feature flags written as expression-bodied properties are queried on every access, not
        /// cached.
        /// </summary>
        public static bool IsTheFrame => system_info.GetCustomBoolean("com.quavilor/featureconf/frame_tv");

        public static bool IsEdgeBlendingSupport => system_info.GetCustomBoolean("com.quavilor/featureconf/edge_blending.picture_support");

        /// <summary>
        /// Reads the multiscreen JSON on every access. The result is true only when the JSON parses
        /// to an object whose "mode" member reads exactly "on": {"mode":"on"} gives true, while
        /// {"mode":"off"}, a missing key or an empty string gives false.
        /// </summary>
        public static bool IsMultiViewMode
        {
            get
            {
                string result = GetString("memory/multiscreen/info");
                NotiLogger.Error("IsMultiViewMode:" + result);
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                else
                {
                    JsonData jsonObject = JsonMapper.ToObject(result);
                    if (jsonObject?.ContainsKey("mode") == true)
                    {
                        JsonData jsonData = jsonObject["mode"];

                        if (jsonData?.ToString()?.Equals("on") == true)
                        {
                            NotiLogger.Error("jsonObject:" + jsonObject.ToString() + ", mode:" + jsonData.ToString());
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// The boolean value returns true when the current WizardMode is displaying
        /// </summary>
        public static bool WizardMode
        {
            // "OFF" returns false early, and any other value missing from wizardSteps also yields
            // false.
            get
            {
                int stepIndex;
                _ = SystemSettings.GetValueString(SystemSettingsKey.CisSetupStep, out string wizardStep);

                if (wizardStep == "OFF")
                {
                    return false;
                }

                for (stepIndex = 0; stepIndex < COUNT_WIZARD_STEP; stepIndex++)
                {
                    if (wizardStep == wizardSteps[stepIndex])
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// The boolean value returns true when the channel scan is running.
        /// </summary>
        public static bool IsChannelScanning
        {
            get
            {
                // The read status is ignored, so the value is used as GetBool leaves it.
                _ = Vconf.GetBool("memory/channel-search/channel-search-activate", out bool value);

                return value;
            }
        }

        /// <summary>
        /// The boolean value returns true when the monopoly mode is working.
        /// </summary>
        public static bool MonotolyMode
        {
            get
            {
                _ = GetBool("memory/menu/support/softwareupdate/is_swu_in_monopoly_mode", out bool value);

                return value;
            }
        }

        /// <summary>
        /// The boolean value returns true when the CD ripping is running.
        /// </summary>
        public static bool IsCDRipping
        {
            get
            {
                // Only the status value 1 counts as ripping.
                _ = GetInt("memory/cdda/cdripping/rippingstatus", out int value);

                return value == 1;
            }
        }

        /// <summary>
        /// The boolean value returns true when the notification visualize is "OFF".
        /// </summary>
        public static bool NotiVisualizeOffMode
        {
            get
            {
                // The value 0 means visualization is off; any other value means it is on.
                _ = GetInt("memory/global-notification/visualize", out int value);

                return value == 0;
            }
        }

        public static bool IsTTSON
        {
            get
            {
                _ = GetValueBool(SystemSettingsKey.LookupTextToSpeech, out bool value);
                return value;
            }
        }

        /// <summary>
        /// While the art app status is 1, every caller except the two listed IDs is blocked:
        /// "org.tizen.btappui" gets false, and any other caller gets true. Any status other than 1
        /// gives false for all callers.
        /// </summary>
        public static bool IsArtAppRunning(string caller)
        {
            _ = Vconf.GetInt("memory/art-app/art_app_status", out int value);

            if (value == 1)
            {
                if (caller == "org.tizen.register-device-ux" || caller == "org.tizen.btappui")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public static bool IsCESSet => system_info.GetBoolean(SystemInfoKeye.SUPPORT_CONTENTS_EXPERIENCE_SERVICE);

        /// <summary>
        /// The boolean value returns true when the exibition mode is on.
        /// </summary>
        public static bool IsExibitionMode => system_info.GetBoolean(SystemInfoKeye.EXIBITION);

        /// <summary>
        /// The result is true only when the ambient mode is Screen and the type bitmask has the
        /// FRAME_TV bit (4) set. For example, type 5 (SCREEN plus FRAME_TV) passes, but type 1 does
        /// not.
        /// </summary>
        public static bool IsArtModeInFrameTV
        {
            get
            {
                if (Deviced.GetAmbientMode() == AmbientMode.Screen)
                {
                    AmbientType ambientType = (AmbientType)Deviced.GetAmbientType();

                    if (ambientType.HasFlag(AmbientType.AMBIENT_TYPE_FRAME_TV))
                    {
                        NotiLogger.Error("true");
                        return true;
                    }
                }
                NotiLogger.Error("false");
                return false;
            }
        }

        public static ProductType CurrentProductType { get; private set; }

        public static bool AppsDownloadable => system_info.GetBoolean(SystemInfoKeye.SUPPORT_APPS_DOWNLOAD);

        /// <summary>
        /// Derived live from IsMultiViewMode, so each read parses the multiscreen JSON again.
        /// </summary>
        public static bool IsVideoPlayable => !IsMultiViewMode;

        /// <summary>
        /// Bit values used to test the integer returned by Deviced.GetAmbientType, through HasFlag
        /// and a bitwise AND.
        /// </summary>
        [Flags]
        private enum AmbientType
        {
            AMBIENT_TYPE_UNDEFINED = 0x00000000,
            AMBIENT_TYPE_SCREEN = 0x00000001,
            AMBIENT_TYPE_LPM_DEFAULT = 0x00000002,
            AMBIENT_TYPE_FRAME_TV = 0x00000004,
            AMBIENT_TYPE_ALL = 0x7fffffff
        }
        /// <summary>
        /// Called through the notification registered in Init. It reads the key again instead of
        /// using node, and updates the cached flag only when GetInt returns 0, so a failed read
        /// keeps the previous value.
        /// </summary>
        private static void OnEmergencyStateChanged(IntPtr node, IntPtr userData)
        {
            if (GetInt(keyEmergencyMode, out int value) == 0)
            {
                IsEmergencyMessageBeingDisplaying = (value == 1);
                NotiLogger.Info("IsEmergencyMessageBeingDisplaying ? " + IsEmergencyMessageBeingDisplaying);
            }
        }

        public static bool IsTlogMode
        {
            get
            {
                AmbientMode ambientMode = Deviced.GetAmbientMode();
                int ambientType = Deviced.GetAmbientType();
                string lastType = GetString(LastContentType);
                NotiLogger.Info($"AmbientMode : {ambientMode}, ambientType : {ambientType}, lastContentType : {lastType}");

                // All three must hold: Screen ambient mode, the SCREEN bit (1) in the type, and a
                // last content type of "uneditable_tlog". A null string fails this test through
                // the null-conditional operator.
                if (ambientMode == AmbientMode.Screen && (ambientType & (int)AmbientType.AMBIENT_TYPE_SCREEN) != 0
                    && lastType?.Equals("uneditable_tlog") == true)
                {
                    NotiLogger.Info("Is Tlog Mode!");
                    return true;
                }

                return false;
            }
        }


        public static bool IsEdgeBlendingModeOn
        {
            get
            {
                // Support is checked first, so the mode key is read only on supported devices. An
                // unsupported device or a non-zero read status gives false, and any non-zero mode
                // value counts as on.
                if (IsEdgeBlendingSupport == true && GetInt(keyEdgeBlendingMode, out int value) == 0)
                {
                    NotiLogger.Info($"Get Edge Blending Mode : {value}");
                    return (value != 0);
                }
                return false;
            }
        }

        public static bool TheWallSupport { get; private set; } = false;
        
        public static bool IsAoVMode
        {
            get
            {
                // The read status is ignored, and the key's value is reported directly as AoV
                // mode.
                _ = GetBool("db/multi-assistant/aov_normal_off", out bool value);

                NotiLogger.Error($"vconf (db/multi-assistant/aov_normal_off) is {value}");

                return value;
            }
        }

        /// <summary>
        /// These values are not the raw codes read in Init; see the mapping there.
        /// </summary>
        public enum ProductType : int
        {
            TV = 0,
            LFD = 1,
            BD = 2
        }

        public static bool IsFlip { get; private set; } = false;

        /// <summary>
        /// The checks run in this order and stop at the first blocking state, so later reads are
        /// skipped once an earlier state blocks. The emergency check uses the flag cached by the
        /// callback, while every other check reads current values on each call.
        /// </summary>
        public static bool IsApplicationDisplayable()
        {
            if (WizardMode)
            {
                NotiLogger.Error("Application can't be displayed. WizardMode is true");
                return false;
            }
            else if (IsChannelScanning)
            {
                NotiLogger.Error("Application can't be displayed. IsChannelScanning is true");
                return false;
            }
            else if (MonotolyMode)
            {
                NotiLogger.Error("Application can't be displayed. MonotolyMode is true");
                return false;
            }
            else if (IsCDRipping)
            {
                NotiLogger.Error("Application can't be displayed. IsCDRipping is true");
                return false;
            }
            else if (NotiVisualizeOffMode)
            {
                NotiLogger.Error("Application can't be displayed. NotiVisualizeOffMode is true");
                return false;
            }
            else if (IsB2BProduct && IsEmergencyMessageBeingDisplaying)
            {
                NotiLogger.Error("EmergencyMessage");
                return false;
            }
            else if (IsAoVMode)
            {
                NotiLogger.Error("Application can't be displayed. AoVMode is true");
                return false;
            }
            else if (IsEdgeBlendingModeOn)
            {
                NotiLogger.Error("Application can't be displayed. EdgeBlending Mode is On");
                return false;
            }

            NotiLogger.Info("OK");
            return true;
        }
    }

}
