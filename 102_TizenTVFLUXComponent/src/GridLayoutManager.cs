/*
 * Lays out scrollable items as a grid on top of the linear layout manager. Each layout chunk
 * places up to spanCount items that share one row (VERTICAL orientation) or one column
 * (HORIZONTAL), all sized to the largest item in that line. The span count is either fixed by the
 * constructor or, in auto-fit mode, recomputed from item size at the anchor and at each chunk, and
 * the shared spanCount field then drives every index-to-position calculation. Focus navigation
 * maps each item to a span index (ItemIndex % spanCount) and a global line index, then picks the
 * nearest qualifying attached child. With push-back enabled, focus moves add padding to items on
 * the focused line so neighbours move aside; the base class animates this, except in the vertical
 * push-back-horizontally case, which this class animates itself.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using static Tizen.NUI.BaseComponents.View;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Orientation decides the grid shape: VERTICAL fills rows of spanCount items across, and
    /// HORIZONTAL fills columns of spanCount items down.
    /// </summary>
    internal class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// Items attached during the current LayoutChunk. They are positioned together only once
        /// the largest line size is known, and the list is cleared at the start and end of each
        /// chunk.
        /// </summary>
        private readonly List<ScrollableItem> pendingLayoutViews = new List<ScrollableItem>();
        /// <summary>
        /// Items per line. It starts at INVIALID_SPAN_COUNT and, in auto-fit mode, stays there
        /// until EnsureAnchorReady or LayoutChunk resolves it through GetSpanCount; the column
        /// getters return 0 while it holds the sentinel.
        /// </summary>
        private int spanCount = INVIALID_SPAN_COUNT;
        /// <summary>
        /// For each group, the global index of its first line, counting lines across all earlier
        /// groups. It is built only inside FindNextFocusableItem and set back to null afterwards,
        /// so IsBetterCandidate only has data during that call.
        /// </summary>
        private List<int> columnsStart;
        /// <summary>
        /// Sentinel for an unresolved span count; the one-argument constructor passes it to request
        /// auto-fit.
        /// </summary>
        private static readonly int INVIALID_SPAN_COUNT = -1;
        /// <summary>
        /// Set when the constructor receives -1. GetSpanCount then derives the count from item and
        /// view size, and items get FillToParent along the cross axis.
        /// </summary>
        private readonly bool autoFit = false;

        /// <summary>
        /// Whether push item back horizontally when ScrollableView's orientation is vertical. [Default : false]
        /// </summary>
        /// <remarks>
        /// If item is pushed back horizontally, item will have vertically moving space.
        /// </remarks>
        internal bool GridVPushBackHorizontally { get; set; } = false;

        /// <summary>
        /// Auto-fit constructor: the span count is worked out later from the item size at layout
        /// time.
        /// </summary>
        public GridLayoutManager(int orientation) : this(INVIALID_SPAN_COUNT, orientation)
        {
        }

        /// <summary>
        /// A spanCount of -1 turns on auto-fit and leaves the field at the sentinel, while any
        /// other value is stored as given. A value of 0 is accepted here but makes GetSpanCount
        /// throw at layout time.
        /// </summary>
        public GridLayoutManager(int spanCount, int orientation) : base(orientation)
        {
            if(spanCount == -1)
            {
                autoFit = true;
            }
            else
            {
                this.spanCount = spanCount;
            }
        }
        
        /// <inheritdoc/>
        public override int GetColumnCount (int groupIndex)
        {
            // Lines needed for a whole group, rounding up a partial last line: 10 items with span
            // 4 give (10 + 3) / 4 = 3.
            if (spanCount > 0)
            {
                return (GetItemCount(groupIndex) + spanCount - 1) / spanCount;
            }
            else
            {
                return 0;
            }
        }

        protected override int GetColumnCount(int groupIndex, int startItemIndex, int endItemIndex)
        {
            if (spanCount <= 0)
            {
                return 0;
            }

            // Counts the lines spanned by an index range. Adding spanCount to both indexes shifts
            // both quotients by one, which cancels in the difference. For example, start 2, end 9,
            // span 4 gives 13/4 - 6/4 + 1 = 3 - 1 + 1 = 3 lines.
            return (endItemIndex + spanCount) / spanCount - (startItemIndex + spanCount) / spanCount + 1;
        }

        /// <summary>
        /// End of one item along the scroll axis. With push-back in non-reversed layout, the
        /// padding added along that axis is subtracted so the end matches the unpadded item. In a
        /// VERTICAL grid with GridVPushBackHorizontally the padding is horizontal, so it is left
        /// in.
        /// </summary>
        internal override float GetColumnEnd (ScrollableItem item)
        {
            if (item == null)
            {
                return 0.0f;
            }

            if (spanCount == INVIALID_SPAN_COUNT)
            {
                return 0.0f;
            }

            float itemEnd = orientationHelper.GetItemEnd(item);
            if (PushedBackEnabled && !shouldReverseLayout)
            {
                if (orientation == HORIZONTAL)
                {
                    itemEnd -= item.Padding.Left + item.Padding.Right;
                }
                else if(!GridVPushBackHorizontally)
                {
                    itemEnd -= item.Padding.Top + item.Padding.Bottom;
                }
            }

            return itemEnd;
        }

        internal override float GetColumnMaxEnd (ScrollableItem item)
        {
            if (item == null)
            {
                return 0.0f;
            }

            if (spanCount == INVIALID_SPAN_COUNT) 
            {
                return 0.0f;
            }
            float maximumEnd = orientationHelper.GetItemEnd(item);
            int childCount = GetChildCount();

            for (int i = 0; i < childCount; i++)
            {
                var child = GetChildAt(i);
                if (child.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    continue;
                }

                // Headers and other non-item children were skipped above. Only the current
                // attached children are compared, so a line with items outside the view is
                // measured partially.
                if(child.GroupIndex == item.GroupIndex && child.ItemIndex / spanCount == item.ItemIndex / spanCount)
                {
                    var childItemEnd = orientationHelper.GetItemEnd(child);
                    if (childItemEnd > maximumEnd)
                    {
                        maximumEnd = childItemEnd;
                    }
                }
            }

            return maximumEnd;
        }

        /// <summary>
        /// Start of one item along the scroll axis. In reversed layout with push-back, the padding
        /// along that axis is added back so the start matches the unpadded item; the horizontal
        /// padding of GridVPushBackHorizontally is not.
        /// </summary>
        internal override float GetColumnStart (ScrollableItem item)
        {
            if (item == null)
            {
                return 0.0f;
            }

            if (spanCount == INVIALID_SPAN_COUNT)
            {
                return 0.0f;
            }

            float itemStart = orientationHelper.GetItemStart(item);
            if (PushedBackEnabled && shouldReverseLayout)
            {
                if (orientation == HORIZONTAL)
                {
                    itemStart += item.Padding.Left + item.Padding.Right;
                }
                else if (!GridVPushBackHorizontally)
                {
                    itemStart += item.Padding.Top + item.Padding.Bottom;
                }
            }

            return itemStart;
        }

        /// <summary>
        /// Nearest start among attached item views in the same group and line, starting from the
        /// item's own start. It mirrors GetColumnMaxEnd and is used by MoveFocus in reversed
        /// layout.
        /// </summary>
        internal override float GetColumnMinStart (ScrollableItem item)
        {
            if (item == null)
            {
                return 0.0f;
            }

            if (spanCount == INVIALID_SPAN_COUNT)
            {
                return 0.0f;
            }

            float minimumStart = orientationHelper.GetItemStart(item);
            int childCount = GetChildCount();

            for (int i = 0; i < childCount; i++)
            {
                var child = GetChildAt(i);
                if (child.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    continue;
                }

                if (child.GroupIndex == item.GroupIndex && child.ItemIndex / spanCount == item.ItemIndex / spanCount)
                {
                    var childItemStart = orientationHelper.GetItemStart(child);
                    if (childItemStart < minimumStart)
                    {
                        minimumStart = childItemStart;
                    }
                }
            }

            return minimumStart;
        }

        internal override void EnsureAnchorReady(Recycler recycler, AnchorInfo anchorInfo, int itemDirection)
        {
            // Resolves the span count at the anchor, then moves the anchor to the edge of its line
            // so that layout starts with a whole line.
            spanCount = GetSpanCount(anchorInfo.GroupIndex, anchorInfo.ItemIndex);
            if(spanCount == INVIALID_SPAN_COUNT)
            {
                return;
            }

            bool groupItemDirection = (itemDirection == LayoutState.ITEM_DIRECTION_TAIL);
            int currentSpanIndex = anchorInfo.ItemIndex % spanCount;
            // When laying toward the tail, the anchor steps back to span index 0 or to item 0:
            // with span 3, item 7 becomes 6.
            if (groupItemDirection)
            {
                while (currentSpanIndex > 0 && anchorInfo.ItemIndex > 0)
                {
                    anchorInfo.ItemIndex--;
                    currentSpanIndex = anchorInfo.ItemIndex % spanCount;
                }
            }
            else
            {
                // When laying toward the head, the anchor steps forward while the span index keeps
                // rising, stopping at the line's last item or at the group's last item. With span
                // 3, item 7 becomes 8 unless 7 is the last item.
                int lastItemIndex = GetItemCount(anchorInfo.GroupIndex) - 1;
                int newItemIndex = anchorInfo.ItemIndex;
                int newSpanIndex = currentSpanIndex;
                while(newItemIndex < lastItemIndex)
                {
                    int temp = (newItemIndex + 1) % spanCount;
                    // A smaller span index means the next item has wrapped onto a new line, so the
                    // walk ends.
                    if(temp > newSpanIndex)
                    {
                        ++newItemIndex;
                        newSpanIndex = temp;
                    }
                    else
                    {
                        break;
                    }
                }
                anchorInfo.ItemIndex = newItemIndex;
            }
        }

        /// <summary>
        /// Lays out one grid line. Items are pulled from the recycler and attached, appended when
        /// laying toward the tail and inserted at child 0 toward the head. The largest main-axis
        /// size is tracked, every pending item is positioned with it, and the size plus the offset
        /// gap is reported as consumed.
        /// </summary>
        internal override void LayoutChunk(Recycler recycler, LayoutState layoutState, LayoutChunkResult result)
        {
            bool layingTail = (layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL);
            pendingLayoutViews.Clear();

            float maximumRowHeight = 0.0f;
            // Recomputed at every chunk, so in auto-fit mode the count follows the size of the
            // chunk's first item.
            spanCount = GetSpanCount(layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex);
            if (spanCount == INVIALID_SPAN_COUNT)
            {
                return;
            }

            // The gap is read before any items are pulled and applied by OffsetGap after the loop.
            // It is counted in Consumed but not in the offset advance.
            int padding = GetOffsetGap(layoutState);

            for (int loop = 0; loop < spanCount; loop++)
            {
                int currentItemType = layoutState.CurrentItemType;
                var item = Next(recycler);
                // The item type captured before Next decides the outcome when no usable item comes
                // back. For type 1 the pass is marked finished and nothing pending is positioned;
                // other cases skip the slot, which still uses up one of the spanCount iterations.
                if (item == null || item.ItemView == null)
                {
                    if (currentItemType == 1)
                    {
                        result.Finished = true;
                        return;
                    }

                    continue;
                }

                if (layingTail)
                {
                    AddView(item);
                }
                else
                {
                    AddView(item, 0);
                }
                pendingLayoutViews.Add(item);

                float itemRowHeight;
                Size2D itemSize = GetItemSize(item.GroupIndex, item.ItemIndex, StateUtility.Normal);
                if (itemSize != null)
                {
                    // Rows stack in VERTICAL grids, so the line size is the item height;
                    // HORIZONTAL grids use the width. The declared item size from GetItemSize wins
                    // over the view's current size.
                    itemRowHeight = orientation == VERTICAL ? itemSize.Height : itemSize.Width;
                }
                else
                {
                    itemRowHeight = orientation == VERTICAL ? item.ItemView.SizeHeight : item.ItemView.SizeWidth;
                }
                if (itemRowHeight > maximumRowHeight)
                {
                    maximumRowHeight = itemRowHeight;
                }

                // A single focusable item makes the whole chunk focusable.
                if (item.ItemView.Focusable == true)
                {
                    result.Focusable = true;
                }

                // The line closes early when the item belongs to a different group from the layout
                // state's current group, when laying toward the tail reaches the group's last
                // item, or when the current index is on another line. With span 4, item 7 and
                // current index 8 give (7 + 4) / 4 = 2 against (8 + 4) / 4 = 3, so the loop
                // breaks.
                if (layoutState.CurrentGroupIndex != item.GroupIndex
                    ||(layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL && item.ItemIndex == GetItemCount(item.GroupIndex) - 1)
                    || (layoutState.CurrentItemIndex + spanCount) / spanCount != (item.ItemIndex + spanCount) / spanCount)
                {
                    break;
                }
            }
            OffsetGap(padding);

            // Positioning waits until this point because every item in the line uses
            // maximumRowHeight, along with the focus indexes stored in info for push-back.
            for (int i = 0; i < pendingLayoutViews.Count; i++)
            {
                var currentItem = pendingLayoutViews[i];
                if (orientation == VERTICAL)
                {
                    LayoutItemInRow(currentItem, maximumRowHeight, info.FocusGroupIndex, info.FocusItemIndex);
                }
                else
                {
                    LayoutItemInColumn(currentItem, maximumRowHeight, info.FocusGroupIndex, info.FocusItemIndex);
                }
            }

            pendingLayoutViews.Clear();

            result.Consumed = maximumRowHeight + padding;
            // The offset moves by the line size times the layout direction, so it decreases when
            // laying toward the start.
            layoutState.Offset += (maximumRowHeight * layoutState.LayoutDirection);
        }

        /// <summary>
        /// Checks whether a child lies in the requested direction. If the view scrolls that way,
        /// only global line indexes are compared; otherwise span indexes are. Left and Right are
        /// mirrored in RTL, and any other direction yields false.
        /// </summary>
        private bool IsCandidate(int focusedSpanIndex, int focusedColumnIndex, int newSpanIndex, int newColumnIndex, FocusDirection direction)
        {
            bool rtl = IsLayoutRTL();
            if (ScrollableUtil.IsScrollable(this, direction))
            {
                if (direction == FocusDirection.Up)
                {
                    return newColumnIndex < focusedColumnIndex;
                }
                else if (direction == FocusDirection.Down)
                {
                    return newColumnIndex > focusedColumnIndex;
                }
                else if (direction == FocusDirection.Left)
                {
                    return rtl ? (newColumnIndex > focusedColumnIndex) : (newColumnIndex < focusedColumnIndex);
                }
                else if (direction == FocusDirection.Right)
                {
                    return rtl ? (newColumnIndex < focusedColumnIndex) : (newColumnIndex > focusedColumnIndex);
                }
            }
            else
            {
                if (direction == FocusDirection.Up)
                {
                    return newSpanIndex < focusedSpanIndex;
                }
                else if (direction == FocusDirection.Down)
                {
                    return newSpanIndex > focusedSpanIndex;
                }
                else if (direction == FocusDirection.Left)
                {
                    return rtl ? (newSpanIndex > focusedSpanIndex) : (newSpanIndex < focusedSpanIndex);
                }
                else if (direction == FocusDirection.Right)
                {
                    return rtl ? (newSpanIndex < focusedSpanIndex) : (newSpanIndex > focusedSpanIndex);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when newItem lies in the requested direction and is closer to the focused
        /// item than the current candidate. Line distance is compared first, and span distance
        /// breaks a tie. Any group index outside columnsStart is rejected.
        /// </summary>
        private bool IsBetterCandidate(ScrollableItem focusedItem, ScrollableItem newItem, ScrollableItem candidateItem, FocusDirection direction)
        {
            if ( !(focusedItem.GroupIndex >= 0 && focusedItem.GroupIndex < columnsStart.Count
                 && newItem.GroupIndex >= 0 && newItem.GroupIndex < columnsStart.Count))
            {
                return false;
            }

            // Calculate the span index(column in span view) and column index(row in span view)
            int focusedSpanIndex = focusedItem.ItemIndex % spanCount;
            int focusedColumnIndex = columnsStart[focusedItem.GroupIndex] + (focusedItem.ItemIndex / spanCount);

            int newSpanIndex = newItem.ItemIndex % spanCount;
            int newColumnIndex = columnsStart[newItem.GroupIndex] + (newItem.ItemIndex / spanCount);

            if (!IsCandidate(focusedSpanIndex, focusedColumnIndex, newSpanIndex, newColumnIndex, direction))
            {
                return false;
            }

            // The first child that lies in the direction becomes the candidate unconditionally.
            if(candidateItem == null)
            {
                return true;
            }

            if(candidateItem.GroupIndex < 0 || candidateItem.GroupIndex >= columnsStart.Count)
            {
                return false;
            }

            int candidateSpanIndex = candidateItem.ItemIndex % spanCount;
            int candidateColumnIndex = columnsStart[candidateItem.GroupIndex] + (candidateItem.ItemIndex / spanCount);

            int distanceNew = Math.Abs(newColumnIndex - focusedColumnIndex);
            int distanceCandidate = Math.Abs(candidateColumnIndex - focusedColumnIndex);

            if(distanceNew < distanceCandidate)
            {
                return true;
            }
            else if(distanceNew == distanceCandidate)
            {
                // With equal line distance, only a strictly smaller span distance wins, so the
                // earlier child is kept on a full tie.
                return Math.Abs(newSpanIndex - focusedSpanIndex) < Math.Abs(candidateSpanIndex - focusedSpanIndex);
            }

            return false;
        }

        /// <summary>
        /// Returns the last item index in the group whose span index equals rowIndex. The count is
        /// rounded down to a multiple of spanCount, rowIndex is added, and the result steps back
        /// one line if that item does not exist. With 10 items and span 4, the base is 8: rowIndex
        /// 1 gives 9, and rowIndex 3 gives 11 - 4 = 7.
        /// </summary>
        private int LastItemIndexInRow(int groupIndex, int rowIndex)
        {
            int groupItemCount = GetItemCount(groupIndex);
            int itemCountPerRow = groupItemCount / spanCount * spanCount;

            if (itemCountPerRow + rowIndex < groupItemCount)
            {
                return itemCountPerRow + rowIndex;
            }

            return itemCountPerRow + rowIndex - spanCount;
        }

        /// <summary>
        /// Walks along one span position (rowIndex is a span index) for wheel navigation in
        /// horizontal grids. It steps spanCount items per move, crosses into neighbouring groups,
        /// and then moves to the neighbouring span position across all groups. It returns null
        /// after span 0 toward the head or after the last span toward the tail.
        /// </summary>
        private ScrollableItem NextFocusableItemInRow (int rowIndex, int currentGroupIndex, int currentItemIndex, int itemDirection)
        {
            if (itemDirection == LayoutState.ITEM_DIRECTION_HEAD)
            {
                if (currentItemIndex - spanCount >= 0)
                {
                    return GetItem(currentGroupIndex, currentItemIndex - spanCount);
                }
                if ((--currentGroupIndex) >= 0)
                {
                    // Passes the previous group's last matching index plus spanCount, so that the
                    // subtraction in the recursive call lands on that item. If the group has no
                    // item at this span position, the result stays negative and the walk continues
                    // to the group before it.
                    return NextFocusableItemInRow(rowIndex, currentGroupIndex, LastItemIndexInRow(currentGroupIndex, rowIndex) + spanCount, itemDirection);
                }
                if ((--rowIndex) >= 0)
                {
                    // Span position 0 of the first group has been passed, so the walk continues
                    // from the previous span position in the last group.
                    return NextFocusableItemInRow(rowIndex, GetGroupCount() - 1, LastItemIndexInRow(GetGroupCount() - 1, rowIndex) + spanCount, itemDirection);
                }
            }
            else // LayoutState.ITEM_DIRECTION_TAIL
            {
                if (currentItemIndex + spanCount < GetItemCount(currentGroupIndex))
                {
                    return GetItem(currentGroupIndex, currentItemIndex + spanCount);
                }
                if ((++currentGroupIndex) < GetGroupCount())
                {
                    // Starts the next group at rowIndex - spanCount, so that adding spanCount in
                    // the recursive call tests item rowIndex itself.
                    return NextFocusableItemInRow(rowIndex, currentGroupIndex, rowIndex - spanCount, itemDirection);
                }
                if ((++rowIndex) < spanCount)
                {
                    // After the last group, the walk restarts in group 0 at the next span
                    // position, using the same offset trick.
                    return NextFocusableItemInRow(rowIndex, 0, rowIndex - spanCount, itemDirection);
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the item that should receive focus for a key. Wheel keys in HORIZONTAL grids walk
        /// the current span position, while wheel keys in VERTICAL grids use the linear behaviour.
        /// Other keys stop at the grid's cross edge, or else choose the closest attached focusable
        /// item view in the key's direction; the result is null when none qualifies.
        /// </summary>
        internal override ScrollableItem FindNextFocusableItem(ScrollableItem current, Key key)
        {
            if (current == null) return null;

            if (spanCount <= 0) return null;
            if (TVKeyExtension.IsWheelEvent(key) == true)
            {
                if (orientation == HORIZONTAL)
                {
                    int itemDirection;
                    if (key.KeyPressedName == "Left")
                    {
                        // Wheel Left moves toward the head and any other wheel key toward the
                        // tail, with both swapped in RTL.
                        itemDirection = IsLayoutRTL() ? LayoutState.ITEM_DIRECTION_TAIL : LayoutState.ITEM_DIRECTION_HEAD;
                    }
                    else
                    {
                        itemDirection = IsLayoutRTL() ? LayoutState.ITEM_DIRECTION_HEAD : LayoutState.ITEM_DIRECTION_TAIL;
                    }
                    return NextFocusableItemInRow(current.ItemIndex % spanCount, current.GroupIndex, current.ItemIndex, itemDirection);
                }
                else
                {
                    return base.FindNextFocusableItem(current, key);
                }
            }
            else
            {
                FocusDirection focusDirection = ScrollableUtil.GetFocusDirection(key.KeyPressedName);
                bool rtl = IsLayoutRTL();
                int oldSpanIndex = current.ItemIndex % spanCount;

                if (orientation == HORIZONTAL)
                {
                    // In HORIZONTAL grids the span index runs top to bottom, so Up at span 0 or
                    // Down at the last span would leave the grid.
                    if ((focusDirection == FocusDirection.Up && oldSpanIndex == 0) || (focusDirection == FocusDirection.Down && oldSpanIndex == spanCount - 1))
                    {
                        return null;
                    }
                }
                else
                {
                    // In VERTICAL grids the span index runs across, so the edge spans swap under
                    // RTL.
                    if ((focusDirection == FocusDirection.Left && oldSpanIndex == (rtl ? (spanCount - 1) : 0)) || (focusDirection == FocusDirection.Right && oldSpanIndex == (rtl ? 0 : (spanCount - 1))))
                    {
                        return null;
                    }
                }

                int groupCount = GetGroupCount();
                // Prefix sums of per-group line counts: groups of 10 and 5 items with span 4 give
                // [0, 3].
                columnsStart = new List<int>() { 0 };
                for (int i = 1; i < groupCount; i++)
                {
                    columnsStart.Add(columnsStart[i - 1] + GetColumnCount(i - 1));
                }

                ScrollableItem candidate = null;
                int childCount = GetChildCount();
                for (int i = 0; i < childCount; ++i)
                {
                    ScrollableItem child = GetChildAt(i);
                    // Only attached, focusable item views compete, so items not yet laid out are
                    // never returned.
                    if (child == null || child.ItemView == null || child.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW || child.ItemView.Focusable == false)
                    {
                        continue;
                    }

                    if (IsBetterCandidate(current, child, candidate, focusDirection))
                    {
                        candidate = child;
                    }
                }

                columnsStart.Clear();
                columnsStart = null;

                return candidate;
            }
        }

        /// <summary>
        /// Replays push-back for a focus change. All motions are stopped first, and each child's
        /// visible origin (rect origin plus leading padding) is recorded before padding is stripped
        /// and rects reset to the view sizes. Push-back padding is then reapplied for the new
        /// focus, children are offset from the last child's line edge, and the move is animated
        /// from the recorded positions.
        /// </summary>
        internal override void MoveFocus (ScrollableItem prevFocusItem, ScrollableItem focusedItem, Recycler recycler)
        {
            StopMotion(LinearLayoutManager.MOTION_ALL);

            if(pushBackAni == null)
            {
                pushBackAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
            }

            var childInfo = new Dictionary<View, Rect>();
            var childCount = GetChildCount();
            for (int i = 0; i < childCount; ++i)
            {
                var child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                childInfo[child.ItemView] = new Rect(child.Rect.X + child.Padding.Left, child.Rect.Y + child.Padding.Top, child.Rect.Width, child.Rect.Height);

                // In RTL, moving X right by the removed padding undoes the left shift
                // CalculateChildrenRect applies when it adds padding.
                if (IsLayoutRTL())
                {
                    child.Rect.X = child.Rect.X + child.Padding.Left + child.Padding.Right;
                }

                child.Padding.Left = child.Padding.Top = child.Padding.Right = child.Padding.Bottom = 0;

                child.Rect.Width = child.ItemView.SizeWidth;
                child.Rect.Height = child.ItemView.SizeHeight;
            }

            if (focusedItem != null && PushedBackEnabled)
            {
                float offset = !shouldReverseLayout ? orientationHelper.GetItemStart(GetChildAt(0)) : orientationHelper.GetItemEnd(GetChildAt(0));

                // The padding is recomputed from info's focus indexes rather than from the
                // focusedItem argument, which only gates this step.
                CalculateChildrenRect(info.FocusGroupIndex, info.FocusItemIndex, ref offset);
            }

            var lastChild = GetChildAt(childCount - 1);
            if (shouldReverseLayout == false)
            {
                // Non-reversed layout measures from the farthest end of the last child's line;
                // reversed layout uses the nearest start.
                CalculateOffesetChildRectLtR(GetColumnMaxEnd(lastChild));
            }
            else
            {
                CalculateOffesetChildRectRtL(GetColumnMinStart(lastChild));
            }

            ConfigureFocusMoveAnimation(prevFocusItem, focusedItem, recycler, childInfo, childCount);

            childInfo.Clear();
        }

        /// <summary>
        /// Only a VERTICAL grid with GridVPushBackHorizontally is handled here; every other case
        /// uses the base animation. Each item view whose new X (rect X plus left padding) differs
        /// from the recorded X is animated to it. The view then scrolls vertically just enough to
        /// keep the focused item, or the previous one when focus is null, on screen.
        /// </summary>
        internal override void ConfigureFocusMoveAnimation (ScrollableItem prevFocusItem, ScrollableItem focusedItem, Recycler recycler, Dictionary<View, Rect> childInfo, int childCount)
        {
            if (orientation == HORIZONTAL || !GridVPushBackHorizontally)
            {
                base.ConfigureFocusMoveAnimation(prevFocusItem, focusedItem, recycler, childInfo, childCount);
                return;
            }

            pushBackAni.Clear();

            for (int i = 0; i < childCount; ++i)
            {
                var child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                var childX = child.Rect.X + child.Padding.Left;

                // childInfo holds keys for every child that had an item view when MoveFocus
                // recorded positions, and this loop reads it for those same children.
                if (!childInfo[child.ItemView].X.Equals(childX))
                {
                    pushBackAni.AnimateTo((FluxView)child.ItemView, "PositionX", childX);
                }
            }
            pushBackAni.Play();

            var item = focusedItem != null ? focusedItem : prevFocusItem;
            var scrollAmount = GetChildOnScreenScrollAmount(item);
            if (!scrollAmount.Y.Equals(0.0f))
            {
                ScrollVerticallyBy(scrollAmount.Y, recycler, false, true);
            }
        }

        /// <summary>
        /// Plays a bounce when focus cannot move further. It returns early while scrolling, with no
        /// focused item, or while a bounce is already playing. Otherwise it stops delete,
        /// focus-move and swap motions and passes ConfigureBounceBack a child index range, the
        /// focused span index, spanCount and a sign.
        /// </summary>
        internal override void PlayBounceBackMotion(FocusDirection direction)
        {
            FluxLogger.FatalP("direction:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FluxLogger.EnumToString(direction));
            if (IsScrolling())
            {
                FluxLogger.WarnP("Scrolling...BounceBack return.");
                return;
            }

            var focusedItem = GetFocusedItem();
            if(focusedItem == null)
            {
                FluxLogger.WarnP("FocusedItem is null...BounceBack return.");
                return;
            }

            StopMotion(MOTION_DELETE);
            StopMotion(MOTION_FOCUSMOVE);
            StopMotion(MOTION_SWAPITEM);
            if (bounceBackAni == null) 
            {
                bounceBackAni = new FluxAnimationPlayer(MotionTypes.Undefined);
            } 
            else 
            {
                if(bounceBackAni.State == FluxAnimationPlayer.States.Playing)
                {
                    return;
                }
            }

            bounceBackAni.Clear();

            // Left and Up scan from the first child with sign 1, and Right and Down from the last
            // child with sign -1. Reversed layout swaps the scan ends but keeps the sign.
            if (direction == FocusDirection.Left || direction == FocusDirection.Up)
            {
                if (shouldReverseLayout == true)
                {
                    ConfigureBounceBack(GetChildCount() - 1, -1, focusedItem.ItemIndex % spanCount, spanCount, 1);
                }
                else
                {
                    ConfigureBounceBack(0, GetChildCount(), focusedItem.ItemIndex % spanCount, spanCount, 1);
                }
            }
            else if (direction == FocusDirection.Right || direction == FocusDirection.Down)
            {
                if (shouldReverseLayout == true)
                {
                    ConfigureBounceBack(0, GetChildCount(), focusedItem.ItemIndex % spanCount, spanCount, -1);
                }
                else
                {
                    ConfigureBounceBack(GetChildCount() - 1, -1, focusedItem.ItemIndex % spanCount, spanCount, -1);
                }
            }

            bounceBackAni.Play();
        }

        internal override bool InsertItem (int groupIndex, int itemIndex, Recycler recycler)
        { 
            // InsertItem is not yet supported.
            return false;
        }
        internal override bool DeleteItem (ScrollableItem deleteItem, Recycler recycler)
        {
            // DeleteItem is not yet supported.
            return false;
        }

        /// <summary>
        /// Places one item in a VERTICAL grid row. Cell width is the inner width minus (spanCount -
        /// 1) gaps, split evenly. With width 1000, padding 20 on each side, gap 20 and span 4, that
        /// is (1000 - 40 - 60) / 4 = 225, so span index 2 sits at X = 20 + 245 * 2 = 510, or 1000 -
        /// 20 - 490 - 225 = 265 in RTL.
        /// </summary>
        private void LayoutItemInRow (ScrollableItem item, float rowHeight, int focusGroupIndex, int focusItemIndex)
        {
            if (item == null || item.ItemView == null)
            {
                return;
            }

            item.Padding.Left = item.Padding.Top = item.Padding.Right = item.Padding.Bottom = 0;

            item.Rect.Width = (SizeWidth - PaddingLeft - PaddingRight - ColGap * (spanCount-1)) / spanCount;
            item.Rect.Height = rowHeight;
            int currentSpanIndex = item.ItemIndex % spanCount;
            if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
            {
                // At the end of the layout the offset is the row's top edge; toward the start it
                // is the bottom edge, hence the subtraction.
                item.Rect.Y = layoutState.Offset;
            }
            else
            {
                item.Rect.Y = layoutState.Offset - rowHeight;
            }
            if (IsLayoutRTL())
            {
                item.Rect.X = SizeWidth - PaddingRight - ((item.Rect.Width + ColGap) * currentSpanIndex) - item.Rect.Width;
            }
            else
            {
                item.Rect.X = PaddingLeft + ((item.Rect.Width + ColGap) * currentSpanIndex);
            }

            // Push-back sizes padding from the focused scale factor for items in the focused
            // group. By default the focused column (same span index) grows vertically: with row
            // 200 and scale 1.1, the focused item gets 10 above and below and later items get 20
            // on top, or on the bottom when reversed.
            if (PushedBackEnabled && item.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
            {
                if (!GridVPushBackHorizontally)
                {
                    if (item.GroupIndex == focusGroupIndex && item.ItemIndex % spanCount == focusItemIndex % spanCount)
                    {
                        if (item.ItemIndex == focusItemIndex)
                        {
                            item.Padding.Top = item.Padding.Bottom = (int)(rowHeight * (GetItemScaleFactorByState(item, StateUtility.Focused).Y - 1) / 2);
                            item.Rect.Height += item.Padding.Top + item.Padding.Bottom;
                        }
                        else if (item.ItemIndex > focusItemIndex)
                        {
                            if (shouldReverseLayout == false)
                            {
                                item.Padding.Top = (int)(rowHeight * (GetItemScaleFactorByState(item, StateUtility.Focused).Y - 1));
                            }
                            else
                            {
                                item.Padding.Bottom = (int)(rowHeight * (GetItemScaleFactorByState(item, StateUtility.Focused).Y - 1));
                            }
                            item.Rect.Height += item.Padding.Top + item.Padding.Bottom;
                        }
                    }
                }
                else
                {
                    // With GridVPushBackHorizontally the focused row grows horizontally instead,
                    // and the rect width is rebuilt from the view's own width rather than the
                    // computed cell width.
                    if (item.GroupIndex == focusGroupIndex && item.ItemIndex / spanCount == focusItemIndex / spanCount)
                    {
                        if (item.ItemIndex == focusItemIndex)
                        {
                            item.Padding.Left = item.Padding.Right = (int)(item.ItemView.SizeWidth * (GetItemScaleFactorByState(item, StateUtility.Focused).X - 1) / 2);
                            item.Rect.Width = item.ItemView.SizeWidth + item.Padding.Left + item.Padding.Right;
                        }
                        else if (item.ItemIndex > focusItemIndex)
                        {
                            if (IsLayoutRTL() == false)
                            {
                                item.Padding.Left = (int)(item.ItemView.SizeWidth * (GetItemScaleFactorByState(item, StateUtility.Focused).X - 1));
                            }
                            else
                            {
                                item.Padding.Right = (int)(item.ItemView.SizeWidth * (GetItemScaleFactorByState(item, StateUtility.Focused).X - 1));
                            }
                            item.Rect.Width = item.ItemView.SizeWidth + item.Padding.Left + item.Padding.Right;
                        }

                        // In RTL the rect moves left by the added padding so that the extra space
                        // opens toward the leading side.
                        if (IsLayoutRTL())
                        {
                            item.Rect.X -= item.Padding.Left + item.Padding.Right;
                        }
                    }
                }
            }

            // Auto-fit lets the view fill its cell across the row, while the row height always
            // stays fixed.
            item.ItemView.LayoutParam.WidthResizePolicy = autoFit ? ResizePolicyTypes.FillToParent : ResizePolicyTypes.Fixed;
            item.ItemView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;

            item.LayoutView(layoutState.ApplyPosition);
        }

        /// <summary>
        /// HORIZONTAL counterpart of LayoutItemInRow. Column width comes from the caller, and the
        /// cell height splits what is left after top padding, the group title plus TitleGap (only
        /// when the title has height), bottom padding and gaps. With height 1080, no paddings or
        /// title, gap 20 and span 3, each cell is 1040 / 3 ≈ 346.7, and span index 1 starts at Y ≈
        /// 366.7.
        /// </summary>
        private void LayoutItemInColumn(ScrollableItem item, float columnWidth, int focusGroupIndex, int focusItemIndex)
        {
            if (item == null || item.ItemView == null)
            {
                return;
            }

            item.Padding.Left = item.Padding.Top = item.Padding.Right = item.Padding.Bottom = 0;

            int groupTitleHeight = GetGroupTitleHeight(item.LayoutGroupIndex);
            float titleHeight = PaddingTop + (groupTitleHeight == 0 ? 0 : (groupTitleHeight + TitleGap));

            item.Rect.Width = columnWidth;
            item.Rect.Height = (SizeHeight - titleHeight - PaddingBottom - RowGap * (spanCount - 1)) / spanCount;
            int currentSpanIndex = item.ItemIndex % spanCount;
            if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
            {
                item.Rect.X = layoutState.Offset;
            }
            else
            {
                item.Rect.X = layoutState.Offset - columnWidth;
            }
            item.Rect.Y = titleHeight + ((item.Rect.Height + RowGap) * currentSpanIndex);

            if (PushedBackEnabled && item.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
            {
                // Push-back widens the focused row (same span index in the focused group). The
                // focused item gets half the extra width on each side, and later items get the
                // full extra on the left, or on the right when reversed.
                if (item.GroupIndex == focusGroupIndex && item.ItemIndex % spanCount == focusItemIndex % spanCount)
                {
                    if (item.ItemIndex == focusItemIndex)
                    {
                        item.Padding.Left = item.Padding.Right = (int)(columnWidth * (GetItemScaleFactorByState(item, StateUtility.Focused).X - 1) / 2);
                        item.Rect.Width += item.Padding.Left + item.Padding.Right;
                    }
                    else if (item.ItemIndex > focusItemIndex)
                    {
                        if (shouldReverseLayout == false)
                        {
                            item.Padding.Left = (int)(columnWidth * (GetItemScaleFactorByState(item, StateUtility.Focused).X - 1));
                        }
                        else
                        {
                            item.Padding.Right = (int)(columnWidth * (GetItemScaleFactorByState(item, StateUtility.Focused).X - 1));
                        }
                        item.Rect.Width += item.Padding.Left + item.Padding.Right;
                    }

                    // In reversed layout, X moves left by the added width so that the item's far
                    // edge stays at the offset.
                    if(shouldReverseLayout)
                    {
                        item.Rect.X -= item.Padding.Left + item.Padding.Right;
                    }
                }
            }

            item.ItemView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            item.ItemView.LayoutParam.HeightResizePolicy = autoFit ? ResizePolicyTypes.FillToParent : ResizePolicyTypes.Fixed;

            item.LayoutView(layoutState.ApplyPosition);
        }

        /// <summary>
        /// Selects the item views that push-back affects: only those in the focused group, and
        /// within it those sharing the focused span index. When a VERTICAL grid pushes back
        /// horizontally, it selects those sharing the focused row (ItemIndex / spanCount) instead.
        /// </summary>
        private bool ItemNeedPushBack(ScrollableItem item, int focusGroupIndex, int focusItemIndex)
        {
            if (item.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW || item.GroupIndex != focusGroupIndex)
            {
                return false;
            }

            if (orientation == HORIZONTAL || !GridVPushBackHorizontally)
            {
                return item.ItemIndex % spanCount == focusItemIndex % spanCount;
            }
            else
            {
                return item.ItemIndex / spanCount == focusItemIndex / spanCount;
            }
        }

        /// <summary>
        /// Clears all push-back padding and restores each rect to its view's size. In RTL, X first
        /// moves right by the removed padding to undo the left shift applied when the padding was
        /// added.
        /// </summary>
        internal override void ResetItems ()
        {
            var childCount = GetChildCount();
            for (int i = 0; i < childCount; ++i)
            {
                var child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                if (IsLayoutRTL())
                {
                    child.Rect.X = child.Rect.X + child.Padding.Left + child.Padding.Right;
                }

                child.Padding.Left = child.Padding.Top = child.Padding.Right = child.Padding.Bottom = 0;

                child.Rect.Width = child.ItemView.SizeWidth;
                child.Rect.Height = child.ItemView.SizeHeight;
            }
        }

        /// <summary>
        /// Adds push-back padding to the attached children selected by ItemNeedPushBack. The
        /// focused item gets half the extra size on both sides of the push axis, and later items
        /// get the full extra on the leading side. The axis is horizontal for HORIZONTAL grids and
        /// GridVPushBackHorizontally, and vertical otherwise.
        /// </summary>
        internal override void CalculateChildrenRect(int focusGroupIndex, int focusItemIndex, ref float offset)
        {
            // Later items use the last ratio set: the focused item's factor when it appears
            // earlier among the children, and this constant otherwise.
            float pushRatio = Constant.SCALE_IMAGE_FOCUS_IN;
            var childCount = GetChildCount();
            for (int i = 0; i < childCount; ++i)
            {
                var child = GetChildAt(i);
                if (child == null || child.ItemView == null || !ItemNeedPushBack(child, focusGroupIndex, focusItemIndex))
                {
                    continue;
                }

                if (child.ItemIndex == focusItemIndex)
                {
                    if (orientation == HORIZONTAL || GridVPushBackHorizontally)
                    {
                        pushRatio = GetItemScaleFactorByState(child, StateUtility.Focused).X;
                        child.Padding.Left = child.Padding.Right = (int)(child.ItemView.SizeWidth * (pushRatio - 1) / 2);
                        child.Rect.Width = child.ItemView.SizeWidth + child.Padding.Left + child.Padding.Right;
                    }
                    else
                    {
                        pushRatio = GetItemScaleFactorByState(child, StateUtility.Focused).Y;
                        child.Padding.Top = child.Padding.Bottom = (int)(child.ItemView.SizeHeight * (pushRatio - 1) / 2);
                        child.Rect.Height = child.ItemView.SizeHeight + child.Padding.Top + child.Padding.Bottom;
                    }
                }
                else if (child.ItemIndex > focusItemIndex)
                {
                    if (orientation == HORIZONTAL || GridVPushBackHorizontally)
                    {
                        if (IsLayoutRTL() == false)
                        {
                            child.Padding.Left = (int)(child.ItemView.SizeWidth * (pushRatio - 1));
                        }
                        else
                        {
                            child.Padding.Right = (int)(child.ItemView.SizeWidth * (pushRatio - 1));
                        }
                        child.Rect.Width = child.ItemView.SizeWidth + child.Padding.Left + child.Padding.Right;
                    }
                    else
                    {
                        if (shouldReverseLayout == false)
                        {
                            child.Padding.Top = (int)(child.ItemView.SizeHeight * (pushRatio - 1));
                        }
                        else
                        {
                            child.Padding.Bottom = (int)(child.ItemView.SizeHeight * (pushRatio - 1));
                        }
                        child.Rect.Height = child.ItemView.SizeHeight + child.Padding.Top + child.Padding.Bottom;
                    }
                }

                // In RTL every padded child moves left by its added padding; ResetItems and
                // MoveFocus undo this before the padding is cleared.
                if (IsLayoutRTL())
                {
                    child.Rect.X -= child.Padding.Left + child.Padding.Right;
                }
            }
        }

        /// <summary>
        /// Resolves the span count used for layout. Without auto-fit it returns the stored count;
        /// with auto-fit it counts how many items of the base item's size fit when there is one gap
        /// fewer than items.
        /// </summary>
        private int GetSpanCount(int baseGroupIndex, int baseItemIndex)
        {
            int convertedSpanCount = spanCount;
            if(autoFit)
            {
                var itemSize = GetItemSize(baseGroupIndex, baseItemIndex, StateUtility.Normal);
                if(itemSize != null)
                {
                    if (orientation == VERTICAL)
                    {
                        // For example, (1000 + 20) / (230 + 20) = 4.08, which truncates to 4 items
                        // per row.
                        convertedSpanCount = (int)((SizeWidth + ColGap) / (itemSize.Width + ColGap));
                    }
                    else
                    {
                        convertedSpanCount = (int)((SizeHeight + RowGap) / (itemSize.Height + RowGap));
                    }
                }
                else
                {
                    convertedSpanCount = 1;
                }
            }

            // A zero result, whether from an item larger than the view or from a stored count of
            // 0, throws instead of letting later code divide by zero.
            if(convertedSpanCount == 0)
            {
                throw new InvalidOperationException("Grid's span count is zero. please check SpanCount or Item & Grid's size");
            }

            return convertedSpanCount;
        }

        /// <summary>
        /// The most recently resolved span count; an auto-fit grid reports -1 until
        /// EnsureAnchorReady or LayoutChunk has run.
        /// </summary>
        public override int SpanCount
        {
            get
            {
                return spanCount;
            }
        }
    }
}
