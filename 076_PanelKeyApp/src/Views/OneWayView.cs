/*
 * Shows a one-way control menu driven by two panel keys: the panel enter key steps focus through a
 * ring of buttons supplied by OneWayOSDProvider, and the panel exit key acts on the focused
 * button. The button count, the buttons and the layout sizes come from the provider. Most buttons
 * delegate press and release to KeyProcess, and the power button also exits the application on
 * release. The source button switches input at once and, on non-signage models, repeats the switch
 * on a timer while the key is held. Showing the view announces the menu through TtsHelper, and
 * each focus move announces the new button's text.
 */
using System;
using System.Collections.Generic;

using PanelKeyAppTextResource;

using Tizen.Applications;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Com.Quavilor.TV.PanelKeyApp;

namespace PanelKeyApp.Views
{
    class OneWayView : BaseView
    {
        private Layout mainLayout = null;
        private Layout mainLayoutChild = null;
        private Layout buttonAreaLayout = null;
        private Layout hintAreaLayout = null;
        private Component.DividLine dividLayout = null;
        private Component.IconTextLabel iconText1 = null;
        private Component.IconTextLabel iconText2 = null;
        private ImageBox bgImage = null;

        private readonly int btnCount = 6;
        /// <summary>
        /// Index into buttonList of the focused button; it is not reset on hide, so the menu
        /// reopens on the last focused button.
        /// </summary>
        private int nFocus = 0;
        private readonly string[] BTN_NAME_ARRAY = new string[] { "power", "channelUp", "channelDown", "volumeUp", "volumeDown", "source" };
        private readonly string[] BTN_TEXT_ARRAY = new string[] {
          PanelKeyAppTextResource.Resources.COM_TV_SID_CMD_POWER_OFF,
          PanelKeyAppTextResource.Resources.TV_SID_BUTTON_CHANNEL_UP_KR_UP,
          PanelKeyAppTextResource.Resources.TV_SID_BUTTON_CHANNEL_DOWN_KR_DOWN,
          PanelKeyAppTextResource.Resources.TV_SID_BUTTON_VOLUME_UP_KR_ONE,
          PanelKeyAppTextResource.Resources.TV_SID_BUTTON_VOLUME_DOWN_KR_ONE,
          PanelKeyAppTextResource.Resources.SID_SOURCE_KR_EXT
        };

        private readonly string[] ICON_IMG_RESOURCE_ARRAY = new string[] {
          Resource.LocalPowerIcon,
          Resource.LocalChUpIcon,
          Resource.LocalChDownIcon,
          Resource.LocalVolUpIcon,
          Resource.LocalVolDownIcon,
          Resource.LocalSourceIcon
        };

        private readonly List<Component.ViewButton> buttonList = new List<Component.ViewButton>();
        /// <summary>
        /// Non-null only while a source-button hold is in progress on a non-signage model; while it
        /// exists, further presses make no immediate switch.
        /// </summary>
        private Tizen.NUI.Timer sourceSwitchTimer = null;

        /// <summary>
        /// Replaces the default btnCount with the provider's item count and fetches that many
        /// buttons by index, so buttonList.Count equals btnCount, which SwitchFocus relies on for
        /// wrap-around.
        /// </summary>
        public OneWayView() : base("oneway", 10000)
        {
            // Keep this order, [power], [ch up], [ch down], [volume up], [volume down], [source]
            btnCount = OneWayOSDProvider.Instance.GetOSDItemNumber();
            for (int i = 0; i < btnCount; i++)
            {
                Component.ViewButton btn = OneWayOSDProvider.Instance.GetViewButton(i);
                buttonList.Add(btn);
            }
        }

        protected override void OnCreate()
        {
            Logger.Info("OnCreate");
            // Width comes from the provider's BUTTON_AREA_LAYOUT_WIDTH value, which the button and
            // hint areas below reuse, so all three share one width; the height is fixed at 26
            // units.
            mainLayout = new Layout(Tizen.TV.FLUX.Component.LayoutTypes.NonLayout) { UnitSize = new UnitSize((int)OneWayOSDProvider.Instance.GetOSDRectValue(OneWayOSDProvider.osd_rect_type.BUTTON_AREA_LAYOUT_WIDTH), 26) };
            ViewManager.Instance.RootView.Add(mainLayout);

            bgImage = new ImageBox()
            {
              SynchronousLoading = true,
              ResourceUrl = Resource.OneWayControlBannerBG,
            };
            mainLayout.Add(bgImage);


            mainLayoutChild = new Layout(Tizen.TV.FLUX.Component.LayoutTypes.Horizontal) { LayoutParam = { ItemGap = 0, ExpandWidthToUIArea = true } };
            mainLayout.Add(mainLayoutChild);

            buttonAreaLayout = new Layout(Tizen.TV.FLUX.Component.LayoutTypes.Vertical) { UnitSize = new UnitSize((int)OneWayOSDProvider.Instance.GetOSDRectValue(OneWayOSDProvider.osd_rect_type.BUTTON_AREA_LAYOUT_WIDTH), 19) };
            buttonAreaLayout.LayoutParam.Align = Tizen.TV.FLUX.Component.Aligns.VCenter;
            mainLayoutChild.Add(buttonAreaLayout);

            dividLayout = new Component.DividLine();
            dividLayout.LayoutParam.Padding.Left = (int)OneWayOSDProvider.Instance.GetOSDRectValue(OneWayOSDProvider.osd_rect_type.DIVID_LAYOUT_PADDING_LEFT);
            dividLayout.LayoutParam.Padding.Right = (int)OneWayOSDProvider.Instance.GetOSDRectValue(OneWayOSDProvider.osd_rect_type.DIVID_LAYOUT_PADDING_RIGHT);
            mainLayoutChild.Add(dividLayout);

            hintAreaLayout = new Layout(Tizen.TV.FLUX.Component.LayoutTypes.Vertical) { UnitSize = new UnitSize((int)OneWayOSDProvider.Instance.GetOSDRectValue(OneWayOSDProvider.osd_rect_type.BUTTON_AREA_LAYOUT_WIDTH), 6) };
            hintAreaLayout.LayoutParam.Align = Tizen.TV.FLUX.Component.Aligns.VCenter;
            hintAreaLayout.LayoutParam.ItemGap = 0;
            mainLayoutChild.Add(hintAreaLayout);

            iconText1 = new Component.IconTextLabel(Resource.LocalPressIcon, PanelKeyAppTextResource.Resources.TV_SID_PRESS_COLON_MOVE,
              30,
              4,
              false
              ) { UnitSize = new UnitSize(36, 6) };

            iconText2 = new Component.IconTextLabel(Resource.LocalPressHoldIcon, PanelKeyAppTextResource.Resources.TV_SID_PRESS_AND_HOLD_SELECT,
              39,
              4,
              false
              ) { UnitSize = new UnitSize(46, 6) };

            hintAreaLayout.Add(iconText1);
            hintAreaLayout.Add(iconText2);

            hintAreaLayout.UpdateLayout();

            // Buttons are added to the vertical area after the hints are laid out, and
            // mainLayoutChild is updated last so the row is computed with every child in place.
            foreach (var btn in buttonList)
            {
                buttonAreaLayout.Add(btn);
            }

            mainLayoutChild.UpdateLayout();
        }

        protected override void OnDestroy()
        {
            Logger.Info("OnDestroy");
            // Stops any running source timer so its ticks cannot switch sources after the view is
            // gone.
            DestroySourceSwitchTimer();
        }

        protected override void OnShow()
        {
            Logger.Info("OnShow");

            // Restores focus on the remembered button before the banner becomes visible.
            buttonList[nFocus].SetFocus();

            ViewManager.Instance.RootView.UpdateLayout();
            mainLayout.Show();

            string delimiter = ". ";
            // Joined with ". " into one announcement: menu title, item-count text, power-off
            // label, then the controller guide and the two hint texts.
            string voiceGuide = Resources.TV_SID_CONTROL_MENU + delimiter + OneWayOSDProvider.Instance.GetTTSNumberItemText() + delimiter +
              Resources.COM_TV_SID_CMD_POWER_OFF + delimiter + Resources.TV_SID_TV_CONTROLLER_GUIDE + delimiter +
              Resources.TV_SID_PRESS_CONTRELLER_TO_MOVE + delimiter + Resources.TV_SID_PRESS_HOLD_CONTROLLER_SELECT;
            TtsHelper.Instance.PlayVoiceGuide(voiceGuide);
        }

        protected override void OnHide()
        {
            Logger.Info("OnHide");
            mainLayout.Hide();
            TtsHelper.Instance.PlayVoiceGuide("");
            DestroySourceSwitchTimer();
        }

        private void SwitchFocus()
        {
            // Post-increment clears focus on the current button and advances the index. With six
            // buttons and nFocus at 5, button 5 loses focus, nFocus becomes 6 and wraps to 0, and
            // button 0 gains focus.
            buttonList[nFocus++].KillFocus();

            if (nFocus == btnCount)
            {
                nFocus = 0;
            }

            buttonList[nFocus].SetFocus();
        }


        public override void OnKeyPressed(string KeyName)
        {
            Logger.Info(KeyName + " Down");

            if (KeyName == "XF86PanelEnter")
            {
                SwitchFocus();
            }
            else if (KeyName == "XF86PanelExit")
            {
                // Behaviour depends on the focused button's Name, not on its position.
                if (buttonList[nFocus].Name == "source")
                {
                    // Further press events arriving while the timer exists skip this call, so
                    // holding the key gives one immediate switch plus the timer-driven ones.
                    if (sourceSwitchTimer == null)
                    {
                        OneWayOSDProvider.Instance.HandleSourceSwitch();
                    }

                    // On signage models no timer is created, so every press event of the exit key
                    // calls HandleSourceSwitch directly.
                    if (!SystemConfig.IsSignageModel)
                    {
                        if (sourceSwitchTimer == null)
                        {
                            Logger.Info("start source switch timer");
                            sourceSwitchTimer = new Tizen.NUI.Timer(2000);
                            sourceSwitchTimer.Tick += OnSourceSwitchTimeout;
                            sourceSwitchTimer.Start();
                        }
                    }
                }
                else
                {
                    KeyProcess.Instance.HandleBtnPressed(buttonList[nFocus].Name);
                }
            }
        }

        public override void OnKeyReleased(string KeyName)
        {
            Logger.Info(KeyName + " Up");

            if (KeyName == "XF86PanelExit")
            {
                if (buttonList[nFocus].Name == "source")
                {
                    DestroySourceSwitchTimer();
                }
                else
                {
                    KeyProcess.Instance.HandleBtnReleased(buttonList[nFocus].Name);

                    // Exit happens after the release is forwarded, so KeyProcess sees the power
                    // release first.
                    if (buttonList[nFocus].Name == "power")
                    {
                        Logger.Info("exit app!");
                        ((Tizen.Applications.Application)AppMain.App).Exit();
                    }
                }
            }

            // Handled on release so the announced text belongs to the button SwitchFocus moved to
            // on the press.
            if (KeyName == "XF86PanelEnter")
            {
                TtsHelper.Instance.PlayVoiceGuide(buttonList[nFocus].MainText);
            }
        }

        public override void OnTimeOut()
        {
            Logger.Info("time up");
        }

        /// <summary>
        /// Runs every 2000 ms while the source key is held; returning true keeps the timer
        /// repeating until DestroySourceSwitchTimer stops it. Holding for about 5 seconds gives the
        /// immediate switch on press plus two timer switches, each made after refreshing the
        /// available source list.
        /// </summary>
        private bool OnSourceSwitchTimeout(Object source, Tizen.NUI.Timer.TickEventArgs e)
        {
            Logger.Info("source switch timer occurs!");

            SourceUtil.Instance.UpdateAvailableSource();
            SourceUtil.Instance.SwitchSource();

            return true;
        }

        /// <summary>
        /// Stops, disposes and clears the timer so the next source press starts a fresh cycle; with
        /// no timer it does nothing, so OnHide and OnDestroy can call it unconditionally.
        /// </summary>
        private void DestroySourceSwitchTimer()
        {
            if (sourceSwitchTimer != null)
            {
                Logger.Info("Disabled the sourceSwitch timer");
                sourceSwitchTimer.Stop();
                sourceSwitchTimer.Dispose();
                sourceSwitchTimer = null;
            }
        }
    }
}
