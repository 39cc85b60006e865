/*
 * Handles the visual side of LinearView: it swaps resources when high contrast changes, mirrors
 * the layout for right-to-left direction, and runs the focus, remind, floating, press, delete,
 * to-home and parallax animations. X positions go through GetViewPositionX or GetElementPositionX,
 * which both read IsRTL, so the direction flag must be current before positions are recomputed.
 * Most Finished handlers clear their animation and then start the next step, such as restarting
 * the remind timer after a bounce or reloading data after a delete. Per-item scale and slide
 * animations are taken from a shared animationQueue pool and handed back to it, so those Animation
 * objects are reused instead of recreated.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tizen.TV.NUI
{
    public partial class LinearView : Control
    {
        /// <summary>
        /// Reads the system high-contrast flag into IsHighContrast and reapplies every arrow and
        /// divider resource from it, so the view matches the setting no matter which mode was
        /// active before.
        /// </summary>
        private void HighContrastChanged()
        {
            TNLog.I("[Name : " + Name + " IsHighConstrastEnable : " + SystemProperty.Instance.HighContrast + "]");
            IsHighContrast = SystemProperty.Instance.HighContrast;
            if (this.leftArrow != null)
            {
                // An arrow uses its high-contrast image only when that URL is not empty;
                // otherwise, or when high contrast is off, it falls back to the normal arrow URL.
                if (IsHighContrast && highContrastLeftArrowURL != "")
                {
                    this.leftArrow.ResourceUrl = highContrastLeftArrowURL;
                }
                else
                {
                    this.leftArrow.ResourceUrl = leftArrowURL;
                }
            }
            if (this.rightArrow != null)
            {
                if (IsHighContrast && highContrastRightArrowURL != "")
                {
                    this.rightArrow.ResourceUrl = highContrastRightArrowURL;
                }
                else
                {
                    this.rightArrow.ResourceUrl = rightArrowURL;
                }
            }
            // Group dividers fall back to groupDividerURL when the high-contrast divider URL is
            // null. This is a null test, unlike the empty-string test used for the arrows.
            foreach (Group g in groupList)
            {
                if (g != null && g.dividerContent != null)
                {
                    if (IsHighContrast && highContrastGroupDividerURL != null)
                    {
                        g.dividerContent.ResourceUrl = highContrastGroupDividerURL;
                    }
                    else
                    {
                        g.dividerContent.ResourceUrl = groupDividerURL;
                    }
                }
            }
            // Only items in loadedItemSet are updated here. Items loaded later have to pick up the
            // divider image from IsHighContrast when they are created.
            foreach (Item i in loadedItemSet)
            {
                if (i != null && i.dividerContent != null)
                {
                    if (IsHighContrast && highContrastItemDividerURL != null)
                    {
                        i.dividerContent.ResourceUrl = highContrastItemDividerURL;
                    }
                    else
                    {
                        i.dividerContent.ResourceUrl = itemDividerURL;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the whole list between left-to-right and right-to-left. It places the scroll
        /// area and item group, resets each group's divider, title and item positions, and then
        /// re-applies the focus shift. When the requested direction already matches IsRTL it does
        /// nothing, so repeated calls are harmless.
        /// </summary>
        private void LayoutContents(bool isRTL)
        {
            TNLog.I("[Name : " + Name + "] isRTL : " + isRTL + " orginal :" + IsRTL);

            if (isRTL == IsRTL) return;
            float divSpaceX;
            // A group divider placed on the right of the fixed first group takes only half the
            // group spacing. For example, groupSpace 40 gives 20, and otherwise the full 40 is
            // used.
            divSpaceX = (hasFixArea && IsGroupDividerRight(0)) ? groupSpace / 2 : groupSpace;
            // With a fixed area, the scroll area starts just after group 0's end plus that
            // spacing. For example, EndPos 300 plus 20 gives X 320 left to right; with a width of
            // 1920 and a scroll width of 1600 it gives 1920 - 1600 - 320 = 0 right to left.
            // Without a fixed area it is pinned to the left edge, or to the right edge in RTL.
            scrollArea.PositionX = hasFixArea ?
                (isRTL ? SizeWidth - scrollArea.SizeWidth - (GetGroup(0).EndPos + divSpaceX) : GetGroup(0).EndPos + divSpaceX) :
                (isRTL ? SizeWidth - scrollArea.SizeWidth - (0) : 0);

            // In RTL the item group's stored X offset is measured from the scroll area's right
            // edge, so its right side keeps the same distance from that edge that its left side
            // had in LTR.
            itemGroup.PositionX = isRTL ? scrollArea.SizeWidth - itemGroupRect.W - itemGroupRect.X : itemGroupRect.X;
            foreach (Group g in groupList)
            {
                // The reset calls receive the new direction explicitly because IsRTL still holds
                // the old value at this point.
                g.ResetDividerPosition(0, false, isRTL, false);
                g.ResetTitlePosition(0, false, isRTL);
                g.ResetItemsPosition(0, false, -1, isRTL, false);
            }
            Group group0 = GetGroup(0);
            // A right-side divider on the fixed group is flipped by a 180 degree turn about the Y
            // axis in RTL, so it faces the scroll area on the other side.
            if (hasFixArea && group0?.dividerContent != null && IsGroupDividerRight(0))
            {
                group0.divider.Orientation =
                    isRTL ? new Rotation(new Radian(new Degree(180.0f)), new Vector3(0.0f, 1.0f, 0.0f)) : new Rotation(new Radian(new Degree(0.0f)), new Vector3(0.0f, 1.0f, 0.0f));
            }
            // IsRTL is updated only after the resets and before MoveRightItems. The position
            // helpers called from there read IsRTL, and they would mirror with the old direction
            // if this line came later.
            this.IsRTL = isRTL;
            MoveRightItems(curFocusGroupIndex, curFocusItemIndex, GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex), false, false);

            // While an item is being moved, the moving indicator is placed over the focused item's
            // stored X, converted to the new direction.
            if (CurrentState == States.Moving)
            {
                if (movingIndicator != null)
                {
                    Item item = GetItem(curFocusGroupIndex, curFocusItemIndex);
                    if (item != null)
                    {
                        movingIndicator.PositionX = GetViewPositionX(movingIndicator, item.rect.X);
                    }
                }

            }
            UpdateMovingIndicator();
        }

        /// <summary>
        /// Converts a left-based X into the value to assign in the current direction. In RTL it
        /// mirrors inside the view's parent, for example a parent width of 1000, view width of 200
        /// and posX of 50 give 750. It returns 0 and logs an error when the view or its parent is
        /// missing in RTL.
        /// </summary>
        private float GetViewPositionX(View view, float posX)
        {
            float offsetX = 0;
            if (!IsRTL)
            {
                offsetX = posX;
            }
            else
            {
                View parent = null;
                if (view != null && (parent = view.GetParent() as View) != null)
                {
                    offsetX = parent.SizeWidth - view.SizeWidth - posX;
                }
                else
                {
                    TNLog.E("[Name : " + Name + "] parent or view is null");
                }
            }
            return offsetX;
        }

        /// <summary>
        /// Like GetViewPositionX, but it mirrors through ParentOrigin instead of the parent's
        /// width. It sets ParentOrigin on the view as a side effect, so the returned value only
        /// makes sense once that origin is applied.
        /// </summary>
        private float GetElementPositionX(View view, float posX)
        {
            float offsetX = 0;
            if (!IsRTL)
            {
                if (view != null)
                    view.ParentOrigin = ParentOrigin.TopLeft;
                offsetX = posX;
            }
            else
            {
                if (view != null)
                {
                    view.ParentOrigin = ParentOrigin.TopRight;
                    // Measured from the parent's right edge: a view of width 200 at posX 50 gets
                    // -250, so its anchor sits 250 left of that edge.
                    offsetX = -view.SizeWidth - posX;
                }
                else
                {
                    TNLog.E("[Name : " + Name + "] parent or view is null");
                }
            }
            return offsetX;
        }

        /// <summary>
        /// One-shot remind timer. Returning false stops the NUI Timer after this tick.
        /// </summary>
        private bool OnReminderTimer(object obj, Timer.TickEventArgs e)
        {
            PlayRemindAni(curFocusItem);
            // Returning false here makes the remind play only once; the loop timer below handles
            // repeats.
            return false;
        }

        private void OnScrollAniFinished(object source, EventArgs e)
        {
            TNLog.I($"[Name : {Name}] X = {itemGroupRect.X} , Y = {itemGroupRect.Y}, W = {itemGroupRect.W}, H = {itemGroupRect.H}");
        }

        /// <summary>
        /// Clears the item animation once it ends, so the next use starts without leftover property
        /// targets.
        /// </summary>
        private void OnItemAniFinished(object source, EventArgs e)
        {
            TNLog.I("[Name : " + Name + "] item ani finished.");
            itemAni.Clear();
        }

        /// <summary>
        /// After a bounce, the remind countdown is restarted only if the list still has real or
        /// fake focus. The bounce animation is cleared in either case.
        /// </summary>
        private void OnBounceAniFinished(object source, EventArgs e)
        {
            if (HasFocused())
            {
                ResetRemindTimer();
            }
            bounceAni.Clear();
        }

        /// <summary>
        /// Returning true keeps the loop timer running, so the remind animation replays on every
        /// tick until the timer is stopped elsewhere.
        /// </summary>
        private bool OnLoopReminderTimer(object obj, Timer.TickEventArgs e)
        {
            PlayRemindAni(curFocusItem);
            return true;
        }

        /// <summary>
        /// The loop timer is only re-armed while the list is in the Focused state. In any other
        /// state the remind cycle ends after this animation.
        /// </summary>
        private void OnRemindAniFinished(object source, EventArgs e)
        {
            remindAni.Clear();
            if (CurrentState == States.Focused)
            {
                loopRemindTimer.Start();
            }
        }
        /// <summary>
        /// Chains the steady floating animation after the lead-in, but only with real focus; fake
        /// focus from HasFocused is not checked here.
        /// </summary>
        private void OnLeadFloatingAniFinished(object source, EventArgs e)
        {
            TNLog.I("[Name : " + Name + "] Lead floating animation finished");
            if (HasFocus() && floatingAni != null)
            {
                floatingAni.Play();
                TNLog.I("[Name : " + Name + "] ===============");
            }
            leadFloatingAni.Clear();
        }

        private void OnFloatingAniFinished(object source, EventArgs e)
        {
            floatingAni.Clear();
        }


        private void OnScrollBarOpacityAniFinished(object source, EventArgs e)
        {
            scrollBarOpacityAni.Clear();
        }
        /// <summary>
        /// After a jump-focus animation, a still-focused list scales up the target item and pushes
        /// the items after it. If focus was lost meanwhile, the pending jumpToItem is dropped
        /// instead.
        /// </summary>
        private void OnJumpFocusAniFinished(object source, EventArgs e)
        {
            TNLog.I("[Name : " + Name + "] Move focus to opacity animation finished.");
            jumpFocusAni.Clear();
            if (HasFocused())
            {
                ScaleItem(curFocusGroupIndex, curFocusItemIndex, true, isAnimationEnable, false);
                MoveRightItems(curFocusGroupIndex, curFocusItemIndex, GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex), isAnimationEnable, false);
            }
            else
            {
                jumpToItem = null;
            }
        }

        /// <summary>
        /// AppearFinished is sent with first argument 0 only when isAppearAnimationPlayed was set.
        /// Because the flag is reset, one played appear animation yields one event.
        /// </summary>
        private void OnAppearAnimationFinished(object source, EventArgs e)
        {
            TNLog.I($"[Name : {Name}] appear animation finished {isAppearAnimationPlayed}.");

            if (isAppearAnimationPlayed)
            {
                SendListEvent(ListEventType.AppearFinished, 0, 0, 0, 0);
                isAppearAnimationPlayed = false;
            }
            appearAnimation?.Clear();
            if (ambientAppearAnimation != null)
                ambientAppearAnimation.Clear();
        }

        /// <summary>
        /// Notifies listeners that move mode was cancelled, passing the focus indices current when
        /// the animation ends.
        /// </summary>
        private void OnCancelMovingAniFinished(object source, EventArgs e)
        {
            cancelMovingAni.Clear();
            SendListEvent(ListEventType.MoveModeCanceled, curFocusGroupIndex, curFocusItemIndex, 0, 0);
        }

        private void OnDeleteAnimationFinished(object source, EventArgs e)
        {
            // param[0] carries the focused group index and param[3] is set to 0 for the Load
            // change sent to OnDataChange.
            LinearBridge.DataChangeEventArgs e1 = new LinearBridge.DataChangeEventArgs();
            e1.param[0] = curFocusGroupIndex;
            e1.param[3] = 0;
            e1.ChangeType = LinearBridge.DataChangeEventType.Load;
            // The data reload runs before the animation is cleared and before the deleted view is
            // detached.
            OnDataChange(this, e1);
            deleteAnimation.Clear();
            if (deleteAniView != null)
            {
                Tizen.NUI.Container parent = deleteAniView.GetParent();
                if (parent != null)
                {
                    parent.Remove(deleteAniView);
                }
                // deleteViewType must still hold the type the view was created with, so the bridge
                // can file it back correctly.
                itemBridge?.UnloadItemByViewType(deleteViewType, deleteAniView);
            }
            deleteAniView = null;
        }

        private void OnToHomeAnimationFinished(object source, EventArgs e)
        {
        }
        /// <summary>
        /// On Disappear, an unfocused list drops the focus scale and the rightward shift without
        /// animating. AppearFinished then reports 2 for a disappear and 1 for an appear, which sets
        /// these apart from the 0 sent by the plain appear animation.
        /// </summary>
        private void OnParallaxAnimationFinished(object source, EventArgs e)
        {
            TNLog.I("[Name : " + Name + "], parallax animation " + animationType + " finished");
            if (animationType == ParallaxMotionType.Disappear)
            {
                if (!HasFocused())
                {
                    ScaleItem(curFocusGroupIndex, curFocusItemIndex, false, false, false);
                    MoveRightItems(curFocusGroupIndex, curFocusItemIndex, 0, false, false);
                }
                SendListEvent(ListEventType.AppearFinished, 2, 0, 0, 0);
            }
            else
            {
                SendListEvent(ListEventType.AppearFinished, 1, 0, 0, 0);
            }
        }
        /// <summary>
        /// Asks the item bridge where a group's divider sits. Only the Right position returns true.
        /// </summary>
        private bool IsGroupDividerRight(int groupIndex)
        {
            return itemBridge.GetGroupDividerPosition(groupIndex) == LinearBridge.GroupDividerPosition.Right;
        }
        /// <summary>
        /// Gives an item its focus-in scale, focus-out scale and X slide animations. Each one is
        /// taken from the shared animationQueue pool when it has entries and created new otherwise.
        /// Every one is then given fresh duration and alpha settings and the item's Finished
        /// handler, so pooled objects carry no settings over from their last owner.
        /// </summary>
        private void CreateItemAnimation(Item item)
        {
            if (item == null) return;
            if (animationQueue.Count != 0)
            {
                // Pooled animations come back in the order slide, scale-up, scale-down, but they
                // are taken out as scale-up, scale-down, slide. This is harmless because every
                // role is fully reconfigured below.
                item.scaleUpAni = animationQueue.Dequeue();
            }
            else
            {
                item.scaleUpAni = new Animation(focusInDuration);
            }
            if (item.scaleUpAni != null)
            {
                item.scaleUpAni.Duration = focusInDuration;
                item.scaleUpAni.DefaultAlphaFunction = focusInAlphaFunction;
                item.scaleUpAni.Finished += item.scaleUpHandler;
            }
            if (animationQueue.Count != 0)
            {
                item.scaleDnAni = animationQueue.Dequeue();
            }
            else
            {
                item.scaleDnAni = new Animation(focusOutDuration);
            }
            if (item.scaleDnAni != null)
            {
                item.scaleDnAni.Duration = focusOutDuration;
                item.scaleDnAni.DefaultAlphaFunction = focusOutAlphaFunction;
                item.scaleDnAni.Finished += item.scaleDnHandler;
            }
            if (animationQueue.Count != 0)
            {
                item.itemPosXAni = animationQueue.Dequeue();
            }
            else
            {
                item.itemPosXAni = new Animation(BASIC_DURATION);
            }
            if (item.itemPosXAni != null)
            {
                item.itemPosXAni.Duration = BASIC_DURATION;
                item.itemPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                item.itemPosXAni.Finished += item.itemPosXHandler;
            }
        }

        /// <summary>
        /// Returns an item's three animations to the pool. Each one is detached from the item's
        /// Finished handler first; otherwise the next item to reuse it would also run this item's
        /// callback. Each is then stopped, cleared and enqueued, and the item's reference is nulled
        /// so it cannot touch a pooled object again.
        /// </summary>
        private void DeleteItemAnimation(Item item)
        {
            if (item == null) return;
            if (item.itemPosXAni != null)
            {
                if (item.itemPosXHandler != null)
                {
                    item.itemPosXAni.Finished -= item.itemPosXHandler;
                }
                // StopFinal jumps the slide to its end values, so the item is left at its target
                // X.
                item.itemPosXAni.Stop(Animation.EndActions.StopFinal);
                item.itemPosXAni.Clear();
                animationQueue.Enqueue(item.itemPosXAni);
                item.itemPosXAni = null;
            }
            if (item.scaleUpAni != null)
            {
                if (item.scaleUpHandler != null)
                {
                    item.scaleUpAni.Finished -= item.scaleUpHandler;
                }
                // Scale-up is stopped with Cancel, which leaves the view at its current scale. The
                // slide and scale-down use StopFinal instead.
                item.scaleUpAni.Stop(Animation.EndActions.Cancel);
                item.scaleUpAni.Clear();
                animationQueue.Enqueue(item.scaleUpAni);
                item.scaleUpAni = null;
            }
            if (item.scaleDnAni != null)
            {
                if (item.scaleDnHandler != null)
                {
                    item.scaleDnAni.Finished -= item.scaleDnHandler;
                }
                item.scaleDnAni.Stop(Animation.EndActions.StopFinal);
                item.scaleDnAni.Clear();
                animationQueue.Enqueue(item.scaleDnAni);
                item.scaleDnAni = null;
            }
        }

        /// <summary>
        /// Plays a short press bounce on the focused item: it scales to the select scale over 0 to
        /// 167, then back to the focus scale over 168 to 584. This only happens when press feedback
        /// is enabled, move mode is off and the focused item is valid and loaded. Remind and scale
        /// animations are stopped first so they do not fight over Scale.
        /// </summary>
        private void PlayPressFeedbackAni()
        {
            if (StatePressFeedbackEnable && !StateMoveEnable && curFocusItem != null && curFocusItem.itemView != null && IsItemIndexValid(curFocusItem.groupIndex, curFocusItem.index))
            {
                StopRemindAni();
                curFocusItem.StopScaleAni();
                // A press that arrives during a running feedback is ignored, so the bounce is not
                // restarted mid-way.
                if (pressFeedbackAni.State == AnimationPlayer.States.Playing)
                {
                    return;
                }
                else
                {
                    pressFeedbackAni.Clear();
                    pressFeedbackAni.AnimateTo(curFocusItem.itemView, "Scale", GetSelectScale(curFocusItem.groupIndex, curFocusItem.index), 0, 167, null);
                    pressFeedbackAni.AnimateTo(curFocusItem.itemView, "Scale", GetFocusScale(curFocusItem.groupIndex, curFocusItem.index), 168, 584, null);
                    pressFeedbackAni.Play();
                }
            }
        }

        /// <summary>
        /// Cancels a running press feedback, leaving Scale where the animation stopped, and clears
        /// it.
        /// </summary>
        private void StopPressFeedbackAni()
        {
            if (pressFeedbackAni.State == AnimationPlayer.States.Playing)
            {
                pressFeedbackAni.Stop(AnimationPlayer.EndActions.Cancel);
                pressFeedbackAni.Clear();
            }
        }

        /// <summary>
        /// Finds the item number steps away from the focus, crossing group boundaries. In RTL, Left
        /// and Right are swapped so the walk follows the visual direction. Any direction other than
        /// Left after the swap walks forward. For example, from (1,1) going Left 3 steps with 5
        /// items in group 0: (1,0), (0,4), then (0,3).
        /// </summary>
        private void GetNextItemIndex(Direction direction, int number, out int destGroupIndex, out int destItemIndex)
        {
            // Defaults to the current focus, so number 0 returns it, and a walk that runs past
            // either end of the list leaves the focus unchanged.
            destGroupIndex = curFocusGroupIndex;
            destItemIndex = curFocusItemIndex;
            if (IsRTL)
            {
                if (Direction.Left == direction)
                {
                    direction = Direction.Right;
                }
                else if (Direction.Right == direction)
                {
                    direction = Direction.Left;
                }
            }
            if (direction == Direction.Left)
            {
                for (int groupIndex = curFocusGroupIndex; groupIndex >= 0; groupIndex--)
                {
                    // When stepping back into an earlier group, the walk starts from that group's
                    // last item.
                    int itemIndex = groupIndex == curFocusGroupIndex ? curFocusItemIndex : GetItemCount(groupIndex) - 1;
                    for (int index = itemIndex; index >= 0; index--)
                    {
                        if (number == 0)
                        {
                            destGroupIndex = groupIndex;
                            destItemIndex = index;
                            return;
                        }
                        number--;
                    }
                }
            }
            else
            {
                for (int groupIndex = curFocusGroupIndex; groupIndex <= GetGroupCount() - 1; groupIndex++)
                {
                    int itemIndex = groupIndex == curFocusGroupIndex ? curFocusItemIndex : 0;
                    for (int index = itemIndex; index < GetItemCount(groupIndex); index++)
                    {
                        if (number == 0)
                        {
                            destGroupIndex = groupIndex;
                            destItemIndex = index;
                            return;
                        }
                        number--;
                    }
                }
            }
            TNLog.D($"[Name : {Name}] item ani finished {destGroupIndex}, {destItemIndex}");
        }

        /// <summary>
        /// Returns the number-th visible item, counting from 1. For example, a visible range from
        /// (0,3) to (1,2) with 5 items in group 0 maps 1 to (0,3), 2 to (0,4) and 3 to (1,0).
        /// Numbers below 1 or past the range keep the current focus.
        /// </summary>
        private void GetNthItemIndex(int number, out int destGroupIndex, out int destItemIndex)
        {
            int j = 1;
            destGroupIndex = curFocusGroupIndex;
            destItemIndex = curFocusItemIndex;
            /**
             * Offset the group's position to item group's same position.
             **/
            Range range = GetNextLoadedRange(new Rect(-itemGroupRect.X, -itemGroupRect.Y, scrollArea.SizeWidth, scrollArea.SizeHeight), true);
            TNLog.I($"[Name : {Name}] item ani finished {range.startGroupIndex}, {range.startItemIndex}, {range.endGroupIndex}, {range.endItemIndex}");
            for (int i = range.startGroupIndex; i <= range.endGroupIndex; i++)
            {
                Group group = GetGroup(i);
                int itemSIndex = i == range.startGroupIndex ? range.startItemIndex : 0;
                int itemEIndex = i == range.endGroupIndex ? range.endItemIndex : GetItemCount(i) - 1;
                for (int k = itemSIndex; k <= itemEIndex; k++)
                {
                    // The counter j starts at 1, so the comparison makes number 1-based.
                    if (j == number)
                    {
                        destGroupIndex = i;
                        destItemIndex = k;
                        return;
                    }
                    j++;
                }
            }
        }

        /// <summary>
        /// Treats fake focus as focus, so animations can act as if focused while the real key focus
        /// is elsewhere.
        /// </summary>
        private bool HasFocused()
        {
            return hasFakeFocus || HasFocus();
        }

        /// <summary>
        /// Animates a group title for focus in or out. In Opacity mode the title fades to 0 when
        /// focused and back to 1 when not. Otherwise it slides up by half the enlarged height of
        /// the group's first item, for example height 100 gives -50, and returns to 0 on focus out.
        /// </summary>
        private void PlayTitleAnimation(int groupIndex, bool bFocused)
        {
            Group group = GetGroup(groupIndex);

            if (group != null && group.Title != null)
            {
                if (titleAnimationType == TitleAnimationType.Opacity)
                {
                    // A running opacity animation is cancelled before being rebuilt, so the new
                    // fade starts from the current opacity.
                    if (group.titleFocusAni.State == Animation.States.Playing)
                    {
                        group.titleFocusAni.Stop(Animation.EndActions.Cancel);
                    }
                    group.titleFocusAni.Duration = BASIC_DURATION;
                    group.titleFocusAni.Clear();
                    group.titleFocusAni.AnimateTo(group.Title, "Opacity", bFocused ? 0.0f : 1.0f, new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2));
                }
                else
                {
                    float anchorPos = (float)GetEnlargeSize(groupIndex, 0)?.Height / 2.0f;
                    group.titleFocusAni.Duration = focusOutDuration;
                    group.titleFocusAni.Clear();
                    group.titleFocusAni.AnimateTo(group.Title, "PositionY", bFocused ? -anchorPos : 0, bFocused ? focusInAlphaFunction : focusOutAlphaFunction);
                }
                group.titleFocusAni.Play();
            }
        }

        /// <summary>
        /// Total item count across all groups, summed by each group's own index. An empty groupList
        /// gives 0.
        /// </summary>
        private int GetCount()
        {
            int count = 0;

            foreach (Group group in groupList)
            {
                count += GetItemCount(group.index);
            }
            return count;
        }

        /// <summary>
        /// Converts a group and item pair into a flat index by adding the counts of all earlier
        /// groups. For example, with counts 4 and 6, the pair (2,1) gives 4 + 6 + 1 = 11.
        /// </summary>
        private int GetIndexOfItem(int groupIndex, int itemIndex)
        {
            if (groupIndex == 0)
            {
                return itemIndex;
            }
            int index = itemIndex;
            for (int j = 0; j < groupIndex; j++)
            {
                index += GetItemCount(j);
            }
            return index;
        }

        /// <summary>
        /// Stops the lead and steady floating animations if either is playing. It puts the focused
        /// item's remind view, or the item view itself when the bridge returns none, back at
        /// remindViewPosY. Views are only reset when an animation was actually playing.
        /// </summary>
        private void StopFloatingAni()
        {
            TNLog.I("[Name : " + Name + "]++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
            if (leadFloatingAni != null)
            {
                if (leadFloatingAni.State == AnimationPlayer.States.Playing)
                {
                    leadFloatingAni.Stop(AnimationPlayer.EndActions.Cancel);
                    leadFloatingAni.Clear();
                    Item item = GetItem(curFocusGroupIndex, curFocusItemIndex);
                    if (item != null && item.itemView != null)
                    {
                        View v = itemBridge.GetRemindView(curFocusGroupIndex, curFocusItemIndex, item.itemView);
                        v = v != null ? v : item.itemView;
                        v.PositionY = remindViewPosY;
                        TNLog.I($"[Name : {Name}]remindView : {v.PositionY} ");
                    }
                }
            }
            if (floatingAni != null)
            {

                if (floatingAni.State == AnimationPlayer.States.Playing)
                {
                    floatingAni.Stop(AnimationPlayer.EndActions.Cancel);
                    Item item = GetItem(curFocusGroupIndex, curFocusItemIndex);
                    if (item != null && item.itemView != null)
                    {
                        View v = itemBridge.GetRemindView(curFocusGroupIndex, curFocusItemIndex, item.itemView);
                        v = v != null ? v : item.itemView;
                        v.PositionY = remindViewPosY;
                        TNLog.I($"[Name : {Name}]remindView : {v.PositionY} ");
                    }
                    floatingAni.Clear();
                }
            }
        }

        /// <summary>
        /// Builds and plays the delete animation. The removed view shrinks to zero and fades out,
        /// the focused item re-scales with an elastic curve if focused, and the following items
        /// slide into place one after another. Each slide waits DELETE_DELAY longer than the
        /// previous animated item. Any earlier delete animation is stopped first with StopFinal.
        /// </summary>
        private void PlayDeleteAnimation()
        {
            TNLog.I("[Name : " + Name + "]Play delete item animation.");
            StopDeleteAni();
            if (deleteAniView != null)
            {
                deleteAnimation.AnimateTo(deleteAniView, "Scale", new Vector3(0.0f, 0.0f, 0.0f), DELETE_LEAD, DELETE_LEAD + DELETE_DURATION, new AnimationCurve?(AnimationCurve.Out));
                deleteAnimation.AnimateTo(deleteAniView, "Opacity", 0.0f, DELETE_LEAD, DELETE_LEAD + BASIC_DURATION, new AnimationCurve?(AnimationCurve.Basic));

                Item item = GetItem(curFocusGroupIndex, curFocusItemIndex);
                float dest = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
                // The focused item gets its focus scale back and the bridge is told of the focus
                // change only while the list has real or fake focus.
                if (item != null && item.itemView != null)
                {
                    if (HasFocused())
                    {
                        deleteAnimation.AnimateTo(item.itemView, "Scale", GetFocusScale(curFocusGroupIndex, curFocusItemIndex), DELETE_INTERVAL, DELETE_INTERVAL + DELETE_DURATION, new AnimationCurve?(AnimationCurve.Elastic));
                        itemBridge.FocusChange(curFocusGroupIndex, curFocusItemIndex, item.itemView, true, false);
                    }
                }

                Range itemAniPlayRange = GetNextLoadedRange(new Rect(-itemGroupRect.X, -itemGroupRect.Y, scrollArea.SizeWidth, scrollArea.SizeHeight), true);
                // delayCount grows only for items that are actually animated, so skipped or
                // unloaded items leave no gaps in the delay sequence.
                int delayCount = 1;
                for (int i = deleteNextGroupIndex; i < GetGroupCount(); i++)
                {
                    int itemSIndex = i == deleteNextGroupIndex ? deleteNextItemIndex : 0;
                    for (int k = itemSIndex; k < GetItemCount(i); k++)
                    {
                        Item ite = GetItem(i, k);
                        if (ite != null && ite.itemView != null)
                        {
                            // Within the last visible group, items past the visible end are
                            // skipped. Items in later groups are not filtered by this test.
                            if (i == itemAniPlayRange.endGroupIndex && k > itemAniPlayRange.endItemIndex)
                            {
                                continue;
                            }
                            float moveDest = 0;
                            // The focused item shifts by half the focus offset and the items after
                            // it by the full offset. For example, an offset of 60 gives 30 and 60.
                            // Items before the focus go back to their stored X.
                            if (i == curFocusGroupIndex && k == curFocusItemIndex)
                            {
                                moveDest = dest / 2.0f;
                            }
                            else if (i > curFocusGroupIndex || (i == curFocusGroupIndex && k > curFocusItemIndex))
                            {
                                moveDest = dest;
                            }
                            // Each item's own animations are forced to their final values first,
                            // so they do not drive PositionX against the delete slide.
                            ite.StopAllAni(Animation.EndActions.StopFinal);
                            float x = GetElementPositionX(ite.itemView, ite.rect.X + moveDest);
                            deleteAnimation.AnimateTo(ite.itemView, "PositionX", x, DELETE_INTERVAL + DELETE_DELAY * delayCount, DELETE_INTERVAL
                                + DELETE_DELAY * delayCount + DELETE_DURATION, new AnimationCurve?(AnimationCurve.Basic));
                            delayCount++;
                        }
                    }
                }
                deleteAnimation.Play();
            }
        }

        /// <summary>
        /// Ends a running delete animation at its final values. It does not clear the animation,
        /// which OnDeleteAnimationFinished does.
        /// </summary>
        private void StopDeleteAni()
        {
            TNLog.I("[Name : " + Name + "]Stop delete item animation.");
            if (deleteAnimation != null)
            {
                if (deleteAnimation.State == AnimationPlayer.States.Playing)
                {
                    deleteAnimation.Stop(AnimationPlayer.EndActions.StopFinal);
                }
            }
        }

        /// <summary>
        /// Restores the home layout around the focused item. The focused item scales back to its
        /// focus scale after TOHOME_DELAY, the items after it shift by the focus offset, and the
        /// items before it return to offset 0. Any running to-home animation is finished and
        /// cleared first so the new targets start from its end state.
        /// </summary>
        private void PlayToHomeAni()
        {
            if (toHomeAnimation.State == AnimationPlayer.States.Playing)
            {
                toHomeAnimation.Stop(AnimationPlayer.EndActions.StopFinal);
            }
            toHomeAnimation.Clear();
            Item item = GetItem(curFocusGroupIndex, curFocusItemIndex);
            if (item != null && item.itemView != null)
            {
                toHomeAnimation.AnimateTo(item.itemView, "Scale", GetFocusScale(curFocusGroupIndex, curFocusItemIndex), TOHOME_DELAY, TOHOME_DELAY + TOHOME_DURATION, new AnimationCurve?(AnimationCurve.AppearS));
            }
            float xOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
            MoveRightItems(curFocusGroupIndex, curFocusItemIndex, xOffset, true, false);
            MoveLeftItems(curFocusGroupIndex, curFocusItemIndex, 0.0f, true, false);
            toHomeAnimation.Play();
        }

        private void StopToHomeAni()
        {
            TNLog.I("[Name : " + Name + "]Stop to home animation.");
            if (toHomeAnimation != null)
            {
                if (toHomeAnimation.State == AnimationPlayer.States.Playing)
                {
                    toHomeAnimation.Stop(AnimationPlayer.EndActions.StopFinal);
                }
            }
        }

        /// <summary>
        /// True only when the current parallax animationType matches the requested motion and the
        /// parallax player is running. Any argument other than Appear is checked as Disappear.
        /// </summary>
        private bool IsParallaxMotionPlaying(ParallaxMotionType motionType)
        {
            bool isPlaying = false;
            if (motionType == ParallaxMotionType.Appear)
            {
                if (animationType == ParallaxMotionType.Appear && parallaxAnimation.State == AnimationPlayer.States.Playing)
                {
                    isPlaying = true;
                }
            }
            else
            {
                if (animationType == ParallaxMotionType.Disappear && parallaxAnimation.State == AnimationPlayer.States.Playing)
                {
                    isPlaying = true;
                }
            }
            return isPlaying;
        }
    }
}
