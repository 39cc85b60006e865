/*
 * Keeps a per-group copy of item data plus optional group header tiles, and adapts them to
 * NListBridge. The list asks for counts, view types and bound views. Each notifying edit changes
 * the local lists, then calls the matching Notify so the list refreshes. Subclasses supply view
 * creation, item types, binding, disposal and focus handlers, which OnCreateItemView attaches and
 * OnDestroyItemView detaches. InsertGroup, RemoveGroup, Clear and edits passed notify false change
 * data silently, so callers must notify or Reset themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX.Component.Extension;
using Tizen.TV.Service.CoBA.Common;
using Component = Tizen.TV.FLUX.Component.Component;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// The NList form of 128's FluxBindBridge (written from NListHomeBridge and the NList layer views, its callers):
    /// tile data as one list of items per group, with optional group headers, each change told to the NList
    /// through NListBridge's Notify calls.
    /// </summary>
    public abstract class NextHomeBindBridge<D, V> : NListBridge where D : class where V : Tizen.NUI.BaseComponents.View
    {
        /// <summary>
        /// Outer index is the group and inner index is the item.
        /// </summary>
        private List<List<D>> objectList = new List<List<D>>();

        /// <summary>
        /// Pairs a header tile with a FirstFocus flag that starts true and can be set back to true
        /// by ResetFirstFocusOnGroup.
        /// </summary>
        private class GroupTile
        {
            public D Tile { get; set; }

            public bool FirstFocus { get; set; } = true;

            public GroupTile(D tile)
            {
                Tile = tile;
            }
        }

        /// <summary>
        /// Null when no headers were given; header reads then return default.
        /// </summary>
        private List<GroupTile> groupList = null;

        protected abstract V CreateViewForType(string type);

        protected abstract string GetItemType(D data);

        protected abstract void BindData(V view, D data);

        public abstract void DisposeItem(V view);

        protected abstract void Tile_FocusLost(object sender, EventArgs e);
        protected abstract void Tile_FocusGained(object sender, EventArgs e);

        public NextHomeBindBridge(IReadOnlyList<IReadOnlyList<D>> objects, IReadOnlyList<D> groups = null)
        {
            Reset(objects, groups);
        }

        public void Reset(IReadOnlyList<IReadOnlyList<D>> objects, IReadOnlyList<D> groups = null)
        {
            // Headers, when given, must pair one-to-one with the sublists.
            if (groups != null && objects.Count != groups.Count)
            {
                throw new Exception(String.Format(
                    "Number of groups (={0}) should be same as number of sublists in list of objects (={1})",
                    groups.Count,
                    objects.Count));
            }
            groupList = groups?.Select(group => new GroupTile(group)).ToList();
            // Each sublist is copied, so inserts and removals here never touch the caller's lists;
            // the items themselves are shared.
            objectList = objects.Select(list => list.ToList()).ToList();
            NotifyDataReset();
        }

        public override int GetGroupCount()
        {
            return objectList.Count;
        }

        public override int GetItemCount(int groupIndex)
        {
            // An index past the last group returns 0 instead of throwing.
            return groupIndex < objectList.Count ? objectList[groupIndex].Count : 0;
        }

        /// <summary>
        /// itemLimit is the exclusive upper bound, passed in so inserts can allow one past the end;
        /// the message still shows the current item count.
        /// </summary>
        private void CheckIndex(int groupIndex, int itemIndex, int itemLimit)
        {
            if (groupIndex < 0 || groupIndex >= GetGroupCount())
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Group index (group={0}, item={1}) should be non-negative and less than groupCount={2}", groupIndex, itemIndex, GetGroupCount()));
            }
            if (itemIndex < 0 || itemIndex >= itemLimit)
            {
                throw new ArgumentOutOfRangeException(String.Format(
                    "Item index (group={0}, item={1}) should be non-negative and less than itemCount={2}", groupIndex, itemIndex, GetItemCount(groupIndex)));
            }
        }

        /// <summary>
        /// With 3 items in the group, indexes 0 to 3 pass, 3 appends, and 4 throws.
        /// </summary>
        public void InsertItem(int groupIndex, int itemIndex, D data, bool isPrecreation = false)
        {
            // itemIndex may equal the item count, which appends at the end of the group.
            CheckIndex(groupIndex, itemIndex, groupIndex < GetGroupCount() ? GetItemCount(groupIndex) + 1 : 0);
            objectList[groupIndex].Insert(itemIndex, data);
            NotifyDataInserted(groupIndex, itemIndex, 1, isPrecreation);
        }

        public void AddGroup(int groupIndex, D group)
        {
            // Groups can only be appended: with 2 groups, only index 2 is accepted.
            if (groupIndex < 0 || groupIndex != GetGroupCount())
            {
                throw new ArgumentOutOfRangeException(String.Format("Group index group={0}, groupCount={1}", groupIndex, GetGroupCount()));
            }
            InsertGroup(groupIndex, group);
            NotifyGroupAdded(1);
        }

        public D GetDataItem(int groupIndex, int itemIndex)
        {
            if (groupIndex < 0 || groupIndex >= GetGroupCount() || itemIndex < 0 || itemIndex >= GetItemCount(groupIndex))
            {
                // Out-of-range indexes are logged and give default, which is null since D is a
                // class.
                FSLogger.ErrorC("Index (group=%d1, item=%d2) out of range", groupIndex, itemIndex);
                return default;
            }
            return objectList[groupIndex][itemIndex];
        }

        public D GetGroupItem(int groupIndex)
        {
            if (groupIndex < 0 || groupIndex >= GetGroupCount())
            {
                FSLogger.ErrorC("Group index (group=%d1 should be non-negative and less than groupCount=%d2", groupIndex, GetGroupCount());
                return default;
            }
            // Null when the bridge was built without headers.
            return groupList?[groupIndex].Tile;
        }

        /// <summary>
        /// Unlike AddGroup, the index is not checked and the list is not notified.
        /// </summary>
        public void InsertGroup(int groupIndex, D group)
        {
            // Nothing is checked or notified; a bad index throws from List.Insert, and it does so
            // before objectList changes only if groupList is null or the index is bad for both.
            groupList?.Insert(groupIndex, new GroupTile(group));
            objectList.Insert(groupIndex, new List<D>());
        }

        public void RemoveGroup(int groupIndex)
        {
            // The list is not notified.
            groupList?.RemoveAt(groupIndex);
            objectList.RemoveAt(groupIndex);
        }

        public void UpdateGroup(int groupIndex, D group)
        {
            if (groupList != null)
            {
                // The header is replaced only when headers exist, but the title change is notified
                // either way.
                groupList[groupIndex].Tile = group;
            }
            NotifyTitleChanged(groupIndex);
        }

        public void Update(int groupIndex, int itemIndex, D data, bool notify = true)
        {
            // The limit equals the item count, so the index must name an existing item.
            CheckIndex(groupIndex, itemIndex, groupIndex < GetGroupCount() ? GetItemCount(groupIndex) : 0);
            objectList[groupIndex][itemIndex] = data;
            if (notify)
            {
                NotifyDataChanged(groupIndex, itemIndex, 1);
            }
        }

        public void Move(int groupIndex, int fromIndex, int toIndex)
        {
            int itemCount = groupIndex < GetGroupCount() ? GetItemCount(groupIndex) : 0;
            CheckIndex(groupIndex, fromIndex, itemCount);
            // toIndex is checked against the count before removal, which holds because
            // remove-then-insert leaves the count unchanged. E.g. in [a,b,c], Move(g,0,2) gives
            // [b,c,a].
            CheckIndex(groupIndex, toIndex, itemCount);
            var item = objectList[groupIndex][fromIndex];
            objectList[groupIndex].RemoveAt(fromIndex);
            objectList[groupIndex].Insert(toIndex, item);
            NotifyDataMoved(groupIndex, fromIndex, toIndex);
        }

        public void Remove(int groupIndex, int itemIndex, bool notify = true, bool motionEnable = true)
        {
            CheckIndex(groupIndex, itemIndex, groupIndex < GetGroupCount() ? GetItemCount(groupIndex) : 0);
            objectList[groupIndex].RemoveAt(itemIndex);
            if (notify)
            {
                // motionEnable is passed through to NotifyDataRemoved.
                NotifyDataRemoved(groupIndex, itemIndex, 1, motionEnable);
            }
        }

        public void Clear()
        {
            // Removes every group's items and the groups themselves, but keeps the headers and
            // sends no notification.
            objectList.Clear();
        }

        public override Component OnCreateItemView(string viewType)
        {
            var itemView = CreateViewForType(viewType);
            itemView.FocusGained += this.Tile_FocusGained;
            itemView.FocusLost += this.Tile_FocusLost;
            // The focus handlers attached here are removed in OnDestroyItemView. The view is
            // returned through an as cast, which gives null when it is not a Component.
            return itemView as Component;
        }

        public sealed override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
        {
            if (itemView == null)
            {
                FSLogger.ErrorC("Do not update empty view, maybe deleted!");
                return;
            }
            // The indexes come from the list and are not checked here.
            BindData(itemView as V, objectList[groupIndex][itemIndex]);
        }

        public sealed override void OnDestroyItemView(Component itemView)
        {
            // Views that are not V are logged, and are neither unhooked nor disposed.
            if ((itemView as V) == null)
            {
                FSLogger.Exception(new Exception("itemView must be TileView"));
                return;
            }
            itemView.FocusGained -= this.Tile_FocusGained;
            itemView.FocusLost -= this.Tile_FocusLost;
            DisposeItem(itemView as V);
        }

        public override string GetItemViewType(int groupIndex, int itemIndex)
        {
            // An out-of-range index hands default data to GetItemType.
            return GetItemType(GetDataItem(groupIndex, itemIndex));
        }

        protected void SetFirstFocusOnGroup(int groupIndex, bool firstFocus)
        {
            // Requires headers: with none, groupList is null and this throws.
            groupList[groupIndex].FirstFocus = firstFocus;
        }

        protected bool GetFirstFocusOnGroup(int groupIndex)
        {
            return groupList[groupIndex].FirstFocus;
        }

        protected void ResetFirstFocusOnGroup()
        {
            // Does nothing when the bridge has no headers.
            groupList?.ForEach(group => group.FirstFocus = true);
        }
    }
}
