/*
 * Builds the list model for the full page: it splits the root's visible children into two fixed
 * groups and keeps a single vendor logo apart, and it tracks the selected and focused tiles.
 * GenerateGroupsAndItems also refills preloadingList. RequestPreloading, ClearPreloadingModel and
 * FsdmMemoryChanged then share that list and the preloading flag to start or stop preloading on
 * the model. The constructor subscribes to two memory config keys, so OnChange can stop preloading
 * and free models whenever memory state changes. DefaultFocusTile starts from the tile stored by
 * SetCurrentTile, syncs data and returns the first focus-priority tile that has a visible
 * grandchild.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using PageTile = Tizen.TV.Service.ViewPlugin.Page.Tile;
using PageTileViewModel = Tizen.TV.Service.ViewPlugin.Page.TileViewModel;
using PageListViewModel = Tizen.TV.Service.ViewPlugin.Page.ListViewModel;
using PageModel = Tizen.TV.Service.ViewPlugin.Page.PageModel;
using CurrentStateManager = Tizen.TV.Service.ViewPlugin.Page.CurrentStateManager;
using CurrentState = Tizen.TV.Service.ViewPlugin.Page.CurrentState;
using RequestManager = Tizen.TV.Service.ViewPlugin.Page.RequestManager;
using TileElement = Tizen.TV.Service.ViewPlugin.Page.TileElement;
using TileUtils = Tizen.TV.Service.ViewPlugin.Page.TileUtils;

namespace Tizen.Tv.App.CoBA.Edenview.NUI {
    class FullViewModel : PageListViewModel, IConfigIntListener {

        /// <summary>
        /// Carries the kind of change and the new vendor logo view model, which is null for
        /// Deleted.
        /// </summary>
        public class VendorLogoChangedEventArgs : EventArgs
        {
            public VendorLogoChangedEventType EventType;
            public PageTileViewModel VendorLogoTileViewModel;

            public VendorLogoChangedEventArgs(VendorLogoChangedEventType eventType, PageTileViewModel model)
            {
                EventType = eventType;
                VendorLogoTileViewModel = model;
            }
        }

        /// <summary>
        /// Raised only from UpdateVendorLogo, during group generation, when the vendor icon item
        /// appears, is replaced or disappears.
        /// </summary>
        public event EventHandler<VendorLogoChangedEventArgs> VendorLogoChangedEventHandler;
        public enum VendorLogoChangedEventType
        {
            Added,
            Changed,
            Deleted
        }

        /// <summary>
        /// Same model passed to the base class, kept here with its concrete type for the sync,
        /// preload and clear calls.
        /// </summary>
        private readonly PageModel edenModel;
        private PageTile currentaTile = null;
        private PageTile focusedTile = null;
        private PageTileViewModel categoryGroup = null;
        private PageTileViewModel menuGroup = null;
        private PageTileViewModel vendorLogo = null;
        /// <summary>
        /// Last requested preloading state; FsdmMemoryChanged reads it to resume preloading after
        /// FSDM memory returns to LOW.
        /// </summary>
        private bool preloading = false;
        /// <summary>
        /// System tiles flagged for preloading, rebuilt on every group generation and handed to the
        /// model by RequestPreloading.
        /// </summary>
        private List<PageTile> preloadingList = new List<PageTile>(); 

        /// <summary>
        /// LOW is 0 and FULL is 1; FSDM_MEMORY_STATE config values are compared against these.
        /// </summary>
        private enum FsdmMemory {
            LOW,
            FULL
        }

        /// <summary>
        /// Bit-style values 1, 2 and 4; ClearPreloadingModel only tests for equality with 2 or 4.
        /// </summary>
        private enum MemoryState
        {
            NORMAL = 1,
            SOFT_WARNING = (1 << 1),
            HARD_WARNING = (1 << 2)
        }

        /// <summary>
        /// Called with true when a memory warning arrives while the page is hidden, and with false
        /// when memory state is not a warning.
        /// </summary>
        public Action<bool> LowMemory = null;

        /// <summary>
        /// Set on the first AsyncSystem call, so later calls do nothing.
        /// </summary>
        private bool asyncSystem = false;
        /// <summary>
        /// Child IDs of the system tile handled by SyncSystemChild and AsyncSystem; it currently
        /// holds only the setting tile ID.
        /// </summary>
        private readonly List<string> asyncSystemIDList = new List<string> { GUIDef.SETTING_TILE_ID };

        /// <summary>
        /// Empty groups are kept, so the two dummy group headers stay in the list even with no
        /// items under them.
        /// </summary>
        public FullViewModel(PageModel model) : base(model) {
            edenModel = model;
            KeepEmptyGroups = true;

            categoryGroup = new PageTileViewModel(CreateDummyTile("categoryGroup"));
            menuGroup = new PageTileViewModel(CreateDummyTile("menuGroup"));
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MEMORY_STATE, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.FSDM_MEMORY_STATE, this);
        }

        /// <summary>
        /// Removes both config listeners registered in the constructor, so the adapter no longer
        /// calls OnChange on this instance.
        /// </summary>
        ~FullViewModel()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MEMORY_STATE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.FSDM_MEMORY_STATE, this);
        }

        /// <summary>
        /// Builds a group header tile that has no backing entity; its ID becomes the group key
        /// passed to GenerateItems.
        /// </summary>
        private PageTile CreateDummyTile(string id) {
            PageTile tile = new PageTile(null) {
                Visible = true,
                LoadError = false,
                NoImage = false,
                ID = id,
                Dummy = true
            };

            // Gives the dummy a non-null CurrentElement, so code that reads tile elements still
            // finds one.
            tile.CurrentElement = new TileElement(null, null);
            return tile;
        }

        public PageTile GetCurrentTile() {
            return currentaTile;
        }

        /// <summary>
        /// Creates each listed child under the system entity and syncs it at once, and does nothing
        /// if the system entity is missing; timing is logged by CheckTime.
        /// </summary>
        internal void SyncSystemChild()
        {
            using (new CheckTime("SyncSystemChild"))
            {
                Entity system = edenModel.GetEntity(GUIDef.SYSTEM_TILE_ID);
                if (system != null)
                {
                    foreach (string id in asyncSystemIDList)
                    {
                        // The create request must come before SyncChild, so the child entity
                        // exists when it is synced.
                        RequestManager.GetInstance().RequestCreate(id, system, true, false);
                        edenModel.SyncChild(id, GUIDef.SYSTEM_TILE_ID, 0);
                    }
                }
            }
        }

        /// <summary>
        /// The asynchronous counterpart of SyncSystemChild, which runs once per instance for all
        /// listed IDs.
        /// </summary>
        internal void AsyncSystem() 
        {
            using (new CheckTime("AsyncSytem"))
            {
                if (!asyncSystem)
                {
                    asyncSystem = true;
                    foreach (string id in asyncSystemIDList)
                    {
                        AsyncChild(id);
                    }
                }
            }
        }

        /// <summary>
        /// Queues an asynchronous sync for each child of the tile, with the tile ID as the parent;
        /// an unknown ID does nothing.
        /// </summary>
        private void AsyncChild(string id)
        {
            PageTile currentTile = GetTile(id);
            if (null != currentTile)
            {
                IReadOnlyList<PageTile> children = refModel.GetChildren(currentTile);
                foreach (PageTile child in children)
                {
                    edenModel.AsyncChild(child.ID, id, 0);
                }
            }
        }

        /// <summary>
        /// A null tile is logged and ignored, so the previous selection stays.
        /// </summary>
        public void SetCurrentTile(PageTile tile) {
            if (null == tile)
            {
                FSLogger.Error("parent tile is null");
                return;
            }

            currentaTile = tile;
            // Publishes the selection to the shared page state, so other page components see the
            // same tile.
            CurrentStateManager.SelectedPageTile = currentaTile;
            FSLogger.Debug(tile.ID);
        }
        public PageTile GetFocusedTile() {
            return focusedTile;
        }

        /// <summary>
        /// Starting needs the page to be hidden unless forced; any other call, including start with
        /// the page shown and not forced, stops preloading.
        /// </summary>
        public void RequestPreloading(bool start, bool forced) {
            if (start == true && (!(CurrentState.Shown) || (forced == true))) {
                {
                    preloading = true;
                    // The memory checks and the model request run inside the callback passed to
                    // the event manager, not directly in this call.
                    FSEventManager.Send<FSEventManager.Object>(
                        o => {
                            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.MEMORY_STATE, out int memstate);
                            // A SOFT or HARD memory warning means models were freed, so no preload
                            // request is made.
                            if (!ClearPreloadingModel(memstate))
                            {
                                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FSDM_MEMORY_STATE, out int fsdmMemory);
                                // 1 is FsdmMemory.FULL; when FSDM memory is full the model gets a
                                // stop request instead of the list.
                                if (fsdmMemory != 1)
                                {
                                    FSLogger.Info($"Request Preloading:{preloading}!!! memstat = {memstate}, fsdmMemory = {fsdmMemory}");
                                    edenModel.RequestPreloadingModel(preloadingList, preloading);
                                }
                                else
                                {
                                    edenModel.RequestPreloadingModel(null, false);
                                }
                            }
                        });
                }
            } else {
                // The flag is cleared before the stop request, so a later FSDM LOW change does not
                // restart preloading.
                preloading = false;
                edenModel.RequestPreloadingModel(null, preloading);
            }
        }

        /// <summary>
        /// Publishes focus to the shared page state, as SetCurrentTile does for selection.
        /// </summary>
        public void SetFocusedTile(PageTile tile) {
            focusedTile = tile;
            CurrentStateManager.FocusedPageTile = focusedTile;
            FSLogger.Debug(focusedTile.ID);
        }

        /// <summary>
        /// True only when the focused tile's current element has KeepView set; a null tile or
        /// element gives false.
        /// </summary>
        public bool FocusOnSystemTile() {
            return focusedTile?.CurrentElement?.KeepView ?? false;
        }

        /// <summary>
        /// Produces exactly two groups, contents first and menu second; the vendor icon item goes
        /// into neither group.
        /// </summary>
        protected override (List<PageTileViewModel>, List<List<PageTileViewModel>>) GenerateGroupsAndItems() {
            var items = GetVisibleChildren(root, true);

            var newItems = new List<List<PageTileViewModel>>();
            var groups = new List<PageTileViewModel>();

            var contents = new List<PageTileViewModel>();
            var system= new List<PageTileViewModel>();
            // Clearing first makes the list reflect only the current children; stale tiles from
            // earlier passes are dropped.
            preloadingList.Clear();
            PageTileViewModel vendorLogoTileViewModel = null;

            for (int i = 0; i < items.Count; i++) {
                ViewModelExtension uiExtension = items[i].CurrentElement?.UiExtension?.ToObject<ViewModelExtension>();
                // Any type starting with "Sys" counts as a system item; a null type falls through
                // to the other checks.
                if ((items[i].Type?.StartsWith("Sys") ?? false))
                {
                    system.Add(items[i]);
                    if ((uiExtension?.preloading == true) && (items[i].Tile != null))
                    {
                        // Inserting at index 0 stores preload candidates in reverse item order;
                        // for example, system items A then B become the list [B, A].
                        preloadingList.Insert(0, items[i].Tile);
                    }
                }
                else if (items[i].Type == "VendorIcon")
                {
                    // If several VendorIcon items exist, the last one wins.
                    vendorLogoTileViewModel = items[i];
                }
                else {
                    contents.Add(items[i]);
                }
            }

            // Runs every generation, so a vendor icon that disappears from the children produces a
            // Deleted event.
            UpdateVendorLogo(vendorLogoTileViewModel);

            // Each GenerateItems call adds one item list to newItems, in the same order as the
            // groups added after it.
            GenerateItems(categoryGroup.Tile.ID, contents, ref newItems);
            groups.Add(categoryGroup);

            GenerateItems(menuGroup.Tile.ID, system, ref newItems);
            groups.Add(menuGroup);

            FSLogger.Debug(LogTag + " after = " + TileUtils.Describe(base.items));

            return (groups, newItems);
        }

        /// <summary>
        /// Compares by reference, so an equal but new view model instance still counts as Changed,
        /// and null with null returns early.
        /// </summary>
        private void UpdateVendorLogo(PageTileViewModel tileViewmodel)
        {
            // No change means no event.
            if (vendorLogo == tileViewmodel)
            {
                return;
            }
            else if (vendorLogo == null)
            {
                vendorLogo = tileViewmodel;
                VendorLogoChangedEventHandler(this, new VendorLogoChangedEventArgs(VendorLogoChangedEventType.Added, tileViewmodel));
            }
            else if (tileViewmodel != null)
            {
                vendorLogo = tileViewmodel;
                VendorLogoChangedEventHandler(this, new VendorLogoChangedEventArgs(VendorLogoChangedEventType.Changed, tileViewmodel));
            }
            else
            { // vendorLogo != tileViewmodel && tileViewmodel == null
                vendorLogo = null;
                VendorLogoChangedEventHandler(this, new VendorLogoChangedEventArgs(VendorLogoChangedEventType.Deleted, null));
            }
        }
        /// <summary>
        /// Searches every group for the first item whose tile ID matches; null or whitespace IDs
        /// return null without a search.
        /// </summary>
        internal PageTileViewModel GetTileViewModel(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            for (int i = 0; i < groups.Count; i++)
            {
                for (int j = 0; j < items[i].Count; j++)
                {
                    if ((items[i][j].Tile.ID == id))
                    {
                        return items[i][j];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the tile of the first item whose current element has KeepView set, scanning
        /// contents before the menu group.
        /// </summary>
        internal PageTile GetSystemTile() {
            for (int i = 0; i < groups.Count; i++) {
                for (int j = 0; j < items[i].Count; j++) {
                    if (items[i][j].CurrentElement?.KeepView ?? false) {
                        return items[i][j].Tile;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on the current element's type, not the tile type used for grouping, and returns
        /// the first match's tile ID or null.
        /// </summary>
        internal string GetTileIdByType(string type)
        {
            for (int i = 0; i < groups.Count; i++)
            {
                for (int j = 0; j < items[i].Count; j++)
                {
                    if (items[i][j].CurrentElement?.Type == type)
                    {
                        return items[i][j].Tile.ID;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// In sidebar mode it prefers the model's focus-priority child of the current tile and
        /// falls back to the media tile. Otherwise it syncs data and returns the first
        /// focus-priority tile that has a visible grandchild, or null.
        /// </summary>
        internal PageTile DefaultFocusTile(bool sidebar = false)
        {
            // The sidebar path does no syncing; it only looks up entities already in the model.
            if (sidebar)
            {
                Entity currentTile = edenModel.MapEntity(this.currentaTile);
                Entity entity = edenModel.FindFocusPriorityChild(currentTile);
                if (null != entity)
                {
                    PageTile pageTile = edenModel.GetTile(entity);
                    if (null != pageTile)
                    {
                        return pageTile;
                    }
                }

                return edenModel.GetTile(GUIDef.MEDIA_TILE_ID);
            }

            // Both branches sync the current tile, then each candidate, before they read
            // visibility, so child lists reflect fresh data.
            using (new CheckTime("SyncData"))
            {
                // With ANDROID_TV_FLAG the search goes one level deeper: candidates are the
                // focus-priority children of the first focus-priority child, not of the current
                // tile.
                if (GUIDef.ANDROID_TV_FLAG)
                {
                    if (null != this.currentaTile)
                    {
                        FSLogger.Debug("SyncChild tile : " + this.currentaTile.ID + " Parent : " + this.currentaTile.Parent?.ID);
                        edenModel.SyncChild(this.currentaTile.ID, this.currentaTile.Parent?.ID, 5);
                    }
                    
                    Entity currentTile = edenModel.MapEntity(this.currentaTile);
                    List<Entity> entities = edenModel.FindFocusPriorityChildList(currentTile);

                    // Without any focus-priority child there is nothing to descend into, so the
                    // search ends here.
                    if (entities.Count == 0)
                    {
                        FSLogger.Error("Entitiy is null");
                        return null;
                    }
                    FSLogger.Debug("SyncChild tile : " + entities[0]?.ID);
                    // The first child is synced with no parent ID before its own children are
                    // listed.
                    edenModel.SyncChild(entities[0]?.ID, null, 3);

                    List<Entity> entities1 = edenModel.FindFocusPriorityChildList(entities[0]);

                    foreach (Entity entity in entities1)
                    {
                        // Each candidate is synced fully only while the power state is Active;
                        // otherwise SyncAll gets false.
                        FSPowerManager powerManager = new FSPowerManager();
                        FSLogger.Debug($"-{entity.ID}, power={powerManager.PowerState()}");
                        edenModel.SyncAll(entity, (powerManager.PowerState() == FSPowerManager.State.Active));

                        PageTile tile = edenModel.GetTile(entity);
                        // Hidden or unmapped candidates are skipped, so focus never lands on an
                        // invisible page.
                        if ((null == tile) || !(tile.IsVisible()))
                        {
                            continue;
                        }

                        IReadOnlyList<PageTile> children1 = edenModel.GetChildren(tile);
                        if (null == children1)
                        {
                            continue;
                        }

                        foreach (PageTile child1 in children1)
                        {
                            FSLogger.Debug("--" + child1.ID);
                            if (!(child1.IsVisible())) { continue; }

                            IReadOnlyList<PageTile> children2 = edenModel.GetChildren(child1);
                            if (null == children2)
                            {
                                continue;
                            }

                            foreach (PageTile child2 in children2)
                            {
                                FSLogger.Debug("---" + child2.ID);
                                if (child2.IsVisible())
                                {
                                    // The candidate page itself is returned, not the visible
                                    // grandchild that qualified it.
                                    return tile;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same search as the Android branch, but it starts from the current tile's own
                    // focus-priority children.
                    if (null != this.currentaTile)
                    {
                        FSLogger.Debug("SyncChild tile : " + this.currentaTile.ID + " Parent : " + this.currentaTile.Parent?.ID);
                        edenModel.SyncChild(this.currentaTile.ID, this.currentaTile.Parent?.ID, 3);
                    }

                    Entity currentTile = edenModel.MapEntity(this.currentaTile);
                    List<Entity> entities = edenModel.FindFocusPriorityChildList(currentTile);

                    foreach (Entity entity in entities)
                    {
                        FSPowerManager powerManager = new FSPowerManager();
                        FSLogger.Debug($"-{entity.ID}, power={powerManager.PowerState()}");
                        edenModel.SyncAll(entity, (powerManager.PowerState() == FSPowerManager.State.Active));

                        PageTile tile = edenModel.GetTile(entity);
                        if ((null == tile) || !(tile.IsVisible()))
                        {
                            continue;
                        }

                        IReadOnlyList<PageTile> children1 = edenModel.GetChildren(tile);
                        if (null == children1)
                        {
                            continue;
                        }

                        foreach (PageTile child1 in children1)
                        {
                            FSLogger.Debug("--" + child1.ID);
                            if (!(child1.IsVisible())) { continue; }

                            IReadOnlyList<PageTile> children2 = edenModel.GetChildren(child1);
                            if (null == children2)
                            {
                                continue;
                            }

                            foreach (PageTile child2 in children2)
                            {
                                FSLogger.Debug("---" + child2.ID);
                                if (child2.IsVisible())
                                {
                                    return tile;
                                }
                            }
                        }
                    }
                }

                // Reached when no candidate had a visible tile with a visible grandchild.
                FSLogger.Error("Entitiy is null");
                return null;
            }
        }

        internal PageTile GetTile(string ID)
        {
            if (string.IsNullOrWhiteSpace(ID))
            {
                return null;
            }

            return edenModel.GetTile(ID);
        }

        /// <summary>
        /// Walks up from a leaf tile to the page that contains it, through the model's GetParent
        /// call.
        /// </summary>
        internal PageTile GetPageByLeaf(PageTile tile)
        {
            return edenModel.GetParent(tile, 3);
        }

        internal PageTileViewModel GetVendorLogo()
        {
            return vendorLogo;
        }

        /// <summary>
        /// Called for both keys registered in the constructor; other keys are ignored.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            switch  (key)
            {
                case FSConfigAdapter.IntKey.MEMORY_STATE:
                    ClearPreloadingModel(changedValue);
                    break;
                case FSConfigAdapter.IntKey.FSDM_MEMORY_STATE:
                    FsdmMemoryChanged(changedValue);
                    break;
            }
        }

        /// <summary>
        /// Values other than LOW or FULL change nothing.
        /// </summary>
        private void FsdmMemoryChanged(int fsdmMemory)
        {
            // FULL stops preloading on the model but leaves the preloading flag set, so a later
            // LOW can resume it.
            if (fsdmMemory == (int)FsdmMemory.FULL)
            {
                edenModel.RequestPreloadingModel(null, false);
            }
            else if (fsdmMemory == (int)FsdmMemory.LOW)
            {
                // Resuming goes through RequestPreloading without forcing, so it only proceeds
                // while the page is hidden.
                if (preloading)
                {
                    RequestPreloading(true, false);
                }
            }
        }

        /// <summary>
        /// Returns true when memState is a warning, which tells RequestPreloading to skip its
        /// preload request.
        /// </summary>
        private bool ClearPreloadingModel(int memState)
        {
            if ((memState == (int)MemoryState.SOFT_WARNING) || (memState == (int)MemoryState.HARD_WARNING))
            {
                FSLogger.Info("LOW Memory");
                edenModel.RequestPreloadingModel(null, false);

                // Models are freed and LowMemory is raised only while the page is hidden; a shown
                // page just stops preloading.
                if (!CurrentState.Shown)
                {
                    LowMemory?.Invoke(true);
                    lock (preloadingList)
                    {
                        for (int i = 0; i < preloadingList.Count; i++)
                        {
                            // Tiles whose KeepView is set, or whose element is null, keep their
                            // models.
                            if (preloadingList[i].CurrentElement?.KeepView == false)
                            {
                                ViewModelExtension uiExtension = preloadingList[i].CurrentElement?.UiExtension?.ToObject<ViewModelExtension>();
                                // The clear range comes from the tile's UI extension: if there is
                                // no extension the range is 2, and an extension without sync_range
                                // gives 3 from the property default.
                                edenModel.ClearModel(preloadingList[i], uiExtension?.sync_range ?? 2);
                            }
                        }
                    }
                }

                // True is returned even when the page was shown and nothing was cleared.
                return true;
            }
            else
            {
                // Any non-warning state, including NORMAL, tells the listener that memory is fine.
                LowMemory?.Invoke(false);
            }

            return false;
        }

        /// <summary>
        /// Deserialized from a tile element's UiExtension; fields missing there keep these
        /// defaults, so sync_range is 3 and preloading is false.
        /// </summary>
        public class ViewModelExtension {
            public int sync_range {
                get;
                set;
            } = 3;
            public bool preloading {
                get;
                set;
            } = false;
        }
    }
}
