/*
 * Drives the moving-mode arrow indicators, the horizontal scroll bar and page-wise focus jumps of
 * the linear view, plus reset and animation disposal helpers. Focus changes go through ScrollTo,
 * which asks IsNeedScroll whether the item group must shift, updates itemGroupRect.X and the
 * current focus indices, then either animates the group's PositionX or sets it directly.
 * MoveFocusTo wraps ScrollTo and then settles real or fake focus. PageMove shifts the visible
 * window using the loaded range, maps the focused item's slot in the old window to the same slot
 * in the new one, and hands that to MoveFocusTo with the new offset. The scroll bar value follows
 * the focused item's flat index and fades out through a one-shot timer restarted on each show.
 */
#pragma warning disable 1591
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.System;

namespace Tizen.TV.NUI
{
    public partial class LinearView : Control
    {
        private bool IsRTL { get; set; }
        /// <summary>
        /// Compared with the system high contrast setting on a UI direction change; a mismatch
        /// triggers HighContrastChanged.
        /// </summary>
        private bool IsHighContrast { get; set; }

        /// <summary>
        /// curFocusItemIndex is the index inside the focused group, so the first and last cases
        /// apply at each group's edges. At the first item the left arrow is hidden and the right
        /// arrow needs bRightShow and the item not also being the group's last. At the last item
        /// the right arrow is hidden and the left arrow follows bLeftShow. Elsewhere each arrow
        /// follows its own flag.
        /// </summary>
        private void UpdateMovingIndicatorForRTL(bool bLeftShow, bool bRightShow, Group curGroup)
        {
            if (curFocusItemIndex == 0)
            {
                if (leftArrow != null)
                {
                    leftArrow.Hide();
                }
                if (rightArrow != null)
                {
                    if (bRightShow && (curGroup.LastItemIndex != curFocusItemIndex))
                    {
                        rightArrow.Show();
                    }
                    else
                    {
                        rightArrow.Hide();
                    }
                }
            }
            else if (curGroup.LastItemIndex == curFocusItemIndex)
            {
                if (leftArrow != null)
                {
                    if (bLeftShow)
                    {
                        leftArrow.Show();
                    }
                    else
                    {
                        leftArrow.Hide();
                    }
                }
                if (rightArrow != null)
                {
                    rightArrow.Hide();
                }
            }
            else
            {
                if (bLeftShow)
                {
                    if (leftArrow != null)
                    {
                        leftArrow.Show();
                    }
                }
                else
                {
                    if (leftArrow != null)
                    {
                        leftArrow.Hide();
                    }
                }
                if (bRightShow)
                {
                    if (rightArrow != null)
                    {
                        rightArrow.Show();
                    }
                }
                else
                {
                    if (rightArrow != null)
                    {
                        rightArrow.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// The flags are crossed here: leftArrow follows bRightShow and rightArrow follows
        /// bLeftShow. At the group's first item rightArrow is hidden and leftArrow shows only if
        /// bRightShow is set and the item is not also the last. At the last item leftArrow is
        /// hidden and rightArrow follows bLeftShow.
        /// </summary>
        private void UpdateMovingIndicatorForNotRTL(bool bLeftShow, bool bRightShow, Group curGroup)
        {
            if (curFocusItemIndex == 0)
            {
                if (leftArrow != null)
                {
                    if (bRightShow && (curGroup.LastItemIndex != curFocusItemIndex))
                    {
                        leftArrow.Show();
                    }
                    else
                    {
                        leftArrow.Hide();
                    }
                }
                if (rightArrow != null)
                {
                    rightArrow.Hide();
                }
            }
            else if (curGroup.LastItemIndex == curFocusItemIndex)
            {
                if (leftArrow != null)
                {
                    leftArrow.Hide();
                }
                if (rightArrow != null)
                {
                    if (bLeftShow)
                    {
                        rightArrow.Show();
                    }
                    else
                    {
                        rightArrow.Hide();
                    }
                }
            }
            else
            {
                if (bRightShow)
                {
                    if (leftArrow != null)
                    {
                        leftArrow.Show();
                    }
                }
                else
                {
                    if (leftArrow != null)
                    {
                        leftArrow.Hide();
                    }
                }
                if (bLeftShow)
                {
                    if (rightArrow != null)
                    {
                        rightArrow.Show();
                    }
                }
                else
                {
                    if (rightArrow != null)
                    {
                        rightArrow.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Arrows are shown only in the Moving state; any other state hides both arrows that exist.
        /// </summary>
        private void UpdateMovingIndicator()
        {
            if (States.Moving == CurrentState)
            {
                // Both flags stay true when itemBridge is null, because the null-conditional call
                // is then skipped and never assigns them.
                bool bLeftShow = true;
                bool bRightShow = true;
                itemBridge?.GetMovingArrowState(curFocusGroupIndex, curFocusItemIndex, out bLeftShow, out bRightShow);
                TNLog.I($"[Name : {Name}] curFocusGroupIndex: {curFocusGroupIndex}  curFocusItemIndex : {curFocusItemIndex} " +
                    $"bLeftShow : {bLeftShow} bRightShow : {bRightShow}");
                Group curGroup = GetGroup(curFocusGroupIndex);
                if (!IsRTL)
                {
                    UpdateMovingIndicatorForRTL(bLeftShow, bRightShow, curGroup);
                }
                else
                {
                    UpdateMovingIndicatorForNotRTL(bLeftShow, bRightShow, curGroup);
                }
            }
            else
            {
                if (null != leftArrow)
                {
                    leftArrow.Hide();
                }
                if (null != rightArrow)
                {
                    rightArrow.Hide();
                }
            }
        }

        /// <summary>
        /// Sets up the scroll bar only when the content, counting the last item's enlarged width,
        /// is wider than the view. The thumb is scaled by view-to-content ratio: a 400-wide bar
        /// over 1600 of content gives a 400*400/1600 = 100 thumb. The value range runs from 0 to
        /// the bar's own width. It starts at opacity 0, so the bar stays invisible until
        /// ShowScrollBar fades it in.
        /// </summary>
        private void InitScrollBar()
        {
            if (scrollBar != null)
            {
                scrollBar.Hide();
                float itemGroupEndWidth = 0;
                Group endGroup = GetGroup(GetGroupCount() - 1);
                if (endGroup != null)
                {
                    // Adds the last item's enlarged width so the overflow check and thumb size
                    // leave room for that item when it is scaled up.
                    itemGroupEndWidth = (float)GetEnlargeSize(endGroup.index, endGroup.LastItemIndex)?.Width;
                }

                // If the content fits, the bar stays hidden and is not added to the view.
                if (itemGroupRect.W + itemGroupEndWidth > SizeWidth)
                {
                    TNLog.I($"[Name : {Name}] InitScrollBar");
                    scrollBar.ThumbSize = new Size(scrollBar.SizeWidth * scrollBar.SizeWidth / (itemGroupRect.W + itemGroupEndWidth), scrollBar.SizeHeight, 0);
                    scrollBar.MinValue = 0;
                    scrollBar.MaxValue = (uint)scrollBar.SizeWidth;
                    scrollBar.CurrentValue = 0;

                    scrollBar.Opacity = 0f;
                    this.Add(scrollBar);
                    scrollBar.Show();
                }
            }
        }

        /// <summary>
        /// Maps the focused item's flat index onto the bar's range. Without a header, index 5 of 10
        /// items gives 5/9 ≈ 0.556. With a header the first index is skipped: index 5 of 10 gives
        /// (5-1)/8 = 0.5. With a range of 0..400, 0.5 gives 200.
        /// </summary>
        private void SetScrollBar()
        {
            if (null == scrollBar)
            {
                TNLog.I($"[Name : {Name}] No scroll attached to linear view");
                return;
            }

            float ratio = 0;
            if (HeaderEnableState)
            {
                // The count guards keep the divisor positive; with two or fewer items (header) or
                // one item, the ratio stays 0.
                if (itemCount > 2)
                {
                    ratio = (float)(GetIndexOfItem(curFocusGroupIndex, curFocusItemIndex) - 1) / (itemCount - 2);
                }
            }
            else
            {
                if (itemCount > 1)
                {
                    ratio = (float)GetIndexOfItem(curFocusGroupIndex, curFocusItemIndex) / (itemCount - 1);
                }
            }

            TNLog.I($"[Name : {Name}] curFocusGroupIndex = {curFocusGroupIndex}  curFocusItemIndex : {curFocusItemIndex}" +
                $" itemCount: {itemCount} ratio = {ratio}");
            // Clamps to 0..1. With a header, flat index 0 gives a negative ratio such as -1/8,
            // which ends up as 0.
            ratio = (ratio < EPSINON) ? 0 : ratio;
            ratio = (ratio > 1) ? 1 : ratio;
            scrollBar.CurrentValue = (uint)((scrollBar.MaxValue - scrollBar.MinValue) * ratio);
        }
        /// <summary>
        /// A timer is created only if none exists, so repeated calls cannot stack timers.
        /// ShowScrollBar stops the old one first, so each show restarts the countdown.
        /// </summary>
        private void StartScrollBarAlphaOutTimer()
        {
            if (scrollBarTimer == null)
            {
                scrollBarTimer = new Timer(scrollBarTimerInterval);
                scrollBarTimer.Tick += ScrollBarTimeOut;
                scrollBarTimer.Start();
            }

        }

        /// <summary>
        /// Disposing and nulling the timer lets the next StartScrollBarAlphaOutTimer create a fresh
        /// one.
        /// </summary>
        private void StopScrollBarAlphaOutTimer()
        {
            if (scrollBarTimer != null)
            {
                scrollBarTimer.Stop();
                scrollBarTimer.Dispose();
                scrollBarTimer = null;
            }
        }

        /// <summary>
        /// Returning false ends the timer after this single tick. The field keeps the timer until
        /// StopScrollBarAlphaOutTimer runs.
        /// </summary>
        private bool ScrollBarTimeOut(object source, Timer.TickEventArgs e)
        {
            HideScrollBar(true);
            return false;
        }

        /// <summary>
        /// Each call makes the bar fully opaque, either at once or by animation, then schedules the
        /// fade-out again.
        /// </summary>
        private void ShowScrollBar(bool bAni)
        {
            TNLog.I($"[Name : {Name}] ShowScrollBar");
            if (scrollBar != null)
            {
                StopScrollBarAlphaOutTimer();
                if (!bAni)
                {
                    scrollBar.Opacity = 1f;
                }
                else
                {
                    // Clearing first drops any earlier opacity target, so a fade-out in progress
                    // is replaced by the fade-in.
                    scrollBarOpacityAni.Clear();
                    scrollBarOpacityAni.AnimateTo(scrollBar, "Opacity", 1.0f);
                    scrollBarOpacityAni.Play();
                }
                StartScrollBarAlphaOutTimer();
            }
        }

        private void HideScrollBar(bool bAni)
        {
            if (scrollBar != null)
            {
                if (!bAni)
                {
                    scrollBar.Opacity = 0f;
                }
                else
                {
                    scrollBarOpacityAni.Clear();
                    scrollBarOpacityAni.AnimateTo(scrollBar, "Opacity", 0.0f);
                    scrollBarOpacityAni.Play();
                }
            }
        }

        /// <summary>
        /// Throws on an invalid index. Otherwise it silently returns while the appear, delete or
        /// to-home animation runs, or in the Moving state. The default itemGroupPosX of 1f means no
        /// forced offset. Only a value below EPSINON that differs from the current X overrides the
        /// computed scroll; this is how PageMove imposes its page offset.
        /// </summary>
        private void ScrollTo(int groupIndex, int itemIndex, bool bAni = true, bool isNeedScale = true, float itemGroupPosX = 1f)
        {

            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex}, itemIndex = {itemIndex}.");
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                throw new ArgumentException("Group index or item index is invalid");
            }

            if (isAppearAnimationPlayed)
            {
                TNLog.I($"[Name : {Name}] Ignore move focus when appearAnimation.");
                return;
            }

            if (deleteAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I($"[Name : {Name}] Ignore move focus when deleteAnimation.");
                return;
            }

            if (toHomeAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I($"[Name : {Name}] Ignore move focus when toHomeAnimation.");
                return;
            }

            if (States.Moving == CurrentState)
            {
                TNLog.I($"[Name : {Name}] Ignore jump focus when moving.");
                return;
            }

            // Drops any jump target left from an earlier call before a new one may be set below.
            jumpToItem = null;

            StopRemindAni();
            StopRemindTimer();
            bool bScroll;
            Position pos = new Position();
            // The direction from the old focus to the new one lets IsNeedScroll compute the group
            // position that brings the target into view.
            bScroll = IsNeedScroll(IsFocusToLeft(curFocusGroupIndex, curFocusItemIndex, groupIndex, itemIndex), groupIndex, itemIndex, out pos, true);
            TNLog.I($"[Name : {Name}] bScroll : {bScroll}");

            if (bScroll)
            {
                itemGroupRect.X = pos.X;
            }

            if (itemGroupPosX < EPSINON && (Math.Abs(itemGroupPosX - itemGroupRect.X) > EPSINON))
            {
                itemGroupRect.X = itemGroupPosX;
                bScroll = true;
            }

            // Resets move timing on every loaded item from the current focus onward before the old
            // focus item gets focus-out timing. Reversing these steps would overwrite the
            // focus-out settings.
            ResetRightItemDuration(curFocusGroupIndex, curFocusItemIndex);

            if (curFocusItem != null && curFocusItem.itemPosXAni != null)
            {
                curFocusItem.itemPosXAni.Duration = focusOutDuration;
                curFocusItem.itemPosXAni.DefaultAlphaFunction = focusOutAlphaFunction;
            }

            // Only a real focus change collapses the old focus's right-side offsets and unscales
            // it; re-targeting the same item keeps its state.
            if ((groupIndex != curFocusGroupIndex) || (itemIndex != curFocusItemIndex))
            {
                MoveRightItems(curFocusGroupIndex, curFocusItemIndex, 0, bAni, false);

                if (isNeedScale)
                {
                    ScaleItem(curFocusGroupIndex, curFocusItemIndex, false, bAni, true);
                }

                SetCurFocusIndex(groupIndex, itemIndex);
            }

            // Saves isAnimationEnable so MoveFocusTo can restore it after the non-animated branch
            // clears the flag.
            animationState = isAnimationEnable;
            if (bAni)
            {
                if (bScroll)
                {
                    Item item = GetItem(groupIndex, itemIndex);
                    if (item != null)
                    {
                        // While this view holds focus, the target is only recorded in jumpToItem
                        // and no scroll animation is started here.
                        if (HasFocused())
                        {
                            jumpToItem = GetItem(groupIndex, itemIndex);
                        }
                        else
                        {
                            // A loaded item view slides the group to its new X. Otherwise the
                            // group jumps there while transparent and fades back in.
                            if (null != item.itemView)
                            {
                                TNLog.I($"[Name : {Name}] played scrolled animation");
                                // Loads the items for the destination position before the
                                // animation starts, so they exist when they scroll into view.
                                UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y, 0), false, false);
                                // A running scroll is cancelled rather than finished, so the new
                                // target replaces it without a jump to the old end.
                                if (scrollAni.State == AnimationPlayer.States.Playing)
                                {
                                    scrollAni.Stop(AnimationPlayer.EndActions.Cancel);
                                }

                                scrollAni.Clear();
                                scrollAni.Duration = scrollAniDuration;
                                scrollAni.DefaultAnimationCurve = AnimationCurve.Basic;

                                // GetViewPositionX turns the logical group X into the view's
                                // PositionX value.
                                scrollAni.AnimateTo(itemGroup, "PositionX", GetViewPositionX(itemGroup, itemGroupRect.X));

                                scrollAni.Play();
                            }
                            else
                            {
                                itemGroup.Opacity = 0f;
                                UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y, 0), false, false);
                                itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);

                                jumpFocusAni.Duration = jumpFocusAniDuration;
                                if (jumpFocusAni.State == AnimationPlayer.States.Playing)
                                {
                                    jumpFocusAni.Stop(AnimationPlayer.EndActions.Cancel);
                                }

                                jumpFocusAni.Clear();
                                jumpFocusAni.AnimateTo(itemGroup, "Opacity", 1.0f);
                                jumpFocusAni.Play();
                            }
                        }
                    }
                }
                else
                {
                    // No scroll is needed, so only the items right of the new focus are shifted
                    // and the new focus is enlarged, both animated.
                    MoveRightItems(groupIndex, itemIndex, GetPositionMoveOffset(groupIndex, itemIndex), true, false);
                    if (isNeedScale)
                    {
                        ScaleItem(groupIndex, itemIndex, true, true, false);
                    }
                    ResetRemindTimer();
                }
            }
            else
            {
                // The non-animated path places the group and updates the scroll bar immediately;
                // the animated path does not call SetScrollBar here.
                if (bScroll)
                {
                    itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
                    UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y, 0), false, false);
                    SetScrollBar();
                }
                MoveRightItems(groupIndex, itemIndex, GetPositionMoveOffset(groupIndex, itemIndex), false, false);

                if (isNeedScale)
                {
                    ScaleItem(groupIndex, itemIndex, true, false, false);
                }

                ResetRemindTimer();
                // The flag is cleared after one instant move; MoveFocusTo restores it from
                // animationState.
                isAnimationEnable = false;
            }
        }

        /// <summary>
        /// Moves focus through ScrollTo and then makes sure the view owns focus. If it already has
        /// focus, only the tag indices are recorded. Otherwise it takes either fake focus or real
        /// focus through FocusManager, depending on isFakeFocusEnable.
        /// </summary>
        private void MoveFocusTo(int groupIndex, int itemIndex, bool bAni = true, float itemGroupPosX = 1f)
        {
            ScrollTo(groupIndex, itemIndex, bAni, true, itemGroupPosX);

            if (HasFocused())
            {
                tagFocusGroupIndex = groupIndex;
                tagFocusItemIndex = itemIndex;
            }
            else
            {
                if (isFakeFocusEnable)
                {
                    StateFakeFocusEnable = true;
                }
                else
                {
                    FocusManager.Instance.SetCurrentFocusView(this);
                }
            }

            isAnimationEnable = animationState;
        }

        /// <summary>
        /// Page moves run only in the Focused state, outside any appear, delete or to-home
        /// animation, and not while group 0 is the fixed area.
        /// </summary>
        private void PageMove(bool bRight)
        {
            if (isAppearAnimationPlayed)
            {
                TNLog.I($"[Name : {Name}] Ignore move focus when appearAnimation.");
                return;
            }

            if (deleteAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I($"[Name : {Name}] Ignore move focus when deleteAnimation.");
                return;
            }

            if (toHomeAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I($"[Name : {Name}] Ignore move focus when toHomeAnimation.");
                return;
            }

            TNLog.I($"[Name : {Name}] bRight = {bRight}");

            if (CurrentState != States.Focused)
            {
                TNLog.I($"[Name : {Name}] Currentstate : {CurrentState} Don't support Page move");
                return;
            }
            if (hasFixArea && curFocusGroupIndex == 0)
            {
                TNLog.I($"[Name : {Name}] Don't allow page move at fix area");
                return;
            }

            // Negating the group's X gives the left edge of the visible window in content
            // coordinates.
            Rect visibleArea = new Rect(-itemGroupRect.X, itemGroupRect.Y, scrollArea.SizeWidth, scrollArea.SizeHeight);

            // The range is the set of items currently loaded in that window. Both the page anchor
            // and the focus slot are taken from it.
            Range range = GetNextLoadedRange(visibleArea, true);

            Item nextPageItem = GetNextPageItem(bRight, range);

            if (nextPageItem == null)
            {
                TNLog.E($"[Name : {Name}] Get next page item failed.");
                return;
            }

            // centerX is the anchor item's center in view coordinates. Paging right moves the
            // window's left edge to that center. Example: window at 0, center at 1500 gives X =
            // 1500. With content 2000, view 1000 and padding 50, -1500+2000 = 500 < 950, so X is
            // clamped to 2000-1000+50 = 1050.
            float centerX = itemGroupRect.X + nextPageItem.rect.X + nextPageItem.rect.W / 2;
            if (bRight)
            {
                visibleArea.X += centerX - 0;
                if (-visibleArea.X + itemGroupRect.W < SizeWidth - listRightPadding)
                {
                    visibleArea.X = itemGroupRect.W - SizeWidth + listRightPadding;
                }
            }
            else
            {
                // Paging left moves the window so its right edge lands on the anchor's center.
                // Example: X = 1050, group X = -1050, anchor at content 1300 gives centerX = 250
                // and X = 1050-750 = 300. Results below EPSINON clamp to 0.
                visibleArea.X -= SizeWidth - centerX;

                if (EPSINON > visibleArea.X)
                {
                    visibleArea.X = 0;
                }
            }
            // When the content fits or the window did not move, PageToEnd is reported with +1 for
            // right or -1 for left and focus stays put.
            if ((itemGroupRect.W <= scrollArea.SizeWidth) || Math.Abs(visibleArea.X + itemGroupRect.X) <= EPSINON)
            {
                TNLog.I($"[Name : {Name}] Don't need move : visibleArea.X = {visibleArea.X} itemGroupRect.X = {itemGroupRect.X} itemGroupRect.W : {itemGroupRect.W}");
                SendListEvent(ListEventType.PageToEnd, curFocusGroupIndex, curFocusItemIndex, (bRight ? 1 : -1));
                return;
            }

            // Finds the focus slot in the old window and resolves the same slot in the new window.
            int visibleIndex = GetVisibleIndex(range, curFocusGroupIndex, curFocusItemIndex);
            Range nextRange = GetNextLoadedRange(visibleArea, true);

            int destGroupIndex = 0;
            int destItemIndex = 0;

            GetDestItemByVisibleIndex(nextRange, visibleIndex, out destGroupIndex, out destItemIndex);
            TNLog.I($"[Name : {Name}] destGroupIndex = {destGroupIndex} destItemIndex = {destItemIndex} rangeG = {nextRange.endGroupIndex} rangeI = {nextRange.endItemIndex}");
            // If the mapped slot is the last item of the new window but not the last item of the
            // list, focus steps back one. This may cross into the previous group's last item.
            if ((destGroupIndex == nextRange.endGroupIndex && destItemIndex == nextRange.endItemIndex) && !(destGroupIndex == (GetGroupCount() - 1) && destItemIndex == GetGroup(destGroupIndex).LastItemIndex))
            {
                if (destItemIndex > 0)
                {
                    --destItemIndex;
                }
                else if (destGroupIndex > 0)
                {
                    --destGroupIndex;
                    destItemIndex = GetGroup(destGroupIndex).LastItemIndex;
                }
            }

            // If the page move would land on the current focus, focus goes to the very last item
            // when paging right or to (0,0) when paging left.
            if (destGroupIndex == curFocusGroupIndex && destItemIndex == curFocusItemIndex)
            {
                if (bRight)
                {
                    destGroupIndex = GetGroupCount() - 1;
                    destItemIndex = GetGroup(destGroupIndex).LastItemIndex;
                }
                else
                {
                    destGroupIndex = destItemIndex = 0;
                }
            }

            // The negated window X is passed as itemGroupPosX, so ScrollTo adopts this exact page
            // offset instead of its own scroll result.
            MoveFocusTo(destGroupIndex, destItemIndex, isAnimationEnable, -(visibleArea.X));
            SendListEvent(ListEventType.PageMoveSuccess, curFocusGroupIndex, curFocusItemIndex, (bRight ? 1 : -1));
        }

        /// <summary>
        /// Picks the item one step inside the range edge: the one before the range end when paging
        /// right, the one after the range start when paging left. Steps cross group boundaries. At
        /// the very first or last item the edge item itself is returned.
        /// </summary>
        private Item GetNextPageItem(bool bRight, Range range)
        {
            int nextItemGroupIndex, nextItemIndex;
            if (bRight)
            {
                nextItemGroupIndex = range.endGroupIndex;
                nextItemIndex = range.endItemIndex;

                if (nextItemIndex > 0)
                {
                    nextItemIndex--;
                }
                else
                {
                    if (nextItemGroupIndex > 0)
                    {
                        nextItemGroupIndex--;
                        nextItemIndex = GetItemCount(nextItemGroupIndex) - 1;
                    }
                }
            }
            else
            {
                nextItemGroupIndex = range.startGroupIndex;
                nextItemIndex = range.startItemIndex;

                if (nextItemIndex !=(GetItemCount(nextItemGroupIndex) - 1))
                {
                    nextItemIndex++;
                }
                else
                {
                    if (nextItemGroupIndex != (GetGroupCount()-1))
                    {
                        nextItemGroupIndex++;
                        nextItemIndex = 0;
                    }
                }
            }

            return GetItem(nextItemGroupIndex, nextItemIndex);
        }

        /// <summary>
        /// Counts slots across groups from the range start. A match at slot 0 is reported as 1, so
        /// for a range starting at (0,3), items (0,3) and (0,4) both give 1 and (0,5) gives 2.
        /// Returns -1 if the item is outside the range.
        /// </summary>
        private int GetVisibleIndex(Range range, int groupIndex, int itemIndex)
        {
            int visibleIndex = 0;
            for (int gIndex = range.startGroupIndex; gIndex <= range.endGroupIndex; ++gIndex)
            {
                int startItemIndex = (gIndex == range.startGroupIndex) ? range.startItemIndex : 0;
                int endItemIndex = (gIndex == range.endGroupIndex) ? range.endItemIndex : GetGroup(gIndex).ItemCount - 1;

                for (int i = startItemIndex; i <= endItemIndex; ++i)
                {
                    if (gIndex == groupIndex && i == itemIndex)
                    {
                        return (visibleIndex == 0) ? 1 : visibleIndex;
                    }
                    visibleIndex++;
                }
            }
            return -1;
        }

        /// <summary>
        /// Walks the range in the same order as GetVisibleIndex and returns the item at slot index.
        /// An index past the range, or -1, leaves the defaults at the range end.
        /// </summary>
        private void GetDestItemByVisibleIndex(Range range, int index, out int groupIndex, out int itemIndex)
        {
            groupIndex = range.endGroupIndex;
            itemIndex = range.endItemIndex;

            int visibleIndex = 0;
            bool bFind = false;
            for (int gIndex = range.startGroupIndex; gIndex <= range.endGroupIndex; ++gIndex)
            {
                int startItemIndex = (gIndex == range.startGroupIndex) ? range.startItemIndex : 0;
                int endItemIndex = (gIndex == range.endGroupIndex) ? range.endItemIndex : GetGroup(gIndex).ItemCount - 1;

                for (int i = startItemIndex; i <= endItemIndex; ++i)
                {
                    if (index == visibleIndex)
                    {
                        groupIndex = gIndex;
                        itemIndex = i;
                        bFind = true;
                        break;
                    }
                    visibleIndex++;
                }

                if (bFind)
                {
                    break;
                }
            }
        }

        #region dispose functions
        /// <summary>
        /// Each overload ignores null, then stops, clears and disposes. A plain Animation uses its
        /// default stop, an AnimationPlayer is cancelled, and a PhysicsAnimation is stopped at its
        /// goal.
        /// </summary>
        private void DisposeAnimation(Tizen.NUI.Animation ani)
        {
            if (ani != null)
            {
                ani.Stop();
                ani.Clear();
                ani.Dispose();
            }
        }

        private void DisposeAnimation(AnimationPlayer ani)
        {
            if (ani != null)
            {
                ani.Stop(AnimationPlayer.EndActions.Cancel);
                ani.Clear();
                ani.Dispose();
            }
        }

        private void DisposeAnimation(PhysicsAnimation ani)
        {
            if (ani != null)
            {
                ani.Stop(PhysicsAnimation.EndActions.Goal);
                ani.Clear();
                ani.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Unloads all items and zeroes the focus, tag and group geometry, so the next layout
        /// starts from item (0,0) with an empty group.
        /// </summary>
        private void ResetLinearView()
        {
            StopRemindTimer();
            UnloadAllItem();

            isMoveEnabled = false;
            tagFocusGroupIndex = 0;
            tagFocusItemIndex = 0;
            curFocusGroupIndex = 0;
            curFocusItemIndex = 0;
            itemGroupRect = new Rect(0, 0, 0, 0);
            itemGroup.Size = new Size(0, 0, 0);
            curFocusItem = null;
        }
        /// <summary>
        /// Restores the basic duration and curve on every loaded item with a position animation. It
        /// covers the given item through the end of its group and all later groups. Unloaded items
        /// are skipped.
        /// </summary>
        private void ResetRightItemDuration(int groupIndex, int itemIndex)
        {
            for (int i = groupIndex; i < groupList.Count; i++)
            {
                Group group = GetGroup(i);
                int start = i == groupIndex ? itemIndex : 0;
                for (int j = start; j < group.ItemCount; j++)
                {
                    Item item = group.GetItem(j);
                    if (null != item.itemView && item.itemPosXAni != null)
                    {
                        item.itemPosXAni.Duration = BASIC_DURATION;
                        item.itemPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                    }
                }
            }
        }
        /// <summary>
        /// A parent direction change re-lays out the contents in the new direction. The high
        /// contrast state is then re-synced, since the same event is used to pick up a changed
        /// system setting.
        /// </summary>
        private void OnUIDirectionChangedEvent(object sender, ControlBase.DirectionChangedEventArgs e)
        {
            TNLog.I($"[Name : {Name}]");
            bool rtl = (UIDirection.RightToLeft == e.ParentUIDirection) ? true : false;
            LayoutContents(rtl);
            TNLog.I($"[Name : {Name} IsHighContrast : {IsHighContrast}" +
                $"  IsHighConstrastEnable : {SystemProperty.Instance.HighContrast}]");
            if (IsHighContrast != SystemProperty.Instance.HighContrast)
            {
                HighContrastChanged();
            }
        }
    }
}
