/*
 * Builds the page for class id MultiMediaLayer by pairing a MultiViewModel with a MediaView, whose
 * background is redrawn after every base update.
 */
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class VPMediaPage : VPBasePage
    {
        public static readonly string CLASS_ID = "MultiMediaLayer";

        public VPMediaPage(string classId, string instanceId) : base(classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public static ViewPluginPageBase Alloc(string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPMediaPage(CLASS_ID, instanceId);
        }

        public override void CreateViewModel(Tile tile)
        {
            // Set before the base call so that step runs with this model already in place.
            ViewModel = new MultiViewModel(NewPageModel.GetInstance());

            base.CreateViewModel(tile);
        }

        public override void CreateView(FluxView myView)
        {
            MediaView view = new MediaView(ViewModel as MultiViewModel);
            view.CreateViews(myView);
            MainView = view;
        }

        public override void Update(Tile tile)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);

            // The null-conditional skips the redraw while MainView is null or not a MediaView, for
            // example before CreateView has run.
            base.Update(tile);

            (MainView as MediaView)?.UpdateBackGround();
        }
    }
}
