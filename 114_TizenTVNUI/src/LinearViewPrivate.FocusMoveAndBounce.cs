/*
 * Moves keyboard focus through a horizontal list of item groups, scrolls the item container when
 * the new target would fall outside the visible range, and plays a staggered bounce animation when
 * focus cannot move further. ApplyAttributes fills the layout and animation fields once. MoveFocus
 * turns a key into target indices and skips disabled items by recursing. SetFocus then asks
 * IsNeedScroll for the container's new X, animates scrollAni toward it and hands off to
 * HandleFocusChange. When no move is possible, PlayBounceBackAni shifts the loaded elements with
 * rising per-element delays. Layout is built by RequestLayout through AddItemListGroup, AddGroup
 * and AddItemToLast, which place each rect to the right of the one before it.
 */
using System;
using System.Linq;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    public partial class LinearView : Control
    {
        /// <summary>
        /// Copies the settings only on the first call that passes a non-null Attributes while none
        /// is stored yet; any later call, or a null argument, changes nothing. It also resets
        /// runtime flags such as isBouncePlaying, hasFakeFocus and CurrentState to their starting
        /// values.
        /// </summary>
        private void ApplyAttributes(Attributes attrs)
        {
            if (this.attrs is null && attrs != null)
            {
                this.attrs = attrs;
                groupSpace = attrs.GroupSpacing;
                itemSpace = attrs.ItemSpacing;
                fixAreaItemSpace = attrs.FixAreaItemSpace;
                itemTopPad = attrs.ItemTopPad;
                listLeftPadding = attrs.ListLeftPadding;
                listRightPadding = attrs.ListRightPadding;
                groupDividerURL = attrs.GroupDividerURL;
                highContrastGroupDividerURL = attrs.HighContrastGroupDividerURL;
                groupDividerSize = attrs.GroupDividerSize;
                groupDividerPosY = attrs.GroupDividerPosY;
                itemDividerURL = attrs.ItemDividerURL;
                highContrastItemDividerURL = attrs.HighContrastItemDividerURL;
                itemDividerSize = attrs.ItemDividerSize;
                itemDividerPosY = attrs.ItemDividerPosY;
                scrollAniDuration = attrs.ScrollAniDuration;
                itemAniDuration = attrs.ItemPosXAniDuration;
                bounceAniDelay = attrs.BounceBackAniDelay;
                bounceAniDuration = attrs.BounceBackAniDuration;
                floatingAniDuration = attrs.FloatingAniDuration;
                remindTimerInterval = attrs.RemindTimerInterval;
                remindBreathOutDuration = attrs.RemindBreathOutDuration;
                remindBreathInDuration = attrs.RemindBreathInDuration;
                remindIntervalDuration = attrs.RemindIntervalDuration;
                isLastItemdividerEnable = attrs.StateLastItemDividerEnable;
                leftArrowURL = attrs.LeftArrowURL;
                rightArrowURL = attrs.RightArrowURL;
                highContrastLeftArrowURL = attrs.HighContrastLeftArrowURL;
                highContrastRightArrowURL = attrs.HighContrastRightArrowURL;
                // This depends on itemSpace, which is assigned above, so the two lines must keep
                // this order; e.g. FocusOffset 20 and ItemSpacing 10 give a focusOffset of 30.
                focusOffset = attrs.FocusOffset + itemSpace;
                scrollBarOpacityAniDuration = attrs.ScrollBarOpacityAniDuration;
                scrollBarTimerInterval = attrs.ScrollBarTimerInterval;
                jumpFocusAniDuration = attrs.JumpFocusAniDuration;
                cancelMovingAniDuration = attrs.CancelMovingAniDuration;
                PreloadFrontItemSize = attrs.PreloadFrontItemSize;
                PreloadBackItemSize = attrs.PreloadBackItemSize;
                BounceBackOffset = attrs.BounceBackOffset;
                MoveOffset = attrs.MoveOffset;
                FloatingOffset = attrs.FloatingOffset;
                hasFixArea = attrs.HasFixArea;
                isFlagShoveItemEnable = attrs.FlagShoveItemEnable;
                isFlagFocusInScrollBarEnable = attrs.FlagFocusInScrollBarEnable;
                isBreathAniEnable = attrs.BreathAniEnable;
                isBounceAniEnable = attrs.BounceAniEnable;
                isAnimationEnable = attrs.AnimationEnable;
                isBouncePlaying = false;
                clipOffset = attrs.ClipOffset;
                hasFakeFocus = false;
                isFakeFocusEnable = attrs.FakeFocusEnable;
                isAppearAnimationPlayed = false;
                // Clipping is switched on regardless of the attributes.
                isClippingEnable = true;
                titleAnimationType = attrs.TitleAnimationType;
                // Circular wrap, bounce-back, select and move all start off and are not read from
                // attrs; press feedback starts on.
                StateLeftCircularEnable = false;
                StateRightCircularEnable = false;
                StateBounceBackEnable = false;
                CurrentState = States.Normal;
                StateSelectEnable = false;
                StateMoveEnable = false;
                StatePressFeedbackEnable = true;
                appearOffset = attrs.AppearOffset;
                // Elastic focus animation uses separate in and out durations and curves from
                // Constants; every other type uses BASIC_DURATION with the basic curve for both
                // directions.
                if (attrs.FocusAnimationType == FocusAnimationType.Elastic)
                {
                    focusInDuration = Constants.DURATION_FOCUS_IN;
                    focusInAlphaFunction = new AlphaFunction(Constants.CURVE_ELASTIC_V1, Constants.CURVE_ELASTIC_V2);
                    focusOutDuration = Constants.DURATION_FOCUS_OUT;
                    focusOutAlphaFunction = new AlphaFunction(Constants.CURVE_OUT_V1, Constants.CURVE_OUT_V2);
                }
                else
                {
                    focusInDuration = BASIC_DURATION;
                    focusInAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                    focusOutDuration = BASIC_DURATION;
                    focusOutAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                }
            }
        }

        // skipped counts the disabled items passed over so far in this call chain.
        private void MoveFocus(string keyName, int fromGroupIndex, int fromItemIndex, int skipped = 0)
        {
            // Left and Right step within the group, cross into the neighbouring group only when
            // that group has items, and otherwise wrap when the matching circular flag is set. Up
            // and Down leave the list through ListFocusOut and never change focus here. E.g. Left
            // from group 1 item 0, with group 0 holding 3 items, targets group 0 item 2.
            TNLog.I($"[Name : {Name}] groupIndex = {fromGroupIndex} itemIndex = {fromItemIndex}, keyName = {keyName}.");
            // Targets start equal to the source, so an unknown key or a blocked edge leaves them
            // unchanged, and the check below treats that as "no move".
            int toGroupIndex = fromGroupIndex;
            int toItemIndex = fromItemIndex;
            switch (keyName)
            {
                case "Left":
                    if (fromItemIndex > 0)
                    {
                        toGroupIndex = fromGroupIndex;
                        toItemIndex = fromItemIndex - 1;
                    }
                    else
                    {
                        // An empty previous group is not jumped over: the move stops here and can
                        // only wrap or bounce.
                        if (fromGroupIndex > 0 && GetItemCount(fromGroupIndex - 1) > 0)
                        {
                            toGroupIndex = fromGroupIndex - 1;
                            toItemIndex = GetGroup(toGroupIndex).LastItemIndex;
                        }
                        else
                        {
                            // Wrapping goes to the last item of the last group. With wrap off, the
                            // target stays equal to the source.
                            if (StateLeftCircularEnable)
                            {
                                toGroupIndex = groupList.Count - 1;
                                toItemIndex = GetGroup(toGroupIndex).LastItemIndex;
                            }
                        }
                    }
                    break;
                case "Right":
                    // When the source is already the last item and no non-empty next group exists,
                    // the target stays unchanged unless right wrap is on, in which case it becomes
                    // group 0 item 0.
                    int lastItemIndex = GetGroup(fromGroupIndex).LastItemIndex;
                    int lastGroupIndex = groupList.Count - 1;
                    if (fromItemIndex < lastItemIndex)
                    {
                        toGroupIndex = fromGroupIndex;
                        toItemIndex = fromItemIndex + 1;
                    }
                    else if (fromGroupIndex < lastGroupIndex && GetItemCount(fromGroupIndex + 1) > 0)
                    {
                        toGroupIndex = fromGroupIndex + 1;
                        toItemIndex = 0;
                    }
                    else if (StateRightCircularEnable)
                    {
                        toGroupIndex = 0;
                        toItemIndex = 0;
                    }
                    break;
                case "Up":
                    // The direction argument is 1 for Up and -1 for Down, and it is sent with the
                    // current focus indices rather than the from indices.
                    SendListEvent(ListEventType.ListFocusOut, curFocusGroupIndex, curFocusItemIndex, 1);
                    return;
                case "Down":
                    SendListEvent(ListEventType.ListFocusOut, curFocusGroupIndex, curFocusItemIndex, -1);
                    return;
                default: break;
            }

            // A Left move that would land on group 0 item 0 while the header is enabled is handled
            // as blocked, so Left never puts focus there.
            if ((toItemIndex == fromItemIndex && toGroupIndex == fromGroupIndex)
                    || (keyName == "Left" && HeaderEnableState && toGroupIndex == 0 && toItemIndex == 0))
            {
                // Without bounce-back enabled, a blocked move simply does nothing.
                if (!StateBounceBackEnable)
                    return;
                // Only a blocked Left ending at group 0 item 0 plays the left-edge form. Any other
                // blocked move, including a Left stopped by an empty previous group, plays the
                // other form.
                if (toGroupIndex == 0 && toItemIndex == 0 && keyName == "Left")
                {
                    PlayBounceBackAni(true);
                }
                else
                {
                    PlayBounceBackAni(false);
                }
            }
            else
            {
                // A disabled target is skipped by recursing in the same direction from it. The
                // recursion stops once as many items as the list holds have been skipped.
                if (!itemBridge.IsItemEnabled(toGroupIndex, toItemIndex))
                {
                    // Each recursion starts from the disabled item, so several disabled items in a
                    // row are passed over. E.g. Right from item 2 with items 3 and 4 disabled
                    // recurses with skipped 1 from item 3, then skipped 2 from item 4, and lands
                    // on item 5. Once skipped reaches GetCount(), focus stays where it was.
                    if (skipped < GetCount())
                    {
                        MoveFocus(keyName, toGroupIndex, toItemIndex, skipped + 1);
                    }
                }
                else
                {
                    // While items are being moved, focus may not cross into another group; the
                    // move is only logged.
                    if (CurrentState == States.Moving && fromGroupIndex != toGroupIndex)
                    {
                        TNLog.I($"[Name : " + Name + "] Don't support move item in different group.");
                    }
                    else
                    {
                        // The previous tag indices become the "from" of SetFocus. After skipping,
                        // fromItemIndex can be a disabled item, while the tag still holds the last
                        // real focus target. The tag is updated before SetFocus runs.
                        int tempTagFocusGroupIndex = tagFocusGroupIndex;
                        int tempTagFocusItemIndex = tagFocusItemIndex;
                        tagFocusGroupIndex = toGroupIndex;
                        tagFocusItemIndex = toItemIndex;
                        SetFocus(tempTagFocusGroupIndex, tempTagFocusItemIndex, toGroupIndex, toItemIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Works out the direction, lets IsNeedScroll compute where the container must go,
        /// retargets scrollAni when a scroll is needed, and always calls HandleFocusChange
        /// afterwards, whether or not the list scrolls.
        /// </summary>
        private void SetFocus(int fromGroupIndex, int fromItemIndex, int toGroupIndex, int toItemIndex)
        {
            TNLog.I($"[Name : {Name}] Set focus groupIndex : {toGroupIndex} itemIndex : {toItemIndex}");
            bool left = IsFocusToLeft(fromGroupIndex, fromItemIndex, toGroupIndex, toItemIndex);

            Position destGroupPos;
            if (IsNeedScroll(left, toGroupIndex, toItemIndex, out destGroupPos, true))
            {
                bool last = false;
                // An unfinished scroll is cancelled and the replacement runs short and linear, so
                // repeated key presses keep up instead of queueing behind the old animation.
                if (scrollAni.State == AnimationPlayer.States.Playing)
                {
                    scrollAni.Stop(AnimationPlayer.EndActions.Cancel);
                    last = true;
                }

                scrollAni.Clear();
                // Loaded items are updated for the destination position before the scroll
                // animation starts.
                UpdateLoadedItems(destGroupPos, false, false);
                // A repeated press (pressCount above 1) or an interrupted scroll uses a fixed 105
                // ms linear scroll; otherwise the configured duration with the Basic curve is
                // used.
                if (pressCount > 1 || last)
                {
                    scrollAni.Duration = 105;
                    scrollAni.DefaultAnimationCurve = AnimationCurve.Linear;
                }
                else
                {
                    scrollAni.Duration = scrollAniDuration;
                    scrollAni.DefaultAnimationCurve = AnimationCurve.Basic;
                }
                scrollAni.AnimateTo(itemGroup, "PositionX", GetViewPositionX(itemGroup, destGroupPos.X));
                scrollAni.Play();
            }

            HandleFocusChange(fromGroupIndex, fromItemIndex, toGroupIndex, toItemIndex);
        }

        /// <summary>
        /// Returns whether the item container must move for the target item to be visible, and
        /// gives the container's new position in destGroupPos, starting from the current
        /// itemGroupRect. Item positions are made view-relative by adding itemGroupRect.X. The
        /// direction only decides which edge is checked first.
        /// </summary>
        private bool IsNeedScroll(bool bLeft, int groupIndex, int itemIndex, out Position destGroupPos,
            bool bNotifyScroll = true)
        {
            TNLog.I($"[Name : {Name}] bLeft : {bLeft} , groupIndex : {groupIndex} itemIndex : {itemIndex}");
            // The default destination is the current position, which is what invalid indices
            // return together with false.
            destGroupPos = new Position(itemGroupRect.X, itemGroupRect.Y, 0);
            //Check values of indices
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                return false;
            }

            // for fix area. return.
            if (hasFixArea && groupIndex == 0)
            {
                // In the fixed area, focus on group 0 only scrolls back to X = 0, and only when
                // the container is off the origin by more than EPSINON.
                if (Math.Abs(itemGroupRect.X) > EPSINON)
                {
                    destGroupPos.X = 0;
                    return true;
                }

                return false;
            }

            bool bNeedScroll = false;
            float pos = 0;
            Group group = GetGroup(groupIndex);
            Item item = GetItem(groupIndex, itemIndex);

            // The item's end is widened by its move offset and, in Normal state, by its enlarged
            // width, so the check covers the item at its grown size.
            float positionMoveOffset = GetPositionMoveOffset(groupIndex, itemIndex);
            if (CurrentState == States.Normal)
            {
                positionMoveOffset += (float)GetEnlargeSize(groupIndex, itemIndex)?.Width;
            }

            float itemRelativePosStart = 0;
            float itemRelativePosEnd = 0;
            if (item != null)
            {
                // E.g. item X 900 with the container at -300 starts at 600 on screen; with W 200
                // and an offset of 40 it ends at 840.
                itemRelativePosStart = item.rect.X + itemGroupRect.X;
                itemRelativePosEnd = itemRelativePosStart + item.rect.W + positionMoveOffset;
            }

            if (bLeft)
            {
                // A leftward scroll happens only if the item starts before the visible range and
                // the container is already shifted left. A container at X = 0 never scrolls
                // further right.
                if (itemRelativePosStart < scrollRange.X && itemGroupRect.X < 0)
                {
                    Item prevItem = GetPrevItem(groupIndex, itemIndex);
                    bNeedScroll = true;
                    if (prevItem != null)
                    {
                        float prevItemSizeHalf = prevItem.rect.W / 2;
                        float prevItemPosEnd = prevItem.rect.X + prevItem.rect.W + itemGroupRect.X;
                        // Leaves half of the previous item visible at the left edge. E.g. a
                        // previous item with W 200 whose right edge sits at -50 gives pos = 100 -
                        // (-50) = 150, so that edge ends up at 100.
                        pos = prevItemSizeHalf - prevItemPosEnd;
                    }
                    else
                    {
                        // With no previous item, the target's start is aligned to the left
                        // padding. In the fixed-area layout it is aligned to half the group
                        // spacing when group 0's divider is on the right, and to 0 otherwise.
                        if (hasFixArea)
                        {
                            pos = IsGroupDividerRight(0) ? (groupSpace / 2.0f - itemRelativePosStart) : -itemRelativePosStart;
                        }
                        else
                        {
                            pos = listLeftPadding - itemRelativePosStart;
                        }
                    }
                }
                else if (itemRelativePosEnd > scrollRange.X + scrollRange.W &&
                         itemRelativePosEnd - itemGroupRect.X > scrollArea.SizeWidth)
                {
                    Item nextItem = GetNextItem(groupIndex, itemIndex);
                    bNeedScroll = true;
                    if (nextItem != null)
                    {
                        float nextItemPosHlaf = nextItem.rect.X + nextItem.rect.W / 2 + itemGroupRect.X +
                                                positionMoveOffset;
                        // Puts the next item's midpoint on the right edge of the scroll area. E.g.
                        // a width of 1920 and a midpoint at 2020 give pos = -100.
                        pos = scrollArea.SizeWidth - nextItemPosHlaf;
                    }
                    else
                    {
                        // For the last item, its end is aligned to the scroll area width minus the
                        // right padding.
                        float rightPosition = scrollArea.SizeWidth - listRightPadding;
                        pos = rightPosition - itemRelativePosEnd;
                    }
                }
            }
            else
            {
                // For non-left moves the right edge is checked first. The formulas match the left
                // branch above, only in reverse order.
                if (itemRelativePosEnd > scrollRange.X + scrollRange.W &&
                    itemRelativePosEnd - itemGroupRect.X > scrollArea.SizeWidth)
                {
                    Item nextItem = GetNextItem(groupIndex, itemIndex);
                    bNeedScroll = true;
                    if (nextItem != null)
                    {
                        float nextItemPosHlaf = nextItem.rect.X + nextItem.rect.W / 2 + itemGroupRect.X +
                                                positionMoveOffset;
                        pos = scrollArea.SizeWidth - nextItemPosHlaf;
                    }
                    else
                    {
                        float rightPosition = scrollArea.SizeWidth - listRightPadding;
                        pos = rightPosition - itemRelativePosEnd;
                    }
                }
                else if (itemRelativePosStart < scrollRange.X && itemGroupRect.X < 0)
                {
                    Item prevItem = GetPrevItem(groupIndex, itemIndex);
                    bNeedScroll = true;
                    if (prevItem != null)
                    {
                        float prevItemSizeHalf = prevItem.rect.W / 2;
                        float prevItemPosEnd = prevItem.rect.X + prevItem.rect.W + itemGroupRect.X;
                        pos = prevItemSizeHalf - prevItemPosEnd;
                    }
                    else
                    {
                        if (hasFixArea)
                        {
                            pos = IsGroupDividerRight(0) ? (groupSpace / 2.0f - itemRelativePosStart) : -itemRelativePosStart;
                        }
                        else
                        {
                            pos = listLeftPadding - itemRelativePosStart;
                        }
                    }
                }
            }

            if (bNeedScroll)
            {
                // pos is a delta added to the container's current X.
                destGroupPos.X += pos;
            }

            // Moving Left onto the first item of group 1 while the header is enabled and the
            // container is shifted forces the container back to 0, so the header comes into view.
            if ((hasFixArea && groupIndex == 0)
                || ((HeaderEnableState && groupIndex == 1 && itemIndex == 0)
                    && bLeft && Math.Abs(itemGroupRect.X) > EPSINON))
            {
                bNeedScroll = true;
                destGroupPos.X = 0;
            }

            TNLog.I($"bNotifyScroll {bNotifyScroll} bNeedScroll {bNeedScroll}");
            // Scroll state is announced only when a scroll is needed and the caller asked for
            // notification.
            if (bNotifyScroll && bNeedScroll)
            {
                NotifyScrollState(destGroupPos.X);
            }

            TNLog.I($"[Name : {Name}] bNeedScroll : {bNeedScroll} , destGroupPos.X : {destGroupPos.X}");
            return bNeedScroll;
        }

        /// <summary>
        /// Walks the groups front to back and moves titles, loaded item views and dividers to their
        /// rest X plus BounceBackOffset. Each element starts at bounceAniDelay * cnt, so the motion
        /// ripples outward. E.g. with a delay of 30 and a duration of 200, the third item runs from
        /// 60 to 260. It stops after visualCount loaded items.
        /// </summary>
        private void PlayBounceBackAniForLeft(int visualCount, int cnt)
        {
            // The move offset of the current focus item is applied to every element except the
            // first item.
            float positionMoveOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
            foreach (Group group in groupList)
            {
                if (cnt >= visualCount)
                {
                    break;
                }

                // The header group is skipped entirely: nothing in it is animated or counted.
                if (HeaderEnableState && group.index == 0)
                {
                    continue;
                }

                if (group.Title != null && itemBridge.IsGroupTitleNeedBounce(group.index))
                {
                    // Group 0's title gets no move offset; every later title does.
                    float tilteX = group.index == 0 ? 0 : positionMoveOffset;
                    float titlePosX = IsRTL ? (-(group.rect.X + tilteX + BounceBackOffset)) : (group.rect.X + tilteX + BounceBackOffset);
                    bounceAni.AnimateTo(group.Title, "PositionX", titlePosX,
                        bounceAniDelay * cnt,
                        bounceAniDelay * cnt + bounceAniDuration);
                }

                foreach (Item item in group.ItemList)
                {
                    // Items that are not loaded are skipped without being counted, so the delays
                    // follow the order of what is actually on screen.
                    if (!loadedItemSet.Contains(item))
                    {
                        continue;
                    }

                    if (item.itemView != null)
                    {
                        float curPosX = 0;
                        if (hasFixArea)
                        {
                            // The first item of group 0 gets no move offset in the fixed-area
                            // layout and half of it otherwise; every other item gets the full
                            // offset.
                            curPosX = (group.index == 0 && item.index == 0)
                                ? GetElementPositionX(item.itemView, item.rect.X + BounceBackOffset)
                                : GetElementPositionX(item.itemView, item.rect.X + positionMoveOffset + BounceBackOffset);
                        }
                        else
                        {
                            curPosX = (group.index == 0 && item.index == 0)
                                ? GetElementPositionX(item.itemView, item.rect.X + positionMoveOffset / 2 + BounceBackOffset)
                                : GetElementPositionX(item.itemView, item.rect.X + positionMoveOffset + BounceBackOffset);
                        }

                        bounceAni.AnimateTo(item.itemView, "PositionX", curPosX,
                            bounceAniDelay * cnt,
                            bounceAniDelay * cnt + bounceAniDuration);
                    }

                    if (item.divider != null && itemBridge.IsItemDividerNeedBounce(item.groupIndex, item.index))
                    {
                        float curPosX =
                            GetElementPositionX(item.divider,
                                item.rect.X + item.rect.W + positionMoveOffset + BounceBackOffset);
                        bounceAni.AnimateTo(item.divider, "PositionX", curPosX,
                            bounceAniDelay * cnt,
                            bounceAniDelay * cnt + bounceAniDuration);
                    }

                    // cnt grows for each loaded item even when its view is null, which keeps the
                    // delay slots evenly spaced.
                    cnt++;
                    if (cnt >= visualCount)
                    {
                        break;
                    }
                }

                if (group.divider != null && itemBridge.IsGroupDividerNeedBounce(group.index))
                {
                    // The group divider starts together with the group's last animated item (cnt -
                    // 1, kept at 0 or above).
                    int tempCnt = cnt - 1;
                    if (tempCnt < 0)
                    {
                        tempCnt = 0;
                    }
                    float curPosX =
                        GetElementPositionX(group.divider,
                            group.rect.X + group.rect.W + positionMoveOffset + BounceBackOffset);
                    bounceAni.AnimateTo(group.divider, "PositionX", curPosX,
                        bounceAniDelay * tempCnt,
                        bounceAniDelay * tempCnt + bounceAniDuration);
                }
            }
        }

        /// <summary>
        /// The mirror of the left bounce: groups are walked from last to first and items back to
        /// front, and each element is moved left by BounceBackOffset. A group divider starts with
        /// the current cnt, before the group's items, and a title starts with cnt - 1, after them.
        /// Only the focused item keeps half the move offset.
        /// </summary>
        private void PlayBounceBackAniForNotLeft(int visualCount, int cnt)
        {
            float positionMoveOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
            int groupCount = GetGroupCount();
            for (int groupIndex = groupCount - 1; groupIndex >= 0; groupIndex--)
            {
                if (cnt >= visualCount)
                {
                    break;
                }

                Group group = GetGroup(groupIndex);
                // A null group is skipped without using up a delay slot.
                if (group == null)
                {
                    continue;
                }

                if ((group.divider != null && itemBridge.IsGroupDividerNeedBounce(group.index)))
                {
                    float curPosX =
                        GetElementPositionX(group.divider, group.rect.X + group.rect.W - BounceBackOffset);
                    bounceAni.AnimateTo(group.divider, "PositionX", curPosX,
                        bounceAniDelay * cnt,
                        bounceAniDelay * cnt + bounceAniDuration);
                }

                int itemCount = group.ItemCount;
                for (int i = itemCount - 1; i >= 0; i--)
                {
                    Item item = group.GetItem(i);
                    if (!loadedItemSet.Contains(item))
                    {
                        continue;
                    }

                    if (item.itemView != null)
                    {
                        // Only the focused item keeps half of the move offset; every other item is
                        // placed at its plain rect X.
                        float curPosX = (curFocusGroupIndex == groupIndex && curFocusItemIndex == i)
                            ? GetElementPositionX(item.itemView, item.rect.X + positionMoveOffset / 2 - BounceBackOffset)
                            : GetElementPositionX(item.itemView, item.rect.X - BounceBackOffset);
                        bounceAni.AnimateTo(item.itemView, "PositionX", curPosX,
                            bounceAniDelay * cnt,
                            bounceAniDelay * cnt + bounceAniDuration);
                    }

                    if ((item.divider) != null && itemBridge.IsItemDividerNeedBounce(item.groupIndex, item.index))
                    {
                        float curPosX = GetElementPositionX(item.divider, item.rect.X + item.rect.W - BounceBackOffset);
                        bounceAni.AnimateTo(item.divider, "PositionX", curPosX,
                            bounceAniDelay * cnt,
                            bounceAniDelay * cnt + bounceAniDuration);
                    }

                    cnt++;
                    if (cnt >= visualCount)
                    {
                        break;
                    }
                }

                if (group.Title != null && itemBridge.IsGroupTitleNeedBounce(group.index))
                {
                    int tempCnt = cnt - 1;
                    if (tempCnt < 0)
                    {
                        tempCnt = 0;
                    }

                    // In right-to-left layouts the title's X is negated.
                    float titlePosX = IsRTL ? (-(group.rect.X - BounceBackOffset)) : (group.rect.X - BounceBackOffset); 
                    bounceAni.AnimateTo(group.Title, "PositionX", titlePosX,
                        bounceAniDelay * tempCnt,
                        bounceAniDelay * tempCnt + bounceAniDuration);
                }
            }
        }

        /// <summary>
        /// Returns early when bounce is disabled or already running, while items are being moved,
        /// when animation is off, or while a scroll is playing. Otherwise it marks the bounce as
        /// playing, and that mark blocks re-entry. It tells listeners that focus left at an edge (2
        /// for left, 3 otherwise) and stops the earlier bounce and the focused or selected
        /// animations before building the new one.
        /// </summary>
        private void PlayBounceBackAni(bool bLeft)
        {
            TNLog.I($"[Name : " + Name + "] bounce back");
            if (!isBounceAniEnable || isBouncePlaying)
            {
                return;
            }

            if (CurrentState == States.Moving || !isAnimationEnable)
            {
                return;
            }
            
            // A bounce never starts on top of a running scroll.
            if(scrollAni.State == AnimationPlayer.States.Playing)
            {
                return;
            }

            isBouncePlaying = true;

            SendListEvent(ListEventType.ListFocusOut, curFocusGroupIndex, curFocusItemIndex, bLeft ? 2 : 3);
            StopBounceAni();
            this.StopAnimation((int)(States.Focused | States.Selected), Animation.EndActions.StopFinal);

            // Only loaded items count toward the ripple; with none loaded, nothing is animated.
            int visualCount = loadedItemSet.Count;
            if (visualCount < 1)
            {
                return;
            }

            // The total duration covers the last element's delay. E.g. 5 loaded items, a delay of
            // 30 and a duration of 200 give 200 + 4 * 30 = 320 ms.
            bounceAni.Duration = bounceAniDuration + (visualCount - 1) * bounceAniDelay;
            int cnt = 0;

            if (bLeft)
            {
                PlayBounceBackAniForLeft(visualCount, cnt);
            }
            else
            {
                PlayBounceBackAniForNotLeft(visualCount, cnt);
            }

            bounceAni.Play();
            // The remind timer is stopped once the bounce has started.
            StopRemindTimer();
        }


        /// <summary>
        /// Stops a running bounce with Discard; an idle or missing animation is left alone.
        /// </summary>
        private void StopBounceAni()
        {
            if (bounceAni != null && bounceAni.State == AnimationPlayer.States.Playing)
            {
                bounceAni.Stop(AnimationPlayer.EndActions.Discard);
            }
        }

        /// <summary>
        /// Creates each timer at most once, and only when both animation and the breath animation
        /// are enabled, so each Tick handler is attached just once. The first timer uses
        /// RemindLeadTime and the loop timer uses milliSec.
        /// </summary>
        private void InitRemindTimer(uint milliSec)
        {
            TNLog.I($"[Name : {Name}]isAnimationEnable : {isAnimationEnable}  isBreathAniEnable : {isBreathAniEnable}");
            if (null == remindTimer && isAnimationEnable && isBreathAniEnable)
            {
                remindTimer = new Timer(RemindLeadTime);
                remindTimer.Tick += OnReminderTimer;
            }

            if (null == loopRemindTimer && isAnimationEnable && isBreathAniEnable)
            {
                loopRemindTimer = new Timer(milliSec);
                loopRemindTimer.Tick += OnLoopReminderTimer;
            }
        }

        /// <summary>
        /// Groups are built in index order, because AddGroup reads the previous group's EndPos.
        /// </summary>
        private void RequestLayout()
        {
            for (int i = 0; i < itemBridge.GetGroupCount(); i++)
            {
                AddItemListGroup(i);
            }
        }

        /// <summary>
        /// Adds the group, appends its items at their normal sizes, then places one group divider.
        /// When the group is currently the last one, the divider goes on the previous group,
        /// otherwise on this group. E.g. building 3 groups in order: group 0 gets none yet, adding
        /// group 1 puts a divider on group 0, and adding group 2 puts one on group 1.
        /// </summary>
        private void AddItemListGroup(int groupIndex)
        {
            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex}");
            if (itemBridge == null)
            {
                TNLog.E($"[Name : " + Name + "] itemBridge is null.");
                return;
            }

            int itemCount = itemBridge.GetItemCount(groupIndex);
            this.AddGroup(groupIndex);
            for (int i = 0; i < itemCount; i++)
            {
                Size size = itemBridge.GetNormalSize(groupIndex, i);
                this.AddItemToLast(size.Width, size.Height, groupIndex, true);
            }

            int groupCount = GetGroupCount();
            if (groupIndex == groupCount - 1)
            {
                if (groupIndex != 0)
                {
                    Group group = GetGroup(groupIndex - 1);
                    AddGroupDivider(group);
                }
            }
            else
            {
                Group group = GetGroup(groupIndex);
                AddGroupDivider(group);
            }

            AttachGroupTitle(groupIndex, itemBridge.GetGroupTitleView(groupIndex));
        }

        private void AddGroup(int groupIndex)
        {
            TNLog.I($"[Name : {Name}] AddGroup groupCount = {groupIndex}");
            // Group 0 starts at the left padding, and fixed-area group 1 starts at half the group
            // spacing or at 0. Every other group starts groupSpace after the previous group's end,
            // which therefore must already exist. The width starts at 0 and grows as items are
            // added.
            Group newGroup = new Group() { index = groupIndex };
            float x;
            if (groupIndex == 0)
            {
                x = listLeftPadding;
            }
            else if (hasFixArea && groupIndex == 1)
            {
                x = IsGroupDividerRight(0) ? groupSpace / 2 : 0;
            }
            else
            {
                x = groupSpace + groupList.ElementAt(groupIndex - 1).EndPos;
            }

            newGroup.rect.X = x;
            newGroup.rect.Y = 0;
            newGroup.rect.W = 0;
            newGroup.rect.H = SizeHeight;
            groupList.Insert(groupIndex, newGroup);
        }

        /// <summary>
        /// Places the new item after the group's last item with the item spacing (fixAreaItemSpace
        /// for fixed-area group 0), or at the group's X when it is the first item. E.g. a spacing
        /// of 20 after an item at X 100 with W 300 puts the new item at 420. deltaSize is the width
        /// for a first item and the width plus spacing otherwise.
        /// </summary>
        private void AddItemToLast(float itemWidth, float itemHeight, int groupIndex = 0, bool isInitialAdd = true)
        {
            if (!IsGroupIndexValid(groupIndex))
            {
                return;
            }

            Group group = GetGroup(groupIndex);
            int itemCount = group.ItemCount;
            int curItemSpace = hasFixArea && groupIndex == 0 ? fixAreaItemSpace : itemSpace;
            Item newItem = new Item();
            var deltaSize = itemCount == 0 ? itemWidth : (itemWidth + curItemSpace);
            if (group.ItemCount > 0)
            {
                var lastItem = group.LastItem;
                // Without a last item there is no position to append after, so nothing is added.
                if (lastItem == null)
                {
                    TNLog.I($"[Name : " + Name + "] Last item is null. Can not add item.");
                    return;
                }

                float lastItemPosStart = lastItem.rect.X + lastItem.rect.W;
                newItem.rect.X = lastItemPosStart + curItemSpace;
            }
            else
            {
                newItem.rect.X = group.rect.X;
            }

            newItem.rect.Y = itemTopPad;
            newItem.rect.H = itemHeight;
            newItem.rect.W = itemWidth;
            newItem.groupIndex = groupIndex;
            newItem.index = itemCount;

            group.AddItem(newItem);
            // The group grows by deltaSize.
            this.AdjustGroupLayout(group, deltaSize);

            /**
             * Event handling
             */
            newItem.scaleUpHandler = (object source, EventArgs e) =>
            {
                TNLog.I($"[Name : " + this.Name + "] " + "newItemIndex : " + newItem.index +
                        " jumpToItem : " + jumpToItem);
                if (newItem == jumpToItem)
                {
                    jumpToItem = null;
                    if (StateMoveEnable)
                        OnMoveStateChange();
                    else
                        ResetRemindTimer();
                }

                SendListEvent(ListEventType.ItemFocusInEnd, newItem.groupIndex, newItem.index);
            };

            newItem.scaleDnHandler = (object source, EventArgs e) =>
            {
                TNLog.I($"[Name : " + this.Name + "] " + "newItemIndex : " + newItem.index +
                        " jumpToItem : " + jumpToItem);
                // During a jump, the container is hidden, items are reloaded for the current rect,
                // and the container snaps to itemGroupRect.X if it differs. It then fades in over
                // jumpFocusAniDuration, or over 1 ms when no snap was needed.
                if (jumpToItem != null)
                {
                    itemGroup.Opacity = 0;
                    UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y, 0), false, false);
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

            // Resets the item's position animation to the basic duration and curve.
            newItem.itemPosXHandler = (object source, EventArgs e) =>
            {
                if (newItem.itemPosXAni != null)
                {
                    newItem.itemPosXAni.Duration = BASIC_DURATION;
                    newItem.itemPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                }
            };
        }

        /// <summary>
        /// Moves every group after groupIndex, and all their items, by offset. E.g. an offset of 50
        /// at group 1 of 4 shifts groups 2 and 3. Offsets within EPSINON of zero, and fixed-area
        /// group 0, change nothing.
        /// </summary>
        private void ShiftRightGroups(int groupIndex, float offset)
        {
            if (Math.Abs(offset) < EPSINON)
            {
                return;
            }

            if (hasFixArea && groupIndex == 0)
            {
                return;
            }

            for (int i = groupIndex + 1; i < groupList.Count; i++)
            {
                Group group = GetGroup(i);
                group.rect.X += offset;
                foreach (Item item in group.ItemList)
                {
                    item.rect.X += offset;
                }
            }
        }
    }
}
