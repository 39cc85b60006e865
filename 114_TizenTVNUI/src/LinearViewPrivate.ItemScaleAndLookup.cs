/*
 * Drives how LinearView shows focus and animation: it scales or resizes items on focus, finds
 * neighbouring items across groups, stops animations by type and scrolls the strip by pan gesture.
 * ScaleItem gets its scale factors from GetFocusScale and GetSelectScale, and its resize offsets
 * from GetEnlargeSize, all computed from the normal, focused and selected sizes that itemBridge
 * reports. The lookup helpers (GetGroup, GetItem, GetPrevItem, GetNextItem) check indices first
 * and return null when they are invalid. Initialize must run before the rest, because it builds
 * the scrollArea/itemGroup views, the collections, every animation player that StopAnimation and
 * the remind methods use, and the gesture detectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.TV.Applications;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Size = Tizen.NUI.Size;
using View = Tizen.NUI.BaseComponents.View;

namespace Tizen.TV.NUI
{
    public partial class LinearView
    {
        /// <summary>
        /// Animation Type
        /// </summary>
        internal enum AnimationType
        {
            /// <summary>
            /// The values from Animation through PressFeedback are single bits, so they can be
            /// OR-ed into a mask for StopAnimation; All (0x01FF) sets every bit from 0x0001 to
            /// 0x0100, including 0x0004, which no member uses.
            /// </summary>
            Animation = 0x0001,
            Group = 0x0002,
            Remind = 0x0008,
            LeadFloating = 0x0010,
            ScrollbarOpacity = 0x0020,
            RemindTimer = 0x0040,
            CancelMoving = 0x0080,
            PressFeedback = 0x0100,
            AllAnimation = (Animation | Group),
            All = 0x01FF,

            /// <summary>
            /// From here on the members are plain integers, not flags; StopAnimation tests masks
            /// bit by bit, so MoveUp (100 = 0x64) passed there would match ScrollbarOpacity,
            /// RemindTimer and the unused 0x0004 bit.
            /// </summary>
            BasicDurationBtnFocus         = Constants.BASIC_DURATION,

            MoveUp        = 100,
            MoveDown      = 101,
            MoveLeft      = 102,
            MoveRight     = 103,
            FloatingDuration = 2000,
        }

        /// <summary>
        /// Switches an item between its focused and unfocused look: when IsNeedScale or
        /// StateSelectEnable holds it changes Scale, otherwise it resizes the view and shifts it
        /// vertically; bAni picks animated or instant, and bJumpFocus on scale-down leaves select
        /// state; IsScaled and itemBridge.FocusChange are updated last.
        /// </summary>
        protected virtual void ScaleItem(int groupIndex, int itemIndex, bool bScaleUp, bool bAni = true, bool bJumpFocus = false)
        {
            TNLog.I($"[Name : {Name}] Scale bUp: {bScaleUp}, group : {groupIndex}, item : {itemIndex}, bAni : {bAni}, bJumpFocus : {bJumpFocus}");
            Item item = GetItem(groupIndex, itemIndex);
            if (item == null || item.itemView == null)
            {
                TNLog.E($"[Name : {Name}] invalid item");
                return;
            }

            if (itemBridge == null)
            {
                TNLog.E($"[Name : {Name}] itemBridge = null");
                return;
            }

            // scale state is the same, ignore it.
            if (bScaleUp && item.IsScaled == bScaleUp)
            {
                TNLog.I($"[Name : {Name}] scale state : {bScaleUp}, ignore it.");
                return;
            }

            StopPressFeedbackAni();
            // Identity scale is the default: it is passed to PlayScaleAni on the resize path and
            // used on scale-down unless a select scale applies.
            Vector3 scaleRatio = new Vector3(1.0f, 1.0f, 1.0f);
            if (bScaleUp)
            {
                AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);
                SendListEvent(ListEventType.ItemFocusInStart, groupIndex, itemIndex, 0, 0);

                // Example: normal 200x100 and focused 240x120 give a focus scale of (1.2, 1.2, 1);
                // with StateSelectEnable true but IsNeedScale false, GetFocusScale returns (1, 1,
                // 1).
                if (itemBridge.IsNeedScale(groupIndex, itemIndex) || StateSelectEnable)
                {
                    scaleRatio = GetFocusScale(groupIndex, itemIndex);
                    if (bAni)
                    {
                        item.PlayScaleAni(bScaleUp, scaleRatio);
                    }
                    else
                    {
                        // The instant path stops any scale animation before setting Scale
                        // directly, and sends ItemFocusInEnd here because no animation is left to
                        // finish.
                        item.StopScaleAni();
                        item.itemView.Scale = scaleRatio;
                        SendListEvent(ListEventType.ItemFocusInEnd, groupIndex, itemIndex, 0, 0);
                    }
                }
                else
                {
                    // On the resize path the view takes its focused size and moves up by half the
                    // height gain; e.g. heights 100 to 120 give an enlargement of 20, so PositionY
                    // becomes rect.Y - 10.
                    item.itemView.Size = itemBridge.GetFocusedSize(groupIndex, itemIndex);
                    item.itemView.PositionY = item.rect.Y - GetEnlargeSize(groupIndex, itemIndex).Height / 2.0f;
                    item.PlayScaleAni(bScaleUp, scaleRatio);
                }

                // Raising the focused view draws its enlarged area above its neighbours.
                item.itemView.RaiseToTop();
            }
            else
            {
                SendListEvent(ListEventType.ItemFocusOutStart, groupIndex, itemIndex, 0, 0);
                if (itemBridge.IsNeedScale(groupIndex, itemIndex) || StateSelectEnable)
                {
                    // In select state an ordinary focus-out keeps the item at its select scale; a
                    // jump focus leaves scaleRatio at 1 so the item returns to normal.
                    if (!bJumpFocus && StateSelectEnable)
                    {
                        scaleRatio = GetSelectScale(groupIndex, itemIndex);
                    }
                }
                else
                {
                    // Restores the normal size and the layout Y, undoing the upward shift applied
                    // on scale-up.
                    item.itemView.Size = itemBridge.GetNormalSize(groupIndex, itemIndex);
                    item.itemView.PositionY = item.rect.Y;
                }
                
                // If this item is scaled ,reset normal size.
                if(bJumpFocus && StateSelectEnable)
                {
                    // This also clears StateSelectEnable, so the FocusChange call at the end
                    // reports false for a jump focus out of select state.
                    item.itemView.Size = itemBridge.GetNormalSize(groupIndex, itemIndex);
                    StateSelectEnable = false;
                }
                
                if (bAni)
                {
                    item.PlayScaleAni(bScaleUp, scaleRatio);
                }
                else
                {
                    item.StopScaleAni();
                    item.itemView.Scale = scaleRatio;
                }
            }

            // Only the first item of a group drives the group title animation, in step with its
            // focus state.
            if (itemIndex == 0 && titleAnimationType != TitleAnimationType.None)
            {
                PlayTitleAnimation(groupIndex, bScaleUp);
            }

            // IsScaled is set after every branch so the early-return check at the top sees the new
            // state on the next call.
            item.IsScaled = bScaleUp;
            itemBridge.FocusChange(groupIndex, itemIndex, item.itemView, bScaleUp, StateSelectEnable);
        }

        /// <summary>
        /// Builds a two-pulse breathing motion on remindAni (expand, shrink, pause, expand,
        /// shrink), plays it and stops remindTimer; it does nothing when the bridge has no groups
        /// or the item is invalid or has no view.
        /// </summary>
        protected virtual void PlayRemindAni(Item item)
        {
            TNLog.I($"[Name : {Name}] Play remind motion");
            if (itemBridge == null || itemBridge.GetGroupCount() == 0)
            {
                return;
            }

            if ((item == null || !IsItemIndexValid(item.groupIndex, item.index)) || item?.itemView == null)
            {
                TNLog.I($"[Name : {Name}] Item or item view is null");
                return;
            }

            // The bridge can supply a separate view to pulse; with null the item view itself
            // pulses.
            View remindView = itemBridge.GetRemindView(item.groupIndex, item.index, item.itemView);
            if (remindView == null)
            {
                remindView = item.itemView;
            }

            Vector3 normalScale = GetFocusScale(item.groupIndex, item.index);
            Vector3 expandedScale = GetSelectScale(item.groupIndex, item.index);

            // A separate remind view pulses around identity, and its expanded scale is the
            // reciprocal of the select scale, e.g. a select scale of 1.1 gives about 0.909.
            if (remindView != item.itemView)
            {
                normalScale = new Vector3(1.0f, 1.0f, 1.0f);
                expandedScale = new Vector3(1.0f / expandedScale[0], 1.0f / expandedScale[1], 1.0f);
            }

            // Start times, traced with illustrative breathOut 300, breathIn 500 and interval 200:
            // expand at 0 to 300, shrink at 301 to 801, expand at 801 to 1101, shrink at 1102 to
            // 1602.
            int duration = 0;

            if (remindAni != null)
            {
                remindAni.AnimateTo(remindView, "Scale", expandedScale, duration, duration + remindBreathOutDuration, AnimationCurve.BreathOut);
                duration += remindBreathOutDuration + 1;

                remindAni.AnimateTo(remindView, "Scale", normalScale, duration, duration + remindBreathInDuration, AnimationCurve.BreathIn);
                duration += remindBreathOutDuration + remindIntervalDuration;

                remindAni.AnimateTo(remindView, "Scale", expandedScale, duration, duration + remindBreathOutDuration, AnimationCurve.BreathOut);
                duration += remindBreathOutDuration + 1;

                remindAni.AnimateTo(remindView, "Scale", normalScale, duration, duration + remindBreathInDuration, AnimationCurve.BreathIn);

                remindAni.Play();
            }

            if (remindTimer != null)
            {
                remindTimer.Stop();
            }
        }

        /// <summary>
        /// Chooses the end action for remindAni: Discard when the bridge supplies a remind view for
        /// the focused item, Cancel otherwise, including when nothing is focused.
        /// </summary>
        protected virtual void StopRemindAni()
        {
            AnimationPlayer.EndActions action = AnimationPlayer.EndActions.Cancel;
            if (HasFocused() && curFocusItem?.itemView != null)
            {
                View remindView = itemBridge.GetRemindView(curFocusGroupIndex, curFocusItemIndex, curFocusItem.itemView);
                if(remindView != null)
                {
                    action = AnimationPlayer.EndActions.Discard;
                }
            }

            remindAni.Stop(action);
        }

        /// <summary>
        /// Empty hook that derived views can override; this class does nothing on select.
        /// </summary>
        protected virtual void PlaySelectAni(bool bSelected)
        {
            // do nothing
        }

        /// <summary>
        /// Empty counterpart of PlaySelectAni for derived views.
        /// </summary>
        protected virtual void StopSelectAni()
        {
            // do nothing
        }

        protected void OnListEvent(ListEventArgs e)
        {
            // Raises LinearEventHandlers with this list as sender; does nothing when there are no
            // subscribers.
            LinearEventHandlers?.Invoke(this, e);
        }

        /// <summary>
        /// Returns the item before the given one, crossing into the previous group's last item at a
        /// group start; returns null for invalid indices or the first item.
        /// </summary>
        protected Item GetPrevItem(int curGroupIndex, int curItemIndex)
        {
            Item prevItem = null;
            if (!IsItemIndexValid(curGroupIndex, curItemIndex))
            {
                return null;
            }
            if (IsFirst(curGroupIndex, curItemIndex))
            {
                return null;
            }
            Group group = GetGroup(curGroupIndex);
            if (curItemIndex > 0)
            {
                prevItem = group.GetItem(curItemIndex - 1);
            }
            else
            {
                // With a fix area, group 0 is never entered when stepping back: from (1,0) the
                // result is null, from (2,0) it is group 1's last item; without a fix area, group
                // 0 is reachable.
                if ((hasFixArea && curGroupIndex > 1) || (!hasFixArea && curGroupIndex > 0))
                {
                    prevItem = GetGroup(curGroupIndex - 1).LastItem;
                }
            }

            return prevItem;
        }

        /// <summary>
        /// Returns the item after the given one, crossing into the next group's first item after a
        /// group's last item; null for invalid indices or the last item.
        /// </summary>
        protected Item GetNextItem(int curGroupIndex, int curItemIndex)
        {
            Item nextItem = null;
            if (!IsItemIndexValid(curGroupIndex, curItemIndex))
            {
                return null;
            }
            if (IsLast(curGroupIndex, curItemIndex))
            {
                return null;
            }
            Group group = GetGroup(curGroupIndex);
            if (curItemIndex != group.LastItemIndex)
            {
                nextItem = group.GetItem(curItemIndex + 1);
            }
            else
            {
                // In the last group there is no next group, so nextItem stays null.
                if (curGroupIndex < groupList.Count - 1)
                {
                    nextItem = GetGroup(curGroupIndex + 1).FirstItem;
                }
            }

            return nextItem;
        }

        /// <summary>
        /// Items after the focused item in the same group are pushed by the focus enlargement while
        /// the list is not Idle; every other item, and every item in Idle, gets 0.
        /// </summary>
        protected float GetItemPositionOffset(Item item )
        {
            float offset = 0.0f;

            if (CurrentState != States.Idle)
            {
                if (curFocusGroupIndex == item.groupIndex && curFocusItemIndex < item.index)
                {
                    offset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
                }
            }

            return offset;
        }

        /// <summary>
        /// Returns how much the focused size exceeds the normal size, e.g. 200x100 to 240x120 gives
        /// 40x20; it is Size.Zero for invalid indices or a missing bridge, and 0x0 when either
        /// bridge size is null.
        /// </summary>
        protected Size GetEnlargeSize(int groupIndex, int itemIndex)
        {
            if (!IsGroupIndexValid(groupIndex) || !IsItemIndexValid(groupIndex, itemIndex))
            {
                TNLog.E($"[Name : {Name}] Invalid index : {groupIndex},{itemIndex}");
                return Size.Zero;
            }

            if (itemBridge == null)
            {
                TNLog.E($"[Name : {Name}] itemBridge = null");
                return Size.Zero;
            }

            Size normalSize = itemBridge.GetNormalSize(groupIndex, itemIndex);
            Size focusedSize = itemBridge.GetFocusedSize(groupIndex, itemIndex);

            float width = 0.0f;
            float height = 0.0f;
            if (normalSize != null && focusedSize != null)
            {
                width = focusedSize.Width - normalSize.Width;
                height = focusedSize.Height - normalSize.Height;
            }

            return new Size(width, height, 0.0f);
        }

        /// <summary>
        /// Returns the shove distance for neighbours of the given item, based on its width
        /// enlargement; it is 0 when shoving is disabled or the list is Idle.
        /// </summary>
        protected float GetPositionMoveOffset(int groupIndex, int itemIndex)
        {
            float offset = 0.0f;

            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                TNLog.I($"[Name : {Name}] Index is invalid");
                return offset;
            }

            Size size = GetEnlargeSize(groupIndex, itemIndex);
            if (isFlagShoveItemEnable && CurrentState != States.Idle && size != null)
            {
                float w = size.Width;
                if (CurrentState == States.Moving)
                {
                    // Example: a width enlargement of 40 with MoveOffset 10 gives 60 while Moving;
                    // with focusOffset 5 in other non-idle states it gives 30.
                    offset = w + 2 * MoveOffset;
                }
                else
                {
                    offset = w - 2 * focusOffset;
                }
            }

            return offset;
        }

        /// <summary>
        /// Decides direction only by index order, group first and then item; the same position
        /// counts as not left, and IsRTL is not consulted here.
        /// </summary>
        protected bool IsFocusToLeft(int fromGroupIndex, int fromItemIndex, int toGroupIndex, int toItemIndex)
        {
            bool toLeft = false;
            if (toGroupIndex == fromGroupIndex)
            {
                if (toItemIndex < fromItemIndex)
                {
                    toLeft = true;
                }
                else
                {
                    toLeft = false;
                }
            }
            else if (toGroupIndex < fromGroupIndex)
            {
                toLeft = true;
            }
            else
            {
                toLeft = false;
            }

            return toLeft;
        }

        /// <summary>
        /// Per-axis ratio of focused to normal size, used as the Scale of a focused item; it stays
        /// (1, 1, 1) when the bridge says no scaling or either size is null.
        /// </summary>
        protected Vector3 GetFocusScale(int groupIndex, int itemIndex)
        {
            Size normalSize = itemBridge.GetNormalSize(groupIndex, itemIndex);
            Size size = itemBridge.GetFocusedSize(groupIndex, itemIndex);
            float scaleValueX = 1.0f;
            float scaleValueY = 1.0f;
            if (itemBridge.IsNeedScale(groupIndex, itemIndex) && normalSize != null && size != null)
            {
                scaleValueX = size.Width / normalSize.Width;
                scaleValueY = size.Height / normalSize.Height;
            }

            return new Vector3(scaleValueX, scaleValueY, 1.0f);
        }

        /// <summary>
        /// Scaled items keep their normal size, so their ratio is selected/normal; resized items
        /// already have their focused size from ScaleItem, so theirs is selected/focused, e.g.
        /// focused 240 and selected 264 give 1.1.
        /// </summary>
        protected Vector3 GetSelectScale(int groupIndex, int itemIndex)
        {
            Size normalSize = itemBridge.GetNormalSize(groupIndex, itemIndex);
            Size selectedSize = itemBridge.GetSelectedSize(groupIndex, itemIndex);
            Size focusSize = itemBridge.GetFocusedSize(groupIndex, itemIndex);
            
            float scaleValueX = 1.0f;
            float scaleValueY = 1.0f;
            
            if (itemBridge.IsNeedScale(groupIndex, itemIndex) && normalSize != null && selectedSize != null)
            {
                scaleValueX = selectedSize.Width / normalSize.Width;
                scaleValueY = selectedSize.Height / normalSize.Height;
            }
            else if (!itemBridge.IsNeedScale(groupIndex, itemIndex) && focusSize != null && selectedSize != null)
            {
                scaleValueX = selectedSize.Width / focusSize.Width;
                scaleValueY = selectedSize.Height / focusSize.Height;
            }

            return new Vector3(scaleValueX, scaleValueY, 1.0f);
        }

        protected Group GetGroup(int groupIndex)
        {
            // Returns null for an index outside groupList; callers such as GetPrevItem rely on the
            // index having been validated first.
            if (!IsGroupIndexValid(groupIndex))
            {
                TNLog.I($"[Name : {Name}] Invalid group index");
                return null;
            }

            return groupList.ElementAt(groupIndex);
        }

        /// <summary>
        /// Null when either index is invalid; otherwise the group's own GetItem decides.
        /// </summary>
        protected Item GetItem(int groupIndex, int itemIndex)
        {
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                TNLog.I($"[Name : {Name}] Invalid index");
                return null;
            }

            Group group = GetGroup(groupIndex);
            return group?.GetItem(itemIndex);
        }

        /// <summary>
        /// Stops every animation kind whose bit is set in aniType, but only players that are
        /// currently Playing; the given action is passed to each.
        /// </summary>
        protected void StopAnimation(int aniType, Animation.EndActions action = Animation.EndActions.Cancel)
        {
            // The exact mask Animation|PressFeedback (0x0101) is widened to All, so that
            // combination stops every kind.
            if (aniType == (int)(AnimationType.Animation | AnimationType.PressFeedback))
            {
                aniType = (int)AnimationType.All;
            }

            if ((aniType & (int)AnimationType.Animation) != 0)
            {
                if (scrollAni != null && scrollAni.State == AnimationPlayer.States.Playing)
                {
                    scrollAni.Stop(action);
                }
            }

            // The Group bit stops the animations of every group and of every loaded item, skipping
            // null entries.
            if ((aniType & (int)AnimationType.Group) != 0)
            {
                foreach (Group group in groupList)
                {
                    group?.StopAllAni(action);
                }

                foreach (Item item in loadedItemSet)
                {
                    item?.StopAllAni(action);
                }
            }

            if ((aniType & (int)AnimationType.LeadFloating) != 0)
            {
                StopFloatingAni();
            }

            if ((aniType & (int)AnimationType.Remind) != 0)
            {
                if (remindAni != null && remindAni.State == AnimationPlayer.States.Playing)
                {
                    remindAni.Stop(action);
                }
            }

            // The RemindTimer bit stops jumpFocusAni; the remind timers themselves are stopped by
            // StopRemindTimer.
            if ((aniType & (int)AnimationType.RemindTimer) != 0)
            {
                if (jumpFocusAni != null && jumpFocusAni.State == AnimationPlayer.States.Playing)
                {
                    jumpFocusAni.Stop(action);
                }
            }

            if ((aniType & (int)AnimationType.ScrollbarOpacity) != 0)
            {
                if (scrollBarOpacityAni != null && scrollBarOpacityAni.State == AnimationPlayer.States.Playing)
                {
                    scrollBarOpacityAni.Stop(action);
                }
            }

            if ((aniType & (int)AnimationType.CancelMoving) != 0)
            {
                if (cancelMovingAni != null && cancelMovingAni.State == AnimationPlayer.States.Playing)
                {
                    cancelMovingAni.Stop(action);
                }
            }

            if ((aniType & (int)AnimationType.PressFeedback) != 0)
            {
                if (pressFeedbackAni != null && pressFeedbackAni.State == AnimationPlayer.States.Playing)
                {
                    pressFeedbackAni.Stop(action);
                }
            }
        }

        /// <summary>
        /// Restarts the remind countdown for the focused item; it does nothing while Moving, when
        /// animation or breathing is disabled, or when nothing has focus.
        /// </summary>
        protected void ResetRemindTimer()
        {
            TNLog.I($"[Name : {Name}]isAnimationEnable : {isAnimationEnable}  isBreathAniEnable : {isBreathAniEnable}");
            if (CurrentState == States.Moving || !isAnimationEnable || !isBreathAniEnable)
            {
                return;
            }

            if (!HasFocused())
            {
                TNLog.E($"[Name : {Name}] don't have focus, ignore!!");
                return;
            }

            // The timer is created lazily on first use, with remindTimerInterval and
            // OnReminderTimer as its tick handler.
            if (remindTimer == null)
            {
                remindTimer = new Timer(remindTimerInterval);
                remindTimer.Tick += OnReminderTimer;
            }

            // StopRemindTimer also stops loopRemindTimer, but only remindTimer is restarted here.
            StopRemindTimer();
            if (remindTimer != null)
            {
                remindTimer.Start();
            }
        }

        protected void StopRemindTimer()
        {
            if (remindTimer != null)
            {
                remindTimer.Stop();
            }

            if (loopRemindTimer != null)
            {
                loopRemindTimer.Stop();
            }
        }

        /// <summary>
        /// Static helper that stops a plain NUI Animation only while it is Playing; null is
        /// ignored.
        /// </summary>
        internal static void StopAnimation(Animation animation, Animation.EndActions action = Animation.EndActions.Cancel)
        {
            if (animation != null && animation.State == Animation.States.Playing)
            {
                animation.Stop(action);
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            // RTL direction and high-contrast mode are read from system properties once, when the
            // view is built.
            IsRTL = SystemProperty.Instance.UIDirection == UIDirection.RTL;
            IsHighContrast = SystemProperty.Instance.HighContrast;
            AppearAnimation = AppearAnimationType.FirstScreen;

            focusRangeWidth = 0.0f;
            // With focusRangeWidth 0 the scroll range spans the full width and height the view has
            // when this runs.
            scrollRange = new Rect(focusRangeWidth, 0.0f, base.SizeWidth - 2 * focusRangeWidth, base.SizeHeight);
            groupList = new List<Group>();

            // scrollArea clips its children to its bounds, and itemGroup inside it is the content
            // whose PositionX scrolls; both are anchored centre-left, so X 0 aligns their left
            // edges.
            scrollArea = new View();
            scrollArea.PositionUsesPivotPoint = true;
            scrollArea.ParentOrigin = ParentOrigin.CenterLeft;
            scrollArea.PivotPoint = PivotPoint.CenterLeft;
            scrollArea.ClippingMode = ClippingModeType.ClipToBoundingBox;
            this.Add(scrollArea);

            itemGroup = new View();
            itemGroup.PositionUsesPivotPoint = true;
            itemGroup.ParentOrigin = ParentOrigin.CenterLeft;
            itemGroup.PivotPoint = PivotPoint.CenterLeft;
            scrollArea.Add(itemGroup);
            // itemGroupRect keeps the logical scroll position and content size; the pan handler
            // updates it and then moves itemGroup to match.
            itemGroupRect = new Rect(0, 0, 0, 0);

            loadedItemSet = new HashSet<Item>();
            loadedItemsRange = new Range(-1, -1, -1, -1);
            recycledDividers = new List<View>();

            scrollBar = null;
            animationQueue = new Queue<Animation>();

            scrollAni = new AnimationPlayer(scrollAniDuration);
            scrollAni.Finished += OnScrollAniFinished;

            itemAni = new Animation(BASIC_DURATION);
            itemAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
            itemAni.Finished += OnItemAniFinished;

            // The bounce curve is chosen from hasFixArea at this point only.
            bounceAni = new AnimationPlayer(AnimatorType.PhysicsAnimator);
            bounceAni.DefaultAnimationCurve = hasFixArea ? AnimationCurve.MaterialFriction : AnimationCurve.MaterialDeceleration;
            bounceAni.Finished += OnBounceAniFinished;

            // The remind player's length is two breath-outs plus one interval plus one breath-in.
            remindAni = new AnimationPlayer(2 * remindBreathOutDuration + remindIntervalDuration + remindBreathInDuration);
            remindAni.Finished += OnRemindAniFinished;

            // The floating motion is split into a one-fifth lead-in and a looping four-fifths
            // part; for a duration of 2000 that is 400 and 1600.
            leadFloatingAni = new AnimationPlayer(floatingAniDuration / 5);
            leadFloatingAni.DefaultAnimationCurve = AnimationCurve.Airy;
            leadFloatingAni.Finished += OnLeadFloatingAniFinished;

            floatingAni = new AnimationPlayer(floatingAniDuration * 4 / 5 );
            floatingAni.Looping = true;
            floatingAni.Finished += OnFloatingAniFinished;

            scrollBarOpacityAni = new AnimationPlayer(scrollBarOpacityAniDuration);
            scrollBarOpacityAni.Finished += OnScrollBarOpacityAniFinished;

            jumpFocusAni = new AnimationPlayer(jumpFocusAniDuration);
            jumpFocusAni.DefaultAnimationCurve = AnimationCurve.Basic;
            jumpFocusAni.Finished += OnJumpFocusAniFinished;

            appearAnimation = new AnimationPlayer(AnimatorType.PhysicsAnimator);
            appearAnimation.Finished += OnAppearAnimationFinished;

            // Both appear players share OnAppearAnimationFinished.
            ambientAppearAnimation = new AnimationPlayer(1000, AnimatorType.NUIAnimator);
            ambientAppearAnimation.DefaultAnimationCurve = AnimationCurve.SinInOut;
            ambientAppearAnimation.Finished += OnAppearAnimationFinished;

            cancelMovingAni = new AnimationPlayer(cancelMovingAniDuration);
            cancelMovingAni.Finished += OnCancelMovingAniFinished;

            // pressFeedbackAni and indicatorAni are created without a Finished handler.
            pressFeedbackAni = new AnimationPlayer(584);
            pressFeedbackAni.DefaultAnimationCurve = AnimationCurve.Basic;

            indicatorAni = new AnimationPlayer(BASIC_DURATION);

            deleteAnimation = new AnimationPlayer(DELETE_DURATION);
            deleteAnimation.Finished += OnDeleteAnimationFinished;

            toHomeAnimation = new AnimationPlayer(TOHOME_DURATION);
            toHomeAnimation.Finished += OnToHomeAnimationFinished;

            parallaxAnimation = new AnimationPlayer(AnimatorType.NUIAnimator);
            parallaxAnimation.Finished += OnParallaxAnimationFinished;

            // Focus and previous-focus positions both start at group 0, item 0.
            curFocusGroupIndex = 0;
            curFocusItemIndex = 0;

            oldFocusGroupIndex = 0;
            oldFocusItemIndex = 0;

            pressCount = 0;
            isDisposed = false;

            jumpToItem = null;

            base.FocusGained += OnFocusGained;
            base.FocusLost += OnFocusLost;
            base.Relayout += OnListRelayout;
            base.UIDirectionChangedEvent += OnUIDirectionChangedEvent;

            // move item event
            panGestureDetector = new PanGestureDetector();
            // Pans are limited to horizontal and detected on itemGroup, so dragging the items
            // scrolls the list.
            panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
            panGestureDetector.Attach(itemGroup);
            panGestureDetector.Detected += OnPanGestureDetected;

            // item pressed event.
            itemTapDetector = new TapGestureDetector();
            itemTapDetector.Detected += OnItemTapGestureDetected;


            // viewItemMap maps item views back to their Item entries.
            viewItemMap = new Dictionary<View, Item>();
            InitRemindTimer(remindTimerInterval);
        }

        /// <summary>
        /// Started jumps any scroll animation to its final values and clears it; Continuing moves
        /// the content with the finger; Finished flings it and animates the rest.
        /// </summary>
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                // Stop ani
                if ( scrollAni.State == AnimationPlayer.States.Playing)
                {
                    scrollAni.Stop(AnimationPlayer.EndActions.StopFinal);
                }

                scrollAni.Clear();
            }
            else if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                // The content moves only when it is wider than the viewport, and X is clamped to
                // the range from (viewport - content) to 0; e.g. 1920 and 3000 give -1080..0, and
                // a drag from -20 by +50 is clamped to 0.
                if (itemGroupRect.W > scrollArea.SizeWidth)
                {
                    itemGroupRect.X += e.PanGesture.Displacement.X;
                    if ( itemGroupRect.X> EPSINON)
                    {
                        itemGroupRect.X = 0.0f;
                    }
                    else if(itemGroupRect.X < (scrollArea.SizeWidth - itemGroupRect.W))
                    {
                        itemGroupRect.X = scrollArea.SizeWidth - itemGroupRect.W;
                    }

                    if (!itemGroup.PositionX.Equals(itemGroupRect.X))
                    {
                        // Loaded items are updated for the new position before itemGroup is moved
                        // there.
                        UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y), false, true);
                        itemGroup.PositionX = itemGroupRect.X;
                    }
                }
            }
            else if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                Console.WriteLine($"===={ itemGroupRect.X }, { e.PanGesture.Velocity.X }");
                // No fling when the content fits inside the viewport.
                if (itemGroupRect.W - scrollArea.SizeWidth < 1e-06f)
                {
                    return;
                }

                // The fling target is the velocity times 300 from the current position, e.g. -2
                // moves 600 further left, then it is clamped like a drag.
                itemGroupRect.X += e.PanGesture.Velocity.X*300;
                if (itemGroupRect.X > EPSINON)
                {
                    itemGroupRect.X = 0.0f;
                }
                else if (itemGroupRect.X < (scrollArea.SizeWidth - itemGroupRect.W))
                {
                    itemGroupRect.X = scrollArea.SizeWidth - itemGroupRect.W;
                }

                bool play = false;
                if (!itemGroup.PositionX.Equals(itemGroupRect.X))
                {
                    // itemGroupRect already holds the target, so items are loaded for it while
                    // itemGroup animates there.
                    UpdateLoadedItems(new Position(itemGroupRect.X, itemGroupRect.Y), true, false);

                    scrollAni.AnimateTo(itemGroup, "PositionX", itemGroupRect.X, 0, 300, null);
                    play = true;
                }

                if (play)
                {
                    scrollAni.Play();
                }
            }
        }
    }
}
