/*
 * Decides which on-screen keypad layout to show and which of its keys to hide, keeping every
 * result in static fields that the rest of the app reads. The launch checks (CheckForceExit,
 * CheckShow, CheckCmd, CheckTouchControl, CheckContex, CheckSkipDone, CheckType) screen the launch
 * arguments, and most of them call EventMgr.Instance.OnExitEvent before returning false. CheckType
 * and CheckContex set realPadType, viewType and isTVMode. DecideKeyLayout then refines them from
 * multi-view, running app, MBR, EPG and TTX state. GetRunningCondtion recomputes the disuse flags,
 * and CheckDisusedKeys reads those flags for each key. Because the later steps read realPadType
 * and viewType, CheckType must run before DecideKeyLayout and GetRunningCondtion.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Application;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Security.CA;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.System.Mbr;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// All members are static, so values persist between launches in the same process. A field that
    /// a given launch path does not write keeps whatever an earlier call left in it.
    /// </summary>
    class KeyPadCheck
    {
        /// <summary>
        /// CheckTypeIsOption scans this list. A type that matches an entry gets E_VIEW_OPTION in
        /// CheckType's second switch and is exempt from the on-screen-remote support exit, so
        /// adding a layout here changes both behaviours.
        /// </summary>
        private static readonly string[] OptionKeyLayouts = new string[] {
            ResourceDef.LayoutS1377,
            ResourceDef.LayoutDirecTVContent,
            ResourceDef.LayoutDirecTVUI,
            ResourceDef.LayoutS3377EPG,
            ResourceDef.LayoutS0775,
            ResourceDef.LayoutC0858,
            ResourceDef.LayoutC2378,
            ResourceDef.LayoutC5248,
            ResourceDef.LayoutC3478,
            ResourceDef.LayoutC5248Content,
            ResourceDef.LayoutC5248UIColor,
            ResourceDef.LayoutC5248UINoColor,
            ResourceDef.LayoutC3478Content,
            ResourceDef.LayoutC3478UI,
            ResourceDef.LayoutTvNOPVRWatching,
            ResourceDef.LayoutTvPVRWatching,
            ResourceDef.LayoutTvPVRRecording,
            ResourceDef.LayoutTvPVRTimeshifting,
            ResourceDef.LayoutTvPlusWatching,
            ResourceDef.LayoutBDQuavilor,
            ResourceDef.LayoutBDOthers,
            ResourceDef.LayoutHTSQuavilor,
            ResourceDef.LayoutHTSOthers,
            ResourceDef.LayoutHDMICec,
            ResourceDef.LayoutMBROPTXbox,
            ResourceDef.LayoutMBROptBDDefault,
            ResourceDef.LayoutMBROptHTSDefault,
            ResourceDef.LayoutMBROPTDefault,
            ResourceDef.LayoutOPTDefault,
            ResourceDef.LayoutEPGOPTDefault,
            ResourceDef.LayoutEPGOptRecord,
            ResourceDef.LayoutEPGOptStop,
            ResourceDef.LayoutEPGOPTAntenna,
            ResourceDef.LayoutMRBOPTDefaultUS,
            ResourceDef.LayoutMBROPTDefaultKR,
            ResourceDef.LayoutMRBOPTDefaultEU,
            ResourceDef.LayoutMRBOPTUHDBDDEFAULT
        };

        static readonly string[] sMBRSourceType = new string[] {"STB", "BD", "HTS", "HTS", "HTS-STB", "HTS-BD", "OTT", "HTS-OTT", ""};
        // 0:DEFAULT, 1:DONE, 2:CONFIRM
        enum SkipDoneType
        {
            /// <summary>
            /// Only CheckSkipDone writes this field. When its argument is null or matches neither
            /// ResourceDef constant, the previous value stays.
            /// </summary>
            SKIP_DONE_DEFAULT = 0,
            SKIP_DONE = 1,
            DONT_SKIP_AND_GENERATE_OK_KEY = 2
        }
        // 1:Black, 2:Metal, 3:White 
        public enum SCColorType
        {
            /// <summary>
            /// GetSCColor returns these values. They start at 1, so default(SCColorType) is zero
            /// and matches no named member.
            /// </summary>
            EColor_Black = 1,
            EColor_Metal = 2,
            EColor_White = 3
        }

        // FullKeypad, PlaybackOsd, OptionOsd 등 Type
        public enum ViewType
        {
            E_VIEW_NONE = 0,
            E_VIEW_NUMBER, 
            E_VIEW_OPTION, 
            E_VIEW_PLAYBACK, 
            E_VIEW_COLOR,
            E_VIEW_SECRET,
            E_VIEW_TUTORIAL,
            E_VIEW_VOLUME,
            E_VIEW_OTHER,
            E_VIEW_CHANNEL
        }
        /// <summary>
        /// SendKPILog picks the category text by position using the KPI event's integer value, so
        /// the order of this array must follow KPIHelper.KPI_EVENT.
        /// </summary>
        private static string[] StrCategoryName = new string[]
        {
            "",
            "Full",
            "Number Pad",
            "Option",
            "Playback",
            "Color",
            "Secret",
            "Tutorial",
            "Volume",
            "Other"
        };
        // Enlarge 모드인지 판단
        static bool isEnlargeModeFlag = false;
        // HighContrast 모드인지 판단
        static bool isHighContrastModeFlag = false;
        // Landscape 모드인지 판단.
        static bool isLandscapeMode = false;
        // TV Mode인지, Other Mode인지 판단 ( ZIGGO에서 사용 )
        static bool isTVMode = true;
        // KPI용 데이터. RF or AV or COMPONENT or HDMI 1 ~ 4
        static string strSourceType = null;
        // skip done
        static SkipDoneType skipDoneType = SkipDoneType.SKIP_DONE_DEFAULT;
        // 지원 가능 Volume key
        static bool isSupportVolumeKey = false;
        /// <summary>
        /// Only the HT branch of DecideKeyLayout's MBR option path writes this field. There, 0
        /// selects LayoutMRBOPTDefaultUS and 2 selects LayoutMBROPTDefaultKR, unless the DTV type
        /// is 1, which takes priority.
        /// </summary>
        static int countryId = 0;
        // 지원 가능 secret key
        static bool isSupportSecret = false;
        // Valsalin 구매자인지 Zattoo 구매자인지. (disused key 숨기려고 사용함)
        static string strValsalin = null;

        /// <background>
        /// Change key type into full keypad when key lock is Off,
        /// So Toggle key must be shown only key lock is On
        /// </background>
        public static bool isSupportTogle123Key = false;
        // 실제 적용되는 layout
        public static string realPadType = null;
        public static string PreRealPadType { get; set; } = null;
        public static string prevRealPadType = null;
        /// <summary>
        /// CheckType sets this first, and DecideKeyLayout may overwrite it in its EPG and TV
        /// branches. IsDisusedKeys and CheckDoneKey read it, so their results depend on that order
        /// of calls.
        /// </summary>
        public static ViewType viewType = ViewType.E_VIEW_NONE;
        public static ViewType prevViewType = ViewType.E_VIEW_NONE;

        /// <summary>
        /// OnAppExitHide sets this to true when it hides the window instead of exiting, and
        /// OnAppShow clears it.
        /// </summary>
        public static bool IsHideSelf { get; set; } = false;
        static bool isCheckMbrKeys = false;
        /// <summary>
        /// Check Funciton List
        /// </summary>
        public static bool IsDisusedBtnCHListKey = false;
        public static bool IsDisusedBtnDTVPlayKey = false;
        public static bool IsDisusedRecondingsKey = false;
        public static bool IsDisuseDoneKey = false;
        public static bool IsDisuseToggleKey = false;
        public static bool IsDisuseVolumeKey = false;
        public static bool IsDisuseSecureKey = false;
        public static bool IsDisuseCIMenuKey = false;
        public static bool IsDisuseSignalInfoKey = false;
        /// <summary>
        /// GetRunningCondtion refreshes this from CheckApi on each call.
        /// </summary>
        public static bool IsSupportWallProduct = false;
        /// <summary>
        /// Nothing in this class assigns this flag, so the TV key home button is hidden only if
        /// another class sets it.
        /// </summary>
        public static bool IsDisusedBtnTVKeyHome = false;
        public static bool IsDisusedBtnTVKeyAntennaKey = false;
        /// <summary>
        /// Only DecideKeyLayout's option branch writes these three flags, and nothing in this class
        /// resets them. A launch that does not reach that branch keeps the values from the previous
        /// launch.
        /// </summary>
        public static bool IsDisusedBtnRecord = false;
        public static bool IsDisusedBtnTimeShift = false;
        public static bool IsDisusedBtnStop = false;
        /// <summary>
        /// Wraps the same field that GetSettingsMode and GetLandScapeMode refresh, so it returns
        /// whichever value was queried last.
        /// </summary>
        public static bool IsLandScapeMode { get => isLandscapeMode; set => isLandscapeMode = value; }
        /// <summary>
        /// OnAppExitHide records this on its long-resident path only. OnAppShow re-shows the window
        /// only when it is true.
        /// </summary>
        public static bool IconifyFlag { get; set; }
        public static int LaunchTimes { get; set; }
        /// <summary>
        ///  Function List
        /// </summary>

        public static bool CheckForceExit(string force_exit)
        {
            if (force_exit == "true")
            {
                CommLogger.Error("force exit, hide other app function-osd!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// LFD products need touch enabled. IWB products need it too, unless they are pen products,
        /// which skip the touch query. Products that are neither pass without any touch check. On
        /// refusal the method requests an exit before returning false.
        /// </summary>
        public static bool CheckTouchControl()
        {
            if (CheckApi.IsSupportLFDProduct())
            {
                if (!CheckApi.IsTouchEnabled())
                {
                    CommLogger.Error("Touch Control is Off, LFD don't support Numberpad.");
                    EventMgr.Instance.OnExitEvent();
                    return false;
                }
            }
            else if (CheckApi.IsSupportIWB())
            {
                if (!CheckApi.IsPenSeeProduct())
                {
                    bool touchEnable = CheckApi.IsTouchEnabled();
                    CommLogger.Debug(String.Format("touchEnable : {0}", touchEnable));
                    if (!touchEnable)
                    {
                        CommLogger.Error("Touch Control is Off, LFD don't support Numberpad.");
                        EventMgr.Instance.OnExitEvent();
                        return false;
                    }
                }
            }
            return true;
        }

        //----------------------------------------------------------------------
        //----Functions for decide the kind of keys---
        //----------------------------------------------------------------------
        public static bool CheckTypeIsOption(string type)
        {
            for (int iKeyType = 0; iKeyType < OptionKeyLayouts.Length; iKeyType++)
            {
                if (type == OptionKeyLayouts[iKeyType])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Uses two switches. The first maps lower-case launch aliases to layout constants and a
        /// view; unknown types pass through unchanged as the layout name. The second switch keys on
        /// the original type, not realPadType, and sets the view for upper-case layout names. For
        /// example, "full" gives LayoutNumDefault and E_VIEW_NUMBER, while "TV_EPG" gives
        /// realPadType "TV_EPG" and E_VIEW_CHANNEL. A null type returns true and changes nothing.
        /// </summary>
        public static bool CheckType(string type,string tts, string launch_mode)
        {
            if (type != null)
            {
                switch (type)
                {
                    case "full":
                        realPadType = ResourceDef.LayoutNumDefault;
                        viewType = ViewType.E_VIEW_NUMBER;
                        break;
                    case "full_epg":
                        realPadType = ResourceDef.LayoutTVEgp;
                        viewType = ViewType.E_VIEW_NUMBER;
                        break;
                    case "number":
                        realPadType = ResourceDef.LayoutNumSpin;
                        viewType = ViewType.E_VIEW_NUMBER;
                        break;
                    case "number_zip":
                        // If tts equals SKIP_TTS, the zip request is served with the PIN layout
                        // instead of the zip layout.
                        if (tts != null && tts == ResourceDef.SKIP_TTS)
                        {
                            realPadType = ResourceDef.LayoutNumPin;
                            viewType = ViewType.E_VIEW_NUMBER;
                        }
                        else
                        {
                            realPadType = ResourceDef.LayoutNumZip;
                            viewType = ViewType.E_VIEW_NUMBER;
                        }
                        break;
                    case "playback":
                        CommLogger.Error(String.Format("AppRuning: {0}, MBR: {1}, ActiveSource: {2}, OTT:{3}", CheckApi.isAppRunning, CheckApi.IsMbrMode(), CheckApi.IsCecHasActiveSource(), CheckApi.IsMBR_OTT_Device()));
                        // The playback OSD is refused when no app is running, MBR is off and CEC
                        // has no active source. It is also refused for an MBR OTT device, whatever
                        // the other three values are.
                        if ((CheckApi.isAppRunning == false && CheckApi.IsMbrMode() == false && CheckApi.IsCecHasActiveSource() == false) || CheckApi.IsMBR_OTT_Device())
                        {
                            CommLogger.Error("Don't Support Playback OSD, App Will Exit!!");
                            EventMgr.Instance.OnExitEvent();
                            return false;
                        }

                        if (MutiView.CheckMutiViewPlayBack() == false)
                        {
                            CommLogger.Error("Don't Support Playback OSD, App Will Exit!!");
                            EventMgr.Instance.OnExitEvent();
                            return false;
                        }
                        // The layout becomes the literal "playback" rather than a ResourceDef
                        // constant.
                        realPadType = "playback";
                        viewType = ViewType.E_VIEW_PLAYBACK;
                        break;
                    // These two playback variants skip the running-state and multi-view checks
                    // that plain "playback" must pass.
                    case "playback_mheg":
                    case "playback_data_service":
                        realPadType = "playback";
                        viewType = ViewType.E_VIEW_PLAYBACK;
                        break;
                    case "NUM_PIN":
                        realPadType = ResourceDef.LayoutNumPin;
                        viewType = ViewType.E_VIEW_NUMBER;
                        break;
                    // Here viewType is left unchanged. Unless the second switch assigns one, it
                    // keeps the value from an earlier call, which is E_VIEW_NONE on the first
                    // call.
                    default:
                        realPadType = type;
                        break;
                }
                CommLogger.Error(String.Format("CheckType: {0} , {1} , {2}", type, realPadType, viewType));
                switch (type)
                {
                    case "NUM_SPIN" :
                    case "NUM_PIN" :
                    case "NUM_IP" :
                    case "NUM_ZIP" :
                    case "NUM_WEB" :
                    case "NUM_DEFAULT" :
                    case "NUM_CH_EDIT" :
                        viewType = ViewType.E_VIEW_NUMBER;
                        break;
                    case "TV_ZAPPING":
                    case "TV_TTX" :
                    case "TV_EPG" :
                    case "MBR_NUM_DEFAULT":
                    case "NUM_DEFAULT_TTX":
                        viewType = ViewType.E_VIEW_CHANNEL;
                        break;
                    case "playback":
                        viewType = ViewType.E_VIEW_PLAYBACK;
                        break;
                    case "color":
                        viewType = ViewType.E_VIEW_COLOR;
                        break;
                    case "volume":
                        viewType = ViewType.E_VIEW_VOLUME;
                        break;
                    case "secret":
                        viewType = ViewType.E_VIEW_SECRET;
                        break;
                    default :
                        // The check uses type, not realPadType, so lower-case aliases such as
                        // "full" never match here and keep the view chosen by the first switch.
                        if (CheckTypeIsOption(type)) {
                        viewType = ViewType.E_VIEW_OPTION;
                        }
                        break;
                }
                CommLogger.Error(String.Format("CheckType: {0} , {1} , {2}", type, realPadType, viewType));

                // A full numeric keypad launched during PNP ends the app.
                if (realPadType != null && realPadType == ResourceDef.LayoutNumDefault)
                {
                    if (CheckApi.CheckDuringPnp())
                    {
                        CommLogger.Error("Cannot support press 123 during PNP, App Will Exit!!");
                        EventMgr.Instance.OnExitEvent();
                        return false;
                    }
                }
                // The on-screen-remote support gate is skipped for the zip layout, for IWB
                // products, and for launch modes that contain "more_key" or equal "color_key" or
                // "init". Otherwise, on a product without on-screen remote support, only option
                // layouts and the "color" type survive. For example, type "number" with a null
                // launch_mode exits on such a product.
                if (realPadType != null && (realPadType != ResourceDef.LayoutNumZip &&
                    CheckApi.IsSupportIWB() == false))
                {
                    bool checkCanShowWebArtNumberKeypad = true;
                    if (launch_mode != null && (
                        launch_mode.Contains("more_key") ||
                        launch_mode == "color_key" ||
                        launch_mode == "init")
                        )
                    {
                        checkCanShowWebArtNumberKeypad = false;
                    }
                    if (checkCanShowWebArtNumberKeypad)
                    {
                        if (CheckApi.CheckSupportOnScreeRemote() == false)
                        {
                            if (CheckTypeIsOption(realPadType) == false && type != "color")
                            {
                                CommLogger.Error("Cannot support Onscreen remote because this product don't support Simple remote control.");
                                EventMgr.Instance.OnExitEvent();
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A null context or "tv" means TV mode unless MBR mode is on. For "other", TV mode applies
        /// only while the EPG state is 1. Any other context requests an exit. When the mode is not
        /// TV, strSourceType is not assigned and keeps its earlier value.
        /// </summary>
        public static bool CheckContex(string context)
        {
            if (context == null || context == "tv")
            {
                if (CheckApi.IsMbrMode())
                {
                    CommLogger.Debug("[MBR] MBR mode is true [MBR]");
                    isTVMode = false;
                }
                else if (CheckApi.GetEPGState() == 1)
                {
                    CommLogger.Debug("[EPG] epg is running [EPG]");
                    isTVMode = true;
                }
                else
                {
                    CommLogger.Debug("[MBR] MBR mode is false [MBR]");
                    isTVMode = true;
                }
            }
            else if (context == "other")
            {
                if (CheckApi.GetEPGState() == 1)
                {
                    isTVMode = true;
                }
                else
                {
                    isTVMode = false;
                }
            }
            else
            {
                CommLogger.Debug("invalid context");
                EventMgr.Instance.OnExitEvent();
                return false;
            }

            if (isTVMode)
            {
                strSourceType = "RF";
            }

            return true;

        }

        /// <summary>
        /// This method returns true for every input. It only maps the two recognised strings onto
        /// skipDoneType and leaves the previous value for anything else.
        /// </summary>
        public static bool CheckSkipDone(string skipdone)
        {
            if (skipdone != null)
            {
                if (skipdone == ResourceDef.SKIP_DONE)
                {
                    skipDoneType = SkipDoneType.SKIP_DONE;
                }
                else if (skipdone == ResourceDef.DONT_SKIP_DONE)
                {
                    skipDoneType = SkipDoneType.DONT_SKIP_AND_GENERATE_OK_KEY;
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts only null or "show". Unlike CheckCmd, it rejects the channel-tune-mode commands
        /// and does not request an exit.
        /// </summary>
        public static bool CheckShow(string cmd)
        {
            CommLogger.Error("CheckShow");
            if (cmd == null || cmd == "show" )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// "hide" writes 0 to both show-state vconf keys before requesting the exit. The two
        /// channel-tune-mode commands pass through here with no action. Null and "show" pass, and
        /// any other value exits.
        /// </summary>
        public static bool CheckCmd(string cmd)
        {
            if (cmd == "hide")
            {
                CommLogger.Error("hide number keypad");
                Vconf.SetInt("memory/function-osd/number_pad_show", 0);
                Vconf.SetInt("memory/function-osd/virtual_remote_show", 0);
                EventMgr.Instance.OnExitEvent();
                return false;
            }
            else if (cmd == "set_channel_tune_mode" || cmd == "unset_channel_tune_mode")
            {
            }
            else if (cmd != null && cmd != "show")
            {
                CommLogger.Error("invalid cmd");
                EventMgr.Instance.OnExitEvent();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the toggle and volume support flags just before IsDisusedKeys, so that call sets
        /// IsDisuseToggleKey and IsDisuseVolumeKey to true. It reads the secret and wall support
        /// values fresh each time. realPadType must be non-null here, because CheckMBRKeysLayout
        /// calls Contains on it, and viewType should already be final.
        /// </summary>
        public static void GetRunningCondtion(string launch_mode)
        {
            CommLogger.Debug("GetRunningCondtion");

            //뜰때 조건에 맞게 지원되면 보여 지게 를 위해 allow 후 필요 없는 키는 disused
            isSupportTogle123Key = false;
            isSupportVolumeKey = false;

            isSupportSecret = CheckApi.IsSupportSecert();
            IsSupportWallProduct = CheckApi.IsSupportWallProduct();

            CommLogger.Debug("GetRunningCondtion");

            IsDisusedKeys();

            CheckMBRKeysLayout();
        }

        /// <summary>
        /// Runs after CheckType and CheckContex. The first block converts PVR option layouts to the
        /// TV key layout. After that, exactly one branch of the else-if chain runs: MHEG/HbbTV in
        /// the viewer, multi-view with another app focused, app running without multi-view, the
        /// tvctx-manager launcher, MBR mode, and finally plain TV or EPG. isMhegHbbtvTTXType is
        /// cleared first, so only the MHEG/HbbTV TTX case leaves it true.
        /// </summary>
        public static void DecideKeyLayout()
        {
            CommLogger.Error(String.Format("----------{0}, {1}------------------", CheckApi.IsMbrMode(), realPadType));
            CheckApi.isMhegHbbtvTTXType = false;
            bool isTtxSupport = CheckApi.IsSupportTTX();
            string strFocusAppId = "";
            // If the lookup throws, the id stays an empty string. The tvctx-manager branch then
            // treats it as neither the EPG nor the PVR player.
            try
            {
                strFocusAppId = AppManagerExtension.GetFocusedAppId();
            }
            catch
            {
                CommLogger.Error("focused appid is null");
            }
            CommLogger.Info(String.Format("viewType {0}, CheckApi.isAppRunning {1},IsMutiView {2}, focusedAppId {3} ", viewType,CheckApi.isAppRunning,MutiView.IsMutiView,strFocusAppId));

            // CI plus 룰은 VP 에서 OSD 없이 쓰는 키가 맞으므로 view type 이 Option 일때만 처리
            // 유럽 지역 CI Plus UK 룰에 따른 처리 ZC5 에서 대응 말고 VP 에서 대응이 맞아 보임
            if (viewType == ViewType.E_VIEW_OPTION && CheckApi.TVKeyAppSupport())
            {
                if (realPadType == ResourceDef.LayoutTvNOPVRWatching)
                {
                    IsDisusedBtnRecord = true;
                    IsDisusedBtnTimeShift = true;
                    IsDisusedBtnStop = true;

                    realPadType = ResourceDef.LayoutTvKey;
                }
                else if (realPadType == ResourceDef.LayoutTvPVRRecording
                    || realPadType == ResourceDef.LayoutTvPVRTimeshifting)
                {
                    IsDisusedBtnRecord = true;
                    IsDisusedBtnTimeShift = true;
                    IsDisusedBtnStop = false;
                    realPadType = ResourceDef.LayoutTvKey;
                }
                else if (realPadType == ResourceDef.LayoutTvPVRWatching)
                {
                    IsDisusedBtnStop = true;
                    IsDisusedBtnRecord = false;
                    IsDisusedBtnTimeShift = false;
                    realPadType = ResourceDef.LayoutTvKey;
                }
            }

            // Applies when MHEG or HbbTV is active and the tv-viewer launched the app, with either
            // no multi-view or focus on the main or sub viewer. Only number views change, and TTX
            // support selects the TTX variant.
            if (CheckApi.CheckMhegOrHbbtv() && AppEntry.Instance.EntryPara.appID == "org.tizen.tv-viewer" && (!MutiView.IsMutiView || (MutiView.IsMutiView && (MutiView.FocusId == "org.tizen.tv-viewer" || MutiView.FocusId == "org.tizen.tv-viewer-sub1"))))
            {
                if (viewType == ViewType.E_VIEW_NUMBER)
                {
                    if(isTtxSupport == true)
                    {
                        CheckApi.isMhegHbbtvTTXType = true;
                        realPadType = ResourceDef.LayoutNumDefaultTtx;
                    }
                    else
                    {
                        realPadType = ResourceDef.LayoutNumDefault;
                    }
                }
            }
            else if (MutiView.IsMutiView && MutiView.FocusId != "org.tizen.tv-viewer" && MutiView.FocusId != "org.tizen.tv-viewer-sub1")
            {
                if (CheckApi.isAppRunning == true)
                {
                    if (viewType != ViewType.E_VIEW_OPTION)
                    {
                        realPadType = ResourceDef.LayoutNumWeb;
                    }
                    else
                    {
                        realPadType = ResourceDef.LayoutOPTDefault;
                    }
                }
                else
                {
                    if (viewType != ViewType.E_VIEW_OPTION)
                    {
                        realPadType = ResourceDef.LayoutNumDefault;
                    }
                    else
                    {
                        realPadType = ResourceDef.LayoutOPTDefault;
                    }
                }
            }
            else if (CheckApi.isAppRunning == true && !MutiView.IsMutiView)
            {
                if (viewType != ViewType.E_VIEW_OPTION)
                {
                    realPadType = ResourceDef.LayoutNumWeb;
                }
                else
                {
                    realPadType = ResourceDef.LayoutOPTDefault;
                }
            }
            else if (AppEntry.Instance.EntryPara.appID == "tvctx-manager" && strFocusAppId != "org.tizen.epg" && strFocusAppId != "org.tizen.pvrplayer")
            {
                CommLogger.Debug(realPadType ?? "");
            }
            else if (CheckApi.IsMbrMode())
            {
                if (realPadType == ResourceDef.LayoutNumDefault)
                {
                    realPadType = ResourceDef.LayoutMbrNumDefault;
                    CommLogger.Debug("[LOAD] MBR Number Mode");
                }
                else if (realPadType == ResourceDef.LayoutMBROPTDefault || realPadType == ResourceDef.LayoutOPTDefault)
                {
                    CommLogger.Debug("[LOAD] MBR Option Mode");
                    // GetMbrActiveMode is queried again for each comparison in this chain, not
                    // read once.
                    if (CheckApi.GetMbrActiveMode() == MbrActivityMode.HT)
                    {
                        countryId = CheckApi.GetCountryId();
                        int nDtvType = CheckApi.GetDtvType();

                        if (nDtvType == 1)
                        {
                            realPadType = ResourceDef.LayoutMRBOPTDefaultEU;
                        }
                        else if (countryId == 0)
                        {
                            realPadType = ResourceDef.LayoutMRBOPTDefaultUS;
                        }
                        else if (countryId == 2)
                        {
                            realPadType = ResourceDef.LayoutMBROPTDefaultKR;
                        }
                        else
                        {
                            realPadType = ResourceDef.LayoutMBROPTDefault;
                        }
                    }
                    else if (CheckApi.GetMbrActiveMode() == MbrActivityMode.ActivityModeOTT || CheckApi.GetMbrActiveMode() == MbrActivityMode.OTT_FG)
                    {
                        realPadType = ResourceDef.LayoutMBROPTXbox;
                    }
                    else if (CheckApi.GetMbrActiveMode() == MbrActivityMode.HT_THIRDPARTY ||
                             CheckApi.GetMbrActiveMode() == MbrActivityMode.HT_NO_CEC ||
                             CheckApi.GetMbrActiveMode() == MbrActivityMode.HT_LINEAR)
                    {
                        realPadType = ResourceDef.LayoutMBROptHTSDefault;
                    }
                    else if (CheckApi.GetMbrActiveMode() == MbrActivityMode.ActivityModeBD)
                    {
                        realPadType = ResourceDef.LayoutMBROptBDDefault;
                    }
                    else
                    {
                        realPadType = ResourceDef.LayoutMBROPTDefault;
                    }
                }
                else
                {
                    CommLogger.Debug(realPadType ?? "");
                }
            }
            else
            {
                if (realPadType == ResourceDef.LayoutNumDefault || realPadType == ResourceDef.LayoutTVEgp)
                {
                    if (CheckApi.GetEPGState() == 1)
                    {
                        //[EPG] epg is running 일때. layoutive type을 TYPE_CHANNEL로 한다.
                        if(isTtxSupport == true)
                        {
                            realPadType = ResourceDef.LayoutTVTtx;
                            viewType = ViewType.E_VIEW_CHANNEL;
                            if (AppEntry.Instance.EntryPara.launch_mode != null && AppEntry.Instance.EntryPara.launch_mode.Contains("display_number"))
                            {
                                viewType = ViewType.E_VIEW_NUMBER;
                            }

                        }
                        else
                        {
                            realPadType = ResourceDef.LayoutTVEgp;
                            viewType = ViewType.E_VIEW_CHANNEL;
                            if (AppEntry.Instance.EntryPara.launch_mode != null && AppEntry.Instance.EntryPara.launch_mode.Contains("display_number"))
                            {
                                viewType = ViewType.E_VIEW_NUMBER;
                            }
                        }
                    }
                    else
                    { 
                        if (isTVMode)
                        {
                            if(isTtxSupport == true)
                            {
                                realPadType = ResourceDef.LayoutTVTtx;
                                viewType = ViewType.E_VIEW_CHANNEL;
                            if (AppEntry.Instance.EntryPara.launch_mode != null && AppEntry.Instance.EntryPara.launch_mode.Contains("display_number"))
                            {
                                viewType = ViewType.E_VIEW_NUMBER;
                            }
                            }
                            else
                            {
                                realPadType = ResourceDef.LayoutTVZapping;
                                viewType = ViewType.E_VIEW_CHANNEL;
                                if (AppEntry.Instance.EntryPara.launch_mode != null && AppEntry.Instance.EntryPara.launch_mode.Contains("display_number"))
                            {
                                viewType = ViewType.E_VIEW_NUMBER;
                            }
                            }
                        }
                        else
                        {
                            //ZIGGO에서 Others에서 실행될 때,. ITTK-1476, attention 메시지 띄우는 requirement는 없음.
                            if(isTtxSupport == true)
                            {
                                realPadType = ResourceDef.LayoutNumDefaultTtx;
                                viewType = ViewType.E_VIEW_CHANNEL;
                                if (AppEntry.Instance.EntryPara.launch_mode != null && AppEntry.Instance.EntryPara.launch_mode.Contains("display_number"))
                            {
                                viewType = ViewType.E_VIEW_NUMBER;
                            }
                            }
                            else
                            {
                                // In this case viewType is not reassigned and keeps the value
                                // CheckType set.
                                realPadType = ResourceDef.LayoutNumDefault;
                            }
                        }
                    }
                }
                else
                {
                    CommLogger.Debug(String.Format("Type is {0}. Selected keypad layout is {1}", viewType, realPadType));
                }
            }
            CommLogger.Debug(String.Format("Type is {0}. Selected keypad layout is {1}", viewType, realPadType));
        }

        public static void SetValForKPI()
        {
        }

        /// <summary>
        /// The event's numeric value indexes StrCategoryName, so it must be in the range 0 to 9. A
        /// null strSourceType or strValsalin is concatenated as an empty string.
        /// </summary>
        public static void SendKPILog(KPIHelper.KPI_EVENT events)
        {
            // A null realPadType becomes an empty string before concatenation. For example, event
            // value 3 with source "RF", a null layout and a null valsalin yields
            // "{category=Option;source_type=RF;layout_type=;valsalin=;hide_type=ETC;done_send_num=Null;timeout_sec=Null}".
            string strPadtype = "";
            if (realPadType != null)
                strPadtype = realPadType;
            string strKpiStream = "{category=" + StrCategoryName[(int)events]
                                + ";source_type=" + strSourceType
                                + ";layout_type=" + strPadtype
                                + ";valsalin=" + strValsalin
                                + ";hide_type=ETC;done_send_num=Null;timeout_sec=Null}";
            CommLogger.Debug(String.Format("SendKPILog:  {0} : {1}", events, strKpiStream));
            KPIHelper.Instance.SendKPILog(events, strKpiStream);
        }

        static void CheckMBRKeysLayout()
        {
            if (realPadType.Contains(ResourceDef.LayoutMBROPTDefault)
                || realPadType == ResourceDef.LayoutS1377
                || realPadType == ResourceDef.LayoutDirecTVContent
                || realPadType == ResourceDef.LayoutDirecTVUI
                || realPadType == ResourceDef.LayoutS3377EPG
                || realPadType == ResourceDef.LayoutS0775
                || realPadType == ResourceDef.LayoutC0858
                || realPadType == ResourceDef.LayoutC2378
                || realPadType == ResourceDef.LayoutMBROPTXbox
                || realPadType == ResourceDef.LayoutMBROptBDDefault
                || realPadType == ResourceDef.LayoutMBROptHTSDefault)
            {
                isCheckMbrKeys = true;
            }
            isCheckMbrKeys = false;
        }

        /// <summary>
        /// The done button is hidden only in the channel view. In every other view it stays, and
        /// any other key gets false here.
        /// </summary>
        static bool CheckDoneKey(string key)
        {
            if (key == ResourceDef.BtnDone)
            {
                if (viewType == ViewType.E_VIEW_CHANNEL)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// A true result means hide the key. TestUnusedKeys shows every key. The checks
        /// short-circuit in this order: the colour-name rule, the MBR key support query, the done
        /// key, then each button paired with its own flag, so the first match decides.
        /// </summary>
        public static bool CheckDisusedKeys(string key)
        {
            if (ResourceDef.TestUnusedKeys == true)
                return false;

            if (CheckDefaultColorKey(key) ||
                CheckMbrKeysDisused(key) ||
                CheckDoneKey(key) ||
                (key == ResourceDef.BtnToggleColor && IsDisuseToggleKey) ||
                (key == ResourceDef.BtnVolume && IsDisuseVolumeKey) ||
                (key == ResourceDef.BtnSecure && IsDisuseSecureKey) ||
                (key == ResourceDef.BtnCIMenue && IsDisuseCIMenuKey) ||
                (key == ResourceDef.BtnSignalInfo && IsDisuseSignalInfoKey) ||
                (key == ResourceDef.BtnRecordings && IsDisusedRecondingsKey) ||
                (key == ResourceDef.BtnDTVPlay && IsDisusedBtnDTVPlayKey) ||
                (key == ResourceDef.BtnChList && IsDisusedBtnCHListKey) ||
                (key == ResourceDef.BtnTVKeyHome && IsDisusedBtnTVKeyHome) ||
                (key == ResourceDef.BtnRecord && IsDisusedBtnRecord) ||
                (key == ResourceDef.BtnTimeShift && IsDisusedBtnTimeShift) ||
                (key == ResourceDef.BtnStop && IsDisusedBtnStop))
            {
                CommLogger.Debug(key + " Disused!!");
                return true;
            }
            return false;
        }

        /// <summary>
        /// With the European model flag set, any key whose name contains RED, BLUE, YELLOW or GREEN
        /// (case-sensitive) is hidden, except the four BtnCColor buttons. On that path, key must
        /// not be null, because Contains is called on it.
        /// </summary>
        static bool CheckDefaultColorKey(string key)
        {
            // 유럽 Germany 국가를 대상으로 시연 하기 위해서 S designed의 LFD에서는 red, green color Key를 disused 한다.
            if (CheckApi.isSupportEuropeanModel)
            {
                if (key != ResourceDef.BtnCColorBlue && key != ResourceDef.BtnCColorGreen && key != ResourceDef.BtnCColorRed && key != ResourceDef.BtnCColorYellow)
                {
                    if (key.Contains("RED")
                        || key.Contains("BLUE")
                        || key.Contains("YELLOW")
                        || key.Contains("GREEN"))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both flags are cleared and then set to true unless the isZigoo flag is true and the
        /// country id is 14. The CI menu and signal info keys therefore show only in that one
        /// combination.
        /// </summary>
        static void CheckDisuseValsalinKey()
        {
            CommLogger.Error("Check Disused ValsalinKey");
            IsDisuseCIMenuKey = false;
            IsDisuseSignalInfoKey = false;
            if (CheckApi.isZigoo == false || (CheckApi.isZigoo && CheckApi.GetCountryId() != 14))
            {
                CommLogger.Error("Disused Valsalin keys!!");
                IsDisuseCIMenuKey = true;
                IsDisuseSignalInfoKey = true;
            }
        }

        /// <summary>
        /// Applies only when MBR is supported and realPadType is one of the listed set-top or MBR
        /// option layouts, or contains LayoutMBROPTDefault. Only six buttons are checked. A KeyMap
        /// code of -1 keeps the key visible, and otherwise the key is hidden when
        /// CheckMBRKeySupport rejects the code.
        /// </summary>
        public static bool CheckMbrKeysDisused(string key)
        {
            CommLogger.Error("==============>>>>> " + realPadType);
            if (Mbr.IsSupported() && realPadType != null &&
                (realPadType.Contains(ResourceDef.LayoutMBROPTDefault)
                || realPadType == ResourceDef.LayoutS1377
                || realPadType == ResourceDef.LayoutDirecTVContent
                || realPadType == ResourceDef.LayoutDirecTVUI
                || realPadType == ResourceDef.LayoutS3377EPG
                || realPadType == ResourceDef.LayoutS0775
                || realPadType == ResourceDef.LayoutC0858
                || realPadType == ResourceDef.LayoutC2378
                || realPadType == ResourceDef.LayoutMBROPTXbox
                || realPadType == ResourceDef.LayoutMBROptBDDefault
                || realPadType == ResourceDef.LayoutMBROptHTSDefault))
            {
                if (key == ResourceDef.BtnInfo
                    || key == ResourceDef.BtnStbRecordings
                    || key == ResourceDef.BtnRecordings
                    || key == ResourceDef.BtnLast
                    || key == ResourceDef.BtnPrevCh
                    || key == ResourceDef.BtnRecall)
                {
                    int nKey = KeyMap.Instance.GetMbrKeyCode(key);
                    if (nKey == -1)
                        return false;
                    if (!CheckApi.CheckMBRKeySupport(nKey))
                    {
                        CommLogger.Error("MBR Key " + key + " Disused!!");
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resets seven flags, then recomputes them. Toggle is hidden when unsupported, or when
        /// supported on a European model in option view, and the test flag forces it hidden.
        /// Recordings needs PVR recordings support, DTV play needs Brazil, and the channel list is
        /// hidden when TvSourceMgr reports Others mode. Because it reads viewType, it must run
        /// after the layout is decided.
        /// </summary>
        static void IsDisusedKeys()
        {
            IsDisuseVolumeKey = false;
            IsDisuseToggleKey = false;
            IsDisuseSecureKey = false;
            IsDisuseDoneKey = false;
            IsDisusedRecondingsKey = false;
            IsDisusedBtnDTVPlayKey = false;
            IsDisusedBtnCHListKey = false;

            // toggle key, volume 은 BHTM 에서 retract 했음. 혼동 없게 해야 함
            CommLogger.Debug(String.Format("m_bSupportToggleKey: {0} , m_bSupportEuropeanModel: {1}", isSupportTogle123Key, CheckApi.isSupportEuropeanModel));
            if (isSupportTogle123Key == true)
            {
                if (CheckApi.isSupportEuropeanModel == true &&
                    (viewType == ViewType.E_VIEW_OPTION))
                { IsDisuseToggleKey = true; }
            }
            else
            {
                IsDisuseToggleKey = true;
            }

            if (isSupportVolumeKey == false)
            {
                IsDisuseVolumeKey = true;
            }
            if (!isSupportSecret)
            {
                CommLogger.Debug(string.Format("m_bSupportSecret : {0}", isSupportSecret));
                IsDisuseSecureKey = true;
            }

            CheckDisuseValsalinKey();

            if (ResourceDef.TestUnusedToggleColorKey == true)
                IsDisuseToggleKey = true;

            if (CheckApi.IsSupportPvrRedordings() == false)
            {
                IsDisusedRecondingsKey = true;
            }

            if (CheckApi.IsBrazil() == false)
            {
                IsDisusedBtnDTVPlayKey = true;
            }

            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.Others)
            {
                IsDisusedBtnCHListKey = true;
            }
        }

        public static SCColorType GetSCColor()
        {
            // The configured integer is cast straight to SCColors. Values outside 0 to 7 match no
            // member and fall to Black. For example, 4 is WALL_MODE and gives Metal, while 6 is
            // WHITE_SERO and gives White.
            SCColors colors = (SCColors)Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/sc_type");

            if (colors == SCColors.SILVER_PREMINUM || colors == SCColors.SILVER_PREMINUM )
            {
                return SCColorType.EColor_Metal;
            }
            else if (colors == SCColors.WALL_MODE)
            {
                return SCColorType.EColor_Metal;
            }
            else if (colors == SCColors.WHITE_LIFESTYLE ||
                     colors == SCColors.WHITE_ECONOMIC ||
                     colors == SCColors.WHITE_SERIF ||
                     colors == SCColors.WHITE_SERO || colors == SCColors.WHITE_SERIF_2018)
            {
                return SCColorType.EColor_White;
            }
            else
            {
                return SCColorType.EColor_Black;
            }
        }

        /// <summary>
        /// GetSCColor's cast relies on these values starting at 0 and increasing by one, so
        /// reordering the members changes the colour picked for a stored value.
        /// </summary>
        enum SCColors
        {
            BLACK_ECONOMIC = 0,
            SILVER_PREMINUM,
            WHITE_LIFESTYLE,
            WHITE_ECONOMIC,
            WALL_MODE,
            WHITE_SERIF,
            WHITE_SERO,
            WHITE_SERIF_2018
        }

        /// <summary>
        /// Takes a snapshot of three display settings. GetEnlargeModeFlag and
        /// GetHighContrastModeFlag return this snapshot, so their results are only as current as
        /// the last call here.
        /// </summary>
        public static void GetSettingsMode()
        {
            isHighContrastModeFlag = CheckApi.IsHighContrastMode();
            isEnlargeModeFlag = CheckApi.IsEnlargeMode();
            isLandscapeMode = CheckApi.IsLandScapeMode();
        }

        /// <summary>
        /// Queries again and overwrites the shared field, so IsLandScapeMode also reflects this
        /// latest value.
        /// </summary>
        public static bool GetLandScapeMode()
        {
            isLandscapeMode = CheckApi.IsLandScapeMode();
            CommLogger.Error(string.Format("=======> {0}", isLandscapeMode));
            return isLandscapeMode;
        }

        // UX요구사항으로 NumberKey 확대 띄움 <sesl4_qt 389 Number 확대 띄우기>
        public static bool GetEnlargeModeFlag()
        {
            return isEnlargeModeFlag;
        }
        // UX요구사항으로 NumberKey HighContrast 띄움 <sesl4_qt 389 Number 확대 띄우기>
        public static bool GetHighContrastModeFlag()
        {
            return isHighContrastModeFlag;
        }

        // app exit 시에 hide로 잠시 숨길지 판단하는 부붂.
        public static bool OnAppExitHide(AppMain App, bool flagIconify)
        {
            if (!CheckApi.IsNeedLongResident())
            {
                CommLogger.Error("DDR Size less than 1.5G, Good Bye");
                App.Exit();
            }
            else
            {
                CommLogger.Error(string.Format("Iconify Flag: {0}", flagIconify));
                IconifyFlag = flagIconify;
                if (!flagIconify)
                {
                    App.Exit();
                }
                else
                {
                    IsHideSelf = true;
                    Window.Instance.Hide();
                    Window.Instance.Lower();
                }
            }
            return flagIconify;
        }
        /// <summary>
        /// Re-shows the window only if the last exit iconified and this launch is not "init".
        /// IsHideSelf is cleared in every case.
        /// </summary>
        public static void OnAppShow()
        {
            if (IconifyFlag && AppEntry.Instance.EntryPara.launch_mode != "init")
            {
                CommLogger.Error("OnAppShow");
                Window.Instance.Activate();
                Window.Instance.Show();
            }
            IsHideSelf = false;
        }
    }
}
