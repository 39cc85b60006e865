/*
 * Builds a page's list of layer groups and loads them a few at a time. GenerateGroupsAndItems
 * counts every qualifying group but builds only the first maxGroupCount of them, and each
 * PageShown call raises that limit by one until all are loaded. Each parent tile gets its own
 * MultiLayerViewModel, held in layerDic while in use and kept in unusedLayers for reuse after
 * removal. Each layer is registered as an observer of the shared page model. Once every group is
 * loaded, a DataChanged event that changes the group count starts a one-second, one-shot refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class MultiViewModel : ListViewModel
    {
        /// <summary>
        /// Default number of groups loaded at first, used when the root's UI extension does not set
        /// sync_range.
        /// </summary>
        private static readonly int SYNC_RANGE = 3;
        private readonly NewPageModel edenModel;
        private readonly Dictionary<Tile, MultiLayerViewModel> layerDic = new Dictionary<Tile, MultiLayerViewModel>();
        /// <summary>
        /// Pool of released layers; RemovePageViewModel appends to the end and PreloadParentTile
        /// takes from the end, so the most recently released layer is reused first.
        /// </summary>
        private readonly LinkedList<MultiLayerViewModel> unusedLayers = new LinkedList<MultiLayerViewModel>();
        private Tile currentTile;
        private MultiLayerViewModel currentLayer;
        /// <summary>
        /// How many groups GenerateGroupsAndItems may build, raised by PageShown and reset by
        /// CreateViewModel.
        /// </summary>
        private int maxGroupCount = MultiViewModel.SYNC_RANGE;
        private int syncRange = MultiViewModel.SYNC_RANGE;
        /// <summary>
        /// Number of qualifying groups found by the last GenerateGroupsAndItems call, including
        /// those not yet built.
        /// </summary>
        private int totalVisibleGroupCount = 0;
        private Timer updateTimer = new Timer(1000);
        /// <summary>
        /// Read from the root element's UI extension to set how many groups load at first.
        /// </summary>
        public class ViewModelExtension
        {
            public int sync_range { get; set; } = MultiViewModel.SYNC_RANGE;
            public int portrait_sync_range { get; set; } = -1;
            public bool no_move_mode { get; set; } = false;
        }

        public MultiViewModel(NewPageModel model) : base(model)
        {
            edenModel = model;
            NeedNotifyGroup = true;
            syncRange = GetRootSyncRange(root?.CurrentElement?.UiExtension?.ToObject<MultiViewModel.ViewModelExtension>());
            // The handler returns false, so each Start of the timer produces a single refresh one
            // second later.
            updateTimer.Tick += delegate (object source, Timer.TickEventArgs args)
            {
                using (new CheckTime("UpdateAndNotifyViewChange " + root?.ID))
                {
                    UpdateAndNotifyViewChange();
                }
                return false;
            };
        }

        /// <summary>
        /// In portrait mode an unset portrait_sync_range (-1) adds 4 to the normal range, so the
        /// default 3 becomes 7, while an explicit portrait value such as 5 is used as is.
        /// </summary>
        private int GetRootSyncRange(ViewModelExtension extension)
        {
            int range = extension?.sync_range ?? SYNC_RANGE;

            if (CurrentState.PortraitMode)
            {
                int pRange = extension?.portrait_sync_range ?? -1;
                range = pRange == -1 ? range + 4 : pRange;
            }
            FSLogger.InfoC("syncRange [%d1]", range);
            return range;
        }

        public int GetSyncRange()
        {
            return syncRange;
        }

        /// <summary>
        /// Returns the existing layer for the tile, or takes one from the pool (creating one if the
        /// pool is empty), registers it as a model observer and roots it at the tile.
        /// </summary>
        public MultiLayerViewModel PreloadParentTile(Tile parentTile, Position position, bool showInterval)
        {
            FSLogger.DebugC("Preloading %s1", parentTile?.ID);
            var vm = layerDic.GetOrDefault(parentTile);
            if (vm == null)
            {
                FSLogger.DebugC("Preloading %s1 reinitializing", parentTile?.ID);
                try
                {
                    if (unusedLayers.Count <= 0)
                    {
                        var item = new MultiLayerViewModel(edenModel);
                        unusedLayers.AddFirst(item);
                    }
                    vm = unusedLayers.Last();
                    unusedLayers.RemoveLast();

                    layerDic.Add(parentTile, vm);
                    edenModel.AddObserver(vm);
                    vm.SetShowInterval(showInterval);
                    vm.SetRoot(parentTile);
                }
                catch (InvalidOperationException ex)
                {
                    FSLogger.Exception(ex);
                }
            }

            FSLogger.DebugC("Preloading %s1 done", parentTile?.ID);
            return vm;
        }

        /// <summary>
        /// Clears the tile's layer and returns it to the pool; it also stops observing the model,
        /// so Stop and Start no longer reach it.
        /// </summary>
        public void RemovePageViewModel(Tile parentTile)
        {
            if (parentTile == null) return;

            var vm = layerDic.GetOrDefault(parentTile);
            if (vm != null)
            {
                vm.Clear();
                unusedLayers.AddLast(vm);
                edenModel.RemoveObserver(vm);
                layerDic.Remove(parentTile);
            }
        }

        /// <summary>
        /// The interval is shown only when the caller's group count reaches syncRange; for example,
        /// 3 groups with syncRange 3 shows it, and 2 does not.
        /// </summary>
        public void SetParentTile(Tile parentTile, Position position, int groupCount)
        {
            if (parentTile == null)
            {
                FSLogger.ErrorC("parent tile is null");
                return;
            }

            FSLogger.DebugC("SetParentTile %s1", parentTile.ID);

            currentTile = parentTile;
            currentLayer = PreloadParentTile(parentTile, position, groupCount >= syncRange);

            FSLogger.DebugC("SetParentTile %s1 done", parentTile.ID);
        }

        /// <summary>
        /// Only detaches the layers from the model; the layers and the pool are kept, so Start can
        /// reattach the same set.
        /// </summary>
        public void Stop()
        {
            updateTimer?.Stop();
            foreach (var e in layerDic)
            {
                edenModel.RemoveObserver(e.Value);
            }
        }

        public void Start()
        {
            foreach (var e in layerDic)
            {
                edenModel.AddObserver(e.Value);
            }
        }

        /// <summary>
        /// Loads one more group per call, capped at the visible total; with 5 visible groups and a
        /// limit of 3, the calls return false (4) and then true (5).
        /// </summary>
        public bool PageShown()
        {
            maxGroupCount++;
            if (maxGroupCount >= totalVisibleGroupCount)
            {
                maxGroupCount = totalVisibleGroupCount;
            }
            FSLogger.DebugC("%s1.%d1th...", LogTag, maxGroupCount);
            UpdateAndNotifyViewChange();
            return maxGroupCount == totalVisibleGroupCount;
        }

        public bool HasUnloadItems => maxGroupCount < totalVisibleGroupCount;

        public void RemoveViewModel()
        {

        }

        /// <summary>
        /// Recomputes the initial limit from the root extension, so the current portrait state is
        /// applied again.
        /// </summary>
        public void CreateViewModel()
        {
            maxGroupCount = GetRootSyncRange(root?.CurrentElement?.UiExtension?.ToObject<MultiViewModel.ViewModelExtension>());
        }

        public MultiLayerViewModel GetLayerViewModel(Tile parentTile)
        {
            return layerDic.GetOrDefault(parentTile);
        }

        public override void OnNotify(PageModelEventArgs args)
        {
            FSLogger.DebugC("%s1.OnNotify %s2 %s3", LogTag, args.ToString(), args.Parent?.ToString());
            base.OnNotify(args);

            // Ignored while groups are still loading, because each PageShown call already
            // regenerates the list.
            if (args.Type == PageEventArgs.PageEventType.DataChanged && !HasUnloadItems)
            {
                if (totalVisibleGroupCount != edenModel.GetChildren(root).Count)
                {
                    if (!updateTimer.IsRunning())
                    {
                        FSLogger.DebugC("Start updateTimer. loadCount : %d1, visibleCount : %d2, %d3", maxGroupCount, totalVisibleGroupCount, edenModel.GetChildren(root).Count);
                        updateTimer.Start();
                    }
                }
            }
        }

        public void Reset()
        {
            OnDataChanged();
        }

        /// <summary>
        /// A group qualifies when its visible children hold at least one visible grandchild, or
        /// when its layer_type is "topbanner". KeepEmptyGroups lets an empty group reach the
        /// grandchild count, but it still needs items unless it is a top banner. With 6 qualifying
        /// groups and a limit of 3, the call returns 3 groups and sets the total to 6.
        /// </summary>
        protected override (List<TileViewModel>, List<List<TileViewModel>>) GenerateGroupsAndItems()
        {
            var groupList = GetVisibleChildren(root, true);
            var subItems = new List<List<TileViewModel>>();
            var groups = new List<TileViewModel>();

            int count = 0;
            foreach (var group in groupList)
            {
                var itemList = this.GetVisibleChildren(group.Tile, false);

                var layerDetail = group.Tile.CurrentElement?.UiExtension?.ToObject<LayerDetail>();
                var isTopBanner = !string.IsNullOrWhiteSpace(layerDetail?.layer_type) && layerDetail.layer_type.Equals("topbanner");
                if ((itemList.Count > 0 || KeepEmptyGroups) || isTopBanner)
                {
                    var itemCount = 0;
                    foreach (var item in itemList)
                    {
                        itemCount += CountVisibleChildren(item.Tile);
                    }

                    FSLogger.InfoC("ContentLayer itemCount : %d1, isTopBanner[%s1]", itemCount, isTopBanner ? "true" : "false");
                    if (itemCount > 0 || isTopBanner)
                    {
                        if (maxGroupCount > groups.Count)
                        {
                            GenerateItems(group.Tile.ID, itemList, ref subItems);
                            groups.Add(group);
                            FSLogger.InfoC("%s1 Group %s2, Item count = %d1", LogTag, group.Tile.ID, itemList.Count);
                        }
                        // Counted even when not built, so HasUnloadItems can tell that more groups
                        // remain.
                        count++;
                    }
                }
            }
            totalVisibleGroupCount = count;
            FSLogger.InfoC("MaxGroup = %d1, CurrentGroupCount = %d2, visibleGroupCount = %d3", maxGroupCount, groups.Count, totalVisibleGroupCount);
            return (groups, subItems);
        }

        /// <summary>
        /// Destroys both the active and the pooled layers and sets the timer to null; Stop also
        /// handles a null timer.
        /// </summary>
        public void Destroy()
        {
            updateTimer?.Stop();
            updateTimer?.Dispose();
            updateTimer = null;

            foreach (var e in layerDic)
            {
                edenModel.RemoveObserver(e.Value);
                e.Value.Destroy();
            }
            layerDic.Clear();
            foreach (var e in unusedLayers)
            {
                e.Destroy();
            }
            unusedLayers.Clear();

            Clear();
            groups.Clear();
            items.Clear();
        }

        public bool HasVisibleLayer()
        {
            // Regenerates first, so the answer reflects the current data and load limit.
            UpdateAndNotifyViewChange();
            if (groups.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the loaded group whose items have this tile as a visible child in
        /// refModel, or -1. Groups beyond the load limit are not searched.
        /// </summary>
        public int FindTileGroupCount(Tile tile)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                for (int j = 0; j < items[i].Count; ++j)
                {
                    IReadOnlyList<Tile> refItems = refModel.GetChildren(items[i][j].Tile);

                    for (int k = 0; k < refItems?.Count; ++k)
                    {
                        if (refItems[k] == tile && refItems[k].IsVisible())
                        {
                            FSLogger.DebugC("ref Item : %s1 == FocusTile: %s2, GroupCount : %d1", i, refItems[k].ID, tile.ID);
                            return i;
                        }
                    }
                }
            }
            return -1;
        }
    }
}
