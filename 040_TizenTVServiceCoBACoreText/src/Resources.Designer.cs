namespace Tizen.TV.Service.CoBA.Core.Text {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tizen.TV.Service.CoBA.Core.Text.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string COM_IDS_3D_DELETE_ALL_FILE_V2 {
            get {
                return ResourceManager.GetString("COM_IDS_3D_DELETE_ALL_FILE_V2", resourceCulture);
            }
        }
        public static string COM_IDWS_MOIP_CLEAR_ALL {
            get {
                return ResourceManager.GetString("COM_IDWS_MOIP_CLEAR_ALL", resourceCulture);
            }
        }
        public static string COM_IDWS_MOIP_SKYPE_REMOVE_KR_WEB {
            get {
                return ResourceManager.GetString("COM_IDWS_MOIP_SKYPE_REMOVE_KR_WEB", resourceCulture);
            }
        }
        public static string COM_ITEM {
            get {
                return ResourceManager.GetString("COM_ITEM", resourceCulture);
            }
        }
        public static string COM_REMOVED_SUCCESSFULLY_KR_REMOVE {
            get {
                return ResourceManager.GetString("COM_REMOVED_SUCCESSFULLY_KR_REMOVE", resourceCulture);
            }
        }
        public static string COM_SID_AMPLIFY {
            get {
                return ResourceManager.GetString("COM_SID_AMPLIFY", resourceCulture);
            }
        }
        public static string COM_SID_CLEAR_VOICE {
            get {
                return ResourceManager.GetString("COM_SID_CLEAR_VOICE", resourceCulture);
            }
        }
        public static string COM_SID_DISABLE {
            get {
                return ResourceManager.GetString("COM_SID_DISABLE", resourceCulture);
            }
        }
        public static string COM_SID_DYNAMIC {
            get {
                return ResourceManager.GetString("COM_SID_DYNAMIC", resourceCulture);
            }
        }
        public static string COM_SID_ERROR {
            get {
                return ResourceManager.GetString("COM_SID_ERROR", resourceCulture);
            }
        }
        public static string COM_SID_GAME {
            get {
                return ResourceManager.GetString("COM_SID_GAME", resourceCulture);
            }
        }
        public static string COM_SID_MOVE {
            get {
                return ResourceManager.GetString("COM_SID_MOVE", resourceCulture);
            }
        }
        public static string COM_SID_MOVIE {
            get {
                return ResourceManager.GetString("COM_SID_MOVIE", resourceCulture);
            }
        }
        public static string COM_SID_NATURAL {
            get {
                return ResourceManager.GetString("COM_SID_NATURAL", resourceCulture);
            }
        }
        public static string COM_SID_OK {
            get {
                return ResourceManager.GetString("COM_SID_OK", resourceCulture);
            }
        }
        public static string COM_SID_OOBE_CDMAR_GET_VARIETY_SERVICE_QUAVILOR_ACCOUNT {
            get {
                return ResourceManager.GetString("COM_SID_OOBE_CDMAR_GET_VARIETY_SERVICE_QUAVILOR_ACCOUNT", resourceCulture);
            }
        }
        public static string COM_SID_OOBE_CDMAR_GUIDE_MSG_SMART_HUB_SETUP_PAGE {
            get {
                return ResourceManager.GetString("COM_SID_OOBE_CDMAR_GUIDE_MSG_SMART_HUB_SETUP_PAGE", resourceCulture);
            }
        }
        public static string COM_SID_OOBE_CDMAR_START_SETUP {
            get {
                return ResourceManager.GetString("COM_SID_OOBE_CDMAR_START_SETUP", resourceCulture);
            }
        }
        public static string COM_SID_PIC_CCDEC_ECO {
            get {
                return ResourceManager.GetString("COM_SID_PIC_CCDEC_ECO", resourceCulture);
            }
        }
        public static string COM_SID_SMNT_CAAUG_MNT {
            get {
                return ResourceManager.GetString("COM_SID_SMNT_CAAUG_MNT", resourceCulture);
            }
        }
        public static string COM_SID_STANDARD_KR_PICTURE_MALEID {
            get {
                return ResourceManager.GetString("COM_SID_STANDARD_KR_PICTURE_MALEID", resourceCulture);
            }
        }
        public static string COM_SID_STANDARD_KR_SOUND_MALEID {
            get {
                return ResourceManager.GetString("COM_SID_STANDARD_KR_SOUND_MALEID", resourceCulture);
            }
        }
        public static string COM_SID_TERMS_AND_CONDITIONS_UPDATED_OK_FESURES_SERVICE {
            get {
                return ResourceManager.GetString("COM_SID_TERMS_AND_CONDITIONS_UPDATED_OK_FESURES_SERVICE", resourceCulture);
            }
        }
        public static string COM_SID_THE_WALL {
            get {
                return ResourceManager.GetString("COM_SID_THE_WALL", resourceCulture);
            }
        }
        public static string COM_SID_TOO_MANY_ITEMS {
            get {
                return ResourceManager.GetString("COM_SID_TOO_MANY_ITEMS", resourceCulture);
            }
        }
        public static string COM_SID_TV_CONNECT_WIFI_CONNECTION_CONNECT_WIFI_NETWORK_KR_PRINCIPLE {
            get {
                return ResourceManager.GetString("COM_SID_TV_CONNECT_WIFI_CONNECTION_CONNECT_WIFI_NETWORK_KR_PRINCIPLE", resourceCulture);
            }
        }
        public static string COM_SID_UPDATE {
            get {
                return ResourceManager.GetString("COM_SID_UPDATE", resourceCulture);
            }
        }
        public static string COM_STR_SETUP {
            get {
                return ResourceManager.GetString("COM_STR_SETUP", resourceCulture);
            }
        }
        public static string COM_TV_SID_BLUETOOTH_AUDIO_DEVICES_KR_LIST {
            get {
                return ResourceManager.GetString("COM_TV_SID_BLUETOOTH_AUDIO_DEVICES_KR_LIST", resourceCulture);
            }
        }
        public static string COM_TV_SID_CONNECT {
            get {
                return ResourceManager.GetString("COM_TV_SID_CONNECT", resourceCulture);
            }
        }
        public static string COM_TV_SID_DELETED_SUCCESSFULLY {
            get {
                return ResourceManager.GetString("COM_TV_SID_DELETED_SUCCESSFULLY", resourceCulture);
            }
        }
        public static string COM_TV_SID_DO_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS {
            get {
                return ResourceManager.GetString("COM_TV_SID_DO_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS", resourceCulture);
            }
        }
        public static string COM_TV_SID_DO_YOU_WANT_TO_REMOVE_ALL_ITEMS_FROM_THIS_LIST {
            get {
                return ResourceManager.GetString("COM_TV_SID_DO_YOU_WANT_TO_REMOVE_ALL_ITEMS_FROM_THIS_LIST", resourceCulture);
            }
        }
        public static string COM_TV_SID_EDEN_ADD_IT_AGAIN_LATER_APPS {
            get {
                return ResourceManager.GetString("COM_TV_SID_EDEN_ADD_IT_AGAIN_LATER_APPS", resourceCulture);
            }
        }
        public static string COM_TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN {
            get {
                return ResourceManager.GetString("COM_TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN", resourceCulture);
            }
        }
        public static string COM_TV_SID_MUSIC {
            get {
                return ResourceManager.GetString("COM_TV_SID_MUSIC", resourceCulture);
            }
        }
        public static string COM_TV_SID_NO {
            get {
                return ResourceManager.GetString("COM_TV_SID_NO", resourceCulture);
            }
        }
        public static string COM_TV_SID_SMART_HUB_UPDATED_TRY_AGAIN_LATER_KR_SMARTHUB {
            get {
                return ResourceManager.GetString("COM_TV_SID_SMART_HUB_UPDATED_TRY_AGAIN_LATER_KR_SMARTHUB", resourceCulture);
            }
        }
        public static string COM_TV_SID_YES {
            get {
                return ResourceManager.GetString("COM_TV_SID_YES", resourceCulture);
            }
        }
        public static string COM_TV_TERMS_AND_CONDITIONS {
            get {
                return ResourceManager.GetString("COM_TV_TERMS_AND_CONDITIONS", resourceCulture);
            }
        }
        public static string IDWS_MOIP_SKYPE_REMOVE_KR_LIST {
            get {
                return ResourceManager.GetString("IDWS_MOIP_SKYPE_REMOVE_KR_LIST", resourceCulture);
            }
        }
        public static string PJT_SID_TV {
            get {
                return ResourceManager.GetString("PJT_SID_TV", resourceCulture);
            }
        }
        public static string PJT_SID_TV_NOT_FULLY_FUNCTION_REGION {
            get {
                return ResourceManager.GetString("PJT_SID_TV_NOT_FULLY_FUNCTION_REGION", resourceCulture);
            }
        }
        public static string REP_DEVICE_FLIP {
            get {
                return ResourceManager.GetString("REP.DEVICE.FLIP", resourceCulture);
            }
        }
        public static string REP_DEVICE_MICRO_LED {
            get {
                return ResourceManager.GetString("REP.DEVICE.MICRO.LED", resourceCulture);
            }
        }
        public static string REP_DEVICE_MONITOR {
            get {
                return ResourceManager.GetString("REP.DEVICE.MONITOR", resourceCulture);
            }
        }
        public static string REP_DEVICE_ODYSSEY_ARK {
            get {
                return ResourceManager.GetString("REP.DEVICE.ODYSSEY.ARK", resourceCulture);
            }
        }
        public static string REP_DEVICE_PROJECTOR {
            get {
                return ResourceManager.GetString("REP.DEVICE.PROJECTOR", resourceCulture);
            }
        }
        public static string REP_DEVICE_QUAVILOR_KIOSK {
            get {
                return ResourceManager.GetString("REP.DEVICE.QUAVILOR.KIOSK", resourceCulture);
            }
        }
        public static string REP_DEVICE_QUAVILOR_THE_WALL {
            get {
                return ResourceManager.GetString("REP.DEVICE.QUAVILOR.THE.WALL", resourceCulture);
            }
        }
        public static string REP_DEVICE_SIGNAGE {
            get {
                return ResourceManager.GetString("REP.DEVICE.SIGNAGE", resourceCulture);
            }
        }
        public static string REP_DEVICE_SMART_MONITOR {
            get {
                return ResourceManager.GetString("REP.DEVICE.SMART.MONITOR", resourceCulture);
            }
        }
        public static string REP_DEVICE_THE_FRAME {
            get {
                return ResourceManager.GetString("REP.DEVICE.THE.FRAME", resourceCulture);
            }
        }
        public static string REP_DEVICE_THE_WALL {
            get {
                return ResourceManager.GetString("REP.DEVICE.THE.WALL", resourceCulture);
            }
        }
        public static string REP_DEVICE_TV {
            get {
                return ResourceManager.GetString("REP.DEVICE.TV", resourceCulture);
            }
        }
        public static string SID_TV {
            get {
                return ResourceManager.GetString("SID_TV", resourceCulture);
            }
        }
        public static string SID_TV_SPEAKER {
            get {
                return ResourceManager.GetString("SID_TV_SPEAKER", resourceCulture);
            }
        }
        public static string SID_UNKNOWN {
            get {
                return ResourceManager.GetString("SID_UNKNOWN", resourceCulture);
            }
        }
        public static string TV_SID_ACCOUNT_CDAPR_APP_AVAIL_CHANGE_DEPENDING_ON_COUNTRY_REGION_MSG {
            get {
                return ResourceManager.GetString("TV_SID_ACCOUNT_CDAPR_APP_AVAIL_CHANGE_DEPENDING_ON_COUNTRY_REGION_MSG", resourceCulture);
            }
        }
        public static string TV_SID_ACCOUNT_CDJAN_AVAIL_FEATURES_SERVICES_MSG {
            get {
                return ResourceManager.GetString("TV_SID_ACCOUNT_CDJAN_AVAIL_FEATURES_SERVICES_MSG", resourceCulture);
            }
        }
        public static string TV_SID_ACCOUNT_CDJAN_START_SMART_HUB {
            get {
                return ResourceManager.GetString("TV_SID_ACCOUNT_CDJAN_START_SMART_HUB", resourceCulture);
            }
        }
        public static string TV_SID_ACCOUNT_CDMAR_USE_SMART_FEATURES_CHOOSING_SETTINGS {
            get {
                return ResourceManager.GetString("TV_SID_ACCOUNT_CDMAR_USE_SMART_FEATURES_CHOOSING_SETTINGS", resourceCulture);
            }
        }
        public static string TV_SID_AGREE_TERMS_CONDITIONS_FEATURE_NOW {
            get {
                return ResourceManager.GetString("TV_SID_AGREE_TERMS_CONDITIONS_FEATURE_NOW", resourceCulture);
            }
        }
        public static string TV_SID_AUDIO_OUT_OPTICAL {
            get {
                return ResourceManager.GetString("TV_SID_AUDIO_OUT_OPTICAL", resourceCulture);
            }
        }
        public static string TV_SID_CBJAN_CONNECTING_WIFI_NW {
            get {
                return ResourceManager.GetString("TV_SID_CBJAN_CONNECTING_WIFI_NW", resourceCulture);
            }
        }
        public static string TV_SID_CBJAN_NO_WIFI_CONNECTION {
            get {
                return ResourceManager.GetString("TV_SID_CBJAN_NO_WIFI_CONNECTION", resourceCulture);
            }
        }
        public static string TV_SID_CBJAN_UNABLE_CONNECT_NW_TROUBLESHOOT_CONNECTION {
            get {
                return ResourceManager.GetString("TV_SID_CBJAN_UNABLE_CONNECT_NW_TROUBLESHOOT_CONNECTION", resourceCulture);
            }
        }
        public static string TV_SID_CONNECTED_POINT {
            get {
                return ResourceManager.GetString("TV_SID_CONNECTED_POINT", resourceCulture);
            }
        }
        public static string TV_SID_DASH_TTS {
            get {
                return ResourceManager.GetString("TV_SID_DASH_TTS", resourceCulture);
            }
        }
        public static string TV_SID_DOT_TTS {
            get {
                return ResourceManager.GetString("TV_SID_DOT_TTS", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_1_TERM_BEEN_UPDATED {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_1_TERM_BEEN_UPDATED", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_ADD_IT_AGAIN_LATER_APPS {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_ADD_IT_AGAIN_LATER_APPS", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_ADD_IT_AGAIN_SOURCES_MENU {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_ADD_IT_AGAIN_SOURCES_MENU", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_HOME_SETUP_TV_ENJOY_BETTER_VIEWING_EX {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_HOME_SETUP_TV_ENJOY_BETTER_VIEWING_EX", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_INFORMATION_SINGULAR {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_INFORMATION_SINGULAR", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_MIX_SELECT_DISABLE_DELETE_ALL_CHANNELS {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_MIX_SELECT_DISABLE_DELETE_ALL_CHANNELS", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_MIX_TERMS_UPDATED {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_MIX_TERMS_UPDATED", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_MIX_UPDATING_WAIT_UNTIL {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_MIX_UPDATING_WAIT_UNTIL", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_NOT_ADD_ITEM_HOME_SCREEN_REMOCE_ITEM_AGAIN {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_NOT_ADD_ITEM_HOME_SCREEN_REMOCE_ITEM_AGAIN", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_QUICK_SETTINGS {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_QUICK_SETTINGS", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_RANGE_SMART_SERVICE_TERMS_AND_CONDITIONS {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_RANGE_SMART_SERVICE_TERMS_AND_CONDITIONS", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_SOURCES {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_SOURCES", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_SOURCES_KR_SHORCUT {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_SOURCES_KR_SHORCUT", resourceCulture);
            }
        }
        public static string TV_SID_EDEN_TERMS_AND_POLISH_SETUP {
            get {
                return ResourceManager.GetString("TV_SID_EDEN_TERMS_AND_POLISH_SETUP", resourceCulture);
            }
        }
        public static string TV_SID_FIRST_SCREEN_SET_MENU_NAME_CHANGE_SETTING_PICTURE_MODE {
            get {
                return ResourceManager.GetString("TV_SID_FIRST_SCREEN_SET_MENU_NAME_CHANGE_SETTING_PICTURE_MODE", resourceCulture);
            }
        }
        public static string TV_SID_FRAMETV_NETWORK_ERROR {
            get {
                return ResourceManager.GetString("TV_SID_FRAMETV_NETWORK_ERROR", resourceCulture);
            }
        }
        public static string TV_SID_HDR_PLUS {
            get {
                return ResourceManager.GetString("TV_SID_HDR_PLUS", resourceCulture);
            }
        }
        public static string TV_SID_HOME_CBAUG_SELELCT_DIABLE_DELETE_TVPLUS_CH {
            get {
                return ResourceManager.GetString("TV_SID_HOME_CBAUG_SELELCT_DIABLE_DELETE_TVPLUS_CH", resourceCulture);
            }
        }
        public static string TV_SID_HOME_CCAUG_RESTORING_CH_TRY_AGAIN {
            get {
                return ResourceManager.GetString("TV_SID_HOME_CCAUG_RESTORING_CH_TRY_AGAIN", resourceCulture);
            }
        }
        public static string TV_SID_HOME_MIX_CBAUG_ADD_IT_GOING_MENU {
            get {
                return ResourceManager.GetString("TV_SID_HOME_MIX_CBAUG_ADD_IT_GOING_MENU", resourceCulture);
            }
        }
        public static string TV_SID_MIX_REMOVE_FROM_HOJME_ADD_AGAIN_SCOURCES {
            get {
                return ResourceManager.GetString("TV_SID_MIX_REMOVE_FROM_HOJME_ADD_AGAIN_SCOURCES", resourceCulture);
            }
        }
        public static string TV_SID_MIX_REMOVE_FROM_THIS_LIST_KR_16 {
            get {
                return ResourceManager.GetString("TV_SID_MIX_REMOVE_FROM_THIS_LIST_KR_16", resourceCulture);
            }
        }
        public static string TV_SID_MIX_TERMINATED_NO_LONGER_AVAIL {
            get {
                return ResourceManager.GetString("TV_SID_MIX_TERMINATED_NO_LONGER_AVAIL", resourceCulture);
            }
        }
        public static string TV_SID_MLED_CAOCT_NON_MICRO_LED {
            get {
                return ResourceManager.GetString("TV_SID_MLED_CAOCT_NON_MICRO_LED", resourceCulture);
            }
        }
        public static string TV_SID_NW_NO_NETWORK_CONNECTION_SETTINGS {
            get {
                return ResourceManager.GetString("TV_SID_NW_NO_NETWORK_CONNECTION_SETTINGS", resourceCulture);
            }
        }
        public static string TV_SID_PRINCIPLE_CBJAN_NO_NETWORK_CONNECTION {
            get {
                return ResourceManager.GetString("TV_SID_PRINCIPLE_CBJAN_NO_NETWORK_CONNECTION", resourceCulture);
            }
        }
        public static string TV_SID_SET_UP_TV {
            get {
                return ResourceManager.GetString("TV_SID_SET_UP_TV", resourceCulture);
            }
        }
        public static string TV_SID_SETTINGS_ADAPTIVE_PIC {
            get {
                return ResourceManager.GetString("TV_SID_SETTINGS_ADAPTIVE_PIC", resourceCulture);
            }
        }
        public static string TV_SID_SETTINGS_RETAILE_BRIGHT {
            get {
                return ResourceManager.GetString("TV_SID_SETTINGS_RETAILE_BRIGHT", resourceCulture);
            }
        }
        public static string TV_SID_SETTINGS_RETAILE_DARK {
            get {
                return ResourceManager.GetString("TV_SID_SETTINGS_RETAILE_DARK", resourceCulture);
            }
        }
        public static string TV_SID_SPEAKER_OPTIMIZED_MALEID {
            get {
                return ResourceManager.GetString("TV_SID_SPEAKER_OPTIMIZED_MALEID", resourceCulture);
            }
        }
        public static string TV_SID_THEWALL_ENTERTAINMENT {
            get {
                return ResourceManager.GetString("TV_SID_THEWALL_ENTERTAINMENT", resourceCulture);
            }
        }
        public static string TV_SID_TROUBLESHOOT {
            get {
                return ResourceManager.GetString("TV_SID_TROUBLESHOOT", resourceCulture);
            }
        }
        public static string TV_SID_TV_NOT_FULLY_FUNCTION_REGION {
            get {
                return ResourceManager.GetString("TV_SID_TV_NOT_FULLY_FUNCTION_REGION", resourceCulture);
            }
        }
        public static string UID_ADD_TO_HOME {
            get {
                return ResourceManager.GetString("UID_ADD_TO_HOME", resourceCulture);
            }
        }
        public static string UID_CANCEL {
            get {
                return ResourceManager.GetString("UID_CANCEL", resourceCulture);
            }
        }
        public static string UID_OPTIONS {
            get {
                return ResourceManager.GetString("UID_OPTIONS", resourceCulture);
            }
        }
        public static string UID_REMOVE {
            get {
                return ResourceManager.GetString("UID_REMOVE", resourceCulture);
            }
        }
    }
}
