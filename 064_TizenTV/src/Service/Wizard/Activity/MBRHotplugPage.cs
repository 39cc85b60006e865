/*
 * Runs a wizard page that auto-detects devices plugged into six HDMI ports and picks the input to
 * switch to when detection ends. OnPrepare resets the static state. It marks each port STARTED or
 * NOT_PLUGGED from device-detector and system vconf keys, and builds one SourceLayout per live
 * port. OnShow opens the m_bCurrentPage gate and starts the scan. Port vconf notifications and MBR
 * service JSON events then feed per-port results into DetectionFinished, which updates the status
 * map and layouts and runs the all-ports check. When every port is finished, a success, STB or
 * failure result is shown, and timers or buttons lead to ExitHotplug or the next page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.Hotplug.Common;
using Tizen.TV.App.Hotplug.Util;
using Tizen.TV.Prism.Source;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.SourceList;
using Tizen.TV.Service.Wizard;
using Tizen.TV.Service.Wizard.Activity;
using Tizen.TV.System;
using Tizen.TV.System.Mbr;
using Tizen.TV.UIFW.UIConfig ;
using TextResource = Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource;
using DetectorAPI = Interop.DetectorAPI;

namespace Tizen.TV.Service.Wizard.Activity
{
    public partial class MBRHotplugPage : IWizardProdPage, IWizardMobilePage
    {
        /// <summary>
        /// Source chosen for the wizard summary. The value -5 means none is chosen, and
        /// m_SetSourceInHotPlug then falls back to CheckTargetSource. Being static and not reset by
        /// OnPrepare, a value set in an earlier run carries into the next one.
        /// </summary>
        private static int m_nWizardSourceForSummary = -5;
        /// <summary>
        /// Number of ports every per-port loop walks. It stays 0 until OnPrepare sets it to 6, so
        /// those loops do nothing before the page is prepared.
        /// </summary>
        private static int m_nNumOfHDMI = 0;
        /// <summary>
        /// Count of detected STB devices. MBRSetupIsCompletedSucessfully adds one per STB,
        /// RemoveDeviceInfo replaces it with the value MBRActivityUtil returns, and
        /// SetCompletedAllDevices branches on whether it is 0, 1 or more.
        /// </summary>
        private static int m_nNumOfSTB = 0;
        /// <summary>
        /// Name of the layout item that CheckTargetSource picked, substituted into the result
        /// subtitles. It starts null and is only set when a listed item matches the target source.
        /// </summary>
        private static string m_strSuccessDeviceName = null;
        /// <summary>
        /// Target input computed by CheckTargetSource. m_SetSourceInHotPlug treats only -5 as no
        /// target.
        /// </summary>
        private static int m_nSourceTypeInHotPlug = -1;
        /// <summary>
        /// Page-wide detection phase. StartDeviceDetection acts only in INITIALISE or PREPARING,
        /// and once the phase is COMPLETED the Down-key handler ignores every key.
        /// </summary>
        private static AUTO_DETECTION_STATUS m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_INITIALISE;
        /// <summary>
        /// Set only by SetCompletedAllDevices. ExitHotplug writes status 3 to the hotplug vconf key
        /// while it is still false.
        /// </summary>
        private static bool m_bDetectionSuccess = false;
        /// <summary>
        /// This flag is set in OnShow and gates every detection callback. It is cleared again in
        /// OnHide.
        /// </summary>
        private static bool m_bCurrentPage = false;
        /// <summary>
        /// Port the page treats as the launch source. A first-screen launch reads it from the
        /// current input. Any other launch takes the last port whose detector state is 2, and if no
        /// port is in that state the previous value is kept.
        /// </summary>
        private static int m_nLaunchedSourceType = -1;
        /// <summary>
        /// Last result passed to SetDetectionResult, whose switch picks the subtitle and buttons
        /// from it.
        /// </summary>
        private static DETECT_RESULT m_nDetectionResult = DETECT_RESULT.DETECT_INIT;
        /// <summary>
        /// Single shared page view used by the static handlers. Each constructor call replaces it.
        /// Every use is null-conditional, so UI calls made before construction do nothing.
        /// </summary>
        private static HotplugPageEx mainPage = null;
        /// <summary>
        /// Detection status keyed by HDMI source type. m_InitializeDetectionStatusMap fills exactly
        /// six keys. Reads of any other key return NOT_PLUGGED, and writes to it are logged and
        /// dropped.
        /// </summary>
        private static Dictionary<int, IDENTIFY_ITEM_STATUS> m_mDetectionStatus = new Dictionary<int, IDENTIFY_ITEM_STATUS>();
        /// <summary>
        /// One SourceLayout per port shown on screen, kept in the order the ports were added. Its
        /// count drives the PC guide, the single-item Down-key shortcut and the forced exit when
        /// the list empties.
        /// </summary>
        private static List<SourceLayout> m_vHdmiItemLayout = new List<SourceLayout>();
        private string activityid;
        private string pagename;
        /// <summary>
        /// Launcher reported by WizardData. It is compared with the db/first_screen/type vconf
        /// value to tell a first-screen launch from any other launch.
        /// </summary>
        private static string m_strLauncherName = "";
        /// <summary>
        /// Four timers with static tick handlers. The timeout (60000 ms) and the exit timer (3500
        /// ms) both run ExitHotplug, the exit-hotplug timer (600 ms) calls
        /// WizardPageControl.ExitApp, and the stop-detection timer (500 ms) runs
        /// SetFailedAllDevices.
        /// </summary>
        private static Timer m_TimeoutTimer;
        private static Timer m_ExitTimer;
        private static Timer m_ExitHotplugTimer;
        private static Timer m_StopDetectionTimer;
        /// <summary>
        /// Per-port detection state kept as text in vconf. SetSourceDetectionStateVconf maps each
        /// value to one of the comma-joined strings declared below.
        /// </summary>
        private enum MBR_SOURCE_DETECTION_VCONF
        {
            MBR_SOURCE_DETECTION_VCONF_UNKNOWN = 0,
            MBR_SOURCE_DETECTION_VCONF_NOT_DETECTED,
            MBR_SOURCE_DETECTION_VCONF_DETECTED,
            MBR_SOURCE_DETECTION_VCONF_NO_NEED,
        }
        /// <summary>
        /// Values read from the memory/sysman/hdmi keys by GetHDMIStatusBySysVconf. Only SIGNAL_OK
        /// lets a port start identification.
        /// </summary>
        public enum SYS_HDMI_STATE
        {
            SYS_HDMI_SIGNAL_NOT_SUPPORT = -1,
            SYS_HDMI_SIGNAL_NOK = 0,
            SYS_HDMI_SIGNAL_OK = 1,
            SYS_HDMI_SIGNAL_UNPLUGGED = 2,
        }
        public string ActivityId { get => activityid; }
        public string PageName { get => pagename; }

        private Layout pagelayout = null;
        public Layout PageLayout { get => pagelayout; }

        private Layer contentLayer = null;


        #region  vconf notify key
        /// <summary>
        /// Per-port change-flag keys. m_RegisterVconfChanged subscribes to all six. The same keys,
        /// read as integers, give the port state that m_ProcessDetectedDevice branches on.
        /// </summary>
        public const string MBR_VCONKEY_DEVICE_DETECT_PORT1 = "db/device-detector-service/port1_change_flag";
        public const string MBR_VCONKEY_DEVICE_DETECT_PORT2 = "db/device-detector-service/port2_change_flag";
        public const string MBR_VCONKEY_DEVICE_DETECT_PORT3 = "db/device-detector-service/port3_change_flag";
        public const string MBR_VCONKEY_DEVICE_DETECT_PORT4 = "db/device-detector-service/port4_change_flag";
        public const string MBR_VCONKEY_DEVICE_DETECT_PORT5 = "db/device-detector-service/port5_change_flag";
        public const string MBR_VCONKEY_DEVICE_DETECT_PORT6 = "db/device-detector-service/port6_change_flag";
        /// <summary>
        /// System signal keys per port, read by GetHDMIStatusBySysVconf through its source-type
        /// map.
        /// </summary>
        public const string SOURCE_PLUG_SYSMAN_HDMI1 = "memory/sysman/hdmi1";
        public const string SOURCE_PLUG_SYSMAN_HDMI2 = "memory/sysman/hdmi2";
        public const string SOURCE_PLUG_SYSMAN_HDMI3 = "memory/sysman/hdmi3";
        public const string SOURCE_PLUG_SYSMAN_HDMI4 = "memory/sysman/hdmi4";
        public const string SOURCE_PLUG_SYSMAN_HDMI5 = "memory/sysman/hdmi5";
        public const string SOURCE_PLUG_SYSMAN_HDMI6 = "memory/sysman/hdmi6";
        public const string SOURCE_PLUG_SYSMAN_OPTICAL = "memory/sysman/spdif";
        #endregion

        /// <summary>
        /// Text written into the per-port detection vconf. CheckSourceDetectionStateVconf matches
        /// by substring, so a check for "detected" also matches "not_detected,mbr".
        /// </summary>
        private const string UNKNOWN_BY_MBR = "unknown,mbr";
        private const string NOT_DETECTED_BY_MBR = "not_detected,mbr";
        private const string DETECTED_BY_MBR = "detected,mbr";
        private const string NO_NEED_BY_MBR = "no_need,mbr";

        /// <summary>
        /// Result buttons, shared as statics so that OnkeyDownCallback can move focus between them
        /// and buttonClicked can dispatch on their Name.
        /// </summary>
        static private ButtonBasicText SetupButton;
        static private ButtonBasicText CancelButton;
        static private ButtonBasicText CompleteButton;

        /// <summary>
        /// Vconf key whose value LaunchFirstScreenApp uses as the app id. Each call replaces the
        /// APP_ID default with it.
        /// </summary>
        static readonly string DB_ADDTOHOME_TYPE = "db/first_screen/add_to_home_type";
        private static string APP_ID = "com.quavilor.tv.home.sidebar";

        /// <summary>
        /// Holds the MBR event delegate, so the same instance goes to Mbr.RegisterEventCallback in
        /// the constructor and to UnregisterEventCallback in OnDestroy.
        /// </summary>
        private MBREventCallBack cbMbrStateChanged = new MBREventCallBack(MbrStateChanged);

        /// <summary>
        /// Registers the MBR event callback and the six port vconf notifications at construction,
        /// before the page is shown. Vconf-driven detection results are dropped until OnShow sets
        /// m_bCurrentPage, and DetectionFinished is gated the same way.
        /// </summary>
        public MBRHotplugPage(Layer contentlayer)
        {
            activityid = "com.quavilor.tv.wizard.hotplug";
            pagename = "mbr-hot-plug-auto-detection";
            contentLayer = contentlayer;
            // mainPage is static, so constructing a second page object replaces the view that
            // every static handler draws on.
            mainPage = new HotplugPageEx(contentlayer);

            m_strLauncherName = WizardData.GetLauncherApp();
            FSLogger.Info("m_strLauncherName = " + m_strLauncherName);

            Mbr.RegisterEventCallback(cbMbrStateChanged, IntPtr.Zero, ReceiveType.WIZARD_MBR_EVENT_RECEIVED);
            m_RegisterVconfChanged();
        }
        public void Init()
        {
            MBRAvocUtil.InitAVOCGameDeviceAll();
        }
        public void OnCreate()
        {
            FSLogger.Info("OnCreate new");
        }

        public void OnDestroy()
        {
            FSLogger.Info("OnDestroy");
            if (cbMbrStateChanged != null)
            {
                // Restores AVOC game mode before the MBR callback is unregistered with the same
                // delegate instance that was registered.
                MBRAvocUtil.SetAVOCGameMode();
                Mbr.UnregisterEventCallback(cbMbrStateChanged, IntPtr.Zero);
            }
        }

        public void GotoSelectedSTB()
        {
            // The MSO name read here is only logged. The subtitle shown by SetDetectionResult uses
            // m_strSuccessDeviceName instead.
            string strSuccessDeviceName = MBRVconfUtil.GetMBRPnpMsoName();

            FSLogger.Info("strSuccessDeviceName:" + strSuccessDeviceName );

            if (IsNeedOnTVPageByMessage(Config.MBR_UG_HOT_PLUG_AUTO_DETECTION))
            {
                SetDetectionResult(DETECT_RESULT.DETECT_SUCCESS_STB);
            }
            else
            {
                SetDetectionResult(DETECT_RESULT.DETECT_SUCCESS_STB_NONEED_ONTV);

                // app exit
                DestroyExitTimer();
                ExitTimerStart();

                return;
            }

            // The old timeout is destroyed before a new one is assigned, so m_TimeoutTimer always
            // refers to the timer just started. After 60000 ms that timer leads to ExitHotplug
            // unless a button acts first.
            DestroyTimeoutTimer();
            TimeoutTimerStart();
        }

        /// <summary>
        /// Resets per-run state and rebuilds the item list. m_Initialize must run before
        /// m_createUI, because the UI adds a layout only for ports whose status is not NOT_PLUGGED.
        /// </summary>
        public void OnPrepare(PageMovingDirections direction)
        {
            FSLogger.Info("OnPrepare" );
            m_vHdmiItemLayout?.Clear();
            // Six ports are walked, mapped through MBR_SOURCE_HDMI values 0 to 5; the optical
            // input is left out.
            m_nNumOfHDMI = 6;
            m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_INITIALISE;
            m_bDetectionSuccess = false;

            m_Initialize();
            m_createUI();
            pagelayout = mainPage;
            mainPage.UpdateLayout();

            // Hooks the window key event for the Down shortcut. Back is handled separately in
            // OnKeyEvent.
            Window.Instance.KeyEvent += m_OnKeyDownCallback;
        }
        /// <summary>
        /// Single-item shortcut. With exactly one listed port, Down marks that port as a PC, sets
        /// its vconf to no_need, tags it for AVOC as PC, launches the home app and exits. With zero
        /// or several items the key is ignored. After COMPLETED, every key is ignored.
        /// </summary>
        private void m_OnKeyDownCallback(object source, Window.KeyEventArgs e)
        {
            FSLogger.Info("OnKey : " + e.Key.KeyPressedName);

            if (m_nAutoDetectionStatus == AUTO_DETECTION_STATUS.AUTO_DETECT_COMPLETED)
            {
                FSLogger.Error("AUTO_DETECT_COMPLETED case hidden key do not work");
                return;
            }

            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Down")
                {
                    // detection of more than one device is limited to "PC is detected as HDMIX" : hdmi -> hdmi
                    // when only one device is detected
                    if (m_vHdmiItemLayout.Count == 1)
                    {
                        int nSourceType = m_vHdmiItemLayout[0].nSourceType;
                        FSLogger.Info($"nSourceType : {nSourceType}");
                        MBRDetectionUtil.SetDetectedSourceAsPC(nSourceType);
                        SetSourceDetectionStateVconf(MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_NO_NEED, nSourceType);
                        MBRAvocUtil.CheckAVOCGameDevice(nSourceType, "PC", "");
                        LaunchFirstScreenApp();
                        ExitHotplug();

                        FSLogger.Info("KEY_DOWN Pressed");
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. The status map must hold its six keys first, the launch source must be
        /// known before ports are marked, and the unknown-device pass narrows the marks set just
        /// before it.
        /// </summary>
        private void m_Initialize()
        {
            // reset status
            m_InitializeDetectionStatusMap();

            // set sources and init detection
            m_InitializeSetSource();
            m_InitializeAllDevices();
            m_InitializeDevicesForUnknown();
        }

        /// <summary>
        /// Each start creates a new NUI timer with its interval in milliseconds and subscribes the
        /// tick handler. Callers destroy the previous timer first.
        /// </summary>
        private static void TimeoutTimerStart()
        {
            FSLogger.Info("TimeoutTimerStart");
            m_TimeoutTimer = new Timer(60000u);
            m_TimeoutTimer.Tick += m_TimeoutTimerCB;
            m_TimeoutTimer.Start();
        }

        private static void ExitTimerStart()
        {
            FSLogger.Info("ExitTimerStart");
            m_ExitTimer = new Timer(3500u);
            m_ExitTimer.Tick += m_ExitTimerCB;
            m_ExitTimer.Start();
        }

        private static void ExitHotplugTimerStart()
        {
            FSLogger.Info("ExitHotplugTimerStart");
            m_ExitHotplugTimer = new Timer(600u);
            m_ExitHotplugTimer.Tick += m_ExitHotplugTimerCB;
            m_ExitHotplugTimer.Start();
        }
        private static void StopDetectionTimerStart()
        {
            FSLogger.Info("StopDetectionTimerStart");
            m_StopDetectionTimer = new Timer(500u);
            m_StopDetectionTimer.Tick += m_StopDetectionTimerCB;
            m_StopDetectionTimer.Start();
        }

        /// <summary>
        /// NUI keeps a timer ticking while its tick handler returns true, so ending this timer is
        /// left to the Destroy call made after the exit starts.
        /// </summary>
        private static bool m_TimeoutTimerCB(object source, Timer.TickEventArgs e)
        {
            FSLogger.Info("m_TimeoutTimerCB");

            ExitHotplug();
            DestroyTimeoutTimer();
            return true;
        }
        private static bool m_ExitTimerCB(object source, Timer.TickEventArgs e)
        {
            FSLogger.Info("m_ExitTimerCB");

            ExitHotplug();
            DestroyExitTimer();
            return true;
        }
        /// <summary>
        /// Fires 600 ms after ExitHotplug scheduled it and ends the app through WizardPageControl.
        /// </summary>
        private static bool m_ExitHotplugTimerCB(object source, Timer.TickEventArgs e)
        {
            FSLogger.Info("m_ExitHotplugTimerCB");

            WizardPageControl.ExitApp();

            DestroyExitHotplugTimer();
            return true;
        }
        /// <summary>
        /// Fires 500 ms after the unknown-device case was found and shows the failure result. That
        /// result starts the 60000 ms timeout in turn.
        /// </summary>
        private static bool m_StopDetectionTimerCB(object source, Timer.TickEventArgs e)
        {
            SetFailedAllDevices();

            DestroyStopDetectionTimer();
            return true;
        }

        /// <summary>
        /// Chooses how the launch source is found. A first-screen launch asks the TV service for
        /// the current input; any other launch scans the detector port states.
        /// </summary>
        private void m_InitializeSetSource()
        {
            FSLogger.Info("m_strLauncherName:" + m_strLauncherName);
            if (m_IsLaunchedByFS(m_strLauncherName))
            {
                m_SetLauchedSourceTypeForFS();
            }
            else
            {
                m_SetLauchedSourceType();
            }
        }

        private void m_InitializeAllDevices()
        {
            FSLogger.Info($"m_nLaunchedSourceType:{m_nLaunchedSourceType}");
            FSLogger.Info("m_strLauncherName:" + m_strLauncherName);

            if (m_IsLaunchedByFS(m_strLauncherName))
            {
                m_InitializeDevicesForFS(m_nLaunchedSourceType);
            }
            else
            {
                m_InitializeDevices(m_nLaunchedSourceType);
            }
        }

        /// <summary>
        /// Marking for launches that are not from the first screen. A port starts identification
        /// only when its detector state is 2 and its system signal is SIGNAL_OK, and its stored
        /// device info is then cleared. The nLaunchedSourceType argument is not read.
        /// </summary>
        private void m_InitializeDevices(int nLaunchedSourceType)
        {

            for (int src = 0; src < m_nNumOfHDMI; src++) // except Optical
            {
                int nHDMISourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)src);
                FSLogger.Info($"nHDMISourceType[{nHDMISourceType}] GetDeviceDetectorPortState[{GetDeviceDetectorPortState(nHDMISourceType)}] GetHDMIStatusBySysVconf[{GetHDMIStatusBySysVconf(nHDMISourceType)}]");

                if (m_IsNeedToStartIdentifySource(nHDMISourceType))
                {
                    FSLogger.Info($"set IDENTIFY_ITEM_STARTED to source:{nHDMISourceType}");
                    SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_STARTED);
                    RemoveDeviceInfo(nHDMISourceType);
                }
                else
                {
                    SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED);
                }
            }
        }

        /// <summary>
        /// Narrows the list when a leftover unknown device exists. Only the first STARTED port is
        /// examined. If its detection vconf contains "unknown", it stays STARTED and every other
        /// port becomes NOT_PLUGGED. Example: ports 13 and 15 STARTED, with 13 holding
        /// "unknown,mbr", leaves only 13 listed.
        /// </summary>
        private void m_InitializeDevicesForUnknown()
        {
            bool bUnknown = false;
            int nUnknownSource = -5;
            for (int src = 0; src < m_nNumOfHDMI; src++) // except Optical
            {
                int nHDMISourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)src);
                if (IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_STARTED == GetDetectionStatusForHDMI(nHDMISourceType))
                {
                    if (CheckSourceDetectionStateVconf(nHDMISourceType, "unknown"))
                    {
                        bUnknown = true;
                        nUnknownSource = nHDMISourceType;
                    }
                    // The break sits outside the unknown check, so the scan stops at the first
                    // STARTED port whether or not it is unknown.
                    break;
                }
            }

            FSLogger.Info($"nUnknownSource[{nUnknownSource}], bUnknown[{bUnknown}]");

            if (nUnknownSource != -5)
            {
                for (int src = 0; src < m_nNumOfHDMI; src++) // except Optical
                {
                    int nHDMISourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)src);

                    if (nUnknownSource == nHDMISourceType)
                    {
                        SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_STARTED);
                    }
                    else
                    {
                        SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the on-screen list from the status map, then shows the loading state and the PC
        /// guide. The result is set to ONGOING first, which hides the button layout.
        /// </summary>
        private void m_createUI()
        {
            SetDetectionResult(DETECT_RESULT.DETECT_ONGOING);

            for (int nSource = 0; nSource < m_nNumOfHDMI; nSource++) // except Optical
            {
                int nSourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)nSource);
                // Not-plugged ports get no layout, so the list holds only ports that are still
                // being identified.
                if (GetDetectionStatusForHDMI(nSourceType) == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED)
                {
                    FSLogger.Info($"nSourceType [{nSourceType}] is not plugged ");
                    string strSourceName;
                    Tizen.TV.Service.SourceList.SourceList.GetSourceEditName(nSourceType, out strSourceName, -2);

                    FSLogger.Info("Don't Add SourceLayout");
                    continue;
                }

                SourceLayout sourceLayout;
                sourceLayout = new SourceLayout(nSourceType);

                m_vHdmiItemLayout?.Add(sourceLayout);
                mainPage?.AddSourceLayout(sourceLayout);
            }

            mainPage?.ShowLoadingStatus();
            mainPage?.ShowPCGuide();

            mainPage?.UpdateLayout();
        }
        /// <summary>
        /// Opens the callback gate before detection starts, so results that arrive during the scan
        /// are processed.
        /// </summary>
        public void OnShow(PageMovingDirections direction)
        {
            FSLogger.Info("OnShow");
            mainPage?.UpdateLayout();

            m_bCurrentPage = true;

            StartDeviceDetection();
        }

        /// <summary>
        /// Closes the gate and calls the Destroy helper of each of the four timers, so no scheduled
        /// exit or failure result fires after the page is left.
        /// </summary>
        public void OnHide(PageMovingDirections direction)
        {
            FSLogger.Info("OnHide");
            m_bCurrentPage = false;
            pagelayout = null;
            DestroyTimeoutTimer();
            DestroyExitTimer();
            DestroyExitHotplugTimer();
            DestroyStopDetectionTimer();
        }

        public bool WhetherActivity()
        {
            FSLogger.Info("WhetherActivity");
            return true;
        }

        public bool WhetherSkip()
        {
            FSLogger.Info("WhetherSkip");
            return false;
        }

        public void OnWizardObjectClick(Components obj)
        {
            FSLogger.Info("OnWizardObjectClick");
        }

        public void OnPageChanged(string curPage, string prePage)
        {
            FSLogger.Info("OnPageChanged");
            if (curPage == pagename)
            {
            }
        }

        public void OnPagePassed(List<string> passedpage, PageMovingDirections direction)
        {
            FSLogger.Info("OnPagePassed");
        }
        public void DeveloperInfo(ref DeveloperInfos info)
        {
            FSLogger.Info("DeveloperInfo");
        }

        public void OnPageMessage(string from, string message, ref string reply)
        {
            FSLogger.Info("OnPageMessage");
        }

        public void OnStepChangedForMobile(string curStep, string preStep, PageMovingDirections direction)
        {
            FSLogger.Info("OnStepChangedForMobile");
        }

        public void OnMobileConnected(MobileConnectionStatuses status)
        {
            FSLogger.Info("OnMobileConnected");
        }

        public void OnMobileUnConnected(string mobileName, MobileUnConntionReasons reason = MobileUnConntionReasons.None)
        {
            FSLogger.Info("OnMobileUnConnected");
        }

        public void OnMobileDelaying(string mobileName)
        {
            FSLogger.Info("OnMobileDelaying");
        }

        public bool WhetherActivityForMobile()
        {
            FSLogger.Info("WhetherActivityForMobile");
            return true;
        }

        public bool WhetherSkipForMobile(PageMovingDirections direction)
        {
            FSLogger.Info("WhetherSkipForMobile");
            return false;
        }

        public void OnMessageFromMobile(string message)
        {
            FSLogger.Info("OnMessageFromMobile");
        }

        /// <summary>
        /// Back restores the multi-HDMI view. The loading state and PC guide are hidden, and the
        /// item layout and buttons are shown.
        /// </summary>
        public virtual void OnKeyEvent(object sender, Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "XF86Back")
                {
                    mainPage?.HideLoadingStatus();
                    mainPage?.HidePCGuide();
                    mainPage?.ShowMultiHDMILayout();
                    mainPage?.ShowButtons();
                }
            }
        }

        /// <summary>
        /// Entry from the port vconf notification. Results are dropped while the page is hidden.
        /// </summary>
        private void GetDetectedDeviceInfoByVconf(int nSourceType, int nDetectionResult)
        {
            FSLogger.Info($"nSourceType[{nSourceType}], nDetectionResult[{nDetectionResult}]");
            FSLogger.Info($"m_bCurrentPage[{m_bCurrentPage}]");
            if (!m_bCurrentPage)
            {
                return;
            }

            m_GetDetectedDevice(nSourceType, nDetectionResult);
        }

        private void m_GetDetectedDevice(int nSourceType, int nDetectionResult)
        {
            m_ProcessDetectedDevice(nSourceType, nDetectionResult);
        }

        /// <summary>
        /// Maps the detector port state to an action. The value 1 or 3 finishes the port as FAILED,
        /// 4 reads the detected device, 2 adds the port as newly found and 0 removes it. Any other
        /// value is ignored.
        /// </summary>
        private void m_ProcessDetectedDevice(int nSourceType, int nDetectionResult)
        {
            if (nDetectionResult == 3 || nDetectionResult == 1)
            {
                FSLogger.Info("PORT_FAIL or PORT_PLUGGED_POWEROFF");
                // The failure goes through DetectionFinished with no name, so the item shows the
                // unknown label and the all-ports check runs.
                DetectionFinished(nSourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED, null, DetectorAPI.device_detector_device_type.DEVICE_TYPE_NONE, null);
            }
            else if (nDetectionResult == 4)
            {
                FSLogger.Info("PORT_COMPLETE");
                m_CheckDetectedDevice(nSourceType);
            }
            else if (nDetectionResult == 2)
            {
                FSLogger.Info("PORT_FINDING");

                m_FindingPortRuntime(nSourceType);
            }
            else if (nDetectionResult == 0)
            {
                FSLogger.Info("PORT_UNPLUGGED");
                m_DisablePortRuntime(nSourceType);
            }
        }

        /// <summary>
        /// A device appeared while the page is open. Pending exit and timeout timers are cancelled,
        /// the port goes back to STARTED and gets a layout if it had none. The hotplug status vconf
        /// is set to 1, as on scan start.
        /// </summary>
        private void m_FindingPortRuntime(int nSourceType)
        {
            FSLogger.Info($"nSourceType : {nSourceType}");

            DestroyTimeoutTimer();
            DestroyExitTimer();

            // ADD HDMI WORKING
            SetDetectionStatusForHDMI(nSourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_STARTED);

            // to remove trigger first when connecting hdmi device to hdmi port if listItems has the HDMI port.
            // to avoid adding 1 more item to list
            int index = m_vHdmiItemLayout.FindIndex(x => x.nSourceType == nSourceType);
            // An item already listed for the port is reused. Returning here also skips the result
            // and phase reset below.
            if (index != -1)
            {
                // The port exists in the List
                FSLogger.Info("port already exist");
                return;
            }

            FSLogger.Info("add plugged port");
            SourceLayout sourceLayout;
            sourceLayout = new SourceLayout(nSourceType);

            m_vHdmiItemLayout.Add(sourceLayout);
            mainPage?.AddSourceLayout(sourceLayout);

            // The PC guide goes with the single-item Down shortcut, so it is hidden once a second
            // item is listed.
            if (m_vHdmiItemLayout.Count > 1)
            {
                mainPage?.HidePCGuide();
            }

            SetDetectionResult(DETECT_RESULT.DETECT_ONGOING);
            m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_STARTED;
            Tizen.TV.System.Vconf.SetInt("memory/mbr/hotplug_auto_detection_status", 1);
        }

        /// <summary>
        /// Unplug handling. The port becomes NOT_PLUGGED, its device info is removed, its vconf is
        /// set to not_detected and its layout is deleted. With no items left the app exits at once.
        /// Otherwise the remaining ports may now all be finished, so the completion check runs, and
        /// a single remaining item gets the PC guide back.
        /// </summary>
        private void m_DisablePortRuntime(int nSourceType)
        {
            FSLogger.Info($"nSourceType : {nSourceType}");
            // when plugged out
            SetDetectionStatusForHDMI(nSourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED);
            RemoveDeviceInfo(nSourceType);
            SetSourceDetectionStateVconf(MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_NOT_DETECTED, nSourceType);

            m_DisablePortUpdateLayouts(nSourceType);

            if (m_vHdmiItemLayout.Count == 0)
            {
                FSLogger.Error("m_vHdmiItemLayout is empty ! => force exit");
                WizardPageControl.ExitApp();
            }
            else if (m_vHdmiItemLayout.Count == 1)
            {
                FSLogger.Error("m_vHdmiItemLayout.Count == 1");
                mainPage?.ShowPCGuide();
                CheckDetectionAllDevices();
            }
            else
            {
                CheckDetectionAllDevices();
            }
        }

        /// <summary>
        /// Removes the port's layout from both the view and the list. A port with no listed layout
        /// is left alone.
        /// </summary>
        private void m_DisablePortUpdateLayouts(int nSourceType)
        {
            FSLogger.Info($"m_vHdmiLayout size [{m_vHdmiItemLayout.Count}]");
            if (m_vHdmiItemLayout.Count == 0)
            {
                return;
            }

            int needDisabledIndex = m_vHdmiItemLayout.FindIndex(x => x.nSourceType == nSourceType);
            if (needDisabledIndex == -1)
            {
                return;
            }

            FSLogger.Info($"needDisabledIndex = {needDisabledIndex}");

            mainPage?.DeleteSourceLayout(m_vHdmiItemLayout[needDisabledIndex]);
            m_vHdmiItemLayout.RemoveAt(needDisabledIndex);
        }

        /// <summary>
        /// Common end point for a port, gated on the page being shown. It tags the device for AVOC
        /// and stores the status. It rewrites the port vconf to no_need unless the status is one of
        /// the two COMPLETED values. Completed ports show the device name and icon. FAILED and
        /// CODESET_DOWNLOAD_FAILED clear the device info and show the unknown label. Every accepted
        /// call ends with the all-ports check.
        /// </summary>
        private static void DetectionFinished(int nSourceType, IDENTIFY_ITEM_STATUS nDetectionStatusForHDMI, string pDeviceName, DetectorAPI.device_detector_device_type nDetectorDeviceType, string pProviderName)
        {
            FSLogger.Info($"nSourceType[{nSourceType}], nDetectionStatusForHDMI[{nDetectionStatusForHDMI}], nDetectorDeviceType[{nDetectorDeviceType}]");
            if (!m_bCurrentPage)
            {
                FSLogger.Info("not current page");
                return;
            }

            MBRAvocUtil.CheckAVOCGameDevice(nSourceType, pDeviceName, pProviderName);

            SetDetectionStatusForHDMI(nSourceType, nDetectionStatusForHDMI);

            if (nDetectionStatusForHDMI != IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED 
            && nDetectionStatusForHDMI != IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED_CAN_CONTROL)
            {
                FSLogger.Error("vconf_set_str no_need") ;
                SetSourceDetectionStateVconf(MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_NO_NEED, nSourceType);
            }

            if (nDetectionStatusForHDMI == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED || nDetectionStatusForHDMI == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED_CAN_CONTROL)
            {
                bool bPairedWithQuavilorRemote = false;
                if (nDetectionStatusForHDMI == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED_CAN_CONTROL)
                {
                    bPairedWithQuavilorRemote = true;
                }

                // Both completed kinds are displayed as COMPLETED; only the paired-remote flag,
                // true for COMPLETED_CAN_CONTROL, keeps them apart.
                SetDeviceNameAndIconByPort(nSourceType, pDeviceName, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED, bPairedWithQuavilorRemote, nDetectorDeviceType);
            }
            else if (nDetectionStatusForHDMI == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED || nDetectionStatusForHDMI == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_CODESET_DOWNLOAD_FAILED)
            {
                RemoveDeviceInfo(nSourceType);
                SetDeviceNameAndIconByPort(nSourceType, TextResource.Resources.SID_UNKNOWN, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED, false, nDetectorDeviceType);
            }

            CheckDetectionAllDevices();
        }

        /// <summary>
        /// Completion check across all six ports. It returns at the first port that
        /// MBRDetectionUtil.IsDetectionFinished rejects. When all pass, the phase becomes
        /// COMPLETED, the timeout is dropped, and the result is success if any listed item
        /// completed and failure otherwise.
        /// </summary>
        private static void CheckDetectionAllDevices()
        {
            if (!m_bCurrentPage)
            {
                FSLogger.Info("not current page");
                return;
            }

            for (int i = 0; i < m_nNumOfHDMI; i++)
            {
                int nHDMISourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)i);

                if (!IsDetectionFinished(nHDMISourceType))
                {
                    FSLogger.Error($"i:[{i}] detection is not finished.");
                    return;
                }
            }

            FSLogger.Info("completed");
            m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_COMPLETED;
            DestroyTimeoutTimer();

            mainPage?.HidePCGuide();

            if (IsSomeDeviceDetectSuccess())
            {
                SetCompletedAllDevices();
            }
            else
            {
                SetFailedAllDevices();
            }
        }

        /// <summary>
        /// Checks listed items only and skips source type -1. A port that completed but has no
        /// layout does not count.
        /// </summary>
        private static bool IsSomeDeviceDetectSuccess()
        {
            for (int i = 0; i < m_vHdmiItemLayout.Count; i++)
            {
                if (m_vHdmiItemLayout[i].nSourceType != -1)
                {
                    if (GetDetectionStatusForHDMI(m_vHdmiItemLayout[i].nSourceType) == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED_CAN_CONTROL ||
                        GetDetectionStatusForHDMI(m_vHdmiItemLayout[i].nSourceType) == IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Success path. Writes status 2 and the detector's complete flag, records HDMI as the PnP
        /// source when at least one STB was found, and computes the target. The STB count then
        /// picks the case: one STB shows the STB result with a 60000 ms timeout, several open the
        /// choose-one popup, and none shows plain success and exits after 3500 ms.
        /// </summary>
        private static void SetCompletedAllDevices()
        {
            mainPage?.HidePCGuide();

            Tizen.TV.System.Vconf.SetInt("memory/mbr/hotplug_auto_detection_status", 2);
            m_bDetectionSuccess = true;

            mainPage?.StopLoadingAllSourceLayout();

            Tizen.TV.System.Vconf.SetInt("memory/device-detector-service/auto_detection_complete", 1);

            // set PNP Source Here
            FSLogger.Error($"m_nNumOfSTB : {m_nNumOfSTB}");
            if (m_nNumOfSTB >= 1)
            {
                Tizen.TV.System.Vconf.SetString("db/wizard/pnp_source", "HDMI");
            }

            // The target must be computed before any result text, because SetDetectionResult
            // substitutes m_strSuccessDeviceName.
            CheckTargetSource();

            FSLogger.Info("m_strSuccessDeviceName : " + m_strSuccessDeviceName);

            if (m_nNumOfSTB == 1) // case 1
            {
                FSLogger.Info("STB detected one, check onTV start");
                if (IsNeedOnTVPageByMessage("mbr-hot-plug-auto-detection"))
                {
                    SetDetectionResult(DETECT_RESULT.DETECT_SUCCESS_STB);
                }
                else
                {
                    SetDetectionResult(DETECT_RESULT.DETECT_SUCCESS_STB_NONEED_ONTV);

                    // app exit
                    DestroyExitTimer();
                    ExitTimerStart();

                    return;
                }

                FSLogger.Info("STB detected, can go to ontv ug");
                DestroyTimeoutTimer();
                TimeoutTimerStart();
            }
            else if (m_nNumOfSTB > 1) // case 3
            {
                FSLogger.Info("multi STB detected, go to ontv ug");
                CreateAndShowChooseOneMsgBox();
            }
            else // case not 1
            {
                SetDetectionResult(DETECT_RESULT.DETECT_SUCCESS);
                FSLogger.Info("not STB detected go to exit");
                DestroyExitTimer();
                ExitTimerStart();
            }
        }

        /// <summary>
        /// The target input is chosen by later loops overriding earlier ones. The first listed HDMI
        /// item is the fallback. The last item with a device type other than -2 or -1 overrides it. The
        /// last item of device type 3 overrides that. If the page was launched from the first
        /// screen, the launched source wins over all of these.
        /// </summary>
        private static void CheckTargetSource()
        {
            FSLogger.Info("m_vHdmiItemLayout.Count = " + m_vHdmiItemLayout.Count.ToString());

            #region HDMI > STB > MBR > LaunchedSource
            // HDMI connected
            for (int i = 0; i < m_vHdmiItemLayout.Count; i++)
            {
                FSLogger.Info($"idx:{i}, nDeviceType : {m_vHdmiItemLayout[i].nDeviceType}, nSourceType : {m_vHdmiItemLayout[i].nSourceType}");

                // The first item whose source is not -5 becomes the fallback target.
                if (m_vHdmiItemLayout[i].nSourceType != -5)
                {
                    m_nSourceTypeInHotPlug = m_vHdmiItemLayout[i].nSourceType;
                    FSLogger.Info("HDMI. update nSourceTypeHotplug " + m_nSourceTypeInHotPlug.ToString());
                    break;
                }
            }

            // MBR connected
            for (int i = m_vHdmiItemLayout.Count - 1; i >= 0; i--)
            {
                FSLogger.Info($"{i}, nDeviceType : {m_vHdmiItemLayout[i].nDeviceType}, nSourceType : {m_vHdmiItemLayout[i].nSourceType}");
                // Example: items 13 (type -1), 14 (type 5) and 15 (type 3) give 13 in the first
                // loop, 15 here and 15 again in the STB loop.
                if (m_vHdmiItemLayout[i].nDeviceType != -2 &&
                    m_vHdmiItemLayout[i].nDeviceType != -1 &&
                    m_vHdmiItemLayout[i].nSourceType != -5)
                {
                    m_nSourceTypeInHotPlug = m_vHdmiItemLayout[i].nSourceType;
                    FSLogger.Info("MBR. update nSourceTypeHotplug " + m_nSourceTypeInHotPlug.ToString());
                    break;
                }
            }

            // STB connected case
            for (int i = m_vHdmiItemLayout.Count - 1; i >= 0; i--)
            {
                FSLogger.Info($"{i}, nDeviceType : {m_vHdmiItemLayout[i].nDeviceType}, nSourceType : {m_vHdmiItemLayout[i].nSourceType}");
                // Example: items 13 (type 3) and 14 (type 5) give 13 in the first loop and 14 in
                // the previous loop. This loop then returns the target to 13.
                if (m_vHdmiItemLayout[i].nDeviceType == 3 &&
                    m_vHdmiItemLayout[i].nSourceType != -5)
                {
                    m_nSourceTypeInHotPlug = m_vHdmiItemLayout[i].nSourceType;
                    FSLogger.Info("STB. update nSourceTypeHotplug " + m_nSourceTypeInHotPlug.ToString());
                    break;
                }
            }


            // launched case
            string strFirstScreen = Tizen.TV.System.Vconf.GetString("db/first_screen/type");
            // A first-screen launch overrides all three loops with the launched source, even when
            // that port has no layout.
            if (strFirstScreen != null && strFirstScreen.Equals(m_strLauncherName))
            {
                m_nSourceTypeInHotPlug = m_nLaunchedSourceType;
                FSLogger.Error($"set m_nSourceTypeInHotPlug[{m_nSourceTypeInHotPlug}] with m_nLaunchedSourceType");
            }
            #endregion

            FSLogger.Info("last source is nSourceTypeInHotPlug : " + m_nSourceTypeInHotPlug.ToString());
            // Caches the target for m_SetSourceInHotPlug, so later source changes reuse it instead
            // of recomputing.
            m_nWizardSourceForSummary = m_nSourceTypeInHotPlug;



            // The success name comes from the matching item's layout. If no item matches, the
            // previous name is kept.
            for (int i = 0; i < m_vHdmiItemLayout.Count; i++)
            {
                if (m_vHdmiItemLayout[i].nSourceType == m_nSourceTypeInHotPlug)
                {
                    m_strSuccessDeviceName = m_vHdmiItemLayout[i].baseLayout.GetSourceName();
                    FSLogger.Info("m_strSuccessDeviceName : " + m_strSuccessDeviceName);
                    break;
                }
            }
        }

        /// <summary>
        /// Failure path. The FAIL result shows the Setup and Cancel buttons, and the restarted
        /// 60000 ms timeout ends in ExitHotplug if nothing is pressed.
        /// </summary>
        private static void SetFailedAllDevices()
        {
            FSLogger.Info("SetFailedAllDevices");
            SetDetectionResult(DETECT_RESULT.DETECT_FAIL);
            DestroyTimeoutTimer();
            TimeoutTimerStart();
        }

        private static bool IsDetectionFinished(int nSourceType)
        {
            IDENTIFY_ITEM_STATUS eDetectionStatusForHDMI = GetDetectionStatusForHDMI(nSourceType);

            FSLogger.Info($"nSourceType:{nSourceType} nDetectionStatusHDMI: {eDetectionStatusForHDMI}");
            return MBRDetectionUtil.IsDetectionFinished(eDetectionStatusForHDMI);
        }

        /// <summary>
        /// Updates both the stored item and its on-screen layout. A null name or FAILED status
        /// shows the unknown label with device type -1; otherwise the detector type is stored as an
        /// int. Ports without a listed item are skipped with an error log.
        /// </summary>
        private static void SetDeviceNameAndIconByPort(int nSourceType, string pDeviceName, IDENTIFY_ITEM_STATUS nSourceItemStatus, bool bPairedWithQuavilorRemote, DetectorAPI.device_detector_device_type nDetectorDeviceType)
        {
            FSLogger.Info($"nSourceType:{nSourceType}, pDeviceName:{pDeviceName}, nSourceItemStatus:{nSourceItemStatus}, bPairedWithQuavilorRemote:{bPairedWithQuavilorRemote}, nDetectorDeviceType:{nDetectorDeviceType}");

            int index = m_vHdmiItemLayout.FindIndex(x => x.nSourceType == nSourceType);
            if (index == -1)
            {
                FSLogger.Error("There is no SourceItem");
                return;
            }

            string pIconPath = MBRDetectionUtil.GetIconImagePath(pDeviceName, nSourceType, nDetectorDeviceType);

            FSLogger.Info("image path = " + pIconPath);

            if (pDeviceName == null || IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED == nSourceItemStatus)
            {
                FSLogger.Error(" @@@ dev.user @@@");
                m_vHdmiItemLayout[index].setItem(nSourceType, pIconPath, Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource.Resources.SID_UNKNOWN, -1);
                mainPage?.SetSourceLayout(nSourceType, pIconPath, Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource.Resources.SID_UNKNOWN, -1);
            }
            else
            {
                FSLogger.Info($"idx:{index} pDeviceName:{pDeviceName}, nDetectorDeviceType:{nDetectorDeviceType}");
                m_vHdmiItemLayout[index].setItem(nSourceType, pIconPath, pDeviceName, (int)nDetectorDeviceType);
                mainPage?.SetSourceLayout(nSourceType, pIconPath, pDeviceName, (int)nDetectorDeviceType);
            }
        }

        /// <summary>
        /// The port reported complete, so the detector's device type, name, codeset and provider
        /// are read with an item status and passed on.
        /// </summary>
        private void m_CheckDetectedDevice(int nSourceType)
        {
            FSLogger.Info($"nSourceType = {nSourceType}");

            DetectorAPI.device_detector_device_type nDeviceType = DetectorAPI.device_detector_device_type.DEVICE_TYPE_NONE;
            string pDeviceName = null;
            string pCodesetName = null;
            string pProviderName = null;

            IDENTIFY_ITEM_STATUS nItemState = MBRDetectionUtil.GetDetectedDeviceInfoByPort(nSourceType, ref nDeviceType, ref pDeviceName, ref pCodesetName, ref pProviderName);
            FSLogger.Info($"nItemState=[{nItemState}], nDeviceType=[{nDeviceType}], strDeviceName=[{pDeviceName}], strCodesetName=[{pCodesetName}], strProviderName=[{pProviderName}]");

            m_SetDetectedDevice(nItemState, nSourceType, nDeviceType, pDeviceName, pCodesetName, pProviderName);
        }

        private void m_SetDetectedDevice(IDENTIFY_ITEM_STATUS nItemState, int nSourceType, DetectorAPI.device_detector_device_type nDeviceType, string pDeviceName, string pCodesetName, string pProviderName)
        {
            SetMBROrFinishItem(nItemState, nSourceType, nDeviceType, pDeviceName, pCodesetName, pProviderName);
        }

        /// <summary>
        /// Unless the status asks for MBR setup, the port finishes now. For MBR_SETTING the service
        /// is asked to set it up. A refused request finishes the port as FAILED. An accepted one
        /// finishes later, when MbrStateChanged receives the ADD event.
        /// </summary>
        private void SetMBROrFinishItem(IDENTIFY_ITEM_STATUS nItemState, int nSourceType, DetectorAPI.device_detector_device_type nDeviceType, string pDeviceName, string pCodesetName, string pProviderName)
        {
            FSLogger.Info("SetMBROrFinishItem, nItemState : " + nItemState.ToString());
            if (nItemState != IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_MBR_SETTING)
            {
                DetectionFinished(nSourceType, nItemState, pDeviceName, nDeviceType, pProviderName);
            }
            else
            {
                bool result = MBRDetectionUtil.SetMBRByDetectionThroughService(nSourceType, nDeviceType, pDeviceName, pCodesetName, MBRSettingType.SETTING_TYPE_INTERNAL);
                if (!result)
                {
                    DetectionFinished(nSourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED, pDeviceName, nDeviceType, pProviderName);
                }
                else
                {
                    // DetectionFinished will finished when MBR overwritten
                }
            }
        }

        /// <summary>
        /// Keys 13, 14, 15, 16, 38 and 39 are the source types that the port vconf maps use. Any
        /// other source type cannot hold a status.
        /// </summary>
        private void m_InitializeDetectionStatusMap()
        {
            m_mDetectionStatus?.Clear();

            m_mDetectionStatus?.Add(13, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_INITIALISE);
            m_mDetectionStatus?.Add(14, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_INITIALISE);
            m_mDetectionStatus?.Add(15, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_INITIALISE);
            m_mDetectionStatus?.Add(16, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_INITIALISE);
            m_mDetectionStatus?.Add(38, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_INITIALISE);
            m_mDetectionStatus?.Add(39, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_INITIALISE);
        }

        /// <summary>
        /// Keeps the last port in detector state 2. With ports 13 and 15 both at 2, the launched
        /// source becomes 15.
        /// </summary>
        private void m_SetLauchedSourceType()
        {
            for (int src = 0; src < m_nNumOfHDMI; src++) // except Optical
            {
                int nHDMISourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)src);
                if (2 == GetDeviceDetectorPortState(nHDMISourceType))
                {
                    m_nLaunchedSourceType = nHDMISourceType;
                }
            }
        }

        /// <summary>
        /// Reads the port's detector state and returns the value GetInt produced, without checking
        /// its return code. A source type outside the six mapped ones throws from the key lookup.
        /// </summary>
        private int GetDeviceDetectorPortState(int nSourceType)
        {
            int nState = 0;

            if (Tizen.TV.System.Vconf.GetInt(ConvertSourceTypeToDeviceDetectorVconf(nSourceType), out nState) != 0)
            {
                // do nothing
            }

            return nState;
        }

        /// <summary>
        /// Stores the result and updates the view for it. FAIL shows the manual-setup subtitle with
        /// Setup and Cancel, and ONGOING only hides the buttons. SUCCESS and
        /// SUCCESS_STB_NONEED_ONTV put the device name into the subtitle, and SUCCESS_STB adds
        /// Complete and Cancel.
        /// </summary>
        private static void SetDetectionResult(DETECT_RESULT nDetection)
        {
            m_nDetectionResult = nDetection;
            switch (m_nDetectionResult)
            {
                case DETECT_RESULT.DETECT_FAIL:
                    FSLogger.Info("result show DETECT FAIL");
                    mainPage?.SetSubtitle(Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource.Resources.TV_SID_SOURCE_SETUP_DEVICE_MANUALLY_SMART_REMOTE);
                    mainPage?.HideButtonLayout();
                    CreateButton("SetupButton");
                    CreateButton("CancelButton");
                    break;
                case DETECT_RESULT.DETECT_ONGOING:
                    FSLogger.Info("result show DETECT_ONGOING");
                    mainPage?.HideButtonLayout();
                    break;
                case DETECT_RESULT.DETECT_SUCCESS:
                    FSLogger.Info("result show DETECT_SUCCESS");
                    mainPage?.HideLoadingStatus();

                    FSLogger.Info("m_strSuccessDeviceName : " + m_strSuccessDeviceName);
                    // Only an exact empty string hides the text. A null name reaches the else
                    // branch, where string.Replace with a null value removes the {0} placeholder.
                    if (m_strSuccessDeviceName == "")
                    {
                        FSLogger.Info("m_strSuccessDeviceName empty");
                        mainPage?.HideButtonLayout();
                    }
                    else
                    {
                        // With an empty item list the subtitle is left as it was.
                        if (m_vHdmiItemLayout.Count >= 1)
                        {
                            FSLogger.Info("m_vHdmiItemLayout at least one exist");

                            string str = TextResource.Resources.TV_SID_MIX_SUCCESSFULLY_DETECTED_CHANGING;
                            str = str.Replace("{0}", m_strSuccessDeviceName);
                            FSLogger.Info("text: " + str);
                            
                            mainPage?.SetSubtitle(str);
                            mainPage?.HideButtonLayout();
                        }
                    }
                    break;
                case DETECT_RESULT.DETECT_SUCCESS_STB:
                    FSLogger.Info("result show DETECT_SUCCESS_STB");
                    mainPage?.HideLoadingStatus();
                    string str2 = TextResource.Resources.TV_SID_SOURCE_MIX_ENJOY_MORE_CONTENT_SERVICE_PROVIER;
                    str2 = str2.Replace("{0}", m_strSuccessDeviceName);
                    FSLogger.Info("text: " + str2);
                    mainPage?.SetSubtitle(str2);
                    mainPage?.HideButtonLayout();
                    CreateButton("CompleteButton");
                    CreateButton("CancelButton");
                    break;
                case DETECT_RESULT.DETECT_SUCCESS_STB_NONEED_ONTV:
                    FSLogger.Info("result show DETECT_SUCCESS_STB_NONEED_ONTV");
                    string str3 = TextResource.Resources.TV_SID_MIX_SUCCESSFULLY_DETECTED_CHANGING;
                    str3 = str3.Replace("{0}", m_strSuccessDeviceName);
                    FSLogger.Info("text: " + str3);
                    mainPage?.SetSubtitle(str3);
                    mainPage?.HideButtonLayout();
                    break;
            }
        }

        /// <summary>
        /// Ends the page. Marks the phase COMPLETED so keys are ignored, stops the detector scan,
        /// and writes status 3 when no success was recorded. It then switches to the target source
        /// and restores AVOC game mode. The app itself exits 600 ms later, from the exit-hotplug
        /// timer.
        /// </summary>
        private static void ExitHotplug()
        {
            m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_COMPLETED;
            FSLogger.Info("ExitHotplug");
            APIWrapper.DeviceDetectorOOBEScanStop();

            if (!m_bDetectionSuccess)
            {
                Tizen.TV.System.Vconf.SetInt("memory/mbr/hotplug_auto_detection_status", 3);
            }

            m_SetSourceInHotPlug();
            MBRAvocUtil.SetAVOCGameMode();
            FSLogger.Error("[MBR destroy] do not launch tv viewer");

            DestroyExitHotplugTimer();
            ExitHotplugTimerStart();


        }
        #region control btn
        private void HideAllButtons()
        {
            SetupButton?.Hide();
            CompleteButton?.Hide();
            CancelButton?.Hide();

            mainPage?.UpdateLayout();
        }

        /// <summary>
        /// Dispatches on the button Name. Setup hands over to the MBR app, Complete moves to the
        /// next wizard page and Cancel runs ExitHotplug.
        /// </summary>
        static private void buttonClicked(ButtonBasicText btn)
        {
            FSLogger.Info(btn.Name + " clicked");
            if (btn.Name == "SetupButton")
            {
                m_GotoMBRSetup();
            }
            else if (btn.Name == "CompleteButton")
            {
                // Complete stops the scan and sets the source here directly, not through
                // ExitHotplug, so the wizard moves on to the next page instead of exiting.
                APIWrapper.DeviceDetectorOOBEScanStop();
                m_SetSourceInHotPlug();

                WizardPageControl.GotoNextPage();
            }
            else if (btn.Name == "CancelButton")
            {
                ExitHotplug();
            }
        }

        /// <summary>
        /// Sets the target source and launches the MBR app with the hotplug caller and its TV
        /// config path, then exits this page after 3500 ms. A failed launch is only logged inside
        /// m_RunApp, and the exit still follows.
        /// </summary>
        private static void m_GotoMBRSetup()
        {
            FSLogger.Info("start m_GotoMBRSetup");
            m_SetSourceInHotPlug();


            FSLogger.Info("launch mbr app");
            Dictionary<string, string> mParam = new Dictionary<string, string>();
            mParam["called_app"] = "mbr_hotplug_ug";
            mParam["uri"] = "/usr/apps/org.tizen.mbr-app/config/mbr-app-config_TV.json";
            m_RunApp("org.tizen.mbr-app", ref mParam);


            FSLogger.Info("exit hot plug");
            DestroyExitTimer();
            ExitTimerStart();
        }

        /// <summary>
        /// Source to switch to, tried in order: the cached summary source, then a fresh
        /// CheckTargetSource result, then the launched source. Each step treats only -5 as missing.
        /// </summary>
        private static void m_SetSourceInHotPlug()
        {
            int nSourceTypeForSummary = m_nWizardSourceForSummary;
            FSLogger.Info($"[SetSource] GetWizardMBRSourceForSummary : {nSourceTypeForSummary}");
            if (nSourceTypeForSummary != -5)
            {
                SetSource(nSourceTypeForSummary);
            }
            else
            {
                CheckTargetSource();
                if (m_nSourceTypeInHotPlug != -5)
                {
                    FSLogger.Info($"last source is nSourceTypeInHotPlug{m_nSourceTypeInHotPlug}");
                    SetSource(m_nSourceTypeInHotPlug);
                }
                else
                {
                    FSLogger.Info("invalid nSourceTypeInHotPlug, try to set to LaunchedSource");
                    if (m_nLaunchedSourceType == -5)
                    {
                        FSLogger.Error("LaunchedSource is invalid");
                    }
                    else
                        SetSource(m_nLaunchedSourceType);
                }
            }
        }
        #endregion        
        #region launch app
        /// <summary>
        /// Copies each parameter into the AppControl extra data and sends a launch request. Any
        /// exception is logged and turned into false. The dictionary is passed by ref but not
        /// modified.
        /// </summary>
        private static bool m_RunApp(string strAPPName, ref Dictionary<string, string> mParam)
        {

            try
            {
                AppControl ac = new AppControl();
                foreach (var item in mParam)
                {
                    ac?.ExtraData?.Add(item.Key, item.Value);
                }
                ac.ApplicationId = strAPPName;
                AppControl.SendLaunchRequest(ac);
                return true;
            }
            catch (LaunchRejectedException e)
            {
                FSLogger.Error("Launch rejected will be launched by AppControl!: " + e.Message);
                return false;
            }
            catch (PermissionDeniedException e)
            {
                FSLogger.Error("AppControl permission denied: " + e.Message + " ");
                return false;
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message );
                return false;
            }
        }
        #endregion
        
        #region control events
        /// <summary>
        /// Button key handling. Right from Setup or Complete moves focus to Cancel, and Left from
        /// Cancel moves to Setup if it exists or else to Complete; both keys are consumed. Return
        /// clicks the button the key came from but returns false, as do all other keys and key-up
        /// events.
        /// </summary>
        private static bool OnkeyDownCallback(object source, View.KeyEventArgs e)
        {
            if (e.Key.State.Equals(Key.StateType.Down) == false)
                return false;

            string strKeyFocusObj = string.Empty;
            ButtonBasicText btnObj = source as ButtonBasicText;

            if (btnObj is not null)
            {
                strKeyFocusObj = btnObj.Name;
            }

            FSLogger.Info("Button Name : " + strKeyFocusObj + ",  Key Name : " + e.Key.KeyPressedName);

            if ((strKeyFocusObj == "SetupButton" || strKeyFocusObj == "CompleteButton") && e.Key.KeyPressedName == "Right")
            {
                FocusManager.Instance.SetCurrentFocusView(CancelButton);
                return true;
            }
            else if (strKeyFocusObj == "CancelButton" && e.Key.KeyPressedName == "Left")
            {
                // The handle's boolean test picks the button to focus, and Setup takes precedence
                // over Complete.
                if (SetupButton)
                {
                    FocusManager.Instance.SetCurrentFocusView(SetupButton);
                }
                else if (CompleteButton)
                {
                    FocusManager.Instance.SetCurrentFocusView(CompleteButton);
                }

                return true;
            }

            else if (e.Key.KeyPressedName == "Return")
            {
                if (source is ButtonBasicText btn)
                {
                    buttonClicked(btn);
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Runs only from INITIALISE or PREPARING, so a second OnShow during or after a scan does
        /// nothing. Either the unknown-device case schedules the failure result, or the scan
        /// starts.
        /// </summary>
        private void StartDeviceDetection()
        {

            if (AUTO_DETECTION_STATUS.AUTO_DETECT_INITIALISE == m_nAutoDetectionStatus
                || AUTO_DETECTION_STATUS.AUTO_DETECT_PREPARING == m_nAutoDetectionStatus)
            {
                m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_PREPARING;
                // The hotplug_auto_detection_status key moves through 0 here, 1 on scan start or a
                // new port, 2 on success, and 3 on exit without success.
                Tizen.TV.System.Vconf.SetInt("memory/mbr/hotplug_auto_detection_status", 0);

                if (m_StopForUnknownDeviceCase())
                {
                    FSLogger.Error("Stop detection because unknown deivce");
                    return;
                }
                else
                {
                    m_CheckStartScan();
                }
            }
        }

        /// <summary>
        /// Decides whether a leftover unknown device should stop detection. A first-screen launch
        /// checks only the current input. Any other launch checks every listed item, and any
        /// unknown one sets the result. A hit marks the phase COMPLETED and starts the 500 ms timer
        /// that shows failure.
        /// </summary>
        private bool m_StopForUnknownDeviceCase()
        {
            bool bRet = false;

            FSLogger.Info("m_strLauncherName[" + m_strLauncherName + "]");
            string strFirstScreen = Tizen.TV.System.Vconf.GetString("db/first_screen/type");
            FSLogger.Info("first screen " + strFirstScreen);
            if (strFirstScreen != null && strFirstScreen.Equals(m_strLauncherName))
            {
                // port info will not change.
                int nCurSourceType = GetSource();
                FSLogger.Error($"nCurSourceType[{nCurSourceType}]");
                bRet = m_CheckUnknownDevice(nCurSourceType);
            }
            else
            {
                for (int i = 0; i < m_vHdmiItemLayout.Count; i++)
                {
                    int nCurSourceType = m_vHdmiItemLayout[i].nSourceType;
                    if (m_CheckUnknownDevice(nCurSourceType))
                    {
                        // it can be wrong, when there are one more detected layout(STB, BMP...) with unknown layout
                        bRet = true;
                    }

                }
            }

            if (bRet)
            {
                FSLogger.Info("unknown case");
                m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_COMPLETED;
                DestroyStopDetectionTimer();
                StopDetectionTimerStart();
            }

            return bRet;
        }

        /// <summary>
        /// For a port whose detection vconf contains "unknown", shows the unknown label, marks the
        /// port FAILED and rewrites its vconf to no_need. After that rewrite the port no longer
        /// reads as unknown.
        /// </summary>
        private bool m_CheckUnknownDevice(int nHDMISourceType)
        {
            bool bUnknown = false;
            bUnknown = CheckSourceDetectionStateVconf(nHDMISourceType, "unknown");
            FSLogger.Info($"bUnknown[{bUnknown}]");

            if (!bUnknown)
            {
                return false;
            }

            // Do not need to check results of previous auto detection.
            {
                RemoveDeviceInfo(nHDMISourceType);
                SetDeviceNameAndIconByPort(nHDMISourceType, Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource.Resources.SID_UNKNOWN, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED, false, DetectorAPI.device_detector_device_type.DEVICE_TYPE_NONE);
                SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED);
                SetSourceDetectionStateVconf(MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_NO_NEED, nHDMISourceType);
            }

            return bUnknown;
        }

        private void m_CheckStartScan()
        {
            m_StartScan();
        }

        /// <summary>
        /// Missing keys read as NOT_PLUGGED, which keeps unmapped source types out of the list and
        /// the UI.
        /// </summary>
        private static IDENTIFY_ITEM_STATUS GetDetectionStatusForHDMI(int nSourceType)
        {
            FSLogger.Info($"nSourceType[{nSourceType}]");
            if (m_mDetectionStatus?.ContainsKey(nSourceType) ?? false)
            {
                FSLogger.Info($"nSourceType[{nSourceType}] m_mDetectionStatus[{m_mDetectionStatus[nSourceType]}]");
                return m_mDetectionStatus[nSourceType];
            }
            else
            {
                FSLogger.Error($"detection source not found (nSourceType[{nSourceType}]");
                return IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED;
            }
        }

        private static void SetDetectionStatusForHDMI(int nSourceType, IDENTIFY_ITEM_STATUS nDetectionStatusForHDMI)
        {
            FSLogger.Info($"nSourceType[{nSourceType}], nDetectionStatusForHDMI[{nDetectionStatusForHDMI}]");
            if (m_mDetectionStatus?.ContainsKey(nSourceType) ?? false)
            {
                m_mDetectionStatus[nSourceType] = nDetectionStatusForHDMI;
                FSLogger.Info($"m_mDetectionStatus: {m_mDetectionStatus[nSourceType]})");
            }
            else
            {
                FSLogger.Error($"detection source not found (nSourceType[{nSourceType}])");
            }
        }

        /// <summary>
        /// Marks the phase STARTED and writes status 1 before asking the detector to start the OOBE
        /// scan.
        /// </summary>
        private void m_StartScan()
        {
            FSLogger.Info("m_StartScan");
            m_nAutoDetectionStatus = AUTO_DETECTION_STATUS.AUTO_DETECT_STARTED;
            Tizen.TV.System.Vconf.SetInt("memory/mbr/hotplug_auto_detection_status", 1);
            APIWrapper.DeviceDetectorOOBEScanStart();
        }


        // Is the page launched by first screen?
        //	 m_IsLaunchedByFS() = true  --> strLauncherName = db/first_screen/type
        //	 m_IsLaunchedByFS() = false --> strLauncherName = "" or "well_known" or "shp_handover"
        private bool m_IsLaunchedByFS(string strLauncherName)
        {
            bool bRet = false;
            string strFirstScreen = Tizen.TV.System.Vconf.GetString("db/first_screen/type");
            FSLogger.Info("first screen " + strFirstScreen);
            FSLogger.Info("strLauncherName " + strLauncherName);
            // A null first-screen value counts as not launched from the first screen.
            if (strFirstScreen != null && strFirstScreen.Equals(strLauncherName))
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Uses the TV's current input as the launch source; GetSource describes the value it
        /// returns on failure.
        /// </summary>
        private void m_SetLauchedSourceTypeForFS()
        {
            m_nLaunchedSourceType = GetSource();
            FSLogger.Info($"m_nLaunchedSourceType[{m_nLaunchedSourceType}]");
        }

        /// <summary>
        /// First-screen marking. The launched source always starts. Another port starts only if its
        /// detection vconf contains "not_detected" and it passes the port-state and signal check.
        /// Ports holding "unknown,mbr", "detected,mbr" or "no_need,mbr" are left NOT_PLUGGED.
        /// </summary>
        private void m_InitializeDevicesForFS(int nLaunchedSourceType)
        {
            for (int src = 0; src < m_nNumOfHDMI; src++) // except Optical
            {
                int nHDMISourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)src);
                FSLogger.Info($"nHDMISourceType[{nHDMISourceType}] GetDeviceDetectorPortState[{GetDeviceDetectorPortState(nHDMISourceType)}] GetHDMIStatusBySysVconf[{GetHDMIStatusBySysVconf(nHDMISourceType)}]");

                if (nHDMISourceType == nLaunchedSourceType)
                {
                    //start launched source
                    SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_STARTED);
                    RemoveDeviceInfo(nHDMISourceType);
                }
                else if (CheckSourceDetectionStateVconf(nHDMISourceType, "not_detected"))
                {
                    if (m_IsNeedToStartIdentifySource(nHDMISourceType))
                    {
                        FSLogger.Info($"set IDENTIFY_ITEM_STARTED to source: {nHDMISourceType}");
                        SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_STARTED);
                        RemoveDeviceInfo(nHDMISourceType);
                    }
                    else
                    {
                        SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED);
                    }
                }
                else
                {
                    SetDetectionStatusForHDMI(nHDMISourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED);
                }
            }
        }

        private static void RemoveDeviceInfo(int nSourceType)
        {
            // removed mvp_cec and vconf of device info, use OOB
            FSLogger.Info($"start remove mbr (nSourceType = {nSourceType})");

            // MBRActivityUtil clears the port's stored device info and returns the STB count,
            // which replaces m_nNumOfSTB.
            m_nNumOfSTB = MBRActivityUtil.RemoveDeviceInfo(nSourceType, m_nNumOfSTB);
        }

        /// <summary>
        /// MBR service event handler. The JSON payload must carry EventType; a missing ModifyType
        /// becomes -1. Only an activity-database ADD is acted on: it finishes that port as
        /// controllable, then tells the detector that the MBR download is done.
        /// </summary>
        private static void MbrStateChanged(IntPtr userData, string eventData)
        {
            FSLogger.Info("Mbr event has been received from mbr api");

            if (eventData != null && eventData != "")
            {
                FSLogger.Info("Event Data : " + eventData);

                var json = JObject.Parse(eventData);
                string eventTypeInStr = json["EventType"].ToString();
                MbrEventMessage eventType = (MbrEventMessage)Int32.Parse(eventTypeInStr, NumberStyles.Any, CultureInfo.InvariantCulture);
                FSLogger.Debug("    [MbrEventMessage] " + eventType.ToString());

                string mdtype = json["ModifyType"]?.ToString();
                ActivityModifyType modifyType = (ActivityModifyType)Int32.Parse(mdtype ?? "-1", NumberStyles.Any, CultureInfo.InvariantCulture);
                FSLogger.Debug("    [ActivityModifyType] " + modifyType.ToString());

                //According to source
                string source = json["SourceType"]?.ToString();
                FSLogger.Debug("    [Source] " + source);

                //According to oldSource
                string oldSource = json["OldSourceType"]?.ToString();
                FSLogger.Debug("    [oldSource (Modfied only)] " + oldSource);

                if (eventType == MbrEventMessage.WIZARD_MBR_EVENT_MBR_ACTIVITY_DATABASE)
                {
                    if (modifyType == ActivityModifyType.MODIFY_TYPE_ADD)
                    {
                        FSLogger.Info("MODIFY_TYPE_ADD");
                        int nSourceType;
                        // A SourceType that is missing or does not parse leaves 0, and that value
                        // is passed on.
                        int.TryParse(source, NumberStyles.Any, CultureInfo.InvariantCulture, out nSourceType);
                        MBRSetupIsCompletedSucessfully(nSourceType);

                        //Tell mvp_cec that MBR overwritting finishedly
                        APIWrapper.DeviceDetectorSetMBRDownloadFinished();
                    }
                    else if (modifyType == ActivityModifyType.MODIFY_TYPE_NONE)
                    {
                        FSLogger.Info("MODIFY_TYPE_NONE");
                    }
                }
            }
        }

        /// <summary>
        /// Completion after MBR setup. Reads the detected device; an STB is saved as the PnP source
        /// and MSO name and counted. The port then finishes as COMPLETED_CAN_CONTROL whatever its
        /// device type.
        /// </summary>
        private static void MBRSetupIsCompletedSucessfully(int nSourceType)
        {
            FSLogger.Info($"source type = {nSourceType}");
            DetectorAPI.device_detector_device_type nDeviceType = DetectorAPI.device_detector_device_type.DEVICE_TYPE_NONE;
            string pDeviceName = null;
            string pProviderName = null;
            MBRDetectionUtil.GetDetectedDeviceInfo(nSourceType, ref nDeviceType, ref pDeviceName, ref pProviderName);

            FSLogger.Info($"nDeviceType:{nDeviceType} pDeviceName:{pDeviceName} pProviderName:{pProviderName}");

            if (DetectorAPI.device_detector_device_type.DEVICE_TYPE_STB == nDeviceType)
            {
                MBRVconfUtil.SetMBRPnpSource(nSourceType);
                MBRVconfUtil.SetMBRPnpMsoName(pDeviceName);

                m_nNumOfSTB++;
                FSLogger.Error($"STB strDeviceName = {pDeviceName}, m_nNumOfSTB = {m_nNumOfSTB}");
            }

            FSLogger.Info("detecting is sucessful");
            DetectionFinished(nSourceType, IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED_CAN_CONTROL, pDeviceName, nDeviceType, pProviderName);
        }

        /// <summary>
        /// Identification starts only when the port state is 2 and the system signal is SIGNAL_OK.
        /// Any other combination leaves the port unmarked for identification.
        /// </summary>
        private bool m_IsNeedToStartIdentifySource(int nSourceType)
        {
            if (2 == GetDeviceDetectorPortState(nSourceType) && SYS_HDMI_STATE.SYS_HDMI_SIGNAL_OK == (SYS_HDMI_STATE)GetHDMIStatusBySysVconf(nSourceType))
            {
                FSLogger.Info("NeedToStartIdentifySource");
                return true;
            }
            return false;
        }

        private string ConvertSourceTypeToDeviceDetectorVconf(int nSourceType)
        {
            // Builds the source-to-key map on each call. A source type outside the six keys throws
            // KeyNotFoundException.
            Dictionary<int, string> mSource_Vconf = new Dictionary<int, string>
            {
                { 13, MBR_VCONKEY_DEVICE_DETECT_PORT1},
                { 14, MBR_VCONKEY_DEVICE_DETECT_PORT2},
                { 15, MBR_VCONKEY_DEVICE_DETECT_PORT3},
                { 16, MBR_VCONKEY_DEVICE_DETECT_PORT4},
                { 38, MBR_VCONKEY_DEVICE_DETECT_PORT5 },
                { 39, MBR_VCONKEY_DEVICE_DETECT_PORT6 }
            };

            return mSource_Vconf[nSourceType];
        }

        private int GetHDMIStatusBySysVconf(int nSourceType)
        {
            int nState = (int)SYS_HDMI_STATE.SYS_HDMI_SIGNAL_NOT_SUPPORT;

            Dictionary<int, string> mSource_Vconf = new Dictionary<int, string>
            {
                { 13, SOURCE_PLUG_SYSMAN_HDMI1},
                { 14, SOURCE_PLUG_SYSMAN_HDMI2},
                { 15, SOURCE_PLUG_SYSMAN_HDMI3},
                { 16, SOURCE_PLUG_SYSMAN_HDMI4},
                { 38, SOURCE_PLUG_SYSMAN_HDMI5 },
                { 39, SOURCE_PLUG_SYSMAN_HDMI6 }
            };

            // Reads the sysman signal key for the port without checking the GetInt return code. An
            // unmapped source type throws from the lookup.
            Tizen.TV.System.Vconf.GetInt(mSource_Vconf[nSourceType], out nState);
            FSLogger.Info($"nSourceType[{nSourceType}] nState[{nState}]");
            return nState;
        }

        private bool CheckSourceDetectionStateVconf(int nSourceType, string strCheckState)
        {
            string pVconfStringValue = Tizen.TV.System.Vconf.GetString(MBRDetectionUtil.ConvertSourceTypeToDetectionVconf(nSourceType));

            // Substring test on the port's detection vconf text; a null value returns false.
            // Example: "not_detected,mbr" passes a check for "detected" as well as a check for
            // "not_detected".
            if (pVconfStringValue != null && pVconfStringValue.Contains(strCheckState))
            {
                return true;
            }
            return false;
        }

        private static void SetSourceDetectionStateVconf(MBR_SOURCE_DETECTION_VCONF nDetectionState, int nSourceType)
        {
            FSLogger.Info($"nDetectionState[{nDetectionState}], nSourceType[{nSourceType}]");
            Dictionary<MBR_SOURCE_DETECTION_VCONF, string> mDetection_Vconf = new Dictionary<MBR_SOURCE_DETECTION_VCONF, string>
            {
                { MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_UNKNOWN, UNKNOWN_BY_MBR},
                { MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_NOT_DETECTED, NOT_DETECTED_BY_MBR},
                { MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_DETECTED, DETECTED_BY_MBR},
                { MBR_SOURCE_DETECTION_VCONF.MBR_SOURCE_DETECTION_VCONF_NO_NEED, NO_NEED_BY_MBR},
            };

            // Writes the port's detection vconf as one of the four comma-joined strings, chosen by
            // the enum value.
            Tizen.TV.System.Vconf.SetString(MBRDetectionUtil.ConvertSourceTypeToDetectionVconf(nSourceType), mDetection_Vconf[nDetectionState]);
        }

        private void m_RegisterVconfChanged()
        {
            FSLogger.Info("Vconf notify");

            Tizen.TV.System.Vconf.NotifyKeyChanged(MBR_VCONKEY_DEVICE_DETECT_PORT1, m_OnVconfCB, IntPtr.Zero);
            Tizen.TV.System.Vconf.NotifyKeyChanged(MBR_VCONKEY_DEVICE_DETECT_PORT2, m_OnVconfCB, IntPtr.Zero);
            Tizen.TV.System.Vconf.NotifyKeyChanged(MBR_VCONKEY_DEVICE_DETECT_PORT3, m_OnVconfCB, IntPtr.Zero);
            Tizen.TV.System.Vconf.NotifyKeyChanged(MBR_VCONKEY_DEVICE_DETECT_PORT4, m_OnVconfCB, IntPtr.Zero);
            Tizen.TV.System.Vconf.NotifyKeyChanged(MBR_VCONKEY_DEVICE_DETECT_PORT5, m_OnVconfCB, IntPtr.Zero);
            Tizen.TV.System.Vconf.NotifyKeyChanged(MBR_VCONKEY_DEVICE_DETECT_PORT6, m_OnVconfCB, IntPtr.Zero);
        }

        /// <summary>
        /// Vconf change handler for the six port keys. The key name is marshalled out of the node
        /// and mapped to its source type. The port state is then re-read from vconf rather than
        /// taken from the node.
        /// </summary>
        private void m_OnVconfCB(IntPtr node, IntPtr userData)
        {
            FSLogger.Info("m_OnVconfCB");
            Dictionary<string, int> mPortVconf_Source = new Dictionary<string, int>
            {
                { MBR_VCONKEY_DEVICE_DETECT_PORT1, 13},
                { MBR_VCONKEY_DEVICE_DETECT_PORT2, 14},
                { MBR_VCONKEY_DEVICE_DETECT_PORT3, 15},
                { MBR_VCONKEY_DEVICE_DETECT_PORT4, 16},
                { MBR_VCONKEY_DEVICE_DETECT_PORT5, 38},
                { MBR_VCONKEY_DEVICE_DETECT_PORT6, 39}
            };

            var keynode = (Tizen.TV.System.VconfKeyNode)Marshal.PtrToStructure(node, typeof(Tizen.TV.System.VconfKeyNode));
            string pVconfKeyName = Vconf.KeynodeGetName(ref keynode);
            int nDetectResult = GetDeviceDetectorPortState(mPortVconf_Source[pVconfKeyName]);

            GetDetectedDeviceInfoByVconf(mPortVconf_Source[pVconfKeyName], nDetectResult);
        }

        /// <summary>
        /// Returns true for every page name; the argument is not read.
        /// </summary>
        private static bool IsNeedOnTVPageByMessage(string pageName)
        {
            bool bRet = true;
            return bRet;
        }

        /// <summary>
        /// Returns false while memory/epg/guide_show holds a value above 0, and true otherwise.
        /// </summary>
        private static bool IsLaunchTVViewerExitCase()
        {
            int nGudeState = 0;

            Tizen.TV.System.Vconf.GetInt("memory/epg/guide_show", out nGudeState);
            if (nGudeState > 0)
            {
                FSLogger.Info("guide show state, so TV Viewer do not launch");
                return false;
            }
            else
                return true;
        }

        private static bool IsTVViewerOn()
        {
            bool bRet = false;
            // True only for the resume_focus and resume_unfocus viewer states; a null value gives
            // false.
            string pTVViewerState = Tizen.TV.System.Vconf.GetString("memory/tv-viewer/viewer_state");
            if (pTVViewerState != null)
            {
                FSLogger.Info("mbr_mode - pTVViewerState:" + pTVViewerState);
                if (pTVViewerState.Equals("resume_focus") || pTVViewerState.Equals("resume_unfocus"))
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// m_IsRVUSource
        /// only use by m_launchTVviewer
        /// </summary>
        /// <returns>true false</returns>
        private static bool m_IsRVUSource()
        {
            bool bRet = false;

            string pEdenSourceValue = Tizen.TV.System.Vconf.GetString("memory/eden/source/current_source");
            FSLogger.Info("pEdenSourceValue : " + pEdenSourceValue);

            if (pEdenSourceValue != null)
            {
                // Plain substring match on the JSON text of the current source, looking for a
                // source_type of rvu.
                if (pEdenSourceValue.Contains("\"source_type\":\"rvu\""))
                {
                    bRet = true;
                }
            }

            FSLogger.Info($"bRVUSource : {bRet}");
            return bRet;
        }

        /// <summary>
        /// Launches the TV viewer with the MBR app as caller. An RVU source adds the activate init
        /// flag, and the no-signal extras are added only when the signal flag is false.
        /// </summary>
        private static void LaunchTVViewer()
        {
            FSLogger.Info("LaunchTVViewer");
            bool bCurSourceSignalOk = true;
            FSLogger.Info($"bCurSourceSignalOk : {bCurSourceSignalOk}");

            bool bRVUSource = m_IsRVUSource();
            FSLogger.Info($"bRVUSource : {bRVUSource}");

            AppControl appCtrl = new AppControl();
            appCtrl.ExtraData.Add("called_app", "org.tizen.mbr-app");

            if (bRVUSource)
            {
                appCtrl.ExtraData.Add("init", "activate");
                FSLogger.Error("launch tv viewer for RVU");
            }
            else if (!bCurSourceSignalOk)
            {
                appCtrl.ExtraData.Add("show", "nosignal");
                appCtrl.ExtraData.Add("type", "mbr");
                FSLogger.Error("launch tv viewer for nosignal power button");
            }
            else
            {
                FSLogger.Error("launch tv viewer for clear screen");
            }

            appCtrl.ApplicationId = "org.tizen.tv-viewer";
            AppControl.SendLaunchRequest(appCtrl);
        }

        /// <summary>
        /// Launches the app named by the add-to-home vconf with the smarthub_key entry point and
        /// addToHome set, and stores that id in APP_ID.
        /// </summary>
        private static void LaunchFirstScreenApp()
        {
            FSLogger.Info("LaunchFirstScreenApp");

            AppControl appCtrl = new AppControl();
            appCtrl.ExtraData.Add("called_app", "org.tizen.mbr-app");
            appCtrl.ExtraData.Add("entry_point", "smarthub_key");
            appCtrl.ExtraData.Add("addToHome", "true");

            FSLogger.Error("launch Home with adding launcher icon");
            APP_ID = Vconf.GetString(DB_ADDTOHOME_TYPE);
            appCtrl.ApplicationId = APP_ID;
            AppControl.SendLaunchRequest(appCtrl);
        }

        /// <summary>
        /// Reads the current main-profile input through TVServiceAPI inside FSTimeoutCall.Run with
        /// the value 6000. A result other than 1 is logged, and the source is returned as an int
        /// either way. It stays Source.Undefined if GetCurrentSourceInfo never set it.
        /// </summary>
        private int GetSource()
        {
            Source source = Source.Undefined;
            int result = 0;
            Tizen.TV.Service.CoBA.Common.FSTimeoutCall.Run<object>((o) =>
            {
                using (ISourceControl SourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.MAIN, 0))
                {
                    result = SourceControl.GetCurrentSourceInfo(ref source); //scm_source_value
                }
            }, null, 6000, "GetSource");

            FSLogger.Info($"[MVP] GetCurrentSourceInfo source : {source}");
            if (result != 1)
            {
                FSLogger.Error($"[MVP] Cannot get current source type !!! result : {result}");
            }

            return (int)source;
        }

        /// <summary>
        /// Casts the source type straight to Source and asks the main-profile source control to
        /// switch to it.
        /// </summary>
        private static void SetSource(int nSourceType)
        {
            using (ISourceControl SourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.MAIN, 0))
            {
                FSLogger.Info("SetSource");

                Source source = (Source)nSourceType;
                SourceControl.SetSource(source, "");
            }
        }

        /// <summary>
        /// createAndShowChooseOneMsgBoxThroughManager   
        /// </summary>
        private static void CreateAndShowChooseOneMsgBox()
        {
            FSLogger.Info("CreateAndShowChooseOneMsgBox");
            for (int i = 0; i < m_vHdmiItemLayout.Count; i++)
            {
                FSLogger.Info($"m_vHdmiItemLayout[{i}] : {m_vHdmiItemLayout[i].sourceName}, {m_vHdmiItemLayout[i].nDeviceType}, {m_vHdmiItemLayout[i].iconPath}");
            }

            // The popup gets a new list from ToList, so adding or removing items in
            // m_vHdmiItemLayout later does not change the popup's list. Each call replaces the
            // stored popup.
            popup = new Popup(m_vHdmiItemLayout.ToList());
        }

        private static Popup popup = null;
    }

}
