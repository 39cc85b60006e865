/*
 * A view-plugin page whose lifecycle overrides mostly log and then delegate to ViewPluginPageBase.
 * The addVM flag records whether the page's ViewModel is currently registered as an observer of
 * the NewPageModel singleton. Create, through CreateViewModel, and Start add the registration only
 * when it is missing. Stop and Destroy remove it only when it is present, so add and remove calls
 * stay paired.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.FLUX;
using Tizen.NUI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class VPBasePage : ViewPluginPageBase
    {
        public static readonly string CLASS_ID = "VPBasePage";

        /// <summary>
        /// True while this.ViewModel is registered with NewPageModel, and it is checked before
        /// every add or remove.
        /// </summary>
        bool addVM = false;

        public VPBasePage(string classId, string instanceId) : base(classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Factory that always tags the new page with CLASS_ID and the given instance id.
        /// </summary>
        public static ViewPluginPageBase Alloc(string instanceId)
        {
            FSLogger.DebugC("Alloc : {0} {1}", instanceId, CLASS_ID);
            return new VPBasePage(CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Tile root)
        {
            FSLogger.DebugC("Create {0} - {1}", ClassID, InstanceID);

            // The base Create runs before the view model step, which relies on ViewModel and
            // RootTile.
            base.Create(myView, root);

            CreateViewModel(root);

            CreateView(myView);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy {0} - {1}", ClassID, InstanceID);

            // The observer is removed after base teardown, and only if a registration is still
            // recorded.
            base.Destroy();

            if (addVM)
            {
                NewPageModel.GetInstance().RemoveObserver(this.ViewModel);
                addVM = false;
            }
        }

        public override void Hide()
        {
            FSLogger.DebugC("Hide {0} - {1}", ClassID, InstanceID);
            base.Hide();
        }

        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            FSLogger.DebugC("OnFocusTransition {0} - {1}", ClassID, InstanceID);
            base.OnFocusTransition(oldFocus, newFocus, animate);
        }

        public override void Show(bool animation)
        {
            FSLogger.DebugC("Show {0} - {1}", ClassID, InstanceID);
            base.Show(animation);
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused {0} - {1}", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused {0} - {1}", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);
        }

        public override void OnSelected()
        {
            base.OnSelected();
            FSLogger.DebugC("OnSelected {0} - {1}", ClassID, InstanceID);
        }

        public override void Start()
        {
            FSLogger.DebugC("Start {0} - {1}", ClassID, InstanceID);
            // Skips the add when CreateViewModel already registered the ViewModel, so it is not
            // added twice.
            if (!addVM)
            {
                NewPageModel.GetInstance().AddObserver(this.ViewModel);
                addVM = true;
            }

            base.Start();
        }

        public override void Stop(bool keepVM)
        {
            FSLogger.DebugC("Stop {0} - {1}", ClassID, InstanceID);
            if (addVM)
            {
                NewPageModel.GetInstance().RemoveObserver(this.ViewModel);
                addVM = false;
            }

            base.Stop(keepVM);
        }

        public override void Update(Tile tile)
        {
            FSLogger.DebugC("Update {0} - {1}", ClassID, InstanceID);
            base.Update(tile);
        }

        public override void CreateViewModel(Tile tile)
        {
            // With no ViewModel nothing is registered and addVM stays false. Otherwise it is
            // registered and, if it is a ListViewModel, given the root tile.
            if (ViewModel != null)
            {
                NewPageModel.GetInstance().AddObserver(ViewModel);
                addVM = true;
                (ViewModel as ListViewModel)?.SetRoot(RootTile);
            }
        }

        public override void CreateView(FluxView myView)
        {
        }
    }
}
