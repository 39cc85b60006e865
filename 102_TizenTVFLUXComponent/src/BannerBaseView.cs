/*
 * Lays out a horizontal row of banner item views supplied by a BannerBridge, keeps the focused
 * item centred and moves focus with wrap-around indices in three chained animation phases.
 * MoveFocus picks the next index and plays the unfocus animator. Its Finished handler computes a
 * slide offset, shifts or recycles items through MoveItem and plays the move animator, whose
 * handler then plays the focus animation. The fields moveFocusState, moveOrder, focusedIndex and
 * requestFocusedIndex carry the pending move between these handlers. UpdateLayout rebuilds and
 * repositions items whenever the size, the item count, the item width or a requested index
 * changes.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    internal class BannerBaseView : Component
    {
        internal const int MAX_ITEM_BUFFER = 20;
        private const int MOVE_DURATION_TIME = 833;
        private const int FOCUS_DURATION_TIME = 100;
        private const int UNFOCUS_DURATION_TIME = 100;

        private string moveOrder = null;

        /// <summary>
        /// Creation must come before positioning because positioning walks itemList. A pending
        /// index request goes through the animated MoveFocus path; otherwise items are placed
        /// statically. AddFocusedAnimation returns early while a move is pending, so it only
        /// registers focus when no move was started.
        /// </summary>
        public override void UpdateLayout()
        {
            if ((SizeWidth <= 0) || (SizeHeight <= 0) || !NeedUpdate()) return;

            if (NeedCreate())
            {
                CreateItems();
                ItemChanged = false;
            }

            if (requestFocusedIndex > -1)
            {
                MoveFocus("SETINDEX");
                // This is cleared whether or not MoveFocus acted. A request made while an
                // animation plays, or with one item or fewer, is dropped.
                requestFocusedIndex = -1;
            }
            else
            {
                ItemUpdate();
            }

            AddFocusedAnimation(focusedIndex, bannerViewFocused);
            PlayFocusedAnimation();
        }

        #region Child Api Set

        /// <summary>
        /// The BannerItemWidth setter sets this. It makes NeedUpdate and NeedCreate rebuild the
        /// items, and UpdateLayout resets it after CreateItems.
        /// </summary>
        internal bool ItemChanged { get; set; } = false;

        internal float ItemAspectRatio { get; set; } = 0;

        internal int ItemGap { get; set; } = 1;

        #endregion

        /// <summary>
        /// This holds the bridge's full item count, not the capped view count. Focus indices wrap
        /// modulo this value, and RemoveItem decrements it.
        /// </summary>
        internal int itemCount = 0;
        internal int focusedScaleOffset = 0;
        internal BannerBridge bannerViewbridge = null;
        /// <summary>
        /// Item views in placement order. In LTR the first item is leftmost; in RTL SetItemPosition
        /// steps leftward, so the first item is rightmost.
        /// </summary>
        internal LinkedList<BannerItem> itemList = new();
        /// <summary>
        /// The three animators are chained through their Finished handlers: unfocus, then move,
        /// then focus.
        /// </summary>
        internal FluxAnimation moveAnimator = new(MOVE_DURATION_TIME);
        internal FluxAnimation focusAnimator = new(FOCUS_DURATION_TIME);
        internal FluxAnimation unFocusAnimator = new(UNFOCUS_DURATION_TIME);
        internal readonly NUI.AlphaFunction BANNER_MOVE_CURVE = new(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2);
        internal readonly NUI.Vector3 BANNER_UNFOCUSED_SCALE = new(Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL);

        private int itemUnitWidth = 0;
        /// <summary>
        /// This is true from MoveFocus until the slide finishes or the move lands on the same
        /// index. While it is set, AddFocusedAnimation does nothing.
        /// </summary>
        private bool moveFocusState = false;
        private bool bannerViewFocused = false;
        private int leftSideItemPositionX = 0;
        private int rightSideItemPositionX = 0;
        private int prevFocusedIndex = 0;
        private int focusedIndex = 0;
        /// <summary>
        /// A value of -1 means no index request is pending.
        /// </summary>
        private int requestFocusedIndex = -1;
        /// <summary>
        /// Holds the focused item's X and Y scale. Z stays at the original scale.
        /// </summary>
        private NUI.Vector3 focusedItemScaleFactor = null;
        private readonly float defaultFocusInScaleFactor = 1.03f;

        internal BannerBaseView() => Initialize(null);

        internal BannerBaseView(BannerBridge bridge) => Initialize(bridge);

        #region Child Setter/Getter

        /// <summary>
        /// The setter writes X and Y together so the item scales uniformly in the plane. The getter
        /// reports X only.
        /// </summary>
        internal float FocusedItemScaleFactor
        {
            get => focusedItemScaleFactor.X;
            set
            {
                focusedItemScaleFactor.X = value;
                focusedItemScaleFactor.Y = value;
            }
        }

        /// <summary>
        /// ItemChanged is raised only on a real change, so assigning the same width does not force
        /// a rebuild.
        /// </summary>
        internal int BannerItemWidth
        {
            get => itemUnitWidth;
            set
            {
                if (itemUnitWidth == value) return;

                itemUnitWidth = value;
                ItemChanged = true;
            }
        }

        /// <summary>
        /// Setting this does not move focus at once. It stores a request that NeedUpdate lets
        /// through on the next UpdateLayout, which then routes it through MoveFocus("SETINDEX").
        /// </summary>
        internal int FocusedIndex
        {
            get => focusedIndex;
            set => requestFocusedIndex = value;
        }

        #endregion

        /// <summary>
        /// Later items' indices shift down so indices stay contiguous, e.g. removing 2 from 0..4
        /// turns 3 and 4 into 2 and 3. Focus is then clamped: with 3 items focused at 2, removal
        /// leaves focus at 1, and an empty row gives 0. If the index is absent, higher indices
        /// still shift but the count is unchanged.
        /// </summary>
        internal void RemoveItem(int index)
        {
            BannerItem removeItem = null;
            foreach (BannerItem item in itemList)
            {
                if (item.ItemIndex == index)
                {
                    removeItem = item;
                }
                else if (item.ItemIndex > index)
                {
                    item.ItemIndex--;
                }
            }

            if (removeItem != null)
            {
                itemList.Remove(removeItem);
                DestroyUtility.DestroyView(ref removeItem);
                itemCount--;

                if (itemCount <= focusedIndex)
                {
                    focusedIndex = Math.Max(itemCount - 1, 0);
                }
            }
        }

        internal int ItemRealHeight()
            => BannerUtil.ItemRealHeight(ItemAspectRatio, itemUnitWidth);

        /// <summary>
        /// Clears the flags SetMoveAnimatorInfo sets on animated items. ReplaceItem reads these
        /// flags to tell whether an item's position already includes the move offset.
        /// </summary>
        internal void ClearMoveState()
        {
            foreach (BannerItem item in itemList)
            {
                if (item.moveState)
                {
                    item.moveState = false;
                }
            }
        }

        /// <summary>
        /// Applies a relative shift: positive for Left, negative for any other direction. The
        /// item's focusedState is recorded with it.
        /// </summary>
        internal void SetFocusAnimatorInfo(FluxAnimation animator, BannerItem item, NUI.DirectionType direction, int offset, bool foucsedState)
        {
            if (direction == NUI.DirectionType.Left)
            {
                animator.AnimateBy(item, "UnitPositionX", offset, BANNER_MOVE_CURVE);
            }
            else
            {
                animator.AnimateBy(item, "UnitPositionX", -1 * offset, BANNER_MOVE_CURVE);
            }

            item.focusedState = foucsedState;
        }

        #region Event Handler

        internal virtual void FocusAnimatorFinished(object sender, EventArgs e) { }

        /// <summary>
        /// This is the last phase. moveFocusState must be cleared first, or AddFocusedAnimation
        /// would return without registering the focused item.
        /// </summary>
        internal virtual void MoveAnimatorFinished(object sender, EventArgs e)
        {
            moveFocusState = false;
            ClearMoveState();
            AddFocusedAnimation(focusedIndex, bannerViewFocused);
            focusAnimator?.Play();
        }

        internal virtual void UnFocusAnimatorFinished(object sender, EventArgs e)
        {
            // This handler acts only while a focus move is pending and the focus really changed. A
            // plain unfocus ends here without sliding the row; a move that lands on the same index
            // also skips the slide and refocuses the current item.
            if (!moveFocusState) return;
            if (prevFocusedIndex == focusedIndex)
            {
                moveFocusState = false;
                moveOrder = null;
                AddFocusedAnimation(focusedIndex, bannerViewFocused);
                focusAnimator?.Play();
                return;
            }

            // The offset comes from BannerUtil, given the focused index and the view width.
            // MoveItem adds it to every item's UnitPositionX.
            int offset = BannerUtil.GetMoveOffset(itemList, focusedIndex, UnitSizeWidth);

            // An index request has no direction, so the sign of the offset picks one: positive
            // maps to Left and negative to Right. A zero offset leaves the order as SETINDEX.
            if (moveOrder == "SETINDEX")
            {
                if (offset > 0)
                {
                    moveOrder = "Left";
                }
                else if (offset < 0)
                {
                    moveOrder = "Right";
                }
            }

            if (moveOrder != null)
            {
                MoveItem(offset, moveOrder);
                moveOrder = null;
                moveAnimator?.Play();
            }
        }

        #endregion

        #region Virtual(Overridden) Function

        internal virtual void RegisterItemToFocusAnimator(FluxAnimation animator, int index, bool state) { }

        /// <summary>
        /// The view count is capped at MAX_ITEM_BUFFER. Existing views are destroyed only when the
        /// bridge has more items than the cap or ItemChanged is set; otherwise the list goes to
        /// BannerUtil as it is. For example, a bridge count of 35 gives 20 for creation, while
        /// itemCount becomes 35.
        /// </summary>
        internal virtual void CreateItems()
        {
            int count = bannerViewbridge.GetItemCount() > MAX_ITEM_BUFFER ? MAX_ITEM_BUFFER : bannerViewbridge.GetItemCount();
            if (bannerViewbridge.GetItemCount() != count || ItemChanged)
            {
                foreach (BannerItem item in itemList)
                {
                    BannerItem createdItem = item;
                    DestroyUtility.DestroyView(ref createdItem);
                }

                itemList.Clear();
            }

            focusedScaleOffset = BannerUtil.CreateLoopingModeItem(this, bannerViewbridge, itemList, count, ref focusedIndex, focusedItemScaleFactor.X);
            itemCount = bannerViewbridge.GetItemCount();
        }

        /// <summary>
        /// Does nothing while any animator plays or when there are one or fewer items. The previous
        /// index and the pending flag are set before the unfocus animation is built, because
        /// AddUnFocusedAnimation and the Finished handler read them. If no unfocus animation is
        /// registered, focus flags are cleared directly.
        /// </summary>
        internal virtual void MoveFocus(string order)
        {
            if (IsPlaying() || itemCount <= 1) return;

            prevFocusedIndex = focusedIndex;
            moveFocusState = true;

            focusedIndex = GetNextFocusIndex(order);

            if (!AddUnFocusedAnimation(prevFocusedIndex, bannerViewFocused))
            {
                foreach (BannerItem item in itemList)
                {
                    if (item.focusedState)
                    {
                        item.focusedState = false;
                    }
                }
            }

            moveOrder = order;
            unFocusAnimator?.Play();
        }

        /// <summary>
        /// The parameter shadows the field of the same name. Both animators are cleared so stale
        /// entries from an earlier phase are not replayed, and an item is registered only when the
        /// view is focused.
        /// </summary>
        internal virtual void AddFocusedAnimation(int focusedIndex, bool focused)
        {
            if (focusAnimator == null || unFocusAnimator == null || moveFocusState) return;
            BannerUtil.ClearAnimator(unFocusAnimator);
            BannerUtil.ClearAnimator(focusAnimator);
            bannerViewFocused = focused;

            if (bannerViewFocused) RegisterItemToFocusAnimator(focusAnimator, focusedIndex, true);
        }

        internal virtual void PlayFocusedAnimation() => focusAnimator?.Play();

        /// <summary>
        /// Returns false when an animator is missing, or when the view is already focused, stays
        /// focused and no move is pending. Otherwise both animators are cleared, the item at the
        /// index is registered with state false, and it returns true.
        /// </summary>
        internal virtual bool AddUnFocusedAnimation(int index, bool focused)
        {
            if (focusAnimator == null || unFocusAnimator == null) return false;

            if (bannerViewFocused && focused != false && !moveFocusState) return false;

            BannerUtil.ClearAnimator(focusAnimator);
            BannerUtil.ClearAnimator(unFocusAnimator);
            bannerViewFocused = focused;

            RegisterItemToFocusAnimator(unFocusAnimator, index, false);

            return true;
        }

        internal virtual void PlayUnFocusedAnimation() { }

        /// <summary>
        /// In this class no item is recycled; subclasses return true for items that must wrap to
        /// the opposite end.
        /// </summary>
        internal virtual bool NeedReplace(string direction, BannerItem item, int offset) { return false; }

        /// <summary>
        /// Items that pass are animated; the rest jump straight to their new position. For Left,
        /// the second test passes for any item whose right edge after the shift is above 0. With
        /// width 200 and offset 220, an item at -300 gives 120 and animates. An item at -500 gives
        /// -80, fails both tests and jumps.
        /// </summary>
        internal virtual bool AbleRegisterToAnimator(string direction, BannerItem item, int offset)
        {
            if (direction == "Left")
            {
                return ((item.UnitPositionX + item.UnitSizeWidth + offset >= item.UnitSizeWidth / 2) && (item.UnitPositionX <= UnitSizeWidth + item.UnitSizeWidth + offset + item.UnitSizeWidth / 2)) || ((item.UnitPositionX + item.UnitSizeWidth + offset > 0));
            }
            else if (direction == "Right")
            {
                return ((item.UnitPositionX + item.UnitSizeWidth - offset >= -(item.UnitSizeWidth / 2)) && (item.UnitPositionX <= UnitSizeWidth + item.UnitSizeWidth - offset + item.UnitSizeWidth / 2)) || ((item.UnitPositionX + item.UnitSizeWidth - offset < UnitSizeWidth));
            }

            return false;
        }

        #endregion

        /// <summary>
        /// The disposed flag makes repeated calls no-ops. Item views are destroyed first, then
        /// handlers are detached before their animators are destroyed, and the bridge reference is
        /// dropped.
        /// </summary>
        protected override void Dispose(NUI.DisposeTypes type)
        {
            if (disposed) return;

            if (type == NUI.DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
                DestroyUtility.DestroyViewLinkedList(ref itemList);
                moveAnimator.Finished -= MoveAnimatorFinished;
                unFocusAnimator.Finished -= UnFocusAnimatorFinished;
                focusAnimator.Finished -= FocusAnimatorFinished;
                DestroyUtility.DestroyAnimation(ref moveAnimator);
                DestroyUtility.DestroyAnimation(ref focusAnimator);
                DestroyUtility.DestroyAnimation(ref unFocusAnimator);
                bannerViewbridge = null;
            }

            base.Dispose(type);
        }

        #region Private Method

        /// <summary>
        /// Throws ArgumentNullException for a null bridge. Each animator's handler is subscribed
        /// once per construction, and the focus scale starts at 1.03 on X and Y.
        /// </summary>
        private void Initialize(BannerBridge bridge)
        {
            if (bridge == null)
            {
                throw new ArgumentNullException($" Banner bridge is NULL !!!");
            }

            bannerViewbridge = bridge;
            focusedIndex = 0;
            unFocusAnimator.Finished += UnFocusAnimatorFinished;
            moveAnimator.Finished += MoveAnimatorFinished;
            focusAnimator.Finished += FocusAnimatorFinished;

            focusedItemScaleFactor = new(defaultFocusInScaleFactor, defaultFocusInScaleFactor, Constant.SCALE_ORIGINAL);
        }

        /// <summary>
        /// A missing animator counts as not playing.
        /// </summary>
        private bool IsPlaying()
        {
            bool playState = false;
            playState |= unFocusAnimator?.State == NUI.Animation.States.Playing;
            playState |= moveAnimator?.State == NUI.Animation.States.Playing;
            playState |= focusAnimator?.State == NUI.Animation.States.Playing;

            return playState;
        }

        /// <summary>
        /// Wraps at the end, e.g. with 5 items, 4 becomes 0.
        /// </summary>
        private int IncreaseIndex(int index)
        {
            index++;
            if (index >= itemCount)
            {
                index = 0;
            }

            return index;
        }

        /// <summary>
        /// Wraps at the start, e.g. with 5 items, 0 becomes 4.
        /// </summary>
        private int DecreaseIndex(int index)
        {
            index--;
            if (index < 0)
            {
                index = itemCount - 1;
            }

            return index;
        }

        /// <summary>
        /// A SETINDEX request is returned as it is and consumed. In RTL, Left increases the index;
        /// in LTR it decreases it, e.g. focus 0 of 5 moving Left gives 4. Any other order yields 0.
        /// </summary>
        private int GetNextFocusIndex(string order)
        {
            int nextIndex = 0;

            if (order == "SETINDEX")
            {
                nextIndex = requestFocusedIndex;
                requestFocusedIndex = -1;
                return nextIndex;
            }

            if (UIDirection == UIDirection.RTL)
            {
                if (order == "Left")
                    nextIndex = IncreaseIndex(focusedIndex);
                else if (order == "Right")
                    nextIndex = DecreaseIndex(focusedIndex);
            }
            else
            {
                if (order == "Left")
                    nextIndex = DecreaseIndex(focusedIndex);
                else if (order == "Right")
                    nextIndex = IncreaseIndex(focusedIndex);
            }

            return nextIndex;
        }

        /// <summary>
        /// Returns false only when both counts are equal and non-zero, no index is requested and
        /// items are unchanged. An empty row always updates.
        /// </summary>
        private bool NeedUpdate()
        {
            if (itemCount != 0 && bannerViewbridge.GetItemCount() != 0 && itemCount == bannerViewbridge.GetItemCount())
            {
                if (requestFocusedIndex < 0 && !ItemChanged) return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds when nothing exists yet, when the bridge count or the view count differs from
        /// itemCount, or when the width changed. Because the view count is capped at 20, a bridge
        /// with more than 20 items rebuilds on every update.
        /// </summary>
        private bool NeedCreate()
        {
            if ((itemCount == 0 || itemCount != bannerViewbridge.GetItemCount() || itemCount != itemList.Count) || ItemChanged) return true;

            return false;
        }

        private void ItemUpdate()
        {
            int offset = SetItemPosition();
            UpdateItemOffset(offset);
        }

        /// <summary>
        /// Places items back to back from 0 with a step of gap plus width. plus is -1 in LTR, so
        /// the step adds and goes rightward; in RTL it goes leftward. It returns the shift that
        /// centres the focused item: with view 1000, width 300 and gap 10, items sit at 0, 310 and
        /// 620, and focusing the second gives 500 - 460 = 40. If the focused index is absent, 0 is
        /// returned.
        /// </summary>
        private int SetItemPosition()
        {
            int sumOfOffset = 0;
            int baseOffset = 0;

            int plus = 1;
            if (UIDirection != UIDirection.RTL)
            {
                plus = -1;
            }

            foreach (BannerItem item in itemList)
            {
                item.UnitPositionX = sumOfOffset;
                item.UnitSizeWidth = itemUnitWidth;
                item.UnitSizeHeight = UnitSizeHeight;
                item.UpdateLayout();

                sumOfOffset = item.UnitPositionX - (ItemGap + itemUnitWidth) * plus;

                if (IsFocusedIndex(item.ItemIndex))
                {
                    baseOffset = UnitSizeWidth / 2 - (item.UnitPositionX + item.UnitSizeWidth / 2);
                }
            }

            return baseOffset;
        }

        private bool IsFocusedIndex(int index)
        {
            if (index == focusedIndex) return true;
            return false;
        }

        /// <summary>
        /// Besides applying the shift, this records the row's outer edges. In LTR the left edge
        /// comes from the first item and the right edge from the last; RTL does the reverse. With
        /// exactly two items, the left edge is mirrored from the right edge.
        /// </summary>
        private void UpdateItemOffset(int baseOffset)
        {
            bool isSide = true;
            foreach (BannerItem item in itemList)
            {
                item.UnitPositionX += baseOffset;

                if (UIDirection == UIDirection.RTL)
                {
                    leftSideItemPositionX = item.UnitPositionX - item.UnitSizeWidth;

                    if (isSide)
                    {
                        rightSideItemPositionX = item.UnitPositionX + item.UnitSizeWidth;
                        isSide = false;
                    }
                }
                else
                {
                    rightSideItemPositionX = item.UnitPositionX + item.UnitSizeWidth;

                    if (isSide)
                    {
                        leftSideItemPositionX = item.UnitPositionX;
                        isSide = false;
                    }
                }
            }

            if (itemList.Count == 2)
            {
                leftSideItemPositionX = rightSideItemPositionX * -1;
            }
        }

        /// <summary>
        /// Items to recycle are collected first and handled after the loop. ReplaceItem removes
        /// from and inserts into itemList, and changing a LinkedList during foreach throws
        /// InvalidOperationException. Recycled items are placed after the others have been moved.
        /// </summary>
        private void MoveItem(int offset, string direction)
        {
            if (moveAnimator == null) return;

            // Clear before input value to move animator.
            BannerUtil.ClearAnimator(moveAnimator);

            LinkedList<BannerItem> replaceList = new();

            // All item to set move value to move animator.
            foreach (BannerItem item in itemList)
            {
                if (NeedReplace(direction, item, offset))
                {
                    replaceList.AddLast(item);
                }
                else
                {
                    SetMoveAnimatorInfo(direction, item, offset);
                }
            }

            foreach (BannerItem item in replaceList)
            {
                ReplaceItem(direction, item, offset);
                SetMoveAnimatorInfo(direction, item, offset);
            }

            replaceList.Clear();
            replaceList = null;
        }

        /// <summary>
        /// An animated item gets an absolute target of its current position plus the offset and is
        /// flagged. Other items take the offset at once.
        /// </summary>
        private void SetMoveAnimatorInfo(string direction, BannerItem item, int offset)
        {
            if (AbleRegisterToAnimator(direction, item, offset))
            {
                moveAnimator.AnimateTo(item, "UnitPositionX", item.UnitPositionX + offset, BANNER_MOVE_CURVE);
                item.moveState = true;
            }
            else
            {
                item.UnitPositionX += offset;
            }
        }

        /// <summary>
        /// The removed view is reused for the index beyond the pivot at the row's edge. A pivot
        /// without moveState already had the offset added, so it is subtracted to work in pre-move
        /// positions. SetMoveAnimatorInfo then adds the offset once for the new item. Left places
        /// the view before the pivot, at pivot minus width minus gap; Right places it after.
        /// </summary>
        private void ReplaceItem(string direction, BannerItem bindItem, int offset)
        {
            BannerItem pivotItem = BannerUtil.GetSideItem(itemList, direction);
            if (pivotItem == null) return;

            UnBindingItem(bindItem);
            BindingItem(BannerUtil.GetBindingItemIndex(direction, pivotItem.ItemIndex, itemCount), bindItem);

            int offsetPosition = pivotItem.UnitPositionX;

            if (!pivotItem.moveState)
            {
                offsetPosition -= offset;
            }

            if (direction == "Left")
            {
                bindItem.UnitPositionX = offsetPosition - bindItem.UnitSizeWidth - ItemGap;
                itemList.AddFirst(bindItem);
            }
            else if (direction == "Right")
            {
                bindItem.UnitPositionX = offsetPosition + pivotItem.UnitSizeWidth + ItemGap;
                itemList.AddLast(bindItem);
            }
        }

        /// <summary>
        /// The bridge fills the view's content before its height and layout are set, and the index
        /// is stored last.
        /// </summary>
        private void BindingItem(int index, BannerItem item)
        {
            bannerViewbridge.BindBannerItem(index, item);
            item.UnitSizeHeight = UnitSizeHeight;
            item.UpdateLayout();
            item.ItemIndex = index;
        }

        /// <summary>
        /// The item leaves the list before it is unbound with its old index, which the caller then
        /// overwrites when it binds the view again.
        /// </summary>
        private void UnBindingItem(BannerItem item)
        {
            itemList.Remove(item);
            bannerViewbridge.UnbindBannerItem(item.ItemIndex, item);
        }

        #endregion
    }

    /// <summary>
    /// Supplies the item count and binds, unbinds and notifies focus changes for reused item views
    /// by index.
    /// </summary>
    public abstract class BannerBridge
    {
        public abstract void BindBannerItem(int index, BannerItem bannerItem);
        public abstract void UnbindBannerItem(int index, BannerItem bannerItem);
        public abstract void FocusGainedBannerItem(int index, BannerItem bannerItem);
        public abstract void FocusLostBannerItem(int index, BannerItem bannerItem);
        public abstract int GetItemCount();
    }

    /// <summary>
    /// Carries the banner direction as its only payload.
    /// </summary>
    internal class BannerDirectionEventArgs : EventArgs
    {
        public BannerDirectionType Type;
    }
}
