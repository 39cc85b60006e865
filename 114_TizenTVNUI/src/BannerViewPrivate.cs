/*
 * Handles keys, builds the item group, loads and unloads item views through the bridge, and does
 * the positioning and animation behind focus moves. SetFocus shifts itemGroupRect.X and animates
 * the group, and ChangeFocus scales the old and new items and raises FocusChange. In loop mode
 * OnFocusMoveAniFinished then re-centers the layout on the target. ResetItemsPosX computes each
 * item's logical X around a focused item, wrapping indices when looping, and SetPosX mirrors that
 * X for RTL. Bridge data changes rebuild the list through AddItem, AddAll, InsertItem and
 * DeleteItem. BannerItem holds each item's view and rectangle, and Attributes carries
 * configuration, including reminder timings.
 */
#define TV_NUI_INFO
#define TV_NUI_DEBUG
#define TV_NUI_WARNING

using System;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    public partial class BannerView
    {
        ///<feature>http://tizen.org/feature/multimedia.partner</feature>
        public override bool OnKey(Key key)
        {
            // Only key-down events act. The method always returns false, so the key is reported as
            // not handled.
            if (key.State != Key.StateType.Down) return false;

            switch (key.KeyPressedName)
            {
                // Home and End go through the FocusItemIndex setter, so they snap rather than
                // slide; End on an empty list gives -1, which the setter rejects.
                case "XF86ListHome":
                    FocusItemIndex = 0;
                    break;
                case "XF86ListEnd":
                    FocusItemIndex = itemList.Count - 1;
                    break;
                // Page keys are deliberately given no action.
                case "XF86UpPage":
                case "XF86DownPage":
                    break;
                case "Return":
                    Select();
                    break;
                default:
                    break;
            }

            if (key.IsCtrlModifier())
            {
                // With Ctrl held, key codes 10 through 18 map to item indices 0 through 8; for
                // example code 12 focuses item 2 if it exists.
                if ((key.KeyCode >= 10) && (key.KeyCode <= 18))
                {
                    int index = key.KeyCode - 10;
                    FocusItemIndex = index;
                }
            }

            return false;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////////////
        ///<summary>
        /// privates functions
        /// </summary>

        private void Initialize()
        {
            // Items that slide outside the banner's bounds are not drawn.
            ClippingMode = ClippingModeType.ClipToBoundingBox;

            /* Create the item group and set it's position, size */
            itemGroup = new View
            {
                Name = "ItemGroup",
                PositionUsesPivotPoint = true,
            };
            // In RTL the group is anchored at its top-right, and positions are applied negated, so
            // offsets grow leftward from the right edge.
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                itemGroup.ParentOrigin = ParentOrigin.TopRight;
                itemGroup.PivotPoint = PivotPoint.TopRight;
            }
            else
            {
                itemGroup.ParentOrigin = ParentOrigin.TopLeft;
                itemGroup.PivotPoint = PivotPoint.TopLeft;
            }

            this.Add(itemGroup);

            // A single player is reused for every slide; when it finishes in loop mode, the layout
            // is re-centered.
            itemGroupScrollAni = new AnimationPlayer(AnimatorType.NUIAnimator);
            itemGroupScrollAni.Finished += OnFocusMoveAniFinished;

            // Listener for UI direction change
            UIDirectionChangedEvent += OnUIDirectionChagned;
        }

        // Is the index inside the item list
        private bool IsValidItemIndex(int index)
        {
            return (index >= 0) && (index < itemList.Count);
        }

        private void Load()
        {
            // Needs both attributes and a non-empty bridge. It loads every item, then either
            // applies focus (snapping the layout) or, when unfocused, starts auto scrolling.
            if (attrs == null)
            {
                return;
            }

            int numOfItem = bridge.GetCount();
            if (numOfItem == 0)
            {
                return;
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                LoadItem(itemList[i]);
            }

            if (IsFocused)
            {
                SetFocus(focusedItemIndex);
            }
            else if(flagAutoScroll)
            {
                scrollTimer?.Start();
            }
        }

        private void LoadItem(BannerItem item)
        {
            TNLog.D($"[{Name}] item.index: {item.index}");
            // The view is fetched from the bridge only on first load; later calls only reposition
            // and resize it.
            if (item.itemView == null)
            {
                item.itemView = bridge.GetItemView(item.index);

                //Disposing Banner making error when voice guide is enabled

                if (item.itemView is Tizen.TV.NUI.Control Barcontrol)
                {
                    Barcontrol.VoiceIndex.TargetControl = this;
                    Barcontrol.VoiceIndex.IndexOfXAxis = item.index;
                }
                else
                {
                    TNLog.I($"[Name : " + Name + "] Item view is not Control class");
                }

                itemGroup.Add(item.itemView);

                if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
                {
                    item.itemView.ParentOrigin = ParentOrigin.TopRight;
                }
                else
                {
                    item.itemView.ParentOrigin = ParentOrigin.TopLeft;
                }
                // A center pivot makes Scale animations grow from the middle, and
                // PositionUsesPivotPoint false keeps Position referring to the view's corner.
                item.itemView.PivotPoint = PivotPoint.Center;
                item.itemView.PositionUsesPivotPoint = false;
            }

            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                // RTL mirror of the logical X: with width 400 and X 760 the view is placed at
                // -1160 from the right-side origin.
                item.itemView.Position = new Position(-item.rect.Width - item.rect.X, item.rect.Y, 0.0f);
            }
            else
            {
                item.itemView.Position = new Position(item.rect.X, item.rect.Y, 0.0f);
            }
            item.itemView.Size = new Size(item.rect.Width, item.rect.Height, 0.0f);
        }

        /// <summary>
        /// Clearing itemView afterwards lets a later LoadItem fetch a fresh view from the bridge.
        /// </summary>
        private void UnloadItem(BannerItem item)
        {
            TNLog.D($"[{Name}] item.index: {item.index}");
            if (item.itemView == null)
            {
                return;
            }

            if (itemGroup != null)
            {
                itemGroup.Remove(item.itemView);
            }
            bridge.UnloadItem(item.index, item.itemView);

            item.itemView = null;
        }

        /// <summary>
        /// Needs BannerView.Attributes. Scaling and bridge notifications happen only while focused,
        /// but the event and the index update always happen. The old index is read before it is
        /// overwritten at the end.
        /// </summary>
        private void ChangeFocus(int itemIndex)
        {
            Attributes controlAttrs = attrs as BannerView.Attributes;
            if (controlAttrs == null)
            {
                return;
            }

            if (IsFocused)
            {
                // Focus out the previous item
                if (IsValidItemIndex(focusedItemIndex) && (focusedItemIndex != itemIndex))
                {
                    BannerItem item = itemList[focusedItemIndex];
                    if (item.itemView != null)
                    {
                        item.ScaleItem(new Vector3(1.0f, 1.0f, 1.0f), controlAttrs.FocusOutScaleAnimationAttrs);
                        bridge.FocusChange(focusedItemIndex, item.itemView, false);
                    }
                }
                // Focus in the item
                if (IsValidItemIndex(itemIndex))
                {
                    BannerItem item = itemList[itemIndex];
                    if (item.itemView != null)
                    {
                        AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);
                        item.ScaleItem(new Vector3(controlAttrs.FocusInScaleFactor, controlAttrs.FocusInScaleFactor, 1.0f),
                            controlAttrs.FocusInScaleAnimationAttrs);
                        ResetRemindTimer();
                        bridge.FocusChange(itemIndex, item.itemView, true);
                        // Draws the enlarged focused item above its neighbours.
                        item.itemView.RaiseToTop();
                    }
                }
            }
            TNLog.D($"[{Name}] Notify focus changed. from:{focusedItemIndex} to: {itemIndex}");

            // Notify the focus change
            var e = new BannerEventArgs
            {
                EventType = BannerEventType.FocusChange
            };
            e.param[0] = focusedItemIndex;
            e.param[1] = itemIndex;
            bannerEventHandlers?.Invoke(this, e);

            // Set focused item index
            focusedItemIndex = itemIndex;
        }

        /// <summary>
        /// Without attributes only the index is stored. With a direction, the group slides by one
        /// item; without one, the layout snaps around the target.
        /// </summary>
        private void SetFocus(int itemIndex, Direction? direction = null, bool flagResetTimer = true)
        {
            TNLog.D($"[{Name}] Set focus from {focusedItemIndex} to {itemIndex}, direction: {direction} flagResetTimer: {flagResetTimer}");
            Attributes controlAttrs = attrs as BannerView.Attributes;
            if (controlAttrs == null)
            {
                focusedItemIndex = itemIndex;
                return;
            }
            if (!IsValidItemIndex(itemIndex))
            {
                return;
            }


            // Start on the timer restarts its interval, so auto scroll counts from the latest
            // move.
            if (flagAutoScroll && flagResetTimer)
            {
                TNLog.D("Start/Reset scrollTimer.. ");
                scrollTimer?.Start(); // Reset the auto scroll timer!
            }

            toFocusItemIndex = itemIndex;

            if (direction != null)
            {
                if (Direction.Right == direction)
                {
                    // If enable the loop and (rect.X of current > rect.X of next), need to reset to make the animation works.
                    if (flagLoop && itemList[(itemIndex + 1) % itemList.Count].rect.X < itemList[focusedItemIndex].rect.X)
                    {
                        ResetItemsPosX(focusedItemIndex, direction, false);
                    }

                    // The group moves left by the target's width plus spacing; with width 400 and
                    // spacing 20, X decreases by 420.
                    itemGroupRect.X -= itemList[itemIndex].rect.Width + spacing;
                }
                else
                {
                    // If enable the loop and (rect.X of current > rect.X of next), need to reset to make the animation works.
                    if (flagLoop && itemList[(itemIndex - 1 + itemList.Count) % itemList.Count].rect.X > itemList[focusedItemIndex].rect.X)
                    {
                        ResetItemsPosX(focusedItemIndex, direction, false);
                    }

                    itemGroupRect.X += itemList[itemIndex].rect.Width + spacing;
                }

                TNLog.D($"** itemGroupDest itemGroupRect.X: {itemGroupRect.X} itemGroup.PositionX: {itemGroup.PositionX}");

                // Move the item group
                bool bPlaying = false;
                // If a slide is still running it is cut short, and the new slide uses a fast 105
                // ms linear catch-up instead of the normal 500 ms curve.
                if (itemGroupScrollAni.State == AnimationPlayer.States.Playing)
                {
                    bPlaying = true;
                    itemGroupScrollAni.Stop();
                }

                itemGroupScrollAni.Clear();
                TNLog.D($"============================== bPlaying: {bPlaying}");

                if (bPlaying)
                {
                    itemGroupScrollAni.Duration = 105;
                    itemGroupScrollAni.DefaultAnimationCurve = AnimationCurve.Linear;
                }
                else
                {
                    itemGroupScrollAni.Duration = 500;
                    itemGroupScrollAni.DefaultAnimationCurve = AnimationCurve.Basic;
                }

                if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
                {
                    // RTL applies the logical offset negated, matching the top-right anchor.
                    itemGroupScrollAni.AnimateTo(itemGroup, "PositionX", -itemGroupRect.X);
                }
                else
                {
                    itemGroupScrollAni.AnimateTo(itemGroup, "PositionX", itemGroupRect.X);
                }
                itemGroupScrollAni.Play();

                // Focus visuals and the event are applied right away, not when the slide ends.
                ChangeFocus(itemIndex);
            }
            else
            {
                // The snap path first lands a running slide on its target, then re-centers
                // everything on the new item.
                if (itemGroupScrollAni.State == AnimationPlayer.States.Playing)
                {
                    StopScrollAni();
                }

                ResetItemsPosX(itemIndex);
                ChangeFocus(itemIndex);
            }
        }

        /* Stop the animation of the item group */
        private void StopScrollAni()
        {
            // Jumps the animation to its end and then writes the group position explicitly from
            // itemGroupRect.X.
            if (itemGroupScrollAni == null || itemGroupScrollAni.State != AnimationPlayer.States.Playing)
            {
                return;
            }

            itemGroupScrollAni.Stop(AnimationPlayer.EndActions.StopFinal);
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                itemGroup.PositionX = -itemGroupRect.X;
            }
            else
            {
                itemGroup.PositionX = itemGroupRect.X;
            }
        }

        /// <summary>
        /// Converts a logical X to a view position; in RTL the view's right edge sits at -x from
        /// the right-side origin, using its current SizeWidth.
        /// </summary>
        private void SetPosX(View view, float x)
        {
            if (view == null)
            {
                return;
            }

            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                view.PositionX = -view.SizeWidth - x;
            }
            else
            {
                view.PositionX = x;
            }
        }

        /// <summary>
        /// Calculates all items positions with given focused index.
        /// Then updates all items positions based on the result.
        /// </summary>
        /// <param name="focusIndex">Index of focused item will be located in center.</param>
        /// <param name="resetItemGroup"> reset postion and caculate all items's position.please refer to OnFocusMoveAniFinished()</param>
        private void ResetItemsPosX(int focusIndex, Direction? hintDir = null, bool resetItemGroup = true)
        {
            // resetItemGroup true returns the group to the left margin and centers the focused
            // item at (SizeWidth - width) / 2, for example 760 for a 1920 banner and a 400 item.
            // Without looping, items are placed in index order on both sides. With looping, items
            // are placed alternately left and right with wrapped indices.
            if (!IsValidItemIndex(focusIndex))
            {
                return;
            }
            if (attrs == null)
            {
                return;
            }

            TNLog.D($"[{Name}] resetItemGroup: {resetItemGroup} focusIndex: {focusIndex} itemGroup.PositionX: {itemGroup.PositionX} itemGroupRect.X: {itemGroupRect.X} flagLoop: {flagLoop}");

            BannerItem item = itemList[focusIndex];

            if (resetItemGroup)
            {
                itemGroupRect.X = margin[0];
                itemGroup.PositionX = itemGroupRect.X;

                item.rect.X = ((SizeWidth - item.rect.Width) / 2.0f);
                SetPosX(item.itemView, item.rect.X);
            }

            TNLog.D($"item {focusIndex} x position : {item.rect.X}");

            int numOfItem = itemList.Count;
            float afterX = item.rect.X;
            float beforeX = item.rect.X;
            BannerItem itemBefore = item;
            BannerItem itemAfter = item;
            if (!flagLoop)
            {
                for (int i = focusIndex - 1; i >= 0; i--)
                {
                    itemBefore = itemList[i];
                    // afterX walks leftward, subtracting spacing and the width of the item being
                    // placed.
                    afterX -= spacing + itemBefore.rect.Width;
                    itemBefore.rect.X = afterX;
                    TNLog.D($"item {i} x position : {itemBefore.rect.X}");
                    SetPosX(itemBefore.itemView, itemBefore.rect.X);
                }
                for (int i = focusIndex + 1; i < numOfItem; i++)
                {
                    // beforeX walks rightward, adding the width of the item placed just before
                    // this one plus spacing.
                    beforeX += itemAfter.rect.Width + spacing;
                    itemAfter = itemList[i];
                    itemAfter.rect.X = beforeX;
                    TNLog.D($"item {i} x position : {itemAfter.rect.X}");
                    SetPosX(itemAfter.itemView, itemAfter.rect.X);
                }
            }
            else
            {
                for (int i = 1; i <= (numOfItem - 1) / 2; i++)
                {
                    // Leftward steps here subtract the width of the previously placed left-side
                    // item, starting with the focused item.
                    afterX -= spacing + itemBefore.rect.Width;
                    int key = (focusIndex - i + numOfItem) % numOfItem;
                    itemBefore = itemList[key];
                    itemBefore.rect.X = afterX;
                    TNLog.D($"item {key} x position : {itemBefore.rect.X}");
                    SetPosX(itemBefore.itemView, itemBefore.rect.X);

                    beforeX += itemAfter.rect.Width + spacing;
                    key = (focusIndex + i) % numOfItem;
                    itemAfter = itemList[key];
                    itemAfter.rect.X = beforeX;
                    TNLog.D($"item {key} x position : {itemAfter.rect.X}");
                    SetPosX(itemAfter.itemView, itemAfter.rect.X);
                }

                // With an even count one item is left over, the one opposite the focused item.
                // Example: 4 items focused on 1 place 0 left and 2 right, leaving 3.
                if (numOfItem > 0 && (numOfItem % 2 == 0))
                {
                    int key = (focusIndex + numOfItem / 2) % numOfItem;
                    item = itemList[key];
                    var direction = true; // false for left, true for right

                    if (hintDir != null)
                    {
                        if (hintDir == Direction.Left)
                        {
                            direction = false;
                        }
                    }
                    else
                    {
                        // Without a hint, an opposite item with a lower index goes left; in the
                        // 4-item example, item 3 goes right, after item 2.
                        if (key < focusIndex)
                        {
                            direction = false;
                        }
                    }

                    if (direction)
                    {
                        beforeX += itemAfter.rect.Width + spacing;
                        item.rect.X = beforeX;
                    }
                    else
                    {
                        afterX -= spacing + itemBefore.rect.Width;
                        item.rect.X = afterX;
                    }
                    TNLog.D($"item {key} x position : {item.rect.X}");
                    SetPosX(item.itemView, item.rect.X);
                }
            }
        }

        /// <summary>
        /// In loop mode the layout is rebuilt around the target with the group back at the margin,
        /// so itemGroupRect.X stops accumulating one step per move.
        /// </summary>
        void OnFocusMoveAniFinished(object source, global::System.EventArgs e)
        {
            TNLog.D($"------------- {toFocusItemIndex} ------------------");
            // Reset position to the center
            if (flagLoop)
            {
                ResetItemsPosX(toFocusItemIndex);
            }
        }

        /// <summary>
        /// Returning true keeps the timer running. Without looping it stops once the last item is
        /// focused. The RTL Left is swapped back to Right by MoveFocus, so the next index is always
        /// chosen.
        /// </summary>
        private bool OnScrollTimerTick(object source, EventArgs e)
        {
            TNLog.D($"[{Name}] ------------- {focusedItemIndex} ------------------");
            if (IsValidItemIndex(focusedItemIndex + 1) || flagLoop)
            {
                if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
                {
                    MoveFocus(Direction.Left);
                }
                else
                {
                    MoveFocus(Direction.Right);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Re-applies anchors and mirrored positions for the group and every item after a layout
        /// direction change; ignored before attributes are set.
        /// </summary>
        void OnUIDirectionChagned(object sender, DirectionChangedEventArgs e)
        {
            TNLog.D($"[{Name}] e.ParentUIDirection: {e.ParentUIDirection} e.OwnUIDirection: {e.OwnUIDirection}");
            if (attrs == null)
            {
                return;
            }
            if (e.ParentUIDirection == UIDirection.RTL)
            {
                itemGroup.ParentOrigin = ParentOrigin.TopRight;
                itemGroup.PivotPoint = PivotPoint.TopRight;
                itemGroup.PositionX = -itemGroupRect.X;

                foreach (BannerItem item in itemList)
                {
                    item.itemView.ParentOrigin = ParentOrigin.TopRight;
                    item.itemView.Position = new Position(-item.rect.Width - item.rect.X, item.rect.Y, 0.0f);
                }
            }
            else if (e.ParentUIDirection == UIDirection.LTR)
            {
                itemGroup.ParentOrigin = ParentOrigin.TopLeft;
                itemGroup.PivotPoint = PivotPoint.TopLeft;
                itemGroup.PositionX = itemGroupRect.X;

                foreach (BannerItem item in itemList)
                {
                    item.itemView.ParentOrigin = ParentOrigin.TopLeft;
                    item.itemView.Position = new Position(item.rect.X, item.rect.Y, 0.0f);
                }
            }
        }

        /// <summary>
        /// Appends an item with the next index and its normal size from the bridge. Its view is
        /// loaded only when attributes exist, and resetPos false lets AddAll defer layout.
        /// </summary>
        private void AddItem(bool resetPos = true)
        {
            StopScrollAni();
            TNLog.D($"[{Name}] ...itemList.Count: {itemList.Count}");

            BannerItem item = new BannerItem
            {
                index = itemList.Count
            };
            itemList.Add(item);

            item.rect.Y = 0.0f;

            /* Get each item's size */
            Size itemSize = bridge.GetNormalSize(item.index);

            item.rect.Width = itemSize.Width;
            item.rect.Height = itemSize.Height;

            if (attrs is BannerView.Attributes attributes)
            {
                LoadItem(item);

                // Update the item' x positions.
                if (resetPos)
                {
                    ResetItemsPosX(focusedItemIndex);
                }
            }
        }

        /// <summary>
        /// The count comes from the bridge's data list; layout runs once after all items are added.
        /// </summary>
        private void AddAll(int count)
        {
            TNLog.D($"[{Name}] count: {count} focusedItemIndex: {focusedItemIndex}");
            for (int i = 0; i < count; i++)
            {
                AddItem(false);
            }
            ResetItemsPosX(focusedItemIndex);
        }

        private void DeleteItem(int fromItemIndex, int deleteItemNum)
        {
            TNLog.D($"[{Name}] fromItemIndex: {fromItemIndex} deleteItemNum: {deleteItemNum} itemList.Count: {itemList.Count}");
            // Rejects ranges that start below 0 or run past the end of the list.
            if (fromItemIndex < 0 || (fromItemIndex + deleteItemNum) > itemList.Count)
            {
                return;
            }

            StopScrollAni();
            int toItemIndex = fromItemIndex + deleteItemNum - 1;
            for (int i = fromItemIndex; i <= toItemIndex; i++)
            {
                BannerItem item = itemList[i];
                UnloadItem(item);
            }

            itemList.RemoveRange(fromItemIndex, deleteItemNum);

            /* Update focused index */
            if (focusedItemIndex > toItemIndex)
            {
                focusedItemIndex -= deleteItemNum;
            }
            else if (focusedItemIndex >= itemList.Count)
            {
                focusedItemIndex = itemList.Count - 1;
            }
            if (focusedItemIndex < 0)
            {
                focusedItemIndex = 0;
            }

            // Reset the item' x positions
            ResetItemsPosX(focusedItemIndex);
        }

        private void InsertItem(int index)
        {
            TNLog.D($"[{Name}] index:{index} / {itemList.Count}");
            StopScrollAni();

            BannerItem item = new BannerItem
            {
                index = index,
            };
            itemList.Insert(index, item);
            // Items after the insertion point are renumbered to match their new list positions.
            for (int i = index + 1; i < itemList.Count; i++)
            {
                itemList[i].index = i;
            }
            // Keeps focus on the same item when the insertion is at or before it; a first insert
            // into an empty list leaves focus at 0.
            if (itemList.Count > 1 && index <= focusedItemIndex)
            {
                focusedItemIndex++;
            }

            if (attrs is BannerView.Attributes attributes)
            {
                item.rect.Y = 0.0f;

                /* Get each item's size */
                Size itemSize = bridge.GetNormalSize(item.index);

                item.rect.Width = itemSize.Width;
                item.rect.Height = itemSize.Height;

                LoadItem(item);

                // Reset the item' x positions
                ResetItemsPosX(focusedItemIndex);
            }
        }

        /// <summary>
        /// An interval of 0 disables reminders. Each focus change stops the repeating reminder and
        /// restarts the one-shot wait.
        /// </summary>
        private void ResetRemindTimer()
        {
            TNLog.D($"[{Name}] Reset remind timer !");
            Attributes controlAttrs = attrs as BannerView.Attributes;
            if (controlAttrs == null || controlAttrs.RemindTimerInterval == 0)
            {
                return;
            }

            if (loopRemindTimer != null)
            {
                loopRemindTimer.Stop();
            }

            if (remindTimer == null)
            {
                remindTimer = new Timer(controlAttrs.RemindTimerInterval);
                remindTimer.Tick += OnReminderTimer;
            }

            remindTimer.Start();
        }

        /// <summary>
        /// Returning false stops the one-shot timer after a single tick.
        /// </summary>
        private bool OnReminderTimer(object obj, Timer.TickEventArgs e)
        {
            TNLog.D($"[{Name}] Remind timer time out !");
            if (IsFocused && IsValidItemIndex(focusedItemIndex))
            {
                PlayRemindAni(itemList.ElementAt(focusedItemIndex));
            }

            return false;
        }

        private bool OnLoopReminderTimer(object obj, Timer.TickEventArgs e)
        {
            if (IsFocused && IsValidItemIndex(focusedItemIndex))
            {
                PlayRemindAni(itemList.ElementAt(focusedItemIndex));
            }

            return true;
        }

        /// <summary>
        /// After a breathing cycle ends while focused, the repeating timer is created if needed
        /// with LoopRemindTimerInterval and started, so reminders continue at that pace.
        /// </summary>
        private void OnRemindAniFinished(object source, EventArgs e)
        {
            remindAni.Clear();
            if (IsFocused)
            {
                if (loopRemindTimer == null)
                {
                    Attributes controlAttrs = attrs as BannerView.Attributes;
                    if (controlAttrs != null)
                    {
                        loopRemindTimer = new Timer(controlAttrs.LoopRemindTimerInterval);
                        loopRemindTimer.Tick += OnLoopReminderTimer;
                    }
                }
                loopRemindTimer?.Start();
            }
        }

        /// <summary>
        /// Two breaths: shrink to 95% of the focus scale and back, pause, repeat. With the default
        /// durations the phases run 0–500, 500–1168, 1251–1751 and 1751–2419 ms.
        /// </summary>
        private void PlayRemindAni(BannerItem item)
        {
            if (item == null || item.itemView == null)
            {
                TNLog.W($"[{Name}] Item or item view is null");
                return;
            }
            if (remindAni == null)
            {
                remindAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                remindAni.Finished += OnRemindAniFinished;
            }

            remindAni.Clear();

            if (attrs is BannerView.Attributes attributes)
            {
                var scale = new Vector3(attributes.FocusInScaleFactor, attributes.FocusInScaleFactor, 1.0f);
                var breathScale = new Vector3(attributes.FocusInScaleFactor * 0.95f, attributes.FocusInScaleFactor * 0.95f, 1.0f);
                int startTime = 0;
                remindAni.AnimateTo(item.itemView, "Scale", breathScale, startTime, startTime + attributes.RemindBreathInDuration);
                startTime += attributes.RemindBreathInDuration;
                remindAni.AnimateTo(item.itemView, "Scale", scale, startTime, startTime + attributes.RemindBreathOutDuration);
                startTime += attributes.RemindBreathOutDuration + attributes.RemindIntervalDuration;
                remindAni.AnimateTo(item.itemView, "Scale", breathScale, startTime, startTime + attributes.RemindBreathInDuration);
                startTime += attributes.RemindBreathInDuration;
                remindAni.AnimateTo(item.itemView, "Scale", scale, startTime, startTime + attributes.RemindBreathOutDuration);
                remindAni.Play();
            }
        }

        /// <summary>
        /// Insert reads the position from param[0], and Remove reads the start index from param[0]
        /// and the count from param[1]; AddAll uses the size of the data list.
        /// </summary>
        private void OnDataChange(object o, BannerBridge.DataChangeEventArgs e)
        {
            switch (e.ChangeType)
            {
                case BannerBridge.DataChangeEventType.Add:
                    AddItem();
                    break;
                case BannerBridge.DataChangeEventType.AddAll:
                    if (e.data is global::System.Collections.Generic.List<object> dataList)
                    {
                        AddAll(dataList.Count);
                    }
                    break;
                case BannerBridge.DataChangeEventType.Insert:
                    InsertItem(e.param[0]);
                    break;
                case BannerBridge.DataChangeEventType.Remove:
                    DeleteItem(e.param[0], e.param[1]);
                    break;
                default:
                    break;
            }
        }

        /* For item */
        private class BannerItem
        {
            public int index;                       // item index
            public View itemView;                   // item view
            /// <summary>
            /// X is the logical position relative to itemGroup before RTL mirroring; Width and
            /// Height come from the bridge's normal size.
            /// </summary>
            public Rect rect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);        // rect of itemView

            /// <summary>
            /// Created on first ScaleItem call and reused after that.
            /// </summary>
            AnimationPlayer scaleAni = null;

            public void Dispose()
            {
                if (scaleAni != null)
                {
                    scaleAni.Stop();
                    scaleAni.Dispose();
                    scaleAni = null;
                }
            }

            /// <summary>
            /// Does nothing if the view, scale or attributes are null. A running scale is jumped to
            /// its end first, and the end time defaults to start plus Duration, for example start 0
            /// and Duration 300 ending at 300.
            /// </summary>
            public void ScaleItem(Vector3 scaleFactor, AnimationAttributes aniAttrs)
            {
                if (itemView == null || scaleFactor == null || aniAttrs == null)
                {
                    return;
                }
                if (scaleAni == null)
                {
                    scaleAni = new AnimationPlayer(AnimatorType.NUIAnimator);
                }

                if (scaleAni.State == AnimationPlayer.States.Playing)
                {
                    scaleAni.Stop(AnimationPlayer.EndActions.StopFinal);
                }

                scaleAni.Clear();
                int startTime = aniAttrs.StartTime ?? 0;
                int endTime = aniAttrs.EndTime ?? (startTime + aniAttrs.Duration);
                if (aniAttrs.CurveType.HasValue)
                {
                    scaleAni.DefaultAnimationCurve = aniAttrs.CurveType.Value;
                }
                scaleAni.AnimateTo(itemView, "Scale", scaleFactor, startTime, endTime);
                scaleAni.Play();
            }

            /// <summary>
            /// By default the stop uses EndActions.Cancel; Select relies on this before setting the
            /// scale itself.
            /// </summary>
            public void StopScaleAni(AnimationPlayer.EndActions action = AnimationPlayer.EndActions.Cancel)
            {
                if (scaleAni != null && scaleAni.State == AnimationPlayer.States.Playing)
                {
                    scaleAni.Stop(action);
                }
            }
        }

        public class Attributes : Control.Attributes
        {
            public Vector4 Margin;
            public int? ItemSpacing;
            public uint ScrollTimeInterval;
            public bool? Loop;
            public AnimationAttributes ScrollAnimationAttrs;
            public float FocusInScaleFactor;
            public AnimationAttributes FocusInScaleAnimationAttrs;
            public AnimationAttributes FocusOutScaleAnimationAttrs;
            /// <summary>
            /// Timer intervals and animation durations are in milliseconds, as passed to Timer and
            /// AnimateTo.
            /// </summary>
            public uint RemindTimerInterval = 15000;
            public uint LoopRemindTimerInterval = 5000;
            public int RemindBreathInDuration = 500;
            public int RemindBreathOutDuration = 668;
            public int RemindIntervalDuration = 83;

            public Attributes() : base()
            {

            }

            /// <summary>
            /// Animation attributes are cloned rather than shared; a missing curve becomes Elastic
            /// for focus-in and Out for focus-out.
            /// </summary>
            public Attributes(BannerView.Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                if (attrs.Margin != null)
                {
                    Margin = new Vector4(attrs.Margin[0], attrs.Margin[1], attrs.Margin[2], attrs.Margin[3]);
                }
                ItemSpacing = attrs.ItemSpacing;
                ScrollTimeInterval = attrs.ScrollTimeInterval;
                Loop = attrs.Loop;
                FocusInScaleFactor = attrs.FocusInScaleFactor;
                if (attrs.ScrollAnimationAttrs != null)
                {
                    ScrollAnimationAttrs = attrs.ScrollAnimationAttrs.Clone();
                }
                if (attrs.FocusInScaleAnimationAttrs != null)
                {
                    FocusInScaleAnimationAttrs = attrs.FocusInScaleAnimationAttrs.Clone();
                    if (!FocusInScaleAnimationAttrs.CurveType.HasValue)
                    {
                        FocusInScaleAnimationAttrs.CurveType = AnimationCurve.Elastic;
                    }
                }
                if (attrs.FocusOutScaleAnimationAttrs != null)
                {
                    FocusOutScaleAnimationAttrs = attrs.FocusOutScaleAnimationAttrs.Clone();
                    if (!FocusOutScaleAnimationAttrs.CurveType.HasValue)
                    {
                        FocusOutScaleAnimationAttrs.CurveType = AnimationCurve.Out;
                    }
                }
                RemindTimerInterval = attrs.RemindTimerInterval;
                LoopRemindTimerInterval = attrs.LoopRemindTimerInterval;
                RemindBreathOutDuration = attrs.RemindBreathOutDuration;
                RemindBreathInDuration = attrs.RemindBreathInDuration;
                RemindIntervalDuration = attrs.RemindIntervalDuration;
            }

            /// <summary>
            /// Goes through the copy constructor, so the clone also gets the default focus curves.
            /// </summary>
            public override Control.Attributes Clone()
            {
                Attributes attrs = new Attributes(this);
                return attrs;
            }
        }
    }
}
