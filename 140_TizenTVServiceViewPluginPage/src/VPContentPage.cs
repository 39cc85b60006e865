/*
 * Builds the page for class id MultiLayer: Alloc creates it, CreateViewModel installs a
 * MultiViewModel, and CreateView wraps that model in a ContentView that is kept as MainView.
 */
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class VPContentPage : VPBasePage
    {
        public static readonly string CLASS_ID = "MultiLayer";

        public VPContentPage(string classId, string instanceId) : base(classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public static ViewPluginPageBase Alloc(string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPContentPage(CLASS_ID, instanceId);
        }

        public override void CreateViewModel(Tile tile)
        {
            // Set before the base call so that step runs with this model already in place.
            MultiViewModel multiVM = new MultiViewModel(NewPageModel.GetInstance());
            ViewModel = multiVM;
            base.CreateViewModel(tile);
        }

        public override void CreateView(FluxView myView)
        {
            // The as cast gives null unless CreateViewModel ran first.
            ContentView pageView = new ContentView(ViewModel as MultiViewModel);
            pageView.CreateViews(myView);
            MainView = pageView;
        }
    }
}
