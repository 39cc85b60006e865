/*
 * Handles requests to switch from one keypad view to another. OnCreate ensures a LaunchProcess
 * exists and subscribes OnViewChangeEvent to EventMgr; OnDestory drops the launcher and
 * unsubscribes, so the two must be paired. Each change event clears the switch preference, stores
 * the key, drops focus on number and option views, and removes the saved key memory of the view
 * being left. It then dispatches to one transition method. A transition either relaunches this app
 * with a target layout name or releases a shared key grab, sends a key code and grabs again; most
 * also record a switch code in LaunchCountMemory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class ViewSwitchMgr
    {
        private static ViewSwitchMgr instance = null;
        /// <summary>
        /// Lazily created; assigning null makes the next access build a fresh manager, which must
        /// be subscribed again through OnCreate.
        /// </summary>
        public static ViewSwitchMgr Instance
        {
            get
            {
                if (instance == null)
                    instance = new ViewSwitchMgr();
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        /// <summary>
        /// The key passed with the last view change event. This class sets it and never clears it.
        /// </summary>
        public string ToggleKey { get; private set; } = null;
        private LaunchProcess selfProcess = null;
        public ViewSwitchMgr() { }

        /// <summary>
        /// An existing LaunchProcess is reused. Calling this twice adds the handler twice, so every
        /// view change would then run twice.
        /// </summary>
        public void OnCreate()
        {
            if (selfProcess == null)
            {
                selfProcess = new LaunchProcess();
            }
            EventMgr.Instance.ViewChangeEvent += OnViewChangeEvent;
        }

        /// <summary>
        /// Forgets the stored key memory of the source view: setting when leaving for number or
        /// color, option when leaving for setting, number or color, and number when leaving for
        /// setting, option or color. For example, Number2Option removes the number file, while
        /// Channel2Option removes nothing.
        /// </summary>
        private void RemoveKeyMemory(EventMgr.ViewChangeType type)
        {
            if (type == EventMgr.ViewChangeType.Setting2Num || type == EventMgr.ViewChangeType.Setting2Color)
            {
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_SETTING), true);
            }
            else if (type == EventMgr.ViewChangeType.Option2Setting || type == EventMgr.ViewChangeType.Option2Number
                || type == EventMgr.ViewChangeType.Option2Color)
            {
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_OPTION), true);
            }
            else if (type == EventMgr.ViewChangeType.Number2Setting || type == EventMgr.ViewChangeType.Number2Option
                || type == EventMgr.ViewChangeType.Number2Color)
            {
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_NUMBER), true);
            }
        }

        private void OnViewChangeEvent(EventMgr.ViewChangeType type, string key)
        {
            // The flag is reset only when the key already exists, so no new preference entry is
            // created here.
            if (PreferenceLoc.Contains("display.switch_pad"))
            {
                PreferenceLoc.Set("display.switch_pad", false);
            }

            ToggleKey = key;
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                BtnFocMgr.Instance.killFocus(false);
            }

            // Runs for every change type before the dispatch, including types the switch below
            // ignores.
            RemoveKeyMemory(type);

            // Each case records its own switch code, except three that all record 8. The
            // Pads2Color cases and the default record none. Option2Channel is handled exactly like
            // Option2Number.
            switch (type)
            {
                case EventMgr.ViewChangeType.Number2Option:
                    CheckApi.ClearState("type", true);
                    Num2Option();
                    LaunchCountMemory.SetSwitch(2);
                    break;
                case EventMgr.ViewChangeType.Channel2Option:
                    Channel2Option();
                    LaunchCountMemory.SetSwitch(5);
                    break;
                case EventMgr.ViewChangeType.Settint2Option:
                    CheckApi.ClearState("type", true);
                    Setting2Option();
                    LaunchCountMemory.SetSwitch(6);
                    break;
                case EventMgr.ViewChangeType.Option2Number:
                case EventMgr.ViewChangeType.Option2Channel:
                    CheckApi.ClearState("type", true);
                    Option2Number();
                    LaunchCountMemory.SetSwitch(3);
                    break;
                case EventMgr.ViewChangeType.Option2Setting:
                    CheckApi.ClearState("type", true);
                    Option2Setting();
                    LaunchCountMemory.SetSwitch(7);
                    break;
                case EventMgr.ViewChangeType.Color2Option:
                    Color2Option();
                    LaunchCountMemory.SetSwitch(8);
                    break;
                case EventMgr.ViewChangeType.Color2Pads:
                    Color2Pads();
                    LaunchCountMemory.SetSwitch(8);
                    break;
                case EventMgr.ViewChangeType.Secret2Number:
                    Secret2Number();
                    LaunchCountMemory.SetSwitch(8);
                    break;
                case EventMgr.ViewChangeType.Channel2Color:
                case EventMgr.ViewChangeType.Number2Color:
                case EventMgr.ViewChangeType.Option2Color:
                case EventMgr.ViewChangeType.Setting2Color:
                    Pads2Color();
                    break;
                case EventMgr.ViewChangeType.Channel2Setting:
                case EventMgr.ViewChangeType.Number2Setting:
                    // The setting transitions pass false to ClearState, while the option
                    // transitions pass true.
                    CheckApi.ClearState("type", false);
                    Nums2Setting();
                    LaunchCountMemory.SetSwitch(4);
                    break;
                case EventMgr.ViewChangeType.Setting2Num:
                case EventMgr.ViewChangeType.Setting2Channel:
                    CheckApi.ClearState("type", false);
                    Setting2Nums();
                    LaunchCountMemory.SetSwitch(1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Releases the shared option key grab, sends 579, and grabs the key again unless the model
        /// is AOT. Color2Option, Channel2Option and the non-special branch of Num2Option repeat
        /// this sequence.
        /// </summary>
        private void Setting2Option()
        {
            KeyMap.Instance.UnGrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            KeyMap.Instance.SendKey(579u);

            if (TVProductCheck.IsAOTModel() == false)
            {
                KeyMap.Instance.GrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            }
        }
        /// <summary>
        /// Relaunches the layout the color pad was opened from. With no stored type, it plays the
        /// exit event and sends BtnCMoreInfo instead. Number-family layouts set the tvview vconf to
        /// "number". Any other layout except playback, secret and color sets "option", and those
        /// three set nothing.
        /// </summary>
        private void Color2Pads()
        {
            CommLogger.Error("Launch pad " + KeyPadCircleLayout.Instance.KeyPadType + " by self!!");
            if (KeyPadCircleLayout.Instance.KeyPadType == null)
            {
                EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                KeyMap.Instance.SendKey(ResourceDef.BtnCMoreInfo, false);
            }
            else
            {
                if (KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumDefault || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumDefaultTtx
                    || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumCHEdit || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumBdWeb
                    || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumBdDefault || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumIp
                    || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumPin || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumSpin
                    || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutTVEgp || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutTVZapping
                    || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutTVTtx || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumZip
                    || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutNumWeb
                    || KeyPadCircleLayout.Instance.KeyPadType == ResourceDef.LayoutMbrNumDefault)
                {
                    CheckApi.SetTvviewVconf("number");
                }
                else if (KeyPadCircleLayout.Instance.KeyPadType != ResourceDef.LayoutPlayBack && KeyPadCircleLayout.Instance.KeyPadType != ResourceDef.LayoutSecret
                    && KeyPadCircleLayout.Instance.KeyPadType != ResourceDef.LayoutColor)
                {
                    CheckApi.SetTvviewVconf("option");
                }

                // Setting2Nums and Nums2Setting also set this caller value before launching.
                KeyPadSetting.LastCaller = "self";
                selfProcess.LaunchSelf(KeyPadCircleLayout.Instance.KeyPadType,
                       null, null, null, null,
                       "color2pads");
            }
        }

        /// <summary>
        /// Does not relaunch directly. It forgets pad memory, sets the number vconf and the
        /// display.pad preference to "setting", releases the more key grab, sends 148, and grabs
        /// again on non-AOT models.
        /// </summary>
        private void Option2Setting()
        {
            KPIHelper.Instance.IsSendKpi = false;
            CommLogger.Error("Launch pad " + KeyPadSetting.KeyPadType + " by self!!");
            KeyPadMemory.Foget();
            CheckApi.SetTvviewVconf("number");
            KeyPadSetting.LastCaller = "self";
            PreferenceLoc.Set("display.pad", "setting");
            
            KeyMap.Instance.UnGrabKey(ResourceDef.MoreKey, Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            KeyMap.Instance.SendKey(148u);

            if (TVProductCheck.IsAOTModel() == false)
            {
                KeyMap.Instance.GrabKey(ResourceDef.MoreKey, Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            }
        }

        /// <summary>
        /// Returns before anything else in TV access mode, so no key is sent and no pad is
        /// launched. Otherwise it launches the stored setting pad type, falling back to the default
        /// number layout when none is stored yet.
        /// </summary>
        private void Setting2Nums()
        {
            if (TVAccess.IsTVAccessMode)
            {
                CommLogger.Error("Tv Access Mode, Do nothing!");
                return;
            }
            KPIHelper.Instance.IsSendKpi = false;
            CommLogger.Error("Launch pad " + KeyPadSetting.KeyPadType + " by self!!");
            KeyPadSetting.LastCaller = "self";

            // The key is not sent while the EPG app id is current.
            if (CheckApi.CurrentFullAppId != "org.tizen.epg")
            {
                KeyMap.Instance.SendKey(579u); //hide volume
            }

            if (KeyPadSetting.KeyPadType == null)
            {
                CommLogger.Info("first launch number pad by self!!");
                selfProcess.LaunchSelf(ResourceDef.LayoutNumDefault,
                        null, null, null, null,
                        "more_key");
            }
            else
            {
                selfProcess.LaunchSelf(KeyPadSetting.KeyPadType,
                        null, null, null, null,
                        "more_key");
            }
        }

        /// <summary>
        /// Saves the current real pad type into KeyPadSetting.KeyPadType before launching
        /// "SETTING"; Setting2Nums later launches back to that stored type.
        /// </summary>
        private void Nums2Setting()
        {
            KPIHelper.Instance.IsSendKpi = false;
            KeyPadSetting.LastCaller = "self";

            if (CheckApi.CurrentFullAppId != "org.tizen.epg")
            {
                KeyMap.Instance.SendKey(579u); //hide volume
            }

            KeyPadSetting.KeyPadType = ViewTypes.realPadType;
            CommLogger.Error("Launch pad SETTING by self " + KeyPadSetting.KeyPadType + "!!");
            selfProcess.LaunchSelf("SETTING",
                    null, null, null, null,
                    "more_key");
        }

        /// <summary>
        /// IP, PIN, SPIN and ZIP entry pads return without switching. Otherwise the current real
        /// pad type is passed as the fifth LaunchSelf argument, and realPadType becomes "color".
        /// </summary>
        private void Pads2Color()
        {
            CommLogger.Error("Pads2Color");

            if (ViewTypes.realPadType == ResourceDef.LayoutNumIp || ViewTypes.realPadType == ResourceDef.LayoutNumPin
                || ViewTypes.realPadType == ResourceDef.LayoutNumSpin || ViewTypes.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Error("When Enter IP, Pin, Spin, Zip code can not switch pad to color");
                return;
            }

            string keypadtype = ViewTypes.realPadType;
            // keypadtype must be read first because this assignment overwrites the shared value.
            ViewTypes.realPadType = "color";

            selfProcess.LaunchSelf(ViewTypes.realPadType,
                    null, null, null, keypadtype,
                    "switch_color");
        }

        private void Color2Option()
        {
            CommLogger.Error("Color2Option");
            KeyMap.Instance.UnGrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            KeyMap.Instance.SendKey(579u);//hide volume

            if (TVProductCheck.IsAOTModel() == false)
            {
                KeyMap.Instance.GrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            }
        }
        /// <summary>
        /// Uses the same sequence on the more key as Option2Setting (release, send 148, re-grab on
        /// non-AOT models), without touching vconf or pad memory.
        /// </summary>
        private void Secret2Number()
        {
            CommLogger.Error("Color2Option");
            KeyMap.Instance.UnGrabKey(ResourceDef.MoreKey, Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            KeyMap.Instance.SendKey(148u);

            if (TVProductCheck.IsAOTModel() == false)
            {
                KeyMap.Instance.GrabKey(ResourceDef.MoreKey, Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            }
        }

        /// <summary>
        /// For the one app id compared here, the number pad is relaunched directly with the option
        /// layout as the fifth argument. For any other app, the more key grab is released, 148 is
        /// sent, and the grab is restored on non-AOT models.
        /// </summary>
        private void Option2Number()
        {
            KPIHelper.Instance.IsSendKpi = false;
            CommLogger.Error("Option2NumberChannel");
            KeyPadMemory.Foget();
            CheckApi.SetTvviewVconf("number");
            if (CheckApi.CurrentFullAppId == "com.quavilor.tv.csfs")
            {
                CommLogger.Error("Self launch " + ResourceDef.LayoutNumDefault + "!!");
                selfProcess.LaunchSelf(ResourceDef.LayoutNumDefault,
                    null, null, null, ResourceDef.LayoutOPTDefault,
                    "more_key");
            }
            else
            {
                KeyMap.Instance.UnGrabKey(ResourceDef.MoreKey, Tizen.TV.FLUX.TVKeyGrabModes.Shared);
                KeyMap.Instance.SendKey(148u);

                if (TVProductCheck.IsAOTModel() == false)
                {
                    KeyMap.Instance.GrabKey(ResourceDef.MoreKey, Tizen.TV.FLUX.TVKeyGrabModes.Shared);
                }
            }
        }
        private void Channel2Option()
        {
            CommLogger.Error("Channel2Option");
            KeyMap.Instance.UnGrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            KeyMap.Instance.SendKey(579u); //hide volume
            if (TVProductCheck.IsAOTModel() == false)
            {
                KeyMap.Instance.GrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
            }
        }
        /// <summary>
        /// Mirrors Option2Number. For that same app id it relaunches the option layout with the
        /// number layout as the fifth argument and "color_key" as the last one. Otherwise it uses
        /// the option key sequence: release, send 579, re-grab on non-AOT models.
        /// </summary>
        private void Num2Option()
        {
            KPIHelper.Instance.IsSendKpi = false;
            if (CheckApi.CurrentFullAppId == "com.quavilor.tv.csfs")
            {
                CommLogger.Error("Self launch " + ResourceDef.LayoutOPTDefault + "!!");
                selfProcess.LaunchSelf(ResourceDef.LayoutOPTDefault,
                    null, null, null, ResourceDef.LayoutNumDefault,
                    "color_key");
            }
            else
            {
                KeyMap.Instance.UnGrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
                KeyMap.Instance.SendKey(579u);

                if (TVProductCheck.IsAOTModel() == false)
                {
                    KeyMap.Instance.GrabKey("XF86VirtualOption", Tizen.TV.FLUX.TVKeyGrabModes.Shared);
                }
            }
        }

        /// <summary>
        /// Undoes OnCreate so EventMgr no longer calls into this instance. A later view change
        /// would need OnCreate again.
        /// </summary>
        public void OnDestory()
        {
            if (selfProcess != null)
            {
                selfProcess = null;
            }
            EventMgr.Instance.ViewChangeEvent -= OnViewChangeEvent;
        }
    }
}
