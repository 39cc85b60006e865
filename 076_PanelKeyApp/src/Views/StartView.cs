/*
 * Shows the start banner: on creation it builds a background image and a row of icon-and-text
 * hints sized for either the one-way or the five-way panel, and on each show it plays a matching
 * spoken guide. It passes BANNER_START and 10000 (10 s times 1000) to the base view. OnCreate must
 * run before OnShow, OnHide or OnDestroy, since all of them use mainLayout, which is only assigned
 * there. Key releases either open the one-way banner or pass the key to the view manager's default
 * handling.
 */
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using PanelKeyAppTextResource;

namespace PanelKeyApp.Views
{
    internal class StartView : BaseView
    {

        /// <summary>
        /// Captured once when the view is constructed; OnCreate and OnKeyReleased branch on this
        /// value.
        /// </summary>
        private readonly bool isOneWay = SystemConfig.IsOneWay;
        private Layout mainLayout = null;
        private Layout mainLayoutChild = null;
        private Component.IconTextLabel iconText1 = null;
        private Component.IconTextLabel iconText2 = null;
        private Component.IconTextLabel iconText3 = null;
        private ImageBox bgImage = null;

        public StartView() : base(ComDef.BANNER_START, ComDef.TIMEOUT_SEC_SHOW * 1000)
        {
        }

        protected override void OnCreate()
        {
            Logger.Info("OnCreate");
            this.mainLayout = new Layout(LayoutTypes.Flex);
            // One-way panels get a wide, short 96x14 banner for a single hint; five-way panels get
            // 78x27 to fit three hints.
            this.mainLayout.UnitSize = isOneWay ? new UnitSize(96, 14) : new UnitSize(78, 27);
            ViewManager.Instance.RootView.Add(mainLayout);

            bgImage = new ImageBox() { SynchronousLoading = true, ResourceUrl = isOneWay ? Resource.OneWayStartBannerBG : Resource.FiveWayStartBannerBG };
            mainLayout.Add(bgImage);

            mainLayoutChild = new Layout(LayoutTypes.HorizontalBox);
            mainLayoutChild.LayoutParam.ItemGap = 0;
            mainLayoutChild.LayoutParam.ExpandWidthToUIArea = true;
            mainLayoutChild.LayoutParam.Align = Aligns.MiddleCenter;// 만약 변경될시 바로 상위 iconTextLabel의 label 위치도 바꿀것
            mainLayout.Add(mainLayoutChild);

            if (isOneWay)
            {
                Logger.Info("oneway start");
                // The one-way hint is 54 units wide with 25 units for text; the five-way hints
                // below are 64 wide with 35 for text.
                iconText1 = new Component.IconTextLabel(Resource.LocalPressIcon, PanelKeyAppTextResource.Resources.TV_SID_PRESS_COLON_CONTROL_MENU, 25, 4, true) { UnitSize = new UnitSize(54, 6) };

                mainLayoutChild.Add(iconText1);
            }
            else
            {
                Logger.Info("5way start");
                iconText1 = new Component.IconTextLabel(Resource.Local5WayUpDownIcon, PanelKeyAppTextResource.Resources.TV_UP_DOWN_CHANNEL, 35, 4, true) { UnitSize = new UnitSize(64, 6) };
                iconText2 = new Component.IconTextLabel(Resource.Local5WayLeftRightIcon, PanelKeyAppTextResource.Resources.TV_LEFT_RIGHT_VOLUME, 35, 4, true) { UnitSize = new UnitSize(64, 6) };
                iconText3 = new Component.IconTextLabel(Resource.LocalPressIcon, PanelKeyAppTextResource.Resources.TV_SID_PRESS_COLON_CONTROL_MENU, 35, 4, true) { UnitSize = new UnitSize(64, 6) };

                mainLayoutChild.Add(iconText1);
                mainLayoutChild.Add(iconText2);
                mainLayoutChild.Add(iconText3);
            }
            // Recomputes the row's layout now that all labels have been added.
            mainLayoutChild.UpdateLayout();
        }

        protected override void OnDestroy()
        {
            Logger.Info("OnDestroy");
            mainLayout.Hide();
            mainLayout.Dispose();
        }

        protected override void OnShow()
        {
            Logger.Info("OnShow");
            ViewManager.Instance.RootView.UpdateLayout();
            mainLayout.Show();
            string text = null;
            // Separator placed between guide sentences, so the five-way text reads as A + ". " + B
            // + ". " + C + ". " + D in one utterance.
            string noEntendText = ". ";

            if (SystemConfig.IsOneWay)
                text = (PanelKeyAppTextResource.Resources.TV_SID_ONEWAY_PANEL_KEY_GUIDE + noEntendText + PanelKeyAppTextResource.Resources.TV_SID_PRESS_CONTROLLER_ACESS_CONTROL_MENU);
            else
                text = (PanelKeyAppTextResource.Resources.TV_SID_CONTROL_STICK_MENU + noEntendText + PanelKeyAppTextResource.Resources.TV_SID_MOVE_UP_DOWN_CHANGE_CHANNELS + noEntendText + PanelKeyAppTextResource.Resources.TV_SID_MOVE_LEFT_RIGHT_ADJUST_VOLUME + noEntendText + PanelKeyAppTextResource.Resources.TV_SID_PRESS_ACCESS_CONTROL_STICK);
            TtsHelper.Instance.PlayVoiceGuide(text);
        }

        protected override void OnHide()
        {
            Logger.Info("OnHide");
            mainLayout.Hide();
        }

        public override void OnKeyPressed(string KeyName)
        {
            Logger.Info($"{KeyName} Down");

        }
        /// <summary>
        /// Key handling happens on release only; in one-way mode any released key opens the one-way
        /// banner regardless of KeyName.
        /// </summary>
        public override void OnKeyReleased(string KeyName)
        {
            Logger.Info($"{KeyName} Up");
            if (isOneWay)
                ViewManager.Instance.Add(ComDef.BANNER_ONEWAY);
            else
                ViewManager.Instance.DefaultViewHandleKeys(KeyName);
        }

        /// <summary>
        /// The timeout only logs; this view takes no action of its own when it expires.
        /// </summary>
        public override void OnTimeOut()
        {
            Logger.Info("time up");
        }
    }
}
