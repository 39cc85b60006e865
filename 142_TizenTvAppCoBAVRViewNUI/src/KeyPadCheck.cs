/*
 * Checks the on-screen remote's launch parameters, then picks the keypad layout and the keys to
 * hide. The Check methods test launch values or device state and return false, usually after
 * raising an exit event, when the pad should not be shown. CheckContex sets the TV-mode flag and
 * CheckType sets ViewTypes.realPadType and viewType. DecideKeyLayout then refines that layout from
 * source, multi-view, MBR and EPG state, and GetRunningCondtion recomputes the DisUseKey flags.
 * CheckDisusedKeys combines those flags with the color, Done and MBR rules to decide, key by key,
 * whether a button is hidden.
 */
using Tizen.TV.Application.Window;
using Tizen.TV.System;
using Tizen.TV.DownloadableApplications;
using System.Collections.Generic;
using Tizen.TV.System.Mbr;
using Tizen.Applications;
using Tizen.TV.Service.ContentService;
using Tizen.TV.Device.Terms;

using Tizen.TV.UIFW.UIConfig;
using VirtualRemoteTextResources;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Holds only static members, so every flag and layout choice made here is shared across the
    /// process and stays until the next check overwrites it.
    /// </summary>
    internal class KeyPadCheck
    {
        /// <summary>
        /// TV-mode flag written by CheckContex and read by DecideKeyLayout to choose a zapping or
        /// TTX pad over the plain number pad; it stays true if CheckContex is never called.
        /// </summary>
        private static bool isTVMode = true;
        /// <summary>
        /// Cleared by GetRunningCondtion; while it is false, IsDisusedKeys hides the volume key.
        /// </summary>
        private static bool isSupportVolumeKey = false;
        /// <summary>
        /// Country id cached by DecideKeyLayout when it picks an MBR option layout for the TV
        /// activity.
        /// </summary>
        private static int countryId = 0;
        /// <summary>
        /// Secret-key support read from CheckApi by GetRunningCondtion; while it is false,
        /// IsDisusedKeys hides the secure key.
        /// </summary>
        private static bool isSupportSecret = false;

        public static NUIApp NuiApp { get; set; } = null;
        /// <summary>
        /// Refreshed from EnviromentCheck by GetSettingsMode and GetLandScapeMode.
        /// </summary>
        public static bool IsLandScapeMode { get; set; } = false;
        public static string PreRealPadType { get; set; } = null;
        public static bool IsSupportDownloadAble { get; set; } = false;

        public static bool IsUpdateMbrKeyCodeSet { get; set; } = false;
        public static int LaunchTimes { get; set; }

        /// <summary>
        /// Color scheme value returned by GetSCColor.
        /// </summary>
        public enum SCColorType 
        {

            EColor_Black = 1,

            EColor_Metal,

            EColor_White,
        }

        private enum SCColors
        {
            BLACK_ECONOMIC = 0,
            SILVER_PREMINUM,
            WHITE_LIFESTYLE,
            WHITE_ECONOMIC,
            WALL_MODE,
            WHITE_SERIF,
            WHITE_SERO,
            WHITE_SERIF_2018
        };

        /// <summary>
        /// Toggle-123 support flag. IsDisusedKeys hides the toggle key when it is false, and when
        /// it is true hides it only for a European model in option view; GetRunningCondtion clears
        /// it before that check.
        /// </summary>
        public static bool isSupportTogle123Key = false;

        private enum SkipDoneType
        {
            SKIP_DONE_DEFAULT = 0,
            SKIP_DONE,
            DONT_SKIP_AND_GENERATE_OK_KEY,
        };

        /// <summary>
        /// Layout names that CheckType treats as option pads: a launch type equal to any entry, and
        /// not caught by an earlier case of the second switch, gets E_VIEW_OPTION. Adding a layout
        /// here makes it an option pad.
        /// </summary>
        private static readonly string[] OptionKeyLayouts =
        {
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
            ResourceDef.LayoutMRBOPTUHDBDDEFAULT,
            ResourceDef.LayoutDish,
            ResourceDef.LayoutATT,
            ResourceDef.LayoutVerizon,
            ResourceDef.LayoutOllehTV_C5248,
            ResourceDef.LayoutOllehTV_C3478,
            ResourceDef.LayoutMbrOptOthers
        };

        /// <summary>
        /// Returns false to stop the launch when force_exit is exactly "true" (case-sensitive),
        /// releasing the direction-key grab first. Any other value, null included, returns true.
        /// </summary>
        public static bool CheckForceExit(string force_exit)
        {
            if (force_exit == "true")
            {
                CommLogger.Error("force exit, hide other app function-osd!");
                KeyMap.Instance.UnGrabDirectionKey();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false and raises an exit event (with argument false, unlike the other checks)
        /// when a touch-dependent product has touch turned off. The LFD test comes first, so an LFD
        /// product never reaches the IWB branch; other products pass.
        /// </summary>
        public static bool CheckTouchControl()
        {

            if (TVProductCheck.IsSupportLFDProduct())
            {
                if (!TVProductCheck.IsTouchEnabled())
                {
                    CommLogger.Error("Touch Control is Off, LFD don't support Numberpad.");
                    EventMgr.Instance.OnExitEvent(false);
                    return false;
                }
            }
            else if(TVProductCheck.IsSupportIWB())
            {
                 // IWB sets that are not PenSee products need touch as well; PenSee products pass
                 // without the touch check.
                 if(! TVProductCheck.IsPenSeeProduct())
                {
                    var touchEnable = TVProductCheck.IsTouchEnabled();
                    CommLogger.Debug($"touchEnable : {touchEnable}");
                    if (!touchEnable)
                    {
                        CommLogger.Error("Touch Control is Off, LFD don't support Numberpad.");
                        EventMgr.Instance.OnExitEvent(false);

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Linear, exact, case-sensitive search of OptionKeyLayouts that returns true on the first
        /// equal entry.
        /// </summary>
        public static bool CheckTypeIsOption(string type)
        {
            for (var i = 0; i < OptionKeyLayouts.Length; i++)
            {
                if (type == OptionKeyLayouts[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps the launch type to ViewTypes.realPadType and ViewTypes.viewType in two passes, then
        /// vetoes unsupported combinations, returning false after an exit event. With a null type
        /// the mapping is skipped, and the earlier realPadType and viewType are checked as they
        /// stand. The PnP test reads the global EntryParameters.launch_mode.
        /// </summary>
        public static bool CheckType(string type, string tts, string launch_mode)
        {
            if (type != null)
            {
                // First pass: short launch aliases become concrete layout names. The default
                // passes the type through as the layout name and leaves viewType for the second
                // pass.
                switch (type)
                {
                    case "SETTING":
                        ViewTypes.realPadType = "SETTING";
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_SETTING;
                        break;
                    case "full":
                        ViewTypes.realPadType = ResourceDef.LayoutNumDefault;
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        break;
                    case "full_epg":
                        ViewTypes.realPadType = ResourceDef.LayoutTVEgp;
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        break;
                    case "number":
                        ViewTypes.realPadType = ResourceDef.LayoutNumSpin;
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        break;
                    case "number_zip":
                        // Example: "number_zip" with tts equal to ResourceDef.SKIP_TTS yields
                        // LayoutNumPin; with any other or null tts it yields LayoutNumZip. Both
                        // become number views.
                        if (tts != null && tts == ResourceDef.SKIP_TTS)
                        {
                            ViewTypes.realPadType = ResourceDef.LayoutNumPin;
                        }
                        else
                        {
                            ViewTypes.realPadType = ResourceDef.LayoutNumZip;
                        }

                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        break;
                    case "playback":
                        CommLogger.Error($"MBR: {MbrCheck.IsMbrMode()}, ActiveSource: {MbrCheck.IsCecHasActiveSource()}, OTT:{MbrCheck.IsMbrOttDevice()}");
                        // Playback needs a running MHEG app, MBR mode or an active CEC source,
                        // with no MBR OTT device, and must also pass the multi-view playback
                        // check; otherwise the app exits.
                        if ((!(SourceCheck.IsMhegRunning() || MbrCheck.IsMbrMode() || MbrCheck.IsCecHasActiveSource())) || MbrCheck.IsMbrOttDevice())
                        {
                            CommLogger.Error("Don't Support Playback OSD, App Will Exit!!");
                            EventMgr.Instance.OnExitEvent(true);
                            return false;
                        }
                        if (!MutiView.CheckMutiViewPlayBack())
                        {
                            CommLogger.Error("Don't Support Playback OSD, App Will Exit!!");
                            EventMgr.Instance.OnExitEvent(true);
                            return false;
                        }
                        ViewTypes.realPadType = "playback";
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_PLAYBACK;
                        break;
                    // These two variants map to the same playback pad without the source checks
                    // above.
                    case "playback_mheg":
                    case "playback_data_service":
                        ViewTypes.realPadType = "playback";
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_PLAYBACK;
                        break;
                    case "NUM_PIN":
                        ViewTypes.realPadType = ResourceDef.LayoutNumPin;
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        break;
                    default:
                        ViewTypes.realPadType = type;
                        break;
                }

                CommLogger.Error($"CheckType: {type} , {ViewTypes.realPadType} , {ViewTypes.viewType}");
                // Second pass switches on the raw type, not the mapped layout, so it catches
                // callers that pass layout names directly. Example: "color" falls to the first
                // default (realPadType "color") and here becomes E_VIEW_COLOR. Aliases not listed
                // here fall to the option test.
                switch (type)
                {
                    case "NUM_SPIN":
                    case "NUM_PIN":
                    case "NUM_IP":
                    case "NUM_ZIP":
                    case "NUM_WEB":
                    case "NUM_DEFAULT":
                    case "NUM_CH_EDIT":
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        break;
                    case "TV_ZAPPING":
                    case "TV_TTX":
                    case "TV_EPG":
                    case "MBR_NUM_DEFAULT":
                    case "NUM_DEFAULT_TTX":
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        break;
                    case "playback":
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_PLAYBACK;
                        break;
                    case "color":
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_COLOR;
                        break;
                    case "secret":
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_SECRET;
                        break;
                    default:
                        // An unlisted type keeps the viewType it already has unless it names an
                        // option layout.
                        if (CheckTypeIsOption(type))
                        {
                            ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_OPTION;
                        }

                        break;
                }

                CommLogger.Error($"CheckType: {type} , {ViewTypes.realPadType} , {ViewTypes.viewType}");
                // The default number pad cannot open during PnP unless the launch mode is "init".
                if (ViewTypes.realPadType == ResourceDef.LayoutNumDefault && EntryParameters.launch_mode != "init")
                {
                    if (CheckApi.CheckDuringPnp())
                    {
                        CommLogger.Error("Cannot support press 123 during PNP, App Will Exit!!");
                        EventMgr.Instance.OnExitEvent(true);
                        return false;
                    }
                }
            }

            CommLogger.Error($"CheckType: {type} , {ViewTypes.realPadType} , {ViewTypes.viewType}");
            // A color pad needs either separated or combined color keys; with neither, the app
            // exits.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR
                && !TVProductCheck.HasSeparatedColorKey()
                && !TVProductCheck.HasCombinedColorKey())
            {
                CommLogger.Error("Cannot support Onscreen remote because Luxo don't support color pad!");
                EventMgr.Instance.OnExitEvent(true);
                return false;
            }

            // An exception from the option-transfer check is logged and swallowed, and the method
            // still returns true.
            try
            {
                CommLogger.Error($"CheckType: {type} , {ViewTypes.realPadType} , {ViewTypes.viewType}");
                // On sets with color keys, the app exits when KeyPadMemory reports that the option
                // must be transferred for this layout and view.
                if ((TVProductCheck.HasSeparatedColorKey() || TVProductCheck.HasCombinedColorKey()) && KeyPadMemory.CheckTransferOption(ViewTypes.realPadType, ViewTypes.viewType))
                {
                    CommLogger.Error("Need Send Option Key again.");
                    EventMgr.Instance.OnExitEvent(true);
                    return false;
                }

                CommLogger.Error($"CheckType: {type} , {ViewTypes.realPadType} , {ViewTypes.viewType}");
            }
            catch (System.Exception ex)
            {
                CommLogger.Error($"Fail to Get PreferenceLoc:{ex}");
            }

            CommLogger.Error($"CheckType: {type} , {ViewTypes.realPadType} , {ViewTypes.viewType}");

            return true;
        }

        /// <summary>
        /// Sets isTVMode from the launch context. Null or "tv" gives false only in MBR mode and
        /// true otherwise; the EPG branch differs only in its log. "other" gives true only while
        /// the EPG state is 1. Any other value raises an exit event and returns false, leaving
        /// isTVMode unchanged.
        /// </summary>
        public static bool CheckContex(string context)
        {
            if (context == null || context == "tv")
            {
                if (MbrCheck.IsMbrMode())
                {
                    CommLogger.Debug("[MBR] MBR mode is true [MBR]");
                    isTVMode = false;
                }
                else if (EnviromentCheck.GetEPGState() == 1)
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
                if (EnviromentCheck.GetEPGState() == 1)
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
                EventMgr.Instance.OnExitEvent(true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles the show/hide command. Null and "show" return true; any value other than "hide"
        /// exits and returns false.
        /// </summary>
        public static bool CheckCmd(string cmd)
        {
            if (cmd == "hide")
            {
                // During a "menu_exit" launch, a hide is ignored for any non-empty pad type except
                // the PIN and IP number pads, which still hide.
                if (EntryParameters.launch_mode == "menu_exit"
                    && !string.IsNullOrEmpty(EntryParameters.type)
                    && EntryParameters.type != ResourceDef.LayoutNumPin
                    && EntryParameters.type != ResourceDef.LayoutNumIp)
                {
                    CommLogger.Error("launch mode is menu_exit. don't exit!");
                    return true;
                }

                // Hide path: drop focus, mark the app hidden, clear both show flags in vconf and
                // the pad-show flag, raise the exit event, then delete the stored keys. Returns
                // false like the other exit paths.
                CommLogger.Error("hide number keypad");
                BtnFocMgr.Instance.killFocus(true);
                AppStates.OnAppHide(AppEntry.Instance.App);
                Tizen.TV.System.Vconf.SetIntAsync("memory/function-osd/number_pad_show", 0);
                Tizen.TV.System.Vconf.SetIntAsync("memory/function-osd/virtual_remote_show", 0);
                CheckApi.SetPadShowVconf(0);
                EventMgr.Instance.OnExitEvent(true, true);
                // Stored keys are removed for the number, option and setting pads, each store
                // named by CheckApi.GetFileType.
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_NUMBER), true);
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_OPTION), true);
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_SETTING), true);
                return false;
            }

            if (cmd != null && cmd != "show")
            {
                CommLogger.Error("invalid cmd");
                EventMgr.Instance.OnExitEvent(true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the key-support flags and recomputes the DisUseKey flags through IsDisusedKeys.
        /// Because the toggle and volume flags are cleared just before, this path hides the toggle
        /// and volume keys. IsDisusedKeys reads ViewTypes.viewType, so call this after CheckType
        /// has set it.
        /// </summary>
        public static void GetRunningCondtion(string launch_mode)
        {
            CommLogger.Debug("GetRunningCondtion");
            isSupportTogle123Key = false;
            isSupportVolumeKey = false;
            isSupportSecret = CheckApi.IsSupportSecert();

            CommLogger.Debug("GetRunningCondtion");
            IsDisusedKeys();
        }

        /// <summary>
        /// Refines ViewTypes.realPadType, and sometimes viewType, from runtime state after
        /// CheckType. A TV-key remap runs first. Then the first matching branch wins: MHEG/HbbTV on
        /// the TV viewer, multi-view focus on another app, a running app, the context manager, an
        /// HDMI source with MBR, and finally the plain TV and EPG number pads. Reads isTVMode, so
        /// CheckContex should run first.
        /// </summary>
        public static void DecideKeyLayout()
        {
            CommLogger.Error($"----------{MbrCheck.IsMbrMode()}, {ViewTypes.realPadType}------------------");
            // Cleared on each call; only the MHEG/HbbTV TTX branch sets it again.
            CheckApi.isMhegHbbtvTTXType = false;
            var supportTTX = EnviromentCheck.IsSupportTTX();

            var focusedAppId = CheckApi.CurrentFullAppId;
            CommLogger.Info(
                $"viewType {ViewTypes.viewType}, CheckApi.isAppRunning {CheckApi.isAppRunning}," +
                $"IsMutiView {MutiView.IsMutiView}, focusedAppId {focusedAppId} ");

            // With TV-key app support, the three PVR option layouts collapse to LayoutTvKey, and
            // each state hides different buttons. No-PVR watching hides record, timeshift and
            // stop. Recording or timeshifting hides record and timeshift but keeps stop. PVR
            // watching hides only stop.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION && CheckApi.TVKeyAppSupport())
            {
                if (ViewTypes.realPadType == ResourceDef.LayoutTvNOPVRWatching)
                {
                    DisUseKey.IsDisusedBtnRecord = true;
                    DisUseKey.IsDisusedBtnTimeShift = true;
                    DisUseKey.IsDisusedBtnStop = true;
                    ViewTypes.realPadType = ResourceDef.LayoutTvKey;
                }
                else if (ViewTypes.realPadType == ResourceDef.LayoutTvPVRRecording ||
                         ViewTypes.realPadType == ResourceDef.LayoutTvPVRTimeshifting)
                {
                    DisUseKey.IsDisusedBtnRecord = true;
                    DisUseKey.IsDisusedBtnTimeShift = true;
                    DisUseKey.IsDisusedBtnStop = false;
                    ViewTypes.realPadType = ResourceDef.LayoutTvKey;
                }
                else if (ViewTypes.realPadType == ResourceDef.LayoutTvPVRWatching)
                {
                    DisUseKey.IsDisusedBtnStop = true;
                    DisUseKey.IsDisusedBtnRecord = false;
                    DisUseKey.IsDisusedBtnTimeShift = false;
                    ViewTypes.realPadType = ResourceDef.LayoutTvKey;
                }
            }

            // MHEG or HbbTV on the TV viewer, unless multi-view focus is on another app: a number
            // view becomes the TTX pad when TTX is supported, else the default number pad. Other
            // views keep their layout.
            if (SourceCheck.CheckMhegOrHbbtv() &&
                    EntryParameters.appID == "org.tizen.tv-viewer" &&
                    (!MutiView.IsMutiView || (MutiView.IsMutiView && (MutiView.FocusId == "org.tizen.tv-viewer" ||MutiView.FocusId == "org.tizen.tv-viewer-sub1"))))

            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    if (supportTTX)
                    {
                        CheckApi.isMhegHbbtvTTXType = true;
                        ViewTypes.realPadType = ResourceDef.LayoutTVTtx;
                    }
                    else
                    {
                        ViewTypes.realPadType = ResourceDef.LayoutNumDefault;
                    }
                }
            }
            else if (MutiView.IsMutiView && MutiView.FocusId != "org.tizen.tv-viewer" &&
                     MutiView.FocusId != "org.tizen.tv-viewer-sub1")
            {
                if (CheckApi.isAppRunning)
                {
                    if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
                    {
                        ViewTypes.realPadType = ResourceDef.LayoutNumWeb;
                    }
                    else
                    {
                        ViewTypes.realPadType = ResourceDef.LayoutOPTDefault;
                    }
                }
                else
                {
                    if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
                    {
                        ViewTypes.realPadType = ResourceDef.LayoutNumDefault;
                    }
                    else
                    {
                        ViewTypes.realPadType = ResourceDef.LayoutOPTDefault;
                    }
                }
            }
            else if (CheckApi.isAppRunning && !MutiView.IsMutiView)
            {
                if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    ViewTypes.realPadType = ResourceDef.LayoutNumWeb;
                }
                else
                {
                    ViewTypes.realPadType = ResourceDef.LayoutOPTDefault;
                }
            }
            else if (EntryParameters.appID == "tvctx-manager" && focusedAppId != "org.tizen.epg" && focusedAppId != "org.tizen.pvrplayer")
            {
                CommLogger.Debug(ViewTypes.realPadType ?? "");
            }
            else if ((SourceCheck.GetSourceType()?.Contains("SOURCE_TYPE_HDMI") ?? false)
                     && Mbr.IsSupported())
            {
                if (ViewTypes.realPadType == ResourceDef.LayoutNumDefault)
                {
                    if (MbrCheck.IsMbrMode())
                    {
                        ViewTypes.realPadType = ResourceDef.LayoutMbrNumDefault;
                        CommLogger.Debug("[LOAD] MBR Number Mode");
                    }
                    CommLogger.Debug(ViewTypes.realPadType ?? "");
                }
                else if (MbrCheck.IsMbrMode())
                {
                    if (ViewTypes.realPadType == ResourceDef.LayoutMBROPTDefault ||
                             ViewTypes.realPadType == ResourceDef.LayoutOPTDefault)
                    {
                        CommLogger.Debug("[LOAD] MBR Option Mode");
                        // TV activity: cable DTV is tested before the country, so a cable set in
                        // the US still gets the EU pad. Otherwise the US, Korea or MBR default pad
                        // applies.
                        if (MbrCheck.GetMbrActiveMode() == MbrActivityMode.Tv)
                        {
                            countryId = EnviromentCheck.GetCountryId();
                            var dtvType = EnviromentCheck.GetDtvType();
                            if (dtvType == (int)DTVType.DTV_CABLE)
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMRBOPTDefaultEU;
                            }
                            else if (countryId == (int)CountryId.US)
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMRBOPTDefaultUS;
                            }
                            else if (countryId == (int)CountryId.KOR)
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMBROPTDefaultKR;
                            }
                            else
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMBROPTDefault;
                            }
                        }
                        else
                        {
                            // Other activities: game types get LayoutMBROPTXbox, HTML, audio and
                            // O2Ir get the HTS pad, video player gets the BD pad, and anything
                            // else gets the MBR default.
                            if (MbrCheck.GetMbrActiveMode() == MbrActivityMode.Game ||
                                MbrCheck.GetMbrActiveMode() == MbrActivityMode.VideoGame)
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMBROPTXbox;
                            }
                            else if (MbrCheck.GetMbrActiveMode() == MbrActivityMode.Html ||
                                     MbrCheck.GetMbrActiveMode() == MbrActivityMode.Audio ||
                                     MbrCheck.GetMbrActiveMode() == MbrActivityMode.O2Ir)
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMBROptHTSDefault;
                            }
                            else if (MbrCheck.GetMbrActiveMode() == MbrActivityMode.VideoPlayer)
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMBROptBDDefault;
                            }
                            else
                            {
                                ViewTypes.realPadType = ResourceDef.LayoutMBROPTDefault;
                            }
                        }
                    }
                }
                else
                {
                    CommLogger.Debug(ViewTypes.realPadType ?? "");
                }
            }
            else
            {
                // Fallback for the default number and EPG pads. EPG state 1 forces the EPG pad. A
                // "color2pads" launch keeps the default number pad and returns early, skipping the
                // final log. In TV mode the TTX or zapping pad is used; outside TV mode, TTX
                // support gives the channel-view TTX pad, else the default number pad.
                if ((ViewTypes.realPadType == ResourceDef.LayoutNumDefault)
                    || (ViewTypes.realPadType == ResourceDef.LayoutTVEgp))
                {
                    if (EnviromentCheck.GetEPGState() == 1)
                    {
                        ViewTypes.realPadType = ResourceDef.LayoutTVEgp;
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                    }
                    else if ((ViewTypes.realPadType == ResourceDef.LayoutNumDefault)
                             && (EntryParameters.launch_mode == "color2pads"))
                    {
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        return;
                    }
                    else if (isTVMode)
                    {
                        if (supportTTX)
                        {
                            ViewTypes.realPadType = ResourceDef.LayoutTVTtx;
                            ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        }
                        else
                        {
                            ViewTypes.realPadType = ResourceDef.LayoutTVZapping;
                            ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        }
                    }
                    else
                    {
                        if (supportTTX)
                        {
                            ViewTypes.realPadType = ResourceDef.LayoutNumDefaultTtx;
                            ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_CHANNEL;
                            // A launch mode containing "display_number" keeps the TTX pad but
                            // shows it as a number view, which also keeps the Done key
                            // (CheckDoneKey hides it only in channel view).
                            if (EntryParameters.launch_mode?.Contains("display_number")==true)
                            {
                                ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                            }
                        }
                        else
                        {
                            ViewTypes.realPadType = ResourceDef.LayoutNumDefault;
                        }
                    }
                }
                else
                {
                    CommLogger.Debug(string.Format("Type is {0}. Selected keypad layout is {1}", ViewTypes.viewType,ViewTypes.realPadType));
                }
            }
            CommLogger.Debug(string.Format("Type is {0}. Selected keypad layout is {1}", ViewTypes.viewType, ViewTypes.realPadType));
        }

        /// <summary>
        /// Returns true when the key should be hidden, and the test flag ResourceDef.TestUnusedKeys
        /// shows every key. Otherwise the key is hidden by the default-color rule, the MBR rule,
        /// the channel-view Done rule or its own DisUseKey flag. Evaluation stops at the first
        /// match, so the MBR query runs only for keys the color rule keeps.
        /// </summary>
        public static bool CheckDisusedKeys(string key, bool isDownloadAble = false)
        {
            if (ResourceDef.TestUnusedKeys)
            {
                return false;
            }

            if (CheckDefaultColorKey(key) || CheckMbrKeysDisused(key, isDownloadAble)
                                          || CheckDoneKey(key) ||
                                          (key == ResourceDef.BtnToggleColor && DisUseKey.IsDisuseToggleKey)
                                          || (key == ResourceDef.BtnVolume && DisUseKey.IsDisuseVolumeKey)
                                          || (key == ResourceDef.BtnSecure && DisUseKey.IsDisuseSecureKey)
                                          || (key == ResourceDef.BtnRecordings && DisUseKey.IsDisusedRecondingsKey)
                                          || (key == ResourceDef.BtnDTVPlay && DisUseKey.IsDisusedBtnDTVPlayKey)
                                          || (key == ResourceDef.BtnChList && DisUseKey.IsDisusedBtnCHListKey)
                                          || (key == ResourceDef.BtnCIMenue && DisUseKey.IsDisuseCIMenuKey)
                                          || (key == ResourceDef.BtnSignalInfo && DisUseKey.IsDisuseSignalInfoKey)
                                          || (key == ResourceDef.BtnTVKeyHome && DisUseKey.IsDisusedBtnTVKeyHome)
                                          || (key == ResourceDef.BtnRecord && DisUseKey.IsDisusedBtnRecord)
                                          || (key == ResourceDef.BtnTimeShift && DisUseKey.IsDisusedBtnTimeShift)
                                          || (key == ResourceDef.BtnStop && DisUseKey.IsDisusedBtnStop)
                                          || (key == ResourceDef.BtnSchedultManger && DisUseKey.IsDisusedBtnScheculeManger)
                                          || (key == ResourceDef.BtnPlayBack && DisUseKey.IsDisusedBtnPlayBack)
                                          )
            {
                CommLogger.Debug(key + " Disused!!");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when MBR does not support a key. On MBR-capable sets with a
        /// non-downloadable pad, the listed set-top and MBR option layouts qualify, three of them
        /// by substring and the rest exactly. For those layouts, only the info, recordings, record,
        /// last, previous-channel and recall keys are checked. A key with no MBR code (-1) is kept.
        /// </summary>
        public static bool CheckMbrKeysDisused(string key, bool isDownLoadAble = false)
        {
            // The Xbox pad on European models, or on sets with separated color keys, skips all MBR
            // checks.
            if (ViewTypes.realPadType == ResourceDef.LayoutMBROPTXbox
                && (CheckApi.isSupportEuropeanModel || TVProductCheck.HasSeparatedColorKey()))
            {
                CommLogger.Error("MBR_OPT_XBOX has only five keys , do not check disuse");
                return false;
            }

            if (Mbr.IsSupported() && !isDownLoadAble && ViewTypes.realPadType != null
                                  && ((ViewTypes.realPadType.Contains(ResourceDef.LayoutMBROPTDefault)
                                       || ViewTypes.realPadType.Contains(ResourceDef.LayoutC5248)
                                       || ViewTypes.realPadType.Contains(ResourceDef.LayoutC3478)
                                       || ViewTypes.realPadType == ResourceDef.LayoutS1377
                                       || ViewTypes.realPadType == ResourceDef.LayoutC2378
                                       || ViewTypes.realPadType == ResourceDef.LayoutDirecTVContent
                                       || ViewTypes.realPadType == ResourceDef.LayoutDirecTVUI
                                       || ViewTypes.realPadType == ResourceDef.LayoutS3377EPG
                                       || ViewTypes.realPadType == ResourceDef.LayoutS0775
                                       || ViewTypes.realPadType == ResourceDef.LayoutC0858
                                       || ViewTypes.realPadType == ResourceDef.LayoutMBROPTXbox
                                       || ViewTypes.realPadType == ResourceDef.LayoutMBROptBDDefault
                                       || ViewTypes.realPadType == ResourceDef.LayoutMBROptHTSDefault
                                       || ViewTypes.realPadType == ResourceDef.LayoutATT
                                       || ViewTypes.realPadType == ResourceDef.LayoutDish
                                       || ViewTypes.realPadType == ResourceDef.LayoutVerizon
                                       || ViewTypes.realPadType == ResourceDef.LayoutOllehTV_C5248
                                       || ViewTypes.realPadType == ResourceDef.LayoutOllehTV_C3478
                                       )
                                  || ViewTypes.realPadType == ResourceDef.LayoutMbrOptOthers))
            {

                if ((key == ResourceDef.BtnInfo) || (key == ResourceDef.BtnStbRecordings)
                                                     || (key == ResourceDef.BtnRecordings)
                                                     || (key == ResourceDef.BtnRecord)
                                                     || (key == ResourceDef.BtnLast)
                                                     || (key == ResourceDef.BtnPrevCh)
                                                     || (key == ResourceDef.BtnRecall))
                {
                    var mbrKeyCode = KeyMap.Instance.GetMbrKeyCode(key);
                    if (mbrKeyCode == -1)
                    {
                        return false;
                    }

                    if (!MbrCheck.CheckMBRKeySupport(mbrKeyCode))
                    {
                        CommLogger.Error("MBR Key " + key + " Disused!!");
                        return true;
                    }
                }
            }
            else if (isDownLoadAble)
            {
                CommLogger.Error("--------------------------------------------");
                var mbrKeyCode = KeyMap.Instance.GetMbrKeyCode(key);
                if (mbrKeyCode == -1)
                {
                    return false;
                }

                if (!MbrCheck.CheckMBRKeySupport(mbrKeyCode))
                {
                    CommLogger.Error("MBR Key " + key + " Disused!!");
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Returns EColor_Black on every call, without reading any state.
        /// </summary>
        public static SCColorType GetSCColor()
        {

            return SCColorType.EColor_Black;


        }

        /// <summary>
        /// Refreshes IsLandScapeMode without returning it; GetLandScapeMode does the same and also
        /// logs and returns the value.
        /// </summary>
        public static void GetSettingsMode()
        {
            IsLandScapeMode = EnviromentCheck.IsLandScapeMode();
        }

        public static bool GetLandScapeMode()
        {
            IsLandScapeMode = EnviromentCheck.IsLandScapeMode();
            CommLogger.Error($"=======> {IsLandScapeMode}");
            return IsLandScapeMode;
        }

        /// <summary>
        /// The Done key is hidden only in E_VIEW_CHANNEL, which DecideKeyLayout sets for the TTX
        /// pad outside TV mode.
        /// </summary>
        private static bool CheckDoneKey(string key)
        {
            if (key == ResourceDef.BtnDone && ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// When default color mode or separated color keys apply, any key whose name contains RED,
        /// BLUE, YELLOW or GREEN (case-sensitive) is hidden, except the four BtnCColor keys.
        /// Example: BtnCColorRed stays, while any other key containing RED is hidden.
        /// </summary>
        private static bool CheckDefaultColorKey(string key)
        {
            if (CheckApi.isSupportDefaultColorMode || TVProductCheck.HasSeparatedColorKey())
            {
                if ((key != ResourceDef.BtnCColorBlue) && (key != ResourceDef.BtnCColorGreen)
                                                       && (key != ResourceDef.BtnCColorRed) &&
                                                       (key != ResourceDef.BtnCColorYellow)
                                                       && (key.Contains("RED") || key.Contains("BLUE") ||
                                                            key.Contains("YELLOW") || key.Contains("GREEN")))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets most hide flags and then sets them again. The CI menu, signal info, record,
        /// timeshift, stop and TV-key home flags are not reset here; the Valsalin check and
        /// DecideKeyLayout own them.
        /// </summary>
        private static void IsDisusedKeys()
        {
            DisUseKey.IsDisuseVolumeKey = false;
            DisUseKey.IsDisuseToggleKey = false;
            DisUseKey.IsDisuseSecureKey = false;
            DisUseKey.IsDisuseDoneKey = false;
            DisUseKey.IsDisusedRecondingsKey = false;
            DisUseKey.IsDisusedBtnDTVPlayKey = false;
            DisUseKey.IsDisusedBtnCHListKey = false;
            DisUseKey.IsDisusedBtnScheculeManger = false;
            DisUseKey.IsDisusedBtnPlayBack = false;
            CommLogger.Debug(
                $"m_bSupportToggleKey: {isSupportTogle123Key} , m_bSupportEuropeanModel: {CheckApi.isSupportEuropeanModel}");
            // Toggle key: hidden when toggle-123 is unsupported; when it is supported, hidden only
            // for a European model in option view.
            if (isSupportTogle123Key)
            {
                if (CheckApi.isSupportEuropeanModel && ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    DisUseKey.IsDisuseToggleKey = true;
                }
            }
            else
            {
                DisUseKey.IsDisuseToggleKey = true;
            }

            // B2B products and retail mode hide the schedule-manager key.
            if (TVProductCheck.IsB2BSupport() || EnviromentCheck.IsRetailMode())
            {
                DisUseKey.IsDisusedBtnScheculeManger = true;
            }

            if (!isSupportVolumeKey)
            {
                DisUseKey.IsDisuseVolumeKey = true;
            }

            if (!isSupportSecret)
            {
                DisUseKey.IsDisuseSecureKey = true;
            }

            if (ResourceDef.TestUnusedToggleColorKey)
            {
                DisUseKey.IsDisuseToggleKey = true;
            }

            if (!CheckApi.IsSupportPvrRedordings())
            {
                DisUseKey.IsDisusedRecondingsKey = true;
            }

            if (!EnviromentCheck.IsBrazil())
            {
                DisUseKey.IsDisusedBtnDTVPlayKey = true;
            }

            // The channel-list key is hidden whenever the TV source mode is Others.
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.Others)
            {
                DisUseKey.IsDisusedBtnCHListKey = true;
            }

            // Runs after the flags above and before the playback rule; it sets the CI menu and
            // signal info flags only in option view.
            CheckDisuseValsalinKey();

            // Playback key: shown only on AOT models that have a running app, MBR mode or an
            // active CEC source, no MBR OTT device, and multi-view approval. This mirrors the
            // playback launch check in CheckType, which tests a running MHEG app where this tests
            // CheckApi.isAppRunning.
            if (!TVProductCheck.IsAOTModel())
            {
                DisUseKey.IsDisusedBtnPlayBack = true;
            }
            else
            {
                if ((!(CheckApi.isAppRunning || MbrCheck.IsMbrMode() || MbrCheck.IsCecHasActiveSource())) || MbrCheck.IsMbrOttDevice())
                {
                    DisUseKey.IsDisusedBtnPlayBack = true;
                }
                else
                {
                    if (!MutiView.CheckMutiViewPlayBack())
                    {
                        DisUseKey.IsDisusedBtnPlayBack = true;
                    }
                }
            }
        }

        private static void CheckDisuseValsalinKey()
        {
            CommLogger.Error("Check Disused ValsalinKey");
            // Outside option view, the CI menu and signal info flags keep their previous values.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
            {
                return;
            }

            DisUseKey.IsDisuseCIMenuKey = false;
            DisUseKey.IsDisuseSignalInfoKey = false;
            // Waits for the Valsalin check thread, if one was started, before reading IsValsalinDTV. The
            // call blocks until that thread ends.
            WorkThread.valsalinCheckThread?.Join();

            // Both keys are shown only when the country is Valsalin and the set is a Valsalin DTV.
            if (EnviromentCheck.GetCountryId() != (int) CountryId.VALSALIN || !TVProductCheck.IsValsalinDTV)
            {
                CommLogger.Error("Disused Valsalin keys!!");
                DisUseKey.IsDisuseCIMenuKey = true;
                DisUseKey.IsDisuseSignalInfoKey = true;
            }

            CommLogger.Error("Check Disused ValsalinKey END");
        }
    }


}
