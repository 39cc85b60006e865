/*
 * Maps the adapter's bool, int and string key enums to custom key strings and reads the matching
 * values from Tizen.TV.System.Config.system_info. The constructor fills four lookup tables once,
 * and every later call only reads them. Each Get method returns false with a default out value
 * when the key is not mapped; otherwise it queries system_info, logs the key and value, and
 * returns true. Int lookups first check a redirect table that sends some int keys through
 * GetConfigBool and turns the result into 1 or 0. IsFMSKey lets callers test whether a key is
 * mapped before reading it.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common
{
    internal sealed class FMSConfig
    {
        /// <summary>
        /// Each table maps an adapter enum value to the key string passed to system_info. The
        /// tables stay null until the constructor fills them, so every lookup depends on
        /// construction having run.
        /// </summary>
        private Dictionary<FSConfigAdapter.BoolKey, string> fmsBoolKey = null;
        private Dictionary<FSConfigAdapter.IntKey, string> fmsIntKey = null;
        private Dictionary<FSConfigAdapter.StrKey, string> fmsStrKey = null;
        /// <summary>
        /// Sends some IntKey values to a BoolKey instead of to an int key string. Every target here
        /// must also be in fmsBoolKey, because GetConfigInt indexes fmsBoolKey with it directly
        /// when logging.
        /// </summary>
        private Dictionary<FSConfigAdapter.IntKey, FSConfigAdapter.BoolKey> convertIntToBoolKey = null;

        /// <summary>
        /// Nothing reads the tables until a Get or IsFMSKey call, so the fill order here does not
        /// affect lookups.
        /// </summary>
        public FMSConfig() {
            InitializeBoolKey();
            InitializeIntKey();
            InitializeStrKey();
            InitializeConvertIntToBoolKey();
        }

        public bool IsFMSKey(FSConfigAdapter.BoolKey key) {
            return fmsBoolKey.ContainsKey(key);
        }

        /// <summary>
        /// An int key counts as mapped if it has its own key string or is redirected to a bool key,
        /// which matches both branches of GetConfigInt.
        /// </summary>
        public bool IsFMSKey(FSConfigAdapter.IntKey key) {
            return fmsIntKey.ContainsKey(key) || convertIntToBoolKey.ContainsKey(key);
        }

        public bool IsFMSKey(FSConfigAdapter.StrKey key) {
            return fmsStrKey.ContainsKey(key);
        }

        /// <summary>
        /// The return value says whether the key is mapped, not what the setting is. The setting
        /// comes back through value, which stays false for an unmapped key.
        /// </summary>
        public bool GetConfigBool(FSConfigAdapter.BoolKey key, out bool value) {
            value = false;
            if (!fmsBoolKey.ContainsKey(key)) {
                FSLogger.DebugC("Can't find the fmsBoolKey: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(key));
                return false;
            }

            value = Tizen.TV.System.Config.system_info.GetCustomBoolean(fmsBoolKey[key]);
            FSLogger.DebugC("GetConfigBool key: %s1 / value: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, fmsBoolKey[key], value? "T" : "F");
            return true;
        }

        public bool GetConfigInt(FSConfigAdapter.IntKey key, out int value) {
            value = 0;
            // Redirected keys are checked first, so a key present in both int tables would be read
            // as a bool. For example, IntKey.PvrSupported goes to BoolKey.PvrSupported: a true
            // setting yields value 1 and a false one yields 0.
            if (convertIntToBoolKey.ContainsKey(key)) {
                FSLogger.DebugC("Find the convertIntToBoolKey: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(key));
                bool temp;
                if (GetConfigBool(convertIntToBoolKey[key], out temp)) {
                    value = temp ? 1 : 0;
                    FSLogger.DebugC("GetConfigInt key: %s1(%s2) / value: %d1", value, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(key), fmsBoolKey[convertIntToBoolKey[key]]);
                    return true;
                }

                // Reached only when the bool lookup fails, which leaves value at 0.
                return false;
            }
            else {
                // Only keys that are not redirected reach this check, so an unmapped key returns
                // false with value still 0.
                if (!fmsIntKey.ContainsKey(key)) {
                    FSLogger.DebugC("Can't find the fmsIntKey: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(key));
                    return false;
                }

                value = Tizen.TV.System.Config.system_info.GetCustomInt(fmsIntKey[key]);
                FSLogger.DebugC("GetConfigInt key: %s1 / value: %d1", value, 9999999L, 9999999L, 9999999L, 9999999L, fmsIntKey[key]);
                return true;
            }
        }

        /// <summary>
        /// For an unmapped key, value stays the empty string and the method returns false. Callers
        /// should check the result rather than test the string.
        /// </summary>
        public bool GetConfigStr(FSConfigAdapter.StrKey key, out string value) {
            value = "";
            if (!fmsStrKey.ContainsKey(key)) {
                FSLogger.DebugC("Can't find the fmsStrKey: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(key));
                return false;
            }

            value = Tizen.TV.System.Config.system_info.GetCustomString(fmsStrKey[key]);
            FSLogger.DebugC("GetConfigStr key: %s1 / value: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, fmsStrKey[key], value);
            return true;
        }

        /// <summary>
        /// The null check makes a repeated call do nothing. Without it, Dictionary.Add would throw
        /// on the first key that is already present, so each enum value may appear only once in
        /// this table.
        /// </summary>
        private void InitializeBoolKey() {
            if (fmsBoolKey != null)
                return;
            fmsBoolKey = new Dictionary<FSConfigAdapter.BoolKey, string> ();
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.VoiceRecognitionSupported, "com.quavilor/featureconf/voice.voice_recognition_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.PvrSupported, "com.quavilor/featureconf/pvr.pvr_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.AutoMotionPlusSupport, "com.quavilor/featureconf/product.motion_plus_supported");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.ColorSpaceSupport, "com.quavilor/featureconf/color_space_supported");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.MultiTaskingSupport, "com.quavilor/featureconf/multitasking_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.MbrSupport, "com.quavilor/featureconf/mbr_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.OneConnectMiniSupport, "com.quavilor/featureconf/one_connect_mini_supported");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.BtProfileBtSmartRc, "com.quavilor/featureconf/bt_profile_bt_smart_control");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.HotPlugAutoDetectSupport, "com.quavilor/featureconf/hot_plug_auto_detect_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.SpdifSupport, "com.quavilor/featureconf/spdif_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.CxCoreIrBlasting, "com.quavilor/featureconf/cx_core_ir_blasting");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.FrameTv, "com.quavilor/featureconf/frame_tv");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.HdrSupport, "com.quavilor/featureconf/hdr_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.AmbientScreenSupport, "com.quavilor/featureconf/ambient_screen_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.TheWallSupport, "com.quavilor/featureconf/the_wall_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.CxCoreIrOneRemote, "com.quavilor/featureconf/cx_core_ir_one_remote");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.AnimationSupport, "com.quavilor/featureconf/uifw.support_animation");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.ConnectionGuideIconSupport, "com.quavilor/featureconf/connectionguide.first_screen_icon_support");
            fmsBoolKey.Add(FSConfigAdapter.BoolKey.B2bOptionSupport, "com.quavilor/featureconf/product.b2b_option_support");
        }

        /// <summary>
        /// Uses the same once-only guard. Both targets, VoiceRecognitionSupported and PvrSupported,
        /// are added to fmsBoolKey above, which keeps the GetConfigInt logging lookup from
        /// throwing.
        /// </summary>
        private void InitializeConvertIntToBoolKey() {
            if (convertIntToBoolKey != null)
                return;
            convertIntToBoolKey = new Dictionary<FSConfigAdapter.IntKey, FSConfigAdapter.BoolKey> ();
            convertIntToBoolKey.Add(FSConfigAdapter.IntKey.VoiceRecognitionSupported, FSConfigAdapter.BoolKey.VoiceRecognitionSupported);
            convertIntToBoolKey.Add(FSConfigAdapter.IntKey.PvrSupported, FSConfigAdapter.BoolKey.PvrSupported);
        }

        /// <summary>
        /// Uses the same once-only guard. These keys are read through GetCustomInt and returned as
        /// they are, with no range check applied.
        /// </summary>
        private void InitializeIntKey() {
            if (fmsIntKey != null)
                return;
            fmsIntKey = new Dictionary<FSConfigAdapter.IntKey, string> ();
            fmsIntKey.Add(FSConfigAdapter.IntKey.PanelResolutionHeight, "com.quavilor/featureconf/panel_resolution_height");
            fmsIntKey.Add(FSConfigAdapter.IntKey.TizenYear, "com.quavilor/featureconf/product.tv_year");
            fmsIntKey.Add(FSConfigAdapter.IntKey.DdrMemorySize, "com.quavilor/featureconf/ddr_memory_size");
            fmsIntKey.Add(FSConfigAdapter.IntKey.NumberOfPreloading, "com.quavilor/featureconf/num_of_preloading");
            fmsIntKey.Add(FSConfigAdapter.IntKey.EdenQuickSetting, "com.quavilor/featureconf/eden_quick_setting");
            fmsIntKey.Add(FSConfigAdapter.IntKey.MrtHpLine, "com.quavilor/featureconf/product.mrt_hp_line");
            fmsIntKey.Add(FSConfigAdapter.IntKey.TvModelType, "com.quavilor/featureconf/tv_model_type");
            fmsIntKey.Add(FSConfigAdapter.IntKey.PerfMode, "com.quavilor/featureconf/bootservice.perf_mode");
            fmsIntKey.Add(FSConfigAdapter.IntKey.TheWallVersion, "com.quavilor/featureconf/the_wall_version");
        }

        /// <summary>
        /// Uses the same once-only guard. These keys are read through GetCustomString, and the
        /// value is logged in full on every read.
        /// </summary>
        private void InitializeStrKey() {
            if (fmsStrKey != null)
                return;
            fmsStrKey = new Dictionary<FSConfigAdapter.StrKey, string> ();
            fmsStrKey.Add(FSConfigAdapter.StrKey.Manufacturer, "com.quavilor/featureconf/product.manufacturer");
            fmsStrKey.Add(FSConfigAdapter.StrKey.ThemeType, "com.quavilor/featureconf/uifw.theme_type");
            fmsStrKey.Add(FSConfigAdapter.StrKey.ChipSet, "com.quavilor/featureconf/product.chipset");
        }
    }
}
