/*
 * Wraps one MultiLayerViewModel that is created with the page model and observes it for its whole
 * life. Changing the current tile re-roots that layer, and the same layer is returned for any
 * parent tile. DataChanged events from the model are handled by the base class and then passed on
 * as a new view-model event.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class SettingViewModel : ListViewModel
    {
        private readonly NewPageModel edenModel;
        private MultiLayerViewModel listVM;
        private Tile currentTile = null;

        public SettingViewModel(NewPageModel model) : base(model)
        {
            edenModel = model;
            listVM = new MultiLayerViewModel(model);
            edenModel.AddObserver(listVM);
        }

        public void SetCurrentTile(Tile tile)
        {
            if (tile == null)
            {
                FSLogger.ErrorC("current tile is null");
                return;
            }

            FSLogger.DebugC("currentTile = %s1", tile.ID);
            // Compares by reference, so setting the same tile again does not re-root the layer.
            if (currentTile != tile)
            {
                currentTile = tile;
                listVM.SetRoot(tile);
            }
            FSLogger.DebugC("done");
        }

        /// <summary>
        /// Takes the first group's tile, or null when there are no groups.
        /// </summary>
        public Tile GetCurrentTile()
        {
            var groups = GetGroupList();
            if (groups.Count > 0)
            {
                return groups[0]?.Tile;
            }
            return null;
        }

        public void SyncViewModel()
        {
        }

        /// <summary>
        /// The parameter is ignored; every caller gets the one layer built in the constructor.
        /// </summary>
        public MultiLayerViewModel GetSettingListViewModel(Tile parentTile)
        {
            return listVM;
        }

        public override void OnNotify(PageModelEventArgs args)
        {
            FSLogger.DebugC("%s1.OnNotify %s2", LogTag, args.ToString());
            base.OnNotify(args);

            if (args.Type == PageEventArgs.PageEventType.DataChanged)
            {
                // Passes the change on after the base class has processed it, so listeners see the
                // updated state.
                Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.DataChanged));
            }
        }

        public void Reset()
        {
            OnDataChanged();
        }
    }
}
