/*
 * Builds the page for class id SysSingleLayer. It uses the same SystemMultiLayerViewModel as the
 * menu page but shows a SettingView, and passes RootTile to the model after each update.
 */
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class VPSettingPage : VPBasePage
    {
        public static readonly string CLASS_ID = "SysSingleLayer";

        public VPSettingPage(string classId, string instanceId) : base(classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public static ViewPluginPageBase Alloc(string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPSettingPage(CLASS_ID, instanceId);
        }

        public override void Update(Tile tile)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);
            // RootTile is read after base.Update. The null-conditional skips SetRoot while
            // ViewModel is unset or of another type.
            base.Update(tile);

            (ViewModel as SystemMultiLayerViewModel)?.SetRoot(RootTile);
        }

        public override void CreateViewModel(Tile tile)
        {
            // Set before the base call so that step runs with this model already in place.
            ViewModel = new SystemMultiLayerViewModel(NewPageModel.GetInstance());
            base.CreateViewModel(tile);

        }

        public override void CreateView(FluxView myView)
        {
            SettingView view = new SettingView(ViewModel as SystemMultiLayerViewModel);
            view.CreateViews(myView);
            view.ResetView(false);
            MainView = view;
        }
    }
}
