/*
 * Shows a guide banner with two icon-and-text hints over a background image, and hands control
 * back to the default view after a key release. OnCreate builds the layout tree and attaches it to
 * ViewManager's root view, OnShow and OnHide toggle it, and OnDestroy hides and disposes it. Key
 * presses and releases are passed on to KeyProcess's OSD handlers.
 */
using PanelKeyAppTextResource;

using Tizen.Applications;

using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Com.Quavilor.TV.PanelKeyApp;

namespace PanelKeyApp.Views
{
    class GuideView : BaseView
    {
        private Layout mainLayout = null;
        private Layout mainLayoutChild = null;
        private Component.IconTextLabel iconText1 = null;
        private Component.IconTextLabel iconText2 = null;
        private ImageBox bgImage = null;

        public GuideView() : base("guide", 10000)
        {

        }

        protected override void OnCreate()
        {
            Logger.Info("OnCreate");
            // The outer layout does no automatic arrangement, so the background image and the
            // horizontal row are both placed in it directly; its size is 66 by 21 units.
            mainLayout = new Layout(Tizen.TV.FLUX.Component.LayoutTypes.NonLayout) { UnitSize = new UnitSize(66, 21) };
            ViewManager.Instance.RootView.Add(mainLayout);

            // Loaded synchronously so the background is ready when the banner is first shown.
            bgImage = new ImageBox()
            {
              SynchronousLoading = true,
              ResourceUrl = Resource.FiveWayStartBannerBG,
            };
            mainLayout.Add(bgImage);

            mainLayoutChild = new Layout(Tizen.TV.FLUX.Component.LayoutTypes.Horizontal) {LayoutParam = {ItemGap = 0, ExpandWidthToUIArea = true, Align = Tizen.TV.FLUX.Component.Aligns.VCenter}};
            mainLayout.Add(mainLayoutChild);

            iconText1 = new Component.IconTextLabel(Resource.LocalPressIcon, PanelKeyAppTextResource.Resources.TV_PRESS_SELECT,
              23,
              4,
              true) { UnitSize = new UnitSize(52, 6) };

            iconText2 = new Component.IconTextLabel(Resource.LocalPressHoldIcon, PanelKeyAppTextResource.Resources.TV_PRESS_N_HOLD_EXIT,
              23,
              4,
              true) { UnitSize = new UnitSize(52, 6) };

            mainLayoutChild.Add(iconText1);
            mainLayoutChild.Add(iconText2);

            // Recomputes the row once both labels are added so their positions reflect the full
            // content.
            mainLayoutChild.UpdateLayout();
        }

        protected override void OnDestroy()
        {
            Logger.Info("OnDestroy");
            // Relies on OnCreate having built mainLayout before this runs.
            mainLayout.Hide();
            mainLayout.Dispose();
        }

        protected override void OnShow()
        {
            Logger.Info("OnShow");
            ViewManager.Instance.RootView.UpdateLayout();
            mainLayout.Show();
        }

        protected override void OnHide()
        {
            Logger.Info("OnHide");
            mainLayout.Hide();
        }

        public override void OnKeyPressed(string KeyName)
        {
            Logger.Info(KeyName + " Down");
            KeyProcess.Instance.HandleOSDPressed(KeyName);
        }

        public override void OnKeyReleased(string KeyName)
        {
            Logger.Info(KeyName + " Up");
            KeyProcess.Instance.HandleOSDReleased(KeyName);
            // Any key release, after its OSD release handling, switches to the default view.
            ViewManager.Instance.Add("default");
        }

        public override void OnTimeOut()
        {
            Logger.Info("time up");
        }
    }
}
