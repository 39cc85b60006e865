namespace PanelKeyAppTextResource {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PanelKeyAppTextResource.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string COM_MAPP_SID_REMOTE_SEVEN {
            get {
                return ResourceManager.GetString("COM_MAPP_SID_REMOTE_SEVEN", resourceCulture);
            }
        }
        
        public static string COM_SID_PORTLAND_THE_PORTLAND {
            get {
                return ResourceManager.GetString("COM_SID_PORTLAND_THE_PORTLAND", resourceCulture);
            }
        }
        
        public static string COM_SID_RETURN {
            get {
                return ResourceManager.GetString("COM_SID_RETURN", resourceCulture);
            }
        }
        
        public static string COM_SID_SETTINGS {
            get {
                return ResourceManager.GetString("COM_SID_SETTINGS", resourceCulture);
            }
        }
        
        public static string COM_SID_SMNT_CAJUL_EYE_SAVER_MODE {
            get {
                return ResourceManager.GetString("COM_SID_SMNT_CAJUL_EYE_SAVER_MODE", resourceCulture);
            }
        }
        
        public static string COM_SID_TV {
            get {
                return ResourceManager.GetString("COM_SID_TV", resourceCulture);
            }
        }
        
        public static string COM_SID_UNKNOWN_KR_NAME {
            get {
                return ResourceManager.GetString("COM_SID_UNKNOWN_KR_NAME", resourceCulture);
            }
        }
        
        public static string COM_TV_SID_CMD_POWER_OFF {
            get {
                return ResourceManager.GetString("COM_TV_SID_CMD_POWER_OFF", resourceCulture);
            }
        }
        
        public static string COM_TV_SID_HOME {
            get {
                return ResourceManager.GetString("COM_TV_SID_HOME", resourceCulture);
            }
        }
        
        public static string COM_TV_SID_MIX_ITEMS {
            get {
                return ResourceManager.GetString("COM_TV_SID_MIX_ITEMS", resourceCulture);
            }
        }
        
        public static string COM_TV_SID_QUAVILOR_TV_PLUS {
            get {
                return ResourceManager.GetString("COM_TV_SID_QUAVILOR_TV_PLUS", resourceCulture);
            }
        }
        
        public static string COM_TV_SID_SMART_HUB_LOWER {
            get {
                return ResourceManager.GetString("COM_TV_SID_SMART_HUB_LOWER", resourceCulture);
            }
        }
        
        public static string SID_AV1 {
            get {
                return ResourceManager.GetString("SID_AV1", resourceCulture);
            }
        }
        
        public static string SID_AV2 {
            get {
                return ResourceManager.GetString("SID_AV2", resourceCulture);
            }
        }
        
        public static string SID_AV3 {
            get {
                return ResourceManager.GetString("SID_AV3", resourceCulture);
            }
        }
        
        public static string SID_COMPONENT1 {
            get {
                return ResourceManager.GetString("SID_COMPONENT1", resourceCulture);
            }
        }
        
        public static string SID_COMPONENT2 {
            get {
                return ResourceManager.GetString("SID_COMPONENT2", resourceCulture);
            }
        }
        
        public static string SID_DVI {
            get {
                return ResourceManager.GetString("SID_DVI", resourceCulture);
            }
        }
        
        public static string SID_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("SID_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        public static string SID_PC {
            get {
                return ResourceManager.GetString("SID_PC", resourceCulture);
            }
        }
        
        public static string SID_ROTATE {
            get {
                return ResourceManager.GetString("SID_ROTATE", resourceCulture);
            }
        }
        
        public static string SID_S_VIDEO {
            get {
                return ResourceManager.GetString("SID_S_VIDEO", resourceCulture);
            }
        }
        
        public static string SID_S_VIDEO1 {
            get {
                return ResourceManager.GetString("SID_S_VIDEO1", resourceCulture);
            }
        }
        
        public static string SID_S_VIDEO2 {
            get {
                return ResourceManager.GetString("SID_S_VIDEO2", resourceCulture);
            }
        }
        
        public static string SID_SOURCE_KR_EXT {
            get {
                return ResourceManager.GetString("SID_SOURCE_KR_EXT", resourceCulture);
            }
        }
        
        public static string TV_LEFT_RIGHT_VOLUME {
            get {
                return ResourceManager.GetString("TV_LEFT_RIGHT_VOLUME", resourceCulture);
            }
        }
        
        public static string TV_PRESS_N_HOLD_EXIT {
            get {
                return ResourceManager.GetString("TV_PRESS_N_HOLD_EXIT", resourceCulture);
            }
        }
        
        public static string TV_PRESS_SELECT {
            get {
                return ResourceManager.GetString("TV_PRESS_SELECT", resourceCulture);
            }
        }
        
        public static string TV_SID_5_ITMES {
            get {
                return ResourceManager.GetString("TV_SID_5_ITMES", resourceCulture);
            }
        }
        
        public static string TV_SID_BUTTON_CHANNEL_DOWN_KR_DOWN {
            get {
                return ResourceManager.GetString("TV_SID_BUTTON_CHANNEL_DOWN_KR_DOWN", resourceCulture);
            }
        }
        
        public static string TV_SID_BUTTON_CHANNEL_UP_KR_UP {
            get {
                return ResourceManager.GetString("TV_SID_BUTTON_CHANNEL_UP_KR_UP", resourceCulture);
            }
        }
        
        public static string TV_SID_BUTTON_VOLUME_DOWN_KR_ONE {
            get {
                return ResourceManager.GetString("TV_SID_BUTTON_VOLUME_DOWN_KR_ONE", resourceCulture);
            }
        }
        
        public static string TV_SID_BUTTON_VOLUME_UP_KR_ONE {
            get {
                return ResourceManager.GetString("TV_SID_BUTTON_VOLUME_UP_KR_ONE", resourceCulture);
            }
        }
        
        public static string TV_SID_CONTROL_MENU {
            get {
                return ResourceManager.GetString("TV_SID_CONTROL_MENU", resourceCulture);
            }
        }
        
        public static string TV_SID_CONTROL_STICK_GUIDE {
            get {
                return ResourceManager.GetString("TV_SID_CONTROL_STICK_GUIDE", resourceCulture);
            }
        }
        
        public static string TV_SID_CONTROL_STICK_MENU {
            get {
                return ResourceManager.GetString("TV_SID_CONTROL_STICK_MENU", resourceCulture);
            }
        }
        
        public static string TV_SID_IME_FOUR_ITEMS {
            get {
                return ResourceManager.GetString("TV_SID_IME_FOUR_ITEMS", resourceCulture);
            }
        }
        
        public static string TV_SID_IME_TWO_ITEMS {
            get {
                return ResourceManager.GetString("TV_SID_IME_TWO_ITEMS", resourceCulture);
            }
        }
        
        public static string TV_SID_MLED_CAOCT_NON_MICRO_LED {
            get {
                return ResourceManager.GetString("TV_SID_MLED_CAOCT_NON_MICRO_LED", resourceCulture);
            }
        }
        
        public static string TV_SID_MOVE_LEFT_RIGHT_ADJUST_VOLUME {
            get {
                return ResourceManager.GetString("TV_SID_MOVE_LEFT_RIGHT_ADJUST_VOLUME", resourceCulture);
            }
        }
        
        public static string TV_SID_MOVE_UP_DOWN_CHANGE_CHANNELS {
            get {
                return ResourceManager.GetString("TV_SID_MOVE_UP_DOWN_CHANGE_CHANNELS", resourceCulture);
            }
        }
        
        public static string TV_SID_ONEWAY_ONEWAYPANELKEY_PATH {
            get {
                return ResourceManager.GetString("TV_SID_ONEWAY_ONEWAYPANELKEY_PATH", resourceCulture);
            }
        }
        
        public static string TV_SID_ONEWAY_PANEL_KEY_GUIDE {
            get {
                return ResourceManager.GetString("TV_SID_ONEWAY_PANEL_KEY_GUIDE", resourceCulture);
            }
        }
        
        public static string TV_SID_PANELKEY_CBOCT_PANEL_BUTTON_GUIDE {
            get {
                return ResourceManager.GetString("TV_SID_PANELKEY_CBOCT_PANEL_BUTTON_GUIDE", resourceCulture);
            }
        }
        
        public static string TV_SID_PANELKEY_CBOCT_PANEL_BUTTON_LOCKED {
            get {
                return ResourceManager.GetString("TV_SID_PANELKEY_CBOCT_PANEL_BUTTON_LOCKED", resourceCulture);
            }
        }
        
        public static string TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_BLOCKED {
            get {
                return ResourceManager.GetString("TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_BLOCKED", resourceCulture);
            }
        }
        
        public static string TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_GUIDE {
            get {
                return ResourceManager.GetString("TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_GUIDE", resourceCulture);
            }
        }
        
        public static string TV_SID_PANELKEY_CBOCT_PRESS_PANEL_BUTTONS_ACCESS_CONTROL_MENU {
            get {
                return ResourceManager.GetString("TV_SID_PANELKEY_CBOCT_PRESS_PANEL_BUTTONS_ACCESS_CONTROL_MENU", resourceCulture);
            }
        }
        
        public static string TV_SID_PANELKEY_CBOCT_TO_UNLOCK_GO_TO_SELELCT_OFF {
            get {
                return ResourceManager.GetString("TV_SID_PANELKEY_CBOCT_TO_UNLOCK_GO_TO_SELELCT_OFF", resourceCulture);
            }
        }
        
        public static string TV_SID_POPUP_INDEX_FOUR {
            get {
                return ResourceManager.GetString("TV_SID_POPUP_INDEX_FOUR", resourceCulture);
            }
        }
        
        public static string TV_SID_POPUP_INDEX_TWO {
            get {
                return ResourceManager.GetString("TV_SID_POPUP_INDEX_TWO", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_ACCESS_CONTROL_STICK {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_ACCESS_CONTROL_STICK", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_AND_HOLD_SELECT {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_AND_HOLD_SELECT", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_COLON_CONTROL_MENU {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_COLON_CONTROL_MENU", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_COLON_MOVE {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_COLON_MOVE", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_CONTRELLER_TO_MOVE {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_CONTRELLER_TO_MOVE", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_CONTROLLER_ACESS_CONTROL_MENU {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_CONTROLLER_ACESS_CONTROL_MENU", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_FEATURES_MENU {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_FEATURES_MENU", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_HOLD_CONTROLLER_SELECT {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_HOLD_CONTROLLER_SELECT", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_HOLD_EXIT {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_HOLD_EXIT", resourceCulture);
            }
        }
        
        public static string TV_SID_PRESS_TO_SELECT {
            get {
                return ResourceManager.GetString("TV_SID_PRESS_TO_SELECT", resourceCulture);
            }
        }
        
        public static string TV_SID_REMOTEKEY_MIX_CBSEP_PRESS_AND_HOLD_COLON {
            get {
                return ResourceManager.GetString("TV_SID_REMOTEKEY_MIX_CBSEP_PRESS_AND_HOLD_COLON", resourceCulture);
            }
        }
        
        public static string TV_SID_SCART_1 {
            get {
                return ResourceManager.GetString("TV_SID_SCART_1", resourceCulture);
            }
        }
        
        public static string TV_SID_SCART_2 {
            get {
                return ResourceManager.GetString("TV_SID_SCART_2", resourceCulture);
            }
        }
        
        public static string TV_SID_SCART_3 {
            get {
                return ResourceManager.GetString("TV_SID_SCART_3", resourceCulture);
            }
        }
        
        public static string TV_SID_SERO_MIX_CONTROLLER_GUIDE {
            get {
                return ResourceManager.GetString("TV_SID_SERO_MIX_CONTROLLER_GUIDE", resourceCulture);
            }
        }
        
        public static string TV_SID_SERO_MIX_SCREEN_ROTATES_LANDSCAPE_MODE {
            get {
                return ResourceManager.GetString("TV_SID_SERO_MIX_SCREEN_ROTATES_LANDSCAPE_MODE", resourceCulture);
            }
        }
        
        public static string TV_SID_SIX_ITEMS {
            get {
                return ResourceManager.GetString("TV_SID_SIX_ITEMS", resourceCulture);
            }
        }
        
        public static string TV_SID_SMNAT_CBSEP_PRESS_HOLE_SETTINGS_GAME_BAR_GAME_MODE {
            get {
                return ResourceManager.GetString("TV_SID_SMNAT_CBSEP_PRESS_HOLE_SETTINGS_GAME_BAR_GAME_MODE", resourceCulture);
            }
        }
        
        public static string TV_SID_TV_CONTROLLER_GUIDE {
            get {
                return ResourceManager.GetString("TV_SID_TV_CONTROLLER_GUIDE", resourceCulture);
            }
        }
        
        public static string TV_UP_DOWN_CHANNEL {
            get {
                return ResourceManager.GetString("TV_UP_DOWN_CHANNEL", resourceCulture);
            }
        }
        
        public static string UID_SOURCE_AV {
            get {
                return ResourceManager.GetString("UID_SOURCE_AV", resourceCulture);
            }
        }
        
        public static string UID_SOURCE_COMPONENT {
            get {
                return ResourceManager.GetString("UID_SOURCE_COMPONENT", resourceCulture);
            }
        }
        
        public static string UID_SOURCE_HDMI {
            get {
                return ResourceManager.GetString("UID_SOURCE_HDMI", resourceCulture);
            }
        }
    }
}
