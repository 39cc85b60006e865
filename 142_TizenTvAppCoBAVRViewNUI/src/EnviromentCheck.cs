/*
 * Answers questions about the TV's settings, region and input state by reading vconf keys,
 * system-info features and system settings, and by combining checks from TVProductCheck, MbrCheck
 * and CheckApi. Most methods read their keys again on every call and keep nothing.
 * IsLanguageChange is the exception: it compares the vconf language with a value stored in
 * preferences and overwrites that value when they differ. IsSupportDefaultColorMode chains several
 * of these checks into one decision that ends with IsEuropeanModel. SetStates is the one method
 * that writes a vconf key.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using Tizen.TV.NUI.Component;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class EnviromentCheck
    {
        /// <summary>
        /// Returns true only once for each new system language, because on a mismatch it saves the
        /// current language before returning. A second call with no further change returns false.
        /// With nothing stored yet, the comparison is against an empty string.
        /// </summary>
        public static bool IsLanguageChange()
        {
            string systemLanguage = GetLanguage();
            string preLanguage = "";

            if (PreferenceLoc.Contains("setting.current_language"))
                preLanguage = PreferenceLoc.GetString("setting.current_language");

            if (systemLanguage == preLanguage)
                return false;
            else
            {
                CommLogger.Error("pre language: " + preLanguage + ", current language " + systemLanguage);
                // Because the new language is saved here, a caller that ignores a true result will
                // not see the same change reported again.
                PreferenceLoc.Set("setting.current_language", systemLanguage);
                return true;
            }
        }

        /// <summary>
        /// Mouse support is refused on IWB or LFD products and allowed on all others. Both product
        /// checks cache their first answer in TVProductCheck.
        /// </summary>
        public static bool IsSupportMouse()
        {
            if (TVProductCheck.IsSupportIWB() || TVProductCheck.IsSupportLFDProduct()) //IWB, LFD
            {
                CommLogger.Error("Not IWB or LFD!");
                return false;
            }
            return true;
        }

        public static string GetLanguage()
        {
            return Tizen.TV.System.Vconf.GetString("db/menu_widget/language");
        }

        public static bool IsRetailMode()
        {
            #pragma warning disable CA1806
            // The return code is ignored, and any nonzero use_mode value counts as retail mode.
            Tizen.TV.System.Vconf.GetInt("db/menu/support/use_mode", out int value);
            #pragma warning restore CA1806
            return value != 0;
        }

        public static bool IsLandScapeMode()
        {
            #pragma warning disable CA1806
            Tizen.TV.System.Vconf.GetInt("db/sysman/rotation_state", out int rotation);
            #pragma warning restore CA1806
            CommLogger.Error(string.Format("---------<<Rotation = ${0}>>---------", rotation));
            // Only rotation values 1 and 3 count as landscape; every other value, including 0,
            // gives portrait.
            if (rotation == 1 || rotation == 3)
            {
                CommLogger.Error("LandScape Mode!!");
                return true;
            }
            else
            {
                CommLogger.Error("Potraite Mode!!");
                return false;
            }
        }

        public static bool IsEnlargeMode()
        {
            int ret;
            ret = Tizen.TV.System.Vconf.GetInt("db/menu/system/accessibility/focuszoom", out int value);
            // A failed read is only logged and does not return early. The result is still decided
            // by whether the out value equals 1.
            if (ret != (int)TvVconfError.None)
            {
                CommLogger.Debug("[VCONF] vconf get db/menu/system/accessibility/focuszoom failed.[VCONF]");
            }
            return value == 1;
        }

        public static bool IsHighContrastMode()
        {
            int ret;

            // As in IsEnlargeMode, a failed read is only logged, and only a value of exactly 1
            // gives true.
            ret = Tizen.TV.System.Vconf.GetInt("db/menu/system/accessibility/highcontrast", out int value);
            if (ret != (int)TvVconfError.None)
            {
                CommLogger.Debug("[VCONF] db/menu/system/accessibility/highcontrast failed.[VCONF]");
            }
            return value == 1;
        }

        public static bool GetDisAgreement()
        {
            #pragma warning disable CA1806
            // The return code is ignored, and only a stored value of exactly 1 gives true.
            Tizen.TV.System.Vconf.GetInt("db/menu/smart_hub/homedatacontrol/defaultdisclaimeragree", out int isValue);
            #pragma warning restore CA1806
            return isValue == 1;
        }

        public static bool IsTtsOn()
        {
            // The status from GetValueBool is ignored, so the result is whatever the out parameter
            // holds after the call.
            Tizen.TV.System.Information.SystemSettings.GetValueBool(Tizen.TV.System.Information.SystemSettingsKey.ScreenReaderTts, out bool value);

            return value;
        }
        /// <summary>
        ///1. Name :Speech
        ///2. Values
        ///SPEECH_STATE_REQUEST_OPTIONS  ("requestOptions")
        ///SPEECH_STATE_OPTIONS_SUMMARY ("optionsSummary")
        ///SPEECH_STATE_VOICE_SEARCH_STARTED ("voiceSearchStarted")
        ///SPEECH_STATE_VOICE_SEARCH_ENDED  ("voiceSearchEnded")
        ///SPEECH_STATE_VOICE_SEARCH_RESULT ("voiceSearchResult")
        ///SPEECH_STATE_SIMILAR_SEARCH_RESULT  ("similarSearchResult")
        ///SPEECH_STATE_HIDE  ("hide")
        ///3. Type :String
        ///
        ///1. Name :Touch
        ///2. Values
        ///TOUCH_STATE_REQUEST_OPTIONS  "requestOptions"
        ///TOUCH_STATE_HIDE "hide"
        ///3. Type :String
        ///    </summary>
        public static bool SetStates(string name, string state, string type)
        {
            // Any null argument rejects the whole update, so no JSON is built and nothing is
            // written.
            if (name == null || state == null || type == null)
            {
                CommLogger.Error("Null value, Please check parameter!");
                return false;
            }
            // The JSON is built by plain concatenation. For example, name Touch, state hide and
            // type String give {"name":"Touch", "state":"hide", "type":"String"}.
            string value = "{\"name\":\"" + name + "\", \"state\":\"" + state + "\", \"type\":\"" + type + "\"}";
            CommLogger.Error("value: " + value);
            // The asynchronous write is started but not awaited, so a true result only means the
            // value was built and the write was issued.
            Tizen.TV.System.Vconf.SetStringAsync("db/function-osd/virtualremote_states", value);

            return true;
        }

        /// <summary>
        /// For check base color key behavior
        /// </summary>
        public static bool IsEuropeanModel()
        {
            // A DTV type of 1 is enough on its own; otherwise only country ids 23 and 37 give
            // true.
            if (GetDtvType() == 1)
                return true;

            int countryId = GetCountryId();
            if (countryId == 23 || countryId == 37)
            {
                return true;
            }

            return false;
        }

        public static int GetDtvType()
        {
            int value = Tizen.TV.System.Config.system_info.GetInt(Tizen.TV.System.Config.SystemInfoKeye.SystemDtvType);
            CommLogger.Debug(string.Format("Dtv type : {0}", value));
            return value;
        }

        public static int GetEPGState()
        {
            int ret;
            // On a failed read the out value is still returned after logging.
            // IsSupportDefaultColorMode treats any nonzero result as blocking default color mode.
            ret = Tizen.TV.System.Vconf.GetInt("memory/epg/guide_show", out int state);
            if (ret != (int)TvVconfError.None)
            {
                CommLogger.Debug("[VCONF] get EPG state failed [VCONF]");
            }
            return state;
        }

        public static bool IsBrazil()
        {
            // Only country id 34 gives true.
            int countryId = GetCountryId();
            if (countryId == 34)
            {
                return true;
            }
            return false;
        }

        public static bool IsSupportDefaultColorMode()
        {
            // The test flag overrides every later check.
            if (ResourceDef.TestDefaultColorKey)
            {
                return true;
            }

            // A combined color key is required and a separated one must be absent. For example,
            // sc_type 10 passes here, while 8 or 11 fails.
            if (TVProductCheck.HasSeparatedColorKey() || !TVProductCheck.HasCombinedColorKey())
            {
                return false;
            }

            // Default color mode is also refused while CheckApi reports an app running, while
            // MbrCheck reports BD/HTS activity, or while the EPG state is nonzero. Only after all
            // of these checks does the region decide.
            if (CheckApi.isAppRunning)
            {
                return false;
            }

            if (MbrCheck.IsMbrBDHts())
            {
                return false;
            }

            if (0 != GetEPGState())
                return false;

            return IsEuropeanModel();
        }
        public static int GetCountryId()
        {
            // The return code is ignored, so the logged value is returned even if the read failed.
            Tizen.TV.System.Vconf.GetInt("db/system/country", out int countryId);
            CommLogger.Debug(string.Format("country id {0}", countryId));
            return countryId;
        }

        public static bool IsSupportTTX()
        {
            var support = false;
            // Freestyle and smart-monitor products return false before the feature key is read, so
            // the key is only consulted on other products.
            if (TVProductCheck.IsFreestyle() || TVProductCheck.IsSmartMonitor())
            {
                return support;
            }

            support = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.ttx_support");

            CommLogger.Error(string.Format("Support ttx: {0}", support));
            return support;
        }

        public static bool IsSupportMvHdmiSub()
        {
            // This feature key is read on every call; it is not cached the way the TVProductCheck
            // flags are.
            var support = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/multiview.tv_hdmi_seperation_support");
            CommLogger.Error(string.Format("Support ttx: {0}", support));
            return support;
        }
    }
}
