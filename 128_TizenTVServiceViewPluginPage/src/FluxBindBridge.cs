/*
 * Adapts a two-level list of data items, optionally with one header item per group, to the FLUX
 * Bridge, so a grouped view can create, bind and destroy item views through its callbacks. The
 * constructor and Reset load the data and headers, and then ResetBase points objectList and
 * newList at one shared outer list that the edit and read methods use. Item edits check their
 * indices, change that shared list and then call the matching Notify method so the view refreshes.
 * Subclasses supply view creation, type lookup, binding, disposal and focus handlers; creating an
 * item view subscribes the focus handlers, and destroying it removes them before disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Base bridge in which D is the data and header type and V is the item view type; V must be a
    /// NUI View so that focus events can be wired.
    /// </summary>
    public abstract class FluxBindBridge<D, V> : Bridge where D : class where V : Tizen.NUI.BaseComponents.View
    {
        /// <summary>
        /// AddGroup appends exactly one group, so it reports this count to NotifyGroupAdded.
        /// </summary>
        private static readonly int ADDED_GROUP_COUNT = 1;

        /// <summary>
        /// Items boxed as object, one inner list per group; after a non-empty ResetBase this is the
        /// same outer list as newList.
        /// </summary>
        private List<List<object>> objectList;

        /// <summary>
        /// The list that reads and item edits go through; ResetBase sets it to the same outer list
        /// as objectList, so a change made here is also seen through objectList.
        /// </summary>
        private List<List<object>> newList;

        /// <summary>
        /// Wraps one group header item with a per-group flag that the focus helpers below read and
        /// write.
        /// </summary>
        private class GroupTile
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private D tile;

            public D Tile { get => tile; set => tile = value; }

            /// <summary>
            /// Starts true for each group and is set back to true by ResetFirstFocusOnGroup.
            /// </summary>
            public bool FirstFocus { get; set; } = true;

            public GroupTile(D tile)
            {
                Tile = tile;
            }
        }

        /// <summary>
        /// Stays null when no groups were passed to Reset, and every header-related method checks
        /// for that null.
        /// </summary>
        private List<GroupTile> groupList = null;

        /// <summary>
        /// Kept the same length as groupList, with one null slot per group that is inserted and
        /// removed together with its group.
        /// </summary>
        private List<Tizen.NUI.BaseComponents.View> groupTitles = new List<Tizen.NUI.BaseComponents.View>();

        protected abstract V CreateViewForType(string type);

        protected abstract string GetItemType(D data);

        protected abstract void BindData(V view, D data);

        public abstract void DisposeItem(V view);

        protected abstract void Tile_FocusLost(object sender, EventArgs e);
        protected abstract void Tile_FocusGained(object sender, EventArgs e);

        /// <summary>
        /// Runs Reset, so the group-count check and the data-reset notification already happen
        /// during construction.
        /// </summary>
        public FluxBindBridge(IReadOnlyList<IReadOnlyList<D>> objects, IReadOnlyList<D> groups = null)
        {
            Reset(objects, groups);
        }

        /// <summary>
        /// Builds new boxed lists, so later edits inside the bridge do not change the caller's
        /// lists.
        /// </summary>
        private static List<List<object>> ConvertObjects(IReadOnlyList<IReadOnlyList<D>> objects)
        {
            return objects
        .Select(list => list.Select(data => (object)data).ToList())
        .ToList();
        }

        /// <summary>
        /// Casts each boxed item back to D; GetObjects uses this to hand out a copy of the current
        /// data.
        /// </summary>
        private static IReadOnlyList<IReadOnlyList<D>> ConvertObjects(List<List<object>> objects)
        {
            return objects
        .Select(list => list.Select(data => (D)data).ToList())
        .ToList();
        }

        public IReadOnlyList<IReadOnlyList<D>> GetObjects()
        {
            return ConvertObjects(objectList);
        }

        public void Reset(IReadOnlyList<IReadOnlyList<D>> objects, IReadOnlyList<D> groups = null)
        {
            // A header is required for each sublist; for example, 3 sublists with 2 groups throws
            // before any state changes.
            if (groups != null && objects.Count != groups.Count)
            {
                throw new Exception(String.Format(
                    "Number of groups (={0}) should be same as number of sublists in list of objects (={1})",
                    groups.Count,
                    objects.Count));
            }

            groupList?.Clear();
            groupList = groups != null ? groups.Select(group => new GroupTile(group)).ToList() : null;

            groupTitles?.Clear();
            // Fills one null placeholder per group, or none when there are no groups.
            groupTitles = Enumerable.Repeat<Tizen.NUI.BaseComponents.View>(null, groups != null ? groups.Count : 0).ToList();

            objectList?.Clear();
            objectList = ConvertObjects(objects);

            ResetBase();
            NotifyDataReset();
        }

        /// <summary>
        /// Does the same as the other Reset but passes lastGroup, lastItem and offset on to
        /// NotifyDataReset.
        /// </summary>
        public void Reset(int lastGroup, int lastItem, int offset, IReadOnlyList<IReadOnlyList<D>> objects, IReadOnlyList<D> groups = null)
        {
            if (groups != null && objects.Count != groups.Count)
            {
                throw new Exception(String.Format(
                    "Number of groups (={0}) should be same as number of sublists in list of objects (={1})",
                    groups.Count,
                    objects.Count));
            }
            groupList?.Clear();
            groupList = groups != null ? groups.Select(group => new GroupTile(group)).ToList() : null;

            groupTitles?.Clear();
            groupTitles = Enumerable.Repeat<Tizen.NUI.BaseComponents.View>(null, groups != null ? groups.Count : 0).ToList();

            objectList?.Clear();
            objectList = ConvertObjects(objects);

            ResetBase();
            NotifyDataReset(lastGroup, lastItem, offset);
        }

        /// <summary>
        /// With data present, this copies the outer list and shares that copy between newList and
        /// objectList; with no groups it only calls Clear.
        /// </summary>
        private void ResetBase()
        {
            if (objectList.Count == 0)
            {
                Clear();
            }
            else
            {
                // The copy has to be taken before the old newList is cleared, because the old
                // newList is usually the same object as objectList, and clearing it first would
                // leave the copy empty.
                List<List<object>> newList = new List<List<object>>(objectList);

                this.newList?.Clear();
                this.newList = newList;

                this.objectList = newList;
            }
        }

        public override int GetGroupCount()
        {
            return objectList?.Count ?? 0;
        }

        public override int GetItemCount(int groupIndex)
        {
            // Returns 0 for an index at or past the group count, so callers can ask about an index
            // that does not exist yet.
            if (objectList.Count == 0 ||
              objectList.Count <= groupIndex)
            {
                return 0;
            }
            else
            {
                return objectList[groupIndex].Count;
            }
        }

        /// <summary>
        /// Without headers, or when the index is past the last header, this returns null; otherwise
        /// the text comes from GetGroupTitleView.
        /// </summary>
        public override string GetTitleText(int groupIndex)
        {
            if (groupList != null)
            {
                if (groupList.Count > groupIndex)
                {
                    return GetGroupTitleView(groupList[groupIndex]?.Tile);
                }
            }
            return null;
        }

        public void InsertItem(int groupIndex, int itemIndex, D data, bool motionEnable = true)
        {
            int groupCount = GetGroupCount();
            if (groupIndex < 0 || groupIndex >= groupCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Group index (group={0}, item={1}) should be non-negative and less than groupCount={2}", groupIndex, itemIndex, groupCount));
            }
            int itemCount = GetItemCount(groupIndex);
            // itemIndex may equal itemCount, which appends; for example, a group of 3 items takes
            // indices 0 to 3.
            if (itemIndex < 0 || itemIndex > itemCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Item index (group={0}, item={1}) should be non-negative and less than itemCount={2}", groupIndex, itemIndex, itemCount));
            }
            newList[groupIndex].Insert(itemIndex, data);
            NotifyDataInserted(groupIndex, itemIndex, motionEnable);
        }

        public void AddGroup(int groupIndex, D group)
        {
            int groupCount = GetGroupCount();
            // Only an index equal to the current group count passes, so this can only append; with
            // 2 groups, only 2 is accepted.
            if (groupIndex < 0 || groupIndex != groupCount)
            {
                throw new ArgumentOutOfRangeException(String.Format("Group index group={0}, groupCount={1}", groupIndex, groupCount));
            }

            if (groupList != null)
            {
                groupTitles.Insert(groupIndex, null);
                groupList.Insert(groupIndex, new GroupTile(group));
            }
            objectList.Insert(groupIndex, new List<object>());
            ResetBase();
            NotifyGroupAdded(ADDED_GROUP_COUNT);
        }

        /// <summary>
        /// Unlike the edit methods, a bad index is logged here and default (null) is returned
        /// instead of an exception being thrown.
        /// </summary>
        public D GetDataItem(int groupIndex, int itemIndex)
        {
            int groupCount = GetGroupCount();
            if (groupIndex < 0 || groupIndex >= groupCount)
            {
                FSLogger.ErrorC("Group index (group=%d1, item=%d2) should be non-negative and less than groupCount=%d3", groupIndex, itemIndex, groupCount);
                return default;
            }

            int itemCount = GetItemCount(groupIndex);
            if (itemIndex < 0 || itemIndex >= itemCount)
            {
                FSLogger.ErrorC("Item index (group=%d1, item=%d2) should be non-negative and less than itemCount=%d3", groupIndex, itemIndex, itemCount);
                return default;
            }
            return newList[groupIndex][itemIndex] as D;
        }

        public D GetGroupItem(int groupIndex)
        {
            int groupCount = GetGroupCount();
            if (groupIndex < 0 || groupIndex >= groupCount)
            {
                FSLogger.ErrorC("Group index (group=%d1 should be non-negative and less than groupCount=%d2", groupIndex, groupCount);
                return default;
            }
            // Null when the bridge has no group headers.
            return groupList?[groupIndex].Tile;
        }



        /// <summary>
        /// This does no range check of its own and sends no notification; a bad index makes the
        /// List call throw ArgumentOutOfRangeException.
        /// </summary>
        public void InsertGroup(int groupIndex, D group)
        {
            if (groupList != null)
            {
                groupTitles.Insert(groupIndex, null);
                groupList.Insert(groupIndex, new GroupTile(group));
            }
            objectList.Insert(groupIndex, new List<object>());
            ResetBase();
        }

        /// <summary>
        /// This removes the header, its title slot and its items together, then rebuilds the shared
        /// list without sending a notification.
        /// </summary>
        public void RemoveGroup(int groupIndex)
        {
            if (groupList != null)
            {
                groupTitles.RemoveAt(groupIndex);
                groupList.RemoveAt(groupIndex);
            }
            objectList.RemoveAt(groupIndex);
            ResetBase();
        }

        public void UpdateGroup(int groupIndex, D group)
        {
            if (groupList != null)
            {
                // The title-change notification below is sent even when there are no headers.
                groupList[groupIndex].Tile = group;
            }
            NotifyTitleChanged(groupIndex);
        }

        protected virtual string GetGroupTitleView(D data) => null;

        /// <summary>
        /// With notify false, the data is replaced but the view is not told.
        /// </summary>
        public void Update(int groupIndex, int itemIndex, D data, bool notify = true)
        {
            int groupCount = GetGroupCount();

            FSLogger.DebugC("groupCount = %d1", groupCount);

            if (groupIndex < 0 || groupIndex >= groupCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Group index (group={0}, item={1}) should be non-negative and less than groupCount={2}", groupIndex, itemIndex, groupCount));
            }
            int itemCount = GetItemCount(groupIndex);
            if (itemIndex < 0 || itemIndex >= itemCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Item index (group={0}, item={1}) should be non-negative and less than itemCount={2}", groupIndex, itemIndex, itemCount));
            }
            newList[groupIndex][itemIndex] = data;
            if (notify)
            {
                NotifyDataChanged(groupIndex, itemIndex, 1);
            }
        }

        public void Move(int groupIndex, int fromIndex, int toIndex)
        {
            int groupCount = GetGroupCount();
            if (groupIndex < 0 || groupIndex >= groupCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Group index (group={0}, item={1}) should be non-negative and less than groupCount={2}", groupIndex, fromIndex, groupCount));
            }
            int itemCount = GetItemCount(groupIndex);
            if (fromIndex < 0 || fromIndex >= itemCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Item index (group={0}, item={1}) should be non-negative and less than itemCount={2}", groupIndex, fromIndex, itemCount));
            }
            // toIndex must be an existing position, and it refers to the list after the item is
            // removed; for example, moving from 0 to 2 in [A,B,C] gives [B,C,A].
            if (toIndex < 0 || toIndex >= itemCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Item index (group={0}, item={1}) should be non-negative and less than itemCount={2}", groupIndex, toIndex, itemCount));
            }
            var item = newList[groupIndex][fromIndex];
            newList[groupIndex].RemoveAt(fromIndex);
            newList[groupIndex].Insert(toIndex, item);

            NotifyDataMoved(groupIndex, fromIndex, toIndex);
        }

        /// <summary>
        /// notify false changes the data without a view update; motionEnable is passed to the
        /// removal notification.
        /// </summary>
        public void Remove(int groupIndex, int itemIndex, bool notify = true, bool motionEnable = true)
        {
            int groupCount = GetGroupCount();
            if (groupIndex < 0 || groupIndex >= groupCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Group index (group={0}, item={1}) should be non-negative and less than groupCount={2}", groupIndex, itemIndex, groupCount));
            }
            int itemCount = GetItemCount(groupIndex);
            if (itemIndex < 0 || itemIndex >= itemCount)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Item index (group={0}, item={1}) should be non-negative and less than itemCount={2}", groupIndex, itemIndex, itemCount));
            }
            newList[groupIndex].RemoveAt(itemIndex);
            if (notify)
            {
                NotifyDataRemoved(groupIndex, itemIndex, 1, motionEnable);
            }
        }

        /// <summary>
        /// This empties the outer group list; while newList shares it, newList becomes empty too.
        /// </summary>
        public void Clear()
        {
            objectList.Clear();
        }

        /// <summary>
        /// The focus handlers attached here are removed in OnDestroyItemView before the view is
        /// disposed.
        /// </summary>
        public override Component OnCreateItemView(string viewType)
        {
            var itemView = CreateViewForType(viewType);
            itemView.FocusGained += this.Tile_FocusGained;
            itemView.FocusLost += this.Tile_FocusLost;
            return itemView as Component;
        }

        /// <summary>
        /// This is sealed, so subclasses change binding through BindData; the item is read from
        /// newList at the given position.
        /// </summary>
        public sealed override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
        {
            FSLogger.DebugC("BindBridge.UpdateItem group=%d1 item=%d2 view=%s1", groupIndex, itemIndex, 9999999L, 9999999L, 9999999L, itemView?.Name);
            if (itemView == null)
            {
                FSLogger.ErrorC("Do not update empty view, maybe deleted!");
                return;
            }

            D data = newList[groupIndex][itemIndex] as D;
            BindData(itemView as V, data);
        }

        /// <summary>
        /// A null view, or one that is not a V, is logged and left as it is, without unsubscribing
        /// or disposing it.
        /// </summary>
        public sealed override void OnDestroyItemView(Component itemView)
        {
            if (itemView == null)
            {
                FSLogger.Exception(new Exception("itemView can't become null"));
                return;
            }
            if ((itemView as V) == null)
            {
                FSLogger.Exception(new Exception("itemView must be TileView"));
                return;
            }
            itemView.FocusGained -= this.Tile_FocusGained;
            itemView.FocusLost -= this.Tile_FocusLost;
            DisposeItem(itemView as V);
        }

        /// <summary>
        /// This goes through GetDataItem, so an out-of-range position passes null to GetItemType.
        /// </summary>
        public override string GetItemViewType(int groupIndex, int itemIndex)
        {
            string type = GetItemType(GetDataItem(groupIndex, itemIndex));
            return type;
        }

        /// <summary>
        /// This indexes groupList directly, so it needs the bridge to have been given group
        /// headers.
        /// </summary>
        protected void SetFirstFocusOnGroup(int groupIndex, bool firstFocus)
        {
            groupList[groupIndex].FirstFocus = firstFocus;
        }

        protected bool GetFirstFocusOnGroup(int groupIndex)
        {
            return groupList[groupIndex].FirstFocus;
        }

        /// <summary>
        /// Sets every group's flag back to true; with no headers it does nothing.
        /// </summary>
        protected void ResetFirstFocusOnGroup()
        {
            groupList?.ForEach(group => group.FirstFocus = true);
        }
    }
}
