/*
 * Builds the page for class id SysMultiLayer from a SystemMultiLayerViewModel and a MenuView, and
 * hands the model the base page's RootTile after each update.
 */
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class VPMenuPage : VPBasePage
    {
        public static readonly string CLASS_ID = "SysMultiLayer";

        public VPMenuPage(string classId, string instanceId) : base(classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public static ViewPluginPageBase Alloc(string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPMenuPage(CLASS_ID, instanceId);
        }

        public override void Update(Tile tile)
        {
            // The root is set after the base update. The null-conditional skips it if ViewModel is
            // not a SystemMultiLayerViewModel, such as before CreateViewModel.
            base.Update(tile);

            (ViewModel as SystemMultiLayerViewModel)?.SetRoot(RootTile);
        }

        public override void CreateViewModel(Tile tile)
        {
            ViewModel = new SystemMultiLayerViewModel(NewPageModel.GetInstance());
            base.CreateViewModel(tile);
        }

        public override void CreateView(FluxView myView)
        {
            MenuView view = new MenuView(ViewModel as SystemMultiLayerViewModel);
            view.CreateViews(myView);
            // The view is reset once, right after its views are built and before it becomes
            // MainView.
            view.ResetView(false);
            MainView = view;
        }
    }
}
