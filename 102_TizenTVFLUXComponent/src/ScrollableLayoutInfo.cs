/*
 * Keeps a per-group table of pixel offsets along the scroll axis, so a scrollable list can map
 * item indices to positions and back without measuring every view. Each group stores its start
 * offset, its total extent and the start of each column, where a column holds spanCount items
 * across. Column extents come from the item sizes the bridge reports. AddGroup and ResetGroupInfos
 * build the table. Insert and Remove recompute columns from the changed one onward and then shift
 * every later group by the change in size. GetOffset reads the table forward and GetItem searches
 * it backward. The bridge's item counts must already reflect a change when Insert or Remove runs,
 * because both recompute from them.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.FLUX;

namespace Tizen.TV.FLUX.Component
{
    internal class ScrollableLayoutInfo
    {
        /// <summary>
        /// Offset is the group's start measured from the list start. TotalSpace is the group's
        /// extent, including any title space. ColumnOffsetList holds each column's start relative
        /// to Offset.
        /// </summary>
        internal class GroupInfo
        {
            public int Offset = 0;
            public int TotalSpace = 0;
            public List<int> ColumnOffsetList = new List<int>();

            public void Reset()
            {
                Offset = 0;
                TotalSpace = 0;
                ColumnOffsetList.Clear();
            }
        }

        private static readonly int HORIZONTAL = OrientationHelper.HORIZONTAL;
        private static readonly int VERTICAL = OrientationHelper.VERTICAL;

        private readonly List<GroupInfo> groupInfoList = new List<GroupInfo>();

        private readonly Bridge bridge;
        private readonly int orientation;
        private readonly int titleHeight;
        private readonly int titleGap;
        private readonly int itemGap;
        private readonly int itemDividerSize;
        private readonly int groupGap;
        private readonly int groupDividerSize;

        /// <summary>
        /// spanCount divides item indices and counts throughout, so it must be greater than zero.
        /// </summary>
        private int spanCount;

        public ScrollableLayoutInfo(Bridge bridge, int orientation, int spanCount, int titleHeight, int titleGap, int itemGap, int itemDividerSize,
                                    int groupGap, int groupDividerSize)
        {
            // Every computation queries the bridge, so a null bridge is rejected at construction.
            if(bridge == null)
            {
                throw new Exception("Bridge cann't be null !!");
            }

            this.bridge = bridge;
            this.orientation = orientation;
            this.spanCount = spanCount;
            this.titleHeight = titleHeight;
            this.titleGap = titleGap;
            this.itemGap = itemGap;
            this.itemDividerSize = itemDividerSize;
            this.groupGap = groupGap;
            this.groupDividerSize = groupDividerSize;
        }

        public int SpanCount
        {
            set
            {
                // Setting an equal value does nothing. A new span changes which items share a
                // column, so the whole table is rebuilt from the bridge.
                if(spanCount == value)
                {
                    return;
                }
                spanCount = value;
                ResetGroupInfos();
            }
        }

        public int TotalSpace
        {
            get
            {
                // The end of the last group is the length of the whole content. With no groups the
                // result is 0.
                if(groupInfoList.Count > 0)
                {
                    GroupInfo lastGroup = groupInfoList[groupInfoList.Count - 1];
                    return lastGroup.Offset + lastGroup.TotalSpace;
                }
                return 0;
            }
        }

        public void ResetGroupInfos()
        {
            ClearGroupInfos();
            // Existing group data is discarded first, so the table matches the bridge's current
            // group count.
            AddGroup(bridge.GetGroupCount());
        }

        public void AddGroup(int count)
        {
            // Each pass appends one group, whose index is the current list count.
            int groupStartOffset = 0;
            for(int i = 0; i < count; i++)
            {
                if(groupInfoList.Count > 0)
                {
                    GroupInfo prevGroup = groupInfoList[groupInfoList.Count - 1];
                    groupStartOffset = prevGroup.Offset;
                    // A group with zero extent adds no gap, so the next group starts at the same
                    // offset. For example, a previous group at 0 with TotalSpace 390, groupGap 30
                    // and groupDividerSize 8 puts the next group at 0 + 390 + 30 + 8 + 30 = 458.
                    if(prevGroup.TotalSpace > 0)
                    {
                        groupStartOffset += prevGroup.TotalSpace + groupGap;
                        if(groupDividerSize > 0)
                        {
                            groupStartOffset += groupDividerSize + groupGap;
                        }
                    }
                }
                GroupInfo groupInfo = new GroupInfo();

                int oldTotalSpace = 0;
                // Title space is reserved only in vertical orientation.
                if(orientation == VERTICAL)
                {
                    if(titleHeight > 0)
                    {
                        oldTotalSpace += titleHeight + titleGap;
                    }
                }

                int groupIndex = groupInfoList.Count;
                // Ceiling division gives the number of columns. For example, 7 items with
                // spanCount 3 give (7 + 2) / 3 = 3 columns, and 0 items give none, leaving only
                // title space.
                int columnCount = (bridge.GetItemCount(groupIndex) + spanCount - 1) / spanCount;
                UpdateColumnsOffset(groupInfo, groupIndex, 0, columnCount - 1, ref oldTotalSpace);
                groupInfo.Offset = groupStartOffset;
                groupInfo.TotalSpace = oldTotalSpace;

                groupInfoList.Add(groupInfo);
            }
        }

        /// <summary>
        /// Recomputes the group's columns from the one holding itemStart through the new last
        /// column, then moves later groups by the growth. count is not used, because the new item
        /// total comes from the bridge.
        /// </summary>
        public void Insert(int groupIndex, int itemStart, int count)
        {
            if(groupIndex < 0 || groupIndex >= groupInfoList.Count)
            {
                FluxLogger.WarnP("Warnning!! groupIndex: %d1 groupInfoList.Count: %d2", groupIndex, groupInfoList.Count);
                return;
            }
            GroupInfo groupInfo = groupInfoList[groupIndex];
            int oldTotalSpace = groupInfo.TotalSpace;

            int startColumn = itemStart / spanCount;
            int columnCount = (bridge.GetItemCount(groupIndex) + spanCount - 1) / spanCount;
            // An insert that starts a new column past the current last one recomputes from that
            // last column; an empty group starts after its title.
            if(startColumn >= groupInfo.ColumnOffsetList.Count && groupInfo.ColumnOffsetList.Count > 0)
            {
                startColumn = groupInfo.ColumnOffsetList.Count - 1;
            }
            // After the clamp above, a start past the end can only remain when the group has no
            // columns. In that case only inserts within the first column (itemStart < spanCount)
            // proceed.
            if(startColumn < 0 || (startColumn > 0 && startColumn >= groupInfo.ColumnOffsetList.Count))
            {
                FluxLogger.WarnP("Warnning!! groupIndex: %d1 itemStart: %d2 startColumn: %d3 ColumnOffsetList.Count: %d4", groupIndex, itemStart, startColumn, groupInfo.ColumnOffsetList.Count);
                return;
            }
            int offset = 0;
            // Recomputation starts at the stored start of the first changed column, or after the
            // title when the group was empty.
            if(groupInfo.ColumnOffsetList.Count > 0)
            {
                offset = groupInfo.ColumnOffsetList[startColumn];
            }
            else if(orientation == VERTICAL && titleHeight > 0)
            {
                offset = titleHeight + titleGap;
            }
            UpdateColumnsOffset(groupInfo, groupIndex, startColumn, (columnCount - 1), ref offset);
            groupInfo.TotalSpace = offset;

            // Later groups move by the group's change in size. For example, growth from 390 to 510
            // adds 120 to each later Offset.
            UpdateGroupsOffset(groupIndex + 1, groupInfoList.Count - 1, groupInfo.TotalSpace - oldTotalSpace);
        }

        /// <summary>
        /// Recomputes the group after items starting at itemStart were removed, using the bridge's
        /// remaining count, then moves later groups by the change. If no items are left, the
        /// group's extent becomes 0 even when it has a title.
        /// </summary>
        public void Remove(int groupIndex, int itemStart, int count)
        {
            if(groupIndex < 0 || groupIndex >= groupInfoList.Count)
            {
                FluxLogger.WarnP("Warnning!! groupIndex: %d1 groupInfoList.Count: %d2", groupIndex, groupInfoList.Count);
                return;
            }
            GroupInfo groupInfo = groupInfoList[groupIndex];
            int oldTotalSpace = groupInfo.TotalSpace;
            int itemCount = bridge.GetItemCount(groupIndex);

            if(itemCount == 0)
            {
                groupInfo.ColumnOffsetList.Clear();
                groupInfo.TotalSpace = 0;
            }
            else
            {
                int oldColumnCount = groupInfo.ColumnOffsetList.Count;

                int startColumn = itemStart / spanCount;
                int columnCount = (itemCount + spanCount - 1) / spanCount;

                if(startColumn < 0 || startColumn >= groupInfo.ColumnOffsetList.Count)
                {
                    FluxLogger.WarnP("Warnning!! groupIndex: %d1 itemStart: %d2 startColumn: %d3 ColumnOffsetList.Count: %d4", groupIndex, itemStart, startColumn, groupInfo.ColumnOffsetList.Count);
                    return;
                }
                int offset = groupInfo.ColumnOffsetList[startColumn];
                // When the removal drops whole trailing columns, the new end is the start of the
                // first dropped column minus the gap before it, and minus the divider and its gap
                // if the previous column had a divider. That is the end of the last remaining
                // column.
                if(startColumn >= columnCount)
                {
                    offset -=  itemGap;
                    if(bridge.IsNeedItemDivider(groupIndex, ((startColumn - 1) * spanCount)))
                    {
                        offset -= itemDividerSize + itemGap;
                    }
                }
                else
                {
                    UpdateColumnsOffset(groupInfo, groupIndex, startColumn, (columnCount - 1), ref offset);
                }
                // Trims the list to the new column count. Columns past it are stale after a
                // removal.
                groupInfo.ColumnOffsetList.RemoveRange(columnCount, (oldColumnCount - columnCount));
                groupInfo.TotalSpace = offset;
            }
            UpdateGroupsOffset(groupIndex + 1, groupInfoList.Count - 1, groupInfo.TotalSpace - oldTotalSpace);
        }

        /// <summary>
        /// Returns the item's column start in list coordinates. For example, a group at 420 with
        /// column offsets [50, 170, 290] and itemIndex 4 with spanCount 3 gives column 1 and 420 +
        /// 170 = 590. An index outside the group's columns yields the group start.
        /// </summary>
        public int GetOffset(int groupIndex, int itemIndex)
        {
            if(groupIndex < 0 || groupIndex >= groupInfoList.Count)
            {
                FluxLogger.WarnP("Warnning!! groupIndex: %d1 groupInfoList.Count: %d2", groupIndex, groupInfoList.Count);
                return 0;
            }
            GroupInfo groupInfo = groupInfoList[groupIndex];
            int offset = groupInfo.Offset;

            int columnIndex = itemIndex / spanCount;
            if(columnIndex < 0 || columnIndex >= groupInfo.ColumnOffsetList.Count)
            {
                FluxLogger.WarnP("Warnning!! groupIndex: %d1 itemIndex: %d2 columnIndex: %d3 ColumnOffsetList.Count: %d4", groupIndex, itemIndex, columnIndex, groupInfo.ColumnOffsetList.Count);
                return offset;
            }
            offset += groupInfo.ColumnOffsetList[columnIndex];

            return offset;
        }

        /// <summary>
        /// Finds the column covering a list offset. It returns the first item of that column and
        /// that column's start relative to offset, which is negative when the column begins before
        /// it.
        /// </summary>
        public void GetItem(int offset, out int groupIndex, out int itemIndex, out int offsetToList)
        {
            groupIndex = 0;
            for(int i = 0; i < groupInfoList.Count; i++)
            {
                GroupInfo groupInfo = groupInfoList[i];
                // Because TotalSpace is never negative, this picks the first group with columns
                // whose end is at or past offset. If no group matches, group 0 is used.
                if(groupInfo.ColumnOffsetList.Count > 0 && (groupInfo.Offset >= offset || offset <= (groupInfo.Offset + groupInfo.TotalSpace)))
                {
                    groupIndex = i;
                    break;
                }
            }
            List<int> columnOffsetLsit = groupInfoList[groupIndex].ColumnOffsetList;
            int groupOffset = groupInfoList[groupIndex].Offset;
            // For example, with the group at 420, columns [50, 170, 290], spanCount 3 and offset
            // 600, the search uses 180, finds column 1, and returns itemIndex 3 and offsetToList
            // 420 + 170 - 600 = -10.
            int index = FindColumn(columnOffsetLsit, 0, (columnOffsetLsit.Count - 1), (offset - groupOffset));
            itemIndex = index * spanCount;
            offsetToList = groupOffset + columnOffsetLsit[index] - offset;
        }

        /// <summary>
        /// Binary search over ascending column offsets; the upper half keeps the mid column and the
        /// result is where the range closes.
        /// </summary>
        private int FindColumn(List<int> columnOffsetList, int startColumnIndex, int endColumnIndex, int offsetInGroup)
        {
            if(startColumnIndex >= endColumnIndex)
            {
                return startColumnIndex;
            }
            // Rounding the midpoint up guarantees the range shrinks, because the upper branch
            // keeps mid. For example, with [0, 120, 240] and 130: range 0–2 gives mid 1 and the
            // search moves to 1–2, then mid 2 with 130 < 240 gives range 1–1, so the result is 1.
            // Offsets before the first column give 0.
            int midColumnIndex = (startColumnIndex + endColumnIndex + 1) / 2;
            int midColumnOffset = columnOffsetList[midColumnIndex];
            if(offsetInGroup < midColumnOffset)
            {
                return FindColumn(columnOffsetList, startColumnIndex, (midColumnIndex - 1), offsetInGroup);
            }
            else
            {
                return FindColumn(columnOffsetList, midColumnIndex, endColumnIndex, offsetInGroup);
            }
        }

        /// <summary>
        /// Writes the start of each column from startColumnIndex to endColumnIndex, advancing
        /// offset as it goes, and leaves offset at the end of the last column. The list grows as
        /// needed but is never shortened here.
        /// </summary>
        private void UpdateColumnsOffset(GroupInfo groupInfo, int groupIndex, int startColumnIndex, int endColumnIndex, ref int offset)
        {
            for(int i = startColumnIndex; i <= endColumnIndex; i++)
            {
                if(i >= groupInfo.ColumnOffsetList.Count)
                {
                    groupInfo.ColumnOffsetList.Add(offset);
                }
                else
                {
                    groupInfo.ColumnOffsetList[i] = offset;
                }
                int itemIndex = i * spanCount;
                // Only the first item of each column is measured, in the normal state, and it
                // stands for the column's extent. The size is converted from units to pixels along
                // the scroll axis.
                UnitSize itemSize = bridge.GetItemSize(groupIndex, itemIndex, StateUtility.Normal);
                if(itemSize == null)
                {
                    throw new Exception("Please override the function 'GetItemSize' in Bridge !!");
                }
                offset += DisplayMetrics.Instance.UnitToPixel(orientation == HORIZONTAL ? itemSize.Width : itemSize.Height);
                // No gap or divider follows the last column, so the resulting offset is the
                // group's end. A divider is checked against the column's first item.
                if(i != endColumnIndex)
                {
                    offset += itemGap;
                    if(bridge.IsNeedItemDivider(groupIndex, itemIndex))
                    {
                        offset += itemDividerSize + itemGap;
                    }
                }
            }
        }

        private void UpdateGroupsOffset(int startGroupIndex, int endGroupIndex, int diff)
        {
            // Does nothing when startGroupIndex is past endGroupIndex, as for the last group.
            for(int i = startGroupIndex; i <= endGroupIndex; i++)
            {
                groupInfoList[i].Offset += diff;
            }
        }

        private void ClearGroupInfos()
        {
            foreach(GroupInfo item in groupInfoList)
            {
                // Each GroupInfo is reset before the list is emptied.
                item.Reset();
            }
            groupInfoList.Clear();
        }
    }
}
