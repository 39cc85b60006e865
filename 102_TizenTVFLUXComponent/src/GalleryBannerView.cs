/*
 * A horizontally scrolling banner that keeps at most MAX_ITEM_BUFFER BannerItem views, bound to
 * data through a BannerBridge, laid out in a row and centred on the focused index. UpdateLayout
 * goes through SetBannerItemPosition, which rebuilds the buffer, directly or between a fade-out
 * and a fade-in, and then lays items out or applies a pending focus request. MoveFocus changes the
 * focus index, reports it to the bridge and queues the old item's scale-down. It then builds a
 * move that shifts every item by the centring offset and rebinds items pushed past one edge onto
 * the other. When that animator finishes, MoveAnimatorFinished either repeats the move during a
 * long press or scales up the new focused item. The focus index, pending request, move and
 * long-press flags, and the first and last edge positions are shared across these steps.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Components;

namespace Tizen.TV.FLUX.Component
{
    internal class GalleryBannerView : Component
    {
        public bool FocusedState { get; set; } = false;
        /// <summary>
        /// Forces a buffer rebuild even when the item count is unchanged; cleared once the rebuild
        /// is done.
        /// </summary>
        public bool NeedUpdate { get; set; } = false;
        /// <summary>
        /// When set, a rebuild fades the old items out and the new ones in instead of swapping them
        /// at once; cleared when the fade-in ends.
        /// </summary>
        public bool IsReloadAnimationRequired { get; set; } = false;

        /// <summary>
        /// Horizontal gap between neighbouring items, in units.
        /// </summary>
        internal int bannerViewitemGap = 5;
        private BannerBridge bannerViewbridge = null;
        private LinkedList<BannerItem> bannerViewitemList = new LinkedList<BannerItem>();

        /// <summary>
        /// Cap on live item views; larger data sets are reached by rebinding items as they scroll
        /// past an edge.
        /// </summary>
        private const int MAX_ITEM_BUFFER = 20;
        /// <summary>
        /// More than this many MoveFocus calls arriving while a move is blocked count as a long
        /// press.
        /// </summary>
        private readonly int LONG_PRESS_DELAY_COUNT = 5;
        private const float MOVE_DURATION = 0.5f;
        /// <summary>
        /// Move duration used while a long press chains moves; ReleasedKey restores MOVE_DURATION.
        /// </summary>
        private const float LONG_PRESS_MOVE_DURATION = 0.12f;
        private const int FOCUSOUT_DURATION = 500;
        /// <summary>
        /// True from the start of a move until its animator finishes; while set, new moves and
        /// focus scaling are refused.
        /// </summary>
        private bool moveFocusState = false;
        /// <summary>
        /// Last move direction, repeated by MoveAnimatorFinished during a long press.
        /// </summary>
        private string moveOrder = null;
        private BannerItem previousFocusedBannerItem = null;
        /// <summary>
        /// MoveFocus calls since the last key release, focus-animation end or SETINDEX move.
        /// </summary>
        private int inputKey = 0;
        /// <summary>
        /// Latch so firstItemPositionX is taken only from the first item after each rebuild.
        /// </summary>
        private bool setFirstItemPosition = true;
        /// <summary>
        /// Pending focus request from the index setters; -1 means none.
        /// </summary>
        private int requestFocusedIndex = -1;
        private int focusedIndex = 0;
        private int previousFocusedIndex = 0;
        /// <summary>
        /// Set once MoveFocus has reported the new focus, so PlayFocusedAnimation does not report
        /// it again.
        /// </summary>
        private bool bannerItemFocusedSend = false;
        private int totalItemCount = 0;
        /// <summary>
        /// Left edge of the first item and right edge of the last after layout; AddMoveAnimator
        /// recycles items that move beyond these bounds.
        /// </summary>
        private int firstItemPositionX = 0;
        private int lastItemPositionX = 0;
        private bool bannerViewFocused = false;
        private bool LongPressState = false;
        /// <summary>
        /// Created in Initialize only when a bridge is supplied.
        /// </summary>
        private Vector3 focusedItemScaleFactor = null;
        /// <summary>
        /// One animator carries both the old focus's scale-down and the position moves, so they
        /// play and finish together.
        /// </summary>
        private FluxAnimation unFocusWithMoveAnimator = new FluxAnimation(FOCUSOUT_DURATION);
        private FluxAnimationPlayer focusAnimator = new FluxAnimationPlayer(MotionTypes.FocusIn_01);
        private FluxAnimationPlayer itemFadeOutAnimation = new FluxAnimationPlayer(MotionTypes.FadeOut_01);
        private FluxAnimationPlayer itemFadeInAnimation = new FluxAnimationPlayer(MotionTypes.FadeIn_01);

        public GalleryBannerView()
        {
            Initialize(null);
        }

        public GalleryBannerView(BannerBridge bridge)
        {
            Initialize(bridge);
        }

        /// <summary>
        /// Setting only records a request; the focus moves on the next UpdateLayout, through
        /// MoveFocus("SETINDEX").
        /// </summary>
        public int FocusedIndex
        {
            get
            {
                return focusedIndex;
            }
            set
            {
                requestFocusedIndex = value;
            }
        }

        /// <summary>
        /// Setting changes X and Y together, leaving Z at the original scale.
        /// </summary>
        public float FocusedItemScaleFactor
        {
            get
            {
                return focusedItemScaleFactor.X;
            }
            set
            {
                focusedItemScaleFactor.X = value;
                focusedItemScaleFactor.Y = value;
            }
        }

        /// <summary>
        /// Same request semantics as FocusedIndex.
        /// </summary>
        public int FocusedItemIndex
        {
            get
            {
                return focusedIndex;
            }
            set
            {
                requestFocusedIndex = value;
            }
        }

        /// <summary>
        /// During a reload the bridge's count is returned, because totalItemCount keeps the old
        /// count until the buffer is rebuilt.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (IsReloadAnimationRequired)
                {
                    return bannerViewbridge.GetItemCount();
                }
                else
                {
                    return totalItemCount;
                }
            }
        }

        public int ItemGap
        {
            get
            {
                return bannerViewitemGap;
            }
            set
            {
                bannerViewitemGap = value;
            }
        }

        /// <summary>
        /// Only items in the buffer are searched, so an index outside it returns null.
        /// </summary>
        public BannerItem GetBannerItem(int index)
        {
            BannerItem returnBannerItem = null;
            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (bannerItem.ItemIndex == index)
                {
                    returnBannerItem = bannerItem;
                    break;
                }
            }

            return returnBannerItem;
        }

        /// <summary>
        /// Nothing happens without a bridge or with a zero size. When the cached count matches the
        /// bridge and neither a request nor NeedUpdate is pending, the layout is left alone.
        /// Otherwise positions are refreshed and the focused item is scaled up unless it already
        /// is.
        /// </summary>
        public override void UpdateLayout()
        {
            if ((bannerViewbridge == null) || (SizeWidth <= 0) || (SizeHeight <= 0))
            {
                return;
            }

            if ((totalItemCount != 0) && (bannerViewbridge.GetItemCount() != 0) && (totalItemCount == bannerViewbridge.GetItemCount()))
            {
                if ((requestFocusedIndex < 0) && !NeedUpdate)
                {
                    return;
                }
            }

            SetBannerItemPosition();

            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (bannerItem.ItemIndex == focusedIndex && !bannerItem.focusedState)
                {
                    if (IsFocusedAnimatorReady(focusedIndex, bannerViewFocused))
                    {
                        focusAnimator?.Play();
                        break;
                    }
                }
            }
        }

        public void SetBannerItemPosition()
        {
            if (itemFadeOutAnimation == null)
            {
                return;
            }

            // Rebuilds when the cache is empty, differs from the bridge's count or the buffer
            // size, or is flagged. With a reload animation the rebuild waits for the fade-out's
            // Finished handler, while the positioning below still runs on the current items.
            if ((totalItemCount == 0) || (totalItemCount != bannerViewbridge.GetItemCount()) || (totalItemCount != bannerViewitemList.Count) || NeedUpdate)
            {
                if (IsReloadAnimationRequired)
                {
                    AddFadeAnimation(itemFadeOutAnimation, false);
                    itemFadeOutAnimation.Play();
                }
                else
                {
                    InitializeItemPosition();
                    NeedUpdate = false;
                }
            }

            // A pending request moves the focus with animation; otherwise items are simply centred
            // on the current focus.
            if (requestFocusedIndex > -1)
            {
                MoveFocus("SETINDEX");
            }
            else
            {
                SetItemPosition(focusedIndex);
            }
        }

        /// <summary>
        /// Runs once the old items have faded: it rebuilds and centres the buffer, then fades the
        /// new items in from the zero opacity they were created with.
        /// </summary>
        private void ItemFadeOutAnimationFinished(object sender, EventArgs e)
        {
            if (itemFadeInAnimation == null)
            {
                return;
            }

            InitializeItemPosition();
            SetItemPosition(focusedIndex);

            AddFadeAnimation(itemFadeInAnimation, true);
            itemFadeInAnimation.Play();

        }

        /// <summary>
        /// Scales up the focused item once the new items are visible, then clears both reload
        /// flags.
        /// </summary>
        private void ItemFadeInAnimationFinished(object sender, EventArgs e)
        {
            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (bannerItem.ItemIndex == focusedIndex && !bannerItem.focusedState)
                {
                    if (IsFocusedAnimatorReady(focusedIndex, bannerViewFocused))
                    {
                        focusAnimator?.Play();
                        break;
                    }
                }
            }
            NeedUpdate = IsReloadAnimationRequired = false;
        }

        /// <summary>
        /// Stopping and clearing first keeps fades from stacking; for a fade-out each item is reset
        /// to full opacity so it fades from fully visible.
        /// </summary>
        private void AddFadeAnimation(FluxAnimationPlayer animator, bool opacity)
        {
            if (animator.State == FluxAnimationPlayer.States.Playing)
            {
                animator.Stop(FluxAnimationPlayer.EndActions.StopFinal);
            }
            animator.Clear();
            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (!opacity)
                {
                    bannerItem.Opacity = 1.0f;
                }
                animator.AnimateTo(bannerItem);
            }
        }

        /// <summary>
        /// Packs items left to right with ItemGap between them, then shifts all of them so the item
        /// with the given index is centred. A view 1000 wide with three items 300 wide and the
        /// second as target: positions 0, 305, 610, offset 500 - (305 + 150) = 45, final 45, 350,
        /// 655.
        /// </summary>
        private void SetItemPosition(int index)
        {
            int offset = 0;
            int indexItemOffset = 0;

            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                // Offset is 0 before the first item, which starts at 0 without a gap.
                if (offset == 0)
                {
                    bannerItem.UnitPositionX = offset;
                }
                else
                {
                    bannerItem.UnitPositionX = offset + ItemGap;
                }

                offset = bannerItem.UnitPositionX + bannerItem.UnitSizeWidth;

                if (bannerItem.ItemIndex == index)
                {
                    indexItemOffset = UnitSizeWidth / 2 - (bannerItem.UnitPositionX + bannerItem.UnitSizeWidth / 2);
                }

                bannerItem.UpdateLayout();
            }

            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                bannerItem.UnitPositionX += indexItemOffset;
                // After the loop this holds the right edge of the last item.
                lastItemPositionX = bannerItem.UnitPositionX + bannerItem.UnitSizeWidth;

                if (setFirstItemPosition)
                {
                    firstItemPositionX = bannerItem.UnitPositionX;
                    setFirstItemPosition = false;
                }
            }

            // With two items the left bound is the mirror of the right one.
            if (bannerViewitemList.Count == 2)
            {
                firstItemPositionX = lastItemPositionX * -1;
            }
        }

        /// <summary>
        /// Fade animations are not counted as playing.
        /// </summary>
        public bool IsPlaying()
        {
            bool ret = false;

            ret |= (unFocusWithMoveAnimator?.State == FluxAnimation.States.Playing);
            ret |= (focusAnimator?.State == FluxAnimationPlayer.States.Playing);

            return ret;
        }

        /// <summary>
        /// Ends a key press: it resets long-press tracking, restores the normal move duration and
        /// scales up the focused item if needed, marking the banner as focused.
        /// </summary>
        public void ReleasedKey(string order)
        {
            BannerItem focusedBannerItem = null;
            inputKey = 0;
            LongPressState = false;
            unFocusWithMoveAnimator?.SetDuration(MOVE_DURATION);

            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (bannerItem.ItemIndex == FocusedItemIndex)
                {
                    focusedBannerItem = bannerItem;
                    break;
                }
            }

            if (focusedBannerItem != null && !focusedBannerItem.focusedState)
            {
                if (IsFocusedAnimatorReady(FocusedItemIndex, true))
                {
                    PlayFocusedAnimation();
                }
            }
        }

        /// <summary>
        /// Every call counts toward long-press detection, even a blocked one. Blocked calls return
        /// early, and more than LONG_PRESS_DELAY_COUNT of them switch long press on so the running
        /// move repeats when it finishes. A move needs at least two items.
        /// </summary>
        public void MoveFocus(string order)
        {
            inputKey++;

            if (IsPlaying() || totalItemCount <= 1 || moveFocusState)
            {
                if (inputKey > LONG_PRESS_DELAY_COUNT)
                {
                    LongPressState = true;
                }
                return;
            }

            moveFocusState = true;
            previousFocusedIndex = focusedIndex;

            // Left and Right wrap: focus 0 moving Left with 5 items becomes 4.
            if (order == "Left")
            {
                focusedIndex--;
                if (focusedIndex < 0)
                {
                    focusedIndex = totalItemCount - 1;
                }
            }
            else if (order == "Right")
            {
                focusedIndex++;
                if (focusedIndex >= totalItemCount)
                {
                    focusedIndex = 0;
                }
            }
            else if (order == "SETINDEX")
            {
                // Applies the pending request, then clears it along with the long-press state.
                focusedIndex = requestFocusedIndex;
                requestFocusedIndex = -1;
                inputKey = 0;
                LongPressState = false;
            }

            // The new focus is reported first, then the previous item is queued to scale down,
            // then the move is built and started.
            moveOrder = order;
            BannerItemFocused();
            bannerItemFocusedSend = true;
            IsUnfocusedAnimatorReady(previousFocusedIndex, bannerViewFocused);
            PlayUnFocusedAnimation();
        }

        /// <summary>
        /// Reports focus gain only if MoveFocus has not already done so, then plays whatever
        /// IsFocusedAnimatorReady queued and resets the flag for the next move.
        /// </summary>
        public void PlayFocusedAnimation()
        {
            if (bannerViewFocused)
            {
                BannerItem focusedItem = null;
                foreach (BannerItem bannerItem in bannerViewitemList)
                {
                    if (bannerItem.ItemIndex == focusedIndex)
                    {
                        focusedItem = bannerItem;
                        if (!bannerItemFocusedSend && bannerViewFocused)
                        {
                            bannerViewbridge.FocusGainedBannerItem(focusedIndex, focusedItem);
                            break;
                        }
                    }
                }
            }

            bannerItemFocusedSend = false;
            focusAnimator?.Play();
        }

        /// <summary>
        /// Stops and clears the focus animator and records the focus flag. A scale-up is queued
        /// only when focused, with no move running and no long press. Returns true exactly when an
        /// item was queued and marked as focused.
        /// </summary>
        public bool IsFocusedAnimatorReady(int index, bool focused)
        {
            bool ret = false;

            if (focusAnimator == null)
            {
                return ret;
            }

            if (focusAnimator.State == FluxAnimationPlayer.States.Playing)
            {
                focusAnimator.Stop(FluxAnimationPlayer.EndActions.StopFinal);
            }
            focusAnimator.Clear();

            bannerViewFocused = focused;

            if (focused && !moveFocusState)
            {
                foreach (BannerItem bannerItem in bannerViewitemList)
                {
                    if (bannerItem.ItemIndex == index && !LongPressState)
                    {
                        focusAnimator.AnimateTo(bannerItem, "Scale", focusedItemScaleFactor);
                        ret = bannerItem.focusedState = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// With no move running the order is dropped, so AddMoveAnimator returns at once and only a
        /// queued scale-down plays.
        /// </summary>
        public void PlayUnFocusedAnimation()
        {
            if (!moveFocusState)
            {
                moveOrder = null;
            }
            SetMoveOrderWithAnimator(this, null);
        }

        /// <summary>
        /// Queues the item with index to return to normal scale, on the move animator, only if the
        /// banner was focused. The new flag is stored afterwards, so the check uses the old value.
        /// </summary>
        public bool IsUnfocusedAnimatorReady(int index, bool focused)
        {
            bool ret = false;

            if (bannerViewFocused)
            {
                foreach (BannerItem bannerItem in bannerViewitemList)
                {
                    if (bannerItem.ItemIndex == index && bannerItem.focusedState)
                    {
                        unFocusWithMoveAnimator.AnimateTo(bannerItem, "Scale", MotionSpec.NomalScaleValue, 0, FOCUSOUT_DURATION, CurveValues.BasicCurve);
                        previousFocusedBannerItem = bannerItem;
                        bannerItem.focusedState = false;
                        ret = true;
                        break;
                    }
                }
            }

            bannerViewFocused = focused;

            return ret;
        }

        /// <summary>
        /// Explicit disposal unbinds and destroys each item, and detaches each Finished handler
        /// before destroying its animator. Calls after disposal return at once.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                BannerItem tempBannerItem;

                foreach (BannerItem bannerItem in bannerViewitemList)
                {
                    bannerViewbridge.UnbindBannerItem(bannerItem.ItemIndex, bannerItem);
                    tempBannerItem = bannerItem;
                    DestroyUtility.DestroyView<BannerItem>(ref tempBannerItem);
                }
                DestroyUtility.DestroyViewLinkedList<BannerItem>(ref bannerViewitemList);

                if (focusAnimator != null)
                {
                    focusAnimator.Finished -= FocusAnimatorFinished;
                    DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref focusAnimator);
                }

                if (unFocusWithMoveAnimator != null)
                {
                    unFocusWithMoveAnimator.Finished -= MoveAnimatorFinished;
                    DestroyUtility.DestroyAnimation<FluxAnimation>(ref unFocusWithMoveAnimator);
                }

                if (itemFadeInAnimation != null)
                {
                    itemFadeInAnimation.Finished -= ItemFadeInAnimationFinished;
                    DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref itemFadeInAnimation);
                }

                if (itemFadeOutAnimation != null)
                {
                    itemFadeOutAnimation.Finished -= ItemFadeOutAnimationFinished;
                    DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref itemFadeOutAnimation);
                }

                bannerViewbridge = null;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// With a null bridge nothing else is set up: focusedItemScaleFactor stays null and no
        /// Finished handlers are attached.
        /// </summary>
        private void Initialize(BannerBridge bridge)
        {
            bannerViewbridge = bridge;
            if (bannerViewbridge == null)
            {
                return;
            }

            focusedItemScaleFactor = new Vector3(Constant.SCALE_FOCUS_IN, Constant.SCALE_FOCUS_IN, Constant.SCALE_ORIGINAL);

            if (unFocusWithMoveAnimator != null)
            {
                unFocusWithMoveAnimator.Finished += MoveAnimatorFinished;
            }

            if (focusAnimator != null)
            {
                focusAnimator.Finished += FocusAnimatorFinished;
            }

            if (itemFadeOutAnimation != null)
            {
                itemFadeOutAnimation.Finished += ItemFadeOutAnimationFinished;
            }

            if (itemFadeInAnimation != null)
            {
                itemFadeInAnimation.Finished += ItemFadeInAnimationFinished;
            }
        }

        /// <summary>
        /// The item passed may be null when the focus index is not in the buffer.
        /// </summary>
        private void BannerItemFocused()
        {
            BannerItem focusedItem = null;
            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (bannerItem.ItemIndex == focusedIndex)
                {
                    focusedItem = bannerItem;
                    break;
                }
            }

            bannerViewbridge.FocusGainedBannerItem(focusedIndex, focusedItem);
        }

        /// <summary>
        /// Long-press counting restarts once the scale-up ends.
        /// </summary>
        private void FocusAnimatorFinished(object sender, EventArgs e)
        {
            inputKey = 0;
        }

        /// <summary>
        /// During a long press another move runs in the same direction with the shorter duration;
        /// otherwise the new focus is scaled up and reported.
        /// </summary>
        private void MoveAnimatorFinished(object sender, EventArgs e)
        {
            moveFocusState = false;

            unFocusWithMoveAnimator?.Clear();

            if (LongPressState)
            {
                unFocusWithMoveAnimator?.SetDuration(LONG_PRESS_MOVE_DURATION);
                MoveFocus(moveOrder);
            }
            else
            {
                IsFocusedAnimatorReady(focusedIndex, bannerViewFocused);
                PlayFocusedAnimation();
            }
        }

        /// <summary>
        /// Reports focus loss for the previous item, computes the offset that centres the new
        /// focused item and builds the move. For SETINDEX the sign picks the direction: in a view
        /// 1000 wide, an item at 700 with width 300 gives 500 - 850 = -350, so "Right". A zero
        /// offset keeps "SETINDEX", which matches no branch in AddMoveAnimator, so nothing moves.
        /// </summary>
        private void SetMoveOrderWithAnimator(object sender, EventArgs e)
        {
            int offset = 0;

            bannerViewbridge?.FocusLostBannerItem(previousFocusedIndex, previousFocusedBannerItem);

            if (previousFocusedIndex != focusedIndex)
            {
                foreach (BannerItem bannerItem in bannerViewitemList)
                {
                    if (bannerItem != null && bannerItem.ItemIndex == focusedIndex)
                    {
                        offset = UnitSizeWidth / 2 - (bannerItem.UnitPositionX + bannerItem.UnitSizeWidth / 2);
                        if (moveOrder =="SETINDEX")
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
                        break;
                    }
                }
            }

            AddMoveAnimator(offset, moveOrder);
            unFocusWithMoveAnimator?.Play();
        }

        /// <summary>
        /// Position and size start at 0 before binding; during a reload the item is made
        /// transparent so the fade-in can reveal it.
        /// </summary>
        private BannerItem CreateItem(int lastItemCount, int index)
        {
            BannerItem newItem = new BannerItem()
            {
                UnitPositionX = 0,
                UnitPositionY = 0,
                UnitSizeWidth = 0,
                UnitSizeHeight = 0
            };

            bannerViewbridge.BindBannerItem(lastItemCount + index, newItem);
            newItem.UpdateLayout();
            newItem.ItemIndex = lastItemCount + index;

            if (IsReloadAnimationRequired)
            {
                newItem.Opacity = 0.0f;
            }

            Add(newItem);

            return newItem;
        }

        private void InitializeItemPosition()
        {
            // Same alternating build as the looping helper: with 25 items and focus 0, 20 items
            // are made, ordered 16 to 24, then 0, then 1 to 10.
            int createItemCount = (bannerViewbridge.GetItemCount() > MAX_ITEM_BUFFER ? MAX_ITEM_BUFFER : bannerViewbridge.GetItemCount());

            // Any items already in the buffer are unbound and destroyed before it is rebuilt.
            BannerItem tempBannerItem;
            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                tempBannerItem = bannerItem;
                bannerViewbridge.UnbindBannerItem(tempBannerItem.ItemIndex, tempBannerItem);
                DestroyUtility.DestroyView<BannerItem>(ref tempBannerItem);
            }
            bannerViewitemList.Clear();

            int offset_right = 0;
            int sideIndex_right = 1;
            int offset_left = 0;
            int sideIndex_left = -1;
            bool isright = true;

            // A focus left past the end after the data shrank is reset to 0.
            if (focusedIndex > (bannerViewbridge.GetItemCount() - 1))
            {
                focusedIndex = 0;
            }

            for (int fromIndex = focusedIndex; fromIndex < createItemCount + focusedIndex; fromIndex++)
            {
                if (fromIndex == focusedIndex)
                {
                    BannerItem focusedItem = CreateItem(0, fromIndex);
                    bannerViewitemList.AddLast(focusedItem);
                    offset_left = offset_right = focusedIndex;
                    continue;
                }

                if (isright)
                {
                     if (offset_right + sideIndex_right > bannerViewbridge.GetItemCount() - 1)
                    {
                        offset_right = 0;
                        sideIndex_right = 0;
                    }
                    BannerItem rightItem = CreateItem(offset_right, sideIndex_right);
                    bannerViewitemList.AddLast(rightItem);
                    sideIndex_right++;
                }
                else
                {
                    if (offset_left + sideIndex_left < 0)
                    {
                        offset_left = bannerViewbridge.GetItemCount();
                        sideIndex_left = -1;
                    }
                    BannerItem leftItem = CreateItem(offset_left, sideIndex_left);
                    bannerViewitemList.AddFirst(leftItem);
                    sideIndex_left--;
                }

                isright = !isright;
            }

            // Rearms the first-position latch and caches the count that UpdateLayout compares
            // against.
            setFirstItemPosition = true;
            totalItemCount = bannerViewbridge.GetItemCount();
        }

        /// <summary>
        /// Shifts every item by offset and collects items pushed past an edge: for Left, those
        /// ending beyond lastItemPositionX minus half their width; for Right, those ending before
        /// firstItemPositionX. Items near the visible range are animated and the rest jump to their
        /// new position at once, with moveState recording which happened.
        /// </summary>
        private void AddMoveAnimator(int offset, string direction)
        {
            if (direction == null)
            {
                return;
            }

            LinkedList<BannerItem> deleteItemList = new LinkedList<BannerItem>();
            bool getLastItemIndex = false;
            LinkedListNode<BannerItem> node = bannerViewitemList.First;
            BannerItem tempBannerItem = node.Value;

            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                int posX = bannerItem.UnitPositionX + offset;
                if (direction == "Left")
                {
                    if (posX > lastItemPositionX - bannerItem.UnitSizeWidth / 2)
                    {
                        deleteItemList.AddLast(bannerItem);
                    }
                    else
                    {
                        if ((bannerItem.UnitPositionX + bannerItem.UnitSizeWidth + offset >= -11) && !(bannerItem.UnitPositionX > UnitSizeWidth + bannerItem.UnitSizeWidth + offset + 11))
                        {
                            RegisterMoveAnimator(bannerItem, offset);
                            bannerItem.moveState = true;
                        }
                        else
                        {
                            bannerItem.UnitPositionX += offset;
                            bannerItem.moveState = false;
                        }
                    }
                }
                else if (direction == "Right")
                {
                    if (posX < firstItemPositionX)
                    {
                        deleteItemList.AddLast(bannerItem);
                    }
                    else
                    {
                        if ((bannerItem.UnitPositionX + bannerItem.UnitSizeWidth >= -11) && !(bannerItem.UnitPositionX > UnitSizeWidth + bannerItem.UnitSizeWidth - offset + 11))
                        {
                            RegisterMoveAnimator(bannerItem, offset);
                            bannerItem.moveState = true;
                        }
                        else
                        {
                            bannerItem.UnitPositionX += offset;
                            bannerItem.moveState = false;
                        }
                    }
                }
            }

            // Each collected item is unbound, rebound to the index just beyond the opposite end
            // (wrapping over totalItemCount) and placed ItemGap away from that neighbour.
            int movePosition = 0;

            foreach (BannerItem bannerItem in deleteItemList)
            {
                bannerViewitemList.Remove(bannerItem);
                bannerViewbridge.UnbindBannerItem(bannerItem.ItemIndex, bannerItem);
                bannerItem.UpdateLayout();

                LinkedListNode<BannerItem> nodeLast = bannerViewitemList.Last;
                BannerItem tempLastItem = nodeLast.Value;
                LinkedListNode<BannerItem> nodeFirst = bannerViewitemList.First;
                BannerItem tempFirstItem = nodeFirst.Value;

                int newBindIndex = 0;
                if (direction == "Left")
                {
                    newBindIndex = tempFirstItem.ItemIndex - 1;
                    if (newBindIndex < 0)
                    {
                        newBindIndex = totalItemCount - 1;
                    }
                    bannerViewbridge.BindBannerItem(newBindIndex, bannerItem);
                    bannerItem.UpdateLayout();
                    bannerItem.ItemIndex = newBindIndex;
                    bannerViewitemList.AddFirst(bannerItem);

                    int checkindex = 0;
                    if (movePosition == 0)
                    {
                        if ((newBindIndex + 1) > totalItemCount - 1)
                        {
                            checkindex = 0;
                        }
                        else
                        {
                            checkindex = newBindIndex + 1;
                        }
                        // Only the first recycled item is measured from the old first item; later
                        // ones chain from the item placed just before them.
                        movePosition = GetItemPositionX(checkindex, ref getLastItemIndex);
                    }

                    // A neighbour that was not animated already holds its moved position, so
                    // offset is taken off to work in pre-move coordinates.
                    if (!getLastItemIndex)
                    {
                        movePosition -= offset;
                    }
                    bannerItem.UnitPositionX = movePosition - bannerItem.UnitSizeWidth - ItemGap;
                    // Only items at least partly inside the view after the move are animated.
                    if (bannerItem.UnitPositionX + bannerItem.UnitSizeWidth + offset > 0)
                    {
                        RegisterMoveAnimator(bannerItem, offset);
                        bannerItem.moveState = true;
                        getLastItemIndex = true;
                    }
                    else
                    {
                        bannerItem.UnitPositionX += offset;
                    }
                    movePosition = bannerItem.UnitPositionX;
                }
                else if (direction == "Right")
                {
                    newBindIndex = tempLastItem.ItemIndex + 1;
                    if (newBindIndex >= totalItemCount)
                    {
                        newBindIndex = 0;
                    }
                    bannerViewbridge.BindBannerItem(newBindIndex, bannerItem);
                    bannerItem.UpdateLayout();
                    bannerItem.ItemIndex = newBindIndex;
                    bannerViewitemList.AddLast(bannerItem);

                    movePosition = GetItemPositionXAddSizeWidth(tempLastItem.ItemIndex, ref getLastItemIndex);
                    if (!getLastItemIndex)
                    {
                        movePosition -= offset;
                    }

                    bannerItem.UnitPositionX = movePosition + ItemGap;
                    if (bannerItem.UnitPositionX + offset < UnitSizeWidth)
                    {
                        RegisterMoveAnimator(bannerItem, offset);
                        getLastItemIndex = true;
                    }
                    else
                    {
                        bannerItem.UnitPositionX += offset;
                        getLastItemIndex = false;
                    }
                }
            }
        }

        /// <summary>
        /// Moves are relative to the current position; a long press uses a linear curve so chained
        /// moves run at an even speed.
        /// </summary>
        private void RegisterMoveAnimator(FluxView item, int offset)
        {
            if (unFocusWithMoveAnimator == null)
            {
                return;
            }

            AlphaFunction alphafunc = LongPressState ? CurveValues.Linear : CurveValues.BasicCurve;
            unFocusWithMoveAnimator.AnimateBy(item, "UnitPositionX", offset, alphafunc);
        }

        /// <summary>
        /// Returns the right edge of the item and passes its moveState through the ref; gives 0 and
        /// leaves the ref unchanged when no item matches.
        /// </summary>
        private int GetItemPositionXAddSizeWidth(int index, ref bool animstate)
        {
            int retposX = 0;
            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (bannerItem.ItemIndex == index)
                {
                    animstate = bannerItem.moveState;
                    retposX = bannerItem.UnitPositionX + bannerItem.UnitSizeWidth;
                    break;
                }
            }

            return retposX;
        }

        /// <summary>
        /// Returns the left edge and moveState, with the same not-found behaviour as the right-edge
        /// lookup.
        /// </summary>
        private int GetItemPositionX(int index, ref bool animstate)
        {
            int retposX = 0;
            foreach (BannerItem bannerItem in bannerViewitemList)
            {
                if (bannerItem.ItemIndex == index)
                {
                    animstate = bannerItem.moveState;
                    retposX = bannerItem.UnitPositionX;
                    break;
                }
            }

            return retposX;
        }
    }
}
