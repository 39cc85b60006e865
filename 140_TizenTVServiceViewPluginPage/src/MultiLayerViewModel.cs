/*
 * Builds and reshapes the grouped tile lists for one multi-layer list, adding a fixed area, a
 * single-row mode, tile moving and a staged reveal of items. GenerateGroupsAndItems takes the base
 * groups and items and first lifts out a fixed-position group, then merges rows when IsWebAppRow
 * is set. It then either reorders the moving group or trims items for the reveal. Move mode runs
 * AddMoveTile, then ItemMoved as the view shifts the slot, then FinishMoving, which writes the new
 * order through refModel.MoveItem and resets the shared move fields. LayerShown grows the reveal
 * by one item per call, and the focus helpers scan the resulting items for flagged tiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class MultiLayerViewModel : ListViewModel
    {
        /// <summary>
        /// Sent through ChangedFixedAreaData by CheckFixedArea: Add when a fixed item appears,
        /// Update when one was already set, Destroy when it goes away.
        /// </summary>
        public enum FixedAreaEvent
        {
            Destroy = 0,
            Add,
            Update,
            Relayout,
        }

        /// <summary>
        /// Tiles picked for moving, in the order they were added; a non-empty list means move mode
        /// is active, and GenerateGroupsAndItems treats the first surviving entry as the slot
        /// origin.
        /// </summary>
        private List<Tile> movingTiles = new List<Tile>();
        private Action ReturnFocus = null;
        public ListViewModel.Position LastPosition = null;
        public Action<FixedAreaEvent> ChangedFixedAreaData = null;

        /// <summary>
        /// Offset from movingItemInitialIndex to the slot's current index; GenerateGroupsAndItems
        /// clamps it to the group's bounds.
        /// </summary>
        private int moveShift = 0;
        /// <summary>
        /// Group index of the move, or -1 outside move mode; it counts groups after the fixed-area
        /// group has been removed.
        /// </summary>
        private int movingGroupIndex = -1;
        /// <summary>
        /// Index of the moving origin once the other moving tiles have been taken out of the group.
        /// </summary>
        private int movingItemInitialIndex = -1;

        // for Show Interval effect ~ Wave effect
        private int totalVisibleItemCount = 0;
        /// <summary>
        /// Number of items shown so far during the staged reveal; LayerShown raises it by one per
        /// call.
        /// </summary>
        private int maxItems = VPGUIConfig.LOW_PERF_MODEL ? 3 : 5;
        private bool usingShowInterval = false;
        private static int lastSerial;
        /// <summary>
        /// Each instance takes the next counter value, which keeps log tags of different layers
        /// apart.
        /// </summary>
        internal readonly int Serial = lastSerial++;

        /* for Fixed Area */
        public TileViewModel FixedAreaGroupTVM = null;
        public TileViewModel FixedAreaItemTVM = null;
        /* FixedArea End */

        /* for WebAppRow */
        public bool IsWebAppRow = false;
        /* WebAppRow End */

        public MultiLayerViewModel(NewPageModel model) : base(model)
        {
            LogTag = $"[Media_Layer {Serial}]";
            FSLogger.Debug($"{LogTag}.ctor");
        }

        public void PrepareLoading(ListViewModel.Position position)
        {
        }

        /// <summary>
        /// Sums GetVisibleChildCount over every group, so the total counts visible children, not
        /// list items.
        /// </summary>
        public virtual int GetTotalChildCount()
        {
            int totalCount = 0;
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                totalCount += GetVisibleChildCount(groupIndex);
            }

            return totalCount;
        }

        /// <summary>
        /// With the reveal on, each call shows one more item and rebuilds. Returns true once all
        /// are shown: with 8 visible items and maxItems 5, calls give 6, 7 and 8, and only the
        /// third returns true.
        /// </summary>
        public bool LayerShown()
        {
            if (!usingShowInterval) return true;

            maxItems += 1;
            // totalVisibleItemCount comes from the previous rebuild; if it is still 0, maxItems
            // drops to 0 and the call reports the layer as fully shown.
            if (maxItems >= totalVisibleItemCount) maxItems = totalVisibleItemCount;

            FSLogger.Debug($"{LogTag}.{maxItems}th...");
            UpdateAndNotifyViewChange();
            return maxItems == totalVisibleItemCount;
        }

        public void SetShowInterval(bool usingShowInterval)
        {
            FSLogger.Debug($@"usingShowInterval = {(usingShowInterval ? "T" : "F")}");
            this.usingShowInterval = usingShowInterval;
        }

        public bool GetShowInterval => usingShowInterval;

        /* for Fixed Area */
        public bool UsingFixedArea => (FixedAreaItemTVM != null);

        /// <summary>
        /// An out-of-range group index, or a group whose visible children are null, counts as 0.
        /// </summary>
        public virtual int GetVisibleChildCount(int groupIndex)
        {
            if (groupIndex >= 0 && groups.Count > groupIndex)
            {
                var visibleChildren = GetVisibleChildren(groups[groupIndex].Tile, false);
                if (visibleChildren != null)
                    return visibleChildren.Count;
            }
            return 0;
        }

        /// <summary>
        /// Only the first group flagged FixedPosition is lifted out, because of the break. It
        /// leaves both lists, and its first item becomes FixedAreaItemTVM.
        /// </summary>
        private void CheckFixedArea(ref List<TileViewModel> groups,
                                    ref List<List<TileViewModel>> items)
        {
            bool find = false;
            var checkPrePostItem = FixedAreaItemTVM;
            for (int i = 0; i < groups.Count; i++)
            {
                if (groups[i].CurrentElement?.FixedPosition == true)
                {
                    FixedAreaGroupTVM = groups[i];
                    // A flagged group with no items is still removed, but find stays false, so
                    // both fixed-area references are cleared below.
                    if (items[i].Count > 0)
                    {
                        FixedAreaItemTVM = items[i][0];
                        find = true;
                        if (checkPrePostItem != null)
                            ChangedFixedAreaData?.Invoke(FixedAreaEvent.Update);
                        else
                            ChangedFixedAreaData?.Invoke(FixedAreaEvent.Add);
                    }
                    groups.RemoveAt(i);
                    items.RemoveAt(i);
                    break;
                }
            }

            if (find == false)
            {
                FixedAreaGroupTVM = null;
                FixedAreaItemTVM = null;

                // Destroy fires only when a fixed item existed before this pass.
                if (checkPrePostItem != null)
                    ChangedFixedAreaData?.Invoke(FixedAreaEvent.Destroy);
            }
        }

        /// <summary>
        /// Merges every group's items into the first group and drops the rest. For example, groups
        /// holding 2, 3 and 1 items become one group of 6, with the first group's model kept.
        /// </summary>
        private void CheckWebAppRow(ref List<TileViewModel> groups,
                                    ref List<List<TileViewModel>> items)
        {
            if (IsWebAppRow)
            {
                // max 1 row for webapp list
                int groupsCount = groups.Count;
                if (groupsCount > 1)
                {
                    for (int i = 1; i < groupsCount; i++)
                    {
                        items[0].AddRange(items[i]);
                        items[i].Clear();
                    }

                    groups.RemoveRange(1, groupsCount - 1);
                    items.RemoveRange(1, groupsCount - 1);
                }
            }
        }

        /// <summary>
        /// The fixed-area group is removed before the merge, so its items never join the single
        /// web-app row. movingGroupIndex refers to the lists as they stand after both steps.
        /// </summary>
        protected override (List<TileViewModel>, List<List<TileViewModel>>) GenerateGroupsAndItems()
        {
            var groupsAndItems = base.GenerateGroupsAndItems();
            List<TileViewModel> groups = groupsAndItems.Item1;
            List<List<TileViewModel>> items = groupsAndItems.Item2;

            FSLogger.Debug("original:{0}", TileUtils.Describe(items));

            CheckFixedArea(ref groups, ref items);
            CheckWebAppRow(ref groups, ref items);
            if (movingGroupIndex != -1)
            {
                try
                {
                    // The reveal limit is opened fully here, so items are no longer cut once move
                    // mode ends.
                    maxItems = totalVisibleItemCount;
                    if (items.Count <= movingGroupIndex)
                    {
                        FSLogger.Error("items.Count <= movingGroupIndex, will cancel move mode");
                        return (groups, items);
                    }
                    var movingGroupItems = items[movingGroupIndex];
                    FSLogger.Debug($"movingGroupItems = {TileUtils.Describe(movingGroupItems)}");
                    FSLogger.Debug($"movingTiles = {TileUtils.Describe(movingTiles)}");
                    // Moving tiles no longer in the group are dropped. If none remain, the lists
                    // come back unmoved, and OnDataChanged sees the empty list with the group
                    // still set.
                    movingTiles.RemoveAll(tile => movingGroupItems.Find(tvm => tvm.Tile == tile) == null);
                    var movingOrigin = movingTiles.FirstOrDefault();
                    FSLogger.Debug($"Moving origin = {movingOrigin?.ID}");
                    if (movingOrigin == null)
                    {
                        FSLogger.Debug($"No movable tiles, will cancel move mode");
                        return (groups, items);
                    }

                    // The other moving tiles leave the group, so the selection shows as one slot
                    // at the origin's place.
                    movingGroupItems.RemoveAll(tvm => movingTiles.Contains(tvm.Tile) && tvm.Tile != movingOrigin);
                    var unmovedPosition = movingGroupItems.FindIndex(tvm => tvm.Tile == movingOrigin);
                    FSLogger.Debug($"unmovedPosition = {unmovedPosition}");
                    movingItemInitialIndex = unmovedPosition;
                    // The target index is clamped to the group. For example, unmovedPosition 2,
                    // moveShift 5 and 4 items give movedPosition 3, and moveShift is stored back
                    // as 1.
                    var movedPosition = unmovedPosition + moveShift;
                    if (movedPosition < 0) movedPosition = 0;
                    if (movedPosition >= movingGroupItems.Count) movedPosition = movingGroupItems.Count - 1;
                    moveShift = movedPosition - unmovedPosition;
                    FSLogger.Debug($"movedPosition = {movedPosition}");
                    // Several moving tiles share one MultiTileViewModel slot; a single tile gets
                    // an ordinary TileViewModel.
                    TileViewModel movingTileModel = (movingTiles.Count > 1) ? new MultiTileViewModel(movingTiles) : new TileViewModel(movingOrigin);
                    movingGroupItems.RemoveAt(unmovedPosition);
                    movingGroupItems.Insert(movedPosition, movingTileModel);
                    FSLogger.Debug($"movingGroupItems = {TileUtils.Describe(movingGroupItems)}");
                }
                catch (Exception e)
                {
                    FSLogger.Error($"{e.Message}, will cancel move mode");
                    return (groups, items);
                }
            }
            else
            {
                if (!usingShowInterval)
                    return (groups, items);
                else
                {
                    FSLogger.Debug($"{LogTag} Before = {TileUtils.Describe(items)}");

                    // Keeps the first maxItems items across groups in order. With maxItems 5 and
                    // groups of 3, 4 and 2, the groups keep 3, 2 and 0 items, and cnt ends at 9
                    // because it counts items before trimming.
                    int cnt = 0;
                    int remain = maxItems;
                    foreach (var item in items)
                    {
                        var resize = Math.Max(0, item.Count - remain);
                        remain -= item.Count - resize;
                        cnt += item.Count;
                        if (resize > 0)
                        {
                            item.RemoveRange(item.Count - resize, resize);
                        }
                    }
                    totalVisibleItemCount = cnt;
                    FSLogger.Debug($"{LogTag} total : {totalVisibleItemCount}, {maxItems} : After = {TileUtils.Describe(items)}");
                    return (groups, items);
                }
            }
            // Reached only when move-mode reordering finishes without an early return.
            FSLogger.Debug("returning:{0}", TileUtils.Describe(items));
            return (groups, items);
        }

        /// <summary>
        /// Wraps one group's items as a single-row list for callers that show one group at a time.
        /// </summary>
        internal IReadOnlyList<IReadOnlyList<TileViewModel>> GetDataList(int groupIndex)
        {
            return new List<List<TileViewModel>>
            {
                items[groupIndex]
            };
        }

        /// <summary>
        /// The tile is looked up in the current, already rebuilt items. The first accepted tile
        /// fixes the move group and resets the shift. A duplicate is ignored, and a tile from
        /// another group is stored but is dropped by the next rebuild.
        /// </summary>
        internal void AddMoveTile(Tile tile)
        {
            var fromTile = FindChildPosition(tile);
            if (fromTile != null)
            {
                if (movingTiles.Count == 0)
                {
                    moveShift = 0;
                    movingGroupIndex = fromTile.Group;
                }

                if (!movingTiles.Contains(tile))
                {
                    movingTiles.Add(tile);
                }
                UpdateAndNotifyViewChange();
                var newMovingPosition = GetMovingPosition();
                FSLogger.Debug($"movingGroupIndex={newMovingPosition?.Group ?? -1} movingItemIndex={newMovingPosition?.Item ?? -1}");
            }
            else
            {
                FSLogger.Error($"Couldn't find movable tile {tile?.ID} in launcher: {TileUtils.Describe(items)}");
            }
        }

        internal bool IsExistMovingTile()
        {
            return movingTiles.Count > 0;
        }

        /// <summary>
        /// Scans groups and items in order and returns the first match, or null, so a tile hidden
        /// by the reveal or merged into the moving slot is not found.
        /// </summary>
        public override ListViewModel.Position FindChildPosition(Tile tile)
        {
            for (int groupIndex = 0; groupIndex < items.Count; groupIndex++)
            {
                for (int itemIndex = 0; itemIndex < items[groupIndex].Count; itemIndex++)
                {
                    if (items[groupIndex][itemIndex].Tile == tile)
                    {
                        var fromTile = new ListViewModel.Position(groupIndex, itemIndex);
                        return fromTile;
                    }
                }
            }
            return null;
        }

        protected override void OnDataChanged()
        {
            base.OnDataChanged();

            // Move mode counts as stale when no moving tiles remain but a move group is still set,
            // and the page is then told to leave moving mode.
            if (movingTiles.Count == 0 && movingGroupIndex != -1)
            {
                FSLogger.Debug($"Moving tiles count became 0, cancelling move mode");
                Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.MovingMode, null));
            }
        }

        private void MoveTile(Tile parent, Tile prev, Tile curr)
        {
            refModel.MoveItem(parent, prev, curr);
        }

        // return moved position to set init focus
        internal Position FinishMoving(int groupIndex, int itemIndex, MoveMode moveMode)
        {
            FSLogger.Info($"Finishing RequestMove groupIndex={groupIndex} itemIndex={itemIndex} moveMode={FSLogger.GetEnumName(moveMode)}");

            // The final position must be in the group where the move started; otherwise nothing is
            // committed.
            if (movingTiles.Count > 0 &&
                groupIndex != movingGroupIndex)
            {
                FSLogger.Exception(new Exception(string.Format($"Inconsistency detected: movingGroup={movingGroupIndex}, but moved item appeared at group={groupIndex}")));
                return null;
            }

            if (movingGroupIndex == -1)
            {
                FSLogger.Error($"movingGroupIndex is already -1");
                return null;
            }

            // This works on a copy, so the displayed items stay unchanged. The moving slot is
            // removed at its current index, so items[itemIndex - 1] is the tile just before the
            // target. For example, [A, M, B, C] with itemIndex 1 gives previous A.
            List<TileViewModel> items = new List<TileViewModel>(this.items[movingGroupIndex]);
            FSLogger.Debug($"Items = {TileUtils.Describe(items)}");

            if (movingTiles.Count > 0)
            {
                items.RemoveAt(movingItemInitialIndex + moveShift);
            }

            // Move state is reset before committing, so the rebuild in UpdateAndNotifyViewChange
            // below yields the plain, unmoved layout.
            Queue<Tile> movingTilesQueue = new Queue<Tile>(movingTiles);
            movingTiles.Clear();
            movingGroupIndex = -1;
            movingItemInitialIndex = -1;
            moveShift = 0;

            // Focus afterwards follows the last tile in the chain, which is placed last.
            Tile movingOrigin = movingTilesQueue.LastOrDefault();

            var previousData = itemIndex == 0 ? (Tile)null : items[itemIndex - 1].Tile;
            FSLogger.Debug($"previousData = {previousData?.ID}");
            // Each tile is inserted after the one before it, keeping the selection order. With
            // previous A and a queue of X, Y, X goes after A and Y after X. A null previous places
            // the first tile at the front.
            while (movingTilesQueue.Count > 0)
            {
                var movedItem = movingTilesQueue.Dequeue();
                FSLogger.Debug($"FinishMoving item={movedItem?.ID} previous={previousData?.ID}");
                var groupList = GetGroupList();
                MoveTile(groupList[groupIndex].Tile, previousData, movedItem);
                previousData = movedItem;
            }

            UpdateAndNotifyViewChange();

            if (movingOrigin != null)
            {
                var afterMovingPosition = FindChildPosition(movingOrigin);
                if (afterMovingPosition != null)
                {
                    return afterMovingPosition;
                }
                else
                {
                    FSLogger.Error($"Movable item {movingOrigin.ID} disappeared from launcher when move state is finished, items = {TileUtils.Describe(this.items)}");
                }
            }

            // If the moved tile cannot be found, focus falls back to a position bounded by the
            // group and item that were passed in.
            var returnPos = GetMaxBoundPosition(groupIndex, itemIndex);
            if (returnPos != null)
                FSLogger.Error($"No Moving Tile, Return default focus position: group={returnPos.Group} item={returnPos.Item}");
            else
                FSLogger.Exception(new Exception("Can't have empty position in launcher"));

            return returnPos;
        }

        /// <summary>
        /// With origin true, this returns the slot's starting index; otherwise it returns the index
        /// after the accumulated shift. It returns null outside move mode.
        /// </summary>
        internal Position GetMovingPosition(bool origin = false)
        {
            if (movingTiles.Any())
            {
                return new ListViewModel.Position(movingGroupIndex, movingItemInitialIndex + (origin ? 0 : moveShift));
            }
            return null;
        }

        /// <summary>
        /// Swaps the two entries in the shown list and adds to/from into the shift. For example,
        /// starting at 2, a move from 2 to 3 makes moveShift 1 and the position 3. A different
        /// group throws.
        /// </summary>
        internal void ItemMoved(int groupIndex, int from, int to)
        {
            FSLogger.Debug($"ItemMoved in group {groupIndex} from {from} to {to}");
            if (movingGroupIndex != groupIndex)
            {
                throw new Exception(string.Format($"ItemMoved in group={groupIndex}, but not same as current moving group={movingGroupIndex}"));
            }
            moveShift += to - from;
            var temp = items[groupIndex][from];
            items[groupIndex][from] = items[groupIndex][to];
            items[groupIndex][to] = temp;

            FSLogger.Debug($"moveShift = {moveShift}, movingItemOriginalIndex = {movingItemInitialIndex} current group = {TileUtils.Describe(items[groupIndex])}");
        }

        /// <summary>
        /// Steps one item in the given direction. Past the start of a row it wraps to the previous
        /// group's last item, and past the end to the next group's first item. Otherwise it returns
        /// null, and both out indexes are -1.
        /// </summary>
        internal Tile GetNextTile(int currentGroupIndex, int currentItemIndex, out int nextGroupIndex, out int nextItemIndex, string direction)
        {
            nextGroupIndex = currentGroupIndex;
            nextItemIndex = GetNextItemIndex(currentItemIndex, direction);
            if (nextItemIndex >= 0 && nextItemIndex < items[currentGroupIndex].Count)
            {
                return items[nextGroupIndex][nextItemIndex].Tile;
            }
            else
            {
                if (nextItemIndex < 0)
                {
                    if (currentGroupIndex > 0 && items[currentGroupIndex - 1].Count > 0)
                    {
                        nextGroupIndex = currentGroupIndex - 1;
                        nextItemIndex = items[currentGroupIndex - 1].Count - 1;
                        return items[nextGroupIndex][nextItemIndex].Tile;
                    }
                }
                else if (nextItemIndex == items[currentGroupIndex].Count)
                {
                    // The next-group check counts groups but reads items, so both lists must have
                    // the same length.
                    if (groups.Count > currentGroupIndex + 1 && items[currentGroupIndex + 1].Count > 0)
                    {
                        nextGroupIndex = currentGroupIndex + 1;
                        nextItemIndex = 0;
                        return items[nextGroupIndex][nextItemIndex].Tile;
                    }
                }

            }

            nextGroupIndex = -1;
            nextItemIndex = -1;
            return null;
        }

        public void Destroy()
        {
            // Move tiles are cleared along with the lists, so a later OnDataChanged finds no
            // active selection.
            movingTiles.Clear();
            Clear();
            groups.Clear();
            items.Clear();
        }

        /// <summary>
        /// Under RTL "Left" raises the index; under LTR "Left" lowers it, and any other direction
        /// does the opposite.
        /// </summary>
        internal int GetNextItemIndex(int itemIndex, string direction)
        {
            int nextItemIndex = itemIndex;
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)  // right to left
            {
                nextItemIndex += (direction == "Left" ? 1 : -1);
            }
            else  // left to right
            {
                nextItemIndex += (direction == "Left" ? -1 : 1);
            }
            return nextItemIndex;
        }

        /// <summary>
        /// Moving is allowed unless the root's UI extension sets no_move_mode to true; a missing
        /// extension also allows it.
        /// </summary>
        internal bool MoveableList()
        {
            var extention = root?.CurrentElement?.UiExtension?.ToObject<MultiViewModel.ViewModelExtension>();
            return (extention?.no_move_mode == true) ? false : true;
        }

        internal void SetReturnFocus(Action returnFocus)
        {
            this.ReturnFocus = returnFocus;
        }

        internal void InvokeReturnFocus()
        {
            ReturnFocus?.Invoke();
        }

        /// <summary>
        /// Any focus type other than the three handled falls back to the first position, group 0,
        /// item 0.
        /// </summary>
        public ListViewModel.Position GetFocusPosition(SetFocusType focusType)
        {
            FSLogger.Debug($"Finding checked {FSLogger.GetEnumName(focusType)} focus item");
            switch (focusType)
            {
                case SetFocusType.InitFocus:
                    return GetFirstFocusPosition(true);
                case SetFocusType.FirstItem:
                    return GetFirstFocusPosition(false);
                case SetFocusType.LastItem:
                    return GetLastFocusPosition();
                default:
                    FSLogger.Debug($"Not found!");
                    return new ListViewModel.Position(0, 0);
            }
        }

        /// <summary>
        /// Scans from the last group and last item backward for the first TileFocusable tile. It
        /// falls back to (0, 0) even when the lists are empty.
        /// </summary>
        public ListViewModel.Position GetLastFocusPosition()
        {
            FSLogger.Debug($"Finding checked last focus item");
            for (int groupIndex = items.Count - 1; groupIndex >= 0; groupIndex--)
            {
                for (int itemIndex = items[groupIndex].Count - 1; itemIndex >= 0; itemIndex--)
                {
                    if (items[groupIndex][itemIndex]?.CurrentElement?.TileFocusable == true)
                    {
                        FSLogger.Info($"Found Last focus item at group={groupIndex} item={itemIndex}");
                        return new ListViewModel.Position(groupIndex, itemIndex);
                    }
                }
            }

            return new ListViewModel.Position(0, 0);
        }

        /// <summary>
        /// With defaultFocus true, only DefaultFocus is checked and TileFocusable is ignored; with
        /// false, only TileFocusable is checked. Either way, no match gives (0, 0).
        /// </summary>
        public ListViewModel.Position GetFirstFocusPosition(bool defaultFocus)
        {
            FSLogger.Debug($"Finding checked First(default : {(defaultFocus ? "T" : "F")}) focus item");
            for (int groupIndex = 0; groupIndex < items.Count; groupIndex++)
            {
                for (int itemIndex = 0; itemIndex < items[groupIndex].Count; itemIndex++)
                {
                    if (defaultFocus && items[groupIndex][itemIndex]?.CurrentElement?.DefaultFocus == true)
                    {
                        FSLogger.Info($"Found default focus item at group={groupIndex} item={itemIndex}");
                        return new ListViewModel.Position(groupIndex, itemIndex);
                    }

                    if (!defaultFocus && items[groupIndex][itemIndex]?.CurrentElement?.TileFocusable == true)
                    {
                        FSLogger.Info($"Found First focus item at group={groupIndex} item={itemIndex}");
                        return new ListViewModel.Position(groupIndex, itemIndex);
                    }
                }
            }

            FSLogger.Debug($"Not found!");
            return new ListViewModel.Position(0, 0);
        }
    }
}
