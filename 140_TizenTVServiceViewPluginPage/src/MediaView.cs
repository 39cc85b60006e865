/*
 * Builds a full-page view's scroll view on the background frame and ties the background opacity to
 * the scroll state. CreateScrollView wraps the frame in an OffsetScrollView, subscribes to its
 * scroll-type event and adds an OffsetScrollBackground before the base setup runs. OnDestroy
 * removes that subscription before the base teardown.
 */
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /*
     * @class   MediaView
     * @brief   This is View class for Media Layer only
     */
    internal class MediaView : HomeFullPageViewBase
    {
        public MediaView(MultiViewModel vm) : base(vm)
        {
        }

        protected override void CreateScrollView()
        {
            Layout v = backgroundView.GetBGFrame();

            scrollView = new OffsetScrollView(v);
            if (scrollView as OffsetScrollView is OffsetScrollView view)
            {
                view.ScrollTypeChanged += ScrollTypeChagned;
            }
            background = new OffsetScrollBackground(scrollView);
            base.CreateScrollView();
        }

        public override void OnDestroy()
        {
            FSLogger.DebugC();
            if (scrollView as OffsetScrollView is OffsetScrollView view)
            {
                view.ScrollTypeChanged -= ScrollTypeChagned;
            }
            base.OnDestroy();
        }

        private void ScrollTypeChagned(string status)
        {
            FSLogger.DebugC("ScrollType - %s1", status);
            // "offset" dims the background to 0.4 and "top" restores 1.0. Any other status leaves
            // the opacity as it is, but PaddingChanged is still sent.
            if (status == "offset")
            {
                backgroundView.SetBGOpacity(0.4f);
            }
            else if (status == "top")
            {
                backgroundView.SetBGOpacity(1.0f);
            }
            layerController.ControlLayer(Command.PaddingChanged, null);
        }
    }
    
}
