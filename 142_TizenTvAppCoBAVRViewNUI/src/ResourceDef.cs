/*
 * Central table of fixed names and values that the view code reads by field: layout and button
 * identifiers, button kinds and alignments, device key names, app IDs, timeouts, sizes, theme
 * keys, image names, exit-reason tags and NUI animation curves. Most members hold a value written
 * here. The exceptions are the window size, the local resource folder and one localized subtitle,
 * which come from the platform. The window size is fetched lazily on the first read of either
 * dimension and then cached in one shared field. Static readonly members are set during type
 * initialization in textual order, so a member that copies another must stay below it.
 */
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.System.Mbr;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Holds only static members, so callers read it as ResourceDef.Name without creating an
    /// instance.
    /// </summary>
    class ResourceDef
    {
        /// <summary>
        /// Declared const, so its value is fixed at compile time in every caller and can appear in
        /// constant contexts such as switch case labels, unlike the static readonly strings that
        /// make up most of this class.
        /// </summary>
        public const string TVVIEWER_APPID = "org.tizen.tv-viewer";

        /// <summary>
        /// Looks the path up through the current application object on every read, with no caching,
        /// so it can only be used once an application instance exists; the image names further down
        /// are relative names, not full paths.
        /// </summary>
        public static string LocalResPath
        {
            get { return Tizen.Applications.Application.Current.DirectoryInfo.SharedResource; }
        }

        /// <summary>
        /// Shared cache for both WINDOW_WIDTH and WINDOW_HEIGHT; null means the size has not been
        /// fetched yet, and whichever property is read first fills it for both.
        /// </summary>
        static UnitSize window_size = null;
        /// <summary>
        /// Returns the window width in units as reported by TVWindow for the NUI window instance;
        /// because the size is cached, a later change of window size is not reflected here or in
        /// WINDOW_HEIGHT.
        /// </summary>
        public static int WINDOW_WIDTH
        {
            get
            {
                // The null check limits the platform call to the first read: reading WINDOW_WIDTH
                // and then WINDOW_HEIGHT makes one call, and the second property finds window_size
                // already set.
                if (window_size == null)
                {
                    window_size = TVWindow.GetWindowUnitSize(Tizen.NUI.Window.Instance);
                }
                return window_size.Width;
            }
        }

        /// <summary>
        /// Mirror of WINDOW_WIDTH that returns Height from the same cached UnitSize, so either
        /// property may be read first.
        /// </summary>
        public static int WINDOW_HEIGHT
        {
            get
            {
                if (window_size == null)
                {
                    window_size = TVWindow.GetWindowUnitSize(Tizen.NUI.Window.Instance);
                }
                return window_size.Height;
            }
        }

        /// <summary>
        /// layout type
        /// </summary>

        // Setting layout
        public static readonly string LayoutSetting = @"SETTING";

        // Layout Number key default
        public static readonly string LayoutNumDefault = @"NUM_DEFAULT";

        // Layout BD Number key default
        public static readonly string LayoutNumBdDefault = @"NUM_BD_DEFAULT";

        // Layout Number key default for teltext
        public static readonly string LayoutNumDefaultTtx = @"NUM_DEFAULT_TTX";

        // Layout TV ZAPPING key default
        public static readonly string LayoutTVZapping = @"TV_ZAPPING";

        // Layout TV FAV Telext key default
        public static readonly string LayoutTVTtx = @"TV_TTX";

        // Layout TV EGP key default
        public static readonly string LayoutTVEgp = @"TV_EPG";

        // Ip layout
        public static readonly string LayoutNumIp = @"NUM_IP";

        // PIN layout
        public static readonly string LayoutNumPin = @"NUM_PIN";

        // ZIP layout
        public static readonly string LayoutNumZip = @"NUM_ZIP";

        // SPIN layout
        public static readonly string LayoutNumSpin = @"NUM_SPIN";

        // Web layout
        public static readonly string LayoutNumWeb = @"NUM_WEB";

        // BD Web
        public static readonly string LayoutNumBdWeb = @"NUM_BD_WEB";

        // CH EDIT
        public static readonly string LayoutNumCHEdit = @"NUM_CH_EDIT";

        // MBR Number layout default
        public static readonly string LayoutMbrNumDefault = @"MBR_NUM_DEFAULT";

        // playback layout
        public static readonly string LayoutPlayBack = @"playback";

        // color key layout
        public static readonly string LayoutColor = @"color";

        // secret layout
        public static readonly string LayoutSecret = @"secret";

        // switch layout
        public static readonly string LayoutSwitch = @"SWITCH";
        /// <summary>
        /// Values keep their exact spelling and case, e.g. TV_PVR_Watching mixes upper and lower
        /// case, so a case-sensitive comparison would treat TV_PVR_WATCHING as a different layout
        /// name.
        /// </summary>
        public static readonly string LayoutTvKey = @"OPT_TV_KEY";
        public static readonly string LayoutTvNOPVRWatching = @"TV_NO_PVR_Watching";
        public static readonly string LayoutTvPVRWatching = @"TV_PVR_Watching";
        public static readonly string LayoutTvPVRRecording = @"TV_PVR_Recording";
        public static readonly string LayoutTvPVRTimeshifting = @"TV_PVR_Timeshifting";
        public static readonly string LayoutTvPlusWatching = @"TV_Plus_Watching";
        public static readonly string LayoutOPTDefault = @"OPT_DEFAULT";
        public static readonly string LayoutEPGOPTDefault = @"EPG_OPT_DEFAULT"; // for EPG
        public static readonly string LayoutEPGOPTAntenna = @"EPG_OPT_ANTENNA"; // for EPG
        public static readonly string LayoutMBROPTDefault = @"MBR_OPT_DEFAULT";
        /// <summary>
        /// Regional variants of the MBR option default differ from MBR_OPT_DEFAULT only by the
        /// suffixes _KR, _US and _EU in their values.
        /// </summary>
        public static readonly string LayoutMBROPTDefaultKR = @"MBR_OPT_DEFAULT_KR";
        public static readonly string LayoutMRBOPTDefaultUS = @"MBR_OPT_DEFAULT_US";
        public static readonly string LayoutMRBOPTDefaultEU = @"MBR_OPT_DEFAULT_EU";
        public static readonly string LayoutMRBOPTUHDBDDEFAULT = @"MBR_OPT_UHD_BD_DEFAULT";
        public static readonly string LayoutZenvoTixContent = @"ZENVO_TIX_CONTENT";
        public static readonly string LayoutMBROPTXbox = @"MBR_OPT_XBOX";
        public static readonly string LayoutS1377 = @"S1377";
        public static readonly string LayoutS3377EPG = @"S3377_EPG";
        public static readonly string LayoutEPGOptRecord = @"EPG_OPT_RECORD";
        public static readonly string LayoutEPGOptStop = @"EPG_OPT_STOP";

        // DirecTV
        public static readonly string LayoutDirecTVContent = @"DirecTV_Content";
        public static readonly string LayoutDirecTVUI = @"DirecTV_UI";
        public static readonly string LayoutS0775 = @"S0775";
        public static readonly string LayoutC0858 = @"C0858";
        public static readonly string LayoutC2378 = @"C2378";

        // OLLEH
        public static readonly string LayoutC5248 = @"C5248";
        /// <summary>
        /// Variants of C5248 formed by appending _Content, _UI_Color and _UI_No_Color; the C3478
        /// group below follows the same pattern with _Content and _UI.
        /// </summary>
        public static readonly string LayoutC5248Content = @"C5248_Content";
        public static readonly string LayoutC5248UIColor = @"C5248_UI_Color";
        public static readonly string LayoutC5248UINoColor = @"C5248_UI_No_Color";

        // BELL
        public static readonly string LayoutC3478 = @"C3478";
        public static readonly string LayoutC3478Content = @"C3478_Content";
        public static readonly string LayoutC3478UI = @"C3478_UI";

        // BD
        public static readonly string LayoutBDQuavilor = @"BD_Quavilor";
        /// <summary>
        /// The BD and HTS groups each hold two layout names plus an MBR option default, and the two
        /// groups differ only in the BD and HTS part of each value.
        /// </summary>
        public static readonly string LayoutBDOthers = @"BD_Others";
        public static readonly string LayoutMBROptBDDefault = @"MBR_OPT_BD_DEFAULT";

        // HTS
        public static readonly string LayoutHTSQuavilor = @"HTS_Quavilor";
        public static readonly string LayoutHTSOthers = @"HTS_Others";
        public static readonly string LayoutMBROptHTSDefault = @"MBR_OPT_HTS_DEFAULT";

        //HDMI_CEC
        public static readonly string LayoutHDMICec = @"HDMI_CEC";

        // OTT
        public static readonly string LayoutDish = @"Dish";
        public static readonly string LayoutATT = @"ATT";
        public static readonly string LayoutVerizon = @"Verizon";
        // OLLEH TV
        public static readonly string LayoutOllehTV_C5248 = @"OllehTV_C5248";
        /// <summary>
        /// These reuse the C5248 and C3478 codes from the layout groups above under a separate
        /// prefix, so each code appears in two families of names.
        /// </summary>
        public static readonly string LayoutOllehTV_C3478 = @"OllehTV_C3478";

        // MBR OTHERS
        public static readonly string LayoutMbrOptOthers = @"MBR_OPT_OTHERS";

        // keypad theme
        public static readonly string LayoutBlackCirclePlayBack = @"BLACK_PLAYBACK_CIRCLE";
        /// <summary>
        /// Every keypad theme value has the form BLACK, WHITE or METAL, then the kind, then
        /// _CIRCLE, even where the field name puts Circle before the kind, as in
        /// LayoutBlackCirclePlayBack holding BLACK_PLAYBACK_CIRCLE.
        /// </summary>
        public static readonly string LayoutWhiteCirclePlayBack = @"WHITE_PLAYBACK_CIRCLE";
        public static readonly string LayoutMetalCirclePlayBack = @"METAL_PLAYBACK_CIRCLE";

        public static readonly string LayoutBlackColorCircle = @"BLACK_COLOR_CIRCLE";
        public static readonly string LayoutWhiteColorCircle = @"WHITE_COLOR_CIRCLE";
        public static readonly string LayoutMetalColorCircle = @"METAL_COLOR_CIRCLE";

        public static readonly string LayoutBlackSecureCircle = @"BLACK_SECURE_CIRCLE";
        public static readonly string LayoutMetalSecureCircle = @"METAL_SECURE_CIRCLE";
        public static readonly string LayoutWhiteSecureCircle = @"WHITE_SECURE_CIRCLE";

        public static readonly string LayoutBlackCircleVolume = @"BLACK_VOLUME_CIRCLE";
        public static readonly string LayoutWhiteCircleVolume = @"WHITE_VOLUME_CIRCLE";
        public static readonly string LayoutMetalCircleVolume = @"METAL_VOLUME_CIRCLE";

        /// <summary>
        /// Button type
        /// </summary>

        public static readonly string BtnHome = @"HOME_BTN";
        /// <summary>
        /// Field names do not always match their values, e.g. BtnTVKeyHome holds PROVIDER_MENU_BTN
        /// and BtnStbHome holds CABLE_BOX_MENU_BTN, so trace a button by its value rather than by
        /// its field name.
        /// </summary>
        public static readonly string BtnRecordings = @"RECORDINGS_BTN";
        public static readonly string BtnChList = @"CHLIST_BTN";
        public static readonly string BtnGuide = @"GUIDE_BTN";
        /// <summary>
        /// The STB home, recordings and guide identifiers, like the UHDBD ones further down, are
        /// const rather than static readonly, which lets them serve as switch case labels.
        /// </summary>
        public const string BtnStbHome = @"CABLE_BOX_MENU_BTN";
        public const string BtnStbRecordings = @"STB_RECORDINGS_BTN";
        public const string BtnStbGuide = @"STB_GUIDE_BTN";

        /// <summary>
        /// LINE and, further down, C_BTNS_BG are the only identifiers in the button list without
        /// the _BTN suffix.
        /// </summary>
        public static readonly string BtnLine = @"LINE";
        public static readonly string BtnToggleColor = @"TOGGLE_COLOR_BTN";
        public static readonly string BtnSwitchColor = @"TOGGLE_SWITCH_BTN";
        /// <summary>
        /// Digit buttons run NUM0_BTN to NUM9_BTN, and the digit in each value matches the digit
        /// key name of Key0 to Key9 below, e.g. NUM7_BTN and Key7 both carry 7.
        /// </summary>
        public static readonly string BtnNum0 = @"NUM0_BTN";
        public static readonly string BtnNum1 = @"NUM1_BTN";
        public static readonly string BtnNum2 = @"NUM2_BTN";
        public static readonly string BtnNum3 = @"NUM3_BTN";
        public static readonly string BtnNum4 = @"NUM4_BTN";
        public static readonly string BtnNum5 = @"NUM5_BTN";
        public static readonly string BtnNum6 = @"NUM6_BTN";
        public static readonly string BtnNum7 = @"NUM7_BTN";
        public static readonly string BtnNum8 = @"NUM8_BTN";
        public static readonly string BtnNum9 = @"NUM9_BTN";
        public static readonly string BtnMinus = @"MINUS_BTN";
        public static readonly string BtnBackSpace = @"BACKSPACE_BTN";
        public static readonly string BtnAction = @"ACTION_BTN";
        public static readonly string BtnDone = @"DONE_BTN";
        public static readonly string BtnCheckDone = @"CHECK_DONE_BTN";
        public static readonly string BtnTtx = @"TTX_BTN";
        /// <summary>
        /// These identifiers pair a letter with a colour: A red, B green, C yellow, D blue. RED_BTN
        /// to BLUE_BTN further down carry the colour alone, so the two sets never compare equal.
        /// </summary>
        public static readonly string BtnColorARed = @"COLOR_A_RED_BTN";
        public static readonly string BtnColorBGreen = @"COLOR_B_GREEN_BTN";
        public static readonly string BtnColorCYellow = @"COLOR_C_YELLOW_BTN";
        public static readonly string BtnColorDBlue = @"COLOR_D_BLUE_BTN";
        public static readonly string BtnVolume = @"VOLUME_BTN";
        public static readonly string BtnCenter = @"CENTER_BTN";
        public static readonly string BtnLeft = @"LEFT_BTN";
        public static readonly string BtnRight = @"RIGHT_BTN";
        public static readonly string BtnUp = @"UP_BTN";
        public static readonly string BtnDown = @"DOWN_BTN";
        public static readonly string BtnSecure = @"SECURE_BTN";
        public static readonly string BtnInfo = @"INFO_BTN";
        public static readonly string BtnRecord = @"RECORD_BTN";
        public static readonly string BtnTimeShift = @"TIMESHIFT_BTN";
        public static readonly string BtnStop = @"STOP_BTN";
        public static readonly string BtnChannelFilter = @"CHANNEL_FILTER_BTN";
        public static readonly string BtnSchedultManger = @"SCHEDULE_MANAGER_BTN";
        public static readonly string BtnAntennaType = @"ANTENNA_TYPE_BTN";
        public static readonly string BtnStbPower = @"STB_POWER_BTN";
        public static readonly string BtnLast = @"LAST_BTN";
        public static readonly string BtnTVKeyAntennaType = @"TVKEY_ANTENNA_TYPE_BTN";
        public static readonly string BtnTVKeyHome = @"PROVIDER_MENU_BTN";
        public static readonly string BtnRed = @"RED_BTN";
        public static readonly string BtnGreen = @"GREEN_BTN";
        public static readonly string BtnYellow = @"YELLOW_BTN";
        public static readonly string BtnBlue = @"BLUE_BTN";
        public static readonly string BtnTelText = @"TELTEXT_BTN";
        public static readonly string BtnOption = @"OPTION_BTN";
        /// <summary>
        /// Option colour buttons pair letters with colours differently from the COLOR set: A comes
        /// in red, yellow and green, B in red, green and blue, C in red and yellow, D in blue and
        /// green, and X and Y in one colour each.
        /// </summary>
        public static readonly string BtnOptARed = @"OPT_A_RED_BTN";
        public static readonly string BtnOptAYellow = @"OPT_A_YELLOW_BTN";
        public static readonly string BtnOptAGreen = @"OPT_A_GREEN_BTN";
        public static readonly string BtnOptBRed = @"OPT_B_RED_BTN";
        public static readonly string BtnOptBGreen = @"OPT_B_GREEN_BTN";
        public static readonly string BtnOptBBlue = @"OPT_B_BLUE_BTN";
        public static readonly string BtnOptCRed = @"OPT_C_RED_BTN";
        public static readonly string BtnOptCYellow = @"OPT_C_YELLOW_BTN";
        public static readonly string BtnOptDBlue = @"OPT_D_BLUE_BTN";
        public static readonly string BtnOptDGreen = @"OPT_D_GREEN_BTN";
        public static readonly string BtnOptXBlue = @"OPT_X_BLUE_BTN";
        public static readonly string BtnOptYYellow = @"OPT_Y_YELLOW_BTN";
        public static readonly string BtnEnter = @"ENTER_BTN";
        public static readonly string BtnBack = @"BACK_BTN";
        /// <summary>
        /// REWIND_US_BTN and REWIND_KR_BTN below are distinct strings, as are the two fast-forward
        /// forms, so a check for one region's identifier does not match the other.
        /// </summary>
        public static readonly string BtnRewindUS = @"REWIND_US_BTN";
        public static readonly string BtnFastForwardUS = @"FAST_FORWARD_US_BTN";
        public static readonly string BtnRecall = @"RECALL_BTN";
        // for mbr
        public static readonly string BtnMenu = @"MENU_BTN";
        public static readonly string BtnPlayBack = @"PLAYBACK_BTN";
        //For DirecTV
        public static readonly string BtnRedArrow = @"REDARROW_BTN";
        public static readonly string BtnBlueArrow = @"BLUEARROW_BTN";
        //MBR KR
        public static readonly string BtnRewindKR = @"REWIND_KR_BTN";
        public static readonly string BtnFastForWardKR = @"FASTFORWARD_KR_BTN";
        // MBR BD
        public static readonly string BtnDTVPlay = @"DTV_PLAY_BTN";
        public static readonly string BtnBDPower = @"BD_POWER_BTN";
        /// <summary>
        /// The UHDBD identifiers are const like the STB ones above. The DISC_TRAY_BTN and TOOLS_BTN
        /// that follow are static readonly, and their values drop the UHDBD_ prefix of the matching
        /// UHDBD entries.
        /// </summary>
        public const string BtnUHDBDPower = @"UHDBD_POWER_BTN";
        public const string BtnUHDBDPlayDisc = @"UHDBD_PLAY_DISC_BTN";
        public const string BtnUHDBDPlayerSettings = @"UHDBD_PLAYER_SETTINGS_BTN";
        public const string BtnUHDBDTitleMenu = @"UHDBD_TITLE_MENU_BTN";
        public const string BtnUHDBDDiscMenu = @"UHDBD_DISC_MENU_BTN";
        public const string BtnUHDBDSelectDevice = @"UHDBD_SELECT_DEVICE_BTN";
        public const string BtnUHDBDDiscTrayBtn = @"UHDBD_DISC_TRAY_BTN";
        public const string BtnUHDBDToolsBtn = @"UHDBD_TOOLS_BTN";
        public static readonly string BtnDiscTrayBtn = @"DISC_TRAY_BTN";
        public static readonly string BtnTools = @"TOOLS_BTN";
        // MBR playback
        public static readonly string BtnCPlayPause = @"C_PLAY_PAUSE_BTN";
        public static readonly string BtnCFastRewind = @"C_FAST_REWIND_BTN";
        public static readonly string BtnCFastForward = @"C_FAST_FORWARD_BTN";
        public static readonly string BtnCPrev = @"C_PREV_BTN";
        public static readonly string BtnCNext = @"C_NEXT_BTN";
        public static readonly string BtnCReturn = @"C_RETURN_BTN";
        public static readonly string BtnCReturnBG = @"C_RETURNBG_BTN";
        public static readonly string BtnCColorRed = @"C_COLOR_RED_BTN";
        public static readonly string BtnCColorYellow = @"C_COLOR_YELLOW_BTN";
        public static readonly string BtnCColorGreen = @"C_COLOR_GREEN_BTN";
        public static readonly string BtnCColorBlue = @"C_COLOR_BLUE_BTN";
        public static readonly string BtnCMoreInfo = @"C_MORE_INFO_BTN";

        // circle keypad btn
        public static readonly string BtnCircleUp = @"CIRCLE_UP_BTN";
        public static readonly string BtnCircleDown = @"CIRCLE_DOWN_BTN";
        public static readonly string BtnCircleLeft = @"CIRCLE_LEFT_BTN";
        public static readonly string BtnCircleRight = @"CIRCLE_RIGHT_BTN";
        public static readonly string BtnCircleCenter = @"CIRCLE_CENTER_BTN";
        public static readonly string BtnCirclePlayPause = @"CIRCLE_PLAY_PAUSE_BTN";
        public static readonly string BtnCircleNumbers = @"CIRCLE_NUMBERS_BTN";
        public static readonly string BtnCircleBtnsBg = @"C_BTNS_BG";
        // color circle keypad btn
        public static readonly string BtnPlay = @"PLAY_BTN";
        public static readonly string BtnPause = @"PAUSE_BTN";
        public static readonly string BtnVolumeDown = @"VOLUME_DOWN_BTN";
        public static readonly string BtnVolumeUp = @"VOLUME_UP_BTN";
        public static readonly string BtnVolumeMute = @"VOLUME_MUTE_BTN";
        public static readonly string BtnOk = @"OK_BTN";
        // HTS
        public static readonly string BtnHtsPower = @"HTS_POWER_BTN";
        public static readonly string BtnHtsSource = @"HTS_SOURCE_BTN";
        public static readonly string BtnPrevCh = @"PREV_BTN";
        public static readonly string BtnHtsSoundMode = @"HTS_SOUND_MODE_BTN";

        /// <summary>
        /// button image title display under the value
        /// </summary>
        public static readonly string BtnTypeLine = @"line";

        /// <summary>
        /// Kind names are lower-case and, apart from line above, end in _btn; they are separate
        /// from the upper-case identifiers, so the kind line and the identifier LINE are different
        /// strings under an ordinal comparison.
        /// </summary>
        public static readonly string BtnTypeImg = @"image_btn";

        public static readonly string BtnTypeImgChg = @"image_change_btn";

        public static readonly string BtnTypeImgTitle = @"image_title_btn";

        public static readonly string BtnTypeImgCHTitle = @"image_change_title_btn";

        public static readonly string BtnTypeCheckDone = @"check_done_btn";

        public static readonly string BtnTypeTitle = @"title_btn";

        public static readonly string BtnTypeDone = @"done_btn";

        public static readonly string BtnTypeImgAction = @"image_action_btn";

        // btn layout
        public static readonly string BtnTypeCircleLayout = @"circle_layout_btn";

        /// <summary>
        /// CIMENU_BTN and SIGNALINFO_BTN sit after the kind names but belong to the upper-case _BTN
        /// identifier family.
        /// </summary>
        public static readonly string BtnCIMenue = @"CIMENU_BTN";
        public static readonly string BtnSignalInfo = @"SIGNALINFO_BTN";

        public static readonly string Divider = @"Divider";

        /// <summary>
        /// button align type
        /// </summary>
        public static readonly string AlignLeft = @"left";

        public static readonly string AlignCenter = @"center";

        public static readonly string AlignRight = @"right";

        /// <summary>
        ///DeviceKey
        /// </summary>
        public static readonly string ColorKey = @"XF86Color";

        public static readonly string ExitKey = @"XF86Exit";
        public static readonly string BackKey = @"XF86Back";
        public static readonly string HomeKey = @"XF86Home";
        public static readonly string RaiseChannelKey = @"XF86RaiseChannel";
        public static readonly string LowerChannelKey = @"XF86LowerChannel";
        public static readonly string LowerVolume = @"XF86AudioLowerVolume";
        public static readonly string RaiseVolume = @"XF86AudioRaiseVolume";
        public static readonly string ChannelGuideKey = @"XF86ChannelGuide";
        public static readonly string NumberPadKey = @"XF86NumberPad";
        // for HTS
        public static readonly string MoreKey = @"XF86More";
        /// <summary>
        /// MenuKey and SourceKey further down reuse the values of SysMenuKey and DisplayKey, so
        /// XF86SysMenu and XF86Display each answer to two field names.
        /// </summary>
        public static readonly string SysMenuKey = @"XF86SysMenu";
        public static readonly string DisplayKey = @"XF86Display";

        // mbr
        public static readonly string CaptionKey = @"XF86Caption";
        public static readonly string PlayBackKey = @"XF86PlayBack";
        public static readonly string BTVoiceKey = @"XF86BTVoice";
        public static readonly string AudioMuteKey = @"XF86AudioMute";
        public static readonly string TvplusKey = @"XF86KeyTVPlus";
        /// <summary>
        /// Arrow and return keys use plain names without the XF86 prefix, as do Boost and the digit
        /// keys below.
        /// </summary>
        public static readonly string UpKey = @"Up";
        public static readonly string DownKey = @"Down";
        public static readonly string LeftKey = @"Left";
        public static readonly string RightKey = @"Right";
        public static readonly string ReturnKey = @"Return";
        /// <summary>
        /// Same value as DisplayKey, so any comparison against SourceKey also matches whatever
        /// DisplayKey matches.
        /// </summary>
        public static readonly string SourceKey = @"XF86Display";
        /// <summary>
        /// Same value as SysMenuKey.
        /// </summary>
        public static readonly string MenuKey = @"XF86SysMenu";
        public static readonly string NetflixKey = @"XF86Netflix";
        public static readonly string PrimeVideoKey = @"XF86Amazon";
        public static readonly string WWWKey = @"XF86WWW";
        /// <summary>
        /// Holds XF86SimpleMenu despite the field name ToolsKey.
        /// </summary>
        public static readonly string ToolsKey = @"XF86SimpleMenu";
        public static readonly string BoostKey = @"Boost";
        public static readonly string OptionKey = @"XF86VirtualOption";
        public static readonly string AndroidMenu = @"XF86AndroidMenu";


        /// <summary>
        /// Digit key names are the single characters 0 to 9, e.g. Key5 holds "5", unlike the XF86
        /// names above.
        /// </summary>
        public static readonly string Key1 = @"1";
        public static readonly string Key2 = @"2";
        public static readonly string Key3 = @"3";
        public static readonly string Key4 = @"4";
        public static readonly string Key5 = @"5";
        public static readonly string Key6 = @"6";
        public static readonly string Key7 = @"7";
        public static readonly string Key8 = @"8";
        public static readonly string Key9 = @"9";
        public static readonly string Key0 = @"0";

        /// <summary>
        /// Application ID strings; TVVIEWER_APPID at the top of the class is another one and the
        /// only const among them.
        /// </summary>
        public static readonly string SelfApp = @"org.tizen.function-osd";
        public static readonly string CIMenueApp = @"org.tizen.tv.ci-app";
        public static readonly string SignalInfoApp = @"com.quavilor.tv.broadcastingmenu";
        public static readonly string EPGApp = @"org.tizen.epg";
        public static readonly string PvrRecordApp = @"org.tizen.pvrrecorder";
        public static readonly string AntennaSelectionApp = @"com.quavilor.tv.antenna-selection";
        public static readonly string ScheduleManger = @"org.tizen.schedule-manager";
        public static readonly string SysPopup = @"org.tizen.alert-syspopup";

        // send done dont_skip|skip
        public static readonly string SKIP_DONE = @"skip";
        /// <summary>
        /// SKIP_TTS and SKIP_DONE hold the same string skip, so a receiver cannot tell them apart
        /// by value; DONT_SKIP_DONE is the only other value here.
        /// </summary>
        public static readonly string SKIP_TTS = @"skip";
        public static readonly string DONT_SKIP_DONE = @"dont_skip";

        //uint
        public static readonly uint ExitSeconds = 10;
        /// <summary>
        /// Going by the names, these are waits in seconds: the TTS exit wait of 30 is three times
        /// the 10 of ExitSeconds, and the input waits are 3 in general and 2 for STB input.
        /// </summary>
        public static readonly uint TTSExitSeconds = 30;
        public static readonly uint KeyPressSeconds = 10;
        public static readonly uint InputSeconds = 3;
        public static readonly uint StbInputSeconds = 2;
        public static readonly uint MemoryRecySeconds = 60;
        public static readonly uint SendChannelNumTime = 200;
        /// <summary>
        /// The recommended, most-watched and launch values are counts (10, 13 and 5), typed int,
        /// whereas the timing values above are uint.
        /// </summary>
        public static readonly int DefaultRecommendedNum = 10;
        public static readonly int DefaultMostWatchedNum = 13;
        public static readonly int MaxLaunchNum = 5;

        /// <summary>
        /// The setting row, the setting toggle, the switch and the icon each get their own field,
        /// even where values repeat: 40 for the setting and switch heights, and 13 for the switch
        /// and icon widths.
        /// </summary>
        public static readonly int KeyPadSettingHeight = 40;
        public static readonly int KeyPadSettingToggleHeight = 7;
        public static readonly int KeyPadSwitchHeight = 40;
        public static readonly int KeyPadSwitchWidth = 13;
        public static readonly int KeyPadIconWidth = 13;

        /// <summary>
        /// A separate value from DisplayTimer below; 300 ms here against 50 ms there.
        /// </summary>
        public static readonly uint DisplayTimeUint = 300; // ms
        /// <summary>
        /// Every Test flag below is false and static readonly, so nothing in this class changes
        /// them at run time; turning one on means editing its line here.
        /// </summary>
        public static readonly bool TestVolumeKey = false;
        public static readonly bool TestVoiceRecgonize = false;
        public static readonly bool TestUnusedToggleColorKey = false;
        public static readonly bool TestWall = false;
        public static readonly bool TestDefaultColorKey = false;
        public static readonly bool TestChannel = false;
        public static readonly bool TestFreeSAT = false;
        public static readonly bool TestLuxo = false;
        public static readonly bool TestDebug = false;
        public static readonly bool TestLayout = false;
        public static readonly bool TestUnusedKeys = false;
        public static readonly bool TestMbr = false;
        /// <summary>
        /// Holds MbrActivityMode.TV from the Tizen.TV.System.Mbr namespace; it is an enum value,
        /// not a bool like the flags above it.
        /// </summary>
        public static readonly MbrActivityMode TestMbrActive = MbrActivityMode.TV;

        // setting layout options
        public static readonly int MaxSettingListCount = 6;
        /* theme value */
        public static readonly string ARROW_BG_THEME_VAL = "CC_BG250";
        /// <summary>
        /// Theme keys come in three shared values: arrow and toggle backgrounds use one, channel
        /// list, number and setting list backgrounds another, and the high-contrast versions of
        /// those three a third.
        /// </summary>
        public static readonly string CHNNAL_LIST_BG_THEME_VAL = "CC_BG260";
        public static readonly string NUM_BG_THEM_VAL = "CC_BG260";
        public static readonly string SETTING_LIST_BG_THEME_VAL = "CC_BG260";
        public static readonly string CHNNAL_LIST_BG_HICONTRAST_THEME_VAL = "CC_BG2100";
        public static readonly string NUM_BG_HIGHCONTRAST_THEM_VAL = "CC_BG2100";
        public static readonly string SETTING_LIST_BG_HIGHCONTRAST_THEME_VAL = "CC_BG2100";
        public static readonly string TOGGLE_BG_THEM_VAL = "CC_BG250";

        // image name
        public static readonly string OPTION_INDICATOR_IMG = @"control_icon_indicator_color.svg";
        /// <summary>
        /// OPTION_INDICATOR_IMG, TOGGLE_COLOR_IMG and SWITCH_BUTTON_COLOR name the same file, as do
        /// NUMBER_INDICATOR_IMG and SWITCH_BUTTON_NUMBER, so replacing that file changes every
        /// place that uses any of these members.
        /// </summary>
        public static readonly string OPTION_DEFAUTE_IMG = @"control_icon_indicator_option.svg";
        public static readonly string NUMBER_INDICATOR_IMG = @"control_icon_indicator_number.svg";
        public static readonly string UP_ARROW_IMG = @"control_icon_indicator_up.svg";
        public static readonly string DOWN_ARROW_IMG = @"control_icon_indicator_down.svg";
        /// <summary>
        /// The .9.png suffix marks a nine-patch image, which NUI stretches by its border markers
        /// rather than scaling the whole picture, so the background can grow without distorting its
        /// corners.
        /// </summary>
        public static readonly string REMOTE_INPUT_IMG = @"control_remote_guide_bg.9.png";
        public static readonly string BLACK_TOGGLE_GUIDE_IMG = @"control_icon_toggle_guide.svg";
        public static readonly string WHITE_TOGGLE_GUIDE_IMG = @"control_icon_toggle_guide_w.svg";
        public static readonly string TOGGLE_COLOR_IMG = @"control_icon_indicator_color.svg";
        // progressbar image name
        public static readonly string LOW_COLOR_IMG = @"remote/control_remote_colorosd_bu8000.svg";
        /// <summary>
        /// Names with the remote/ prefix are relative paths one folder below the other images; the
        /// low variant has one image, while the high variant splits into black and white.
        /// </summary>
        public static readonly string HIGH_BLACK_COLOR_IMG = @"remote/control_remote_colorosd_q_mled.svg";
        public static readonly string HIGH_WHITE_COLOR_IMG = @"remote/control_remote_colorosd_frame_serif.svg";

        //playback
        public static readonly string BLACK_PLAYBACK_IMG = @"remote/control_remote_playback_q_mled.svg";
        public static readonly string WHITE_PLAYBACK_IMG = @"remote/control_remote_playback_sero_rt.svg";

        //secret
        public static readonly string BLACK_SECRET_BG_IMG = @"remote/control_remote_secure_bg_q_mled.svg";
        public static readonly string WHITE_SECRET_BG_IMG = @"remote/control_remote_secure_bg_sero_rt.svg";
        /// <summary>
        /// The AOT variants of the secret number images have no remote/ prefix, so they are looked
        /// up in a different folder from the plain variants next to them.
        /// </summary>
        public static readonly string BLACK_SECRET_NUMBER1_IMG = @"remote/control_remote_secure_1_q_mled.svg";
        public static readonly string BLACK_SECRET_NUMBER1_AOT_IMG = @"control_remote_secure_1_q_mled_cn.svg";
        public static readonly string WHITE_SECRET_NUMBER1_IMG = @"remote/control_remote_secure_1_sero_rt.svg";
        public static readonly string WHITE_SECRET_NUMBER1_AOT_IMG = @"control_remote_secure_1_frame_serif_cn.svg";
        public static readonly string BLACK_SECRET_NUMBER2_IMG = @"remote/control_remote_secure_2_q_mled.svg";
        public static readonly string BLACK_SECRET_NUMBER2_AOT_IMG = @"control_remote_secure_2_q_mled_cn.svg";
        public static readonly string WHITE_SECRET_NUMBER2_IMG = @"remote/control_remote_secure_2_sero_rt.svg";
        public static readonly string WHITE_SECRET_NUMBER2_AOT_IMG = @"control_remote_secure_2_frame_serif_cn.svg";
        public static readonly string NUM_INPUT_BG_IMG = @"controlui_input_number_bg.svg";

        // spin value selectyour remote toggle for mask
        public static readonly string BLACK_HIGH_TOGGLE_BG_GUIDE_IMG = @"control_toggle_guide_2_q_mled.svg";
        public static readonly string WHITE_HIGH_TOGGLE_BG_GUIDE_IMG = @"control_toggle_guide_2_sero_rt.svg";

        /// <summary>
        /// The _1 guide images are the circle variants and the _2 images the plain ones, in both
        /// the high black and white sets and the low set below.
        /// </summary>
        public static readonly string BLACK_HIGH_TOGGLE_BG_GUIDE_CIRCLE_IMG = @"control_toggle_guide_1_q_mled.svg";
        public static readonly string WHITE_HIGH_TOGGLE_BG_GUIDE_CIRCLE_IMG = @"control_toggle_guide_1_sero_rt.svg";

        // spin value selectyour remote toggle for mask
        public static readonly string LOW_TOGGLE_BG_GUIDE_IMG = @"control_toggle_guide_2_bu8000.svg";
        public static readonly string LOW_TOGGLE_BG_GUIDE_CIRCLE_IMG = @"control_toggle_guide_1_bu8000.svg";
        // The names 141's KeyPadBase (built here too) uses: the black theme's images.
        public static readonly string TOGGLE_GUIDE_IMG = BLACK_TOGGLE_GUIDE_IMG;
        public static readonly string HIGH_COLOR_IMG = HIGH_BLACK_COLOR_IMG;
        public static readonly string HIGH_TOGGLE_BG_GUIDE_IMG = BLACK_HIGH_TOGGLE_BG_GUIDE_IMG;
        public static readonly string HIGH_TOGGLE_BG_GUIDE_CIRCLE_IMG = BLACK_HIGH_TOGGLE_BG_GUIDE_CIRCLE_IMG;

        // swtich btn image
        public static readonly string SWITCH_BUTTON_COLOR = @"control_icon_indicator_color.svg"; /*콘솔키, 컬러키*/
        public static readonly string SWITCH_BUTTON_SETTING = @"control_icon_indicator_setting.svg"; /*설정키, 옵션키*/
        public static readonly string SWITCH_BUTTON_NUMBER = @"control_icon_indicator_number.svg"; /*도른 숫자키*/

        /// <summary>
        /// The focused and unfocused setting icons point to the same absolute file, so focus does
        /// not change the icon loaded through these two members.
        /// </summary>
        public static readonly string SETTINGICON_FOCUS = @"/usr/apps/com.quavilor.tv.theme-resource/shared/res/com.quavilor.tv.coba.setting/Eden QuickSetting/144_all_settings.json";
        public static readonly string SETTINGICON_UNFOCUS = @"/usr/apps/com.quavilor.tv.theme-resource/shared/res/com.quavilor.tv.coba.setting/Eden QuickSetting/144_all_settings.json";
        /// <summary>
        /// Looked up from the localized text resources once, during type initialization, using
        /// whatever culture is set at that moment; a later culture change does not update it, and
        /// ResourceManager.GetString returns null when the key is missing.
        /// </summary>
        public static readonly string SETTINGICON_SUBTITLE =VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_QUICK_ALL_SETTINGS", VirtualRemoteTextResources.Resources.Culture);
        public static readonly string WHEEL_DEVICE_NAME = "detent_key_device";

        /// <summary>
        /// Each exit reason tag ends with a semicolon, so tags appended one after another stay
        /// separable, e.g. Timeout; followed by ETC; gives Timeout;ETC; which splits back at each
        /// semicolon.
        /// </summary>
        public static readonly string EXIT_REASON_KEY_RETURN = @"KEY_RETURN;";
        public static readonly string EXIT_REASON_KEY_EXIT = @"KEY_EXIT;";
        public static readonly string EXIT_REASON_DONE_BTN = @"Done_Button;";
        public static readonly string EXIT_REASON_TIMEOUT = @"Timeout;";
        public static readonly string EXIT_REASON_OPTION_BTN = @"Option_Button;";
        public static readonly string EXIT_REASON_COLOR_BTN = @"Color_Button;";
        public static readonly string EXIT_REASON_SETTING_BTN = @"Setting_Button;";
        public static readonly string EXIT_REASON_ETC = @"ETC;";

        // list edit
        public static int EditableGroup = 0;
        /// <summary>
        /// These list-edit values are plain static fields, not readonly, so any code may reassign
        /// them and the new value is seen process-wide; they start as editable group 0, list group
        /// 1 and item index 0.
        /// </summary>
        public static int ListEditGroup = 1;
        public static int ListEditItemIndex = 0;
        public static string ListEditEntityId = @"s/setting.layer.edit";
        public static string ListEditLayerEntityId = @"s/setting.layer.editlayer";

        /// <summary>
        /// Both are in milliseconds per their comments, and much shorter than the 300 ms of
        /// DisplayTimeUint above.
        /// </summary>
        public static readonly uint DisplayTimer = 50; /*ms*/
        public static readonly uint GetAllTimer = 60; /*ms*/

        /// <summary>
        /// Scale vectors shrink x and y while keeping z at 1: ScaleRate_02 gives 20% and
        /// ScaleRate_03 30% of full size, and ScaleRate_1 restores full size. Each is one shared
        /// Vector3 object, so changing its components changes it for every user.
        /// </summary>
        public static readonly Vector3 ScaleRate_02 = new Vector3(0.2f, 0.2f, 1.0f);
        public static readonly Vector3 ScaleRate_03 = new Vector3(0.3f, 0.3f, 1.0f);
        public static readonly Vector3 ScaleRate_1 = new Vector3(1.0f, 1.0f, 1.0f);

        /// <summary>
        /// Each curve is a cubic Bezier from (0,0) to (1,1) shaped by two control points; a control
        /// point with y above 1, such as 1.796 here, pushes progress past the end value before it
        /// settles, which gives the overshoot.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC
            = new AlphaFunction(new Vector2(0.348f, 1.796f), new Vector2(0.013f, 1f));
        /// <summary>
        /// Both control y values stay within 0 to 1, so this curve eases without overshoot;
        /// FLUX_BASIC below differs only in the second control x, 0.15 instead of 0.0.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_BASIC
            = new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.0f, 1.0f));
        /// <summary>
        /// Same control points as FLUX_ELASTIC below except the first y, 2 here against 1.5, so
        /// this curve overshoots further.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC_PRINCIPLE
            = new AlphaFunction(new Vector2(0.21f, 2f), new Vector2(0.54f, 1f));

        /// <summary>
        /// The second control point has y 1.15, so the overshoot comes late in the animation, near
        /// its end, rather than early.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_FOCUS_OUT
            = new AlphaFunction(new Vector2(0.26f, 0.6f), new Vector2(0f, 1.15f));

        // key pad btn/switch animation
        public static readonly AlphaFunction ALPHAFUNCTION_IN_OUT
            = new AlphaFunction(new Vector2(0.21f, 1.61f), new Vector2(0.55f, 1.17f));
        // breath animation
        public static readonly AlphaFunction ALPHAFUNCTION_BREATH_IN
            = new AlphaFunction(new Vector2(0.5f, 0f), new Vector2(0.7f, 1f));
        /// <summary>
        /// Its first control point already sits at y 1.0 at x 0.19, so most of the change happens
        /// early and the rest settles slowly.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_OUT
            = new AlphaFunction(new Vector2(0.19f, 1.0f), new Vector2(0.22f, 1.0f));
        // flux mode
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_BASIC
            = new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f));
        // flux mode switch ui app in
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_OUT
            = new AlphaFunction(new Vector2(0.15f, 1.0f), new Vector2(0.35f, 1.0f));

        // flux ui /flux back option / flux command display
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_APPEAR_02
            = new AlphaFunction(new Vector2(0.32f, 1.35f), new Vector2(0.3f, 1.0f));

        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_ELASTIC
            = new AlphaFunction(new Vector2(0.21f, 1.5f), new Vector2(0.54f, 1f));

        /// <summary>
        /// Values of the pad-show setting (memory/function-osd/number_pad_show): 0 closed, 1 shown,
        /// 2 inactive (left by a key or an event).
        /// </summary>
        public enum PadVconfStatus
        {
            PAD_ClOSE = 0,
        }

        /// <summary>
        /// VrviewInactive is 2, the same number the summary above gives for the inactive pad state,
        /// so its int value matches that setting value.
        /// </summary>
        public enum ShowKeByAct
        {
            VrviewInactive = 2,
        }
    }
}
