/*
 * Presents a five-button control panel driven by panel keys: home at the top, then settings,
 * return and source in the middle row, and power at the bottom. A focus table picks the next
 * button for each direction key. Enter hands the focused button's name to KeyProcess on press and
 * release, or exits the app. On smart monitor models, a long press while settings is focused sends
 * key code 571 as a press-and-release pair. A 250 ms timer limits how long that key stays held.
 * OnHide and OnDestroy stop this timer and reset the focus.
 */
using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Com.Quavilor.TV.PanelKeyApp;
using PanelKeyApp.Views.Component;
using Tizen.NUI;
using Tizen.TV.Service.SourceList;
using Tizen.Applications;
using Tizen.TV.System;

namespace PanelKeyApp.Views
{
    class ControlView : BaseView
    {
        const int btnCount = 5;
        const uint PlayBackGameKeyCode = 571;
        /// <summary>
        /// Rows are the Up, Down, Minus and Plus keys, and columns are the focused button's index.
        /// For example, with return (2) focused, Up gives 0 (home), Down gives 4 (power), Minus
        /// gives 1 (settings) and Plus gives 3 (source). An entry equal to its own column means no
        /// movement.
        /// </summary>
        readonly int[,] buttonFocusMap = new int[,] { { 0, 0, 0, 0, 2 },
                                                      { 2, 4, 4, 4, 4 },
                                                      { 1, 1, 1, 2, 1 },
                                                      { 3, 2, 3, 3, 3 } };
        /// <summary>
        /// Index into buttonList. The default of 2 is the return button, and OnHide restores it.
        /// </summary>
        int nFocus = 2;
        Layout mainLayout = null;
        Layout mainLayoutChild = null;
        Layout gameBarGuide = null;
        ImageBox bgImage = null, gameBarGuideBg = null;
        IconTextLabel iconText1 = null;
        Layout topButtonAreaLayout = null;
        Layout centerButtonAreaLayout = null;
        Layout bottomButtonAreaLayout = null;

        /// <summary>
        /// These three arrays are parallel: index i holds the same button's name, label and icon.
        /// The names are what the key handlers compare against and pass to KeyProcess.
        /// </summary>
        readonly string[] BTN_NAME_ARRAY = new string[] { "home", "settings", "return", "source", "power" };
        readonly string[] BTN_TEXT_ARRAY = new string[] { PanelKeyAppTextResource.Resources.COM_TV_SID_HOME,
                                                          PanelKeyAppTextResource.Resources.COM_SID_SETTINGS,
                                                          PanelKeyAppTextResource.Resources.COM_SID_RETURN,
                                                          PanelKeyAppTextResource.Resources.SID_SOURCE_KR_EXT,
                                                          PanelKeyAppTextResource.Resources.COM_TV_SID_CMD_POWER_OFF };
        readonly string[] ICON_IMG_RESOURCE_ARRAY = new string[] { Resource.LocalHomeIcon,
                                                                   Resource.LocalSettingIcon,
                                                                   Resource.LocalReturnIcon,
                                                                   Resource.Local5WaySourceIcon,
                                                                   Resource.Local5WayPowerIcon};
        readonly List<ViewButton> buttonList = new List<ViewButton>();

        Timer keyIntervalTimer = null;

        /// <summary>
        /// The buttons are built once here and reused every time OnCreate places them into new
        /// layouts.
        /// </summary>
        public ControlView() : base("control", 10000)
        {
            // Create list of buttons
            for (int i = 0; i < btnCount; i++)
            {
                ViewButton button = new ViewButton(BTN_NAME_ARRAY[i], ICON_IMG_RESOURCE_ARRAY[i],
                                                   BTN_TEXT_ARRAY[i], 15, 4)
                { UnitSize = new UnitSize(16, 14) };
                buttonList.Add(button);
            }
        }

        protected override void OnCreate()
        {
            Logger.Info("OnCreate");

            // An overlap layout stacks the background image under the vertical stack of three
            // button rows.
            mainLayout = new Layout(LayoutTypes.Overlap) { UnitSize = new UnitSize(60, 60) };
            mainLayout.LayoutParam.Align = Aligns.Center;
            ViewManager.Instance.RootView.Add(mainLayout);

            bgImage = new ImageBox()
            {
                SynchronousLoading = true,
                ResourceUrl = Resource.FiveWayControlBannerBG
            };
            mainLayout.Add(bgImage);

            mainLayoutChild = new Layout(LayoutTypes.VerticalBox) { UnitSize = new UnitSize(54, 54) };
            mainLayoutChild.LayoutParam.Align = Aligns.Center;
            mainLayoutChild.LayoutParam.ItemGap = 0;
            mainLayout.Add(mainLayoutChild);

            topButtonAreaLayout = new Layout(LayoutTypes.Horizon) { UnitSize = new UnitSize(54, 17) };
            topButtonAreaLayout.LayoutParam.Align = Aligns.Center;
            mainLayoutChild.Add(topButtonAreaLayout);

            centerButtonAreaLayout = new Layout(LayoutTypes.Horizon) { UnitSize = new UnitSize(54, 20) };
            centerButtonAreaLayout.LayoutParam.Align = Aligns.Center;
            // RTL is turned off so the middle row keeps the left-to-right order settings, return,
            // source. The Minus and Plus columns of buttonFocusMap assume that order.
            centerButtonAreaLayout.LayoutParam.EnableRTL = false;
            mainLayoutChild.Add(centerButtonAreaLayout);

            bottomButtonAreaLayout = new Layout(LayoutTypes.Horizon) { UnitSize = new UnitSize(54, 17) };
            bottomButtonAreaLayout.LayoutParam.Align = Aligns.Center;
            mainLayoutChild.Add(bottomButtonAreaLayout);

            topButtonAreaLayout.Add(buttonList[0]);
            centerButtonAreaLayout.Add(buttonList[1]);
            centerButtonAreaLayout.Add(buttonList[2]);
            centerButtonAreaLayout.Add(buttonList[3]);
            bottomButtonAreaLayout.Add(buttonList[4]);

            mainLayoutChild.UpdateLayout();

            // The game bar hint is added straight to RootView, not to mainLayout. For that reason,
            // OnHide and OnDestroy hide and dispose it separately.
            if (SystemConfig.IsSmartMonitorModel)
            {
                gameBarGuide = new Layout(LayoutTypes.Overlap) { UnitSize = new UnitSize(112, 14) };

                gameBarGuideBg = new ImageBox()
                {
                    SynchronousLoading = true,
                    ResourceUrl = Resource.OneWayStartBannerBG
                };
                gameBarGuide.Add(gameBarGuideBg);

                iconText1 = new IconTextLabel(Resource.LocalPressHoldIcon,
                    PanelKeyAppTextResource.Resources.TV_SID_SMNAT_CBSEP_PRESS_HOLE_SETTINGS_GAME_BAR_GAME_MODE,
                    62, 4, Central_align: false) { UnitSize = new UnitSize(54, 6) };
                gameBarGuide.Add(iconText1);

                gameBarGuide.LayoutParam.Align = Aligns.Center;

                ViewManager.Instance.RootView.Add(gameBarGuide);
            }
        }

        protected override void OnDestroy()
        {
            Logger.Info("OnDestroy");
            // gameBarGuide is non-null only on smart monitor models, which the check below relies
            // on.
            mainLayout.Hide();
            mainLayout.Dispose();

            if (gameBarGuide != null)
            {
                gameBarGuide.Hide();
                gameBarGuide.Dispose();
            }
            DestroyKeyIntervalTimer();
        }

        protected override void OnShow()
        {
            Logger.Info("OnShow");
            // Focus is applied before the layout update and Show, so the highlighted button is
            // already marked when the panel appears.
            buttonList[nFocus].SetFocus();
            ViewManager.Instance.RootView.UpdateLayout();

            mainLayout.Show();
            string comma = ". ";
            // The voice guide reads the menu title, item count and return label as a single
            // utterance joined with ". ".
            string message = PanelKeyAppTextResource.Resources.TV_SID_CONTROL_STICK_MENU + comma
                             + PanelKeyAppTextResource.Resources.TV_SID_5_ITMES + comma
                             + PanelKeyAppTextResource.Resources.COM_SID_RETURN;
            TtsHelper.Instance.PlayVoiceGuide(message);
        }

        protected override void OnHide()
        {
            Logger.Info("OnHide");
            mainLayout.Hide();
            // Focus is cleared only when it has moved away from return. The next Show then starts
            // again on button 2.
            if (nFocus != 2)
            {
                buttonList[nFocus].KillFocus();
                nFocus = 2;
            }
            if (gameBarGuide != null)
            {
                gameBarGuide.Hide();
            }
            DestroyKeyIntervalTimer();
        }

        /// <summary>
        /// Focus changes only when the map yields a different index. In that case, the old button
        /// loses focus, the new one gains it, and its text is spoken. Keys outside the four
        /// directions leave nNewFocus equal to nFocus, so nothing happens.
        /// </summary>
        void SwitchFocusOnKey(string KeyName)
        {
            int nFocusNew = nFocus;

            switch (KeyName)
            {
                case "XF86PanelUp": nFocusNew = buttonFocusMap[0, nFocus]; break;
                case "XF86PanelDown": nFocusNew = buttonFocusMap[1, nFocus]; break;
                case "XF86PanelMinus": nFocusNew = buttonFocusMap[2, nFocus]; break;
                case "XF86PanelPlus": nFocusNew = buttonFocusMap[3, nFocus]; break;
            }

            if (nFocusNew != nFocus)
            {
                buttonList[nFocus].KillFocus();
                nFocus = nFocusNew;
                buttonList[nFocus].SetFocus();
                TtsHelper.Instance.PlayVoiceGuide(buttonList[nFocus].MainText);
            }
        }

        public override void OnKeyPressed(string KeyName)
        {
            Logger.Info(KeyName + " Down");
            switch (KeyName)
            {
                case "XF86PanelUp":
                case "XF86PanelDown":
                case "XF86PanelMinus":
                case "XF86PanelPlus":
                    SwitchFocusOnKey(KeyName);
                    break;
                case "XF86PanelEnter":
                    // Pressing Enter on return only logs. The exit happens on release in
                    // OnKeyReleased.
                    if (buttonList[nFocus].Name == "return")
                    {
                        Logger.Info("return pressed");
                    }
                    else
                    {
                        KeyProcess.Instance.HandleBtnPressed(buttonList[nFocus].Name);
                    }
                    break;
                case "XF86PanelExit":
                    // XF86PanelExit is handled only on smart monitor models while settings is
                    // focused. It emits a press of key 571 and arms a release timer if none exists
                    // yet.
                    if (SystemConfig.IsSmartMonitorModel && buttonList[nFocus].Name == "settings")
                    {
                        Logger.Info("long press settings, send XF86PlayBackGame press to launch game bar");
                        KeyProcess.Instance.SendKey(PlayBackGameKeyCode, true);
                        //Start timer, send key release when timeout
                        if (keyIntervalTimer == null)
                        {
                            Logger.Info("start key interval timer");
                            // If the panel key is held past 250 ms, OnKeyIntervalTimeout sends the
                            // release. A short hold is released from OnKeyReleased instead, while
                            // the timer is still running.
                            keyIntervalTimer = new Timer(250);
                            keyIntervalTimer.Tick += OnKeyIntervalTimeout;
                            keyIntervalTimer.Start();
                        }
                    }
                    break;
            }
        }

        public override void OnKeyReleased(string KeyName)
        {
            Logger.Info(KeyName + " Up");
            switch (KeyName)
            {
                case "XF86PanelEnter":
                    // Releasing Enter on return exits the app without notifying KeyProcess. Power
                    // notifies KeyProcess and then exits. Every other button notifies KeyProcess
                    // and then switches to the "guide" view.
                    if (buttonList[nFocus].Name == "return")
                    {
                        AppMain.App.Exit();
                    }
                    else
                    {
                        KeyProcess.Instance.HandleBtnReleased(buttonList[nFocus].Name);
                        if (buttonList[nFocus].Name == "power")
                        {
                            AppMain.App.Exit();
                        }
                        else
                        {
                            ViewManager.Instance.Add("guide");
                        }
                    }
                    break;
                case "XF86PanelExit":
                    if (SystemConfig.IsSmartMonitorModel && buttonList[nFocus].Name == "settings")
                    {
                        Logger.Info("long release settings");
                        // The release of key 571 is sent here only while the timer is still
                        // running, and the timer is destroyed first. Once the timer has fired, the
                        // tick handler has already sent the release, so only the switch to "guide"
                        // follows.
                        if (keyIntervalTimer != null && keyIntervalTimer.IsRunning())
                        {
                            DestroyKeyIntervalTimer();
                            Logger.Info("send XF86PlayBackGame key when long release!");
                            KeyProcess.Instance.SendKey(PlayBackGameKeyCode, false);
                        }
                        ViewManager.Instance.Add("guide");
                    }
                    break;
            }
        }

        public override void OnTimeOut()
        {
            Logger.Info("time up");
        }

        /// <summary>
        /// Returning false, together with Stop, ends the timer after this single tick. The field
        /// keeps the stopped timer until DestroyKeyIntervalTimer disposes it.
        /// </summary>
        private bool OnKeyIntervalTimeout(object source, Timer.TickEventArgs e)
        {
            Logger.Info("Key interval timer occurs, send XF86PlayBackGame key release!");
            KeyProcess.Instance.SendKey(PlayBackGameKeyCode, false);
            keyIntervalTimer.Stop();
            return false;
        }

        /// <summary>
        /// Stop, Dispose and reset to null, so a later long press creates a fresh timer. Calling
        /// this with no timer does nothing.
        /// </summary>
        void DestroyKeyIntervalTimer()
        {
            //Destroy timer
            if (keyIntervalTimer != null)
            {
                Logger.Info("Disabled the key interval timer");
                keyIntervalTimer.Stop();
                keyIntervalTimer.Dispose();
                keyIntervalTimer = null;
            }
        }
    }
}
