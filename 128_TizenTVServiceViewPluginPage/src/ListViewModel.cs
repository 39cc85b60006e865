/*
 * Keeps a two-level snapshot of a tile tree for a list view. The visible children of a root tile
 * become groups, and each kept group's visible children become one item list, so with the base
 * GenerateItems items[i] belongs to groups[i]. SetRoot rebuilds the snapshot and tells listeners
 * to reset. When the page model reports changed data under the root, a shown group or a hidden
 * group, OnDataChanged saves the old snapshot and rebuilds it. It then walks old against new with
 * ExecuteDiff, sending insert, remove and update events for groups and items, followed by a final
 * diff-finished event.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Linq;
    using Tizen.TV.Service.CoBA.Common;

    public class ListViewModel : PageViewModelBase
    {
        /// <summary>
        /// Set once in the constructor and used as the prefix of most log lines.
        /// </summary>
        protected string LogTag;
        /// <summary>
        /// Stays null until SetRoot is called; with a null root, GetVisibleChildren yields no
        /// groups.
        /// </summary>
        protected Tile root        = null;
        /// <summary>
        /// Replaced as a whole by RefreshViewModel rather than edited in place, which is what lets
        /// groupsBackup keep pointing at the previous snapshot.
        /// </summary>
        protected List<TileViewModel> groups { get; private set; } = new List<TileViewModel>();
        /// <summary>
        /// One inner list per kept group, in the same order as groups, as built by the base
        /// GenerateItems.
        /// </summary>
        protected List<List<TileViewModel>> items { get; private set; } = new List<List<TileViewModel>>();

        /// <summary>
        /// Non-null only while UpdateAndNotifyViewChange runs, so a non-null itemsBackup also marks
        /// that a diff is in progress.
        /// </summary>
        private List<TileViewModel> groupsBackup = null;
        private List<List<TileViewModel>> itemsBackup = null;
        /// <summary>
        /// Children of root that are absent from groups (invisible, or dropped for having no
        /// visible items), kept so that data changes under them still trigger a rebuild and they
        /// can appear later.
        /// </summary>
        private List<Tile> hiddenGroups = new List<Tile>();

        /// <summary>
        /// When true, GenerateGroupsAndItems keeps groups with no visible items, each with an empty
        /// item list.
        /// </summary>
        protected bool KeepEmptyGroups { get; set; } = false;
        /// <summary>
        /// When true, a change in group count is diffed and sent as group events instead of a full
        /// reset.
        /// </summary>
        protected bool NeedNotifyGroup { get; set; } = false;

        public ListViewModel(PageModelBase model) : base(model)
        {
            // Strips the last nine characters ("ViewModel") from the runtime type name, so
            // ListViewModel gives "[List]".
            LogTag = $"[{GetType().Name.Substring(0, GetType().Name.Length - "ViewModel".Length)}]";
        }

        public void SetRoot(Tile rootTile)
        {
            if (rootTile == null)
                FSLogger.Debug("rootTile is null");
            else
                FSLogger.Debug("rootTile ID: {0}", rootTile.ID);

            FSLogger.Debug(LogTag);

            // The snapshot is rebuilt before the reset event is sent, so listeners that query
            // counts on reset already see the new root's data.
            root = rootTile;
            RefreshViewModel();

            FSLogger.Debug("{0} resetting...", LogTag);
            // Reset list view
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelReset));

            FSLogger.Debug("{0} done", LogTag);
        }

        public Tile GetRoot()
        {
            return root;
        }

        public void Clear()
        {
            // Only drops the root; groups and items keep their contents and no event is sent until
            // SetRoot rebuilds them.
            root = null;
        }

        protected virtual IReadOnlyList<TileViewModel> GetVisibleChildren(Tile parent, bool allowNullElement)
        {
            // A null parent, or a model that returns no list, gives an empty result rather than
            // null.
            IReadOnlyList<Tile> tileList = parent == null ? null : refModel.GetChildren(parent);

            if (tileList == null)
            {
                tileList = new List<Tile>();
            }

            List<TileViewModel> visibleChildren = new List<TileViewModel>(tileList.Count);
            // Locks the list object returned by the model so it is not iterated while other code
            // holding the same lock changes it.
            lock (tileList)
            {
                foreach (Tile tile in tileList)
                {
                    // Null and invisible tiles are skipped silently; only visible tiles with no
                    // element are logged.
                    if (tile?.IsVisible() ?? false)
                    {
                        // Groups are accepted without an element, but items must have one, since
                        // GenerateGroupsAndItems passes true for groups and false for items.
                        if (allowNullElement ||
                            tile.CurrentElement != null)
                        {
                            visibleChildren.Add(new TileViewModel(tile));
                        }
                        else
                        {
                            FSLogger.Error("Null CurrentElement for tile: {0}", tile.ID);
                        }
                    }
                }
            }

            // The difference counts every dropped tile, including visible ones rejected for a null
            // CurrentElement.
            string skipped = tileList.Count > visibleChildren.Count ? $" invisible {tileList.Count - visibleChildren.Count} items" : "";
            FSLogger.Debug("{0} {1} : visible {2} items {3}", LogTag, parent?.ID, visibleChildren.Count, skipped);

            return visibleChildren;
        }

        /// <summary>
        /// Counts with the same filter GetVisibleChildren uses for items (allowNullElement false),
        /// without building view models.
        /// </summary>
        protected int CountVisibleChildren(Tile parent)
        {
            int count = 0;
            IReadOnlyList<Tile> tileList = parent == null ? null : refModel.GetChildren(parent);

            if (tileList == null)
            {
                return count;
            }

            lock (tileList)
            {
                foreach (Tile tile in tileList)
                {
                    if (tile != null &&
                        tile.IsVisible() &&
                        tile.CurrentElement != null)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        protected virtual (List<TileViewModel>, List<List<TileViewModel>>) GenerateGroupsAndItems()
        {
            // Groups may lack a CurrentElement; their children may not.
            IReadOnlyList<TileViewModel> allGroups = GetVisibleChildren(root, true);

            List<List<TileViewModel>> items = new List<List<TileViewModel>>();
            List<TileViewModel> groups = new List<TileViewModel>();

            foreach (var group in allGroups)
            {
                var children = GetVisibleChildren(group.Tile, false);
                // Groups with no visible items are dropped unless KeepEmptyGroups is set, so
                // dropped groups get no item list and the indexes of items and groups stay
                // aligned.
                if (children.Count > 0 || KeepEmptyGroups)
                {
                    GenerateItems(group.Tile.ID, children, ref items);
                    groups.Add(group);
                }
                FSLogger.Debug("{0} Group {1}, Item count = {2}", LogTag, group.Tile.ID, children.Count);
            }

            return (groups, items);
        }

        protected virtual void GenerateItems(string groupID, IReadOnlyList<TileViewModel> tileList, ref List<List<TileViewModel>> items)
        {
            // Copies the read-only list into a new List so later edits to the result do not touch
            // the source.
            items.Add(tileList.ToList());
        }

        private void RefreshViewModel()
        {
            FSLogger.Debug("{0} with root = {1}", LogTag, root == null ? "root is null" : root.ID);

            // Uses the raw child list, including invisible tiles, so that hiddenGroups covers
            // every child of root that did not become a group.
            IReadOnlyList<Tile> allGroups = refModel.GetChildren(root) ?? new List<Tile>();

            var (groupList, itemList) = GenerateGroupsAndItems();

            groups = groupList;
            items = itemList;
            // Matches by reference, so a group counts as shown only if the same Tile object
            // appears in the new groups list.
            hiddenGroups = allGroups.Where(group => groups.Find(vm => vm.Tile == group) == null).ToList();

            FSLogger.Debug("{0}groups= {1} items = {2}", LogTag, TileUtils.Describe(groups), TileUtils.Describe(items));
        }

        public int GetTotalCount()
        {
            // Sums the lengths of all item lists, for example lists of 3, 0 and 2 items give 5.
            return items.Sum(sublist => sublist.Count);
        }

        /// <summary>
        /// Asks the page model for the group tile's child count, which may differ from the visible
        /// item count here; it returns 0 when refModel is not a PageModel or the index is out of
        /// range.
        /// </summary>
        public int GetChildCount(int groupIndex)
        {
            PageModel pageModel = refModel as PageModel;
            if (pageModel != null)
            {
                if (groupIndex >= 0 && groupIndex < groups.Count)
                {
                    return pageModel.GetChildCount(groups[groupIndex].Tile);
                }
            }
            return 0;
        }

        public IReadOnlyList<IReadOnlyList<TileViewModel>> GetDataList()
        {
            // Returns the live list, so callers see the next rebuild only after calling again.
            return items;
        }

        public IReadOnlyList<TileViewModel> GetGroupList()
        {
            return groups;
        }

        public int FindGroupIndex(Tile group)
        {
            // Returns -1 when the tile is not a shown group, including hidden groups.
            return groups.FindIndex(vm => vm.Tile == group);
        }

        /// <summary>
        /// Scans groups then items in order and returns the first reference match with Offset -1,
        /// or null if the tile is not in the snapshot.
        /// </summary>
        public virtual Position FindChildPosition(Tile tile)
        {
            // group position
            for (int group = 0; group < items.Count; ++group)
            {
                for (int item = 0; item < items[group].Count; ++item)
                {
                    if (items[group][item].Tile == tile)
                    {
                        return new Position(group, item);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Clamps a position to the last non-empty group. With item counts [3,0,2,0] and a request
        /// of (3,5), the group becomes 2 and the item its last, 1. A request of (0,7) becomes
        /// (0,2).
        /// </summary>
        public Position GetMaxBoundPosition(int groupIndex, int itemIndex)
        {
            // group clipping
            int newGroupIndex = Math.Min(groupIndex, items.FindLastIndex(it => it.Count > 0));
            // Returned when no group has items, or when groupIndex is negative.
            if (newGroupIndex == -1)
            {
                return null;
            }

            // item clipping
            int newItemIndex;

            // The group was in range, so only the item is clamped. For an empty group before the
            // last non-empty one, such as (1,0) above, this gives item -1.
            if (newGroupIndex == groupIndex)
            {
                newItemIndex = Math.Min(itemIndex, items[groupIndex].Count - 1);
            }
            // if group is changed, unconditionally item move to the last.
            else
            {
                // Clipping moved the group back, so the last item of the new group is chosen
                // whatever itemIndex was.
                newItemIndex = items[newGroupIndex].Count - 1;
            }

            return new Position(newGroupIndex, newItemIndex);
        }

        public Position GetInitialFocusPosition()
        {
            // Searches in group-then-item order, so the earliest tile whose element is focusable
            // wins. Tiles with a null element are skipped.
            for (int i = 0; i < items.Count; ++i)
            {
                for (int j = 0; j < items[i].Count; ++j)
                {
                    if (items[i][j].CurrentElement?.TileFocusable ?? false)
                    {
                        FSLogger.Debug("tile({0},{1}) is first focusable!", i, j);
                        return new Position(i, j);
                    }
                }
            }

            return null;
        }

        public Position GetNextFocusablePosition(Tile prevFocusTile)
        {
            // Ignores prevFocusTile and always restarts the search from the first group.
            return GetInitialFocusPosition();
        }

        public Position GetPosition(Tile tile)
        {
            return FindChildPosition(tile);
        }

        public TileViewModel GetTileViewModel(int groupIndex, int itemIndex)
        {
            // Negative indexes are rejected before any list is touched.
            if (groupIndex < 0 || itemIndex < 0)
            {
                FSLogger.Error("{0} Shouldn't get TileViewModel for item ({1}:{2})", LogTag, groupIndex, itemIndex);
                return null;
            }

            if (groupIndex >= items.Count)
            {
                FSLogger.Error("{0} Avoid beyond upper bound: group={1} item={2} groupCount={3}", LogTag, groupIndex, itemIndex, items.Count);
                return null;
            }

            // Only during a diff, while itemsBackup is set, an item index past the end is pulled
            // back to the last item, for example 5 becomes 2 in a three-item group.
            if (itemIndex >= items[groupIndex].Count && itemsBackup != null)
            {
                itemIndex = items[groupIndex].Count - 1;
            }

            // Catches indexes still out of range, including -1 left by clamping in an empty group.
            if (itemIndex >= items[groupIndex].Count || itemIndex < 0)
            {
                FSLogger.Error("{0} Avoid beyond upper bound: group={1} item={2} itemCount={3}", LogTag, groupIndex, itemIndex, items[groupIndex].Count);
                return null;
            }

            return items[groupIndex][itemIndex];
        }

        public override void OnNotify(PageModelEventArgs args)
        {
            FSLogger.Debug("{0} {1}", LogTag, args.ToString());
            // The base handler runs first; only ModelDataChanged events are acted on here.
            base.OnNotify(args);
            switch (args.Type)
            {
                case PageEventArgs.PageEventType.ModelDataChanged:
                    // Reacts only to changes directly under the root, a shown group or a hidden
                    // group. Changes elsewhere in the tree are ignored.
                    if (root == args.Parent || FindGroupIndex(args.Parent) != -1 || hiddenGroups.Contains(args.Parent))
                    {
                        FSLogger.Debug("{0} at parent = {1}", LogTag, args.Parent == null ? "Parent is null" : args.Parent.ID);
                        OnDataChanged();
                    }
                    break;
                default:
                    break;
            }
        }

        protected virtual void OnDataChanged()
        {
            // Logged when a new request arrives after two or more update passes in a row; the loop
            // itself is not stopped.
            if (consequentUpdateCount >= 2)
            {
                FSLogger.Error("Too many update iteration, please check the logs");
            }

            // Set before the in-progress check, so a call made from inside an update (for example
            // by a listener reacting to an event) is not lost but makes the running loop do one
            // more pass.
            updateRequested = true;

            if (updateInProgress)
            {
                return;
            }

            // Repeats until a pass ends with no new request, merging any number of nested requests
            // into extra passes.
            while (updateRequested)
            {
                updateRequested = false;
                updateInProgress = true;
                consequentUpdateCount++;

                UpdateAndNotifyViewChange();

                updateInProgress = false;
            }

            // Cleared only after the outermost loop finishes, so nested requests keep adding to
            // the count.
            consequentUpdateCount = 0;
        }

        private bool updateRequested = false;
        private bool updateInProgress = false;
        private int consequentUpdateCount = 0;

        protected void UpdateAndNotifyViewChange()
        {
            FSLogger.Debug(LogTag);

            // The old lists must be saved before RefreshViewModel replaces groups and items,
            // because RecursiveDiff compares the saved lists with the new ones.
            groupsBackup = groups;
            itemsBackup = items;
            RefreshViewModel();

            RecursiveDiff();

            // Clearing the backups ends the clamping window in GetTileViewModel.
            groupsBackup = null;
            itemsBackup = null;

            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelDiffFinished));
        }

        private void NotifyReset()
        {
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelReset));
        }

        private void NotifyInsertChild(TileViewModel tile, int groupIndex, int itemIndex)
        {
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelInsertItem, null, null, null, tile, null, groupIndex, itemIndex));
        }

        private void NotifyInsertGroup(TileViewModel group, int groupIndex)
        {
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelInsertGroup, null, null, null, group, null, groupIndex));
        }

        private void NotifyRemoveChild(int groupIndex, int itemIndex)
        {
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelRemoveItem, null, null, null, null, null, groupIndex, itemIndex));
        }

        private void NotifyRemoveGroup(int groupIndex)
        {
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelRemoveGroup, null, null, null, null, null, groupIndex));
        }

        private void NotifyUpdateChild(TileViewModel tile, int groupIndex, int itemIndex)
        {
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelUpdateItem, null, null, null, tile, null, groupIndex, itemIndex));
        }

        private void NotifyUpdateGroup(TileViewModel tile, int groupIndex)
        {
            Notify(new PageViewModelEventArgs(PageEventArgs.PageEventType.ViewModelUpdateGroup, null, null, null, tile, null, groupIndex));
        }

        /// <summary>
        /// Indexes are not checked, so they must point at an existing item; the click goes to the
        /// model only when refModel is a PageModel or a NewPageModel.
        /// </summary>
        public virtual void OnItemClick(int groupIndex, int itemIndex)
        {
            (refModel as PageModel)?.OnItemClick(items[groupIndex][itemIndex].Tile);
            (refModel as NewPageModel)?.OnItemClick(items[groupIndex][itemIndex].Tile);
        }

        /// <summary>
        /// The optional arguments let the same delegate type serve insert, remove and update, each
        /// lambda using only the arguments it needs.
        /// </summary>
        private delegate void DiffAction(TileViewModel tile = null, int itemIndex = -1);

        private void ExecuteDiff(List<TileViewModel> beforeItems, List<TileViewModel> afterItems,
                                DiffAction insertCallback, DiffAction removeCallback, DiffAction updateCallback,
                                DiffLevel level)
        {
            // Relies on enum order: Group becomes Item and Item becomes None, which RecursiveDiff
            // ignores, so nesting stops after items.
            DiffLevel deepLevel = (DiffLevel)((int)level + 1);

            int beforeCount = beforeItems.Count;
            int afterCount = afterItems.Count;

            // Head and tail lengths count matching tiles by SameTile, while HasSameVersion below
            // decides whether a matching tile still needs an update event.
            int commonHeadLength = beforeItems.FindCommonHeadLength(afterItems, (TileViewModel tile1, TileViewModel tile2) => tile1.SameTile(tile2));
            int commonTailLength = beforeItems.FindCommonTailLength(afterItems, (TileViewModel tile1, TileViewModel tile2) => tile1.SameTile(tile2));

            if (commonHeadLength != beforeCount || beforeCount != afterCount)
            {
                FSLogger.Debug("{0} Diff between:", LogTag);
                FSLogger.Debug("{0} Diff between:", LogTag);
                FSLogger.Debug("                before= {0}", TileUtils.Describe(beforeItems));
                FSLogger.Debug("                 after= {0}", TileUtils.Describe(afterItems));
                FSLogger.Debug("Keeping head {0}", TileUtils.Describe(beforeItems, 0, commonHeadLength));
                FSLogger.Debug("Keeping tail {0}", TileUtils.Describe(beforeItems, beforeItems.Count - commonTailLength, commonTailLength));
            }

            // ---- Common items ----

            for (int i = 0; i < commonHeadLength; ++i)
            {
                // Common head items keep their index in both lists, so the update and the child
                // diff use i for both.
                if (!beforeItems[i].HasSameVersion(afterItems[i]))
                {
                    FSLogger.Debug("{0} Replacing {1} with {2}", LogTag, beforeItems[i].ToString(), afterItems[i].ToString());
                    updateCallback(afterItems[i], i);
                }

                RecursiveDiff(i, i, deepLevel);
            }

            if (commonHeadLength == beforeCount && beforeCount == afterCount)
            {
                // done
                return;
            }

            // ---- Removed items ----

            if (beforeCount >= afterCount)
            {
                // Removal path. Overlapping middle slots are reported as in-place replacements.
                // For before [A,B,C,D] and after [A,X,D], head and tail are 1, so slot 1 is
                // updated to X.
                for (int i = commonHeadLength; i < afterCount - commonTailLength; ++i)
                {
                    FSLogger.Debug("{0} Replacing {1} with {2}", LogTag, beforeItems[i].ToString(), afterItems[i].ToString());
                    updateCallback(afterItems[i], i);
                    RecursiveDiff(i, i, deepLevel);
                }

                // Extra old slots are removed from the highest index down, so earlier indexes stay
                // valid while listeners apply each removal. In the example above only index 2 (C)
                // is removed.
                for (int i = beforeCount - commonTailLength - 1; i >= afterCount - commonTailLength; --i)
                {
                    FSLogger.Debug("{0} Removing {1}", LogTag, beforeItems[i].ToString());
                    removeCallback(null, i);
                }
            }
            // ---- Added items ----
            else
            {
                // Insertion path. The old middle slots are replaced first, then the remaining new
                // tiles are inserted after them.
                for (int i = commonHeadLength; i < beforeCount - commonTailLength; ++i)
                {
                    FSLogger.Debug("{0} Replacing {1} with {2}", LogTag, beforeItems[i].ToString(), afterItems[i].ToString());
                    updateCallback(afterItems[i], i);
                    RecursiveDiff(i, i, deepLevel);
                }

                // For before [A,D] and after [A,B,C,D], no slot is replaced and B and C are
                // inserted at 1 and 2.
                for (int i = beforeCount - commonTailLength; i < afterCount - commonTailLength; ++i)
                {
                    FSLogger.Debug("{0} Inserting {1} to {2}", LogTag, afterItems[i].ToString(), i);
                    insertCallback(afterItems[i], i);
                    // A before index of -1 makes the item level diff against an empty list, so
                    // every child of a new group is reported as an insert.
                    RecursiveDiff(-1, i, deepLevel);
                }
            }

            // ---- Common tail ----
            // Equal
            for (int i = commonTailLength; i > 0; --i)
            {
                // Tail items are paired by their distance from the end; the update uses the new
                // index, which differs from the old one when the count changed, such as D moving
                // from 1 to 3.
                if (!beforeItems[beforeCount - i].HasSameVersion(afterItems[afterCount - i]))
                {
                    updateCallback(afterItems[afterCount - i], afterCount - i);
                }

                RecursiveDiff(beforeCount - i, afterCount - i, deepLevel);
            }
        }

        /// <summary>
        /// Called with no arguments for the group level. The item level diffs old list beforeIndex
        /// against new list afterIndex and sends every item event under afterIndex as the group.
        /// </summary>
        private void RecursiveDiff(int beforeIndex = -1, int afterIndex = -1, DiffLevel level = DiffLevel.Group)
        {
            if (level == DiffLevel.Group)
            {
                // group changed
                if (groupsBackup.Count != groups.Count && !NeedNotifyGroup)
                {
                    // A change in group count without NeedNotifyGroup skips all group and item
                    // events and makes listeners reload everything.
                    NotifyReset();
                }
                else
                {
                    ExecuteDiff(groupsBackup, groups,
                            (TileViewModel tile, int index) => NotifyInsertGroup(tile, index),
                            (TileViewModel tile, int index) => NotifyRemoveGroup(index),
                            (TileViewModel tile, int index) => NotifyUpdateGroup(tile, index),
                            level);
                }
            }
            else if (level == DiffLevel.Item)
            {
                // item changed
                ExecuteDiff(beforeIndex != -1 ? itemsBackup[beforeIndex] : new List<TileViewModel>(), items[afterIndex],
                        (TileViewModel tile, int index) => NotifyInsertChild(tile, afterIndex, index),
                        (TileViewModel tile, int index) => NotifyRemoveChild(afterIndex, index),
                        (TileViewModel tile, int index) => NotifyUpdateChild(tile, afterIndex, index),
                        level);
            }
            else
            {
                // ignore down
            }
        }

        /// <summary>
        /// Order matters because ExecuteDiff adds one to find the next level.
        /// </summary>
        private enum DiffLevel
        {
            Group,
            Item,
            None,
        }

        /// <summary>
        /// A group and item index pair, plus an offset that stays -1 unless given to the
        /// constructor.
        /// </summary>
        public class Position
        {
            public int Group { get; private set; }
            public int Item { get; private set; }
            public int Offset { get; private set; }

            public Position(int group, int item, int offset = -1)
            {
                Group = group;
                Item = item;
                Offset = offset;
            }

            public override string ToString()
            {
                return $"[group={Group} item={Item} offset={Offset}]";
            }
        }
    }
}
