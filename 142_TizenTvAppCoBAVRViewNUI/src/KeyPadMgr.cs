/*
 * Manages the lifetime of the single active keypad view. OnInit stores the app and preloads shared
 * pad resources. OnStart picks a concrete KeyPadBase singleton from the pad name, pad shape and
 * view category, and OnDestory or OnEnd tear that pad down and null the same singleton. OnStart
 * also waits for a pending type-check thread and may start a background XML parse. For views other
 * than setting and switch it creates the key processor and subscribes to focus events, which
 * restart the exit timer and record the focused name; flagRelease tells OnDestory whether that
 * subscription happened.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.Applications;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.TV.System.Mbr;
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIControls;
using Tizen.TV.UIFW.UIGraphics;
using Tizen.NUI;
using Tizen.TV.NUI.GUIComponents;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class KeyPadMgr
    {
        private static KeyPadMgr instance = null;
        /// <summary>
        /// True only when OnStart created KeyProcess and hooked OnFocusEvent; OnDestory checks it
        /// so setting and switch views do not tear down a key processor they never created.
        /// </summary>
        private bool flagRelease = false;
        private NUIApp App = null;
        /// <summary>
        /// Name from the last focus-on event, except in the channel-input number case; OnInit
        /// resets it to null.
        /// </summary>
        private string currentFocus = null;
        public string CurrentFocus { get { return currentFocus; } }
        /// <summary>
        /// Reads shared ViewTypes state, so it reflects whatever OnStart last wrote rather than a
        /// per-instance value.
        /// </summary>
        public string CurKeyPadName => ViewTypes.KeyPadName;
        public TypeDef.GuideType VoiceGuideType { get; private set; } = TypeDef.GuideType.NONE;
        /// <summary>
        /// The concrete pad chosen by OnStart. It is null before the first start and after
        /// OnDestory or OnEnd, and both of those guard on it.
        /// </summary>
        private KeyPadBase padInstance = null;

        private KeyPadMgr() { }
        ~KeyPadMgr() { }
        /// <summary>
        /// Lazily created singleton. The setter lets callers drop it by assigning null, so the next
        /// access builds a fresh manager.
        /// </summary>
        public static KeyPadMgr Instance
        {
            get
            {
                if (instance == null)
                    instance = new KeyPadMgr();
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Runs on the worker thread started by OnStart. On failure it only logs and returns, so a
        /// bad XML file leaves parsing incomplete without throwing to anyone.
        /// </summary>
        public static void ThreadParseXml()
        {
            CommLogger.Error("ThreadParseXml START");
            if (XmlParse.Instance.OnStart() == false)
            {
                CommLogger.Error("Errors! Please check xml file!");
                return;
            }
            CommLogger.Error("ThreadParseXml END");
        }

        /// <summary>
        /// The ref parameter is only read, and the method always returns true.
        /// </summary>
        public bool OnInit(ref NUIApp app)
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnInit START");

            App = app;
            currentFocus = null;

            //Prepare UI resource in advance to optimize TV VR launch time.
            KeyPadBase.OnInit();

            CommLogger.Error("[PERFORMANCE_TEST] OnInit END");

            return true;
        }

        /// <summary>
        /// A name containing "_CIRCLE" gives a circle pad; any other name gives a rectangle pad
        /// whose class depends on catType. preType reaches only the circle color and secure layout.
        /// Returns without changes when name is null. It also returns when a circle name matches no
        /// known layout and no earlier pad is still set.
        /// </summary>
        public void OnStart(string name, string preType = null, TypeDef.Direction dir = TypeDef.Direction.None, TypeDef.GuideType type = TypeDef.GuideType.NONE, ViewTypes.ViewType catType = ViewTypes.ViewType.E_VIEW_NONE)
        {
            CommLogger.Error(String.Format("[PERFORMANCE_TEST] OnStart START: {0} {1} {2} {3}", name, dir, type, catType));

            if (name == null)
            {
                CommLogger.Error("Please check OnInit, name is NUll!");
                return;
            }

            // Cleared first, so a timer expiry left over from a previous session is not treated as
            // current.
            ExitTimer.Instance.IsExitTimerCome = false;

            ViewTypes.KeyPadName = name;
            VoiceGuideType = type;
            // Reset to rectangle on every start so an earlier circle type does not carry over.
            ViewTypes.KeyPadType = ViewTypes.PadType.RECTANGLE;
            if (ViewTypes.KeyPadName.Contains("_CIRCLE"))
            {
                ViewTypes.KeyPadType = ViewTypes.PadType.CIRCLE;
            }

            CommLogger.Error(String.Format("KeyPad: {0}, KeyPadType: {1}, catType: {2}", ViewTypes.KeyPadName, ViewTypes.KeyPadType, catType));

            if (ViewTypes.KeyPadType == ViewTypes.PadType.CIRCLE)
            {
                if (ViewTypes.KeyPadName == ResourceDef.LayoutBlackCirclePlayBack || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteCirclePlayBack || ViewTypes.KeyPadName == ResourceDef.LayoutMetalCirclePlayBack)
                {
                    padInstance = KeyPadCirclePostion.Instance;
                }
                else if (ViewTypes.KeyPadName == ResourceDef.LayoutBlackColorCircle || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteColorCircle
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalColorCircle || ViewTypes.KeyPadName == ResourceDef.LayoutBlackSecureCircle
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalSecureCircle || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteSecureCircle)
                {
                    padInstance = KeyPadCircleLayout.Instance;
                    ((KeyPadCircleLayout)(padInstance)).KeyPadType = preType;
                }
                else
                {
                    CommLogger.Error("Please check code or xml file not support this Layout now! ");
                    // For an unknown circle layout, the previous padInstance is reused if one is
                    // still set; only when there is none is the start abandoned.
                    if (padInstance == null)
                    {
                        return;
                    }
                }
            }
            else
            {
                // Among rectangle pads, the setting category gets the setting pad and every other
                // category gets the simple pad.
                if (catType == ViewTypes.ViewType.E_VIEW_SETTING)
                {
                    padInstance = KeyPadSetting.Instance;
                }
                else
                {
                    padInstance = KeyPadSimple.Instance;
                }
            }

            CommLogger.Error("=================== " + KeyPadCheck.PreRealPadType + ", " + ViewTypes.KeyPadName + " =================");
            // Setting pads skip the layout-info lookup and the XML reparse entirely.
            if (ViewTypes.realPadType != "SETTING")
            {
                // Waits for any running type-check thread before reading layout info; the
                // null-conditional makes this a no-op when no thread was started.
                WorkThread.checkTypeThread?.Join();
                KeyPadCheck.IsSupportDownloadAble = LayoutInfomation.Instance.GetLayoutInfo();
                CommLogger.Error("IsSupportDownloadAble: " + KeyPadCheck.IsSupportDownloadAble + ", IsUpdatingDevice: " + MbrKeyCodeUpdate.Instance.IsUpdatingDevice);

                if (KeyPadCheck.IsSupportDownloadAble == false)
                {
                    // Reparses when the pad is the TV key layout, when the name differs from the
                    // one recorded at the last start, or when the language changed. For example,
                    // starting the same non-TV-key layout twice with no language change starts no
                    // thread.
                    if (ViewTypes.KeyPadName == ResourceDef.LayoutTvKey || KeyPadCheck.PreRealPadType != ViewTypes.KeyPadName || EnviromentCheck.IsLanguageChange() == true)
                    {
                        System.Threading.Thread thread = new System.Threading.Thread(ThreadParseXml);
                        thread.Start();
                        // Stored so other code can join the parse thread; OnStart does not wait
                        // for it.
                        WorkThread.xmlParseThread = thread;
                    }
                }
            }

            padInstance.OnStart();
            //launch by app no send signal
            if (EntryParameters.launch_mode != "init")
            {
                CheckApi.SetPadShowVconf(1);
            }

            // Recorded after the reparse decision above, so the next start compares against this
            // name.
            KeyPadCheck.PreRealPadType = ViewTypes.KeyPadName;
            flagRelease = false;
            // Setting and switch views get no key processor or focus handler, and flagRelease
            // stays false for them.
            if ((catType != ViewTypes.ViewType.E_VIEW_SETTING) &&
                (catType != ViewTypes.ViewType.E_VIEW_SWITCH))
            {
                KeyProcess.Instance.OnCreate();
                EventMgr.Instance.FocusEvent += OnFocusEvent;
                flagRelease = true;
            }

            // Color, secret and playback views start the normal exit timer immediately. Other
            // views start it only through OnFocusEvent, and only when they are subscribed to it.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR ||
                ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET ||
                ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
            }

            CommLogger.Error("[PERFORMANCE_TEST] OnStart END");
        }

        /// <summary>
        /// Does nothing when no pad is active. Otherwise it stops the exit timer and undoes the key
        /// processor and focus subscription only if OnStart made them. It then destroys the pad and
        /// nulls the matching singleton, so the next start builds a new one.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error(String.Format("[PERFORMANCE_TEST] OnDestory START {0}", ViewTypes.viewType));

            if (padInstance == null)
            {
                CommLogger.Error("Please check OnDestory, instance is NUll!");
                return;
            }

            ExitTimer.Instance.OnEndTimer();
            if (flagRelease)
            {
                KeyProcess.Instance.OnDestory();
                KeyProcess.Instance = null;
                EventMgr.Instance.FocusEvent -= OnFocusEvent;
            }

            padInstance.OnDestory();

            // Picks the singleton to clear by the same name rules as OnStart. For rectangle pads
            // it tests the current viewType instead of the catType given to OnStart.
            if (ViewTypes.KeyPadType == ViewTypes.PadType.CIRCLE)
            {
                if (ViewTypes.KeyPadName == ResourceDef.LayoutBlackCirclePlayBack || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteCirclePlayBack
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalCirclePlayBack)
                {
                    KeyPadCirclePostion.Instance = null;
                }
                else if (ViewTypes.KeyPadName == ResourceDef.LayoutBlackColorCircle || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteColorCircle
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalColorCircle || ViewTypes.KeyPadName == ResourceDef.LayoutBlackSecureCircle
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalSecureCircle || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteSecureCircle)
                {
                    KeyPadCircleLayout.Instance = null;
                }
                else
                {
                    CommLogger.Error("Please check code or xml file not support this Layout now!");
                }
            }
            else
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
                {
                    KeyPadSetting.Instance = null;
                }
                else
                {
                    KeyPadSimple.Instance = null;
                }
            }

            padInstance = null;

            CommLogger.Error("[PERFORMANCE_TEST] OnDestory END");
        }

        /// <summary>
        /// Returns early when the pad name or the pad is null. Unlike OnDestory, it releases
        /// KeyProcess and the focus handler without consulting flagRelease and calls the pad's
        /// OnEnd. It also drops the EventMgr singleton at the end.
        /// </summary>
        public void OnEnd()
        {
            CommLogger.Error("---------<< OnEnd >>------------");

            if (ViewTypes.KeyPadName == null || padInstance == null)
            {
                CommLogger.Error("Please check OnInit, name or instance is NUll!");
                return;
            }

            ExitTimer.Instance.OnEndTimer();
            KeyProcess.Instance.OnDestory();
            KeyProcess.Instance = null;
            EventMgr.Instance.FocusEvent -= OnFocusEvent;

            padInstance.OnEnd();

            if (ViewTypes.KeyPadType == ViewTypes.PadType.CIRCLE)
            {
                if (ViewTypes.KeyPadName == ResourceDef.LayoutBlackCirclePlayBack || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteCirclePlayBack
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalCirclePlayBack)
                {
                    KeyPadCirclePostion.Instance = null;
                }
                else if (ViewTypes.KeyPadName == ResourceDef.LayoutBlackColorCircle || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteColorCircle
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalColorCircle || ViewTypes.KeyPadName == ResourceDef.LayoutBlackSecureCircle
                    || ViewTypes.KeyPadName == ResourceDef.LayoutMetalSecureCircle || ViewTypes.KeyPadName == ResourceDef.LayoutWhiteSecureCircle)
                {
                    KeyPadCircleLayout.Instance = null;
                }
                else
                {
                    CommLogger.Error("Please check code or xml file not support this Layout now!");
                }
            }
            else
            {
                KeyPadSimple.Instance = null;
            }

            padInstance = null;
            // Cleared last, after the focus handler has already been removed from it.
            EventMgr.Instance = null;
        }

        /// <summary>
        /// Only focus-on events act. A number view during channel input restarts the timer with the
        /// input timeout and MBR input exit type, and leaves currentFocus unchanged. Otherwise the
        /// normal exit timer restarts, using the TTS timeout when TTS is on, and the focused name
        /// is stored.
        /// </summary>
        private void OnFocusEvent(string name, EventMgr.FocusState state)
        {
            if (state == EventMgr.FocusState.On)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER && CheckApi.IsChannelInput == true)
                {
                    ExitTimer.Instance.OnStartTimer(ResourceDef.InputSeconds, ExitTimer.TimerExitType.MBR_INPUT_EXIT);
                }
                else
                {
                    if (EnviromentCheck.IsTtsOn() == false)
                    {
                        ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                    }
                    else
                    {
                        ExitTimer.Instance.OnStartTimer(ResourceDef.TTSExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                    }

                    currentFocus = name;
                }
            }
        }

    }
}
