/*
 * Drives the list's appear and disappear motions, its key handling, its focus-in and focus-out
 * transitions, and its teardown. The public motion methods dispatch on AppearAnimation: Default
 * and Ambient use PlayAppearAni, Parallax uses the parallax motion with an offset, and any other
 * value falls back to the control's show and hide animations. The focus handlers share the current
 * and old focus indices, the scroll offset in itemGroupRect and the CurrentState machine.
 * OnFocusLost stores the old indices that the next OnFocusGained compares against. Explicit
 * Dispose runs once and releases events and gesture detectors first, then timers, then animations,
 * then items and the scroll bar.
 */
namespace Tizen.TV.NUI
{
    using global::System;
    using Tizen.NUI;
    using Tizen.NUI.Binding;
    using Tizen.NUI.BaseComponents;

    /// <summary>
    /// LinearView Class
    /// </summary>
    public partial class LinearView : Control
    {
        /// <summary>
        /// Reports whether the appear motion for the current AppearAnimation is running. For
        /// Default and Ambient it returns the isAppearAnimationPlayed flag that PlayAppearAni sets
        /// when it starts an animation, rather than querying an animation's state.
        /// </summary>
        public bool IsAppearMotionPlaying()
        {
            bool played = false;
            switch (AppearAnimation)
            {
                case AppearAnimationType.Default:
                case AppearAnimationType.Ambient:
                    played = isAppearAnimationPlayed;
                    break;
                case AppearAnimationType.Parallax:
                    played = IsParallaxMotionPlaying(ParallaxMotionType.Appear);
                    break;
                default:
                    played = IsShowAnimationPlaying();
                    break;
            }
            return played;
        }

        /// <summary>
        /// Default and Ambient have no disappear motion, so for them this always returns false.
        /// Parallax asks the parallax motion, and other types ask the hide animation.
        /// </summary>
        public bool IsDisappearMotionPlaying()
        {
            bool played = false;
            switch (AppearAnimation)
            {
                case AppearAnimationType.Default:
                case AppearAnimationType.Ambient:
                    break;
                case AppearAnimationType.Parallax:
                    played = IsParallaxMotionPlaying(ParallaxMotionType.Disappear);
                    break;
                default:
                    played = IsHideAnimationPlaying();
                    break;
            }
            return played;
        }

        /// <summary>
        /// Starts the appear motion for the current AppearAnimation. The offset is only passed on
        /// for Parallax; Default, Ambient and the show-animation fallback ignore it.
        /// </summary>
        public void PlayAppearMotion(float offset = 0.0f)
        {
            switch (AppearAnimation)
            {
                case AppearAnimationType.Default:
                case AppearAnimationType.Ambient:
                    PlayAppearAni();
                    break;
                case AppearAnimationType.Parallax:
                    PlayParallaxMotion(ParallaxMotionType.Appear, offset);
                    break;
                default:
                    this.ShowWithAnimation("Basic", 0, 700, 0.5f, 1.0f, "Elastic", 0, 700, 0.98f, 1.0f);
                    break;
            }
        }

        /// <summary>
        /// Mirrors PlayAppearMotion for hiding. Default and Ambient do nothing, which matches
        /// IsDisappearMotionPlaying, and the offset again only reaches the parallax motion.
        /// </summary>
        public void PlayDisappearMotion(float offset = 0.0f)
        {
            switch (AppearAnimation)
            {
                case AppearAnimationType.Default:
                case AppearAnimationType.Ambient:
                    break;
                case AppearAnimationType.Parallax:
                    PlayParallaxMotion(ParallaxMotionType.Disappear, offset);
                    break;
                default:
                    this.HideWithAnimation("Basic", 0, 200, 1.0f, 0.0f, "Out", 0, 200, 1.0f, 0.99f, false);
                    break;
            }
        }

        /// <summary>
        /// Builds and plays the appear animation from the current layout. Ambient slides and fades
        /// in every item of the loaded range in the viewport. Default requires focus and staggers
        /// items outward from the focused item. Nothing happens when animations are disabled, when
        /// an appear animation was already started, or for any other AppearAnimation.
        /// </summary>
        public virtual void PlayAppearAni()
        {
            TNLog.I($"[Name : {Name}] appear animation start {isAppearAnimationPlayed}.");
            if (!isAnimationEnable || isAppearAnimationPlayed)
            {
                return;
            }

            if (AppearAnimation == AppearAnimationType.Ambient)
            {
                // Get visible range and play some.
                Range range = GetNextLoadedRange(new Rect(-itemGroupRect.X, -itemGroupRect.Y,
                        scrollArea.SizeWidth, scrollArea.SizeHeight), true);

                // The viewport rectangle is the scroll area expressed in item-group coordinates,
                // so negating the group offset gives its origin. With itemGroupRect.X at -300, the
                // visible window starts at x = 300. Only items in the returned loaded range are
                // animated.
                for (int groupIndex = range.startGroupIndex; groupIndex <= range.endGroupIndex; groupIndex++)
                {
                    // Only the first and last groups of the range are clipped to the range's item
                    // indices. Groups in between are walked from item 0 through GetItemCount.
                    // Items that GetItem cannot resolve, or that have no view, are skipped by the
                    // null check below.
                    int firstItemIndex = groupIndex == range.startGroupIndex ? range.startItemIndex : 0;
                    int lastItemIndex = groupIndex == range.endGroupIndex ? range.endItemIndex : GetItemCount(groupIndex);
                    for (int itemIndex= firstItemIndex; itemIndex <= lastItemIndex; itemIndex++)
                    {
                        // Show-As-Pre: Item position
                        // Show-As-Pre: Item opacity
                        Item item = GetItem(groupIndex, itemIndex);
                        if (item?.itemView != null)
                        {
                            item.itemView.Opacity = 0.0f;
                            // Items whose left edge lies in the left half of the list start
                            // displaced by +appearOffset, and items in the right half start
                            // displaced by -appearOffset, with the signs swapped under RTL. Each
                            // item then animates back to its laid-out X, so the row spreads
                            // outward from the centre.
                            if (item.rect.X + itemGroupRect.X < (this.SizeWidth / 2f))
                            {
                                item.itemView.PositionX = item.itemView.PositionX + (IsRTL ? -appearOffset : appearOffset);
                                // GetElementPositionX converts the item's logical rect X into the
                                // view's PositionX, so the animation ends where the layout places
                                // the item.
                                float dest = GetElementPositionX(item.itemView, item.rect.X);
                                ambientAppearAnimation.AnimateTo(item.itemView, "PositionX", dest);
                            }
                            else
                            {
                                item.itemView.PositionX = item.itemView.PositionX - (IsRTL ? -appearOffset : appearOffset);
                                float dest = GetElementPositionX(item.itemView, item.rect.X);
                                ambientAppearAnimation.AnimateTo(item.itemView, "PositionX", dest);
                            }
                            ambientAppearAnimation.AnimateTo(item.itemView, "Opacity", 1.0f);
                        }
                    }
                }

                // Play
                isAppearAnimationPlayed = true;
                // The flag is set before playing, so a second call returns early instead of adding
                // another appearOffset onto views that are already displaced.
                ambientAppearAnimation.Play();
                return;
            }
            else if (AppearAnimation != AppearAnimationType.Default)
            {
                // Any type other than Default and Ambient has no appear animation built here.
                return;
            }

            // The Default motion is laid out around the focused item, so without focus it returns
            // with the views left in their current state and the flag still unset.
            if (!HasFocused())
            {
                return;
            }

            Range visibleRange = GetNextLoadedRange(new Rect(-itemGroupRect.X, -itemGroupRect.Y,
                    scrollArea.SizeWidth, scrollArea.SizeHeight), true);

            // Right-hand items end at their layout X plus this offset for the focused item, the
            // same offset OnFocusGained passes to MoveRightItems. They therefore finish where a
            // focus-in would put them.
            float positionMoveOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);

            // Hide focus item right
            int itemPlaying = 0;
            // Show-As-Pre: Item position
            //0. Hide items to left but focus item.
            for (int groupIndex = curFocusGroupIndex; groupIndex >= 0; groupIndex--)
            {
                // Walks backward from the focused item through every earlier group, so itemPlaying
                // counts items by their distance from focus. In groups before the focused one, the
                // walk starts at GetItemCount, and missing items are skipped by the null check.
                int lastItemIndex = groupIndex == curFocusGroupIndex ? curFocusItemIndex : GetItemCount(groupIndex);

                for (int itemIndex = lastItemIndex; itemIndex >= 0; itemIndex--)
                {
                    // Show-As-Pre: Item position
                    // Show-As-Pre: Item opacity
                    Item item = GetItem(groupIndex, itemIndex);
                    if (item?.itemView != null)
                    {
                        // Each item's own animations are stopped at their final values first, so
                        // they cannot override the position, scale and opacity set just below.
                        item.StopAllAni(Animation.EndActions.StopFinal);
                        item.itemView.Scale = new Vector3(0, 0, 1);
                        item.itemView.Opacity = 0.0f;
                        // pass target item
                        if (!(curFocusGroupIndex == groupIndex && curFocusItemIndex == itemIndex))
                        {
                            // Each non-focused item starts appearOffset to the right (to the left
                            // under RTL) and moves back, away from the focus. It waits APPEAR_LEAD
                            // plus one APPEAR_DELAY for each item already queued. For example, the
                            // third item left of focus has itemPlaying at 2 and starts at
                            // APPEAR_LEAD + 2 × APPEAR_DELAY. Position, opacity and scale share
                            // that start but end after their own durations and curves.
                            item.itemView.PositionX = item.itemView.PositionX + (IsRTL ? -appearOffset : appearOffset);
                            float dest = GetElementPositionX(item.itemView, item.rect.X);
                            appearAnimation.AnimateTo(item.itemView, "PositionX", dest, APPEAR_LEAD + (APPEAR_DELAY * itemPlaying),
                                    APPEAR_LEAD + (APPEAR_DELAY * itemPlaying) + APPEAR_POSITION_DURATION, AnimationCurve.AppearP);
                            appearAnimation.AnimateTo(item.itemView, "Opacity", 1.0f, APPEAR_LEAD + (itemPlaying * APPEAR_DELAY),
                                    APPEAR_LEAD + (itemPlaying * APPEAR_DELAY) + APPEAR_OPACITY_DURATION, AnimationCurve.Basic);
                            appearAnimation.AnimateTo(item.itemView, "Scale", new Vector3(1,1,1), APPEAR_LEAD + (itemPlaying * APPEAR_DELAY),
                                    APPEAR_LEAD + (itemPlaying * APPEAR_DELAY) + APPEAR_SCALE_DURATION, AnimationCurve.AppearS);
                            itemPlaying++;
                        }
                        else
                        {
                            // The focused item is neither moved nor delayed. It grows from zero
                            // straight to its focus scale and fades in from time 0, so it leads
                            // the whole motion.
                            appearAnimation.AnimateTo(item.itemView, "Scale", GetFocusScale(groupIndex, itemIndex), 0,
                                    APPEAR_SCALE_DURATION, AnimationCurve.AppearS);
                            appearAnimation.AnimateTo(item.itemView, "Opacity", 1.0f, 0,
                                    APPEAR_OPACITY_DURATION, AnimationCurve.Basic);
                        }
                    }
                }

                // When the walk leaves a group, the divider of the previous group fades in with
                // the delay of the next item to play, so it appears in sequence with the items
                // beside it. Group 0 has no earlier group, which is why the index must be above 0.
                if (groupIndex > 0)
                {
                    Group group = GetGroup(groupIndex - 1);
                    if (group?.divider != null)
                    {
                        group.divider.Opacity = 0f;
                        appearAnimation.AnimateTo(group.divider, "Opacity", 1.0f, APPEAR_LEAD + (itemPlaying * APPEAR_DELAY),
                                APPEAR_LEAD + (itemPlaying * APPEAR_DELAY) + APPEAR_OPACITY_DURATION, AnimationCurve.Basic);
                    }
                }
            }

            // Hide items to right.
            itemPlaying = 0;
            // The right-hand walk restarts the stagger at zero, so items on both sides of the
            // focus appear in mirrored pairs. It begins one past the focused item in its own group
            // and at item 0 in later groups.
            for (int groupIndex = curFocusGroupIndex; groupIndex < GetGroupCount(); groupIndex++)
            {
                int firstItemIndex = groupIndex == curFocusGroupIndex ? curFocusItemIndex + 1 : 0;

                for (int itemIndex = firstItemIndex; itemIndex < GetItemCount(groupIndex); itemIndex++)
                {
                    // Show-As-Pre: Item position
                    // Show-As-Pre: Item opacity
                    Item item = GetItem(groupIndex, itemIndex);
                    if (item?.itemView != null)
                    {
                        // Add clamp to fix item already changed by ItemsRelayout and lost animation
                        if (groupIndex == visibleRange.endGroupIndex && itemIndex > visibleRange.endItemIndex)
                        {
                            continue;
                        }
                        item.StopAllAni(Animation.EndActions.StopFinal);
                        item.itemView.Opacity = 0.0f;
                        // Right-hand items start displaced the opposite way from the left-hand
                        // ones (leftward in LTR), so both sides slide outward away from the
                        // focused item.
                        item.itemView.PositionX = item.itemView.PositionX - (IsRTL ? -appearOffset : appearOffset);
                        item.itemView.Scale = new Vector3(0, 0, 1);
                        float dest = GetElementPositionX(item.itemView, item.rect.X + positionMoveOffset);
                        appearAnimation.AnimateTo(item.itemView, "Opacity", 1.0f, APPEAR_LEAD + (itemPlaying * APPEAR_DELAY),
                                APPEAR_LEAD + (itemPlaying * APPEAR_DELAY) + APPEAR_OPACITY_DURATION, AnimationCurve.Basic);
                        appearAnimation.AnimateTo(item.itemView, "PositionX", dest, APPEAR_LEAD + (APPEAR_DELAY * itemPlaying),
                                APPEAR_LEAD + (APPEAR_DELAY * itemPlaying) + APPEAR_POSITION_DURATION, AnimationCurve.AppearP);
                        appearAnimation.AnimateTo(item.itemView, "Scale", new Vector3(1, 1, 1), APPEAR_LEAD + (itemPlaying * APPEAR_DELAY),
                                APPEAR_LEAD + (itemPlaying * APPEAR_DELAY) + APPEAR_SCALE_DURATION, AnimationCurve.AppearS);
                        itemPlaying++;
                    }
                }
            }

            // On this path the flag is only set after the focus check has passed, so a call made
            // while unfocused can be repeated later.
            isAppearAnimationPlayed = true;
            appearAnimation.Play();
        }

        /// <summary>
        /// Stops each appear-related animation that is playing, including the parallax one.
        /// StopFinal makes views jump to their end values instead of freezing part-way. Null or
        /// idle animations are left alone.
        /// </summary>
        public virtual void StopAppearAni()
        {
            if (appearAnimation != null && appearAnimation.State == AnimationPlayer.States.Playing)
            {
                appearAnimation.Stop(AnimationPlayer.EndActions.StopFinal);
            }
            if (ambientAppearAnimation != null && ambientAppearAnimation.State == AnimationPlayer.States.Playing)
            {
                ambientAppearAnimation.Stop(AnimationPlayer.EndActions.StopFinal);
            }
            if (parallaxAnimation != null && parallaxAnimation.State == AnimationPlayer.States.Playing)
            {
                parallaxAnimation.Stop(AnimationPlayer.EndActions.StopFinal);
            }
        }

        /// <summary>
        /// Resets the list to show its first item without animation. It sets scroll offset X to 0,
        /// moves the item group view to match, refreshes the loaded items for that window, and sets
        /// both the current and tag focus indices to item 0 of group 0. Only the X offset is reset.
        /// It refuses while the list has focus, because moving focus must then go through
        /// SetFocusTo.
        /// </summary>
        public void ShowFirst()
        {
            if (HasFocused())
            {
                TNLog.I($"[Name : " + Name + "] Don't support ResetLinearView when it has focus, please use SetFocusTo");
                return;
            }

            itemGroupRect.X = 0;
            itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
            // UpdateLoadedItems must run after the offset changes, so that items entering the new
            // window get views. OnFocusGained uses the same pattern for its instant scroll.
            UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y, 0), false, false);
            curFocusGroupIndex = 0;
            curFocusItemIndex = 0;
            tagFocusGroupIndex = 0;
            tagFocusItemIndex = 0;
        }

        /// <summary>
        /// Plays the press feedback, then reports ItemSelected with the current focus indices. It
        /// does not check CurrentState.
        /// </summary>
        public void Select()
        {
            PlayPressFeedbackAni();
            SendListEvent(ListEventType.ItemSelected, curFocusGroupIndex, curFocusItemIndex, 0, 0);
        }

        /// <summary>
        /// Handles navigation keys on key-down and clears press state on key-up. It always returns
        /// false, so the key is reported as not consumed.
        /// </summary>
        public override bool OnKey(Key key)
        {
            if (key.State == Key.StateType.Up)
            {
                // Stop animation in case of continuous key.
                isBouncePlaying = false;
                pressCount = 0;
            }
            else
            {
                // The select sound only plays while Focused, but Select below still runs for
                // Return in any state.
                if (key.KeyPressedName == "Return" && CurrentState == LinearView.States.Focused)
                {
                    AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                }

                switch (key.KeyPressedName)
                {
                    case "XF86ListHome":
                        MoveToFirst();
                        break;
                    case "XF86ListEnd":
                        MoveToLast();
                        break;
                    case "XF86UpPage":
                        PageMove(false);
                        break;
                    case "XF86DownPage":
                        PageMove(true);
                        break;
                    case "Return":
                        Select();
                        break;
                    default:
                        break;
                }

                // The Ctrl check runs after the switch and for any key-down, so one key event can
                // both navigate through the switch and jump here.
                if (key.IsCtrlModifier())
                {
                    if (key.KeyCode >= 10 && key.KeyCode <= 18)
                    {
                        // Key codes 10 through 18 map to positions 1 through 9. For example, code
                        // 12 gives 12 - 10 + 1 = 3, the third item. GetNthItemIndex resolves that
                        // position to a group and item index, and focus then moves there with the
                        // animation flag set.
                        int itemIndex = key.KeyCode - 10 + 1;
                        GetNthItemIndex(itemIndex, out int groupIndex, out int ii);
                        SetFocusTo(groupIndex, ii, true);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the loaded range for the scroll area's viewport at the current scroll offset. It
        /// uses the same rectangle as the appear animations, so the result matches the items those
        /// animations touch.
        /// </summary>
        public void GetOnScreenRange(out int startGroupIndex, out int startItemIndex, out int endGroupIndex, out int endItemIndex)
        {
            LinearView.Range visibleRange = GetNextLoadedRange(new LinearView.Rect(-itemGroupRect.X, -itemGroupRect.Y,
                    scrollArea.SizeWidth, scrollArea.SizeHeight), true);
            startGroupIndex = visibleRange.startGroupIndex;
            startItemIndex = visibleRange.startItemIndex;
            endGroupIndex = visibleRange.endGroupIndex;
            endItemIndex = visibleRange.endItemIndex;
        }

        /// <summary>
        /// Update. (For ControlBase)
        /// </summary>
        /// <param name="attrs">Attributes.</param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            // The as cast yields null when attrs is not a LinearView.Attributes, and
            // ApplyAttributes then receives that null.
            ApplyAttributes(attrs as LinearView.Attributes);
        }

        /// <summary>
        /// The Tick handler of each reminder timer is detached before the timer is stopped and
        /// disposed. Each field is set to null, so a later call skips it.
        /// </summary>
        private void DisposeTimer()
        {
            if (loopRemindTimer != null)
            {
                loopRemindTimer.Tick -= OnLoopReminderTimer;
                loopRemindTimer.Stop();
                loopRemindTimer.Dispose();
                loopRemindTimer = null;
            }

            if (remindTimer != null)
            {
                remindTimer.Tick -= OnReminderTimer;
                remindTimer.Stop();
                remindTimer.Dispose();
                remindTimer = null;
            }

            if (scrollBarTimer != null)
            {
                scrollBarTimer.Stop();
                scrollBarTimer.Dispose();
                scrollBarTimer = null;
            }
        }

        /// <summary>
        /// Releases each animation field through DisposeAnimation and sets it to null. Where this
        /// list attached a Finished handler, the handler is removed first, so it is no longer
        /// attached when the animation is released. appearAnimation and ambientAppearAnimation
        /// share OnAppearAnimationFinished.
        /// </summary>
        private void DisposeAni()
        {
            if (itemAni != null)
            {
                itemAni.Finished -= OnItemAniFinished;
                DisposeAnimation(itemAni);
                itemAni = null;
            }

            if (remindAni != null)
            {
                remindAni.Finished -= OnRemindAniFinished;
                DisposeAnimation(remindAni);
                remindAni = null;
            }

            if (bounceAni != null)
            {
                bounceAni.Finished -= OnBounceAniFinished;
                DisposeAnimation(bounceAni);
                bounceAni = null;
            }

            if (leadFloatingAni != null)
            {
                leadFloatingAni.Finished -= OnLeadFloatingAniFinished;
                DisposeAnimation(leadFloatingAni);
                leadFloatingAni = null;
            }

            if (floatingAni != null)
            {
                floatingAni.Finished -= OnFloatingAniFinished;
                DisposeAnimation(floatingAni);
                floatingAni = null;
            }

            if (scrollBarOpacityAni != null)
            {
                scrollBarOpacityAni.Finished -= OnScrollBarOpacityAniFinished;
                DisposeAnimation(scrollBarOpacityAni);
                scrollBarOpacityAni = null;
            }

            if (jumpFocusAni != null)
            {
                jumpFocusAni.Finished -= OnJumpFocusAniFinished;
                DisposeAnimation(jumpFocusAni);
                jumpFocusAni = null;
            }

            if (appearAnimation != null)
            {
                appearAnimation.Finished -= OnAppearAnimationFinished;
                DisposeAnimation(appearAnimation);
                appearAnimation = null;
            }

            if (parallaxAnimation != null)
            {
                parallaxAnimation.Finished -= OnParallaxAnimationFinished;
                DisposeAnimation(parallaxAnimation);
                parallaxAnimation = null;
            }

            if (deleteAnimation != null)
            {
                deleteAnimation.Finished -= OnDeleteAnimationFinished;
                DisposeAnimation(deleteAnimation);
                deleteAnimation = null;
            }

            if (addItemAnimation != null)
            {
                DisposeAnimation(addItemAnimation);
                addItemAnimation = null;
            }

            if (toHomeAnimation != null)
            {
                toHomeAnimation.Finished -= OnToHomeAnimationFinished;
                DisposeAnimation(toHomeAnimation);
                toHomeAnimation = null;
            }

            if (ambientAppearAnimation != null)
            {
                ambientAppearAnimation.Finished -= OnAppearAnimationFinished;
                DisposeAnimation(ambientAppearAnimation);
                ambientAppearAnimation = null;
            }

            if (pressFeedbackAni != null)
            {
                DisposeAnimation(pressFeedbackAni);
                pressFeedbackAni = null;
            }

            if (indicatorAni != null)
            {
                DisposeAnimation(indicatorAni);
                indicatorAni = null;
            }

            if (cancelMovingAni != null)
            {
                cancelMovingAni.Finished -= OnCancelMovingAniFinished;
                DisposeAnimation(cancelMovingAni);
                cancelMovingAni = null;
            }

            if (scrollAni != null)
            {
                scrollAni.Finished -= OnScrollAniFinished;
                DisposeAnimation(scrollAni);
                scrollAni = null;
            }
        }

        /// <summary>
        /// Detaches the data-change handler before UnloadAllItem, so OnDataChange is no longer
        /// hooked while items are unloaded. It then disposes and clears any queued animations and
        /// removes the scroll bar from the control.
        /// </summary>
        private void DisposeOthers()
        {
            if (itemBridge != null)
            {
                itemBridge.DataChangeEvent -= OnDataChange;
            }

            UnloadAllItem();

            foreach (var anim in animationQueue)
            {
                anim.Dispose();
            }
            animationQueue.Clear();

            if (scrollBar != null)
            {
                Remove(scrollBar);
                scrollBar = null;
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="type">This is a dispose type</param>
        protected override void Dispose(DisposeTypes type)
        {
            // Both disposed and isDisposed guard against re-entry. The explicit path sets
            // isDisposed before tearing anything down, so a repeated explicit call returns at
            // once. Implicit disposal skips all of this list's teardown and only reaches the base.
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                TNLog.I($"[Name : " + Name + "] Initiative dispose.");
                if (isDisposed)
                {
                    return;
                }
                isDisposed = true;

                FocusGained -= OnFocusGained;
                FocusLost -= OnFocusLost;
                UIDirectionChangedEvent -= OnUIDirectionChangedEvent;
                Relayout -= OnListRelayout;

                // The pan detector is detached from itemGroup before it is disposed. The tap
                // detector is only unhooked and disposed.
                panGestureDetector.Detected -= OnPanGestureDetected;
                panGestureDetector.Detach(itemGroup);
                panGestureDetector.Dispose();

                itemTapDetector.Detected -= OnItemTapGestureDetected;
                itemTapDetector.Dispose();

                // Timer
                DisposeTimer();

                // Animation
                DisposeAni();

                // Normal
                DisposeOthers();
            }

            // Runs after the explicit teardown and also for implicit disposal.
            base.Dispose(type);
        }

        /// <summary>
        /// Moves the list into Focused when it has bound data and a valid focus index. It scrolls
        /// instantly when IsNeedScroll reports a destination, lays out the items around the focus
        /// item, scales that item up and restarts the remind timer. It returns early when already
        /// Focused or Moving, or when the focus item has no Item.
        /// </summary>
        protected virtual void OnFocusGained(object sourceObj, EventArgs args)
        {
            TNLog.I($"[Name : " + Name + "] ++++++++++++++++On focus in+++++++++++++++++");
            // With no bridge or an invalid focus index, the list drops to Normal and clears
            // StateSelectEnable, so no pending select animation plays on a later focus-in.
            if (itemBridge == null || !IsItemIndexValid(curFocusGroupIndex, curFocusItemIndex))
            {
                TNLog.I($"[Name : " + Name + "] No data bind to this list.");
                CurrentState = States.Normal;
                StateSelectEnable = false;
                return;
            }
            else if (CurrentState == LinearView.States.Focused || CurrentState == LinearView.States.Moving)
            {
                TNLog.I($"[Name : " + Name + "] Already focused in.");
                return;
            }

            Item curItem = GetItem(curFocusGroupIndex, curFocusItemIndex);
            if (curItem == null)
            {
                TNLog.I($"[Name : " + Name + "] Focus item is null, do nothing.");
                return;
            }

            if (curFocusGroupIndex == -1)
            {
                curFocusGroupIndex = 0;
                curFocusItemIndex = 0;
            }

            CurrentState = States.Focused;

            // The old indices come from the last OnFocusLost. When the focus item is the last one,
            // onLeftEdge is forced to false before IsNeedScroll uses it to choose the scroll
            // destination.
            bool onLeftEdge = IsFocusToLeft(oldFocusGroupIndex, oldFocusItemIndex, curFocusGroupIndex, curFocusItemIndex);
            if (onLeftEdge && IsLast(curFocusGroupIndex, curFocusItemIndex))
            {
                onLeftEdge = false;
            }

            // Scroll items.
            if (IsNeedScroll(onLeftEdge, curFocusGroupIndex, curFocusItemIndex, out Position dest_In, true))
            {
                // The scroll is applied directly, not animated. The logical offset, the view
                // position and the loaded items are updated together, so they agree before any
                // item moves.
                itemGroupRect.X = dest_In.X;
                itemGroup.PositionX = GetViewPositionX(itemGroup, dest_In.X);
                UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y, 0),
                        false, false);
            }

            // When moving is enabled, OnMoveStateChange handles the layout. Otherwise the focus
            // item's X animation gets the focus-in timing, except in group 0 when hasFixArea is
            // set. Items right of the focus shift by positionMoveOffset, and items to the left go
            // to offset 0.
            if (StateMoveEnable)
            {
                OnMoveStateChange();
            }
            else
            {
                if (curItem != null && curItem.itemPosXAni != null && (!hasFixArea ||
                        curFocusGroupIndex != 0))
                {
                    curItem.itemPosXAni.Duration = focusInDuration;
                    curItem.itemPosXAni.DefaultAlphaFunction = focusInAlphaFunction;
                }
                float positionMoveOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
                MoveRightItems(curFocusGroupIndex, curFocusItemIndex, positionMoveOffset, isAnimationEnable);
                MoveLeftItems(curFocusGroupIndex, curFocusItemIndex, 0, isAnimationEnable);
            }

            ScaleItem(curFocusGroupIndex, curFocusItemIndex, true, isAnimationEnable);

            // Record focus
            SetCurFocusIndex(curFocusGroupIndex, curFocusItemIndex);
            // The tag focus follows the current focus here, as it does in ShowFirst.
            tagFocusGroupIndex = curFocusGroupIndex;
            tagFocusItemIndex = curFocusItemIndex;

            // Remind
            ResetRemindTimer();

            UpdateMovingIndicator();

            // A select request left pending while unfocused plays PlaySelectAni(false) once and is
            // then cleared. OnFocusLost reads the same flag to enter Select and play
            // PlaySelectAni(true).
            if (StateSelectEnable)
            {
                PlaySelectAni(false);
                StateSelectEnable = false;
            }

            if (isFlagFocusInScrollBarEnable)
            {
                ShowScrollBar(true);
            }

            // pressCount restarts at zero on each focus-in, as it does on key-up.
            pressCount = 0;
        }

        /// <summary>
        /// Takes the list out of focus. It stops scrolling, the focus-related animations and the
        /// remind timer. It then either restores the unfocused layout and goes to Normal, or, when
        /// StateSelectEnable is set, goes to Select and plays the select animation. It does nothing
        /// when the list is already Normal or Select.
        /// </summary>
        protected virtual void OnFocusLost(object sourceObj, EventArgs args)
        {
            TNLog.I($"[Name : " + Name + "] ----------------On focus out------------------");
            if (CurrentState == LinearView.States.Normal || CurrentState == LinearView.States.Select)
            {
                TNLog.I($"[Name : " + Name + "] Already focused out.");
                return;
            }

            // scrollAni is stopped with StopFinal, so the scroll lands on its destination before
            // the layout is restored.
            if (scrollAni.State == AnimationPlayer.States.Playing)
            {
                scrollAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }

            Item curItem = GetItem(curFocusGroupIndex, curFocusItemIndex);
            // Without a focus item the list still becomes Normal, but no animation is stopped and
            // the old focus indices keep their previous values.
            if (curItem == null)
            {
                TNLog.I($"[Name : " + Name + "] Focus item is null, do nothing.");
                CurrentState = States.Normal;
                return;
            }

            StopFloatingAni();
            StopBounceAni();
            StopPressFeedbackAni();
            StopDeleteAni();
            StopRemindAni();
            StopRemindTimer();

            if (!StateSelectEnable)
            {
                // The focus item's X animation switches to the focus-out timing. Items right of
                // the focus move back to offset 0, undoing the positionMoveOffset applied on
                // focus-in.
                if (curItem != null && curItem.itemPosXAni != null)
                {
                    curItem.itemPosXAni.Duration = focusOutDuration;
                    curItem.itemPosXAni.DefaultAlphaFunction = focusOutAlphaFunction;
                }
                // Both this restore and the scale-down below are skipped while parallaxAnimation
                // is playing, so neither starts during the parallax motion.
                if (parallaxAnimation.State != AnimationPlayer.States.Playing)
                {
                    MoveRightItems(curFocusGroupIndex, curFocusItemIndex, 0, isAnimationEnable);
                }
                CurrentState = States.Normal;
            }
            else
            {
                CurrentState = States.Select;
                PlaySelectAni(true);
            }

            if (parallaxAnimation.State != AnimationPlayer.States.Playing)
            {
                ScaleItem(curFocusGroupIndex, curFocusItemIndex, false, isAnimationEnable);
            }

            RemoveMovingIndicator();

            // These become the old indices that the next OnFocusGained passes to IsFocusToLeft.
            oldFocusGroupIndex = curFocusGroupIndex;
            oldFocusItemIndex = curFocusItemIndex;
        }
    }
}
