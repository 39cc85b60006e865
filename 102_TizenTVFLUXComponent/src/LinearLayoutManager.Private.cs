/*
 * Lays out groups of items along one axis and animates focus moves, folding, bounce-back and size
 * changes. Each group runs as title, optional folder, items with dividers, then a group divider.
 * One shared LayoutState acts as a cursor: LayoutChildren, ScrollBy and GetNextItemWhenScrolled
 * prime it, Fill repeatedly calls LayoutItem, and LayoutItem hands each element to a per-type
 * method that places it at layoutState.Offset and advances the offset. NextIndex steps the cursor
 * through that sequence and HasMore ends the walk. Focus moves recompute child rects in place and
 * animate from the old to the new positions.
 */
namespace Tizen.TV.FLUX.Component
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Tizen.NUI;
    using Tizen.NUI.BaseComponents;

    /// <summary>
    /// Holds the orientation, the OrientationHelper that turns start/end/measure questions into X
    /// or Y terms, the anchor, and the single LayoutState that every fill, scroll and focus path
    /// reads and rewrites. All helper methods assume that shared state, so no two fill or scroll
    /// passes can run interleaved.
    /// </summary>
    internal class LinearLayoutManagerinternal : ScrollableLayoutManager
    {
        /// <summary>
        /// Starts the cursor at the start padding of the chosen axis. Scroll timing comes from the
        /// motion spec table: horizontal uses the Scroll_06 entry and any other orientation value
        /// uses Scroll_01. If the entry is missing, ScrollCurve and ScrollDuration keep whatever
        /// values they already had.
        /// </summary>
        public LinearLayoutManagerinternal(int orientation)
        {
            this.orientation = orientation;
            // The helper must exist before the next lines, because the initial offset is read from
            // it.
            this.orientationHelper = OrientationHelper.CreateOrientationHelper(this, orientation);
            this.layoutState = new LayoutState();
            this.layoutState.Offset = this.orientationHelper.GetStartAfterPadding();

            if (orientation == HORIZONTAL)
            {
                MotionSpec spec;
                if (MotionSpec.specTable.TryGetValue(MotionTypes.Scroll_06, out spec))
                {
                    this.ScrollCurve = spec.Curve;
                    this.ScrollDuration = spec.EndTime;
                }
            }
            else
            {
                MotionSpec spec;
                if (MotionSpec.specTable.TryGetValue(MotionTypes.Scroll_01, out spec))
                {
                    this.ScrollCurve = spec.Curve;
                    this.ScrollDuration = spec.EndTime;
                }
            }
        }

        /// <summary>
        /// Records where an item's view sat before and after a fold or unfold relayout. A null
        /// position means "not known": GroupFolderCaseFocusMoveHandler treats a missing
        /// PrevPosition as an item that appears and a missing PostPosition as one that is not moved
        /// by the final animation pass.
        /// </summary>
        internal class ItemInfo
        {
            public Vector2 PrevPosition;
            public Vector2 PostPosition;
            public ItemInfo()
            {
                this.PrevPosition = null;
                this.PostPosition = null;
            }
        }
        
        internal override int GetOrientation()
        {
            return this.orientation;
        }

        /// <summary>
        /// Turns the layout to the given direction with a new helper for it, starting again from
        /// the start padding.
        /// </summary>
        internal void SetOrientation(int orientation)
        {
            // Asking for the current orientation is a no-op, so the cursor offset is only reset
            // when the axis really changes.
            if (orientation == this.orientation)
                return;

            this.orientation = orientation;
            this.orientationHelper = OrientationHelper.CreateOrientationHelper(this, orientation);
            this.layoutState.Offset = this.orientationHelper.GetStartAfterPadding();
        }

        /// <summary>
        /// Destory instances related to this class.
        /// </summary>
        public override void Dispose()
        {
            // Each animation player is handed to DestroyUtility by reference. The pending and
            // in-flight item references and the delete list are dropped so the manager keeps no
            // items alive after disposal.
            DestroyUtility.DestroyFluxAnimationPlayer(ref this.bounceBackAni);
            DestroyUtility.DestroyFluxAnimationPlayer(ref this.insertItemAni);

            this.pendingFocusItem = null;

            DestroyUtility.DestroyFluxAnimationPlayer(ref this.deleteItemAni);
            if (this.pendingDeleteItems != null)
            {
                this.pendingDeleteItems.Clear();
                this.pendingDeleteItems = null;
            }

            this.insertingItem = null;
            this.deletingItem = null;

            DestroyUtility.DestroyFluxAnimationPlayer(ref this.swapItemAni);
            DestroyUtility.DestroyFluxAnimationPlayer(ref this.sizeChangeAni);
            DestroyUtility.DestroyFluxAnimationPlayer(ref this.pushBackAni);

            // The Finished handler is detached before the player is destroyed, so a late finish
            // can no longer call RemoveAndRecycleScraps on a disposed manager.
            if (this.groupFoldingAni != null)
            {
                this.groupFoldingAni.Finished -= OnGroupFoldingAniFinished;
            }

            DestroyUtility.DestroyFluxAnimationPlayer(ref this.groupFoldingAni);

            // Base disposal runs last, after this class has released its own players and
            // references.
            base.Dispose();
        }

        /// <summary>
        /// Intentionally empty: children here are placed by LayoutChildren, Fill and ScrollBy with
        /// explicit offsets rather than through this entry point.
        /// </summary>
        public override void OnLayoutChildren(Recycler recycler)
        {
        }

        /// <summary>
        /// A linear layout has one item per position along the axis, so a column's end and its
        /// maximum end are the same value: the item's end as measured by the orientation helper.
        /// </summary>
        internal override float GetColumnEnd(ScrollableItem item)
        {
            return this.orientationHelper.GetItemEnd(item);
        }

        internal override float GetColumnMaxEnd(ScrollableItem item)
        {
            return this.orientationHelper.GetItemEnd(item);
        }

        /// <summary>
        /// Likewise start and minimum start coincide with the item's own start edge.
        /// </summary>
        internal override float GetColumnStart(ScrollableItem item)
        {
            return this.orientationHelper.GetItemStart(item);
        }

        internal override float GetColumnMinStart(ScrollableItem item)
        {
            return this.orientationHelper.GetItemStart(item);
        }

        /// <summary>
        /// A group index is valid in the half-open range [0, GetGroupCount()); for three groups
        /// that is 0, 1 and 2.
        /// </summary>
        internal bool IsValidGroupIndex(int groupIndex)
        {
            return groupIndex >= 0 && groupIndex < this.GetGroupCount();
        }

        internal bool IsValidItemIndex(int groupIndex, int itemIndex)
        {
            // An item index is valid only inside a valid group and in [0, item count). For a group
            // with 4 items, indices 0 to 3 pass and 4 fails.
            return this.IsValidGroupIndex(groupIndex) && itemIndex >= 0 && itemIndex < GetItemCount(groupIndex);
        }

        /// <summary>
        /// A title only counts as taking space when its height is positive and it is not configured
        /// to show only on focus. Both checks must pass for a title gap to be applied.
        /// </summary>
        private bool CheckHasGroupTitle(int groupIndex)
        {
            if (GetGroupTitleHeight(groupIndex) <= 0)
            {
                return false;
            }

            if (IsGroupTitleShowOnlyFocused(groupIndex))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses the gap placed before the element at the cursor, depending on the fill direction
        /// and the numeric item type. Moving toward the tail, item index 0 of type 1 gets TitleGap
        /// (vertical only) when the group has a visible title, or GroupLayoutGap when it has none
        /// and is not group 0. Types 3 and 0 get GroupLayoutGap, and everything else gets the
        /// helper's item spacing truncated to int. Example: vertical, tail, group 2, item 0, type
        /// 1, no title gives GroupLayoutGap.
        /// </summary>
        private int GetOffsetGap(int currentGroupIndex, int currentItemIndex, int currentItemType, int itemDirection)
        {
            int gap = 0;

            if (itemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                if (currentItemIndex == 0 && currentItemType == 1)
                {
                    if (CheckHasGroupTitle(currentGroupIndex))
                    {
                        if (this.orientation == VERTICAL)
                        {
                            gap = this.TitleGap;
                        }
                    }
                    else
                    {
                        if (currentGroupIndex > 0)
                        {
                            gap = this.GroupLayoutGap;
                        }
                    }
                }
                else if (currentItemType == 3 || currentItemType == 0)
                {
                    gap = this.GroupLayoutGap;
                }
                else
                {
                    gap = (int)this.orientationHelper.GetItemSpacing();
                }
            }
            else
            {
                // Toward the head the rules mirror the tail side. Type 0 gets TitleGap in vertical
                // layouts only. Type 3, or the last index of type 1, gets GroupLayoutGap, and the
                // last-index test counts items in layoutState.CurrentGroupIndex, not in the group
                // argument.
                if (currentItemType == 0)
                {
                    if (this.orientation == VERTICAL)
                    {
                        gap = this.TitleGap;
                    }
                }
                else if (currentItemType == 3 ||
                         (currentItemIndex == GetItemCount(layoutState.CurrentGroupIndex) - 1 && currentItemType == 1))
                {
                    gap = this.GroupLayoutGap;
                }
                else
                {
                    gap = (int)this.orientationHelper.GetItemSpacing();
                }
            }

            return gap;
        }

        internal int GetOffsetGap(LayoutState layoutState)
        {
            // Convenience form that reads all four inputs from the cursor. LayoutChunk and the
            // other layout methods call it before Next, because Next advances the cursor.
            return GetOffsetGap(layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex, layoutState.CurrentItemType, layoutState.ItemDirection);
        }

        internal void OffsetGap(int gap)
        {
            // The gap only moves the offset when ShouldOffsetGap is set. It is signed by
            // LayoutDirection, so it pushes toward whichever side is being filled. LayoutChildren
            // clears the flag before its first pass so the anchor element gets no leading gap, and
            // Fill sets it again after every element.
            if (layoutState.ShouldOffsetGap)
            {
                layoutState.Offset += (gap * layoutState.LayoutDirection);
            }
        }

        /// <summary>
        /// Play bounceback motion.
        /// </summary>
        /// <param name="direction">Direction to show bounceback.</param>
        internal override void PlayBounceBackMotion(View.FocusDirection direction)
        {
            FluxLogger.FatalP("direction: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L,
                FluxLogger.EnumToString(direction), null, null, null, null,
                9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            // A bounce while a scroll is running is ignored, so the two motions never drive the
            // same positions.
            if (IsScrolling())
            {
                return;
            }

            // Delete, focus-move and swap motions are stopped first, because they animate the same
            // positions this bounce will write.
            StopMotion(MOTION_DELETE);
            StopMotion(MOTION_FOCUSMOVE);
            StopMotion(MOTION_SWAPITEM);

            // The player is created lazily. If it is already playing, the call returns so repeated
            // key presses at an edge do not restart the motion.
            if (this.bounceBackAni == null)
            {
                this.bounceBackAni = new FluxAnimationPlayer(MotionTypes.Undefined);
            }
            else if (this.bounceBackAni.State == FluxAnimationPlayer.States.Playing)
            {
                return;
            }

            // Earlier animators are cleared so only the children chosen below take part in this
            // bounce.
            this.bounceBackAni.Clear();

            // The spec. of bounce back motion is defined by Flux Concept. - Android version
            if (direction == View.FocusDirection.Left || direction == View.FocusDirection.Up)
            {
                // Left or Up starts the stagger from the child nearest the start edge and bounces
                // with direction +1. The walk goes from the last child backward in reversed
                // layouts and from child 0 forward otherwise. Column 0 of 1 column means every
                // view or folder takes part.
                if (this.shouldReverseLayout)
                    this.ConfigureBounceBack(GetChildCount() - 1, -1, 0, 1, 1);
                else
                    this.ConfigureBounceBack(0, GetChildCount(), 0, 1, 1);
            }
            else if (direction == View.FocusDirection.Right || direction == View.FocusDirection.Down)
            {
                // Right or Down bounces with direction -1 and begins at the end-side child, which
                // is child 0 when reversed and the last child otherwise. Any other direction
                // configures nothing, and Play then runs an empty player.
                if (this.shouldReverseLayout)
                    this.ConfigureBounceBack(0, GetChildCount(), 0, 1, -1);
                else
                    this.ConfigureBounceBack(GetChildCount() - 1, -1, 0, 1, -1);
            }

            this.bounceBackAni.Play();
        }

        internal void CalculateOffesetChildRectLtR(float offset)
        {
            // With LastPageBlankEnabled, blank space after the content is allowed, so no
            // correction is applied.
            if (this.LastPageBlankEnabled)
                return;

            // The offset is where CalculateChildrenRect stopped, which is the end of the last
            // child. Example: end padding at 1000 and offset 900 shift every rect by +100. If the
            // first child was at 50, it moves to 150, the second gap is 0 − 150 = −150, and the
            // shift back pins the first child to the start padding at 0.
            var gap = this.orientationHelper.GetEndAfterPadding() - offset;

            FluxLogger.FatalP("gap:%f1 GetEndAfterPadding:%f2 offset:%f3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L,
                null, null, null, null, null,
                gap, this.orientationHelper.GetEndAfterPadding(), offset, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            if (gap > 0)
            {
                OffsetChildrenRect(gap);

                gap = this.orientationHelper.GetStartAfterPadding() - this.orientationHelper.GetItemStart(GetChildAt(0));
                if (gap < 0)
                {
                    OffsetChildrenRect(gap);
                }
            }
        }

        /// <summary>
        /// Mirror of the left-to-right correction for reversed layouts. There the offset is the
        /// start edge reached, and child 0 is the end-most child. Content that stops short of the
        /// start padding is pulled back, and any space this opens at the end is removed by a second
        /// shift.
        /// </summary>
        internal void CalculateOffesetChildRectRtL(float offset)
        {
            if (this.LastPageBlankEnabled)
                return;

            var gap = this.orientationHelper.GetStartAfterPadding() - offset;

            FluxLogger.FatalP("gap:%f1 GetStartAfterPadding:%f2 offset:%f3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L,
                null, null, null, null, null,
                gap, this.orientationHelper.GetStartAfterPadding(), offset, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            if (gap < 0)
            {
                this.OffsetChildrenRect(gap);

                gap = this.orientationHelper.GetEndAfterPadding() - this.orientationHelper.GetItemEnd(this.GetChildAt(0));
                if (gap > 0)
                {
                    this.OffsetChildrenRect(gap);
                }
            }
        }

        /// <summary>
        /// Shifts the stored rect of every child by the same amount through the helper, along the
        /// active axis. Only rects are touched here; views move later, through LayoutView or the
        /// focus-move animation.
        /// </summary>
        internal void OffsetChildrenRect(float gap)
        {
            int childCount = this.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                var item = this.GetChildAt(i);
                orientationHelper.OffsetChildRect(item, gap);
            }
        }

        internal override void MoveFocus(ScrollableItem prevFocusItem, ScrollableItem focusedItem, Recycler recycler)
        {
            FluxLogger.InfoP("prevFocusItem:[%d1] %s1 focusedItem:[%d2] %s2",
                (prevFocusItem?.ItemView?.ID) ?? 0, (focusedItem?.ItemView?.ID) ?? 0, 9999999L, 9999999L, 9999999L,
                prevFocusItem?.ItemView?.Name, focusedItem?.ItemView?.Name, null, null, null,
                9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            // Every running motion is stopped first, so the new move starts from settled
            // positions.
            StopMotion(MOTION_ALL);

            int dir = 0;
            int needFoldGroupIndex = -1;

            // check group folding
            if (prevFocusItem != null && prevFocusItem.LayoutGroupIndex != focusedItem?.LayoutGroupIndex &&
                IsGroupFoldable(prevFocusItem.LayoutGroupIndex))
            {
                needFoldGroupIndex = prevFocusItem.LayoutGroupIndex;
            }

            int needUnfoldGroupIndex = -1;
            // A group is unfolded when focus lands on its folder outside long-press mode. The
            // pending focus goes to the group's first item when moving forward and its last item
            // when moving backward. Example: from group 1 to the folder of group 3 gives dir 1 and
            // pending (3, 0). From group 4 it gives dir −1 and pending (3, count − 1).
            if (focusedItem != null &&
                focusedItem.ItemType == ScrollableItem.Type.TYPE_GROUP_FOLDER &&
                this.info != null && !this.info.LongPressMode)
            {
                needUnfoldGroupIndex = focusedItem.LayoutGroupIndex;
                // With no previous item the comparison is against −1, so the direction is always
                // forward.
                dir = focusedItem.LayoutGroupIndex > (prevFocusItem?.LayoutGroupIndex ?? -1) ? 1 : -1;
                // reset focus index on group unfolding
                this.info.SetPendingFocusIndex(focusedItem.LayoutGroupIndex,
                    dir == 1 ? 0 : this.GetItemCount(focusedItem.LayoutGroupIndex) - 1);
            }

            // Only when there is nothing to fold or unfold does the plain rect-recompute path run.
            // Otherwise the folding path relays the whole list.
            if (needFoldGroupIndex == -1 && needUnfoldGroupIndex == -1)
            {
                FocusMoveHandler(prevFocusItem, focusedItem, recycler);
            }
            else
            {
                GroupFolderCaseFocusMoveHandler(prevFocusItem, focusedItem, recycler, 
                    needFoldGroupIndex, needUnfoldGroupIndex, dir);
            }
        }

        internal override void ChangeItemSize(ScrollableItem item, Size newSize, Recycler recycler)
        {
            // Items without a view are ignored, since the animation targets the view.
            if (item == null || item.ItemView == null)
            {
                return;
            }

            // The player and its finish handler are created once and reused for every later size
            // change.
            if (this.sizeChangeAni == null)
            {
                this.sizeChangeAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
                this.sizeChangeAni.Finished += OnItemSizeChangeAniFinished;
            }

            // RevertSize is captured only on the first change, so after repeated changes
            // FocusMoveHandler still restores the size from before them.
            if (item.RevertSize == null)
            {
                item.RevertSize = item.ItemView.Size;
            }

            this.sizeChangeItem = item;

            this.sizeChangeAni.Clear();
            // Only the width is animated. Clearing first drops any earlier target, so only the
            // latest requested size plays.
            this.sizeChangeAni.AnimateTo(item.ItemView, "SizeWidth", newSize.Width);
            this.sizeChangeAni.Play();
            
            // Runs the normal focus-move pass with no previous item. Neighbours get their rects
            // recomputed around the item and are animated to the new positions.
            FocusMoveHandler(null, item, recycler);
        }

        /// <summary>
        /// When the width animation ends, the width is set to 0 and back to the same value before
        /// UpdateLayout. The property is therefore written with a change even though the final
        /// width is unchanged. The item reference is then cleared so a stray later finish does
        /// nothing.
        /// </summary>
        private void OnItemSizeChangeAniFinished(object sender, EventArgs e)
        {
            if (this.sizeChangeItem != null && this.sizeChangeItem.ItemView != null)
            {
                FluxLogger.InfoP("sizeChangeItem: %s1 size: %d1, UpdateLayout",
                    (int)sizeChangeItem.ItemView.SizeWidth, 9999999L, 9999999L, 9999999L, 9999999L,
                    sizeChangeItem.ItemView.Name, null, null, null, null,
                    9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");
                float o = this.sizeChangeItem.ItemView.SizeWidth;
                this.sizeChangeItem.ItemView.SizeWidth = 0;
                this.sizeChangeItem.ItemView.SizeWidth = o;
                this.sizeChangeItem.ItemView.UpdateLayout();
                this.sizeChangeItem = null;
            }
        }

        private void FocusMoveHandler(ScrollableItem prevFocusItem, ScrollableItem focusedItem, Recycler recycler)
        {          
            // A previous focus whose size was changed by ChangeItemSize gets its original size
            // back before any rects are recomputed. RevertSize is then cleared so the restore
            // happens once.
            if (prevFocusItem != null && prevFocusItem.ItemView != null && prevFocusItem.RevertSize != null)
            {
                prevFocusItem.ItemView.Size = prevFocusItem.RevertSize;
                prevFocusItem.ItemView.UpdateLayout();
                prevFocusItem.RevertSize = null;
            }

            if (this.pushBackAni == null)
            {
                this.pushBackAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
            }

            // Snapshots each child's visual position, its rect origin plus leading padding, keyed
            // by view. This must happen before CalculateChildrenRect overwrites rects and
            // paddings, because ConfigureFocusMoveAnimation compares the two.
            var childInfo = new Dictionary<View, Rect>();
            int childCount = GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem item = GetChildAt(i);
                if (item == null || item.ItemView == null)
                    continue;
                childInfo[item.ItemView] = new Rect(item.Rect.X + item.Padding.Left, item.Rect.Y + item.Padding.Top,
                    item.Rect.Width, item.Rect.Height);
            }

            // The walk starts from child 0's start edge, or its end edge in reversed layouts where
            // child 0 is the end-most child.
            float startOffset = !shouldReverseLayout ? this.orientationHelper.GetItemStart(GetChildAt(0)) : this.orientationHelper.GetItemEnd(GetChildAt(0));

            // Rects are rebuilt around the focus position held in info, then pulled back inside
            // the paddings by the direction-specific correction.
            this.CalculateChildrenRect(info.FocusGroupIndex, info.FocusItemIndex, ref startOffset);

            if (shouldReverseLayout)
                this.CalculateOffesetChildRectRtL(startOffset);
            else
                this.CalculateOffesetChildRectLtR(startOffset);

            // The snapshot and child count taken above feed the animation. The dictionary is
            // cleared afterwards because it is only valid for this move.
            this.ConfigureFocusMoveAnimation(prevFocusItem, focusedItem, recycler, childInfo, childCount);
            childInfo.Clear();
        }

        private void GroupFolderCaseFocusMoveHandler(ScrollableItem prevFocusItem, ScrollableItem focusedItem, Recycler recycler, int needFoldGroupIndex, int needUnfoldGroupIndex, int focusDir)
        {
            // The folding player is created once. Its Finished handler recycles the scrap views,
            // so views leaving the layout stay visible until the motion ends.
            if (this.groupFoldingAni == null)
            {
                this.groupFoldingAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
                this.groupFoldingAni.Finished += OnGroupFoldingAniFinished;
            }

            this.groupFoldingAni.Clear();

            float unfoldGroupInitPos = 0;
            float foldGroupDestPos = 0;
            var needFoldItems = new List<ScrollableItem>();
            var itemsInfo = new Dictionary<ScrollableItem, ItemInfo>();

            int childCount = this.GetChildCount();
            // The first and last visible item views and the start and end edges are captured
            // before the relayout. Items that newly appear can then be started from the old edges.
            var firstVisibleItem = this.FindFirstItemView(0, childCount);
            var lastVisibleItem = this.FindFirstItemView(childCount - 1, -1);
            float start = this.orientationHelper.GetItemStart(this.GetChildClosestToStart());
            float end = this.orientationHelper.GetItemEnd(this.GetChildClosestToEnd());

            for (int i = 0; i < childCount; i++)
            {
                var item = this.GetChildAt(i);
                if (item == null || item.ItemView == null)
                    continue;

                ItemInfo itemInfo = GetItemInfo(item, ref itemsInfo);

                // First pass: every current child records its pre-layout position as rect origin
                // plus leading padding.
                if (itemInfo.PrevPosition == null)
                {
                    itemInfo.PrevPosition = new Vector2();
                }
                itemInfo.PrevPosition.X = item.Rect.X + item.Padding.Left;
                itemInfo.PrevPosition.Y = item.Rect.Y + item.Padding.Top;

                // Items of the group being folded are collected. The fold destination is taken
                // from item 0 when moving forward and from the last item when moving backward.
                if (item.GroupIndex == needFoldGroupIndex && item.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    needFoldItems.Add(item);
                    if (focusDir == 1 && item.ItemIndex == 0)
                    {
                        foldGroupDestPos = orientation == HORIZONTAL ?
                            item.Rect.X + item.Padding.Left : item.Rect.Y + item.Padding.Top;
                    }
                    else if (focusDir == -1 && item.ItemIndex == GetItemCount(item.GroupIndex) - 1)
                    {
                        foldGroupDestPos = orientation == HORIZONTAL ?
                            item.Rect.X + item.Padding.Left : item.Rect.Y + item.Padding.Top;
                    }
                }
                else if (item.GroupIndex == needUnfoldGroupIndex && item.ItemType == ScrollableItem.Type.TYPE_GROUP_FOLDER)
                {
                    // The folder of the group being unfolded fades out over 0 to 166 on the
                    // player's timeline. Its position is kept as the point where the unfolded
                    // items start.
                    this.groupFoldingAni.AnimateTo(item.ItemView, "Opacity", 0, 0, 166);
                    unfoldGroupInitPos = orientation == HORIZONTAL ?
                        item.Rect.X + item.Padding.Left : item.Rect.Y + item.Padding.Top;
                }
            }

            // The anchor is re-chosen first, because LayoutChildren starts filling from it.
            UpdateAnchor(needFoldGroupIndex, needUnfoldGroupIndex);

            // anchorInfo.offset is reset because CorrectChildren accumulates into it.
            this.anchorInfo.offset = 0;
            // ApplyPosition false is passed to every LayoutView during this relayout. The
            // animation built below, not the layout, then moves the views.
            layoutState.ApplyPosition = false;
            float layoutStartGap = 0f;
            float layoutEndGap = 0f;

            // Fills both ways from the anchor and reports the reached edges. CorrectChildren then
            // closes padding gaps without applying a view offset.
            this.LayoutChildren(recycler, ref layoutStartGap, ref layoutEndGap);
            this.CorrectChildren(recycler, layoutStartGap, layoutEndGap, false);

            // Scrap views, which left the layout, get the edge position they should slide to, or
            // null.
            LayoutForPredictiveAnimations(recycler, layoutStartGap, layoutEndGap, ref itemsInfo);

            ResolveFoldUnfoldMotion(needFoldGroupIndex, needUnfoldGroupIndex, needFoldItems, 
                unfoldGroupInitPos, foldGroupDestPos, ref itemsInfo, ref focusedItem);

            // The focused item is preferred, falling back to the previous one. It is scrolled
            // fully on screen with applyOffset false, so only rects shift and the recorded post
            // positions include the scroll.
            var scrollRefItem = focusedItem != null ? focusedItem : prevFocusItem;
            Vector2 scrollAmount = GetChildOnScreenScrollAmount(scrollRefItem);
            float amount = orientation == HORIZONTAL ? scrollAmount.X : scrollAmount.Y;
            if (!amount.Equals(0))
            {
                ScrollBy(amount, recycler, false, true, false);
            }

            // Second pass: records every child's position after layout and scroll.
            childCount = this.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                var item = this.GetChildAt(i);
                if (item == null || item.ItemView == null)
                    continue;
                ItemInfo itemInfo = GetItemInfo(item, ref itemsInfo);
                if (itemInfo.PostPosition == null)
                {
                    itemInfo.PostPosition = new Vector2();
                }
                itemInfo.PostPosition.X = item.Rect.X + item.Padding.Left;
                itemInfo.PostPosition.Y = item.Rect.Y + item.Padding.Top;

                // A child with no pre-layout position was off screen before. If it lies beyond the
                // old visible range, it is placed at the old edge at once and slides in from
                // there.
                if (itemInfo.PrevPosition == null)
                {
                    GetPreferValue(ref itemInfo.PrevPosition, item, firstVisibleItem, lastVisibleItem, start, end);

                    if (itemInfo.PrevPosition != null)
                    {
                        item.ItemView.Position2D = itemInfo.PrevPosition;
                    }
                    else
                    {
                        // Otherwise, if it is an item of the unfolding group, it starts at the
                        // folder's old spot, transparent, and fades in.
                        if (item.GroupIndex == needUnfoldGroupIndex && item.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
                        {
                            ResolveUnfoldItem(item, unfoldGroupInitPos);
                            itemInfo.PrevPosition = new Vector2(item.ItemView.PositionX, item.ItemView.PositionY);
                        }
                     }
                }
            }

            // Items with both positions animate Position over 0 to 500 only when they differ.
            // Items with only a post position jump straight there. Items with no post position are
            // left to their fade.
            foreach (var itemKey in itemsInfo.Keys)
            {
                var itemInfo = itemsInfo[itemKey];

                if (itemInfo.PostPosition != null)
                {
                    if (itemInfo.PrevPosition != null)
                    {
                        if (!itemInfo.PostPosition.X.Equals(itemInfo.PrevPosition.X) || !itemInfo.PostPosition.Y.Equals(itemInfo.PrevPosition.Y))
                        {
                            this.groupFoldingAni.AnimateTo(itemKey.ItemView, "Position",
                                new Vector3(itemInfo.PostPosition.X, itemInfo.PostPosition.Y, 0),
                                0, 500);
                        }
                    }
                    else
                    {
                        itemKey.ItemView.Position2D = itemInfo.PostPosition;
                    }
                }
            }

            groupFoldingAni.Play();
            itemsInfo.Clear();
        }

        /// <summary>
        /// Returns the same ItemInfo for a given item on every call, creating it on first use, so
        /// both passes update one shared record per item.
        /// </summary>
        private ItemInfo GetItemInfo(ScrollableItem keyItem, ref Dictionary<ScrollableItem, ItemInfo> itemsInfo)
        {
            ItemInfo itemInfo;
            if (itemsInfo.TryGetValue(keyItem, out itemInfo))
            {
                return itemInfo;
            }

            itemInfo = new ItemInfo();
            itemsInfo[keyItem] = itemInfo;
            return itemInfo;
        }

        /// <summary>
        /// Anchors the relayout at the first visible item. If that item's group is folding, the
        /// anchor becomes the group's folder (item index −1), because the items will disappear. If
        /// its group is unfolding, the anchor is item 0 of that group. With no visible item, the
        /// anchor keeps its previous values.
        /// </summary>
        private void UpdateAnchor(int needFoldGroupIndex, int needUnfoldGroupIndex)
        {
            ScrollableItem item = FindFirstVisibleItem();
            if (item != null)
            {
                if (item.GroupIndex == needFoldGroupIndex)
                {
                    anchorInfo.GroupIndex = item.LayoutGroupIndex;
                    anchorInfo.ItemIndex = -1;
                    anchorInfo.ItemType = (int)ScrollableItem.Type.TYPE_GROUP_FOLDER;
                }
                else if(item.GroupIndex == needUnfoldGroupIndex)
                {
                    anchorInfo.GroupIndex = item.LayoutGroupIndex;
                    anchorInfo.ItemIndex = 0;
                    anchorInfo.ItemType = (int)ScrollableItem.Type.TYPE_ITEM_VIEW;
                }
                else
                {
                    anchorInfo.GroupIndex = item.LayoutGroupIndex;
                    anchorInfo.ItemIndex = item.LayoutItemIndex;
                    anchorInfo.ItemType = (int)item.ItemType;
                }

                // The anchor coordinate is the item's end edge in reversed layouts and its start
                // edge otherwise, matching the edge LayoutChildren fills from.
                if (shouldReverseLayout)
                {
                    anchorInfo.Coordinate = orientationHelper.GetItemEnd(item);
                }
                else
                {
                    anchorInfo.Coordinate = orientationHelper.GetItemStart(item);
                }
            }
        }

        /// <summary>
        /// After the relayout, the recycler's scrap holds items that were removed from the layout.
        /// Each scrap gets a post position at the new start or end edge, or null when it lies
        /// between the new first and last item views. It returns early when no item view is found
        /// at either end.
        /// </summary>
        private void LayoutForPredictiveAnimations(Recycler recycler, float startOffset, float endOffset, ref Dictionary<ScrollableItem, ItemInfo> itemsInfo)
        {            
            int childCount = GetChildCount() - 1;
            var firstView = FindFirstItemView(0, childCount);
            if (firstView == null)
            {
                return;
            }

            var lastView = FindFirstItemView(childCount - 1, -1);
            if (lastView == null)
            {
                return;
            }

            // Scraps stay in the recycler until OnGroupFoldingAniFinished recycles them.
            int scrapCount = recycler.GetScrapCount();
            for (int i = 0; i < scrapCount; i++)
            {
                ScrollableItem scrap = recycler.GetScrapViewAt(i);
                ItemInfo itemInfo = GetItemInfo(scrap, ref itemsInfo);
                GetPreferValue(ref itemInfo.PostPosition, scrap, firstView, lastView, startOffset, endOffset);
            }
        }

        /// <summary>
        /// Picks an edge position for an item outside the visible range by comparing (group, index)
        /// pairs. Items at or after the last view go to the end side, which is the start side when
        /// reversed. Items at or before the first view go to the start side. The cross axis keeps
        /// the item's own rect plus padding. Example: horizontal, not reversed, last view (2,5) and
        /// item (3,0) give X = endOffset and Y = Rect.Y + Padding.Top.
        /// </summary>
        private void GetPreferValue(ref Vector2 ret, ScrollableItem item, ScrollableItem firstView, ScrollableItem lastView, float startOffset, float endOffset)
        {
            if (item.GroupIndex > lastView.GroupIndex || (item.GroupIndex == lastView.GroupIndex && item.ItemIndex >= lastView.ItemIndex))
            {
                // An existing vector is reused and only filled in, so a position already stored in
                // ItemInfo is overwritten in place.
                if (ret == null)
                {
                    ret = new Vector2();
                }

                if (!shouldReverseLayout)
                {
                    ret.X = orientation == HORIZONTAL ? 
                        endOffset : item.Rect.X + item.Padding.Left;
                    ret.Y = orientation == HORIZONTAL ? 
                        item.Rect.Y + item.Padding.Top : endOffset;
                }
                else
                {
                    ret.X = orientation == HORIZONTAL ?
                        startOffset : item.Rect.X + item.Padding.Left;
                    ret.Y = orientation == HORIZONTAL ?
                        item.Rect.Y + item.Padding.Top : startOffset;
                }
            }
            else if (firstView != null && (item.GroupIndex < firstView.GroupIndex || (item.GroupIndex == firstView.GroupIndex && item.ItemIndex <= firstView.ItemIndex)))
            {
                if (ret == null)
                {
                    ret = new Vector2();
                }

                if (!shouldReverseLayout)
                {
                    ret.X = orientation == HORIZONTAL ? 
                        startOffset : item.Rect.X + item.Padding.Left;
                    ret.Y = orientation == HORIZONTAL ? 
                        item.Rect.Y + item.Padding.Top : startOffset;
                }
                else
                {
                    ret.X = orientation == HORIZONTAL ?
                        endOffset : item.Rect.X + item.Padding.Left;
                    ret.Y = orientation == HORIZONTAL ?
                        item.Rect.Y + item.Padding.Top : endOffset;
                }
            }
            else
                ret = null; // disappear animation
        }

        /// <summary>
        /// Finds each folder that the relayout created for the folding group. Every collected item
        /// of that group fades out over 0 to 166 and gets the folder's rect origin, without
        /// padding, as its destination, so the items collapse into it. The folder itself starts
        /// transparent and fades in over 83 to 249.
        /// </summary>
        private void ResolveFoldUnfoldMotion(int needFoldGroupIndex, int needUnfoldGroupIndex, List<ScrollableItem> needFoldItems, float unfoldGroupInitPos, float foldGroupDestPos, ref Dictionary<ScrollableItem, ItemInfo> itemsInfo, ref ScrollableItem focusedItem)
        {
            int childCount = GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                var item = this.GetChildAt(i);
                if (item == null || item.ItemView == null)
                    continue;

                if (item.GroupIndex == needFoldGroupIndex && item.ItemType == ScrollableItem.Type.TYPE_GROUP_FOLDER)
                {
                    foreach (var fold in needFoldItems)
                    {
                        this.groupFoldingAni.AnimateTo(fold.ItemView, "Opacity", 0, 0, 166);

                        var foldInfo = GetItemInfo(fold, ref itemsInfo);
                        if (foldInfo.PostPosition == null)
                        {
                            foldInfo.PostPosition = new Vector2();
                        }

                        foldInfo.PostPosition.X = item.Rect.X;
                        foldInfo.PostPosition.Y = item.Rect.Y;
                    }

                    item.ItemView.Opacity = 0;
                    this.groupFoldingAni.AnimateTo(item.ItemView, "Opacity", 1, 83, 249);

                    var itemInfo = GetItemInfo(item, ref itemsInfo);
                    if (itemInfo.PostPosition == null)
                    {
                        itemInfo.PostPosition = new Vector2();
                    }
                    itemInfo.PostPosition.X = item.Rect.X;
                    itemInfo.PostPosition.Y = item.Rect.Y;
                }
                else if (item.GroupIndex == needUnfoldGroupIndex && item.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    // Items of the unfolding group start at the old folder spot. The start is
                    // stored as their pre-layout position so the final pass animates them outward.
                    ResolveUnfoldItem(item, unfoldGroupInitPos);

                    var itemInfo = GetItemInfo(item, ref itemsInfo);
                    itemInfo.PrevPosition = new Vector2(item.ItemView.PositionX, item.ItemView.PositionY);

                    // The item at info's focus index takes the focused state. The ref focusedItem
                    // is replaced so the following scroll keeps this item on screen, and the view
                    // receives real focus.
                    if (item.ItemIndex == info.FocusItemIndex)
                    {
                        item.CurrentState = StateUtility.Focused;
                        focusedItem = item;
                        FocusManager.Instance.SetCurrentFocusView(item.ItemView);
                    }
                }
            }
        }

        /// <summary>
        /// Places the view at once at the folder's old coordinate on the main axis and at its own
        /// rect plus padding on the cross axis. It then becomes fully transparent and fades to 1
        /// over 0 to 166.
        /// </summary>
        private void ResolveUnfoldItem(ScrollableItem item, float unfoldGroupInitPos)
        {
            if (this.orientation == HORIZONTAL)
            {
                item.ItemView.PositionX = unfoldGroupInitPos;
                item.ItemView.PositionY = item.Rect.Y + item.Padding.Top;
            }
            else
            {
                item.ItemView.PositionX = item.Rect.X + item.Padding.Left;
                item.ItemView.PositionY = unfoldGroupInitPos;
            }
            item.ItemView.Opacity = 0;
            this.groupFoldingAni.AnimateTo(item.ItemView, "Opacity", 1, 0, 166);
        }

        internal void OnGroupFoldingAniFinished(object sender, EventArgs e)
        {
            // Scrap views are only recycled after the fold or unfold motion has finished moving
            // them.
            RemoveAndRecycleScraps();
        }

        /// <summary>
        /// Chooses which end of the child list to search and which side to fill. When not reversed,
        /// a positive amount searches from child 0 upward and fills at LAYOUT_START, while any
        /// other amount searches from the last child down and fills at LAYOUT_END. Reversing swaps
        /// the index ranges but not the fill side. Example: 5 children, not reversed, −40 gives
        /// start 4, end −1, LAYOUT_END.
        /// </summary>
        private void GetIndexByScrollAmount(float dy, out int startIndex, out int endIndex, out int layoutDir)
        {
            if (!shouldReverseLayout)
            {
                if (dy > 0) // scroll forward
                {
                    startIndex = 0;
                    endIndex = GetChildCount();
                    layoutDir = LayoutState.LAYOUT_START;
                }
                else // scroll backward
                {
                    startIndex = GetChildCount() - 1;
                    endIndex = -1;
                    layoutDir = LayoutState.LAYOUT_END;
                }
            }
            else
            {
                if (dy > 0) // scroll forward
                {
                    startIndex = GetChildCount() - 1;
                    endIndex = -1;
                    layoutDir = LayoutState.LAYOUT_START;
                }
                else // scroll backward
                {
                    startIndex = 0;
                    endIndex = GetChildCount();
                    layoutDir = LayoutState.LAYOUT_END;
                }
            }
        }

        internal override ScrollableItem GetNextItemWhenScrolled(Recycler recycler, ScrollableItem focusedItem, Vector2 scrollAmount)
        {
            // The amount is read from Y when vertical scrolling is possible and from X otherwise.
            // A zero amount means no next item.
            float amount = this.CanScrollVertically() ? scrollAmount.Y : scrollAmount.X;
            if (amount.Equals(0))
            {
                return null;
            }

            ScrollableItem nextItem = null;
            int startIndex, endIndex, layoutDir;
            this.GetIndexByScrollAmount(amount, out startIndex, out endIndex, out layoutDir);
            // The current children are searched first. Only if nothing is found is the layout
            // extended.
            nextItem = FindNextItem(focusedItem, startIndex, endIndex);

            if (nextItem == null && recycler != null)
            {
                // Fills one more step beyond the edge for a full view's worth of space. Existing
                // room is not subtracted, and Fill stops at the first focusable element, so at
                // most one new candidate is added before searching again.
                float totalSpace = this.orientationHelper.GetTotalSpace();
                this.UpdateLayoutState(layoutDir, totalSpace, false);

                this.layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
                float freeScroll = this.Fill(recycler, this.layoutState, true);

                // A fill that consumed nothing added nothing, so the second search is skipped.
                if (!freeScroll.Equals(0))
                {
                    this.GetIndexByScrollAmount(amount, out startIndex, out endIndex, out layoutDir);
                    nextItem = FindNextItem(focusedItem, startIndex, endIndex);
                }
            }

            return nextItem;
        }

        /// <summary>
        /// Walks the children from startIndex toward endIndex over views and folders only. It
        /// remembers the last one seen before reaching the focused item or any item in the same row
        /// of the same group, where the row is ItemIndex / SpanCount. Example: SpanCount 1,
        /// children A, B, C with C focused, walking forward returns B. If the focused item is met
        /// first, or focusedItem is null, the result is null.
        /// </summary>
        private ScrollableItem FindNextItem(ScrollableItem focusedItem, int startIndex, int endIndex)
        {
            if (focusedItem == null)
            {
                return null;
            }

            ScrollableItem nextItem = null;
            int step = endIndex > startIndex ? 1 : -1;
            for (int i = startIndex; i != endIndex; i += step)
            {
                ScrollableItem item = this.GetChildAt(i);
                if (!item.IsViewOrFolder)
                {
                    continue;
                }

                if (item == focusedItem || (item.ItemIndex / SpanCount) == (focusedItem.ItemIndex / SpanCount) && item.GroupIndex == focusedItem.GroupIndex)
                {
                    break;
                }

                nextItem = item;
            }

            return nextItem;
        }

        /// <summary>
        /// When the reference item is already fully on screen along the axis, each child whose
        /// snapshot position or current view position differs from its new rect origin plus padding
        /// is animated to it. Otherwise the list scrolls by the needed amount, and that scroll
        /// moves the children. The horizontal branch compares both the snapshot and the live
        /// PositionX; the vertical branch compares only the snapshot.
        /// </summary>
        internal virtual void ConfigureFocusMoveAnimation(ScrollableItem prevFocusItem, ScrollableItem focusedItem,
            Recycler recycler, Dictionary<View, Rect> childInfo, int childCount)
        {
            ScrollableItem item = focusedItem != null ? focusedItem : prevFocusItem;
            var scrollAmount = this.GetChildOnScreenScrollAmount(item);

            if (orientation == HORIZONTAL)
            {
                if (scrollAmount.X.Equals(0))
                {
                    this.pushBackAni.Clear();
                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem scrollableItem = GetChildAt(i);
                        if (scrollableItem == null || scrollableItem.ItemView == null)
                            continue;

                        if (!childInfo[scrollableItem.ItemView].X.Equals(
                                scrollableItem.Rect.X + scrollableItem.Padding.Left) ||
                            !scrollableItem.ItemView.PositionX.Equals(
                                scrollableItem.Rect.X + scrollableItem.Padding.Left))
                        {
                            this.pushBackAni.AnimateTo(scrollableItem.ItemView, "PositionX",
                                scrollableItem.Rect.X + scrollableItem.Padding.Left);
                        }
                    }
                    this.pushBackAni.Play();
                }
                else
                {
                    this.ScrollHorizontallyBy(scrollAmount.X, recycler, false, true);
                }
            }
            else
            {
                if (scrollAmount.Y.Equals(0))
                {
                    this.pushBackAni.Clear();
                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem scrollableItem = GetChildAt(i);
                        if (scrollableItem == null || scrollableItem.ItemView == null)
                            continue;

                        if (!childInfo[scrollableItem.ItemView].Y.Equals(
                                scrollableItem.Rect.Y + scrollableItem.Padding.Top))
                        {
                            this.pushBackAni.AnimateTo(scrollableItem.ItemView, "PositionY",
                                scrollableItem.Rect.Y + scrollableItem.Padding.Top);
                        }
                    }
                    this.pushBackAni.Play();
                }
                else
                {
                    this.ScrollVerticallyBy(scrollAmount.Y, recycler, false, true);
                }
            }
        }

        internal virtual void CalculateChildrenRect(int focusGroupIndex, int focusItemIndex, ref float offset)
        {
            // Rebuilds every child's rect in child order, starting at offset and moving by +1 or
            // −1 for reversed layouts. After the call, offset holds the far edge reached, which
            // the padding corrections then use.
            int dir = !shouldReverseLayout ? 1 : -1;
            int childCount = GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                var item = GetChildAt(i);
                if (item == null || item.ItemView == null)
                    continue;

                // Every child except the first gets the tail-direction gap in front of it, signed
                // by the walk direction.
                if (i != 0)
                {
                    offset += GetOffsetGap(item.GroupIndex, item.ItemIndex, (int)item.ItemType, LayoutState.ITEM_DIRECTION_TAIL) * dir;
                }

                // Item views reserve padding on each side that shows an edit arrow, equal to
                // EditItemGap − ColGap on that side.
                if (item.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    if (orientation == HORIZONTAL)
                    {
                        item.Padding.Left = item.ArrowPrevEnabled ? EditItemGap - ColGap : 0;
                        item.Padding.Right = item.ArrowNextEnabled ? EditItemGap - ColGap : 0;
                        item.Padding.Top = item.Padding.Bottom = 0;
                    }
                    else
                    {
                        item.Padding.Top = item.ArrowPrevEnabled ? EditItemGap - ColGap : 0;
                        item.Padding.Bottom = item.ArrowNextEnabled ? EditItemGap - ColGap : 0;
                        item.Padding.Right = item.Padding.Left = 0;
                    }

                    Vector3 scaleFactor = null;
                    // Item views of the focus position use the focused scale. Other item views in
                    // the selected state use the selected scale. All others have no scale factor
                    // and no extra room.
                    if (item.GroupIndex == focusGroupIndex && item.ItemIndex == focusItemIndex)
                    {
                        scaleFactor = this.GetItemScaleFactorByState(item, StateUtility.Focused);
                    }
                    else if (item.ItemView.State?.CurrentState == StateUtility.Selected)
                    {
                        scaleFactor = this.GetItemScaleFactorByState(item, StateUtility.Selected);
                    }

                    // With push-back enabled, half of the scaled growth is added on each side, so
                    // the neighbours move aside. Example: width 200 and scale X 1.1 add 10 per
                    // side, so the rect is 220 plus any arrow padding.
                    if (this.PushedBackEnabled && scaleFactor != null)
                    {
                        if (orientation == HORIZONTAL)
                        {
                            item.Padding.Left += (int)(item.ItemView.SizeWidth * (scaleFactor.X - 1.0f) / 2.0f);
                            item.Padding.Right += (int)(item.ItemView.SizeWidth * (scaleFactor.X - 1.0f) / 2.0f);
                        }
                        else
                        {
                            item.Padding.Top += (int)(item.ItemView.SizeHeight * (scaleFactor.Y - 1.0f) / 2.0f);
                            item.Padding.Bottom += (int)(item.ItemView.SizeHeight * (scaleFactor.Y - 1.0f) / 2.0f);
                        }
                    }

                    item.Rect.Width = item.ItemView.SizeWidth + item.Padding.Left + item.Padding.Right;
                    item.Rect.Height = item.ItemView.SizeHeight + item.Padding.Top + item.Padding.Bottom;
                }

                if (orientation == HORIZONTAL)
                {
                    // In reversed layouts X is placed to the left of the running offset. Group
                    // titles do not advance the offset, so the group's first element starts at the
                    // same coordinate beneath the title.
                    item.Rect.X = !shouldReverseLayout ? offset : offset - item.Rect.Width;
                    if ((item.ItemType != ScrollableItem.Type.TYPE_GROUP_TITLE))
                    {                
                        offset += (item.Rect.Width * dir);
                    }
                }
                else
                {
                    // The vertical branch places Y at the offset and always adds the height,
                    // without applying the reverse direction.
                    item.Rect.Y = offset;
                    offset += item.Rect.Height;
                }
            }
        }

        internal virtual void EnsureAnchorReady(Recycler recycler, AnchorInfo anchorInfo, int itemDirection)
        {
            // Intentionally empty hook. LayoutChildren calls it only when the anchor is a valid
            // item view, and subclasses may override it to prepare that item.
            return;
        }

        private void UpdateLayoutStateToFillStart(int groupIndex, int itemIndex, int itemType,
            float offset)
        {
            // Space to fill toward the start is the distance from the start padding to the anchor.
            // Example: start padding 40 and anchor 400 give 360.
            this.layoutState.Available = offset - this.orientationHelper.GetStartAfterPadding();
            this.layoutState.ItemDirection = this.shouldReverseLayout ?
                LayoutState.ITEM_DIRECTION_TAIL : LayoutState.ITEM_DIRECTION_HEAD;
            // The starting group is moved past empty groups in the fill direction, so the first
            // element laid out belongs to a group that has items.
            this.layoutState.CurrentGroupIndex = SkipEmptyGroup(
                this.layoutState.ItemDirection, groupIndex, offset, LoopEnabled);
            this.layoutState.CurrentItemIndex = itemIndex;
            this.layoutState.CurrentItemType = itemType;
            this.layoutState.LayoutDirection = LayoutState.LAYOUT_START;
            this.layoutState.Offset = offset;
            this.layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
            // Extra extends the fill past the visible edge by the start padding plus the start
            // margin, so elements in the margin are also created.
            this.layoutState.Extra = this.orientationHelper.GetStartAfterPadding()
                + this.orientationHelper.GetStartMargin();
            this.layoutState.CacheSize = CacheSize;
        }

        private void UpdateLayoutStateToFillEnd(int groupIndex, int itemIndex, int itemType,
            float offset)
        {
            // Space toward the end is the end padding edge minus the anchor. Extra adds the end
            // padding and end margin for the same reason as at the start.
            this.layoutState.Available = this.orientationHelper.GetEndAfterPadding() - offset;
            this.layoutState.ItemDirection = this.shouldReverseLayout ?
                LayoutState.ITEM_DIRECTION_HEAD : LayoutState.ITEM_DIRECTION_TAIL;
            this.layoutState.CurrentGroupIndex = SkipEmptyGroup(
                this.layoutState.ItemDirection, groupIndex, offset, LoopEnabled);
            this.layoutState.CurrentItemIndex = itemIndex;
            this.layoutState.CurrentItemType = itemType;
            this.layoutState.LayoutDirection = LayoutState.LAYOUT_END;
            this.layoutState.Offset = offset;
            this.layoutState.ScrollingOffset = LayoutState.SCROLLING_OFFSET_NaN;
            this.layoutState.Extra = this.orientationHelper.GetEndPadding() + this.orientationHelper.GetEndMargin();
            this.layoutState.CacheSize = CacheSize;
        }

        internal float FixLayoutStartGap(float startOffset, Recycler recycler, bool canOffsetChildren, bool bApplyOffset)
        {
            // Only a gap of at least one whole unit after int truncation is corrected, and a
            // non-positive gap returns 0 with no change. Example: content starting at 60 with
            // padding 40 scrolls by −20. If ScrollBy takes all of it, startOffset becomes 40 and
            // 20 is returned.
            float gap = startOffset - this.orientationHelper.GetStartAfterPadding();
            float scrolled = 0;
            if ((int)gap > 0)
            {
                scrolled = -this.ScrollBy(-gap, recycler, false, true, bApplyOffset);
            }
            else
            {
                return 0;   // handle differently from android
            }
            startOffset -= scrolled;
            // Any gap ScrollBy could not remove, for example because no earlier content exists, is
            // closed by offsetting the children directly. That amount is folded into the returned
            // total.
            if (canOffsetChildren)
            {
                gap = startOffset - this.orientationHelper.GetStartAfterPadding();
                if (gap > 0)
                {
                    this.orientationHelper.OffsetChildren(-gap, false);
                    return scrolled - gap;
                }
            }

            return scrolled;
        }

        internal float FixLayoutEndGap(float endOffset, Recycler recycler, bool canOffsetChildren, bool bApplyOffset)
        {
            // Mirror for the end edge. Example: end padding at 1000 and content ending at 950 give
            // ScrollBy(50). A full scroll returns −50 and moves the end to 1000, and any remainder
            // is offset directly when allowed.
            float gap = this.orientationHelper.GetEndAfterPadding() - endOffset;
            float scrolled = 0;
            if ((int)gap > 0)
            {
                scrolled = -this.ScrollBy(gap, recycler, false, true, bApplyOffset);
            }
            else
            {
                return 0;   // handle differently from android
            }
            endOffset -= scrolled;
            if (canOffsetChildren)
            {
                gap = this.orientationHelper.GetEndAfterPadding() - endOffset;
                if ((int)gap > 0)
                {
                    this.orientationHelper.OffsetChildren(gap, false);
                    return gap + scrolled;
                }
            }

            return scrolled;
        }

        /// <summary>
        /// Counts item views already lying beyond the edge in the fill direction, so the fill needs
        /// to create fewer cached ones. The walk starts from the child nearest that edge, skips
        /// non-item children, and stops at the first item view back inside the reference line.
        /// UpdateLayoutState subtracts the count from CacheSize.
        /// </summary>
        private int GetCachedSize(float offset, bool atEnd)
        {
            int cacheSize = 0;
            // The reference line is the edge plus its margin, pushed out by the scroll distance.
            // Example at the end: GetEnd 1000, end margin 50 and offset 100 give 1150.
            float referenceCoordinate = atEnd ?
                this.orientationHelper.GetEnd() + this.orientationHelper.GetEndMargin() + offset :
                -this.orientationHelper.GetStartMargin() - offset;
            int startIndex = (this.shouldReverseLayout == atEnd) ? 0 : GetChildCount() - 1;
            int endIndex = (this.shouldReverseLayout == atEnd) ? GetChildCount() : -1;
            int step = (endIndex > startIndex) ? 1 : -1;
            for (int i = startIndex; i != endIndex; i += step)
            {
                ScrollableItem item = this.GetChildAt(i);
                if (item.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    continue;
                }

                if (atEnd && (this.orientationHelper.GetItemStart(item) < referenceCoordinate))
                {
                    break;
                }
                if (!atEnd && (this.orientationHelper.GetItemEnd(item) > referenceCoordinate))
                {
                    break;
                }
                cacheSize++;
            }

            return cacheSize;
        }

        internal ScrollableItem GetChildClosestToStart()
        {
            // In reversed layouts the last child is nearest the start, so the index is flipped.
            return this.GetChildAt(this.shouldReverseLayout ? (GetChildCount() - 1) : 0);
        }

        internal ScrollableItem GetChildClosestToEnd()
        {
            return this.GetChildAt(this.shouldReverseLayout ? 0 : (GetChildCount() - 1));
        }

        public bool IsLastPage(ScrollableItem endItem, float requiredSpace)
        {
            // Only the very last item of the last group can be on the last page. The check is
            // whether, after moving by requiredSpace, its far edge still reaches the padding edge,
            // compared as truncated ints. Example: not reversed, item end 1100, required 200 and
            // end padding 1000 give 900 ≤ 1000, which is true.
            if (endItem.GroupIndex == GetGroupCount() - 1
                && endItem.ItemIndex == GetItemCount(endItem.GroupIndex) - 1)
            {
                if (!shouldReverseLayout)
                {
                    if ((int)(this.orientationHelper.GetItemEnd(endItem) - requiredSpace)
                        <= (int)(this.orientationHelper.GetEndAfterPadding()))
                    {
                        return true;
                    }
                }
                else
                {
                    if ((int)(this.orientationHelper.GetItemStart(endItem) + requiredSpace)
                        >= (int)(this.orientationHelper.GetStartAfterPadding()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        internal void UpdateLayoutState(int layoutDirection, float requiredSpace, bool canUseExistingSpace)
        {
            // Prepares the shared cursor to continue filling just beyond the edge child for a
            // scroll of requiredSpace. If there is no edge child it returns early, leaving Extra
            // and LayoutDirection set and the rest unchanged.
            this.layoutState.Extra = 0f;

            // fill towards end
            this.layoutState.LayoutDirection = layoutDirection;
            float scrollingOffset;
            ScrollableItem referenceChild = null;
            if (layoutDirection == LayoutState.LAYOUT_END)
            {
                // The cursor takes the end-most child's indices and type. The offset starts at
                // that child's end, and NextIndex later moves past it.
                this.layoutState.Extra += this.orientationHelper.GetEndPadding();
                referenceChild = this.GetChildClosestToEnd();

                if (referenceChild == null)
                {
                    return;
                }

                layoutState.ItemDirection = shouldReverseLayout ? 
                    LayoutState.ITEM_DIRECTION_HEAD : LayoutState.ITEM_DIRECTION_TAIL;
                layoutState.CurrentGroupIndex = referenceChild.LayoutGroupIndex;
                layoutState.CurrentItemIndex = referenceChild.LayoutItemIndex;
                layoutState.CurrentItemType = (int)referenceChild.ItemType;

                layoutState.Offset = this.GetColumnEnd(referenceChild);

                // On the last page with blank space allowed, the room is the distance needed to
                // centre the item (Center focus) or bring it to the start edge. This lets the
                // final item scroll past the content end.
                if (LastPageBlankEnabled && IsLastPage(referenceChild, requiredSpace))
                {
                    if (FixedFocusType == FixedFocusTypes.Center)
                    {
                        scrollingOffset = (this.GetColumnMaxEnd(referenceChild) + this.GetColumnMinStart(referenceChild))
                            / 2.0f - (this.orientationHelper.GetEndAfterPadding() + this.orientationHelper.GetStartAfterPadding()) / 2.0f;
                    }
                    else
                    {
                        scrollingOffset = this.GetColumnMinStart(referenceChild)
                            - this.orientationHelper.GetStartAfterPadding();
                    }
                }
                else
                {
                    // The usual room is how far the end-most child already sticks out past the end
                    // padding. Example: child end 1060 and padding 1000 give 60.
                    scrollingOffset = this.GetColumnMaxEnd(referenceChild) - this.orientationHelper.GetEndAfterPadding();
                }
            }
            else
            {
                // Start side mirror: the room is measured from the start-most child back to the
                // start padding, or to the centre or end edge on a blank last page.
                this.layoutState.Extra += this.orientationHelper.GetStartAfterPadding();
                referenceChild = this.GetChildClosestToStart();

                if (referenceChild == null)
                {
                    return;
                }

                this.layoutState.ItemDirection = this.shouldReverseLayout ?
                    LayoutState.ITEM_DIRECTION_TAIL : LayoutState.ITEM_DIRECTION_HEAD;
                layoutState.CurrentGroupIndex = referenceChild.LayoutGroupIndex;
                layoutState.CurrentItemIndex = referenceChild.LayoutItemIndex;
                layoutState.CurrentItemType = (int)referenceChild.ItemType;

                layoutState.Offset = this.GetColumnStart(referenceChild);

                if (LastPageBlankEnabled && IsLastPage(referenceChild, requiredSpace))
                {
                    if (FixedFocusType == FixedFocusTypes.Center)
                    {
                        scrollingOffset = -(this.GetColumnMaxEnd(referenceChild) + this.GetColumnMinStart(referenceChild)) 
                            / 2.0f + (this.orientationHelper.GetEndAfterPadding()+this.orientationHelper.GetStartAfterPadding()) / 2.0f;
                    }
                    else
                    {
                        scrollingOffset = -this.GetColumnMaxEnd(referenceChild)
                            + this.orientationHelper.GetEndAfterPadding();
                    }
                }
                else
                {
                    scrollingOffset = -this.GetColumnMinStart(referenceChild)
                        + this.orientationHelper.GetStartAfterPadding();
                }
            }

            // Advances past the edge child so the next Fill lays out the element after it. The
            // return value is not checked here; an invalid cursor makes HasMore stop the Fill.
            this.NextIndex();
            this.layoutState.ShouldOffsetGap = true;
            this.layoutState.Available = requiredSpace;

            // Room that already exists off screen does not need new elements, so it is taken off
            // the space to fill.
            if (canUseExistingSpace)
            {
                this.layoutState.Available -= scrollingOffset;
            }

            this.layoutState.ScrollingOffset = scrollingOffset;
            // Cache space is reduced by the item views already lying beyond that edge, counted by
            // GetCachedSize.
            this.layoutState.CacheSize = this.CacheSize - this.GetCachedSize(requiredSpace, layoutDirection == LayoutState.LAYOUT_END);
        }

        // When applyOffset is true, scrolling motion is applied by configuring a LinearLayout offset.
        // In linear layout, the LinearLayout sets motion values(ex x, y, alpha, ...) to a compositor,
        // and then the compositor handles the synchronous position and alpha changes.
        // When GetItemsInfo function is used in some application scenarios, for instance scrolling a list by mouse,
        // the returned position value of LinearLayout items is the scrolled values plus the offset.
        // This can cause that the returned position is not the correct state of the list but a temporarily animated state.
        // On the other hand, if applyOffset is false, the position will be updated immediately by properly applying each item's position value.
        internal float ScrollBy(float dy, Recycler recycler, bool immediate = false, bool bRecycle = true, bool bApplyOffset = true)
        {
            // With no children or a zero delta nothing moves and 0 is returned.
            if (GetChildCount() == 0 || dy == 0)
            {
                return 0;
            }

            layoutState.ApplyPosition = true;

            // A negative delta fills at the end and a positive one at the start. The amount is
            // handled as a magnitude.
            int layoutDirection = dy < 0 ? LayoutState.LAYOUT_END : LayoutState.LAYOUT_START;
            float absDy = Math.Abs(dy);
            this.UpdateLayoutState(layoutDirection, absDy, true);
            // Consumed is the room that already existed plus what Fill added. Example: delta −100,
            // existing room 60 and a fill of 80 give 140, which covers the request, so −100 is
            // returned. With a fill of 0, the scroll is limited to 60, with its sign taken from
            // the layout direction.
            float consumed = this.layoutState.ScrollingOffset;
            float filled = this.Fill(recycler, this.layoutState, false);
            consumed += filled;

            if (consumed < 0)
            {
                return 0;
            }

            float scrolled = absDy > consumed ? (-layoutDirection * consumed) : dy;

            // Fixed-focus scrolling snaps to the first view or folder, in child order, that would
            // lie fully inside the margins after the scroll. That child is brought to position 0
            // in left-to-right layouts, or its end to GetEnd in right-to-left ones.
            if (this.FixedFocusScrollEnabled && !immediate)
            {
                int childCount = GetChildCount();
                float startOffset = -this.orientationHelper.GetStartMargin();
                float endOffset = this.orientationHelper.GetEnd() + this.orientationHelper.GetEndMargin();
                for (int i = 0; i < childCount; i++)
                {
                    var item = this.GetChildAt(i);
                    if (item == null || !item.IsViewOrFolder)
                    {
                        continue;
                    }

                    if (this.orientationHelper.GetItemStart(item) + scrolled < startOffset ||
                        this.orientationHelper.GetItemEnd(item) + scrolled > endOffset)
                    {
                        continue;
                    }

                    if (!IsLayoutRTL())
                    {
                        scrolled = -this.orientationHelper.GetItemStart(item);
                    }
                    else
                    {
                        scrolled = this.orientationHelper.GetEnd() - this.orientationHelper.GetItemEnd(item);
                    }

                    break;
                }
            }

            // Recycling uses the planned delta before anything moves, so it judges the children by
            // where they will end up.
            if (bRecycle)
            {
                this.RecycleByLayoutState(recycler, scrolled, immediate);
            }

            if (bApplyOffset)
            {
                this.orientationHelper.OffsetChildren(scrolled, immediate);
            }
            else
            {
                // ApplyOffset is false, this function only set properly item positions. 
                // In this mode the scrollby only used by launching offsetChildren. Scrollby has 2 stages such as transforming and scrolling graphical geometry. Because of ApplyPosition is false the transforming motion is skipped. This is a bit different from Android.
                OffsetChildrenRect(scrolled);
            }

            return scrolled;
        }

        internal void LayoutChildren(Recycler recycler, ref float startOffset, ref float endOffset)
        {
            int layoutDirection;
            // This value is used only as the direction hint for EnsureAnchorReady, using the
            // item-direction constants.
            if (this.anchorInfo.LayoutFromEnd)
            {
                layoutDirection = this.shouldReverseLayout ?
                    LayoutState.ITEM_DIRECTION_TAIL : LayoutState.ITEM_DIRECTION_HEAD;
            }
            else
            {
                layoutDirection = this.shouldReverseLayout ?
                    LayoutState.ITEM_DIRECTION_HEAD : LayoutState.ITEM_DIRECTION_TAIL;
            }

            if (this.anchorInfo.ItemIndex >= 0 &&
                (this.anchorInfo.ItemIndex < GetItemCount(this.anchorInfo.GroupIndex) &&
                this.anchorInfo.ItemType == (int)ScrollableItem.Type.TYPE_ITEM_VIEW))
            {
                this.EnsureAnchorReady(recycler, this.anchorInfo, layoutDirection);
            }

            // All attached views go to the scrap first, so the two fills below re-add from the
            // recycler exactly the elements that fit.
            ScrapAttachedViews(recycler);

            // Two passes run from the same anchor. The first lays out the anchor element itself
            // with no leading gap. The second starts after NextIndex moves past the anchor, with
            // gaps enabled. If NextIndex fails, the second pass is skipped.
            if (this.anchorInfo.LayoutFromEnd)
            {
                // Fill towards start
                this.UpdateLayoutStateToFillStart(this.anchorInfo.GroupIndex,
                    this.anchorInfo.ItemIndex, this.anchorInfo.ItemType, this.anchorInfo.Coordinate);
                this.layoutState.ShouldOffsetGap = false;
                this.Fill(recycler, this.layoutState, false);
                // The reported start edge is the smaller of the fill cursor and the start of the
                // child nearest the start.
                startOffset = this.layoutState.Offset;
                ScrollableItem firstElement = this.GetChildClosestToStart();
                float firstStartOffset = this.GetColumnMinStart(firstElement);
                if (firstStartOffset < startOffset)
                {
                    startOffset = firstStartOffset;
                }

                // Fill towards end
                this.UpdateLayoutStateToFillEnd(this.anchorInfo.GroupIndex,
                    this.anchorInfo.ItemIndex, this.anchorInfo.ItemType, this.anchorInfo.Coordinate);
                this.layoutState.ShouldOffsetGap = true;
                if (this.NextIndex())
                {
                    this.Fill(recycler, this.layoutState, false);
                    ScrollableItem lastElement = this.GetChildClosestToEnd();
                    float lastEndOffset = this.GetColumnMaxEnd(lastElement);
                    if (this.layoutState.Offset > lastEndOffset)
                    {
                        this.layoutState.Offset = lastEndOffset;
                    }
                }
                endOffset = this.layoutState.Offset;
            }
            else
            {
                // Fill towards end
                this.UpdateLayoutStateToFillEnd(this.anchorInfo.GroupIndex,
                    this.anchorInfo.ItemIndex, this.anchorInfo.ItemType, this.anchorInfo.Coordinate);
                this.layoutState.ShouldOffsetGap = false;
                this.Fill(recycler, this.layoutState, false);
                // In the from-start order the end edge is the larger of the fill cursor and the
                // last child's maximum end.
                endOffset = this.layoutState.Offset;
                ScrollableItem lastElement = this.GetChildClosestToEnd();
                float lastEndOffset = this.GetColumnMaxEnd(lastElement);
                if (lastEndOffset > endOffset)
                {
                    endOffset = lastEndOffset;
                }

                // Fill towards start
                this.UpdateLayoutStateToFillStart(this.anchorInfo.GroupIndex,
                    this.anchorInfo.ItemIndex, this.anchorInfo.ItemType, this.anchorInfo.Coordinate);
                this.layoutState.ShouldOffsetGap = true;
                if (this.NextIndex())
                {
                    this.Fill(recycler, this.layoutState, false);

                    ScrollableItem firstElement = this.GetChildClosestToStart();
                    float firstStartOffset = this.GetColumnMinStart(firstElement);
                    if (this.layoutState.Offset < firstStartOffset)
                    {
                        this.layoutState.Offset = firstStartOffset;
                    }
                }

                startOffset = this.layoutState.Offset;
            }
        }

        internal void CorrectChildren(Recycler recycler, float startOffset, float endOffset, bool bApplyOffset)
        {
            // Gaps are allowed to remain when blank last pages are enabled.
            if (this.LastPageBlankEnabled)
                return;

            if (GetChildCount() > 0)
            {
                // Reversed layouts close the end gap first, allowing a direct child offset, then
                // the start gap. Normal layouts do the opposite. The first correction is carried
                // into the second edge's offset, and both amounts add up in anchorInfo.offset,
                // truncated to int.
                if (this.shouldReverseLayout)
                {
                    float scrollingOffset =
                        this.FixLayoutEndGap(endOffset, recycler, true, bApplyOffset);
                    startOffset += scrollingOffset;
                    this.anchorInfo.offset += (int)scrollingOffset;
                    scrollingOffset = this.FixLayoutStartGap(startOffset, recycler, false, bApplyOffset);
                    this.anchorInfo.offset += (int) scrollingOffset;
                }
                else
                {
                    float scrollingOffset =
                        this.FixLayoutStartGap(startOffset, recycler, true, bApplyOffset);
                    endOffset += scrollingOffset;
                    this.anchorInfo.offset += (int)scrollingOffset;
                    scrollingOffset = this.FixLayoutEndGap(endOffset, recycler, false, bApplyOffset);
                    this.anchorInfo.offset += (int) scrollingOffset;
                }

                // A non-zero accumulated correction is finally applied as a scroll with the view
                // offset enabled.
                if (this.anchorInfo.offset != 0)
                {
                    ScrollBy(this.anchorInfo.offset, recycler, false, true, true);
                }
            }
        }

        internal virtual void LayoutChunk(Recycler recycler, LayoutState layoutState, LayoutChunkResult result)
        {
            // The gap is computed before Next, because Next advances the cursor this method reads.
            // With no view, Finished stops the Fill loop.
            int offsetGap = GetOffsetGap(layoutState);
            ScrollableItem item = this.Next(recycler);
            if (item == null || item.ItemView == null)
            {
                result.Finished = true;
                return;
            }

            // Tail fills append and head fills insert at index 0, so child order always matches
            // on-screen order.
            if (layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                this.AddView(item);
            }
            else
            {
                this.AddView(item, 0);
            }

            this.OffsetGap(offsetGap);

            if (orientation == VERTICAL)
            {
                item.Padding.Top = item.ArrowPrevEnabled ? EditItemGap - ColGap : 0;
                item.Padding.Bottom = item.ArrowNextEnabled ? EditItemGap - ColGap : 0;
                item.Padding.Left = item.Padding.Right = 0;

                // Vertical items span the content width. With push-back, any non-normal state uses
                // the focused scale factor to grow the top and bottom padding.
                item.Rect.Width = SizeWidth - PaddingLeft - PaddingRight;
                if (this.PushedBackEnabled && item.CurrentState != StateUtility.Normal)
                {
                    Vector3 scaleFactor = GetItemScaleFactorByState(item, StateUtility.Focused);
                    item.Padding.Top += (int)(item.ItemView.SizeHeight * (scaleFactor.Y - 1) / 2);
                    item.Padding.Bottom += (int)(item.ItemView.SizeHeight * (scaleFactor.Y - 1) / 2);
                }
                item.Rect.Height = item.ItemView.SizeHeight + (item.Padding.Top + item.Padding.Bottom);

                // In right-to-left layouts, a fixed-width view is right-aligned inside the
                // padding. Other views start at the left padding.
                item.Rect.X = IsLayoutRTL() && item.ItemView.LayoutParam.WidthResizePolicy == ResizePolicyTypes.Fixed
                    ? SizeWidth - PaddingRight - item.ItemView.SizeWidth : PaddingLeft;

                // Filling toward the end places the item at the cursor. Filling toward the start
                // places it so its far edge sits on the cursor.
                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.Y = layoutState.Offset;
                }
                else
                {
                    item.Rect.Y = layoutState.Offset - item.Rect.Height;
                }

                item.LayoutView(this.layoutState.ApplyPosition);

                // Because box view is not show on screen, SetPadding function is not set any changes to size and position values.
                if (item.Rect.Height != (item.ItemView.SizeHeight + (item.Padding.Top + item.Padding.Bottom)))
                {
                    item.Rect.Height = item.ItemView.SizeHeight + (item.Padding.Top + item.Padding.Bottom);
                }
            }
            else
            {
                item.Padding.Left = item.ArrowPrevEnabled ? EditItemGap - ColGap : 0;
                item.Padding.Right = item.ArrowNextEnabled ? EditItemGap - ColGap : 0;
                item.Padding.Top = item.Padding.Bottom = 0;

                // Horizontal items sit below the group title band. Example: PaddingTop 10, title
                // 40 and TitleGap 8 give Y 58 and height SizeHeight − 58 − PaddingBottom. Without
                // a title, Y is just PaddingTop.
                int groupTitleHeight = GetGroupTitleHeight(item.LayoutGroupIndex);
                float itemStartPos = PaddingTop + (groupTitleHeight != 0 ? (groupTitleHeight + TitleGap) : 0);
                if (this.PushedBackEnabled)
                {
                    // Push-back grows the padding for the focus position from info. A selected
                    // item's padding is replaced outright, which also drops its arrow padding.
                    if (item.LayoutGroupIndex == info.FocusGroupIndex && item.LayoutItemIndex == info.FocusItemIndex)
                    {
                        Vector3 scaleFactor = GetItemScaleFactorByState(item, StateUtility.Focused);
                        item.Padding.Left += (int)(item.ItemView.SizeWidth * (scaleFactor.X - 1.0f) / 2.0f);
                        item.Padding.Right += (int)(item.ItemView.SizeWidth * (scaleFactor.X - 1.0f) / 2.0f);
                    }
                    else if (item.ItemView?.State?.CurrentState == StateUtility.Selected)
                    {
                        float scaleFactorX = GetItemScaleFactorByState(item, StateUtility.Selected).X;
                        item.Padding.Right = item.Padding.Left = (int)(item.ItemView.SizeWidth * (scaleFactorX - 1.0f) / 2.0f);
                    }
                }

                if (item.ItemView != null)
                {
                    item.Rect.Width = item.ItemView.SizeWidth + item.Padding.Left + item.Padding.Right;
                }
                item.Rect.Height = SizeHeight - itemStartPos - PaddingBottom;

                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.X = layoutState.Offset;
                }
                else
                {
                    item.Rect.X = layoutState.Offset - item.Rect.Width;
                }
                item.Rect.Y = itemStartPos;

                item.LayoutView(this.layoutState.ApplyPosition);
            }

            // Consumed counts the gap as well as the size. The offset advances by the size only,
            // because OffsetGap already moved it by the gap.
            result.Consumed = orientationHelper.GetItemMeasurement(item) + offsetGap;
            layoutState.Offset += orientationHelper.GetItemMeasurement(item) * layoutState.LayoutDirection;

            if (item.ItemView != null)
            {
                result.Focusable = item.ItemView.Focusable;
            }
        }

        /// <summary>
        /// Adjusts group titles after a fill. The walk runs from the last child to the first, so a
        /// group's first item or folder is seen before its title, and that element is kept in
        /// refItem. A title is adjusted only when it belongs to the same group as refItem.
        /// </summary>
        private void UpdateGroupTitleWidth()
        {
            FluxLogger.InfoP("Update group title width !! ", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L,
                null, null, null, null, null,
                9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");
            ScrollableItem firstItem = GetFocusedItem();
            ScrollableItem refItem = null;
            int childCount = GetChildCount();
            for (int i = childCount - 1; i >= 0; i--)
            {
                var item = this.GetChildAt(i);
                if (item == null || item.ItemView == null)
                    continue;

                if (item.ItemType == ScrollableItem.Type.TYPE_GROUP_TITLE)
                {
                    if (refItem != null && item.GroupIndex == refItem.GroupIndex)
                    {
                        // When the focused item is in the title's group, overlaps the title, and
                        // info exists outside long-press mode, "Push" moves the title up by half
                        // the item's focused growth and "Hide" hides it. Otherwise both are
                        // undone.
                        if (firstItem != null && firstItem.GroupIndex == item.GroupIndex &&
                            IsOverlaidOnTitle(firstItem, item) && !this.info?.LongPressMode == true)
                        {
                            if (this.SubtitleMotionType == "Push")
                            {
                                item.Padding.Top =
                                    (int)(-firstItem.ItemView.SizeHeight *
                                          (GetItemScaleFactorByState(firstItem, StateUtility.Focused).Y - 1) / 2);
                            }
                            else if (this.SubtitleMotionType == "Hide")
                            {
                                item.ItemView.Opacity = Constant.OPACITY_HIDE;
                            }
                        }
                        else
                        {
                            if (this.SubtitleMotionType == "Push")
                            {
                                item.Padding.Top = 0;
                            }
                            else if (this.SubtitleMotionType == "Hide")
                            {
                                item.ItemView.Opacity = Constant.OPACITY_ORIGINAL;
                            }
                        }

                        // the first item after group title can be focussed, so must reset width, x with group's column count
                        if (this.orientation == HORIZONTAL)
                        {
                            // group title push motion attention
                            if (item.GroupIndex == GetGroupCount() - 1 && !LoopEnabled)
                            {
                                // prevent width of group title display over component width
                                item.Rect.Width = DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width);
                            }
                            else
                            {
                                // After a folder, the title matches the folder's width. After an
                                // item it spans the group's columns, capped at the UI area width.
                                // Example: item width 300, spacing 20 and 4 columns give 1280
                                // before the cap.
                                if (refItem.ItemType == ScrollableItem.Type.TYPE_GROUP_FOLDER)
                                {
                                    item.Rect.Width = refItem.ItemView.SizeWidth;
                                }
                                else
                                {
                                    item.Rect.Width = Math.Min(
                                        (refItem.ItemView.SizeWidth + this.orientationHelper.GetItemSpacing()) *
                                        GetColumnCount(item.GroupIndex),
                                        DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width));
                                }
                            }

                            // The title lines up with the right edge of its first element in
                            // reversed layouts and with the left edge otherwise.
                            if (shouldReverseLayout)
                            {
                                item.Rect.X = refItem.Rect.Right() - item.Rect.Width;
                            }
                            else
                            {
                                item.Rect.X = refItem.Rect.X;
                            }

                            FluxLogger.InfoP("group1stItem:%s1 (%d1,%d2 %d3*%d4)",
                                (int)refItem.Rect.X, (int)refItem.Rect.Y, (int)refItem.Rect.Width, (int)refItem.Rect.Height, 9999999L,
                                refItem?.ItemView.Name, null, null, null, null,
                                9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");
                            FluxLogger.InfoP("groupTitleItem:%s1 (%d1,%d2 %d3*%d4)",
                                (int)item.Rect.X, (int)item.Rect.Y, (int)item.Rect.Width, (int)item.Rect.Height, 9999999L,
                                item?.ItemView.Name, null, null, null, null,
                                9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

                            item.LayoutView(this.layoutState.ApplyPosition);
                        }
                    }
                }
                else if (item.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW && item.ItemIndex == 0)
                {
                    refItem = item;
                }
                else if (item.ItemType == ScrollableItem.Type.TYPE_GROUP_FOLDER)
                {
                    refItem = item;
                }
            }
        }

        private void LayoutItem(Recycler recycler, bool caching, ref LayoutChunkResult layoutChunkResult,
            ref int remainingCache)
        {
            // The shared result is reset before each element and then handed to the layout method
            // for the cursor's type. Only item views and folders use up cache slots; titles and
            // dividers are laid out without counting.
            layoutChunkResult.ResetInternal();
            if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_TITLE)
            {
                this.LayoutGroupTitle(recycler, this.layoutState, layoutChunkResult);
            }
            else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_DIVIDER)
            {
                this.LayoutGroupDivider(recycler, this.layoutState, layoutChunkResult);
            }
            else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER)
            {
                this.LayoutItemDivider(recycler, this.layoutState, layoutChunkResult);
            }
            else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_FOLDER)
            {
                this.LayoutGroupFolder(recycler, this.layoutState, layoutChunkResult);
                if (caching)
                {
                    remainingCache -= 1;
                }
            }
            else
            {
                this.LayoutChunk(recycler, this.layoutState, layoutChunkResult);
                if (caching)
                {
                    remainingCache -= 1;
                }
            }
        }

        internal float Fill(Recycler recycler, LayoutState layoutState, bool stopOnFocusable = false)
        {            
            // Space is Available plus Extra. Once it runs out, further elements count only against
            // the cache and no longer reduce Available. Every caller passes this.layoutState,
            // which the loop also updates directly, so the two must be the same object.
            float start = layoutState.Available;
            float remainingSpace = layoutState.Available + layoutState.Extra;
            int remainingCache = layoutState.CacheSize;
            var layoutChunkResult = this.layoutChunkResultInst;
            while ((remainingSpace > 0 || remainingCache > 0) && HasMore())
            {
                bool caching = !(remainingSpace > 0);
                this.LayoutItem(recycler, caching, ref layoutChunkResult, ref remainingCache);
                // After the first element every later one gets its gap. This is how
                // LayoutChildren's cleared flag limits the gap skip to the anchor.
                layoutState.ShouldOffsetGap = true;

                if (caching)
                {
                    continue;
                }

                // Elements flagged IgnoreConsumed, such as horizontal titles, take no space.
                if (!layoutChunkResult.IgnoreConsumed)
                {
                    this.layoutState.Available -= layoutChunkResult.Consumed;
                    // we keep a separate remainingSpace because layoutState.available is important for
                    // recycling
                    remainingSpace -= layoutChunkResult.Consumed;
                }

                if (stopOnFocusable && layoutChunkResult.Focusable)
                {
                    break;
                }
            }

            UpdateGroupTitleWidth();

            // Returns the space taken from Available. Example: Available 300, Extra 40 and
            // elements of 120 lay out three; Available ends at −60 and 360 is returned.
            return start - layoutState.Available;
        }

        /// <summary>
        /// Lays out elements, without any space or cache limit, until the cursor has passed the
        /// given end element. The flag is set before that element is laid out, so the end element
        /// is included. The walk also stops early if HasMore fails.
        /// </summary>
        internal void FillWithEndItem(Recycler recycler, LayoutState layoutState, int endGroupIndex, int endItemIndex, int endItemType)
        {
            bool hasMore = true;
            int remainingCache = 0;
            var layoutChunkResult = this.layoutChunkResultInst;
            while (hasMore && HasMore())
            {
                FluxLogger.InfoP("layoutstate: %d1,%d2 %d3",
                    layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex, layoutState.CurrentItemType, 9999999L, 9999999L,
                    null, null, null, null, null,
                    9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");
                if (layoutState.CurrentGroupIndex == endGroupIndex &&
                    layoutState.CurrentItemIndex == endItemIndex && layoutState.CurrentItemType == endItemType)
                {
                    hasMore = false;
                }

                this.LayoutItem(recycler, false, ref layoutChunkResult, ref remainingCache);
                layoutState.ShouldOffsetGap = true;
            }

            UpdateGroupTitleWidth();
        }

        internal ScrollableItem Next(Recycler recycler)
        {
            // Fetches the view for the cursor position and then advances the cursor. Callers must
            // read anything that depends on the current position, such as the gap, before calling
            // this.
            ScrollableItem item = recycler.GetViewForPosition(
                layoutState.CurrentGroupIndex, layoutState.CurrentItemIndex, layoutState.CurrentItemType);
            NextIndex();

            return item;
        }

        private int SkipEmptyGroup(int itemDirection, int groupIndex, float offset, bool loopEnabled)
        {
            // Out-of-range indices are returned unchanged unless looping is on. With looping,
            // passing the end wraps to group 0. Going below 0 wraps to the last group in two-way
            // loop mode, or while the offset is still inside the start side of the padding (or the
            // end side in right-to-left layouts).
            if (!this.IsValidGroupIndex(groupIndex))
            {
                if (!loopEnabled)
                {
                    return groupIndex;
                }

                if (groupIndex >= GetGroupCount())
                {
                    groupIndex = 0;
                }
                else if (LoopMode == LOOP_TWOWAY || (!IsLayoutRTL() && (offset > orientationHelper.GetStartAfterPadding())) ||
                    (IsLayoutRTL() && (offset < orientationHelper.GetEndAfterPadding())))
                {
                    groupIndex = GetGroupCount() - 1;
                }
                else
                {
                    return groupIndex;
                }
            }

            if (this.GetItemCount(groupIndex) > 0)
            {
                return groupIndex;
            }

            // From an empty group, the search continues in the fill direction to the next group
            // with items. When none exists, the result is the group count at the tail or −1 at the
            // head, which callers treat as the end. Example: counts [2,0,0,5] give 3 from group 1
            // toward the tail, and 0 from group 2 toward the head.
            int g = groupIndex;
            if (itemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                int groupCount = GetGroupCount();
                g = groupIndex + 1;
                for (; g < groupCount; g++)
                {
                    if (this.GetItemCount(g) > 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                g = groupIndex - 1;
                for (; g >= 0; g--)
                {
                    if (this.GetItemCount(g) > 0)
                    {
                        break;
                    }
                }
            }

            return g;
        }

        /// <summary>
        /// Moves the cursor one element. Toward the tail, a group runs title, item 0, item divider
        /// 0, …, last item, last item divider, group divider, then the next title; a folded group
        /// runs title, folder, group divider. Toward the head the order is reversed. It returns
        /// false for an invalid group or when stepping past the first or last group, with the
        /// cursor left out of range so HasMore stops the fill.
        /// </summary>
        internal bool NextIndex()
        {
            if (!this.IsValidGroupIndex(layoutState.CurrentGroupIndex))
            {
                FluxLogger.WarnP("%d1 is invalid index", layoutState.CurrentGroupIndex, 9999999L, 9999999L, 9999999L, 9999999L,
                    null, null, null, null, null,
                    9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");
                return false;
            }

            // The focused group stays unfolded. With no focus, the selected group stays unfolded
            // when KeepUnfoldedAtSelectState is set.
            int foldGroupIndex = info.FocusGroupIndex != -1 ? info.FocusGroupIndex : KeepUnfoldedAtSelectState ? info.SelectGroupIndex : -1;

            if (this.layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_TITLE)
                {
                    // fold 모드에서 그룹 폴더는 맨 앞에 그린다
                    if (this.layoutState.CurrentGroupIndex != foldGroupIndex && IsGroupFoldable(this.layoutState.CurrentGroupIndex))
                    {
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_FOLDER;
                    }
                    else
                    {
                        this.layoutState.CurrentItemIndex = 0;
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_ITEM_VIEW;
                    }
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER;
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER)
                {
                    if (this.layoutState.CurrentItemIndex == (GetItemCount(this.layoutState.CurrentGroupIndex) - 1))
                    {
                        this.layoutState.CurrentItemIndex = NO_POSITION;
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_DIVIDER;
                    }
                    else
                    {
                        this.layoutState.CurrentItemIndex += 1;
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_ITEM_VIEW;
                    }
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_DIVIDER)
                {
                    this.layoutState.CurrentGroupIndex = SkipEmptyGroup(
                        this.layoutState.ItemDirection, this.layoutState.CurrentGroupIndex + 1, this.layoutState.Offset, LoopEnabled);
                    this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_TITLE;

                    if (this.layoutState.CurrentGroupIndex >= GetGroupCount())
                    {
                        FluxLogger.WarnP("%d1 is invalid index, the max value should be %d2",
                            this.layoutState.CurrentGroupIndex, GetGroupCount() - 1, 9999999L, 9999999L, 9999999L,
                            null, null, null, null, null,
                            9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");
                        return false;
                    }
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_FOLDER)
                {
                    this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_DIVIDER;
                }
            }
            else
            {
                if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_TITLE)
                {
                    this.layoutState.CurrentGroupIndex = SkipEmptyGroup(
                        this.layoutState.ItemDirection, this.layoutState.CurrentGroupIndex - 1, this.layoutState.Offset, LoopEnabled);
                    this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_DIVIDER;

                    if (this.layoutState.CurrentGroupIndex < 0)
                    {
                        FluxLogger.WarnP("%d1 is invalid index", this.layoutState.CurrentGroupIndex, 9999999L, 9999999L, 9999999L, 9999999L,
                            null, null, null, null, null,
                            9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");
                        return false;
                    }
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    if (this.layoutState.CurrentItemIndex == 0)
                    {
                        this.layoutState.CurrentItemIndex = NO_POSITION;
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_TITLE;
                    }
                    else
                    {
                        this.layoutState.CurrentItemIndex -= 1;
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER;
                    }
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER)
                {
                    this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_ITEM_VIEW;
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_DIVIDER)
                {
                    // fold 모드에서 그룹 폴더는 맨 앞에 그린다
                    if (this.layoutState.CurrentGroupIndex != foldGroupIndex && IsGroupFoldable(this.layoutState.CurrentGroupIndex))
                    {
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_FOLDER;
                    }
                    else
                    {
                        this.layoutState.CurrentItemIndex = GetItemCount(this.layoutState.CurrentGroupIndex) - 1;
                        this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER;
                    }
                }
                else if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_GROUP_FOLDER)
                {
                    this.layoutState.CurrentItemType = (int)ScrollableItem.Type.TYPE_GROUP_TITLE;
                }
            }

            return true;
        }

        private bool HasMore()
        {
            // Item views and item dividers need a valid item index. Titles, folders and group
            // dividers only need a valid group.
            if (this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_ITEM_VIEW ||
                this.layoutState.CurrentItemType == (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER)
            {
                return IsValidItemIndex(this.layoutState.CurrentGroupIndex, this.layoutState.CurrentItemIndex);
            }
            else
            {
                return IsValidGroupIndex(this.layoutState.CurrentGroupIndex);
            }
        }

        private void LayoutGroupTitle(Recycler recycler, LayoutState layoutState, LayoutChunkResult result)
        {
            int offsetGap = GetOffsetGap(layoutState);
            ScrollableItem item = this.Next(recycler);
            if (item == null || item.ItemView == null)
            {
                // A missing title view marks the result as IgnoreConsumed rather than Finished, so
                // the fill carries on without spending space on it.
                result.IgnoreConsumed = true;
                return;
            }

            if (layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                this.AddView(item);
            }
            else
            {
                this.AddView(item, 0);
            }

            this.OffsetGap(offsetGap);
            // The title's measured height is stored in GroupTitleHeightList, which
            // GetGroupTitleHeight and the horizontal item bands read later.
            if (!item.ItemView.Focused)
            {
                this.GroupTitleHeightList[item.LayoutGroupIndex] = (int)item.ItemView.SizeHeight;

                // Because previoous item view does not be focused. For instance scroll up key event triggers this function.
                // Screen focus is set to this item view.
                if (item.LayoutGroupIndex == info.FocusGroupIndex)
                {
                    item.ItemView.SetFocus();
                }
            }

            int groupTitleHeight = GetGroupTitleHeight(item.LayoutGroupIndex);
            item.Rect.Width = SizeWidth - PaddingLeft - PaddingRight;
            item.Rect.Height = item.ItemView.SizeHeight;

            if (this.orientation == VERTICAL)
            {
                item.Rect.X = PaddingLeft;
                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    // Vertically the title is bottom-aligned inside its band. Example: offset 100,
                    // band 60 and view height 40 give Y 120.
                    item.Rect.Y = layoutState.Offset + groupTitleHeight - item.Rect.Height;
                }
                else
                {
                    item.Rect.Y = layoutState.Offset - item.Rect.Height;
                }

                item.LayoutView(this.layoutState.ApplyPosition);

                result.Consumed = groupTitleHeight + offsetGap;
                layoutState.Offset += groupTitleHeight * layoutState.LayoutDirection;
            }
            else
            {
                // To get group title rect for display size adjustment at update group title width
                if (!shouldReverseLayout)
                {
                    item.Rect.X = layoutState.Offset;
                }
                else
                {
                    item.Rect.X = layoutState.Offset - item.Rect.Width;
                }
                item.Rect.Y = PaddingTop + groupTitleHeight - item.Rect.Height;

                item.LayoutView(this.layoutState.ApplyPosition);

                result.IgnoreConsumed = true;
            }

            // When this group's attached title is shown at full opacity, this title is hidden. Its
            // top padding aligns its bottom with the attached title's bottom.
            if (AttachedTitle != null && AttachedTitle.GroupIndex == item.GroupIndex)
            {
                if (AttachedTitle.TitleView?.Opacity == Constant.OPACITY_ORIGINAL)
                {
                    item.ItemView.Opacity = Constant.OPACITY_HIDE;
                }

                item.Padding.Top = (int)((AttachedTitle.TitleView.PositionY + AttachedTitle.TitleView.SizeHeight) - item.ItemView.SizeHeight - item.Rect.Y);
            }
        }

        /// <summary>
        /// Lays out an item divider as a strip ItemDividerSpace thick. It spans the content width
        /// when vertical and the height under the title band when horizontal. A missing view leaves
        /// the result as LayoutItem reset it.
        /// </summary>
        private void LayoutItemDivider(Recycler recycler, LayoutState layoutState, LayoutChunkResult result)
        {
            int offsetGap = GetOffsetGap(layoutState);
            ScrollableItem item = this.Next(recycler);
            if (item == null || item.ItemView == null)
            {
                return;
            }

            if (layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                this.AddView(item);
            }
            else
            {
                this.AddView(item, 0);
            }

            this.OffsetGap(offsetGap);

            // unused margin and padding, reset values.
            item.Padding.Top = item.Padding.Bottom = item.Padding.Left = item.Padding.Right = 0;
            
            if (this.orientation == VERTICAL)
            {
                item.Rect.Width = SizeWidth - PaddingLeft - PaddingRight;
                item.Rect.Height = this.ItemDividerSpace;
                item.Rect.X = PaddingLeft;

                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.Y = layoutState.Offset;
                }
                else
                {
                    item.Rect.Y = layoutState.Offset - item.Rect.Height;
                }
                
                item.LayoutView(this.layoutState.ApplyPosition);
            }
            else
            {
                int groupTitleHeight = GetGroupTitleHeight(item.LayoutGroupIndex);
                float itemStartPos = PaddingTop + (groupTitleHeight != 0 ? (groupTitleHeight + TitleGap) : 0);
                item.Rect.Width = this.ItemDividerSpace;
                item.Rect.Height = SizeHeight - itemStartPos - PaddingBottom;
                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.X = layoutState.Offset;
                }
                else
                {
                    item.Rect.X = layoutState.Offset - item.Rect.Width;
                }
                item.Rect.Y = itemStartPos;

                item.LayoutView(this.layoutState.ApplyPosition);
            }

            result.Consumed = orientationHelper.GetItemMeasurement(item) + offsetGap;
            layoutState.Offset += orientationHelper.GetItemMeasurement(item) * layoutState.LayoutDirection;
        }

        /// <summary>
        /// Like the item divider, but GroupDividerSpace thick. Horizontally it spans the full
        /// height between the paddings, ignoring the title band.
        /// </summary>
        private void LayoutGroupDivider(Recycler recycler, LayoutState layoutState, LayoutChunkResult result)
        {
            int offsetGap = GetOffsetGap(layoutState);
            ScrollableItem item = this.Next(recycler);
            if (item == null || item.ItemView == null)
            {
                return;
            }

            if (layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                this.AddView(item);
            }
            else
            {
                this.AddView(item, 0);
            }

            this.OffsetGap(offsetGap);

            // unused margin and padding, reset values.
            item.Padding.Top = item.Padding.Bottom = item.Padding.Left = item.Padding.Right = 0;

            if (this.orientation == VERTICAL)
            {
                item.Rect.Width = SizeWidth - PaddingLeft - PaddingRight;
                item.Rect.Height = this.GroupDividerSpace;
                item.Rect.X = PaddingLeft;

                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.Y = layoutState.Offset;
                }
                else
                {
                    item.Rect.Y = layoutState.Offset - item.Rect.Height;
                }

                item.LayoutView(this.layoutState.ApplyPosition);
            }
            else
            {
                item.Rect.Width = this.GroupDividerSpace;
                item.Rect.Height = SizeHeight - PaddingTop - PaddingBottom;
                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.X = layoutState.Offset;
                }
                else
                {
                    item.Rect.X = layoutState.Offset - item.Rect.Width;
                }
                item.Rect.Y = PaddingTop;

                item.LayoutView(this.layoutState.ApplyPosition);
            }

            result.Consumed = orientationHelper.GetItemMeasurement(item) + offsetGap;
            layoutState.Offset += orientationHelper.GetItemMeasurement(item) * layoutState.LayoutDirection;
        }

        /// <summary>
        /// Folder padding is zeroed, so its rect is exactly the view size on the main axis.
        /// Horizontally it sits below the title band like an item.
        /// </summary>
        private void LayoutGroupFolder(Recycler recycler, LayoutState layoutState, LayoutChunkResult result)
        {
            int offsetGap = GetOffsetGap(layoutState);
            ScrollableItem item = this.Next(recycler);
            if (item == null || item.ItemView == null)
            {
                return;
            }

            if (layoutState.ItemDirection == LayoutState.ITEM_DIRECTION_TAIL)
            {
                this.AddView(item);
            }
            else
            {
                this.AddView(item, 0);
            }

            this.OffsetGap(offsetGap);

            item.Padding.Top = item.Padding.Bottom = item.Padding.Left = item.Padding.Right = 0;

            if (this.orientation == VERTICAL)
            {
                item.Rect.Width = SizeWidth - PaddingLeft - PaddingRight;
                item.Rect.Height = item.ItemView.SizeHeight + item.Padding.Top + item.Padding.Bottom;
                item.Rect.X = PaddingLeft;

                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.Y = layoutState.Offset;
                }
                else
                {
                    item.Rect.Y = layoutState.Offset - item.Rect.Height;
                }

                item.LayoutView(this.layoutState.ApplyPosition);
            }
            else
            {
                int groupTitleHeight = GetGroupTitleHeight(item.LayoutGroupIndex);
                float itemStartPos = PaddingTop + (groupTitleHeight != 0 ? (groupTitleHeight + TitleGap) : 0);
                item.Rect.Width = item.ItemView.SizeWidth + item.Padding.Left + item.Padding.Right;
                item.Rect.Height = SizeHeight - itemStartPos - PaddingBottom;
                if (layoutState.LayoutDirection == LayoutState.LAYOUT_END)
                {
                    item.Rect.X = layoutState.Offset;
                }
                else
                {
                    item.Rect.X = layoutState.Offset - item.Rect.Width;
                }
                item.Rect.Y = itemStartPos;

                item.LayoutView(this.layoutState.ApplyPosition);
            }

            result.Consumed = orientationHelper.GetItemMeasurement(item) + offsetGap;
            layoutState.Offset += orientationHelper.GetItemMeasurement(item) * layoutState.LayoutDirection;
        }

        /// <summary>
        /// Filling at the start means the content moves toward the end, so children leaving past
        /// the end are recycled, and the reverse holds for the other direction. dt is the scroll
        /// delta about to be applied.
        /// </summary>
        internal void RecycleByLayoutState(Recycler recycler, float dt, bool recycleImmediate)
        {
            if (layoutState.LayoutDirection == LayoutState.LAYOUT_START)
            {
                RecycleViewsFromEnd(recycler, dt, recycleImmediate);
            }
            else
            {
                RecycleViewsFromStart(recycler, dt, recycleImmediate);
            }
        }

        internal void RecycleViewsFromStart(Recycler recycler, float dt, bool recycleImmediate)
        {
            // A child survives if its end, after moving by dt, is still past the start margin. The
            // walk from the start side stops at the first view or folder that survives, and
            // everything before it, dividers included, is recycled. Example: margin 0 and dt −100
            // give a limit of 100; with ends at 50, 90 and 160 the first two go.
            float limit = -this.orientationHelper.GetStartMargin() - dt;
            int start = !shouldReverseLayout ? 0 : GetChildCount() - 1;
            int end = !shouldReverseLayout ? GetChildCount() : -1;
            int direction = end > start ? 1 : -1;
            for (int i = start; i != end; i += direction)
            {
                ScrollableItem item = this.GetChildAt(i);
                if (!item.IsViewOrFolder)
                {
                    continue;
                }
                else
                {
                    if (this.orientationHelper.GetItemEnd(item) > limit)
                    {
                        // stop here
                        bool stopItemFocusMove = true;
                        // In one-way loop mode, when the stopping item is item 0 of the first
                        // non-empty group, recycling runs with stopItemFocusMove false.
                        if (LoopEnabled && LoopMode == ScrollableLayoutManager.LOOP_ONEWAY && !shouldReverseLayout 
                            && item.ItemIndex == 0 && IsFirstNonEmptyGroup(item.GroupIndex))
                        {
                            stopItemFocusMove = false;
                        }
                        this.RecycleChildren(recycler, i - direction, start - direction, recycleImmediate, stopItemFocusMove);
                        return;
                    }
                }
            }
        }

        internal void RecycleViewsFromEnd(Recycler recycler, float dt, bool recycleImmediate)
        {
            // Mirror for the end side: a child survives while its start, after moving by dt, is
            // still before GetEnd plus the end margin. If no view or folder survives, nothing is
            // recycled.
            float limit = this.orientationHelper.GetEnd() + this.orientationHelper.GetEndMargin() - dt;
            int start = !shouldReverseLayout ? GetChildCount() - 1 : 0;
            int end = !shouldReverseLayout ? -1 : GetChildCount();
            int direction = end > start ? 1 : -1;
            for (int i = start; i != end; i += direction)
            {
                ScrollableItem item = this.GetChildAt(i);
                
                if (!item.IsViewOrFolder)
                {
                    continue;
                }
                else
                {
                    if (this.orientationHelper.GetItemStart(item) < limit)
                    {
                        // stop here
                        bool stopItemFocusMove = true;
                        if (LoopEnabled && LoopMode == ScrollableLayoutManager.LOOP_ONEWAY && shouldReverseLayout
                            && item.ItemIndex == 0  && IsFirstNonEmptyGroup(item.GroupIndex))
                        {
                            stopItemFocusMove = false;
                        }
                        this.RecycleChildren(recycler, i - direction, start - direction, recycleImmediate, stopItemFocusMove);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// True only for a valid group that has items when every earlier group is empty.
        /// </summary>
        private bool IsFirstNonEmptyGroup(int groupIndex)
        {
            if (!IsValidGroupIndex(groupIndex))
            {
                return false;
            }
            for (int g = 0; g < groupIndex; g++)
            {
                if (GetItemCount(g) > 0)
                {
                    return false;
                }
            }

            return GetItemCount(groupIndex) > 0;
        }

        /// <summary>
        /// For each view or folder in column bounceColumn, the child moves three display units (in
        /// pixels) in bounceDirection over a 200 window and then back over 500. Each start is
        /// delayed by 33 times a counter that stops at 5, so the stagger only covers the first
        /// five. Example: the third child runs 66–266 out and 266–766 back; the sixth and later
        /// start at 165.
        /// </summary>
        internal void ConfigureBounceBack(int startIndex, int endIndex, int bounceColumn, int columnCount, int bounceDirection)
        {
            int bounceCount = 0;
            int direction = endIndex > startIndex ? 1 : -1;
            for (int i = startIndex; i != endIndex; i += direction)
            {
                ScrollableItem child = this.GetChildAt(i);
                if (child?.ItemView == null)
                {
                    continue;
                }

                if (child.IsViewOrFolder && child.ItemIndex % columnCount == bounceColumn)
                {
                    // The motion starts from the view's current position, not its rect, so a view
                    // that is already displaced returns to that position.
                    float pos = this.orientation == HORIZONTAL ? child.ItemView.PositionX : child.ItemView.PositionY;
                    int startDelay = (33 * bounceCount);
                    int endDelay = startDelay + 200;

                    string posName = orientation == HORIZONTAL ? "PositionX" : "PositionY";
                    this.bounceBackAni.AnimateTo(child.ItemView, posName, pos + DisplayMetrics.Instance.UnitToPixel(3) * bounceDirection, startDelay, endDelay, CurveValues.BasicCurve);

                    startDelay = endDelay;
                    endDelay = startDelay + 500;
                    this.bounceBackAni.AnimateTo(child.ItemView, posName, pos, startDelay, endDelay, CurveValues.BasicCurve);

                    if (child.IsViewOrFolder && bounceCount < 5)
                    {
                        bounceCount++;
                    }
                }
            }
        }

        internal static readonly int HORIZONTAL = OrientationHelper.HORIZONTAL;
        internal static readonly int VERTICAL = OrientationHelper.VERTICAL;
        internal static readonly int NO_POSITION = ScrollableItem.NO_INDEX;
        /// <summary>
        /// Marks a pending scroll offset as unset.
        /// </summary>
        internal static readonly int INVALID_OFFSET = int.MinValue;

        /// <summary>
        /// Motion names passed to StopMotion to select which running motion to stop.
        /// </summary>
        internal static readonly string MOTION_INSERT = "Insert";
        internal static readonly string MOTION_DELETE = "Delete";
        internal static readonly string MOTION_FOCUSMOVE = "FocusMove";
        internal static readonly string MOTION_SIZECHANGED = "SizeChange";
        internal static readonly string MOTION_BOUNCEBACK = "BounceBack";
        internal static readonly string MOTION_SWAPITEM = "SwapItem";

        internal static readonly float MAX_SCROLL_FACTOR = 1.0f / 3.0f;

        internal int orientation;
        internal OrientationHelper orientationHelper;

        /// <summary>
        /// Start point and direction for LayoutChildren. UpdateAnchor writes it, and
        /// CorrectChildren accumulates its scroll correction into offset.
        /// </summary>
        internal AnchorInfo anchorInfo = new AnchorInfo();
        /// <summary>
        /// One result object is reused for every element. LayoutItem resets it before each use, so
        /// its values are only valid until the next element is laid out.
        /// </summary>
        internal readonly LayoutChunkResult layoutChunkResultInst = new LayoutChunkResult();
        internal LayoutState layoutState;
        /// <summary>
        /// Flips which child counts as nearest the start or end in every edge lookup, fill and
        /// recycle walk.
        /// </summary>
        internal bool shouldReverseLayout = false;
        internal bool prevReverseLayout = false;   // for retain value after revert

        internal FluxAnimationPlayer bounceBackAni;
        internal FluxAnimationPlayer insertItemAni;
        internal FluxAnimationPlayer deleteItemAni;
        internal FluxAnimationPlayer swapItemAni;
        internal FluxAnimationPlayer pushBackAni;
        internal FluxAnimationPlayer sizeChangeAni;
        /// <summary>
        /// Item whose width is being animated. The finish handler clears it after the final layout
        /// update.
        /// </summary>
        private ScrollableItem sizeChangeItem;
        internal FluxAnimationPlayer groupFoldingAni;  // perform a folding or unfolding motion

        /// <summary>
        /// Pending scroll target, using NO_POSITION and INVALID_OFFSET for "none".
        /// </summary>
        internal int pendingScrollGroupIndex = NO_POSITION;
        internal int pendingScrollItemIndex = NO_POSITION;
        internal int pendingScrollPositionOffset = INVALID_OFFSET;

        internal ScrollableItem insertingItem = null;
        /// <summary>
        /// Starts empty; Dispose clears it and drops the reference.
        /// </summary>
        internal List<ScrollableItem> pendingDeleteItems = new List<ScrollableItem>();
        internal ScrollableItem deletingItem = null;

        // During data swapping motion playing  
        internal ScrollableItem pendingFocusItem = null;
    }
}
