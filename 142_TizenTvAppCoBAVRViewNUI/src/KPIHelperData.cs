/*
 * Builds the key=value fragments of a KPI record for the on-screen pad (numeric, option, color,
 * playback, secure or setting). The fragments cover what is shown (category, layout_type,
 * source_type), how it was opened (show_type, inref), how it closed (hide_type,
 * done_type_timeout_sec), which tile is active, the remote type and the sign-in status. Each
 * protected method returns one fragment, many ending in ';', and reads shared view and device
 * state such as ViewTypes.viewType, ViewTypes.realPadType, CheckApi and MbrCheck instead of taking
 * it as arguments. GetKeyName and GetSettingItem are lookup tables that GetHideType uses to name
 * the key or setting that closed the pad. The only instance state, setting_inref, is written by
 * GetShowType and read by GetInRef, so GetShowType must run first on the same instance for inref
 * to follow the launch mode.
 */
using Tizen.TV.Service.Sso;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// KPI Launch Method
    /// </summary>
    internal class KPIHelperData
    {
        /// <summary>
        /// The inref fragment chosen by the last GetShowType call on this instance. Until a call
        /// stores a value containing "inref=Setting/123", GetInRef returns the Color variant
        /// instead.
        /// </summary>
        private string setting_inref = "";

        /// <summary>
        /// Members are numbered from 0 in order: NONE=0, MOREKEY=1, MOREKEY_TOGGLE=2,
        /// UPDOWNKEY_TOGGLE=3, TOGGLE_TRIGGLE=4, CALL_BY_APP=5. The BY_ names below reuse these
        /// numbers, so BY_XF86More compares equal to MOREKEY. GetShowType branches only on MOREKEY,
        /// MOREKEY_TOGGLE and UPDOWNKEY_TOGGLE.
        /// </summary>
        public enum LaunchMode
        {
            NONE = 0,
            /// <summary>
            /// MOREKEY
            /// </summary>
            MOREKEY,
            MOREKEY_TOGGLE,
            UPDOWNKEY_TOGGLE,
            TOGGLE_TRIGGLE,
            /// <summary>
            /// Launch by App
            /// </summary>
            CALL_BY_APP,
            // The names KPIHelper stores the modes under; a tile launch has no show_type of its
            // own and reads as "Call by App".
            BY_XF86More = MOREKEY,
            BY_VR_FROM_XF86MORE = MOREKEY_TOGGLE,
            BY_VR_FROM_ARROW_KEY = UPDOWNKEY_TOGGLE,
            BY_APP_TO_APP = CALL_BY_APP,
            /// <summary>
            /// Evaluates to 6, so unlike the other BY_ names it is not equal to any earlier member.
            /// </summary>
            BY_VR_TILE = CALL_BY_APP + 1,
        };

        /// <summary>
        /// Maps a button id to the name written after "Color_" or "Option_" in hide_type. Several
        /// ids share one name: REWIND_US_BTN, REDARROW_BTN and REWIND_KR_BTN all give "REW", and
        /// COLOR_A_RED_BTN and OPT_A_RED_BTN both give "Red_A". An id with no case returns null,
        /// and GetHideType writes ResourceDef.EXIT_REASON_ETC instead of a name.
        /// </summary>
        protected string GetKeyName(string key)
        {
            string strKeyName = null;
            switch (key)
            {
                case "STB_POWER_BTN":
                    strKeyName = "Cable Box Power";
                    break;
                case "STOP_BTN":
                    strKeyName = "Stop";
                    break;
                case "RECORD_BTN":
                    strKeyName = "Record";
                    break;
                case "INFO_BTN":
                    strKeyName = "Info";
                    break;
                case "COLOR_A_RED_BTN":
                    strKeyName = "Red_A";
                    break;
                case "COLOR_B_GREEN_BTN":
                    strKeyName = "Green_B";
                    break;
                case "COLOR_C_YELLOW_BTN":
                    strKeyName = "Yellow_C";
                    break;
                case "COLOR_D_BLUE_BTN":
                    strKeyName = "Blue_D";
                    break;
                case "STB_HOME_BTN":
                    strKeyName = "Cable Box Home";
                    break;
                case "CABLE_BOX_MENU_BTN":
                    strKeyName = "Cable Box Menu";
                    break;
                // Stacked case labels: both the TV and the set-top-box variant of the key report
                // the same name.
                case "GUIDE_BTN":
                case "STB_GUIDE_BTN":
                    strKeyName = "Guide";
                    break;
                case "RECORDINGS_BTN":
                case "STB_RECORDINGS_BTN":
                    strKeyName = "Recordings";
                    break;
                case "CHLIST_BTN":
                    strKeyName = "ChannelList";
                    break;
                case "CIMENU_BTN":
                    strKeyName = "CI Menu";
                    break;
                case "SIGNALINFO_BTN":
                    strKeyName = "Signal Info";
                    break;
                case "CHANNEL_FILTER_BTN":
                    strKeyName = "Channel Filter";
                    break;
                case "SCHEDULE_MANAGER_BTN":
                    strKeyName = "Schedule Manager";
                    break;
                // LAST_BTN and PREV_BTN share one name. RECALL_BTN has a case of its own further
                // down with a separate name.
                case "LAST_BTN":
                case "PREV_BTN":
                    strKeyName = "Previous Channel";
                    break;
                case "RED_BTN":
                    strKeyName = "Red";
                    break;
                case "GREEN_BTN":
                    strKeyName = "Green";
                    break;
                case "YELLOW_BTN":
                    strKeyName = "Yellow";
                    break;
                case "BLUE_BTN":
                    strKeyName = "Blue";
                    break;
                case "OPT_A_RED_BTN":
                    strKeyName = "Red_A";
                    break;
                case "OPT_A_YELLOW_BTN":
                    strKeyName = "Yellow_A";
                    break;
                case "OPT_A_GREEN_BTN":
                    strKeyName = "Green_A";
                    break;
                case "OPT_B_RED_BTN":
                    strKeyName = "Red_B";
                    break;
                case "OPT_B_GREEN_BTN":
                    strKeyName = "Green_B";
                    break;
                case "OPT_B_BLUE_BTN":
                    strKeyName = "Blue_B";
                    break;
                case "OPT_C_RED_BTN":
                    strKeyName = "Red_C";
                    break;
                case "OPT_C_YELLOW_BTN":
                    strKeyName = "Yellow_C";
                    break;
                case "OPT_D_GREEN_BTN":
                    strKeyName = "Green_D";
                    break;
                case "OPT_D_BLUE_BTN":
                    strKeyName = "Blue_D";
                    break;
                case "OPT_X_BLUE_BTN":
                    strKeyName = "Blue_X";
                    break;
                case "OPT_Y_YELLOW_BTN":
                    strKeyName = "Yellow_Y";
                    break;
                case "TELTEXT_BTN":
                    strKeyName = "Teletext";
                    break;
                case "OPTION_BTN":
                    strKeyName = "Option";
                    break;
                case "REWIND_US_BTN":
                    strKeyName = "REW";
                    break;
                case "FAST_FORWARD_US_BTN":
                    strKeyName = "FF";
                    break;
                case "MENU_BTN":
                    strKeyName = "CI Menu";
                    break;
                case "REDARROW_BTN":
                    strKeyName = "REW";
                    break;
                case "BLUEARROW_BTN":
                    strKeyName = "FF";
                    break;
                case "REWIND_KR_BTN":
                    strKeyName = "REW";
                    break;
                case "FASTFORWARD_KR_BTN":
                    strKeyName = "FF";
                    break;
                case "BD_POWER_BTN":
                    strKeyName = "Blu-ray Power";
                    break;
                case "DISC_TRAY_BTN":
                    strKeyName = "Disk Tray";
                    break;
                case "TOOLS_BTN":
                    strKeyName = "Tools";
                    break;
                case "HTS_POWER_BTN":
                    strKeyName = "Home Theater Power";
                    break;
                case "HTS_SOURCE_BTN":
                    strKeyName = "Home Theater Source";
                    break;
                case "HTS_SOUND_MODE_BTN":
                    strKeyName = "Sound mode";
                    break;
                case "ANTENNA_TYPE_BTN":
                    strKeyName = "Antenna Type";
                    break;
                case "ENTER_BTN":
                    strKeyName = "Enter";
                    break;
                case "RECALL_BTN":
                    strKeyName = "Previous Channel_Dish";
                    break;
                case "TIMESHIFT_BTN":
                    strKeyName = "Timeshift";
                    break;
                case "UHDBD_SELECT_DEVICE_BTN":
                    strKeyName = "Select Device";
                    break;
                case "UHDBD_DISC_MENU_BTN":
                    strKeyName = "Disc Menu";
                    break;
                case "UHDBD_TITLE_MENU_BTN":
                    strKeyName = "Title Menu";
                    break;
                case "UHDBD_PLAYER_SETTINGS_BTN":
                    strKeyName = "Blu-ray Player Settings";
                    break;
                case "UHDBD_PLAY_DISC_BTN":
                    strKeyName = "Play Disc";
                    break;
                case "UHDBD_POWER_BTN":
                    strKeyName = "Blu-ray Power";
                    break;
                case "UHDBD_DISC_TRAY_BTN":
                    strKeyName = "Disk Tray";
                    break;
                case "UHDBD_TOOLS_BTN":
                    strKeyName = "Tools";
                    break;
                case "DTV_PLAY_BTN":
                    strKeyName = "DTV Play";
                    break;
                case "PROVIDER_MENU_BTN":
                    strKeyName = "Title Menu";
                    break;
                case "TVKEY_ANTENNA_TYPE_BTN":
                    strKeyName = "TV Key";
                    break;
                case "C_COLOR_RED_BTN":
                    strKeyName = "Red";
                    break;
                case "C_COLOR_YELLOW_BTN":
                    strKeyName = "Yellow";
                    break;
                case "C_COLOR_GREEN_BTN":
                    strKeyName = "Green";
                    break;
                case "C_COLOR_BLUE_BTN":
                    strKeyName = "Blue";
                    break;
                case "PLAYBACK_BTN":
                    strKeyName = "playback";
                    break;
                // Leaves strKeyName null, which is how callers tell an unmapped id apart from a
                // mapped one.
                default:
                    break;
            }
            return strKeyName;
        }

        /// <summary>
        /// Maps a "s/setting.layer.*" id to the setting name that GetHideType puts after
        /// "Setting_". For example, "s/setting.layer.pip" yields "PIP", so GetHideType produces
        /// "hide_type=Setting_PIP;". The match is exact, so the id must carry the full prefix.
        /// </summary>
        protected string GetSettingItem(string ID)
        {
            string SettingItem = "";
            switch (ID)
            {
                case "s/setting.layer.audiolang":
                    SettingItem = "Audio Language";
                    break;
                case "s/setting.layer.caption":
                    SettingItem = "Caption";
                    break;
                case "s/setting.layer.gamemode":
                    SettingItem = "Game Mode";
                    break;
                case "s/setting.layer.network":
                    SettingItem = "Network";
                    break;
                case "s/setting.layer.picturemode":
                    SettingItem = "Picture Mode";
                    break;
                case "s/setting.layer.pip":
                    SettingItem = "PIP";
                    break;
                case "s/setting.layer.sleeptimer":
                    SettingItem = "Sleep Timer";
                    break;
                case "s/setting.layer.soundmode":
                    SettingItem = "Sound Mode";
                    break;
                case "s/setting.layer.soundoutput":
                    SettingItem = "TV Speaker";
                    break;
                case "s/setting.layer.subtitle":
                    SettingItem = "Subtile";
                    break;
                case "s/setting.layer.storedemo":
                    SettingItem = "Store Demo";
                    break;
                case "s/setting.layer.more":
                    SettingItem = "All Settings";
                    break;
                case "s/setting.layer.colortone":
                    SettingItem = "Color Tone";
                    break;
                case "s/setting.layer.emanual":
                    SettingItem = "e-Manual";
                    break;
                case "s/setting.layer.colorspace":
                    SettingItem = "Color Space";
                    break;
                case "s/setting.layer.contrastenhancer":
                    SettingItem = "Contrast Enhancer";
                    break;
                case "s/setting.layer.picturesize":
                    SettingItem = "Picture Size";
                    break;
                case "s/setting.layer.bt_speaker":
                    SettingItem = "Bluetooth Speaker List";
                    break;
                case "s/setting.layer.multiscreen_soundoutput":
                    SettingItem = "Sound Output";
                    break;
                case "s/setting.layer.premire_screenfit":
                    SettingItem = "Screen Fit";
                    break;
                case "s/setting.layer.luxo_keystone":
                    SettingItem = "Keystone";
                    break;
                case "s/setting.layer.luxo_scalemove":
                    SettingItem = "Scale Move";
                    break;
                case "s/setting.layer.aitech":
                    SettingItem = "Intelligent Mode";
                    break;
                    case "s/setting.layer.support":
                    SettingItem = "Support";
                    break;
                    case "s/setting.layer.picture_setup":
                    SettingItem = "Picture Setup";
                    break;
                    case "s/setting.layer.input_device":
                    SettingItem = "Input Device Manger";
                    break;
                    case "s/setting.layer.automotion":
                    SettingItem = "Picture Clarity";
                    break;
                    case "s/setting.layer.audioformat":
                    SettingItem = "Digital Output Autio Format";
                    break;
                    case "s/setting.layer.energy_saving":
                    SettingItem = "Power and Energy Saving";
                    break;
                    case "s/setting.layer.luxo_focus":
                    SettingItem = "Focus";
                    break;
                    case "s/setting.layer.flexmovescreen":
                    SettingItem = "Move Screen";
                    break;
                // An id with no case is logged, and the empty default is returned, which makes
                // GetHideType write "hide_type=Setting_;".
                default:
                    CommLogger.Error("Can not support " + ID + "!!");
                    break;
            }

            return SettingItem;
        }

        /// <summary>
        /// Returns the category fragment. The setting layout is checked first and wins whatever
        /// viewType is. Otherwise viewType picks the label, and the numeric and option views are
        /// split further. Example: E_VIEW_NUMBER with realPadType LayoutNumPin gives
        /// "category=Numeric Pad_Solo;", while LayoutNumDefault gives "category=Numeric Pad;". A
        /// view type with no branch yields "category=;".
        /// </summary>
        protected string GetCategroy()
        {
            string categroy = "category=";

            if (ViewTypes.realPadType == ResourceDef.LayoutSetting)
            {
                return categroy += "Setting Pad;";
            }
            else
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    // The four single-purpose numeric layouts (IP, PIN, spin control, ZIP) report
                    // as Solo. Every other numeric layout reports as the plain Numeric Pad.
                    if (ViewTypes.realPadType == ResourceDef.LayoutNumIp || ViewTypes.realPadType == ResourceDef.LayoutNumPin
                    || ViewTypes.realPadType == ResourceDef.LayoutNumSpin || ViewTypes.realPadType == ResourceDef.LayoutNumZip)
                    {
                        return categroy += "Numeric Pad_Solo;";
                    }
                    else
                        return categroy += "Numeric Pad;";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    // The option label follows whether default color mode is supported, not which
                    // keys were pressed.
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        return categroy += "Option Pad with Color;";
                    }
                    else
                        return categroy += "Option Pad without Color;";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                {
                    return categroy += "Color Pad;";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
                {
                    return categroy += "Playback Pad;";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
                {
                    return categroy += "Secure Number Pad;";
                }
                else
                    return categroy += ";";
            }
        }

        /// <summary>
        /// Returns the source_type fragment, testing in a fixed order where the first match wins.
        /// The order is: the one fixed foreground app id, multi-view, a running web app, then the
        /// input source from SourceCheck. Every path that matches nothing ends in
        /// "source_type=ETC;". This covers a null source, a source type matching none of the
        /// substrings, HDMI outside MBR mode, and an MBR mode with no case and no active CEC
        /// source.
        /// </summary>
        protected string GetSourceType()
        {
            string SourceType = "source_type=";

            // Checked before multi-view and the running-app flag, so this app id reports Home even
            // when those are also set.
            if (CheckApi.CurrentFullAppId == "com.quavilor.tv.csfs")
            {
                return SourceType += "Home;";
            }
            else if (MutiView.IsMutiView)
            {
                return SourceType += "MultiView;";
            }
            else if (CheckApi.isAppRunning)
            {
                return SourceType += "Webapp;";
            }
            else
            {
                // SourceCheck may return null, in which case the code goes straight to ETC.
                string SourceMainType = SourceCheck.GetSourceType();
                if (SourceMainType != null)
                {
                    CommLogger.Error("Source Type: " + SourceMainType);
                    // These are substring tests in the order TV, "PC", HDMI, so a type string
                    // containing more than one of them takes the first branch reached.
                    if (SourceMainType.Contains("SOURCE_TYPE_TV"))
                    {
                        // A TV source is reported as RF only in RF mode. Any other TvSourceMgr
                        // mode is reported as TVPlus.
                        if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF)
                        {
                            return SourceType += "RF;";
                        }
                        else
                            return SourceType += "TVPlus;";
                    }
                    else if (SourceMainType.Contains("PC"))
                    {
                        return SourceType += "PC;";
                    }
                    else if (SourceMainType.Contains("SOURCE_TYPE_HDMI"))
                    {
                        // Only in MBR mode is an HDMI source split by the active device. Both
                        // HTS_ARC and HTS_CEC map to "HTS".
                        if (MbrCheck.IsMbrMode())
                        {
                            Tizen.TV.System.Mbr.MbrActivityMode mode = MbrCheck.GetMbrActiveMode();

                            if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_BDP)
                            {
                                return SourceType += "BD;";
                            }
                            else if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_SAT)
                            {
                                return SourceType += "STB;";
                            }

                            else if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_HTS_ARC ||
                                mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_HTS_CEC)
                            {
                                return SourceType += "HTS;";
                            }

                            else if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_HTS_SAT)
                            {
                                return SourceType += "HTS-STB;";
                            }

                            else if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_HTS_OTT)
                            {
                                return SourceType += "HTSOTT;";
                            }

                            else if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_OTT)
                            {
                                return SourceType += "OTT;";
                            }
                            else if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_HTS_BDP)
                            {
                                return SourceType += "HTS-BD;";
                            }
                            else if (MbrCheck.IsCecHasActiveSource())
                            {
                                return SourceType += "HDMI-CEC;";
                            }
                        }
                    }
                }
                return SourceType += "ETC;";
            }
        }

        /// <summary>
        /// Returns the layout_type fragment, a finer split than GetCategroy over the same state. As
        /// there, the setting layout is checked first. Several numeric layouts share a label: the
        /// BD default, BD web and MBR default layouts give NumPad_Ext, TV zapping and TV EPG give
        /// NumPad_LIVE, and both teletext layouts give NumPad_TTXSupport. Example: E_VIEW_PLAYBACK
        /// in MBR SAT mode gives "layout_type=PlaybackPad_STB;".
        /// </summary>
        protected string GetLayoutType()
        {
            string LayoutType = "layout_type=";

            if (ViewTypes.realPadType == ResourceDef.LayoutSetting)
            {
                return LayoutType += "SettingPad;";
            }
            else
            {
                // Unlike the other branches, this one appends and falls through to a shared
                // log-and-return. A realPadType matching none of the numeric layouts returns just
                // "layout_type=", with no value and no semicolon.
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    if (ViewTypes.realPadType == ResourceDef.LayoutNumIp)
                    {
                        LayoutType += "NumPad_IP;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumPin)
                    {
                        LayoutType += "NumPad_PIN;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumSpin)
                    {
                        LayoutType += "NumPad_SpinCtrl;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumZip)
                    {
                        LayoutType += "NumPad_ZIP;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumDefault)
                    {
                        LayoutType += "NumPad_Default;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumDefaultTtx)
                    {
                        LayoutType += "NumPad_TTXSupport;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumBdDefault)
                    {
                        LayoutType += "NumPad_Ext;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutTVZapping)
                    {
                        LayoutType += "NumPad_LIVE;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutTVEgp)
                    {
                        LayoutType += "NumPad_LIVE;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutTVTtx)
                    {
                        LayoutType += "NumPad_TTXSupport;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumWeb)
                    {
                        LayoutType += "NumPad_WebApp;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumBdWeb)
                    {
                        LayoutType += "NumPad_Ext;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutMbrNumDefault)
                    {
                        LayoutType += "NumPad_Ext;";
                    }
                    else if (ViewTypes.realPadType == ResourceDef.LayoutNumCHEdit)
                    {
                        LayoutType += "NumPad_Default;";
                    }

                    CommLogger.Error(LayoutType);
                    return LayoutType;
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        return LayoutType += "Option Pad with Color;";
                    }
                    else
                        return LayoutType += "OptionPad_without_Color;";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
                {
                    // Only the SAT activity mode in MBR mode gets the STB playback label. Every
                    // other case, including non-MBR, is PlaybackPad_Default.
                    if (MbrCheck.IsMbrMode())
                    {
                        Tizen.TV.System.Mbr.MbrActivityMode mode = MbrCheck.GetMbrActiveMode();
                        if (mode == Tizen.TV.System.Mbr.MbrActivityMode.MBR_ACTIVITY_SAT)
                        {
                            return LayoutType += "PlaybackPad_STB;";
                        }
                    }
                    return LayoutType += "PlaybackPad_Default;";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
                {
                    return LayoutType += "SecureNumPad;";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                {
                    // Region matters only when the remote has separate color keys. Without them
                    // the label is ColorPad_EU_Default for every region.
                    if (TVProductCheck.HasSeparatedColorKey())
                    {
                        if (EnviromentCheck.IsEuropeanModel())
                        {
                            return LayoutType += "ColorPad_EU_Solo;";
                        }
                        else
                            return LayoutType += "ColorPad_NotEU_Solo;";
                    }
                    else
                        return LayoutType += "ColorPad_EU_Default;";
                }
                else
                    return LayoutType += ";";
            }
        }

        /// <summary>
        /// Returns the show_type fragment. None of its values end in ';'. Playback and secure views
        /// ignore mode. The color view and the number, setting and option views choose by mode and
        /// by whether the remote has separate color keys. The number, setting and option branch
        /// also stores setting_inref for GetInRef. Example: E_VIEW_NUMBER, MOREKEY_TOGGLE and no
        /// separate color keys give "show_type=123/Color button_toggling" and store the Color
        /// inref. A view type outside these branches returns "show_type=" with nothing appended.
        /// </summary>
        protected string GetShowType(KPIHelperData.LaunchMode mode)
        {
            string ShowType = "show_type=";
            CommLogger.Error(ShowType);

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                ShowType += "Play/Pause button";
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
            {
                ShowType += "Secure Input button(GUI)";
            }
            else
            {
                // Queried once and shared by the color and the number/setting/option branches.
                bool bcheck = TVProductCheck.HasSeparatedColorKey();

                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                {
                    if (bcheck)
                    {
                        // With separate color keys, the color view reports "Color button" whatever
                        // the launch mode. Reassigning the parameter affects only this call.
                        mode = KPIHelperData.LaunchMode.MOREKEY;
                    }
                    if (mode == KPIHelperData.LaunchMode.MOREKEY)
                    {
                        ShowType += "Color button";
                    }
                    else
                    {
                        ShowType += "123 button_toggling";
                    }
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING
                    || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    // setting_inref is written only for MOREKEY, MOREKEY_TOGGLE and
                    // UPDOWNKEY_TOGGLE. Other modes, and the other views, leave whatever an
                    // earlier call stored.
                    if (mode == KPIHelperData.LaunchMode.MOREKEY)
                    {
                        setting_inref = "inref=Setting/123/Color;";
                        if (bcheck)
                        {
                            ShowType += "123 button_initial";
                        }
                        else
                        {
                            ShowType += "123/Color button_initial";
                        }
                    }
                    else if (mode == KPIHelperData.LaunchMode.MOREKEY_TOGGLE)
                    {
                        setting_inref = "inref=Setting/123/Color;";
                        if (bcheck)
                        {
                            ShowType += "123 button_toggling";
                        }
                        else
                        {
                            ShowType += "123/Color button_toggling";
                        }
                    }
                    else if (mode == KPIHelperData.LaunchMode.UPDOWNKEY_TOGGLE)
                    {
                        // An up/down key switch points inref at the Option variant rather than
                        // Color.
                        setting_inref = "inref=Setting/123/Option;";
                        ShowType += "Switching Pad_byUpDownButton";
                    }
                    else
                    {
                        ShowType += "Call by App";
                    }
                }
            }
            return ShowType;
        }

        /// <summary>
        /// Returns the done_type_timeout_sec fragment, with no trailing ';'. reason must not be
        /// null, because Contains is called on it first. A reason containing "timeout" is checked
        /// for "timeout_3s", then "timeout_2s", and otherwise counts as 10 seconds. For example,
        /// "timeout_2s" gives "done_type_timeout_sec=2 sec", and a plain "timeout" gives "10 sec".
        /// A reason that is neither a timeout nor the done button gives "Null".
        /// </summary>
        protected string GetDoneTypeTimeout(string reason)
        {
            string DoneTypeTimeout = "done_type_timeout_sec=";
            if (reason.Contains("timeout"))
            {
                if (reason.Contains("timeout_3s"))
                {
                    DoneTypeTimeout += "3 sec";
                }
                else if (reason.Contains("timeout_2s"))
                {
                    DoneTypeTimeout += "2 sec";
                }
                else
                {
                    DoneTypeTimeout += "10 sec";
                }

                return DoneTypeTimeout;
            }
            else if (reason == ResourceDef.BtnDone)
            {
                // For the seven numeric layouts listed here, the done button adds nothing and the
                // bare "done_type_timeout_sec=" is returned. For other pads,
                // CheckApi.IsInputNumbers decides between Done with Input and Done without Input.
                if (ViewTypes.realPadType != ResourceDef.LayoutNumIp && ViewTypes.realPadType != ResourceDef.LayoutNumPin
                    && ViewTypes.realPadType != ResourceDef.LayoutNumSpin && ViewTypes.realPadType != ResourceDef.LayoutNumZip
                    && ViewTypes.realPadType != ResourceDef.LayoutNumDefault && ViewTypes.realPadType != ResourceDef.LayoutNumCHEdit
                    && ViewTypes.realPadType != ResourceDef.LayoutNumWeb)
                {
                    if (CheckApi.IsInputNumbers)
                    {
                        DoneTypeTimeout += "Done with Input";
                    }
                    else
                    {
                        DoneTypeTimeout += "Done without Input";
                    }
                }

                return DoneTypeTimeout;
            }
            else
                return DoneTypeTimeout += "Null";
        }

        /// <summary>
        /// Returns the hide_type fragment from an exit reason. The order matters: exact ResourceDef
        /// exit constants pass through unchanged before any substring test runs. Then come the done
        /// button, setting ids, "other", "timeout", "_BTN" key ids, the raw XF86 exit and back
        /// keys, and finally ETC. Example: in the color view, "RED_BTN" maps through GetKeyName to
        /// "hide_type=Color_Red;". reason must not be null for the Contains calls.
        /// </summary>
        protected string GetHideType(string reason)
        {
            string HideType = "hide_type=";
            if (reason == ResourceDef.EXIT_REASON_KEY_RETURN || reason == ResourceDef.EXIT_REASON_ETC
                || reason == ResourceDef.EXIT_REASON_COLOR_BTN || reason == ResourceDef.EXIT_REASON_DONE_BTN
                || reason == ResourceDef.EXIT_REASON_KEY_EXIT || reason == ResourceDef.EXIT_REASON_OPTION_BTN
                || reason == ResourceDef.EXIT_REASON_SETTING_BTN || reason == ResourceDef.EXIT_REASON_TIMEOUT)
            {
                HideType += reason;
            }
            else if (reason == ResourceDef.BtnDone)
            {
                // The done button is reported under the same exit constant as
                // EXIT_REASON_DONE_BTN.
                HideType += ResourceDef.EXIT_REASON_DONE_BTN;
            }
            else if (reason.Contains("s/setting.layer."))
            {
                HideType += "Setting_" + GetSettingItem(reason) + ";";
            }
            else if (reason.Contains("other"))
            {
                // Returns an empty string rather than "hide_type=", so the whole fragment is
                // dropped for this reason.
                return "";
            }
            else if (reason.Contains("timeout"))
            {
                HideType += ResourceDef.EXIT_REASON_TIMEOUT;
            }
            else if (reason.Contains("_BTN"))
            {
                // Button names are resolved only in the color and option views. In any other view
                // a "_BTN" reason leaves just "hide_type=".
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                {
                    string keyname = GetKeyName(reason);
                    if (keyname == null)
                    {
                        HideType += ResourceDef.EXIT_REASON_ETC;
                    }
                    else
                        HideType += "Color_" + keyname + ";";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    string keyname = GetKeyName(reason);
                    if (keyname == null)
                    {
                        HideType += ResourceDef.EXIT_REASON_ETC;
                    }
                    else
                        HideType += "Option_" + keyname + ";";
                }
            }
            else
            {
                // Raw key names reach this switch only if they matched none of the earlier tests.
                // Exit and back map to their exit constants, and anything else becomes ETC.
                switch (reason)
                {
                    case "XF86Exit":
                        HideType += ResourceDef.EXIT_REASON_KEY_EXIT;
                        break;

                    case "XF86Back":
                        HideType += ResourceDef.EXIT_REASON_KEY_RETURN;
                        break;
                    default:
                        HideType += ResourceDef.EXIT_REASON_ETC;
                        break;
                }
            }

            return HideType;
        }

        /// <summary>
        /// Returns the inref stored by GetShowType. If no value containing "inref=Setting/123" has
        /// been stored yet, it returns the Color variant.
        /// </summary>
        protected string GetInRef()
        {
            if (setting_inref?.Contains("inref=Setting/123") == false)
            {
                return "inref=Setting/123/Color;";
            }
            else
                return setting_inref;
        }

        protected string GetCInfo()
        {
            return "cinfo=Control UI;";
        }

        /// <summary>
        /// Counts the tiles in the current entity. If itemData, entity or Elements is null, the
        /// count is null and string.Format renders it as empty, giving "atilecnt=;".
        /// </summary>
        protected string GetATileCnt(EntityData itemData)
        {
            return string.Format("atilecnt={0};", itemData?.entity?.Elements?.Length);
        }

        /// <summary>
        /// Returns the 1-based position of CurrentElement within Elements, matched with ==. When
        /// the chain is null the loop does not run, because the comparison with a null length is
        /// false. When no element matches, idx stays 0, so both cases report "aposidx=1;" just like
        /// a match at the first element. Example: a match at i=2 gives "aposidx=3;".
        /// </summary>
        protected string GetAPosIdx(EntityData itemData)
        {
            int idx = 0;
            for (int i = 0; i < itemData?.entity?.Elements?.Length; i++)
            {
                if (itemData?.entity?.Elements[i] == itemData?.entity?.CurrentElement)
                {
                    idx = i;
                    break;
                }
            }
            return string.Format("aposidx={0};", idx + 1);
        }

        protected string GetAsecInfo()
        {
            return "asecinfo=Setting Pad;";
        }

        /// <summary>
        /// A null, empty or whitespace-only subtitle, or a null itemData or currentData, is
        /// reported as the literal Null.
        /// </summary>
        protected string GetACType(EntityData itemData)
        {
            if (string.IsNullOrWhiteSpace(itemData?.currentData?.subtitle))
                return "actype=Null;";
            else
                return "actype=" + itemData?.currentData?.subtitle + ";";
        }

        /// <summary>
        /// Same rule as GetACType, applied to the title: a missing or blank title gives
        /// "acinfo=Null;".
        /// </summary>
        protected string GetACInfo(EntityData itemData)
        {
            if (string.IsNullOrWhiteSpace(itemData?.currentData?.title))
                return "acinfo=Null;";
            else
                return "acinfo=" + itemData?.currentData?.title + ";";
        }

        /// <summary>
        /// Returns the sign-in status as a bare number with no key. An exception from
        /// Sso.GetLoginStatus is logged and leaves the default 0. A result of -1 is also reported
        /// as 0, and any other value passes through, so a status of 1 gives "1".
        /// </summary>
        protected string GetSSOActivate()
        {
            int isSignIn = 0;
            try
            {
                isSignIn = Sso.GetLoginStatus();
            }
            catch (System.Exception e)
            {
                CommLogger.Error("Exceptions : " + e);
            }
            if (isSignIn == -1)
            {
                isSignIn = 0;
            }
            return isSignIn.ToString();
        }

        /// <summary>
        /// Asks BPIFactory once for the remote type. Bluetooth and IR have their own labels, and
        /// every other type reports "etc".
        /// </summary>
        protected string GetRCType()
        {
            RemoteType rcType = BPIFactory.GetInstance().RemoteType();

            if (rcType == RemoteType.BT)
            {
                return "rctype=BT;";
            }
            else if (rcType == RemoteType.IR)
            {
                return "rctype=IR;";
            }
            else
                return "rctype=etc;";
        }

        /// <summary>
        /// Prefixes the bare status from GetSSOActivate. The result has no trailing ';', so
        /// "ssoact=1" for a status of 1.
        /// </summary>
        protected string GetSSOAct()
        {
            return "ssoact=" + GetSSOActivate();
        }
    }
}
