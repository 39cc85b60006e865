/*
 * Lays out a scrollable list of grouped items along one axis, horizontal or vertical, and mirrors
 * horizontal layouts for right-to-left. On top of the base manager's fill, scroll and recycle
 * steps, it animates focus scrolling and the insertion, deletion and swapping of items. A full
 * layout first picks an anchor: a pending scroll target, the focused child, the first visible
 * child, or the list start. It then fills around that anchor, corrects the children and clears the
 * pending state. Insert, delete and move each record the children's old drawn positions in a
 * dictionary, lay out again and animate every child whose position changed. Fields such as
 * anchorInfo, layoutState, pendingDeleteItems, pendingFocusItem, insertingItem and deletingItem
 * carry state from a change to its animation-finished handler, and StopMotion finishes any running
 * animation before a new one starts.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    internal class LinearLayoutManager : LinearLayoutManagerinternal
    {
        // position for animation parameter
        private readonly Position animationPosition = new Position(0, 0, 0);

        /// <summary>
        /// The orientation goes to the base unchanged; the rest of this class compares it against
        /// HORIZONTAL and VERTICAL to pick the single scroll axis.
        /// </summary>
        public LinearLayoutManager(int orientation) : base(orientation)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Exactly one scroll axis is allowed, chosen by the orientation given to the constructor;
        /// CanScrollVertically is its exact complement.
        /// </summary>
        public override bool CanScrollHorizontally()
        {
            return orientation == HORIZONTAL;
        }

        public override bool CanScrollVertically()
        {
            return orientation == VERTICAL;
        }

        /// <summary>
        /// Full layout pass, and the order matters. Animations are finished first so their end
        /// states are in place. The reverse flag is resolved before the anchor is chosen, because
        /// the anchor coordinate depends on which edge layout starts from. OnLayoutCompleted runs
        /// last because it clears the pending scroll target that the anchor was read from.
        /// </summary>
        public override void OnLayoutChildren(Recycler recycler)
        {
            // A zero-size viewport has nothing to fill, so the pass returns early and any pending
            // scroll target is kept for the next pass.
            if (orientationHelper.GetTotalSpace() == 0)
            {
                return;
            }

            StopMotion(MOTION_ALL);

            ResolveShouldLayoutReverse();

            // The anchor is cleared and LayoutFromEnd is set before UpdateAnchorInfoForLayout,
            // which reads that flag to choose between the padded start and the padded end as the
            // anchor coordinate.
            anchorInfo.Reset();
            anchorInfo.LayoutFromEnd = shouldReverseLayout;

            UpdateAnchorInfoForLayout(recycler, anchorInfo);
            FluxLogger.FatalP("AnchorInfo00 %d1, %d2 %d3 mCoordinate: %d4 LayoutFromEnd:%d5", anchorInfo.GroupIndex, anchorInfo.ItemIndex, anchorInfo.ItemType, (int)anchorInfo.Coordinate, Convert.ToInt32(anchorInfo.LayoutFromEnd));
            // Stored so the next pass can tell whether the direction flipped and mirror the anchor
            // coordinate across the viewport (see UpdateAnchorFromChildren).
            prevReverseLayout = shouldReverseLayout;
            layoutState.ApplyPosition = true;

            // LayoutChildren writes two values through these refs and CorrectChildren takes them
            // right after; nothing else reads them.
            float dump1 = 0, dump2 = 0;
            LayoutChildren(recycler, ref dump1, ref dump2);
            CorrectChildren(recycler, dump1, dump2, true);

            OnLayoutCompleted();

            // AttachedTitle is optional; when present it is re-attached to the title-attach item
            // and the focused item after every full layout.
            AttachedTitle?.AttachTo(GetTitleAttachItem(), GetFocusedItem(), GetBridge(), info, false);
        }

        /// <summary>
        /// A request along the locked axis returns 0, meaning nothing scrolled; otherwise the
        /// shared ScrollBy moves the children and its result is returned.
        /// </summary>
        public override float ScrollHorizontallyBy(float dx, Recycler recycler, bool immediate, bool bRecycle)
        {
            if (orientation == VERTICAL)
            {
                return 0;
            }

            return ScrollBy(dx, recycler, immediate, bRecycle);
        }

        public override float ScrollVerticallyBy(float dy, Recycler recycler, bool immediate, bool bRecycle)
        {
            if (orientation == HORIZONTAL)
            {
                return 0;
            }

            return ScrollBy(dy, recycler, immediate, bRecycle);
        }

        /// <summary>
        /// The four finders share FindOneVisibleItem. The "first" variants scan forward from child
        /// 0 and the "last" variants scan backward from the last child. completelyVisible chooses
        /// between full and partial visibility.
        /// </summary>
        public override ScrollableItem FindFirstVisibleItem()
        {
            return FindOneVisibleItem(0, GetChildCount(), false);
        }

        public override ScrollableItem FindFirstCompleteVisibleItem()
        {
            return FindOneVisibleItem(0, GetChildCount(), true);
        }

        public override ScrollableItem FindLastVisibleItem()
        {
            return FindOneVisibleItem(GetChildCount() - 1, -1, false);
        }

        public override ScrollableItem FindLastCompleteVisibleItem()
        {
            return FindOneVisibleItem(GetChildCount() - 1, -1, true);
        }

        /// <summary>
        /// INVALID_OFFSET tells UpdateAnchorFromPendingData to pin the target at the padded start,
        /// or at the padded end when laying out from the end.
        /// </summary>
        public override void ScrollToPosition(int groupIndex, int itemIndex)
        {
            ScrollToPositionWithOffset(groupIndex, itemIndex, INVALID_OFFSET);
        }

        /// <summary>
        /// With flagAni and a recycler, an item that is already loaded is scrolled into place
        /// straight away. In every other case, including a target that is not loaded, the target is
        /// stored as pending and placed by the next relayout.
        /// </summary>
        public override void ScrollToPositionWithOffset(int groupIndex, int itemIndex, int offset, Recycler recycler = null,  bool flagAni = false)
        {
            if (flagAni && recycler != null)
            {
                ScrollableItem targetItem = GetLoadedItem(groupIndex, itemIndex);
                if (targetItem != null)
                {
                    ResetItems();
                    // lastPos starts at child 0's leading edge (its end when reversed) and is
                    // passed by reference to CalculateChildrenRect, which recomputes rects around
                    // the focused index before the target's Rect is read.
                    float lastPos = shouldReverseLayout ? orientationHelper.GetItemStart(GetChildAt(0)) : orientationHelper.GetItemEnd(GetChildAt(0));
                    CalculateChildrenRect(info.FocusGroupIndex, info.FocusItemIndex, ref lastPos);
                    if (orientation == HORIZONTAL)
                    {
                        if (!shouldReverseLayout)
                        {
                            // The scroll distance is the requested offset minus the item's current
                            // left edge: offset 100 with Rect.X 340 scrolls by -240, so the item
                            // lands at 100.
                            ScrollHorizontallyBy(offset - targetItem.Rect.X, recycler,false, true);
                        }
                        else
                        {
                            // Reversed layouts measure the offset from the viewport end, so the
                            // target right edge is GetEnd() - offset: end 1920, offset 100 and
                            // right edge 1500 give a scroll of 320.
                            ScrollHorizontallyBy(orientationHelper.GetEnd() - offset - targetItem.Rect.Right(), recycler, false,true);
                        }
                    }
                    else
                    {
                        // ResolveShouldLayoutReverse sets the reverse flag only for horizontal
                        // layouts, so only the top edge is used here.
                        ScrollVerticallyBy(offset - targetItem.Rect.Y, recycler, false, true);
                    }
                    return;
                }
            }
            
            // The next OnLayoutChildren reads these three fields through
            // UpdateAnchorFromPendingData, and OnLayoutCompleted clears them afterwards.
            pendingScrollGroupIndex = groupIndex;
            pendingScrollItemIndex = itemIndex;
            pendingScrollPositionOffset = offset;
            RequestRelayout();
        }

        /// <summary>
        /// Runs at the end of every full layout. Clearing the pending target here keeps a one-shot
        /// scroll request from re-anchoring later layouts.
        /// </summary>
        public override void OnLayoutCompleted()
        {
            FluxLogger.FatalP("Reset pendingScroll info, %d1, %d2 %d3", pendingScrollGroupIndex, pendingScrollItemIndex, pendingScrollPositionOffset);
            orientationHelper.OnLayoutComplete();

            pendingScrollGroupIndex = NO_POSITION;
            pendingScrollItemIndex = NO_POSITION;
            pendingScrollPositionOffset = INVALID_OFFSET;
            anchorInfo.Reset();
        }

        /// <summary>
        /// A linear list puts one item in each column, so a group's column count equals its item
        /// count.
        /// </summary>
        public override int GetColumnCount(int groupIndex)
        {
            return GetItemCount(groupIndex);
        }

        /// <summary>
        /// Scrolling is possible only when children exist and they do not all fit, i.e. the first
        /// and last pages are not both showing.
        /// </summary>
        public override bool ComputeScrollable()
        {
            if (GetChildCount() == 0)
            {
                return false;
            }

            if (IsFirstPage() && IsLastPage())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a pixel offset when the page-based scroll bar is on, otherwise a column index.
        /// The pixel case adds the item's layout offset from scrollableLayoutInfo to how far its
        /// start lies before the padded start: layout offset 600, padded start 0 and item start -40
        /// give 640. The column case counts items from (0,0) through the item, minus one, so the
        /// third item of group 0 gives 2.
        /// </summary>
        public override float ComputeScrollOffset(ScrollableItem focusedItem)
        {
            // Falls back to the first visible item when nothing is focused; with no visible item
            // either, the offset is 0.
            ScrollableItem item = focusedItem != null ? focusedItem : FindFirstVisibleItem();
            if (item == null)
            {
                return 0;
            }

            if (PageBasedScrollBarEnabled)
            {
                int offset = scrollableLayoutInfo != null ? scrollableLayoutInfo.GetOffset(item.GroupIndex, item.ItemIndex) : 0;
                return (float)Math.Round((double)(offset + (orientationHelper.GetStartAfterPadding() - orientationHelper.GetItemStart(item))));
            }
            else
            {
                return GetColumnCount(0, 0, item.GroupIndex, item.ItemIndex) - 1;
            }
        }

        /// <summary>
        /// Pairs with ComputeScrollOffset and ComputeScrollExtent. In page mode the range is the
        /// total laid-out pixel size (0 without layout info) and the extent is the viewport size.
        /// Otherwise the range is the total item count across all groups and the extent is a single
        /// column.
        /// </summary>
        public override float ComputeScrollRange()
        {
            if (PageBasedScrollBarEnabled)
            {
                return scrollableLayoutInfo != null ? scrollableLayoutInfo.TotalSpace : 0;
            }
            else
            {
                int columnCount = 0;
                for (int i = 0, count = GetGroupCount(); i < count; i++)
                {
                    columnCount += GetColumnCount(i);
                }

                return columnCount;
            }
        }

        public override float ComputeScrollExtent()
        {
            if (PageBasedScrollBarEnabled)
            {
                return orientationHelper.GetTotalSpace();
            }

            // In column mode the visible extent counts as one column, matching the column-index
            // offset.
            return 1.0f;
        }

        /// <summary>
        /// Inclusive count, so items 2 through 5 give 4. Being virtual, it can be overridden to
        /// count columns differently, and the cross-group overload below goes through it.
        /// </summary>
        protected virtual int GetColumnCount(int groupIndex, int startItemIndex, int endItemIndex)
        {
            return endItemIndex - startItemIndex + 1;
        }

        // total item count between two focus
        private int GetColumnCount(int startGroupIndex, int startItemIndex, int endGroupIndex, int endItemIndex)
        {
            int columnCount = 0;

            // Within one group the inclusive range is counted directly.
            if (startGroupIndex == endGroupIndex)
            {
                columnCount += GetColumnCount(startGroupIndex, startItemIndex, endItemIndex);
                return columnCount;
            }
            
            // Across groups, the count is the tail of the start group, then every whole group
            // strictly between, then the head of the end group up to endItemIndex. With group
            // sizes 5, 3 and 4, going from (0,2) to (2,1) gives 3 + 3 + 2 = 8.
            columnCount += GetColumnCount(startGroupIndex, startItemIndex, GetItemCount(startGroupIndex) - 1);
            for (int i = startGroupIndex + 1; i < endGroupIndex; i++)
            {
                columnCount += GetColumnCount(i);
            }

            columnCount += GetColumnCount(endGroupIndex, 0, endItemIndex);
            return columnCount;
        }

        /// <summary>
        /// True when there are no children, or when child 0 is in group 0 and its leading edge does
        /// not cross the padded start (the padded end when reversed). Edges are compared after
        /// truncating to int, so a start of 16.4 against a padded start of 16.9 counts as 16 &gt;=
        /// 16 and passes.
        /// </summary>
        public override bool IsFirstPage()
        {
            ScrollableItem child = GetChildAt(0);
            if (child == null)
            {
                return true;
            }

            if (child.GroupIndex == 0)
            {
                if (!shouldReverseLayout)
                {
                    if ((int)orientationHelper.GetItemStart(child) >= (int)orientationHelper.GetStartAfterPadding())
                    {
                        return true;
                    }
                }
                else
                {
                    if ((int)orientationHelper.GetItemEnd(child) <= (int)orientationHelper.GetEndAfterPadding())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Mirror of IsFirstPage. The last child must be the final item of the final group, and its
        /// trailing edge (its leading edge when reversed) must not pass the padded end (the padded
        /// start when reversed).
        /// </summary>
        public override bool IsLastPage()
        {
            ScrollableItem child = GetChildAt(GetChildCount() - 1);
            if (child == null)
            {
                return true;
            }

            if (child.GroupIndex == GetGroupCount() - 1 && child.ItemIndex == GetItemCount(child.GroupIndex) - 1)
            {
                if (!shouldReverseLayout)
                {
                    if ((int)orientationHelper.GetItemEnd(child) <= (int)orientationHelper.GetEndAfterPadding())
                    {
                        return true;
                    }
                }
                else
                {
                    if ((int)orientationHelper.GetItemStart(child) >= (int)orientationHelper.GetStartAfterPadding())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Walks children from startIndex toward endIndex (exclusive). It first looks for the
        /// focused child at the given layout indices, then returns the first focusable view or
        /// folder after it in scan order. It returns null when the current item is not among the
        /// children or nothing focusable follows it.
        /// </summary>
        private ScrollableItem NextFocusableItem(int focusGroupIndex, int focusItemIndex, int startIndex, int endIndex)
        {
            bool visited = false;
            // The direction comes from the bounds, so (count-1, -1) scans backward and (0, count)
            // scans forward.
            int step = endIndex > startIndex ? 1 : -1;
            for (int j = startIndex; j != endIndex; j += step)
            {
                ScrollableItem item = GetChildAt(j);
                if (item == null || item.ItemView == null || !item.IsViewOrFolder)
                {
                    continue;
                }

                if (visited)
                {
                    if (((View)item.ItemView).Focusable)
                    {
                        return item;
                    }
                }
                else if (item.LayoutGroupIndex == focusGroupIndex && item.LayoutItemIndex == focusItemIndex && item.ItemView.IsFocused)
                {
                    visited = true;
                }
            }

            return null;
        }

        /// <summary>
        /// Empty hook that ScrollToPositionWithOffset calls before recomputing child rects;
        /// overriding it lets a subclass reset item state there.
        /// </summary>
        internal virtual void ResetItems()
        {
        }

        /// <summary>
        /// Maps the key to a focus direction and scans children from the current item. Up and Left
        /// move toward lower child indices, and Down and Right toward higher ones. The two are
        /// swapped when the layout is reversed, so that Left still means visually left.
        /// </summary>
        internal override ScrollableItem FindNextFocusableItem(ScrollableItem current, Key key)
        {
            if (current == null)
            {
                return null;
            }

            string keyPressedName = key.KeyPressedName;
            // In a vertical list, a wheel event's key name is replaced by the vertical-direction
            // name from TVKeyExtension before it is mapped to a focus direction.
            if (TVKeyExtension.IsWheelEvent(key) && orientation == LinearLayoutManagerinternal.VERTICAL)
            {
                keyPressedName = TVKeyExtension.KeyPressedNameInVerticalDirection(key);
            }

            View.FocusDirection direction = ScrollableUtil.GetFocusDirection(keyPressedName);
            if (direction == View.FocusDirection.Up || direction == View.FocusDirection.Left)
            {
                if (!shouldReverseLayout)
                {
                    return NextFocusableItem(current.GroupIndex, current.ItemIndex, GetChildCount() - 1, -1);
                }
                
                return NextFocusableItem(current.GroupIndex, current.ItemIndex, 0, GetChildCount());
            }

            if (direction == View.FocusDirection.Down || direction == View.FocusDirection.Right)
            {
                if (!shouldReverseLayout)
                {
                    return NextFocusableItem(current.GroupIndex, current.ItemIndex, 0, GetChildCount());
                }

                return NextFocusableItem(current.GroupIndex, current.ItemIndex, GetChildCount() - 1, -1);
            }

            return null;
        }

        /// <summary>
        /// Editing-mode move. diff is the step the key implies, with its sign depending on the
        /// reverse flag. The move is refused unless the target index lies inside [editItemIndex1,
        /// editItemIndex2] and that range spans more than one index. With range 2..6, focused item
        /// 6 and diff +1, the target is 7, so nothing moves and false is returned.
        /// </summary>
        internal override bool MoveItem(ScrollableItem focusedItem, string keyPressedName, Recycler recycler, ScrollableBaseInternal.ArrowManager arrowManager)
        {
            if (focusedItem == null)
            {
                return false;
            }

            int diff = ScrollableUtil.GetDiffByKeyName(keyPressedName, shouldReverseLayout);
            int toItemIndex = focusedItem.ItemIndex + diff;
            if (arrowManager.editItemIndex1 == arrowManager.editItemIndex2
                || toItemIndex < arrowManager.editItemIndex1
                || toItemIndex > arrowManager.editItemIndex2)
            {
                return false;
            }

            // The arrows are updated before the move, and editToItemIndex accumulates the total
            // displacement across repeated moves.
            arrowManager.UpdateMovingArrows(focusedItem, toItemIndex, GetItemCount(focusedItem.GroupIndex), shouldReverseLayout);
            MoveItem(focusedItem.GroupIndex, focusedItem.ItemIndex, toItemIndex, recycler);
            arrowManager.editToItemIndex += diff;
            return true;
        }

        /// <summary>
        /// Moves the child at fromIndex to toIndex within one group and animates the shift. Old
        /// drawn positions are recorded and the item indices are renumbered. The children are then
        /// scrapped and refilled from child 0's position and their rects recomputed. Finally either
        /// the changed positions animate, or, if the moved item needs scrolling, the list scrolls
        /// instead.
        /// </summary>
        internal override void MoveItem(int groupIndex, int fromIndex, int toIndex, Recycler recycler)
        {
            StopMotion(MOTION_ALL);
            if (swapItemAni == null)
            {
                swapItemAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
            }

            ScrollableItem fromItem = null;
            int lastIndex = -1;
            int iteratorLimitIndex = -1;
            // Scanning runs toward the target, forward when moving to a higher index and backward
            // otherwise, so fromItem is met before the target child. Moving 2 to 5 scans 0, 1, 2,
            // and so on, and the child with layout index 5 stops the loop as iteratorLimitIndex.
            int iterationStep = toIndex > fromIndex ? 1 : -1;
            int iteratorIndex = toIndex > fromIndex ? 0 : GetChildCount() - 1;
            int iteratorEstimateLimit = toIndex > fromIndex ? GetChildCount() : -1;
            for (int i = iteratorIndex; i != iteratorEstimateLimit; i += iterationStep)
            {
                ScrollableItem item = GetChildAt(i);
                if (item == null || item.ItemView == null || item.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW) continue;
                if (item.LayoutGroupIndex == groupIndex)
                {
                    if (item.LayoutItemIndex == fromIndex)
                    {
                        lastIndex = i;
                        fromItem = GetChildAt(i);
                    }
                    else if (item.LayoutItemIndex == toIndex)
                    {
                        iteratorLimitIndex = i;
                        break;
                    }
                }
            }
            
            if (fromItem == null)
            {
                FluxLogger.FatalP("Can't find fromIndex(%d1)'s Item", fromIndex);
                return;
            }

            // When the target is not laid out, the items up to the last scanned child are shifted.
            if (iteratorLimitIndex == -1)
            {
                // With 8 children, a forward move sets the limit to 8 - 1 = 7, and a backward move
                // sets it to -1 + 1 = 0.
                iteratorLimitIndex = iteratorEstimateLimit - iterationStep;
            }

            // Keyed by view, each entry holds the child's drawn position (rect origin plus
            // padding) before the move, so after the refill only children whose position changed
            // are animated.
            Dictionary<View, Rect> childInfo = new Dictionary<View, Rect>();
            int childCount = GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                childInfo[child.ItemView] = new Rect(child.Rect.X + child.Padding.Left, child.Rect.Y + child.Padding.Top, child.Rect.Width, child.Rect.Height);
            }

            // The layout state is reset to lay out from child 0's current leading edge toward the
            // list end, with no extra or available space, so FillWithEndItem below starts where
            // child 0 now sits.
            ScrollableItem firstChild01 = GetChildAt(0);
            layoutState.Extra = 0;
            layoutState.Available = 0;
            layoutState.ScrollingOffset = 0;
            layoutState.LayoutDirection = !shouldReverseLayout ? LayoutState.LAYOUT_END : LayoutState.LAYOUT_START;
            layoutState.ItemDirection = LayoutState.ITEM_DIRECTION_TAIL;
            layoutState.CurrentGroupIndex = firstChild01.GroupIndex;
            layoutState.CurrentItemIndex = firstChild01.ItemIndex;
            layoutState.CurrentItemType = (int)firstChild01.ItemType;
            layoutState.Offset = !shouldReverseLayout ? orientationHelper.GetItemStart(firstChild01) : orientationHelper.GetItemEnd(firstChild01);
            layoutState.ShouldOffsetGap = false;

            // The current last child's group, item and type are captured before scrapping, because
            // FillWithEndItem is told to stop at that same item.
            ScrollableItem lastInvisibleChild = GetChildAt(childCount - 1);
            int lastInvisibleChildGroupIndex = lastInvisibleChild.GroupIndex;
            int lastInvisibleChildItemIndex = lastInvisibleChild.ItemIndex;

            // notify change
            fromItem.OffsetItemIndex(toIndex - fromIndex, true);
            // Each child from the target back to, but not including, fromItem's slot shifts one
            // step toward fromIndex. Moving 2 to 5 turns items 3, 4 and 5 into 2, 3 and 4, while
            // the moved item becomes 5.
            for (int i = iteratorLimitIndex; i != lastIndex; i -= iterationStep)
            {
                ScrollableItem target = GetChildAt(i);
                if (target == null || target.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW || target.LayoutGroupIndex != groupIndex)
                {
                    continue;
                }

                target.OffsetItemIndex(-iterationStep, true);
            }

            info.SetFocusedIndex(groupIndex, toIndex);

            layoutState.ApplyPosition = false;
            ScrapAttachedViews(recycler);
            FillWithEndItem(recycler, layoutState, lastInvisibleChildGroupIndex, lastInvisibleChildItemIndex, (int)lastInvisibleChild.ItemType);

            float pos = layoutState.Offset;
            if (shouldReverseLayout)
            {
                CalculateOffesetChildRectRtL(pos);
            }
            else
            {
                CalculateOffesetChildRectLtR(pos);
            }

            // Raised above its siblings so the moved item is drawn over the neighbours sliding
            // past it.
            fromItem?.ItemView.RaiseToTop();
            
            ScrollableItem targetChild = fromItem;
            // When GetChildOnScreenScrollAmount reports a non-zero amount on the layout axis, the
            // list scrolls by that amount instead of animating the children one by one.
            Vector2 scrollAmount = GetChildOnScreenScrollAmount(targetChild);
            if (orientation == HORIZONTAL)
            {
                if (scrollAmount.X == 0)
                {
                    swapItemAni.Clear();
                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem child = GetChildAt(i);
                        if (child == null || child.ItemView == null)
                        {
                            continue;
                        }

                        if (childInfo[child.ItemView].X != child.Rect.X + child.Padding.Left)
                        {
                            // In editing mode the moved item itself is not animated; only the
                            // neighbours whose position changed slide.
                            if (info.EditingMode && child == fromItem)
                            {
                                continue;
                            }
                            swapItemAni.AnimateTo(child.ItemView, "PositionX", child.Rect.X + child.Padding.Left);
                        }
                    }
                    swapItemAni.Play();
                }
                else
                {
                    ScrollBy(scrollAmount.X, recycler, false, false);
                }
            }
            else
            {
                if (scrollAmount.Y == 0)
                {
                    swapItemAni.Clear();
                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem child = GetChildAt(i);
                        if (child == null || child.ItemView== null)
                        {
                            continue;
                        }

                        if (childInfo[child.ItemView].Y != child.Rect.Y + child.Padding.Top)
                        {
                            if (info.EditingMode && child == fromItem)
                            {
                                continue;
                            }
                            swapItemAni.AnimateTo(child.ItemView, "PositionY", child.Rect.Y + child.Padding.Top);
                        }
                    }
                    swapItemAni.Play();
                }
                else
                {
                    ScrollBy(scrollAmount.Y, recycler, false, false);
                }
            }

            childInfo.Clear();
        }

        /// <summary>
        /// Recycles children from both ends with zero extra space, then clears the recycled view
        /// pool if the recycler has one.
        /// </summary>
        internal override void RecycleViews(Recycler recycler)
        {
            RecycleViewsFromStart(recycler, 0, true);
            RecycleViewsFromEnd(recycler, 0, true);
            recycler.GetRecycledViewPool()?.Clear();
        }

        /// <summary>
        /// Returns the first child, scanning from startIndex toward endIndex (exclusive), that is a
        /// view or folder and passes IsItemVisible, or null if none does. With no children, the
        /// bounds (0, 0) or (-1, -1) skip the loop entirely.
        /// </summary>
        private ScrollableItem FindOneVisibleItem(int startIndex, int endIndex, bool completelyVisible)
        {
            int step = endIndex > startIndex ? 1 : -1;
            for (int index = startIndex; index != endIndex; index += step)
            {
                ScrollableItem item = GetChildAt(index);
                if (!item.IsViewOrFolder)
                {
                    continue;
                }
                if (IsItemVisible(item, completelyVisible))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Visibility is judged against the viewport widened by its margins, from -startMargin to
        /// end + endMargin. Complete visibility needs both edges inside that span; partial
        /// visibility needs only an overlap. With start margin 0 and end 1920, an item spanning
        /// -50..200 is partly but not completely visible.
        /// </summary>
        public override bool IsItemVisible(ScrollableItem item, bool completelyVisible)
        {
            if (item == null)
            {
                return false;
            }
            float start = -orientationHelper.GetStartMargin();
            float end = orientationHelper.GetEnd() + orientationHelper.GetEndMargin();
            if (completelyVisible)
            {
                return !(orientationHelper.GetItemStart(item) < start) && !(orientationHelper.GetItemEnd(item) > end);
            }

            return !(orientationHelper.GetItemEnd(item) < start) && !(orientationHelper.GetItemStart(item) > end);
        }

        /// <summary>
        /// Fills up to one viewport of new children on the key's side, then returns the edge child
        /// there only if it still extends past the padded edge. It returns null with no children,
        /// for keys off the layout axis, or while a bounce-back animation is playing.
        /// </summary>
        internal override ScrollableItem OnFocusSearchFailed(Component focused, Key key, Recycler recycler)
        {
            if (GetChildCount() == 0)
            {
                return null;
            }

            int layoutDir = ConvertKeyDirectionToLayoutDirection(key);
            if (layoutDir == LayoutState.INVALID_LAYOUT)
            {
                return null;
            }

            if (bounceBackAni != null && bounceBackAni.State == FluxAnimationPlayer.States.Playing)
            {
                return null;
            }

            StopMotion(MOTION_ALL);

            float available = orientationHelper.GetTotalSpace();
            UpdateLayoutState(layoutDir, available, false);
            layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
            Fill(recycler, layoutState);

            ScrollableItem item;
            if (layoutDir == LayoutState.LAYOUT_START)
            {
                item = GetChildClosestToStart();
                // Nothing is returned when the first child already starts at or after the padded
                // start.
                if (item == null || (int)orientationHelper.GetItemStart(item) >= (int)orientationHelper.GetStartAfterPadding())
                {
                    return null;
                }
            }
            else
            {
                item = GetChildClosestToEnd();
                // On the end side, nothing is returned for a trailing item divider that ends
                // within end plus end margin, or for any last child ending within the padded end.
                if (item == null || (item.ItemType == ScrollableItem.Type.TYPE_ITEM_DIVIDER && (int)orientationHelper.GetItemEnd(item) <= (int)(orientationHelper.GetEnd() + orientationHelper.GetEndMargin()))
                    || (int)orientationHelper.GetItemEnd(item) <= (int)orientationHelper.GetEndAfterPadding())
                {
                    return null;
                }
            }
            
            return item;
        }

        /// <summary>
        /// Runs when the insert animation finishes or StopMotion cuts it short. It reports
        /// ItemInserted with param holding the inserted item's group and item index followed by 1
        /// and -1, using -1 for both indices when insertingItem is null.
        /// </summary>
        private void OnInsertItemAniFinished(object sender, EventArgs e)
        {
            ScrollableBase.ListEventArgs eventArgs = new ScrollableBase.ListEventArgs()
            {
                EventType = ScrollableBase.ListEventType.ItemInserted,
                param = new int[] {insertingItem?.GroupIndex ?? -1, insertingItem?.ItemIndex ?? -1, 1, -1}
            };
            NotifyListEvent(eventArgs);
            insertingItem = null;
        }

        /// <summary>
        /// Final step of a delete, reached from the animation's Finished event or from StopMotion.
        /// It clears deletingItem, destroys every view queued in pendingDeleteItems, moves focus to
        /// the item chosen by MoveFocusAfterDelete, clears the animation and reports ItemDeleted.
        /// </summary>
        private void OnDeleteItemAniFinished(object sender, EventArgs e)
        {
            FluxLogger.InfoP("Deleted item: %d1,%d2", deletingItem?.GroupIndex ?? -1, deletingItem?.ItemIndex ?? -1);
            ScrollableBase.ListEventArgs eventArgs = new ScrollableBase.ListEventArgs()
            {
                EventType = ScrollableBase.ListEventType.ItemDeleted,
                param = new int[] { deletingItem?.GroupIndex ?? -1, deletingItem?.ItemIndex ?? -1, 1, -1 }
            };
            // When the deleted item was not focused, the provisional Focused state on
            // pendingFocusItem is reverted and no focus move happens. A null deletingItem makes
            // this comparison null rather than false, so in that case the pending focus is kept.
            if (deletingItem?.CurrentState.Contains(StateUtility.Focused) == false)
            {
                // revert the focus state
                if (pendingFocusItem != null)
                {
                    pendingFocusItem.CurrentState = StateUtility.Normal;
                }

                pendingFocusItem = null;
            }

            deletingItem = null;
            for (int i = 0; i < pendingDeleteItems.Count; i++)
            {
                DestroyView(pendingDeleteItems[i]);
            }

            pendingDeleteItems.Clear();
            if (pendingFocusItem != null)
            {
                FocusManager.Instance.SetCurrentFocusView(pendingFocusItem.ItemView);
                pendingFocusItem = null;
            }
            deleteItemAni.Clear();
            NotifyListEvent(eventArgs);
        }

        /// <summary>
        /// Ends the named animation at its final state, or all of them for MOTION_ALL, then defers
        /// to the base. The insert, delete and group-folding animations also run their finished
        /// handlers directly so their bookkeeping completes; the others are only reset. A specific
        /// motion returns right after its own block, so the base is reached only for MOTION_ALL or
        /// a name not handled here.
        /// </summary>
        internal override void StopMotion(string motion)
        {
            bool checkAll = false;
            if (motion == MOTION_ALL)
            {
                checkAll = true;
            }

            if (checkAll || motion == MOTION_INSERT)
            {
                if (insertItemAni?.State == FluxAnimationPlayer.States.Playing)
                {
                    insertItemAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                    OnInsertItemAniFinished(null, null);
                }

                if (!checkAll)
                {
                    return;
                }
            }

            if (checkAll || motion == MOTION_DELETE)
            {
                if (deleteItemAni?.State == FluxAnimationPlayer.States.Playing)
                {
                    deleteItemAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                    OnDeleteItemAniFinished(null, null);
                }

                if (!checkAll)
                {
                    return;
                }
            }

            if (checkAll || motion == MOTION_BOUNCEBACK)
            {
                bounceBackAni?.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                if (!checkAll)
                {
                    return;
                }
            }

            if (checkAll || motion == MOTION_FOCUSMOVE)
            {
                pushBackAni?.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                if (groupFoldingAni?.State == FluxAnimationPlayer.States.Playing)
                {
                    groupFoldingAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                    OnGroupFoldingAniFinished(null, null);
                }

                if (!checkAll)
                {
                    return;
                }
            }

            if (checkAll || motion == MOTION_SWAPITEM)
            {
                swapItemAni?.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                if (!checkAll)
                {
                    return;
                }
            }

            if (checkAll || motion == MOTION_SIZECHANGED)
            {
                sizeChangeAni?.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                if (!checkAll)
                {
                    return;
                }
            }

            base.StopMotion(motion);
        }

        /// <summary>
        /// Inserts one child at (groupIndex, itemIndex) and animates it in, always returning true.
        /// Existing children are renumbered and their drawn positions recorded. Then the anchor is
        /// set, the list is laid out, and the new child is found and focused. The rects shift if it
        /// needs scrolling, and finally moved children slide while the new child fades in.
        /// </summary>
        internal override bool InsertItem(int groupIndex, int itemIndex, Recycler recycler)
        {
            StopMotion(MOTION_ALL);
            if (insertItemAni == null)
            {
                insertItemAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
                insertItemAni.Finished += OnInsertItemAniFinished;
            }

            Dictionary<View, Rect> childInfo = new Dictionary<View, Rect>();
            int childCount = GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                // Inserting at 3 turns items 3 and 4 into 4 and 5, which frees index 3 for the new
                // item before layout.
                if (child.GroupIndex == groupIndex && child.ItemIndex >= itemIndex)
                {
                    child.OffsetItemIndex(1, true);
                }
                childInfo[child.ItemView] = new Rect(child.Rect.X + child.Padding.Left, child.Rect.Y + child.Padding.Top, child.Rect.Width, child.Rect.Height);
            }

            anchorInfo.Reset();
            // Without fixed-focus scrolling, the layout is anchored on the first visible item at
            // its current edge so visible content stays put. With it, the new item is anchored at
            // the padded start, or at the padded end when reversed.
            if (!FixedFocusScrollEnabled)
            {
                ScrollableItem firstVisibleItem = FindFirstVisibleItem();
                if (firstVisibleItem != null)
                {
                    anchorInfo.GroupIndex = firstVisibleItem.LayoutGroupIndex;
                    anchorInfo.ItemIndex = firstVisibleItem.LayoutItemIndex;
                    anchorInfo.ItemType = (int)firstVisibleItem.ItemType;
                    if (shouldReverseLayout)
                    {
                        anchorInfo.Coordinate = orientationHelper.GetItemEnd(firstVisibleItem);
                    }
                    else
                    {
                        anchorInfo.Coordinate = orientationHelper.GetItemStart(firstVisibleItem);
                    }
                }
            }
            else
            {
                anchorInfo.GroupIndex = groupIndex;
                anchorInfo.ItemIndex = itemIndex;
                anchorInfo.ItemType = (int)ScrollableItem.Type.TYPE_ITEM_VIEW;
                if (shouldReverseLayout)
                {
                    anchorInfo.Coordinate = orientationHelper.GetEndAfterPadding();
                }
                else
                {
                    anchorInfo.Coordinate = orientationHelper.GetStartAfterPadding();
                }
            }
            layoutState.ApplyPosition = false;

            info.SetPendingFocusIndex(groupIndex, itemIndex);
            float dump1 = 0, dump2 = 0;
            LayoutChildren(recycler, ref dump1, ref dump2);

            // notify change
            childCount = GetChildCount();
            // Searches the relaid children for the new item by layout indices; the first matching
            // view or folder becomes insertingItem, is marked Focused and receives focus.
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem c = GetChildAt(i);
                if (c == null || c.ItemView == null)
                {
                    continue;
                }
                if (c.LayoutGroupIndex == groupIndex && c.LayoutItemIndex == itemIndex && c.IsViewOrFolder)
                {
                    insertingItem = c;
                    c.CurrentState = StateUtility.Focused;
                    FocusManager.Instance.SetCurrentFocusView(c.ItemView);
                    break;
                }
            }

            // The scroll amount on the layout axis, when non-zero, shifts every child rect by that
            // amount before the animation targets are read.
            Vector2 scrollAmount = GetChildOnScreenScrollAmount(insertingItem);
            float pos = orientation == HORIZONTAL ? scrollAmount.X : scrollAmount.Y;
            if (!pos.Equals(0))
            {
                OffsetChildrenRect(pos);
            }

            insertItemAni.Clear();
            ConfigureInsertAnimation(recycler, childCount, childInfo);
            insertItemAni.Play();

            childInfo.Clear();
            // Scraps left over from LayoutChildren are removed and recycled only after the
            // animation has been configured.
            RemoveAndRecycleScraps();
            return true;
        }

        /// <summary>
        /// The inserted child is placed at its final position fully transparent and fades in with a
        /// duration argument of 300. Every child whose drawn position differs from the recorded
        /// one, or that has no entry in childInfo, moves to its new position, so the inserted child
        /// gets a position animation too.
        /// </summary>
        private void ConfigureInsertAnimation(Recycler recycler, int childCount, Dictionary<View, Rect> childInfo)
        {
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                if (child == insertingItem)
                {
                    ((View)child.ItemView).Opacity = 0.0f;
                    child.ItemView.PositionX = child.Rect.X + child.Padding.Left;
                    child.ItemView.PositionY = child.Rect.Y + child.Padding.Top;

                    insertItemAni.AnimateTo(child.ItemView, MotionTypes.FadeIn_01, 300);
                }
                
                if (!(childInfo.ContainsKey(child.ItemView) && childInfo[child.ItemView].X == child.Rect.X + child.Padding.Left &&
                      childInfo[child.ItemView].Y == child.Rect.Y + child.Padding.Top))
                {
                    animationPosition.X = child.Rect.X + child.Padding.Left;
                    animationPosition.Y = child.Rect.Y + child.Padding.Top;
                    insertItemAni.AnimateTo(child.ItemView, "Position", animationPosition);
                }
            }
        }

        /// <summary>
        /// Deletes one item with animation and returns true; a null item returns true at once.
        /// FindDeleteItemIndex queues the children to remove and renumbers later items. The size of
        /// the queued children is then filled in with new children, and positions are recorded
        /// before focus or rects change. Views are destroyed only when the animation finishes.
        /// </summary>
        internal override bool DeleteItem(ScrollableItem deleteItem, Recycler recycler)
        {
            if (deleteItem == null)
            {
                return true;
            }

            StopMotion(MOTION_ALL);
            if (deleteItemAni == null)
            {
                deleteItemAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
                deleteItemAni.Finished += OnDeleteItemAniFinished;
            }

            deletingItem = deleteItem;
            int deleteChildIndex = FindDeleteItemIndex(deleteItem);

            float calcaulatedDeletedSize = 0;
            // Each queued child adds its size plus the gap after it: item spacing for items and
            // item dividers, GroupLayoutGap for group dividers, and TitleGap for group titles in
            // vertical lists only. One 200-pixel item with spacing 20 adds 220.
            for (int i=0; i< pendingDeleteItems.Count; i++)
            {
                var child = pendingDeleteItems[i];
                if (child.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW || child.ItemType == ScrollableItem.Type.TYPE_ITEM_DIVIDER)
                {
                    calcaulatedDeletedSize += orientationHelper.GetItemMeasurement(pendingDeleteItems[i]) + orientationHelper.GetItemSpacing();
                }
                else if (child.ItemType == ScrollableItem.Type.TYPE_GROUP_DIVIDER)
                {
                    calcaulatedDeletedSize += orientationHelper.GetItemMeasurement(pendingDeleteItems[i]) + GroupLayoutGap;
                }
                else if (child.ItemType == ScrollableItem.Type.TYPE_GROUP_TITLE)
                {
                    if (orientation == VERTICAL)
                    {
                        calcaulatedDeletedSize += orientationHelper.GetItemMeasurement(pendingDeleteItems[i]) + TitleGap;
                    }
                }
            }

            int childCount;
            // That many pixels of new children are filled on the trailing side, or the start side
            // when reversed, so the space freed by the deletion has content behind it.
            if (!shouldReverseLayout)
            {
                int layoutDir = LayoutState.LAYOUT_END;
                UpdateLayoutState(layoutDir, calcaulatedDeletedSize, false);
                layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
                FluxLogger.FatalP("CurrentIndex :%d1 %d2", layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex);
                layoutState.ApplyPosition = true;
                Fill(recycler, layoutState);

                childCount = GetChildCount();
            }
            else
            {
                int layoutDir = LayoutState.LAYOUT_START;

                UpdateLayoutState(layoutDir, calcaulatedDeletedSize, false);
                layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
                FluxLogger.FatalP("CurrentIndex :%d1 %d2", layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex);
                layoutState.ApplyPosition = true;
                Fill(recycler, layoutState);

                childCount = GetChildCount();
            }

            Dictionary<View, Rect> childInfo = new Dictionary<View, Rect>();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }
                childInfo[child.ItemView] = new Rect(child.Rect.X + child.Padding.Left, child.Rect.Y + child.Padding.Top, child.Rect.Width, child.Rect.Height);
            }

            // If the deleted item held focus, a new focus target is chosen and all remaining
            // children are relaid out from child 0. Otherwise only the children past the queued
            // ones shift by the deleted size: toward the start, or toward the end when reversed.
            if (((View)deleteItem.ItemView).HasFocus())
            {
                MoveFocusAfterDelete(childCount, deleteChildIndex);
                LayoutNoDeleteItem(childCount);
            }
            else
            {
                // Starts past the deleted child index by the number of queued children.
                int i = deleteChildIndex + pendingDeleteItems.Count;
                for (; i < childCount; i++)
                {
                    ScrollableItem child = GetChildAt(i);
                    if (child == null)
                    {
                        continue;
                    }

                    orientationHelper.OffsetChildRect(child, shouldReverseLayout ? calcaulatedDeletedSize : -calcaulatedDeletedSize);
                }
            }

            deleteItemAni.Clear();
            ConfigureDeleteAnimation(recycler, childCount, childInfo);
            deleteItemAni.Play();
            return true;
        }

        /// <summary>
        /// Every queued child gets disappear and fade-out motions. With more than one child,
        /// LayoutPendingDeleteItem realigns the rest, and each child whose drawn position on the
        /// layout axis changed moves there with timing arguments 150 and 150 +
        /// Constant.DURATION_BASIC_01.
        /// </summary>
        private void ConfigureDeleteAnimation(Recycler recycler, int childCount, Dictionary<View, Rect> childInfo)
        {

          for (int i = 0; i < pendingDeleteItems.Count; i++)
            {
                ScrollableItem child = pendingDeleteItems[i];
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                deleteItemAni.AnimateTo(child.ItemView, MotionTypes.Disappear_01);
                deleteItemAni.AnimateTo(child.ItemView, MotionTypes.FadeOut_01);
            }

            // With one child or none, there is nothing left to realign or slide.
            if (childCount <= 1) {
                return;
            }

            childCount = LayoutPendingDeleteItem(recycler, childCount);
            for (int i = 0; i < childCount; i++) {
                ScrollableItem child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                if (orientation == HORIZONTAL)
                {
                    if (!(childInfo.ContainsKey(child.ItemView) &&
                      childInfo[child.ItemView].X == child.Rect.X + child.Padding.Left))
                    {
                        deleteItemAni.AnimateTo(child.ItemView, "PositionX", child.Rect.X + child.Padding.Left, 150, 150 + Constant.DURATION_BASIC_01);
                    }
                }
                else
                {
                    if (!(childInfo.ContainsKey(child.ItemView) &&
                        childInfo[child.ItemView].Y == child.Rect.Y + child.Padding.Top))
                    {
                        deleteItemAni.AnimateTo(child.ItemView, "PositionY", child.Rect.Y + child.Padding.Top, 150, 150 + Constant.DURATION_BASIC_01);
                    }
                }
            }
        }

        /// <summary>
        /// Pulls content back when the deletion would leave a gap at the trailing edge, and returns
        /// the new child count. Normally the gap is the distance from the last remaining child to
        /// the padded edge. With both fixed-focus scrolling and last-page blank on, it is the
        /// distance that puts the focus target, or the last child, at its fixed position. That
        /// amount is filled from the opposite side and every child is shifted by it.
        /// </summary>
        private int LayoutPendingDeleteItem(Recycler recycler, int childCount)
        {
            ScrollableItem lastChild = GetChildAt(childCount - 1);
            // If the last child is queued for deletion, the reference moves back by the number of
            // queued children.
            if (pendingDeleteItems.Contains(lastChild))
            {
                lastChild = GetChildAt(childCount - 1 - pendingDeleteItems.Count);
            }

            if (!shouldReverseLayout)
            {
                float endOffset = 0;
                if (!FixedFocusScrollEnabled || !LastPageBlankEnabled)
                {
                    endOffset = orientationHelper.GetEndAfterPadding() - orientationHelper.GetItemEnd(lastChild);
                }
                else
                {
                    ScrollableItem target = pendingFocusItem != null ? pendingFocusItem : lastChild;
                    if (FixedFocusType == FixedFocusTypes.Center)
                    {
                        // Center moves the target's column centre to the viewport centre: padded
                        // range 0..1920 and column 1200..1400 give 960 - 1300 = -340.
                        endOffset = (orientationHelper.GetEndAfterPadding() + orientationHelper.GetStartAfterPadding()) / 2 - (GetColumnMaxEnd(target) + GetColumnMinStart(target)) / 2;
                    }
                    else
                    {
                        // Other fixed-focus types align the target's column start with the padded
                        // start.
                        endOffset = orientationHelper.GetStartAfterPadding() - GetColumnMinStart(target);
                    }
                }

                if (endOffset > 0)
                {
                    UpdateLayoutState(LayoutState.LAYOUT_START, endOffset, false);
                    layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
                    FluxLogger.FatalP("CurrentIndex :%d1 %d2", layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex);
                    Fill(recycler, layoutState);

                    childCount = GetChildCount();
                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem child = GetChildAt(i);
                        orientationHelper.OffsetChildRect(child, endOffset);
                    }

                    // After the shift, if child 0 starts after the padded start (at 100 with
                    // padded start 0, the result is -100), the whole list is moved back so no gap
                    // opens at the start.
                    endOffset = orientationHelper.GetStartAfterPadding() - orientationHelper.GetItemStart(GetChildAt(0));
                    if (endOffset < 0)
                    {
                        for (int i = 0; i < childCount; i++)
                        {
                            ScrollableItem child = GetChildAt(i);
                            orientationHelper.OffsetChildRect(child, endOffset);
                        }
                    }
                }
            }
            else {
                // Reversed mirror: the last child's start is compared with the padded start, and a
                // negative value means a gap on the start side, filled from the end side. Any gap
                // then left between child 0's end and the padded end is closed by shifting
                // everything toward the end.
                float startOffset = 0;
                if (!FixedFocusScrollEnabled || !LastPageBlankEnabled)
                {
                    startOffset = orientationHelper.GetStartAfterPadding() - orientationHelper.GetItemStart(lastChild);
                }
                else
                {
                    ScrollableItem target = pendingFocusItem != null ? pendingFocusItem : lastChild;
                    if (FixedFocusType == FixedFocusTypes.Center)
                    {
                        startOffset = (orientationHelper.GetEndAfterPadding() + orientationHelper.GetStartAfterPadding()) / 2 - (GetColumnMaxEnd(target) + GetColumnMinStart(target)) / 2;
                    }
                    else
                    {
                        startOffset = orientationHelper.GetEndAfterPadding() - GetColumnMaxEnd(target);
                    }
                }

                if (startOffset < 0)
                {
                    UpdateLayoutState(LayoutState.LAYOUT_END, -startOffset, false);
                    layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
                    FluxLogger.FatalP("CurrentIndex :%d1 %d2", layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex);
                    Fill(recycler, layoutState);

                    childCount = GetChildCount();
                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem child = GetChildAt(i);
                        orientationHelper.OffsetChildRect(child, startOffset);
                    }

                    startOffset = orientationHelper.GetEndAfterPadding() - orientationHelper.GetItemEnd(GetChildAt(0));
                    if (startOffset > 0)
                    {
                        for (int i = 0; i < childCount; i++)
                        {
                            ScrollableItem child = GetChildAt(i);
                            orientationHelper.OffsetChildRect(child, startOffset);
                        }
                    }
                }
            }
            return childCount;
        }

        /// <summary>
        /// Recomputes rects for every remaining child, skipping queued ones, packed from child 0's
        /// leading edge with item spacing between neighbours. Padding is reset to zero, except for
        /// a focused child with push-back enabled, which gets half its growth at the focused scale
        /// on each side.
        /// </summary>
        private void LayoutNoDeleteItem(int childCount)
        {
            int direction = 1;
            if (shouldReverseLayout)
            {
                direction = -1;
            }

            float pos = !shouldReverseLayout ? orientationHelper.GetItemStart(GetChildAt(0)) : orientationHelper.GetItemEnd(GetChildAt(0));
            ScrollableItem prev = null;
            for (int k = 0; k < childCount; k++)
            {
                ScrollableItem c = GetChildAt(k);
                if (c == null || c.ItemView == null)
                {
                    continue;
                }
                if (pendingDeleteItems.Contains(c))
                {
                    continue;
                }

                // Spacing goes before every child but the first. In horizontal lists it is also
                // skipped after a TYPE_NONE child, which does not advance the position either.
                if (prev != null && (orientation == VERTICAL || prev.ItemType != ScrollableItem.Type.TYPE_NONE))
                {
                    pos += orientationHelper.GetItemSpacing() * direction;
                }

                c.Padding.Top = c.Padding.Bottom = c.Padding.Right = c.Padding.Left = 0;
                if (orientation == HORIZONTAL)
                {
                    if (PushedBackEnabled && c.CurrentState == StateUtility.Focused)
                    {
                        // Width 200 at a focused scale of 1.1 gives (int)(200 * 0.1 / 2) = 10 on
                        // each side, for a rect width of 220.
                        c.Padding.Right = c.Padding.Left = (int)(c.ItemView.SizeWidth * (GetItemScaleFactorByState(c, StateUtility.Focused).X - 1) / 2);
                    }
                    c.Rect.Width = c.ItemView.SizeWidth + c.Padding.Left + c.Padding.Right;
                    // Reversed layouts grow leftward, so pos marks the rect's right edge and X is
                    // pos minus the width.
                    c.Rect.X = !shouldReverseLayout ? pos : pos - c.Rect.Width;

                    if (c.ItemType != ScrollableItem.Type.TYPE_NONE)
                    {
                        pos += c.Rect.Width * direction;
                    }
                }
                else
                {
                    if (PushedBackEnabled && c.CurrentState == StateUtility.Focused)
                    {
                        c.Padding.Bottom = c.Padding.Top = (int)(c.ItemView.SizeHeight * (GetItemScaleFactorByState(c, StateUtility.Focused).Y - 1) / 2);
                    }
                    c.Rect.Height = c.ItemView.SizeHeight + c.Padding.Top + c.Padding.Bottom;
                    // Vertical rects are placed top-down from pos, each advancing it by the full
                    // rect height including padding.
                    c.Rect.Y = pos;
                    pos += c.Rect.Height;
                }
                prev = c;
            }
        }

        /// <summary>
        /// Chooses the next focus after a focused item is deleted. It first takes the first
        /// focusable child after the queued ones. If there is none, or that child is in the deleted
        /// item's group, it prefers the nearest focusable child before the deleted one, but only
        /// within the same group once a forward candidate exists. The choice is stored in
        /// pendingFocusItem and marked Focused; OnDeleteItemAniFinished performs the actual focus
        /// move.
        /// </summary>
        private void MoveFocusAfterDelete(int childCount, int deleteChildIndex)
        {
            ScrollableItem nextFocus = null;
            // find foward
            for (int i = deleteChildIndex + pendingDeleteItems.Count; i < childCount; i++)
            {
                ScrollableItem child = GetChildAt(i);
                if (child == null || child.ItemView == null)
                {
                    continue;
                }

                if (nextFocus == null && ((View)child.ItemView).Focusable)
                {
                    nextFocus = child;
                    break;
                }
            }

            // find backward
            if(nextFocus==null || nextFocus.GroupIndex == deletingItem.GroupIndex )
            { 
                for (int i = deleteChildIndex - 1; i >= 0; i--)
                {
                    ScrollableItem child = GetChildAt(i);
                    if (child == null || child.ItemView == null)
                    {
                        continue;
                    }

                    if (nextFocus != null && child.GroupIndex != deletingItem.GroupIndex)
                    {
                        break;
                    }

                    if (((View)child.ItemView).Focusable)
                    {
                        nextFocus = child;
                        break;
                    }
                }
            }

            FluxLogger.FatalP("nextFocus :%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, nextFocus?.ItemView.Name);
            pendingFocusItem = nextFocus;
            if (nextFocus != null)
            {
                nextFocus.CurrentState = StateUtility.Focused;
            }
        }

        /// <summary>
        /// Scans children in order and queues in pendingDeleteItems, marking PendingRemove: each
        /// child with the deleted indices, the item divider before it when the deleted item was the
        /// group's last, and every child of the group once it is empty. Later items in the group
        /// are renumbered down by one. Returns the child index of the first queued match or
        /// divider, or -1.
        /// </summary>
        private int FindDeleteItemIndex(ScrollableItem deleteItem)
        {
            int deleteChildIndex = -1;
            int childCount = GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = GetChildAt(i);
                if (child == null)
                {
                    continue;
                }
                if(child.GroupIndex == deleteItem.GroupIndex)
                {
                    if (child.ItemIndex == deleteItem.ItemIndex)
                     {
                        deleteChildIndex = deleteChildIndex == -1 ? i : deleteChildIndex;
                        child.PendingRemove = true;
                        pendingDeleteItems.Add(child);
                        continue;
                    }
                    // assume the items in adapter are chanaged
                    if (child.ItemIndex > deleteItem.ItemIndex)
                    {
                        child.OffsetItemIndex(-1, true);
                    }
                    else if (child.ItemIndex == deleteItem.ItemIndex - 1 && child.ItemType == ScrollableItem.Type.TYPE_ITEM_DIVIDER && deleteItem.ItemIndex == GetItemCount(deleteItem.GroupIndex))
                    {
                        deleteChildIndex = deleteChildIndex == -1 ? i : deleteChildIndex;
                        child.PendingRemove = true;
                        pendingDeleteItems.Add(child);
                        continue;
                    }
                    else if (GetItemCount(deleteItem.GroupIndex) == 0)
                    {
                        child.PendingRemove = true;
                        pendingDeleteItems.Add(child);
                        continue;
                    }
                }
                // Children of later groups end the scan; children of earlier groups are passed
                // over.
                if (child.GroupIndex > deleteItem.GroupIndex) {
                    break;
                }
            }
            return deleteChildIndex;
        }

        /// <summary>
        /// Anchor priority: a pending scroll target, then the focused or first visible child, then
        /// the start of group 0 with no specific item, at the padded start, or the padded end when
        /// laying out from the end.
        /// </summary>
        private void UpdateAnchorInfoForLayout(Recycler recycler, AnchorInfo anchorInfo)
        {
            if (UpdateAnchorFromPendingData(anchorInfo))
            {
                return;
            }

            if (UpdateAnchorFromChildren(recycler, anchorInfo))
            {
                return;
            }

            anchorInfo.GroupIndex = 0;
            anchorInfo.ItemIndex = NO_POSITION;
            anchorInfo.ItemType = (int)ScrollableItem.Type.TYPE_NONE;
            anchorInfo.Coordinate = anchorInfo.LayoutFromEnd ? orientationHelper.GetEndAfterPadding() : orientationHelper.GetStartAfterPadding();
        }

        /// <summary>
        /// Builds the anchor from a pending scroll request, discarding the request if its indices
        /// are invalid. With no explicit offset the target is pinned at the padded edge, and item 0
        /// is anchored as the group with no specific item. An explicit offset counts from the
        /// start, or back from GetEnd() when laying out from the end: end 1920 and offset 100 give
        /// 1820.
        /// </summary>
        private bool UpdateAnchorFromPendingData(AnchorInfo anchorInfo)
        {
            if (pendingScrollGroupIndex == NO_POSITION || pendingScrollItemIndex == NO_POSITION)
            {
                return false;
            }

            if (!IsValidItemIndex(pendingScrollGroupIndex, pendingScrollItemIndex))
            {
                pendingScrollGroupIndex = NO_POSITION;
                pendingScrollItemIndex = NO_POSITION;
                pendingScrollPositionOffset = INVALID_OFFSET;

                return false;
            }

            anchorInfo.GroupIndex = pendingScrollGroupIndex;
            if (pendingScrollPositionOffset == INVALID_OFFSET)
            {
                if (pendingScrollItemIndex == 0)
                {
                    anchorInfo.ItemIndex = NO_POSITION;
                    anchorInfo.ItemType = (int)ScrollableItem.Type.TYPE_NONE;
                }
                else
                {
                    anchorInfo.ItemIndex = pendingScrollItemIndex;
                    anchorInfo.ItemType = (int)ScrollableItem.Type.TYPE_ITEM_VIEW;
                }

                anchorInfo.Coordinate = anchorInfo.LayoutFromEnd ? orientationHelper.GetEndAfterPadding() : orientationHelper.GetStartAfterPadding();
            }
            else
            {
                anchorInfo.ItemIndex = pendingScrollItemIndex;
                anchorInfo.ItemType = (int)ScrollableItem.Type.TYPE_ITEM_VIEW;
                anchorInfo.Coordinate = anchorInfo.LayoutFromEnd ? orientationHelper.GetEnd() - pendingScrollPositionOffset : pendingScrollPositionOffset;
            }

            FluxLogger.InfoP("pending scroll info: %d1,%d2 %d3", pendingScrollGroupIndex, pendingScrollItemIndex, pendingScrollPositionOffset);
            FluxLogger.InfoP("anchor info: %d1,%d2 %d3 %d4", anchorInfo.GroupIndex, anchorInfo.ItemIndex, anchorInfo.ItemType, (int)anchorInfo.Coordinate);
            return true;
        }

        /// <summary>
        /// Anchors on the focused child when it is in the Focused state. Otherwise it uses the
        /// first completely visible child, falling back to the first partly visible one. Returns
        /// false with no children or no candidate.
        /// </summary>
        private bool UpdateAnchorFromChildren(Recycler recycler, AnchorInfo anchorInfo)
        {
            if (GetChildCount() == 0)
            {
                return false;
            }

            ScrollableItem focusedItem = GetFocusedItem();
            if (focusedItem != null && focusedItem.CurrentState == StateUtility.Focused)
            {
                anchorInfo.GroupIndex = focusedItem.LayoutGroupIndex;
                anchorInfo.ItemIndex = focusedItem.LayoutItemIndex;
                anchorInfo.ItemType = (int)focusedItem.ItemType;
                // Without fixed-focus scrolling, or on a last page that may not leave blank space,
                // the focused child keeps its current edge. Otherwise it is placed by the
                // fixed-focus rule in the else branch.
                if (!FixedFocusScrollEnabled || (IsLastPage() && !LastPageBlankEnabled))
                {
                    if (prevReverseLayout)
                    {
                        anchorInfo.Coordinate = orientationHelper.GetItemEnd(focusedItem);
                    }
                    else
                    {
                        anchorInfo.Coordinate = orientationHelper.GetItemStart(focusedItem);
                    }
                    
                    // When the reverse flag changed since the last layout, the coordinate is
                    // mirrored across the viewport: total space 1920 and a start of 300 become
                    // 1620.
                    if (anchorInfo.LayoutFromEnd != prevReverseLayout)
                    {
                        anchorInfo.Coordinate = orientationHelper.GetTotalSpace() - anchorInfo.Coordinate;
                    }

                    // The focused child's on-screen scroll amount on the layout axis is added, so
                    // the new layout already includes the shift GetChildOnScreenScrollAmount
                    // reports.
                    Vector2 scrollAmount = GetChildOnScreenScrollAmount(focusedItem);
                    float pos = orientation == HORIZONTAL ? scrollAmount.X : scrollAmount.Y;
                    anchorInfo.Coordinate += pos;

                    FluxLogger.InfoP("anchorChild:[%d1] %s1 %d2,%d3 scrollAmount:%d4,%d5",
                        (uint)(focusedItem != null ? (int)((View)focusedItem.ItemView).ID : 0),
                        focusedItem?.GroupIndex ?? -1,
                        focusedItem?.ItemIndex ?? -1,
                        (int)scrollAmount.X,
                        (int)scrollAmount.Y,
                        focusedItem?.ItemView.Name);
                    FluxLogger.InfoP("anchorInfo:%d1,%d2 %d3 %d4", anchorInfo.GroupIndex, anchorInfo.ItemIndex, anchorInfo.ItemType, (int)anchorInfo.Coordinate);
                }
                else
                {
                    // Center keeps the child's current edge. Other fixed-focus types put it
                    // FixedFocusOffset in from the padded start, or from the padded end when
                    // reversed: padded start 60 and offset 200 give 260.
                    if (FixedFocusType == FixedFocusTypes.Center)
                    {
                        if (shouldReverseLayout)
                        {
                            anchorInfo.Coordinate = orientationHelper.GetItemEnd(focusedItem);
                        }
                        else
                        {
                            anchorInfo.Coordinate = orientationHelper.GetItemStart(focusedItem);
                        }
                    }
                    else
                    {
                        if (shouldReverseLayout)
                        {
                            anchorInfo.Coordinate = orientationHelper.GetEndAfterPadding() - FixedFocusOffset;
                        }
                        else
                        {
                            anchorInfo.Coordinate = orientationHelper.GetStartAfterPadding() + FixedFocusOffset;
                        }
                    }

                    FluxLogger.InfoP("anchorChild:[%d1] %s1 %d2,%d3 SizeWidth: %d4 FixedFocusOffset:%d5 ",
                        (uint)(focusedItem != null ? (int)((View)focusedItem.ItemView).ID : 0),
                        focusedItem?.GroupIndex ?? -1,
                        focusedItem?.ItemIndex ?? -1,
                        (int)(focusedItem?.ItemView?.SizeWidth ?? 0), FixedFocusOffset,
                        focusedItem?.ItemView.Name);
                    FluxLogger.InfoP("anchorInfo:%d1,%d2 %d3 %d4", anchorInfo.GroupIndex, anchorInfo.ItemIndex, anchorInfo.ItemType, (int)anchorInfo.Coordinate);
                }
                return true;
            }

            ScrollableItem refChild = FindFirstCompleteVisibleItem();
            if (refChild == null)
            {
                refChild = FindFirstVisibleItem();
            }

            if (refChild != null)
            {
                anchorInfo.GroupIndex = refChild.LayoutGroupIndex;
                // A negative item index is anchored as item 0; otherwise the child's layout index
                // is used.
                if (refChild.ItemIndex < 0)
                {
                    anchorInfo.ItemIndex = 0;
                }
                else
                {
                    anchorInfo.ItemIndex = refChild.LayoutItemIndex;
                }

                anchorInfo.ItemType = (int)refChild.ItemType;
                // A reversed layout anchors on the end edge, corrected by the change in total
                // space since the last layout. With push-back on and last-page blank off, that
                // change is kept in anchorInfo.offset instead of being added to the coordinate.
                if (prevReverseLayout)
                {
                    if (PushedBackEnabled && !LastPageBlankEnabled)
                    {
                        anchorInfo.Coordinate = orientationHelper.GetItemEnd(refChild);
                        anchorInfo.offset = orientationHelper.GetTotalSpaceChange();
                    }
                    else
                    {
                        anchorInfo.Coordinate = orientationHelper.GetItemEnd(refChild) + orientationHelper.GetTotalSpaceChange();
                    }
                }
                else
                {
                    anchorInfo.Coordinate = orientationHelper.GetItemStart(refChild);
                }
                
                if (anchorInfo.LayoutFromEnd != prevReverseLayout)
                {
                    try
                    {
                        anchorInfo.Coordinate = orientationHelper.GetTotalSpace() - anchorInfo.Coordinate;
                    }
                    catch (NullReferenceException nexp)
                    {
                        FluxLogger.InfoP("Message : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, nexp.Message);
                        FluxLogger.InfoP("Source : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, nexp.Source);
                        Log.Error("TV.FLUX.Component", string.Format( "anchorInfo:{0}, orientationHelper:{1} prevReverseLayout: {2}" ,anchorInfo, orientationHelper, prevReverseLayout));
                        
                        throw new InvalidOperationException("This can't not be occurred");
                    }
                }

                FluxLogger.InfoP("anchorChild:[%d1] %s1 %d2,%d3",
                    (uint) (refChild != null ? (int) ((View)refChild.ItemView).ID : 0),
                    refChild?.GroupIndex ?? -1,
                    refChild?.ItemIndex ?? -1,
                    9999999L,
                    9999999L,
                    refChild?.ItemView.Name);
                FluxLogger.InfoP("anchorInfo:%d1,%d2 %d3 %d4", anchorInfo.GroupIndex, anchorInfo.ItemIndex, anchorInfo.ItemType, (int)anchorInfo.Coordinate);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a key to the side to fill. Wheel events give START for Left and END for any other
        /// name. Arrow keys give START or END only along the layout axis, and cross-axis or other
        /// keys give INVALID_LAYOUT, which makes OnFocusSearchFailed return null.
        /// </summary>
        private int ConvertKeyDirectionToLayoutDirection(Key key)
        {
            if (TVKeyExtension.IsWheelEvent(key))
            {
                return key.KeyPressedName == "Left" ? LayoutState.LAYOUT_START : LayoutState.LAYOUT_END;
            }

            int layoutDir;
            switch (key.KeyPressedName)
            {
                case "Up":
                    layoutDir = orientation == VERTICAL ? LayoutState.LAYOUT_START : LayoutState.INVALID_LAYOUT;
                    break;

                case "Down":
                    layoutDir = orientation == VERTICAL ? LayoutState.LAYOUT_END : LayoutState.INVALID_LAYOUT;
                    break;

                case "Left":
                    layoutDir = orientation == HORIZONTAL ? LayoutState.LAYOUT_START : LayoutState.INVALID_LAYOUT;
                    break;

                case "Right":
                    layoutDir = orientation == HORIZONTAL ? LayoutState.LAYOUT_END : LayoutState.INVALID_LAYOUT;
                    break;

                default:
                    layoutDir = LayoutState.INVALID_LAYOUT;
                    break;
            }

            return layoutDir;
        }

        /// <summary>
        /// The reverse flag is set only for horizontal lists under right-to-left layout, so
        /// vertical lists never set it.
        /// </summary>
        internal void ResolveShouldLayoutReverse()
        {
            if (orientation == LinearLayoutManagerinternal.HORIZONTAL && IsLayoutRTL())
            {
                shouldReverseLayout = true;
            }
            else
            {
                shouldReverseLayout = false;
            }
        }
    }
}
