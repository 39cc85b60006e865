/*
 * Holds the read-only names and tuning values the virtual remote shares: layout and button ids,
 * button type and alignment words, platform key names, application ids, timer and count limits,
 * test switches, scale vectors, animation curves, theme keys and image file names. All members are
 * const or static readonly, so nothing here changes after the type loads, and only LocalResPath
 * does work each time it is read. Some ids are const and others static readonly, and that split
 * decides where callers may use them.
 */
using Tizen.NUI;
using Tizen.TV.System.Mbr;

namespace Com.Quavilor.TV.VirtualRemote {
	/// <summary>
	/// Only static members and constants are declared, so an instance carries nothing; every value
	/// is reached through the type name.
	/// </summary>
	internal class ResourceDef {
		/// <summary>
		/// Being const, this id can serve as a switch case label or attribute argument, which the
		/// static readonly app ids further down cannot.
		/// </summary>
		public const string TVVIEWER_APPID = "org.tizen.tv-viewer";

		/// <summary>
		/// Asks the Tizen application object for its shared resource directory on every get instead
		/// of caching it, so it depends on Application.Current being the running app at the moment
		/// of the call. It yields a directory path, not a file.
		/// </summary>
		public static string LocalResPath {
			get {
				return Tizen.Applications.Application.Current.DirectoryInfo.SharedResource;
			}
		}

		/// <summary>
		/// If these layout keys are matched with == or string.Equals, the comparison is ordinal and
		/// case-sensitive, so mixed-case values such as TV_NO_PVR_Watching must be matched exactly.
		/// Field names and values do not always agree (LayoutTVEgp holds TV_EPG,
		/// LayoutMRBOPTDefaultUS holds MBR_OPT_DEFAULT_US), so trace a layout by its value.
		/// </summary>
		public static readonly string LayoutNumDefault = "NUM_DEFAULT";
		public static readonly string LayoutNumBdDefault = "NUM_BD_DEFAULT";
		public static readonly string LayoutNumDefaultTtx = "NUM_DEFAULT_TTX";
		public static readonly string LayoutTVZapping = "TV_ZAPPING";
		public static readonly string LayoutTVTtx = "TV_TTX";
		public static readonly string LayoutTVEgp = "TV_EPG";
		public static readonly string LayoutNumIp = "NUM_IP";
		public static readonly string LayoutNumPin = "NUM_PIN";
		public static readonly string LayoutNumZip = "NUM_ZIP";
		public static readonly string LayoutNumSpin = "NUM_SPIN";
		public static readonly string LayoutNumWeb = "NUM_WEB";
		public static readonly string LayoutNumBdWeb = "NUM_BD_WEB";
		public static readonly string LayoutNumCHEdit = "NUM_CH_EDIT";
		public static readonly string LayoutMbrNumDefault = "MBR_NUM_DEFAULT";
		public static readonly string LayoutTvKey = "OPT_TV_KEY";
		public static readonly string LayoutTvNOPVRWatching = "TV_NO_PVR_Watching";
		public static readonly string LayoutTvPVRWatching = "TV_PVR_Watching";
		public static readonly string LayoutTvPVRRecording = "TV_PVR_Recording";
		public static readonly string LayoutTvPVRTimeshifting = "TV_PVR_Timeshifting";
		public static readonly string LayoutTvPlusWatching = "TV_Plus_Watching";
		public static readonly string LayoutOPTDefault = "OPT_DEFAULT";
		public static readonly string LayoutEPGOPTDefault = "EPG_OPT_DEFAULT";
		public static readonly string LayoutEPGOPTAntenna = "EPG_OPT_ANTENNA";
		public static readonly string LayoutMBROPTDefault = "MBR_OPT_DEFAULT";
		public static readonly string LayoutMBROPTDefaultKR = "MBR_OPT_DEFAULT_KR";
		public static readonly string LayoutMRBOPTDefaultUS = "MBR_OPT_DEFAULT_US";
		public static readonly string LayoutMRBOPTDefaultEU = "MBR_OPT_DEFAULT_EU";
		public static readonly string LayoutMRBOPTUHDBDDEFAULT = "MBR_OPT_UHD_BD_DEFAULT";
		public static readonly string LayoutMBROPTXbox = "MBR_OPT_XBOX";
		public static readonly string LayoutS1377 = "S1377";
		public static readonly string LayoutS3377EPG = "S3377_EPG";
		public static readonly string LayoutEPGOptRecord = "EPG_OPT_RECORD";
		public static readonly string LayoutEPGOptStop = "EPG_OPT_STOP";
		public static readonly string LayoutDirecTVContent = "DirecTV_Content";
		public static readonly string LayoutDirecTVUI = "DirecTV_UI";
		public static readonly string LayoutS0775 = "S0775";
		public static readonly string LayoutC0858 = "C0858";
		public static readonly string LayoutC2378 = "C2378";
		public static readonly string LayoutC5248 = "C5248";
		public static readonly string LayoutC5248Content = "C5248_Content";
		public static readonly string LayoutC5248UIColor = "C5248_UI_Color";
		public static readonly string LayoutC5248UINoColor = "C5248_UI_No_Color";
		public static readonly string LayoutC3478 = "C3478";
		public static readonly string LayoutC3478Content = "C3478_Content";
		public static readonly string LayoutC3478UI = "C3478_UI";
		public static readonly string LayoutBDQuavilor = "BD_Quavilor";
		public static readonly string LayoutBDOthers = "BD_Others";
		public static readonly string LayoutMBROptBDDefault = "MBR_OPT_BD_DEFAULT";
		public static readonly string LayoutHTSQuavilor = "HTS_Quavilor";
		public static readonly string LayoutHTSOthers = "HTS_Others";
		public static readonly string LayoutMBROptHTSDefault = "MBR_OPT_HTS_DEFAULT";
		public static readonly string LayoutHDMICec = "HDMI_CEC";
		/// <summary>
		/// Twelve circle layouts: Black, White and Metal for each of playback, color, secure and
		/// volume.
		/// </summary>
		public static readonly string LayoutBlackCirclePlayBack = "BLACK_PLAYBACK_CIRCLE";
		public static readonly string LayoutWhiteCirclePlayBack = "WHITE_PLAYBACK_CIRCLE";
		public static readonly string LayoutMetalCirclePlayBack = "METAL_PLAYBACK_CIRCLE";
		public static readonly string LayoutBlackColorCircle = "BLACK_COLOR_CIRCLE";
		public static readonly string LayoutWhiteColorCircle = "WHITE_COLOR_CIRCLE";
		public static readonly string LayoutMetalColorCircle = "METAL_COLOR_CIRCLE";
		public static readonly string LayoutBlackSecureCircle = "BLACK_SECURE_CIRCLE";
		public static readonly string LayoutMetalSecureCircle = "METAL_SECURE_CIRCLE";
		public static readonly string LayoutWhiteSecureCircle = "WHITE_SECURE_CIRCLE";
		public static readonly string LayoutBlackCircleVolume = "BLACK_VOLUME_CIRCLE";
		public static readonly string LayoutWhiteCircleVolume = "WHITE_VOLUME_CIRCLE";
		public static readonly string LayoutMetalCircleVolume = "METAL_VOLUME_CIRCLE";
		/// <summary>
		/// Button ids mix const and static readonly. Only the const ones can appear as switch case
		/// labels, so turning one of them into static readonly breaks any switch that names it.
		/// </summary>
		public static readonly string BtnHome = "HOME_BTN";
		public static readonly string BtnRecordings = "RECORDINGS_BTN";
		public static readonly string BtnChList = "CHLIST_BTN";
		public static readonly string BtnGuide = "GUIDE_BTN";
		/// <summary>
		/// The three STB ids are const, unlike BtnStbPower further down, which is static readonly.
		/// </summary>
		public const string BtnStbHome = "STB_HOME_BTN";
		public const string BtnStbRecordings = "STB_RECORDINGS_BTN";
		public const string BtnStbGuide = "STB_GUIDE_BTN";
		public static readonly string BtnLine = "LINE";
		public static readonly string BtnToggleColor = "TOGGLE_COLOR_BTN";
		public static readonly string BtnSwitchColor = "TOGGLE_SWITCH_BTN";
		/// <summary>
		/// NUM0_BTN through NUM9_BTN share one pattern, so the digit sits at index 3 of each id;
		/// BtnNum7 is NUM7_BTN, whose index 3 is '7'.
		/// </summary>
		public const string BtnNum0 = "NUM0_BTN";
		public const string BtnNum1 = "NUM1_BTN";
		public const string BtnNum2 = "NUM2_BTN";
		public const string BtnNum3 = "NUM3_BTN";
		public const string BtnNum4 = "NUM4_BTN";
		public const string BtnNum5 = "NUM5_BTN";
		public const string BtnNum6 = "NUM6_BTN";
		public const string BtnNum7 = "NUM7_BTN";
		public const string BtnNum8 = "NUM8_BTN";
		public const string BtnNum9 = "NUM9_BTN";
		public static readonly string BtnMinus = "MINUS_BTN";
		public static readonly string BtnBackSpace = "BACKSPACE_BTN";
		public static readonly string BtnAction = "ACTION_BTN";
		public static readonly string BtnDone = "DONE_BTN";
		public static readonly string BtnTtx = "TTX_BTN";
		public static readonly string BtnColorARed = "COLOR_A_RED_BTN";
		public static readonly string BtnColorBGreen = "COLOR_B_GREEN_BTN";
		public static readonly string BtnColorCYellow = "COLOR_C_YELLOW_BTN";
		public static readonly string BtnColorDBlue = "COLOR_D_BLUE_BTN";
		public static readonly string BtnVolume = "VOLUME_BTN";
		public static readonly string BtnLeft = "LEFT_BTN";
		public static readonly string BtnRight = "RIGHT_BTN";
		public static readonly string BtnSecure = "SECURE_BTN";
		public static readonly string BtnInfo = "INFO_BTN";
		public static readonly string BtnCIMenue = "CIMENU_BTN";
		public static readonly string BtnSignalInfo = "SIGNALINFO_BTN";
		public static readonly string BtnRecord = "RECORD_BTN";
		public static readonly string BtnTimeShift = "TIMESHIFT_BTN";
		public static readonly string BtnStop = "STOP_BTN";
		public static readonly string BtnChannelFilter = "CHANNEL_FILTER_BTN";
		public static readonly string BtnSchedultManger = "SCHEDULE_MANAGER_BTN";
		public static readonly string BtnAntennaType = "ANTENNA_TYPE_BTN";
		public static readonly string BtnStbPower = "STB_POWER_BTN";
		public static readonly string BtnLast = "LAST_BTN";
		public static readonly string BtnTVKeyAntennaType = "TVKEY_ANTENNA_TYPE_BTN";
		public static readonly string BtnTVKeyHome = "TVKEY_HOME_BTN";
		/// <summary>
		/// RED_BTN to BLUE_BTN are separate ids from the COLOR_A_RED_BTN, OPT_ and C_COLOR_
		/// families, so matching one of them never matches the others.
		/// </summary>
		public const string BtnRed = "RED_BTN";
		public const string BtnGreen = "GREEN_BTN";
		public const string BtnYellow = "YELLOW_BTN";
		public const string BtnBlue = "BLUE_BTN";
		public static readonly string BtnTelText = "TELTEXT_BTN";
		public static readonly string BtnOption = "OPTION_BTN";
		/// <summary>
		/// The OPT_ ids pair a letter with colors that differ by letter (A has red, yellow and
		/// green; D has blue and green), so one id cannot be derived from another by pattern.
		/// </summary>
		public static readonly string BtnOptARed = "OPT_A_RED_BTN";
		public static readonly string BtnOptAYellow = "OPT_A_YELLOW_BTN";
		public static readonly string BtnOptAGreen = "OPT_A_GREEN_BTN";
		public static readonly string BtnOptBRed = "OPT_B_RED_BTN";
		public static readonly string BtnOptBGreen = "OPT_B_GREEN_BTN";
		public static readonly string BtnOptBBlue = "OPT_B_BLUE_BTN";
		public static readonly string BtnOptCRed = "OPT_C_RED_BTN";
		public static readonly string BtnOptCYellow = "OPT_C_YELLOW_BTN";
		public static readonly string BtnOptDBlue = "OPT_D_BLUE_BTN";
		public static readonly string BtnOptDGreen = "OPT_D_GREEN_BTN";
		public static readonly string BtnOptXBlue = "OPT_X_BLUE_BTN";
		public static readonly string BtnOptYYellow = "OPT_Y_YELLOW_BTN";
		public static readonly string BtnEnter = "ENTER_BTN";
		public static readonly string BtnRewindUS = "REWIND_US_BTN";
		public static readonly string BtnFastForwardUS = "FAST_FORWARD_US_BTN";
		public static readonly string BtnRecall = "RECALL_BTN";
		public static readonly string BtnMenu = "MENU_BTN";
		public static readonly string BtnRedArrow = "REDARROW_BTN";
		public static readonly string BtnBlueArrow = "BLUEARROW_BTN";
		public static readonly string BtnRewindKR = "REWIND_KR_BTN";
		public static readonly string BtnFastForWardKR = "FASTFORWARD_KR_BTN";
		public static readonly string BtnDTVPlay = "DTV_PLAY_BTN";
		public static readonly string BtnBDPower = "BD_POWER_BTN";
		/// <summary>
		/// The UHDBD_ ids are all const, while BD_POWER_BTN, DISC_TRAY_BTN and TOOLS_BTN beside
		/// them are static readonly.
		/// </summary>
		public const string BtnUHDBDPower = "UHDBD_POWER_BTN";
		public const string BtnUHDBDPlayDisc = "UHDBD_PLAY_DISC_BTN";
		public const string BtnUHDBDPlayerSettings = "UHDBD_PLAYER_SETTINGS_BTN";
		public const string BtnUHDBDTitleMenu = "UHDBD_TITLE_MENU_BTN";
		public const string BtnUHDBDDiscMenu = "UHDBD_DISC_MENU_BTN";
		public const string BtnUHDBDSelectDevice = "UHDBD_SELECT_DEVICE_BTN";
		public const string BtnUHDBDDiscTrayBtn = "UHDBD_DISC_TRAY_BTN";
		public const string BtnUHDBDToolsBtn = "UHDBD_TOOLS_BTN";
		public static readonly string BtnDiscTrayBtn = "DISC_TRAY_BTN";
		public static readonly string BtnTools = "TOOLS_BTN";
		/// <summary>
		/// Among the C_ ids only fast rewind, fast forward, prev, next, return and more-info are
		/// const; C_PLAY_PAUSE_BTN, C_RETURNBG_BTN and the C_COLOR_ ids are static readonly.
		/// </summary>
		public static readonly string BtnCPlayPause = "C_PLAY_PAUSE_BTN";
		public const string BtnCFastRewind = "C_FAST_REWIND_BTN";
		public const string BtnCFastForward = "C_FAST_FORWARD_BTN";
		public const string BtnCPrev = "C_PREV_BTN";
		public const string BtnCNext = "C_NEXT_BTN";
		public const string BtnCReturn = "C_RETURN_BTN";
		public static readonly string BtnCReturnBG = "C_RETURNBG_BTN";
		public static readonly string BtnCColorRed = "C_COLOR_RED_BTN";
		public static readonly string BtnCColorYellow = "C_COLOR_YELLOW_BTN";
		public static readonly string BtnCColorGreen = "C_COLOR_GREEN_BTN";
		public static readonly string BtnCColorBlue = "C_COLOR_BLUE_BTN";
		public const string BtnCMoreInfo = "C_MORE_INFO_BTN";
		public static readonly string BtnCircleUp = "CIRCLE_UP_BTN";
		public static readonly string BtnCircleDown = "CIRCLE_DOWN_BTN";
		public static readonly string BtnCircleLeft = "CIRCLE_LEFT_BTN";
		public static readonly string BtnCircleRight = "CIRCLE_RIGHT_BTN";
		public static readonly string BtnCircleCenter = "CIRCLE_CENTER_BTN";
		public static readonly string BtnCirclePlayPause = "CIRCLE_PLAY_PAUSE_BTN";
		public static readonly string BtnCircleNumbers = "CIRCLE_NUMBERS_BTN";
		/// <summary>
		/// Unlike its neighbours this id has no _BTN suffix, so any check that relies on that
		/// suffix will not see it.
		/// </summary>
		public static readonly string BtnCircleBtnsBg = "C_BTNS_BG";
		public const string BtnPlay = "PLAY_BTN";
		public const string BtnPause = "PAUSE_BTN";
		public static readonly string BtnVolumeDown = "VOLUME_DOWN_BTN";
		public static readonly string BtnVolumeUp = "VOLUME_UP_BTN";
		public static readonly string BtnVolumeMute = "VOLUME_MUTE_BTN";
		public static readonly string BtnOk = "OK_BTN";
		public static readonly string BtnHtsPower = "HTS_POWER_BTN";
		public static readonly string BtnHtsSource = "HTS_SOURCE_BTN";
		/// <summary>
		/// PREV_BTN and C_PREV_BTN are different strings and match separately.
		/// </summary>
		public static readonly string BtnPrevCh = "PREV_BTN";
		public static readonly string BtnHtsSoundMode = "HTS_SOUND_MODE_BTN";
		/// <summary>
		/// Button type and alignment words are lowercase, unlike the uppercase ids, and
		/// case-sensitive equality treats IMAGE_BTN and image_btn as different values.
		/// </summary>
		public static readonly string BtnTypeLine = "line";
		public static readonly string BtnTypeImg = "image_btn";
		public static readonly string BtnTypeImgChg = "image_change_btn";
		public static readonly string BtnTypeImgTitle = "image_title_btn";
		public static readonly string BtnTypeImgCHTitle = "image_change_title_btn";
		public static readonly string BtnTypeTitle = "title_btn";
		public static readonly string BtnTypeDone = "done_btn";
		public static readonly string BtnTypeImgAction = "image_action_btn";
		public static readonly string BtnTypeCircleLayout = "circle_layout_btn";
		public static readonly string AlignLeft = "left";
		public static readonly string AlignCenter = "center";
		public static readonly string AlignRight = "right";
		/// <summary>
		/// XF86-prefixed names follow the X keysym naming that Tizen key events report as their key
		/// name; arrows, Return and digits use plain names without the prefix.
		/// </summary>
		public static readonly string ColorKey = "XF86Color";
		public static readonly string ExitKey = "XF86Exit";
		public static readonly string BackKey = "XF86Back";
		public static readonly string HomeKey = "XF86Home";
		public static readonly string RaiseChannelKey = "XF86RaiseChannel";
		public static readonly string LowerChannelKey = "XF86LowerChannel";
		public static readonly string LowerVolume = "XF86AudioLowerVolume";
		public static readonly string RaiseVolume = "XF86AudioRaiseVolume";
		public static readonly string ChannelGuideKey = "XF86ChannelGuide";
		public static readonly string NumberPadKey = "XF86NumberPad";
		public static readonly string MoreKey = "XF86More";
		public static readonly string SysMenuKey = "XF86SysMenu";
		public static readonly string DisplayKey = "XF86Display";
		public static readonly string CaptionKey = "XF86Caption";
		public static readonly string PlayBackKey = "XF86PlayBack";
		public static readonly string BTVoiceKey = "XF86BTVoice";
		public static readonly string AudioMuteKey = "XF86AudioMute";
		public static readonly string UpKey = "Up";
		public static readonly string DownKey = "Down";
		public static readonly string LeftKey = "Left";
		public static readonly string RightKey = "Right";
		public static readonly string ReturnKey = "Return";
		/// <summary>
		/// SourceKey holds the same text as DisplayKey, and MenuKey the same as SysMenuKey, so a
		/// key event that matches one of each pair also matches the other.
		/// </summary>
		public static readonly string SourceKey = "XF86Display";
		public static readonly string MenuKey = "XF86SysMenu";
		public static readonly string NetflixKey = "XF86Netflix";
		public static readonly string PrimeVideoKey = "XF86Amazon";
		public static readonly string WWWKey = "XF86WWW";
		public static readonly string ToolsKey = "XF86SimpleMenu";
		/// <summary>
		/// Digit keys are one-character strings, not chars, so they compare against a key name
		/// string directly.
		/// </summary>
		public static readonly string Key1 = "1";
		public static readonly string Key2 = "2";
		public static readonly string Key3 = "3";
		public static readonly string Key4 = "4";
		public static readonly string Key5 = "5";
		public static readonly string Key6 = "6";
		public static readonly string Key7 = "7";
		public static readonly string Key8 = "8";
		public static readonly string Key9 = "9";
		public static readonly string Key0 = "0";
		/// <summary>
		/// Tizen application ids in reverse-domain form; TVVIEWER_APPID above is the only const
		/// one.
		/// </summary>
		public static readonly string SelfApp = "org.tizen.function-osd";
		public static readonly string CIMenueApp = "org.tizen.tv.ci-app";
		public static readonly string SignalInfoApp = "com.quavilor.tv.broadcastingmenu";
		public static readonly string EPGApp = "org.tizen.epg";
		public static readonly string PvrRecordApp = "org.tizen.pvrrecorder";
		public static readonly string AntennaSelectionApp = "com.quavilor.tv.antenna-selection";
		public static readonly string ScheduleManger = "org.tizen.schedule-manager";
		public static readonly string SysPopup = "org.tizen.alert-syspopup";
		/// <summary>
		/// SKIP_DONE and SKIP_TTS hold the same text, so a value test cannot tell which one was
		/// meant; DONT_SKIP_DONE is the only one of the three that differs.
		/// </summary>
		public static readonly string SKIP_DONE = "skip";
		public static readonly string SKIP_TTS = "skip";
		public static readonly string DONT_SKIP_DONE = "dont_skip";
		/// <summary>
		/// These limits are unsigned, so a negative value cannot be stored and, in the default
		/// unchecked context, subtracting a larger one wraps instead of going negative: 3u minus
		/// 10u gives 4294967289.
		/// </summary>
		public static readonly uint ExitSeconds = 10;
		public static readonly uint TTSExitSeconds = 30;
		public static readonly uint KeyPressSeconds = 10;
		public static readonly uint InputSeconds = 3;
		public static readonly uint MemoryRecySeconds = 60;
		public static readonly uint SendChannelNumTime = 600;
		/// <summary>
		/// Plain int counts, unlike the unsigned timer values above.
		/// </summary>
		public static readonly int DefaultRecommendedNum = 10;
		public static readonly int DefaultMostWatchedNum = 13;
		public static readonly int MaxLaunchNum = 5;
		/// <summary>
		/// Every test switch is false and static readonly rather than const, so code guarded by
		/// them compiles without unreachable-code warnings and stays in the build; enabling one
		/// needs only this value changed.
		/// </summary>
		public static readonly bool TestVolumeKey = false;
		public static readonly bool TestVoiceRecgonize = false;
		public static readonly bool TestUnusedToggleColorKey = false;
		public static readonly bool TestWall = false;
		public static readonly bool TestDefaultColorKey = false;
		public static readonly bool TestChannel = false;
		public static readonly bool TestFreeSAT = false;
		public static readonly bool TestDebug = false;
		public static readonly bool TestLayout = false;
		public static readonly bool TestUnusedKeys = false;
		public static readonly bool TestMbr = false;
		public static readonly MbrActivityMode TestMbrActive = MbrActivityMode.Observation;
		public static readonly int MaxSettingListCount = 6;
		public static readonly uint DisplayTimer = 50;
		public static readonly uint GetAllTimer = 60;
		/// <summary>
		/// X and Y shrink while Z stays 1, so a 200 by 100 view scaled by ScaleRate_02 is drawn 40
		/// by 20, by ScaleRate_03 60 by 30, and ScaleRate_1 restores its natural size.
		/// </summary>
		public static readonly Vector3 ScaleRate_02 = new Vector3 (0.2f, 0.2f, 1);
		public static readonly Vector3 ScaleRate_03 = new Vector3 (0.3f, 0.3f, 1);
		public static readonly Vector3 ScaleRate_1 = new Vector3 (1, 1, 1);
		/// <summary>
		/// Each NUI AlphaFunction built from two Vector2 is a cubic Bezier from (0,0) to (1,1) with
		/// these control points, x for elapsed time and y for progress. A control y above 1 makes
		/// progress overshoot: here, at curve parameter 0.5 the point is about (0.26, 1.17), so the
		/// animated value is 17% past its target at about a quarter of the duration before
		/// settling.
		/// </summary>
		public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC = new AlphaFunction (new Vector2 (0.348f, 1.796f), new Vector2 (0.013f, 1.0f));
        /// <summary>
        /// Both control y values lie in 0..1, so progress never overshoots; at parameter 0.5 the
        /// point is about (0.24, 0.5), half the change done in under a quarter of the time.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_BASIC = new AlphaFunction (new Vector2 (0.3f, 0.0f), new Vector2 (0.0f, 1.0f));
        public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC_PRINCIPLE = new AlphaFunction (new Vector2 (0.21f, 2.0f), new Vector2 (0.54f, 1.0f));
        /// <summary>
        /// The second control y of 1.15 overshoots only slightly and late: at parameter 0.8 the
        /// point is about (0.54, 1.01).
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_FOCUS_OUT = new AlphaFunction (new Vector2 (0.26f, 0.6f), new Vector2 (0.0f, 1.15f));
        public static readonly AlphaFunction ALPHAFUNCTION_IN_OUT = new AlphaFunction (new Vector2 (0.21f, 1.61f), new Vector2 (0.55f, 1.17f));
        /// <summary>
        /// A slow start with no overshoot: at parameter 0.5 the point is about (0.58, 0.5), so half
        /// the change is reached only after more than half the time.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_BREATH_IN = new AlphaFunction (new Vector2 (0.5f, 0.0f), new Vector2 (0.7f, 1.0f));
        /// <summary>
        /// Both control y values are 1, giving a fast start: at parameter 0.5 the point is about
        /// (0.28, 0.88).
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_OUT = new AlphaFunction (new Vector2 (0.19f, 1.0f), new Vector2 (0.22f, 1.0f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_BASIC = new AlphaFunction (new Vector2 (0.3f, 0.0f), new Vector2 (0.15f, 1.0f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_OUT = new AlphaFunction (new Vector2 (0.15f, 1.0f), new Vector2 (0.35f, 1.0f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_APPEAR_02 = new AlphaFunction (new Vector2 (0.32f, 1.35f), new Vector2 (0.3f, 1.0f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_ELASTIC = new AlphaFunction (new Vector2 (0.21f, 1.5f), new Vector2 (0.54f, 1.0f));
        /// <summary>
        /// Theme keys given as text; the arrow and channel list backgrounds share one value and the
        /// number and setting list backgrounds another, so editing one value changes both members
        /// of its pair.
        /// </summary>
        public static readonly string ARROW_BG_THEME_VAL = "CC_BG230";
		public static readonly string CHNNAL_LIST_BG_THEME_VAL = "CC_BG230";
		public static readonly string NUM_BG_THEM_VAL = "CC_BG260";
		public static readonly string SETTING_LIST_BG_THEME_VAL = "CC_BG260";
		public static readonly string TOGGLE_BG_THEM_VAL = "CC_BG240";
		/// <summary>
		/// OPTION_INDICATOR_IMG and TOGGLE_COLOR_IMG name the same file. These names are relative,
		/// and only the two *_COLOR_IMG entries include the remote/ folder, so whatever base path
		/// they are joined to must hold that folder.
		/// </summary>
		public static readonly string OPTION_INDICATOR_IMG = "control_icon_indicator_color.svg";
		public static readonly string OPTION_DEFAUTE_IMG = "control_icon_indicator_option.svg";
		public static readonly string NUMBER_INDICATOR_IMG = "control_icon_indicator_number.svg";
		public static readonly string UP_ARROW_IMG = "control_icon_indicator_up.svg";
		public static readonly string DOWN_ARROW_IMG = "control_icon_indicator_down.svg";
		/// <summary>
		/// The .9.png ending marks a nine-patch, which NUI image visuals stretch through the middle
		/// while keeping the borders unscaled.
		/// </summary>
		public static readonly string REMOTE_INPUT_IMG = "control_remote_guide_bg.9.png";
		public static readonly string TOGGLE_GUIDE_IMG = "control_icon_toggle_guide.svg";
		public static readonly string TOGGLE_COLOR_IMG = "control_icon_indicator_color.svg";
		/// <summary>
		/// HIGH_ and LOW_ entries come in pairs naming two art sets for the same role: color,
		/// toggle guide and toggle guide circle each have one file in each set.
		/// </summary>
		public static readonly string HIGH_COLOR_IMG = "remote/control_remote_colorosd_q_mled.svg";
		public static readonly string LOW_COLOR_IMG = "remote/control_remote_colorosd_bu8000.svg";
		public static readonly string NUM_INPUT_BG_IMG = "controlui_input_number_bg.svg";
		public static readonly string HIGH_TOGGLE_BG_GUIDE_IMG = "control_toggle_guide_2_q_mled.svg";
		public static readonly string HIGH_TOGGLE_BG_GUIDE_CIRCLE_IMG = "control_toggle_guide_1_q_mled.svg";
		public static readonly string LOW_TOGGLE_BG_GUIDE_IMG = "control_toggle_guide_2_bu8000.svg";
		public static readonly string LOW_TOGGLE_BG_GUIDE_CIRCLE_IMG = "control_toggle_guide_1_bu8000.svg";
    }
}
