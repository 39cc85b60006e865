/*
 * Partial LinearView code that inserts an item and starts moving mode for it, repositions items,
 * dividers and titles when focus changes or widths change, and builds and removes the arrow
 * indicator shown while an item is being moved. InsertToHome drives the insert path: CommonInsert
 * shifts the data model, then EnableToHomeMoving scrolls, refocuses and calls ConfigMovingMode,
 * which floats the item's view and calls CreateMovingIndicator. HandleFocusChange and
 * OnMoveStateChange reposition elements through MoveLeftItems and MoveRightItems, using the offset
 * from GetPositionMoveOffset. These methods share curFocusGroupIndex, curFocusItemIndex,
 * CurrentState, jumpToItem and the animation players, so the order in which they update focus
 * indexes and state matters.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.NUI;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.NUI
{
    public partial class LinearView:Control
    {
        /// <summary>
        /// To insert a item in home area and start moving mode to adjust its position.
        /// </summary>
        /// <param name="groupIndex">group index</param>
        /// <param name="itemIndex">item index</param>
        /// <since_tizen> 6 </since_tizen>
        private void InsertToHome(int groupIndex, int itemIndex)
        {
            // Entry point for the insert path; it returns without changes for an invalid index or
            // while already in Moving state, because the steps below assume a settled layout.
            TNLog.I($"[Name : {Name}] Insert item to linearView and start moving mode.");
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                TNLog.E($"[Name : {Name}] Invalid item index.");
                return;
            }
            if (CurrentState == States.Moving)
            {
                TNLog.E($"[Name : {Name}] Don't support Insert to home operation in state {CurrentState}");
                return;
            }
            // By the time the Select or Focused branch runs, CommonInsert has already advanced
            // curFocusItemIndex when the insert lands at or before focus, so ScaleItem shrinks the
            // item that was focused, not the new one.
            StopBounceAni();
            CommonInsert(groupIndex, itemIndex);
            if (CurrentState == States.Select ||
                CurrentState == States.Focused)
            {
                StateSelectEnable = false;
                ScaleItem(curFocusGroupIndex, curFocusItemIndex, false, true, false);
            }
            // Group sizes and the item group position are recomputed only after the model holds
            // the new item, so EnableToHomeMoving scrolls against the final layout.
            SetItemGroupSize();
            AdjustItemGroupPosition();
            EnableToHomeMoving(groupIndex, itemIndex);
        }

        /// <summary>
        /// Prepare for insert to home moving operation, adjust to the correct scroll position.
        /// </summary>
        /// <param name="groupIndex">group index</param>
        /// <param name="itemIndex">item index</param>
        /// <since_tizen> 6 </since_tizen>
        private void EnableToHomeMoving(int groupIndex, int itemIndex)
        {
            Position scrollTo;
            // scroll to the beginning only
            if (IsNeedScroll(IsFocusToLeft(curFocusGroupIndex, curFocusItemIndex, groupIndex, itemIndex),
                                           groupIndex, itemIndex, out scrollTo, true))
            {
                // itemGroupRect.X is updated before the animation starts because other code, such
                // as the jump handler in CommonInsert, reads the target scroll position from
                // itemGroupRect rather than from the view.
                itemGroupRect.X = scrollTo.X;
                // scroll will use itemGroupRect.X
                if (scrollAni.State == AnimationPlayer.States.Playing)
                {
                    // A running scroll is cancelled and cleared so its old target cannot compete
                    // with the new PositionX animation.
                    scrollAni.Stop(AnimationPlayer.EndActions.Cancel);
                }
                scrollAni.Clear();
                scrollAni.Duration = BASIC_DURATION;
                scrollAni.AnimateTo(itemGroup, "PositionX", GetViewPositionX(itemGroup, scrollTo.X),
                    AnimationCurve.Basic);
                scrollAni.Play();
            }

            // Update items on screen
            UpdateLoadedItems(scrollTo);

            // Focus again
            ScaleItem(groupIndex, itemIndex, true, false, false);
            // After loading items at scrollTo and scaling up the new item, OnFocusGained is
            // detached around the programmatic focus call and attached again right after, so this
            // focus change does not go through that handler when the event is raised during the
            // call.
            FocusGained -= OnFocusGained;
            if (isFakeFocusEnable)
            {
                this.StateFakeFocusEnable = true;
            }
            else
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
            FocusGained += OnFocusGained;
            // The currentState field is written directly here, not through the CurrentState
            // property used elsewhere in this code.
            currentState = States.Focused;
            SetCurFocusIndex(groupIndex, itemIndex);
            // The tag indexes are synced to the new focus so both index pairs name the inserted
            // item.
            tagFocusGroupIndex = curFocusGroupIndex;
            tagFocusItemIndex = curFocusItemIndex;
            Item item = GetItem(groupIndex, itemIndex);
            if (item != null && item.itemView != null)
            {
                // The inserted item's view is collapsed to zero scale on X and Y, so it is not
                // visible until a later animation scales it again.
                item.itemView.Scale = new Vector3(0, 0, 1f);
            }

            // Ready to move
            isMoveEnabled = true;
            // With isMoveEnabled set, moving mode starts with a delay of twice TOHOME_LEAD, and
            // that delay is passed on to the floating and indicator animations.
            ConfigMovingMode(TOHOME_LEAD * 2);
            UpdateMovingIndicator();
            PlayToHomeAni();
        }

        /// <summary>
        /// Open Fixed Position Group's function for index and calculation, insert item with or without triggering animation to LinearView
        /// </summary>
        /// <param name="groupIndex">group index</param>
        /// <param name="itemIndex">item index</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void CommonInsert(int groupIndex, int itemIndex)
        {
            // Updates only the data model and item rects; it does not create the new item's view.
            if (!IsItemIndexValid(groupIndex, itemIndex))
                return;

            var targetGroup = GetGroup(groupIndex);
            var normalSize  = itemBridge.GetNormalSize(groupIndex, itemIndex);
            var newItem     = new Item();
            // oldItem is the item currently at itemIndex, and its X and Y are read before the loop
            // below moves it right, so the new item takes over the slot it leaves.
            var oldItem     = targetGroup.GetItem(itemIndex);

            newItem.rect.X           = oldItem.rect.X;
            newItem.rect.Y           = oldItem.rect.Y;
            newItem.rect.H           = normalSize.Height;
            newItem.rect.W           = normalSize.Width;
            newItem.groupIndex       = groupIndex;
            newItem.index            = itemIndex;
            // The handler reads newItem.groupIndex and newItem.index when the event fires, not
            // when it is created, so ItemFocusInEnd carries the indexes left by any later inserts
            // or moves.
            newItem.scaleUpHandler   = (source, e) => {
                                        // A pending jump is finished only when the scaled-up item
                                        // is the jump target; the view then either enters move
                                        // state or restarts the remind timer.
                                        if (newItem == jumpToItem)
                                        {
                                            jumpToItem = null;
                                            if (StateMoveEnable)
                                            {
                                                OnMoveStateChange();
                                            }
                                            else
                                            {
                                                ResetRemindTimer();
                                            }
                                        }
                                        SendListEvent(ListEventType.ItemFocusInEnd, newItem.groupIndex, newItem.index);
                                       };
            newItem.scaleDnHandler   = (source, e) => {
                                            TNLog.I($"[Name : {Name}] " + "newItemIndex : " + newItem.index + " jumpToItem : " + jumpToItem);
                                            // While a jump is pending, scaling down hides
                                            // itemGroup, loads the items at the target scroll
                                            // position and fades the group back in.
                                            if (jumpToItem != null)
                                            {
                                                itemGroup.Opacity = 0;
                                                UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y, 0));
                                                // If the view is more than EPSINON away from
                                                // itemGroupRect.X it is snapped there and the fade
                                                // uses jumpFocusAniDuration; otherwise the fade
                                                // duration is 1, so it completes almost at once.
                                                if (Math.Abs(itemGroup.PositionX - itemGroupRect.X) > EPSINON)
                                                {
                                                    itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
                                                    jumpFocusAni.Duration = jumpFocusAniDuration;
                                                }
                                                else
                                                {
                                                    jumpFocusAni.Duration = 1;
                                                }

                                                jumpFocusAni.AnimateTo(itemGroup, "Opacity", 1.0f);
                                                jumpFocusAni.Play();
                                            }
                                            SendListEvent(ListEventType.ItemFocusOutEnd, newItem.groupIndex, newItem.index);
                                       };
            newItem.itemPosXHandler  = (source, e) => {
                                        // Each time the handler runs it resets the item's X
                                        // animation to BASIC_DURATION and the basic curve, which
                                        // undoes the focus-in or focus-out timing that
                                        // HandleFocusChange may have set.
                                        if (newItem.itemPosXAni != null)
                                        {
                                            newItem.itemPosXAni.Duration = BASIC_DURATION;
                                            newItem.itemPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                                        }
                                        };
            // Group 0 uses fixAreaItemSpace when a fixed area exists. Example: a normal width of
            // 300 and a spacing of 20 give movePixel 320, so every later item and group moves 320
            // to the right.
            int actualSpace  = hasFixArea == true && groupIndex == 0 ? fixAreaItemSpace : itemSpace; // left fix area
            float movePixel  = normalSize.Width + actualSpace;

            if (groupIndex == curFocusGroupIndex)
            {
                // Uses <= because an insert at the focused index pushes the focused item right.
                // Example: focus at 3 and an insert at 2 or 3 both move focus to 4, while an
                // insert at 5 leaves it at 3.
                if (itemIndex <= curFocusItemIndex)
                {
                    curFocusItemIndex++;
                    tagFocusItemIndex = curFocusItemIndex; //update temp focus index
                }
            }

            // Move left elements rightIndex
            for (int i = itemIndex; i < targetGroup.ItemCount; i++)
            {
                // Every item from itemIndex to the end gets index+1 and X+movePixel, and a
                // Control's voice index is advanced by one to keep pace; this runs before
                // InsertItem, so the new item is not touched.
                var item = targetGroup.GetItem(i);
                item.index++;
                item.rect.X += movePixel;

                if (item.itemView != null && item.itemView is Control)
                {
                    Control uiElement = item.itemView as Control;
                    uiElement.VoiceIndex.IndexOfYAxis += 1;
                }
            }
            // The group grows by movePixel, ShiftRightGroups moves later groups by the same
            // amount, and the new item is inserted last so the indexes shifted above stay
            // consistent.
            targetGroup.rect.W += movePixel;

            // Move right elements rightward
            ShiftRightGroups(groupIndex, movePixel);

            // Add new Item
            targetGroup.InsertItem(itemIndex, newItem);
        }

        /// <summary>
        ///  Adjust element position within lineview.
        /// </summary>
        /// <param name="bAni">Has animation trigger or not when adjusting</param>
        /// <since_tizen> 6 </since_tizen>
        private void AdjustElementsPosition(bool bAni)
        {
            // Sets every element to its resting position for the current focus from scratch,
            // instead of applying deltas as MoveRightItems does.
            TNLog.I($"[Name : {Name}] Adjust elements position explicitly.");
            // One offset, taken from the focused item, is applied to everything placed after
            // focus.
            float moveOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);

            for (int i = 0; i < groupList.Count; i++)
            {
                Group group = GetGroup(i);
                for (int j = 0; j <= group.LastItemIndex; j++)
                {
                    // Only items in loadedItemSet are repositioned; items that are not loaded are
                    // skipped and keep whatever their views last held.
                    Item item = GetItem(i, j);
                    if (item == null || !loadedItemSet.Contains(item))
                        continue;

                    // Items for which IsFocusToLeft(item, focus) is true receive moveOffset.
                    if (IsFocusToLeft(i, j, curFocusGroupIndex, curFocusItemIndex))
                    {
                        item.ResetItemPosition(moveOffset, bAni, IsRTL);
                    }
                    else if (i == curFocusGroupIndex && j == curFocusItemIndex)
                    {
                        // In the fixed area, group 0 in LTR only, the focused item stays at rest
                        // and just its divider moves by moveOffset; elsewhere the focused item
                        // takes the offset, with an extra flag that is the inverse of IsNeedScale.
                        if (hasFixArea && curFocusGroupIndex == 0 && !IsRTL)
                        {
                            item.ResetItemPosition(0, bAni, IsRTL, false);
                            item.ResetDividerPosition(moveOffset, bAni, IsRTL);
                        }
                        else
                        {
                            bool bNeedScale = itemBridge.IsNeedScale(item.groupIndex, item.index);
                            item.ResetFocusItemPosition(moveOffset, bAni, IsRTL, !bNeedScale);
                        }
                    }
                    else
                    {
                        item.ResetItemPosition(0, bAni, IsRTL, false);
                    }

                }

                // Groups before the focus group rest at 0. The focus group keeps its title at 0
                // but moves its divider by moveOffset, and later groups move both title and
                // divider.
                if (i < curFocusGroupIndex)
                {
                    group.ResetTitlePosition(0, bAni, IsRTL);
                    group.ResetDividerPosition(0, bAni, IsRTL, false);
                }
                else if (i == curFocusGroupIndex)
                {
                    group.ResetTitlePosition(0, bAni, IsRTL);
                    group.ResetDividerPosition(moveOffset, bAni, IsRTL, false);
                }
                else
                {
                    group.ResetTitlePosition(moveOffset, bAni, IsRTL);
                    group.ResetDividerPosition(moveOffset, bAni, IsRTL, false);
                }
            }

            // On moving
            if (CurrentState == States.Moving)
            {
                // In Moving state, the indicator is animated to curFocusItem.rect.X on itemAni so
                // it follows the item's new slot.
                if (movingIndicator != null && curFocusItem != null)
                {
                    // Make sure movingIndicator and curFocusItem works in sync.
                    float left = GetViewPositionX(movingIndicator, curFocusItem.rect.X);
                    itemAni.AnimateTo(movingIndicator, "PositionX", left, null);
                    itemAni.Play();
                }
            }
        }

        /// <summary>
        /// When changing an item's width in a group, we need to let  divider and group move right by the offset and adjust group size.
        /// </summary>
        /// <param name="targetGroup">target group which item is changed</param>
        /// <param name="offset">ofset to set</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void AdjustGroupLayout(Group targetGroup, float offset)
        {
            // A null group is ignored; otherwise the width change moves the divider to the new
            // right edge and shifts all later groups.
            if (targetGroup == null)
                return;

            // Example: rect.X 100, W 500 and offset 40 give W 540, with the divider placed at X
            // 640 and every later group shifted 40.
            targetGroup.rect.W += offset;
            if (targetGroup.divider != null)
            {
                targetGroup.divider.PositionX = GetElementPositionX(targetGroup.divider,
                    targetGroup.rect.X + targetGroup.rect.W);
            }

            ShiftRightGroups(targetGroup.index, offset);
        }

        /// <summary>
        /// When changing an item's width in a group, we need to let  divider and group move right by the offset and adjust group size.
        /// </summary>
        /// <param name="groupIndex">target group's index which item is changed</param>
        /// <param name="itemIndex">target item's index</param>
        /// <param name="offset">ofset to set</param>
        /// <param name="bNeedAni">whether show animation when changing position</param>
        /// <param name="bCheckOffset">whether check offset before the change</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void MoveRightItems(int groupIndex,
                                    int itemIndex,
                                    float offset,
                                    bool bNeedAni = true,
                                    bool bCheckOffset = false)
        {
            // Shifts everything after the pivot by offset, and calling it again with a fresh
            // offset moves elements back to rest; bCheckOffset is forwarded unchanged to every
            // Reset call.
            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex} itemIndex = {itemIndex}  offset : {offset} bNeedAni : {bNeedAni}");
            // Move pivot group's left elements rightward, if in the HomeScreen Tab 1 area
            var group = GetGroup(groupIndex);
            if (group != null)
            {
                // Focused item
                var item = group.GetItem(itemIndex);
                // Under RTL, or when the item scales, the focused item itself takes the offset;
                // otherwise it stays at rest and only its own divider moves by offset.
                if (IsRTL || itemBridge.IsNeedScale(groupIndex, itemIndex))
                {
                    item?.ResetFocusItemPosition(offset, bNeedAni, IsRTL, !itemBridge.IsNeedScale(groupIndex, itemIndex));
                }
                else
                {
                    item?.ResetItemPosition(0, bNeedAni, IsRTL, bCheckOffset);
                    item?.ResetDividerPosition(offset, bNeedAni, IsRTL);
                }

                // Pivot group's item
                group?.ResetItemsPosition(offset, bNeedAni, itemIndex, IsRTL, bCheckOffset);
                // After ResetItemsPosition receives itemIndex as its pivot, the pivot group's
                // divider moves by offset while its title stays at 0, because the title lies left
                // of the focus.
                group?.ResetDividerPosition(offset, bNeedAni, IsRTL, bCheckOffset);
                group?.ResetTitlePosition(0, bNeedAni, IsRTL);
            }

            // Move other groups right
            for (int i = groupIndex + 1; i < groupList.Count; i++)
            {
                // Each later group passes -1 as the pivot to ResetItemsPosition and moves its
                // items, divider and title by the same offset.
                var target = GetGroup(i);
                target?.ResetItemsPosition(offset, bNeedAni, -1, IsRTL, bCheckOffset);
                target?.ResetDividerPosition(offset, bNeedAni, IsRTL, bCheckOffset);
                target?.ResetTitlePosition(offset, bNeedAni, IsRTL);
            }
        }
        /// <summary>
        /// Move the element on left side of focus item for certain px
        /// </summary>
        /// <param name="groupIndex">target group's index which item is changed</param>
        /// <param name="itemIndex">target item's index</param>
        /// <param name="offset">ofset to set</param>
        /// <param name="bNeedAni">whether show animation when changing position</param>
        /// <param name="bCheckOffset">whether check offset before the change</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void MoveLeftItems(int groupIndex,
                                   int itemIndex,
                                   float offset,
                                   bool bNeedAni = true,
                                   bool bCheckOffset = false)
        {
            // Only items before itemIndex in the pivot group, plus all earlier groups, are
            // affected; HandleFocusChange passes offset 0 to return them to rest.
            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex} itemIndex = {itemIndex} offset : {offset} bNeedAni : {bNeedAni}");
            // Move pivot group's elements leftward from the start to the item to be focused
            var group = GetGroup(groupIndex);
            if (group != null)
            {
                for (int i = 0; i < itemIndex; i++)
                {
                    var item = group.GetItem(i);
                    if (item != null)
                    {
                        item.ResetItemPosition(offset, bNeedAni, IsRTL, bCheckOffset);
                    }
                }
            }

            // Move other groups left
            for (int i = 0; i < groupIndex; i++)
            {
                var target = GetGroup(i);
                target?.ResetItemsPosition(offset, bNeedAni, -1, IsRTL, bCheckOffset);
                target?.ResetDividerPosition(offset, bNeedAni, IsRTL, bCheckOffset);
                target?.ResetTitlePosition(offset, bNeedAni, IsRTL);
            }
        }

        /// <summary>
        /// Handle all action when focus changed
        /// </summary>
        /// <param name="fromGroupIndex">group index of original focused item</param>
        /// <param name="fromItemIndex">item index of original focused item</param>
        /// <param name="toGroupIndex">group index of target focused item</param>
        /// <param name="toItemIndex">item index of target focused item</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void HandleFocusChange(int fromGroupIndex, int fromItemIndex, int toGroupIndex, int toItemIndex)
        {
            TNLog.I($"[Name : {Name}] fromGroupIndex = {fromGroupIndex} fromItemIndex = {fromItemIndex}  toGroupIndex = {toGroupIndex} toItemIndex = {toItemIndex}");
            // Any pending jump is dropped, because a new focus change replaces it.
            jumpToItem = null;
            var toGroup = GetGroup(toGroupIndex);
            var toItem = GetItem(toGroupIndex, toItemIndex);
            var fromGroup = GetGroup(fromGroupIndex);
            var fromItem = GetItem(fromGroupIndex, fromItemIndex);
            StopBounceAni();
            // The bounce animation is stopped before this check, so a missing target item still
            // stops the bounce but changes nothing else.
            if (toItem == null)
            {
                return;
            }

            // In Moving state within one group, the focused item is swapped with its neighbour
            // instead of focus moving. The swap offset is half the enlarged width plus MoveOffset,
            // the bridge data is swapped to match, and ItemMoved reports group, from and to
            // indexes.
            if (CurrentState == States.Moving && fromGroupIndex == toGroupIndex)
            {
                 toGroup.MoveItem(fromItemIndex, toItemIndex, isAnimationEnable? itemAni : null,
                    (float)GetEnlargeSize(toGroupIndex, toItemIndex)?.Width / 2 + MoveOffset,
                    movingIndicator, IsRTL);

                // Swap group data for safe
                itemBridge.SwapGroupData(fromGroupIndex, fromItemIndex, toItemIndex);
                // Send event to outer
                SendListEvent(ListEventType.ItemMoved, fromGroupIndex, fromItemIndex, toItemIndex);
            }
            else
            {
                // For a normal focus change, a fixed area transition into or out of group 0 uses
                // BASIC_DURATION with the basic curve, while other moves use the focus-in and
                // focus-out timings.
                StopRemindAni( );

                if (toItem.itemPosXAni != null)
                {
                    if (hasFixArea
                        && ((fromGroupIndex < toGroupIndex && fromGroupIndex == 0) || toGroupIndex == 0))
                    {
                        toItem.itemPosXAni.Duration = BASIC_DURATION;
                        toItem.itemPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                    }
                    else
                    {
                        toItem.itemPosXAni.Duration = focusInDuration;
                        toItem.itemPosXAni.DefaultAlphaFunction = focusInAlphaFunction;
                    }
                }

                if (fromItem != null && fromItem.itemPosXAni != null)
                {
                    if (hasFixArea
                        && (fromGroupIndex > toGroupIndex && toGroupIndex == 0))
                    {
                        fromItem.itemPosXAni.Duration = BASIC_DURATION;
                        fromItem.itemPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                    }
                    else
                    {
                        fromItem.itemPosXAni.Duration = focusOutDuration;
                        fromItem.itemPosXAni.DefaultAlphaFunction = focusOutAlphaFunction;
                    }
                }
            }

            // Offset is taken for the target position; before MoveRightItems pushes content after
            // the new focus, MoveLeftItems resets everything before it to 0, and that step is
            // skipped when a fixed area exists.
            float offset = GetPositionMoveOffset(toGroupIndex, toItemIndex);

            // Move elements to new position
            if (hasFixArea == false)
            {
                MoveLeftItems(toGroupIndex, toItemIndex, 0, isAnimationEnable, true);
            }
            MoveRightItems(toGroupIndex, toItemIndex, offset, isAnimationEnable, true);

            bool isLeft = IsFocusToLeft(fromGroupIndex, fromItemIndex, toGroupIndex, toItemIndex);

            // If it is moving to previous elements, just change focus with no animation.
            if (isLeft == false)
            {
                // When IsFocusToLeft is false, the previous item returns to rest (unless moving),
                // and the dividers and titles of groups from fromGroupIndex up to toGroupIndex-1
                // are reset to 0.
                if (CurrentState != States.Moving)
                {
                    fromItem?.ResetItemPosition(0, isAnimationEnable, IsRTL);
                }
                if (fromGroupIndex != toGroupIndex)
                {
                    for (int i = fromGroupIndex; i < toGroupIndex; i++)
                    {
                        var group = GetGroup(i);
                        group?.ResetDividerPosition(0, isAnimationEnable, IsRTL, false);
                        group?.ResetTitlePosition(0, isAnimationEnable, IsRTL);
                    }
                }
            }

            // Update focus info & scrollbar position
            SetCurFocusIndex(toGroupIndex, toItemIndex);
            // Focus indexes are updated before the scrollbar is set, so the scrollbar reflects the
            // new item.
            SetScrollBar();

            // Play item scale up/down animation
            if (CurrentState != States.Moving)
            {
                // Scale-up of the target is started before scale-down of the previous item; in
                // Moving state no scaling happens, and itemAni is played to run the swap queued by
                // MoveItem.
                ScaleItem(toGroupIndex, toItemIndex, true, isAnimationEnable, false);
                ScaleItem(fromGroupIndex, fromItemIndex, false, isAnimationEnable, false);
            }
            else
            {
                itemAni.Play();
            }
            ResetRemindTimer();
            UpdateMovingIndicator();
            ShowScrollBar(true);
        }

        /// <summary>
        /// Send list event to compnonets which listen this event
        /// </summary>
        /// <param name="type">event type</param>
        /// <param name="data">event's data</param>
        /// <param name="param0">default is 0</param>
        /// <param name="param1">default is 0</param>
        /// <param name="param2">default is 0</param>
        /// <param name="param3">default is 0</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void SendListEvent(ListEventType type, object data, int param0 = 0, int param1 = 0, int param2 = 0, int param3 = 0)
        {
            // The nested index initializer writes into the param collection that ListEventArgs
            // already holds, setting slots 0 to 3; it does not assign a new collection.
            ListEventArgs evt = new ListEventArgs()
            {
                EventType = type,
                EventData = data,
                param = { [0] = param0, [1] = param1, [2] = param2, [3] = param3 }
            };

            OnListEvent(evt);
        }

        /// <summary>
        /// Send list event to compnonets which listen this event
        /// </summary>
        /// <param name="type">event type</param>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="param0">default is 0</param>
        /// <param name="param1">default is 0</param>
        /// <param name="param2">default is 0</param>
        /// <param name="param3">default is 0</param>
        /// <returns>void</returns>
        private void SendListEvent(ListEventType type, int param0 = 0, int param1 = 0, int param2 = 0, int param3 = 0)
        {
            // Convenience overload that forwards with null event data.
            SendListEvent(type, null, param0, param1, param2, param3);
        }

        /// <summary>
        /// Handle move state change
        /// </summary>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void OnMoveStateChange()
        {
            TNLog.I($"[Name : {Name}] CurrentState = {CurrentState}, isMoveEnabled = {isMoveEnabled}");
            // Enabling moves only from Focused: ConfigMovingMode switches to Moving, and the
            // right-side items are pushed out by the focus offset to make room for the indicator.
            if (isMoveEnabled)
            {
                if (CurrentState == States.Focused  )
                {
                    // Enable item moving with left/right item move
                    ConfigMovingMode();
                    float offset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
                    MoveRightItems(curFocusGroupIndex, curFocusItemIndex, offset, isAnimationEnable);
                }
            }
            else
            {
                // Disabling always removes the indicator first; from Moving it stops floating,
                // returns to Focused and repositions the right items before sending
                // MoveModeFinished.
                RemoveMovingIndicator();
                if (CurrentState == States.Moving)
                {
                    StopFloatingAni();
                    CurrentState = States.Focused;
                    float offset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
                    // Return all right item's position to default position
                    MoveRightItems(curFocusGroupIndex, curFocusItemIndex, offset, isAnimationEnable);
                    // Leaving moving mode remind animation
                    ResetRemindTimer();
                    SendListEvent(ListEventType.MoveModeFinished, curFocusGroupIndex, curFocusItemIndex);
                }
                else if (isMoveEnabled == false)
                {
                    // When not in Moving state, only MoveModeFinished is sent.
                    SendListEvent(ListEventType.MoveModeFinished, curFocusGroupIndex, curFocusItemIndex);
                }
            }
            UpdateMovingIndicator();
        }

        /// <summary>
        /// Config moving mode when state changed
        /// </summary>
        /// <param name="delay">delay time Animation start playing</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void ConfigMovingMode(int delay = 0)
        {
            // Requires curFocusItem to be set, because its view and rect are read below; remind,
            // delete and right-item timing are stopped or reset first so they do not overlap the
            // floating animation.
            CurrentState = States.Moving;
            StopRemindAni();
            StopRemindTimer();
            StopDeleteAni();
            ResetRightItemDuration(0, 0);

            View remindView = itemBridge.GetRemindView(curFocusGroupIndex, curFocusItemIndex, curFocusItem.itemView);
            // If the bridge supplies a remind view, floating is based at Y 0 in that view;
            // otherwise the item's own view floats, based at its rect.Y.
            remindViewPosY = remindView != null? 0 : curFocusItem.rect.Y;
            TNLog.I($"[Name : {Name}] remindViewPosY : {remindViewPosY}");
            remindView = remindView == null ? curFocusItem.itemView : remindView;
            string type = "premium";
            try
            {
                // The theme type defaults to "premium" if the config lookup throws
                // ArgumentException; the floating animation is skipped only when the value equals
                // "lite".
                type = Tizen.TV.System.Config.system_info.GetCustomString("com.quavilor/featureconf/uifw.theme_type");
            }
            catch (ArgumentException e)
            {
                Tizen.Log.Error("TV.NUI", "Failed to get FMS theme_type key:" + e.Message);
            }
            TNLog.I($"[Name : {Name}] type : {type}");
            if (remindView != null && type != "lite")
            {
                // Example with floatingAniDuration 1000: duration is 200, so the lead animation
                // runs from delay to delay+200 toward base+FloatingOffset, and the floating cycle
                // goes to base-FloatingOffset over 0–400 and back over 401–800.
                int duration = floatingAniDuration / 5;
                StopFloatingAni();
                leadFloatingAni.Clear();
                leadFloatingAni.EndAction = AnimationPlayer.EndActions.StopFinal;
                leadFloatingAni.AnimateTo(remindView, "PositionY", remindViewPosY + FloatingOffset,
                                          delay, delay + duration);

                floatingAni.Clear();
                floatingAni.AnimateTo(remindView, "PositionY", remindViewPosY - FloatingOffset,
                                      0, duration * 2, AnimationCurve.Airy);
                floatingAni.AnimateTo(remindView, "PositionY", remindViewPosY + FloatingOffset,
                                      duration * 2 + 1, duration * 4, AnimationCurve.Airy);
                // Only the lead animation is played here; floatingAni is prepared but not started
                // in this method.
                leadFloatingAni.Play();
            }
            CreateMovingIndicator(delay);

            // The scroll X and indexes at entry to moving mode are recorded in the original*
            // fields.
            originalItemGroupPosX = itemGroupRect.X;
            originalGroupIndex    = curFocusGroupIndex;
            originalItemIndex     = curFocusItemIndex;
        }

        /// <summary>
        /// Create the moving indicator with arrows around the focused item
        /// </summary>
        /// <param name="delay">delay time Animation start playing</param>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void CreateMovingIndicator(int delay = 0)
        {
            var targetGroup = GetGroup(curFocusGroupIndex);
            var targetItem  = targetGroup.GetItem(curFocusItemIndex);

            // The indicator spans the focused item plus the focus offset, so it covers the gap
            // opened by MoveRightItems and is placed at the item's X and Y inside itemGroup.
            float offset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
            movingIndicator = new View();
            itemGroup.Add(movingIndicator);
            movingIndicator.Size = new Size(targetItem.rect.W + offset, targetItem.rect.H, 0f);
            movingIndicator.Position = new Position(GetViewPositionX(movingIndicator, targetItem.rect.X), targetItem.rect.Y, 0f);
            // The left and right side views are MoveOffset wide, anchored to the indicator's left
            // and right centre edges, and each holds one centred arrow.
            leftIndicator = new View()
            {
                Size = new Size(MoveOffset, targetItem.rect.H, 0f),
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.CenterLeft,
                PivotPoint = PivotPoint.CenterLeft,
                Position = new Position(0f, 0f, 0f),
            };
            movingIndicator.Add(leftIndicator);

            rightIndicator = new View()
            {
                Size = new Size(MoveOffset, targetItem.rect.H, 0f),
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.CenterRight,
                PivotPoint = PivotPoint.CenterRight,
                Position = new Position(0f, 0f, 0f),
            };
            movingIndicator.Add(rightIndicator);

            // The high contrast arrow is used only when high contrast is on and its URL is not
            // empty.
            leftArrow = new ImageView(IsHighContrast && highContrastLeftArrowURL != "" ? highContrastLeftArrowURL : leftArrowURL)
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
            };
            leftIndicator.Add(leftArrow);

            rightArrow = new ImageView(IsHighContrast && highContrastRightArrowURL != "" ? highContrastRightArrowURL : rightArrowURL)
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                WidthResizePolicy = ResizePolicyType.Fixed,
                HeightResizePolicy = ResizePolicyType.Fixed,
            };
            rightIndicator.Add(rightArrow);
            // add moving animation
            if (indicatorAni != null)
            {
                // A playing indicator animation is cancelled and cleared before new steps are
                // added.
                if (indicatorAni.State == AnimationPlayer.States.Playing)
                {
                    indicatorAni.Stop(AnimationPlayer.EndActions.Cancel);
                    indicatorAni.Clear();
                }
                // Arrows start 22 units inward and transparent, then slide 22 outward and fade to
                // full opacity over BASIC_DURATION, starting after delay.
                leftArrow.PositionX += 22;
                rightArrow.PositionX -= 22;
                leftArrow.Opacity = 0;
                rightArrow.Opacity = 0;
                indicatorAni.AnimateTo(leftArrow, "PositionX", leftArrow.PositionX - 22,
                        delay, delay + BASIC_DURATION);
                indicatorAni.AnimateTo(leftArrow, "Opacity", 1f,
                        delay, delay + BASIC_DURATION);
                indicatorAni.AnimateTo(rightArrow, "PositionX", rightArrow.PositionX + 22,
                        delay, delay + BASIC_DURATION);
                indicatorAni.AnimateTo(rightArrow, "Opacity", 1f,
                        delay, delay + BASIC_DURATION);
                indicatorAni.Play();
            }
        }

        /// <summary>
        /// Remove Moving Indicator
        /// </summary>
        /// <returns>void</returns>
        /// <since_tizen> 6 </since_tizen>
        private void RemoveMovingIndicator()
        {
            // Animations are stopped and cleared before the views they target are disposed.
            if (itemAni != null)
            {
                if (itemAni.State == Animation.States.Playing)
                {
                    itemAni.Stop();
                }
                itemAni.Clear();
            }

            if (indicatorAni != null)
            {
                if (indicatorAni.State == AnimationPlayer.States.Playing)
                {
                    indicatorAni.Stop(AnimationPlayer.EndActions.Cancel);
                }
                indicatorAni.Clear();
            }

            // Each arrow is detached from its side view and disposed, then the side view is
            // detached from movingIndicator and disposed; every step is null-checked, so calling
            // this with no indicator only clears the animations.
            if (leftIndicator != null)
            {
                if (leftArrow != null)
                {
                    leftIndicator.Remove(leftArrow);
                    leftArrow.Dispose();
                    leftArrow = null;
                }
                if (movingIndicator != null)
                {
                    movingIndicator.Remove(leftIndicator);
                }
                leftIndicator.Dispose();
                leftIndicator = null;
            }

            if (rightIndicator != null)
            {
                if (rightArrow != null)
                {
                    rightIndicator.Remove(rightArrow);
                    rightArrow.Dispose();
                    rightArrow = null;
                }
                if (movingIndicator != null)
                {
                    movingIndicator.Remove(rightIndicator);
                }
                rightIndicator.Dispose();
                rightIndicator = null;
            }

            if (movingIndicator != null)
            {
                // movingIndicator is removed from whatever parent it has and the field is set to
                // null.
                Container parent = movingIndicator.GetParent();
                if (parent != null)
                {
                    parent.Remove(movingIndicator);
                }
                movingIndicator = null;
            }
        }
    }

}
