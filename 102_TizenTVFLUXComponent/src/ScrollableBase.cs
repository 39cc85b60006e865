/*
 * Hosts a recycling, focus-aware list or grid of grouped items. Item data comes from a Bridge,
 * placement and scrolling are delegated to a ScrollableLayoutManager, and item views are reused
 * through Recycler, RecycledViewPool and ChildHelper. Keys enter through OnKey and
 * ProcessKeyEvent, then go to MoveFocus, or to MoveItem while in edit mode; the layout is asked to
 * find the next item, bring it on screen or play a bounce. OnChildFocusGained and OnChildFocusLost
 * keep itemManager.FocusedItem current, raise ListEvent and drive group-title motion, scroll bar
 * and reminder. Touch pans, scroll-bar drags, wheel events and mouse arrows are all turned into
 * layout scrolls or synthetic key moves.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Implements IFocusManageable so the focus algorithm can ask this list, through
    /// GetNextFocusableFluxView, which item should receive focus when focus enters from outside.
    /// </summary>
    internal class ScrollableBase : Component, IFocusManageable
    {
        /// <summary>
        /// Tick count of the last arrow key seen by CheckKeySkipIntervalTime, masked to a
        /// non-negative int; updated on every call, including calls that drop the key.
        /// </summary>
        private int previousKeyTime = 0;
        /// <summary>
        /// Name of the last arrow key seen by CheckKeySkipIntervalTime; only repeats of the same
        /// name inside the interval are dropped.
        /// </summary>
        private string previousKeyName = "";
        /// <summary>
        /// Minimum gap between two equal arrow keys, compared against Environment.TickCount
        /// differences; any value below 1 turns the filter off entirely.
        /// </summary>
        public double KeySkipIntervalTime { get; set; } = 0;
        /// <summary>
        /// Result of the most recent MoveFocus call. OnKey reads it during a speed-based long
        /// press: once a move fails it stops forcing keys through, so focus can leave the list.
        /// </summary>
        private bool ListFocusMovable = true;

        /// <summary>
        /// Bounce-back switch for keys that were converted from wheel events; BounceBackEnabled
        /// covers every other key, and MoveFocus checks whichever one matches the key.
        /// </summary>
        public bool WheelBounceBackEnabled { get; set; } = false;
        public bool PressFeedbackEnabled { get; set; } = false;
        public bool AutoFocusEnabled { get; set; } = false;
        public bool LongPressMotionEnabled { get; set; } = false;
        /// <summary>
        /// Gate for MoveItem(string): with it off, arrow keys in edit mode are not consumed. It
        /// also decides whether EditModeExit(false) rolls the layout back.
        /// </summary>
        public bool AutoEditModeEnabled { get; set; } = false;

        /// <summary>
        /// When true, entering edit mode subscribes to the window's touch intercept so a tap
        /// anywhere outside the arrows and the edited item commits and leaves edit mode.
        /// </summary>
        internal bool AutoTouchEditModeExit { get; set; } = true;
        internal bool GroupDividerEnabled { get; set; } = true;
        internal bool ItemDividerEnabled { get; set; } = false;
        internal ListPresetBase Preset { get; set; } = null;
        internal bool ScrollBarEnabled { get; set; } = true;
        internal bool PageBasedScrollBarEnabled { get; set; } = false;
        /// <summary>
        /// The EditModeEnabled setter throws when edit mode is requested while this is true.
        /// </summary>
        internal bool LoopEnabled { get; set; } = false;
        internal bool BounceBackWithFocusMovementEnabled { get; set; } = false;
        /// <summary>
        /// Copied into the layout by SetLayoutScrollType during SetLayoutManager, so it has to be
        /// set before the layout is attached to take effect there.
        /// </summary>
        internal bool FixedFocusScrollEnabled { get; set; } = false;

        /// <summary>
        /// Window whose InterceptTouchEvent is subscribed while in edit mode; cleared in MovingExit
        /// and Dispose after the handler is removed.
        /// </summary>
        private Window currentWindow;
        /// <summary>
        /// Floating group title kept at the top of the list; it exists only while
        /// SubtitleMotionType is "PushKeep" and the layout supports attached titles.
        /// </summary>
        internal AttachTitle AttachedTitle;
        private Bridge bridge;
        private ScrollableLayoutManager layout;
        private Recycler recycler;
        private RecycledViewPool recyclerPool;
        private ChildHelper childHelper;

        /// <summary>
        /// Settings and runtime state shared with the layout (padding, gaps, focus index,
        /// long-press and editing flags). Measurements are held in pixels; the public properties
        /// convert from units.
        /// </summary>
        private ScrollableInfo info = new ScrollableInfo();
        /// <summary>
        /// Owns FocusedItem and item lookup by group and index; built in the constructor from the
        /// helpers it needs, and set to null in Dispose.
        /// </summary>
        private ScrollableBaseInternal.ItemManager itemManager;
        private ScrollableBaseInternal.ScrollBarManager scrollBarManager = new ScrollableBaseInternal.ScrollBarManager();

        /// <summary>
        /// True between a FocusMoveIn event and the matching FocusMoveOut, so each entry into the
        /// list is reported once and each exit at most once.
        /// </summary>
        private bool isListFocused = false;
        /// <summary>
        /// One-shot request: the next real focus loss marks the item Selected instead of pushing it
        /// back; OnChildFocusGained always clears it again.
        /// </summary>
        private bool stateSelectEnabled = false;
        private bool editModeEnabled = false;
        /// <summary>
        /// Drives speed-based long-press movement: each tick processes one synthetic key and, if
        /// that move was consumed, a fresh timer is created for the next step.
        /// </summary>
        private Timer repeatKeyTimer;

        /// <summary>
        /// Reminder motion played on the focused item after focus settles or an action ends;
        /// stopped when focus leaves or edit mode starts.
        /// </summary>
        private ScrollableBaseInternal.RemindAnimaion remindAnimaion = new ScrollableBaseInternal.RemindAnimaion();
        private ScrollableBaseInternal.GroupTitleAnimation groupTitleAnimation = new ScrollableBaseInternal.GroupTitleAnimation();
        /// <summary>
        /// Tracks whether focus is about to leave the list and in which key direction; MoveFocus
        /// and OnInstanceFocusChanged set it, OnChildFocusLost acts on it.
        /// </summary>
        private ScrollableBaseInternal.FocusInfo focusInfo = new ScrollableBaseInternal.FocusInfo();
        /// <summary>
        /// Created lazily on the first use of edit mode, since it needs Preset and the layout
        /// orientation to build the arrow views.
        /// </summary>
        private ScrollableBaseInternal.ArrowManager arrowManager = null;

        /// <summary>
        /// Item that last lost focus. RestoreFocus returns to it, and the Selected state it may
        /// carry is cleared when focus comes back or StateSelectEnabled is turned off.
        /// </summary>
        private ScrollableItem storedFocusItem = null;
        private EventHandler<ItemClickEventArgs> clickEventHandlers;
        private EventHandler<ListEventArgs> listEventHandlers;

        /// <summary>
        /// Attached in SetLayoutManager with a single direction matching the layout; detached while
        /// editing so drags do not scroll.
        /// </summary>
        private PanGestureDetector panGestureDetector;
        /// <summary>
        /// Screen point where the current pan began; later compared with the current point to tell
        /// drag direction for the scroll bar and focus hint.
        /// </summary>
        private Vector2 startScreenPosition;
        /// <summary>
        /// Start, minimum and maximum X of the dragged item in GestureEditHandler; the range keeps
        /// the item within the list width plus its start and end margins.
        /// </summary>
        private float startItemPosition;
        private float minItemPosition;
        private float maxItemPosition;

        /// <summary>
        /// Repeats one-step item moves while a dragged item is held at a list edge; created on
        /// first need and destroyed in Dispose.
        /// </summary>
        private Timer dragHoldTimer;

        /// <summary>
        /// Sibling item the dragged item currently overlaps; it is dimmed while overlapped and
        /// restored to original opacity when left or swapped.
        /// </summary>
        private ScrollableItem dragEnterItem = null;
        private ScrollableInfo.SideType dragToSide = ScrollableInfo.SideType.NONE;
        /// <summary>
        /// Ids of UITaskManager tasks queued by scroll-bar dragging; earlier ones are removed
        /// before a new one is added, so only the latest drag value is applied.
        /// </summary>
        private List<uint> taskList = new List<uint>();
        /// <summary>
        /// True while the scroll-bar thumb is being dragged; passed to RemoveAndRecycleScraps in
        /// UpdateLayout so scrapped views are recycled during the drag.
        /// </summary>
        private bool forceRecycle = false;

        /// <summary>
        /// Arrow key name derived from the first wheel event of a burst; fed to the window as a key
        /// press from the idle callback.
        /// </summary>
        private string wheelCoventPressedKeyName;
        private bool enableWheelScroll = false;
        private Delegate WheelEventDelegate;
        /// <summary>
        /// Set while the idle callback is queued, so a burst of wheel events adds it only once.
        /// </summary>
        private bool wheelEventAddIdler = false;
        /// <summary>
        /// Wheel events seen since the last idle callback ran; only the first of a burst is
        /// converted, the rest return false.
        /// </summary>
        private int wheelEventCount = 0;

        /// <summary>
        /// Ensures ShowMouseArrow runs once per hover session; HideMouseArrow clears it so the next
        /// hover shows the arrow again.
        /// </summary>
        private bool isMouseHoverStartedOrMotionHandled = false;
        /// <summary>
        /// Marks a scroll started by a mouse-arrow page move or a flick, so TouchScrollFinish
        /// refreshes the arrows' disabled state once that scroll ends.
        /// </summary>
        private bool isScrollAniByMouse = false;
        Timer mouseArrowLongPressTimer;
        MouseArrowItemType mouseArrowItemTypeForLongPress;
        /// <summary>
        /// Interval, in milliseconds per the NUI Timer, between repeated focus moves while a mouse
        /// arrow is held down.
        /// </summary>
        static readonly uint MOUSE_ARROW_LONG_PRESS_TIMER_DURATION = 80;

        public ScrollableBase()
        {
            // The pool is created first because the Recycler is handed it right away, and
            // ItemManager needs all three helpers.
            recyclerPool = new RecycledViewPool(this);
            recycler = new Recycler(this);
            recycler.SetRecycledViewPool(recyclerPool);
            childHelper = new ChildHelper(this);
            itemManager = new ScrollableBaseInternal.ItemManager(childHelper, recycler, recyclerPool);

            VisibilityChanged += new EventHandler<VisibilityChangedEventArgs>(OnVisibilityChanged);
            // Subscribes to the process-wide RepeatKeyManager; Dispose removes this handler, so
            // explicit disposal is required to detach the list from the singleton.
            RepeatKeyManager.Instance.RepeatKeyEvent += OnRepeatKeyEvent;

            EnablePropagateState = false;
            // Overrides the property initializer, so long-press motion is on by default for every
            // instance.
            LongPressMotionEnabled = true;
        }

        #region public

        /// <summary>
        /// Attaches the data source. A null bridge is ignored. Divider flags are copied to the
        /// bridge only at this moment, so changing ItemDividerEnabled or GroupDividerEnabled later
        /// does not reach it.
        /// </summary>
        public void SetBridge(Bridge bridge)
        {
            if (bridge == null)
                return;

            this.bridge = bridge;

            this.bridge.ItemEvent += OnItemEvent;
            this.bridge.ItemDividerEnabled = ItemDividerEnabled;
            this.bridge.GroupDividerEnabled = GroupDividerEnabled;

            // "PushKeep" is downgraded to "Push" when there is more than one group, the layout
            // scrolls horizontally and fixed focus is off; otherwise the attached title is
            // created, which requires the layout to be set first.
            if (info.SubtitleMotionType == "PushKeep")
            {
                if (bridge.GetGroupCount() > 1 && layout?.CanScrollHorizontally()==true && !FixedFocusScrollEnabled)
                {
                    SubtitleMotionType = "Push";
                }
                else CheckAndCreateAttachedTitle();
            }
        }

        public Bridge GetBridge()
        {
            return bridge;
        }

        /// <summary>
        /// Always scrolls to the item and gives it focus, whether or not the list currently holds
        /// focus.
        /// </summary>
        public void SetFocusTo(int groupIndex, int itemIndex)
        {
            ScrollTo(groupIndex, itemIndex, true, true);
        }

        /// <summary>
        /// Moves focus along with the scroll only when the list already holds focus, and records a
        /// pending focus index only when fixed-focus scrolling is also on.
        /// </summary>
        public void ScrollTo(int groupIndex, int itemIndex)
        {
            ScrollTo(groupIndex, itemIndex, IsFocused, IsFocused && FixedFocusScrollEnabled);
        }

        /// <summary>
        /// Moves one page and returns true if a scroll was requested. Forward: a partly visible
        /// last item is brought to the start side; otherwise the next item, or the first item of
        /// the next group, is. Returns false at the end of the data or without a layout.
        /// </summary>
        public bool PageMove(bool next)
        {
            if (layout == null)
            {
                return false;
            }

            if (next)
            {
                ScrollableItem visibleItem = layout.FindLastVisibleItem();
                if (visibleItem == null)
                {
                    return false;
                }

                // Example: items 0..9 in one group with item 5 cut off at the end; 5 is placed at
                // the start side. If 5 were fully visible, item 6 would be placed there instead.
                ScrollableItem completeVisibleItem = layout.FindLastCompleteVisibleItem();
                if (completeVisibleItem != visibleItem)
                {
                    ShowItemOnSide(visibleItem.GroupIndex, visibleItem.ItemIndex, true);
                    return true;
                }
                else if (visibleItem.ItemIndex < (bridge.GetItemCount(visibleItem.GroupIndex) - 1))
                {
                    ShowItemOnSide(visibleItem.GroupIndex, visibleItem.ItemIndex + 1, true);
                    return true;
                }
                else if (visibleItem.GroupIndex < (bridge.GetGroupCount() - 1))
                {
                    ShowItemOnSide(visibleItem.GroupIndex + 1, 0, true);
                    return true;
                }
            }
            else
            {
                // Backward mirrors forward but aligns to the end side, and bases every target on
                // the first completely visible item.
                ScrollableItem visibleItem = layout.FindFirstVisibleItem();
                ScrollableItem completeVisibleItem = layout.FindFirstCompleteVisibleItem();

                if (completeVisibleItem == null)
                {
                    return false;
                }

                if (completeVisibleItem != visibleItem)
                {
                    // The first visible item is cut off, so the first complete one is moved to the
                    // end side, which pages back by almost a full viewport.
                    ShowItemOnSide(completeVisibleItem.GroupIndex, completeVisibleItem.ItemIndex, false);
                    return true;
                }
                else if (visibleItem?.ItemIndex > 0)
                {
                    ShowItemOnSide(completeVisibleItem.GroupIndex, completeVisibleItem.ItemIndex - 1, false);
                    return true;
                }
                else if (visibleItem?.GroupIndex > 0)
                {
                    // At the start of a group the last item of the previous group is used: with 4
                    // items in group 1 and first item (2,0), the target is (1,3).
                    ShowItemOnSide(completeVisibleItem.GroupIndex - 1, bridge.GetItemCount(completeVisibleItem.GroupIndex - 1) - 1, false);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports the focused item's indices only when its view really holds focus; otherwise both
        /// are set to -1, so an item that kept FocusedItem without focus is not reported.
        /// </summary>
        public void GetFocusItemIndex(ref int groupIndex, ref int itemIndex)
        {
            FluxLogger.Fatal("[{0}][{1}] itemManager.FocusedItem:{2} IsFocused: {3} {4},{5}",
                ID,
                Name,
                itemManager.FocusedItem?.ItemView?.Name,
                Convert.ToInt32(itemManager.FocusedItem?.ItemView?.HasFocus()),
                itemManager.FocusedItem?.GroupIndex ?? -1,
                itemManager.FocusedItem?.ItemIndex ?? -1);

            // Checks HasFocus as well, because FocusedItem can still point at an item after focus
            // moved elsewhere without a pending loss.
            if (itemManager.FocusedItem != null && itemManager.FocusedItem.ItemView != null
                && itemManager.FocusedItem.ItemView.HasFocus())
            {
                groupIndex = itemManager.FocusedItem.GroupIndex;
                itemIndex = itemManager.FocusedItem.ItemIndex;
            }
            else
            {
                groupIndex = -1;
                itemIndex = -1;
            }
        }

        /// <summary>
        /// Needs the layout to be set; the list width and orientation are passed so the item
        /// manager can work out the offset for the current direction.
        /// </summary>
        public int GetItemOffset(int groupIndex, int itemIndex)
        {
            return itemManager.GetItemOffset(groupIndex, itemIndex, layout.CanScrollHorizontally(), layout.UIDirection, (int)SizeWidth);
        }

        /// <summary>
        /// Leaves both ref arguments untouched when the component is not inside any loaded item, so
        /// callers must preset them to a value they can recognize.
        /// </summary>
        public void GetChildIndex(Component child, ref int groupIndex, ref int itemIndex)
        {
            ScrollableItem scrollableItem = childHelper.FindContainingItem(child);
            if (scrollableItem != null)
            {
                groupIndex = scrollableItem.GroupIndex;
                itemIndex = scrollableItem.ItemIndex;
            }
        }

        /// <summary>
        /// Adds the item's local position to the list's screen position; for example, list at
        /// (100,50) and item at (300,0) gives (400,50). Returns (0,0) when the item view is not
        /// loaded.
        /// </summary>
        public Vector2 GetItemScreenPosition(int groupIndex, int itemIndex)
        {
            Vector2 itemScreenPosition = new Vector2(0, 0);
            Component item = GetLoadedItemView(groupIndex, itemIndex);
            if (item != null)
            {
                itemScreenPosition.X = ScreenPosition.X + item.PositionX;
                itemScreenPosition.Y = ScreenPosition.Y + item.PositionY;
            }
            return itemScreenPosition;
        }
        #endregion

        /// <summary>
        /// Lays out children and refreshes decorations. It does nothing until a bridge and a layout
        /// are set and both dimensions are non-zero.
        /// </summary>
        public override void UpdateLayout()
        {
            if (bridge == null || layout == null || SizeWidth.Equals(0) || SizeHeight.Equals(0))
            {
                FluxLogger.Info("[{0}] bridge:{1} layout: {2} SizeWidth: {3} SizeHeight: {4}",
                                ID,
                                bridge == null ? null : "Bridge",
                                layout == null ? null : "ScrollableLayoutManager",
                                (int)SizeWidth,
                                (int)SizeHeight);
                return;
            }
            // The layout gets the current direction before laying out, so RTL changes take effect
            // on this pass.
            layout.UIDirection = UIDirection;
            FluxLogger.Info("[{0}][{1}] UpdateLayout, UIDirection:{2}", ID, Name, UIDirection);

            base.UpdateLayout();

            // A clone is stored so info does not share the view's own Size2D object.
            info.Size2D = (Size2D)Size2D.Clone();

            // Running title animations are finished and old positions cleared before the layout
            // places children, so no animation works from stale coordinates.
            groupTitleAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            itemManager.ClearOldPositions();

            layout.OnLayoutChildren(recycler);
            // Scraps left over from the pass are recycled afterwards; forceRecycle is true only
            // while the scroll bar is being dragged.
            childHelper.RemoveAndRecycleScraps(recycler, forceRecycle);
            if (AttachedTitle != null && AttachedTitle.TitleView != null)
            {
                AttachedTitle.TitleView.UpdateLayout();
            }

            UpdateScrollShadow();

            // NeedMouseArrow depends on which items are fully visible, so it is checked after the
            // new layout.
            if (NeedMouseArrow())
            {
                MouseArrow.Instance.UpdateLayout();
            }

            FluxLogger.Info("[{0}][{1}]  ------- End --------------", ID, Name);
        }

        /// <summary>
        /// Moves the focused item one step in the key direction while in edit mode. Returns true
        /// whenever AutoEditModeEnabled is set, even when nothing moved, so arrow keys are always
        /// consumed in edit mode.
        /// </summary>
        private bool MoveItem(string keyPressedName)
        {
            if (!AutoEditModeEnabled)
                return false;

            if (itemManager.FocusedItem != null)
            {
                // Captured before the layout moves the item, so the ItemMoved event reports the
                // original index as the source.
                int fromIndex = itemManager.FocusedItem.ItemIndex;
                if (layout.MoveItem(itemManager.FocusedItem, keyPressedName, recycler, arrowManager))
                {
                    // ItemMoved param layout is [group, from, group, to]; the target comes from
                    // arrowManager.editToItemIndex as left by the layout move.
                    ListEventArgs args = new ListEventArgs
                    {
                        EventType = ScrollableBase.ListEventType.ItemMoved,
                        param = new int[] { itemManager.FocusedItem.GroupIndex, fromIndex, itemManager.FocusedItem.GroupIndex, arrowManager.editToItemIndex },
                        data = new object[] { itemManager.FocusedItem.ItemView, null }
                    };
                    listEventHandlers?.Invoke(this, args);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when the key was consumed by moving focus or scrolling inside the list.
        /// False means the key should move focus out of the list, and focusInfo records that
        /// pending loss.
        /// </summary>
        private bool MoveFocus(Key key)
        {
            View currentfocused = FocusManager.Instance.GetCurrentFocusView();
            if (currentfocused == null)
            {
                FluxLogger.Fatal("[{0}][{1}] Exception case !!! currentfocused cann't be null", ID, Name);
                return false;
            }

            ScrollableItem newFocusedItem = null;
            // With AutoFocusEnabled the generic focus algorithm picks the next view, which may be
            // a sub-view inside an item rather than the item view itself.
            if (AutoFocusEnabled)
            {
                var targetKey = key.KeyPressedName;
                // Wheel-derived keys are mapped to their vertical names before turning them into a
                // focus direction.
                if (TVKeyExtension.IsWheelEvent(key))
                {
                    targetKey = TVKeyExtension.KeyPressedNameInVerticalDirection(key);
                }
                var direction = ScrollableUtil.GetFocusDirection(targetKey);
                View nextFocusable = AutoFocusAlgorithm.Instance.FindNextFocusableView(this, currentfocused, direction);

                FluxLogger.Fatal("[{0}][{1}] ----------->>> CurrentFocused:{2} {3}  nextFocused:{4} {5}, direction {6}",
                                 ID, Name, currentfocused.ID, currentfocused.Name, nextFocusable?.ID ?? 0, nextFocusable?.Name, direction);

                newFocusedItem = childHelper.FindContainingItem(nextFocusable as Component);
                // When the target is a sub-view of an item, FocusedItem is set directly and the
                // item is scrolled on screen before focus goes to the sub-view. When the target is
                // the item view itself, the shared path below sets focus.
                if (newFocusedItem != null && nextFocusable != newFocusedItem.ItemView)
                {
                    itemManager.FocusedItem = newFocusedItem;
                    layout.RequestChildOnScreen(this, newFocusedItem, recycler);
                    FocusManager.Instance.SetCurrentFocusView(nextFocusable);
                    return true;
                }
            }
            else
            {
                // Without AutoFocusEnabled the layout chooses the next item from the focused item
                // and the key; null means no item in that direction.
                newFocusedItem = layout.FindNextFocusableItem(itemManager.FocusedItem, key);
                if (currentfocused != null)
                {
                    FluxLogger.Fatal("[{0}][{1}] ----------->>> CurrentFocused:{2} {3}  nextFocusItem:{4} {5}",
                                     ID, Name, currentfocused.ID, currentfocused.Name, newFocusedItem?.ItemView?.ID ?? 0, newFocusedItem?.ItemView?.Name);
                }
            }

            if (newFocusedItem != null)
            {
                FocusManager.Instance.SetCurrentFocusView(newFocusedItem.ItemView);
                return true;
            }
            else
            {
                // No next item: the reminder motion restarts, then the layout tries to bring in an
                // item beyond the viewport in the key direction.
                StartReminderMotion();

                ScrollableItem targetItem = layout.OnFocusSearchFailed(currentfocused as Component, key, recycler);
                FluxLogger.Info("[{0}][{1}]----------->>> item:{2} {3} BounceBackEnabled: {4} WheelBounceBackEnabled: {5}",
                                ID, Name,
                                targetItem?.ItemView?.ID ?? 0,
                                targetItem?.ItemView?.Name,
                                Convert.ToInt32(BounceBackEnabled),
                                Convert.ToInt32(WheelBounceBackEnabled));

                // A group title reached with Right while bounce is off is not scrolled to; the key
                // is released and pending focus loss recorded.
                if (targetItem != null && targetItem.ItemType == ScrollableItem.Type.TYPE_GROUP_TITLE && !BounceBackEnabled)
                {
                    if (key.KeyPressedName == "Right")
                    {
                        FluxLogger.Fatal("This is the work-around solution for New Home(RtL). If you met this log, please let component team know");
                        focusInfo.UpdateFocusInfo(true, 1);
                        return false;
                    }
                }
                // True only when there was a target and the layout actually scrolled it on screen;
                // in that case the key is consumed.
                var result = targetItem != null && layout.RequestChildOnScreen(this, targetItem, recycler);

                // if no scroll happened and long press timer still running then consume key
                if (!result)
                {
                    // Set when the long-press branch below relaid the list, so the bounce motion
                    // is skipped for that key.
                    bool isMotionHapened = false;
                    // The first failed move during a key long press switches on long-press mode
                    // once; later failures skip this because LongPressMode is already set.
                    if (LongPressMotionEnabled && RepeatKeyManager.Instance.LongPressedForScrollBase)
                    {
                        if (!info.LongPressMode)
                        {
                            info.LongPressMode = true;

                            var item = itemManager.FocusedItem?.ItemView;
                            if (item != null)
                            {
                                // If the focused item's laid-out rect is wider than its view, the
                                // layout is redone under long-press mode and no bounce is played
                                // on this key.
                                if (itemManager.FocusedItem.Rect.Width > (item.SizeWidth))
                                {
                                    UpdateLayout();
                                    isMotionHapened = true;
                                }
                            }

                            LongPressStart();
                            UpdateGroupTitle(itemManager.FocusedItem, null);
                        }
                    }
                    // Vertical layouts map the key by its vertical name, which also covers wheel
                    // keys; horizontal layouts use the key name as it is.
                    var direction = ScrollableUtil.GetFocusDirection(layout.CanScrollVertically() ? TVKeyExtension.KeyPressedNameInVerticalDirection(key) : key.KeyPressedName);
                    // Bounce applies when the matching flag for a wheel or non-wheel key is set,
                    // the list can still scroll that way, and focus is not about to leave to a
                    // view outside the list.
                    bool toBounceBack = ((BounceBackEnabled && !TVKeyExtension.IsWheelEvent(key)) || (WheelBounceBackEnabled && TVKeyExtension.IsWheelEvent(key)))
                                    && ScrollableUtil.IsScrollable(layout, direction) && !VerifyFocusMoveOutOfList(currentfocused, direction);

                    if (toBounceBack)
                    {
                        if (!isMotionHapened)
                            layout.PlayBounceBackMotion(direction);
                        return true;
                    }

                    // The key is released so focus can leave; the direction is recorded so the
                    // focus-loss handling knows a real exit is pending.
                    focusInfo.UpdateFocusInfo(true, (int)direction);
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Marks every loaded view or folder item as long-pressed; items loaded after this call are
        /// not touched here.
        /// </summary>
        private void LongPressStart()
        {
            FluxLogger.Info("[{0}][{1}]", ID, Name);

            // Start long pressed motion
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem item = childHelper.GetChildAt(i);
                if (item != null && item.IsViewOrFolder)
                {
                    if (item.ItemView != null)
                    {
                        item.ItemView.LongPressed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the long-pressed flag on every loaded view or folder item, undoing
        /// LongPressStart.
        /// </summary>
        private void LongPressEnd()
        {
            FluxLogger.Info("[{0}][{1}]", ID, Name);

            // Stop long pressed motion
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem item = childHelper.GetChildAt(i);
                if (item != null && item.IsViewOrFolder)
                {
                    if (item.ItemView != null)
                    {
                        item.ItemView.LongPressed = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when BounceBackWithFocusMovementEnabled is set and the next focusable view
        /// in the direction lies outside this list's item views; the caller then skips the bounce
        /// so focus can leave.
        /// </summary>
        private bool VerifyFocusMoveOutOfList(View currentfocused, View.FocusDirection direction)
        {
            if (!BounceBackWithFocusMovementEnabled)
                return false;

            // if newfocus item is in this list, not allow to bounceback
            View nextfocus = AutoFocusAlgorithm.Instance.GetNextFocusableView(currentfocused, null, direction);
            var nextFocusItem = childHelper.FindContainingItem(nextfocus as Component);

            FluxLogger.Debug("[{0}][{1}] current {2}:{3}", ID, Name, currentfocused.GetType()?.Name, currentfocused.Name);
            FluxLogger.Debug("nextFocused:{0} {1}, nextFocusItem.ItemView:{2} {3}", nextfocus?.GetType()?.Name, nextfocus?.Name, nextFocusItem?.ItemView?.GetTypeName(), nextFocusItem?.ItemView?.Name);
            // A next view that is not an item view of this list counts as outside, including a
            // view that FindContainingItem does not map to any item.
            if (nextfocus != null && nextfocus != nextFocusItem?.ItemView)
            {
                FluxLogger.Debug("[{0}][{1}] current :{2}:{3}, nextFocused:{4} {5}", ID, Name, currentfocused.GetType()?.Name, currentfocused.Name, nextfocus?.GetTypeName(), nextfocus?.Name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false to drop a key. Example with interval 100: Down at 1000, Down again at
        /// 1060, the gap of 60 is under 100 with the same name, so it is dropped. Left at 1060
        /// after Down would pass.
        /// </summary>
        private bool CheckKeySkipIntervalTime(Key key)
        {
            if (KeySkipIntervalTime < 1)
            {
                return true;
            }

            bool defaultThreshold = true;
            // Masking with int.MaxValue keeps the tick value non-negative; after a wrap the
            // absolute difference is large, so that key passes.
            int keyEvent_time = Environment.TickCount & int.MaxValue;
            int time_diff = Math.Abs(keyEvent_time - previousKeyTime);

            if (time_diff < KeySkipIntervalTime && previousKeyName.Equals(key.KeyPressedName))
            {
                FluxLogger.Debug("[{0}][{1}] skip keyDropTime:{2}, delta: {3}, key {4} -> {5}", ID, Name, KeySkipIntervalTime, time_diff, previousKeyName, key.KeyPressedName);
                defaultThreshold = false;
            }

            // Time and name are stored even for dropped keys, so a held key keeps being dropped as
            // long as each gap stays under the interval.
            previousKeyTime = keyEvent_time;
            previousKeyName = key.KeyPressedName;
            return defaultThreshold;
        }

        private void DisposeRepeatTimer()
        {
            if (repeatKeyTimer != null)
            {
                repeatKeyTimer.Stop();
                // The handler is removed before the reference is cleared so the stopped timer
                // holds no link back to this list.
                repeatKeyTimer.Tick -= OnRepeatKeyTimeTick;
                repeatKeyTimer = null;
            }
        }

        /// <summary>
        /// One step of speed-based long-press movement: a synthetic Down key with the name held in
        /// RepeatKeyManager is processed, and if it was consumed a new timer is started at the
        /// layout's repeat interval.
        /// </summary>
        private void StartLongPressMoveFocus()
        {
            FluxLogger.Info("[{0}][{1}] StartLongPressMoveFocus by Timer", ID, Name);
            if (layout == null)
                return;

            Key lastKey = new Key();
            lastKey.State = Key.StateType.Down;
            lastKey.KeyPressedName = RepeatKeyManager.Instance.KeyPressedName;

            // If the key is not consumed (end of list or focus leaving), no new timer is created
            // and the chain ends.
            if (ProcessKeyEvent(lastKey))
            {
                DisposeRepeatTimer();
                repeatKeyTimer = new Timer((uint)layout.LayoutRepeatKeyInterval);
                repeatKeyTimer.Tick += OnRepeatKeyTimeTick;
                repeatKeyTimer.Start();
            }
        }

        /// <summary>
        /// Returning false stops this timer after one tick; StartLongPressMoveFocus creates a fresh
        /// timer for the next step.
        /// </summary>
        bool OnRepeatKeyTimeTick(object source, Timer.TickEventArgs e)
        {
            StartLongPressMoveFocus();
            return false;
        }

        /// <summary>
        /// Runs from the idle callback. It feeds a Down and then an Up key with the converted name
        /// into the window, so the wheel step goes through the normal OnKey path, and then accepts
        /// the next burst.
        /// </summary>
        private void WheelConvertToKeyEvent()
        {
            wheelEventAddIdler = false;
            Key key = new Key { KeyPressedName = wheelCoventPressedKeyName };

            key.State = Key.StateType.Down;
            Window.Instance.FeedKey(key);
            key.State = Key.StateType.Up;
            Window.Instance.FeedKey(key);
            wheelEventCount = 0;
        }

        /// <summary>
        /// Converts only the first wheel event of a burst. Example: three events arrive before idle
        /// runs; the first schedules one key press, the other two return false, and the count is
        /// reset once the key has been fed.
        /// </summary>
        private bool OnWheelEvent(object source, View.WheelEventArgs e)
        {
            wheelEventCount++;
            if (wheelEventCount > 1)
            {
                return false;
            }
            // The wheel maps to left/right names in a horizontal layout and to up/down names
            // otherwise.
            if (layout.CanScrollHorizontally())
            {
                wheelCoventPressedKeyName = GestureDetector.Instance.ConvertWheelEventToHorizontal(e);
            }
            else
            {
                wheelCoventPressedKeyName = GestureDetector.Instance.ConvertWheelEventToVertical(e);
            }

            // No direction could be derived from the wheel event. The count is reset, so the
            // next wheel event is handled again.
            if (wheelCoventPressedKeyName == null)
            {
                wheelEventCount = 0;
                return false;
            }

            // The idle callback is added only when the running application is a FluxApplication;
            // the delegate is created once and reused.
            var currentApplication = Tizen.Applications.Application.Current as FluxApplication;
            if (currentApplication != null)
            {
                if (WheelEventDelegate == null)
                {
                    WheelEventDelegate = new IdleCallbackFunctionDelegate(WheelConvertToKeyEvent);
                }
                if (!wheelEventAddIdler)
                {
                    currentApplication.AddIdle(WheelEventDelegate);
                    wheelEventAddIdler = true;
                }
            }
            return true;
        }

        private delegate void IdleCallbackFunctionDelegate();
        /// <summary>
        /// Handles only Down keys and only once a layout is set; any key hides the mouse arrow
        /// because the user has switched to key input.
        /// </summary>
        public override bool OnKey(Key key)
        {
            FluxLogger.Info("[{0}][{1}], {2}, {3}", ID, Name, key.KeyPressedName, key.State);

            if (layout == null || key.State != Key.StateType.Down)
            {
                return false;
            }

            HideMouseArrow();

            var direction = ScrollableUtil.GetFocusDirection(key.KeyPressedName);

            // During a speed-based key long press, the repeat timer paces the movement: while it
            // runs, keys are consumed without moving; when it is not running, the key is processed
            // directly.
            if (SpeedBasedLongPressEnabled && RepeatKeyManager.Instance.LongPressed && !TVKeyExtension.IsWheelEvent(key))
            {
                FluxLogger.Info("[{0}][{1}] ListFocusMovable:{2}", ID, Name, Convert.ToInt32(ListFocusMovable));
                if (ListFocusMovable && ScrollableUtil.IsScrollable(layout, direction))
                {
                    if (repeatKeyTimer == null || !repeatKeyTimer.IsRunning())
                    {
                        FluxLogger.Info("[{0}][{1}] Process Key Event by force:{2}", ID, Name, Convert.ToInt32(ListFocusMovable));
                        return ProcessKeyEvent(key);
                    }
                    return true;
                }
            }

            // All other cases, including wheel keys and normal presses, go straight to
            // ProcessKeyEvent.
            return ProcessKeyEvent(key);
        }

        /// <summary>
        /// Handles the four arrow names only and returns false for anything else. The order is skip
        /// filter, focus-info reset, direction check, edit-mode item move, and then a focus move.
        /// </summary>
        public bool ProcessKeyEvent(Key key)
        {
            switch (key.KeyPressedName)
            {
                case "Left":
                case "Right":
                case "Up":
                case "Down":
                    {
                        // A dropped repeat is still reported as consumed, so it cannot move focus
                        // out of the list.
                        if (!CheckKeySkipIntervalTime(key))
                            return true;

                        focusInfo.Reset();

                        if (!TVKeyExtension.IsWheelEvent(key))
                        {
                            var direction = ScrollableUtil.GetFocusDirection(key.KeyPressedName);
                            // When the layout does not handle this direction, the key is released
                            // at once with the direction recorded, so focus can leave without any
                            // search.
                            if (!ScrollableUtil.ShouldResolve(layout, direction))
                            {
                                focusInfo.UpdateFocusInfo(true, (int)direction);
                                return false;
                            }
                        }

                        if (editModeEnabled)
                        {
                            return MoveItem(key.KeyPressedName);
                        }

                        // The result is also kept in ListFocusMovable for the long-press logic in
                        // OnKey.
                        ListFocusMovable = MoveFocus(key);

                        return ListFocusMovable;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Explicit accessors store handlers in a private delegate that the dispatch methods in
        /// this class invoke.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> ItemClickEvent
        {
            add
            {
                clickEventHandlers += value;
            }
            remove
            {
                clickEventHandlers -= value;
            }
        }

        public event EventHandler<ListEventArgs> ListEvent
        {
            add
            {
                listEventHandlers += value;
            }
            remove
            {
                listEventHandlers -= value;
            }
        }

        /// <summary>
        /// Write-only. Each side is converted from units to pixels and truncated to ushort before
        /// being stored in info; it takes effect on the next layout.
        /// </summary>
        public Extents Padding
        {
            set
            {
                info.Padding.Start = (ushort)DisplayMetrics.Instance.UnitToPixel(value.Start);
                info.Padding.End = (ushort)DisplayMetrics.Instance.UnitToPixel(value.End);
                info.Padding.Top = (ushort)DisplayMetrics.Instance.UnitToPixel(value.Top);
                info.Padding.Bottom = (ushort)DisplayMetrics.Instance.UnitToPixel(value.Bottom);
            }
        }

        /// <summary>
        /// Write-only, converted like Padding. GestureEditHandler uses the start and end margins as
        /// the drag limits of an edited item.
        /// </summary>
        public Extents Margin
        {
            set
            {
                info.Margin.Start = (ushort)DisplayMetrics.Instance.UnitToPixel(value.Start);
                info.Margin.End = (ushort)DisplayMetrics.Instance.UnitToPixel(value.End);
                info.Margin.Top = (ushort)DisplayMetrics.Instance.UnitToPixel(value.Top);
                info.Margin.Bottom = (ushort)DisplayMetrics.Instance.UnitToPixel(value.Bottom);
            }
        }

        /// <summary>
        /// Stored in pixels; the getter converts back to units, so a value read back may differ
        /// from the one set if the conversion rounds.
        /// </summary>
        public int ColumnGap
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.ColumnGap);
            }
            set
            {
                info.ColumnGap = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int RowGap
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.RowGap);
            }
            set
            {
                info.RowGap = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int GroupLayoutGap
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.GroupLayoutGap);
            }
            set
            {
                info.GroupLayoutGap = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int GroupDividerSpace
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.GroupDividerSpace);
            }
            set
            {
                info.GroupDividerSpace = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int ItemDividerSpace
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.ItemDividerSpace);
            }
            set
            {
                info.ItemDividerSpace = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int TitleGap
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.TitleGap);
            }
            set
            {
                info.TitleGap = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int EditItemGap
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.EditItemGap);
            }
            set
            {
                info.EditItemGap = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int EditIndicatorGap
        {
            get
            {
                return DisplayMetrics.Instance.PixelToUnit(info.EditIndicatorGap);
            }
            set
            {
                info.EditIndicatorGap = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        /// <summary>
        /// Pass-through to info, which the layout reads. When on, focus gain and loss run
        /// layout.MoveFocus instead of a plain scroll.
        /// </summary>
        public bool PushedBackEnabled
        {
            get
            {
                return info.PushedBackEnabled;
            }
            set
            {
                info.PushedBackEnabled = value;
            }
        }

        /// <summary>
        /// Pass-through to info; MoveFocus bounces only when this is on for non-wheel keys, or
        /// WheelBounceBackEnabled is on for wheel keys.
        /// </summary>
        public bool BounceBackEnabled
        {
            get
            {
                return info.BounceBackEnabled;
            }
            set
            {
                info.BounceBackEnabled = value;
            }
        }

        /// <summary>
        /// Stored on the reminder animation itself, which decides whether StartRemindTimer does
        /// anything.
        /// </summary>
        public bool RemindEnabled
        {
            get
            {
                return remindAnimaion.RemindEnabled;
            }
            set
            {
                remindAnimaion.RemindEnabled = value;
            }
        }

        /// <summary>
        /// With the default int.MaxValue, arrows are first repositioned at the focused item and
        /// their states computed for its own index; an explicit index only updates arrow states for
        /// that move target.
        /// </summary>
        private void UpdateMovingArrow(int destItemIndex = int.MaxValue)
        {
            ScrollableItem focusedItem = itemManager.FocusedItem;
            if (focusedItem != null && focusedItem.ItemView != null)
            {
                if (destItemIndex == int.MaxValue)
                {
                    // only for update arrow positions
                    destItemIndex = focusedItem.ItemIndex;
                    arrowManager.UpdatePosition(focusedItem, info.EditIndicatorGap, layout.CanScrollHorizontally());
                }

                bool layoutRTL = false;
                // Mirroring applies only to horizontal RTL layouts; a vertical list keeps its up
                // and down arrows in any direction.
                if (layout.CanScrollHorizontally() && layout.IsLayoutRTL())
                {
                    layoutRTL = true;
                }

                arrowManager.UpdateMovingArrows(focusedItem, destItemIndex, bridge.GetItemCount(focusedItem.GroupIndex), layoutRTL);
            }
        }

        /// <summary>
        /// Switching on sets up arrows, disables touch on items and optionally watches outside
        /// taps; switching off commits the move through MovingExit. Throws if LoopEnabled is on or
        /// no layout is set, and does nothing if the value is unchanged.
        /// </summary>
        public bool EditModeEnabled
        {
            get
            {
                return editModeEnabled;
            }
            set
            {
                if (true == value && LoopEnabled == true)
                    throw new Exception("Doesn't support Edit mode when Loop on !!!");

                if (editModeEnabled == value)
                    return;

                if (layout == null)
                {
                    throw new InvalidOperationException("layout is null.");
                }

                // The flag is stored before the focused item is checked, so with no focused item
                // or a single-item group the list is flagged as editing without any arrows or
                // input changes.
                editModeEnabled = value;

                if (arrowManager == null)
                {
                    CreateArrowManager();
                }

                if (itemManager.FocusedItem == null || bridge.GetItemCount(itemManager.FocusedItem.GroupIndex) <= 1)
                {
                    FluxLogger.Fatal("[{0}][{1}] If the focused group has only 1 item, then don't support moving.", ID, Name);
                }
                else if (editModeEnabled)
                {
                    if (NeedMouseArrow())
                    {
                        HideMouseArrow();
                    }

                    remindAnimaion.Stop();
                    if (IsFocused)
                    {
                        // An editGroupIndex of -1 means no range was set by SetEditableRange, so
                        // the whole focused group becomes the range; for a 5-item group that is
                        // 0..4.
                        if (arrowManager.editGroupIndex == -1)
                        {
                            arrowManager.SetEditableRange(itemManager.FocusedItem.GroupIndex, 0, bridge.GetItemCount(itemManager.FocusedItem.GroupIndex) - 1);
                        }

                        // From and to both start at the focused index; they differ only after
                        // moves, and MovingExit compares them to decide whether anything changed.
                        arrowManager.editFromItemIndex = itemManager.FocusedItem.ItemIndex;
                        arrowManager.editToItemIndex = itemManager.FocusedItem.ItemIndex;
                        UpdateMovingArrow();

                        layout.MoveFocus(null, itemManager.FocusedItem, recycler);
                    }

                    // Pan scrolling is detached for the whole edit session; MovingExit attaches it
                    // again.
                    panGestureDetector.Detach(this);

                    // Touch, tap and touch long-press are disabled on every loaded item while
                    // editing and re-enabled in MovingExit.
                    int childCount = childHelper.GetChildCount();
                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem item = childHelper.GetChildAt(i);
                        if (item != null && item.IsViewOrFolder)
                        {
                            if (item.ItemView != null)
                            {
                                item.ItemView.InputEnabler["Touch"] = false;
                                item.ItemView.InputEnabler["Tap"] = false;
                                item.ItemView.InputEnabler["TouchLongPress"] = false;
                            }
                        }
                    }

                    if (AutoTouchEditModeExit)
                    {
                        if (currentWindow != null)
                        {
                            // Any earlier window subscription is removed first so the handler is
                            // never attached twice.
                            currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                        }

                        currentWindow = Window.Get(this);
                        currentWindow.InterceptTouchEvent += OnWindowInterceptTouchEvent;

                        itemManager.FocusedItem.ItemView.TouchEvent += OnEditingItemTouchEvent;
                    }
                }
                else
                {
                    // Turning edit mode off through the property always commits the current
                    // position to the bridge.
                    MovingExit(arrowManager.editGroupIndex, arrowManager.editFromItemIndex, arrowManager.editToItemIndex, true);
                }
            }
        }

        /// <summary>
        /// Subscribes or unsubscribes the wheel handler only when the value changes; Dispose sets
        /// it to false so the handler is removed.
        /// </summary>
        internal bool EnableWheelScroll
        {
            get
            {
                return enableWheelScroll;
            }
            set
            {
                if (enableWheelScroll == value)
                {
                    return;
                }

                enableWheelScroll = value;
                if (value)
                {
                    WheelEvent += OnWheelEvent;
                }
                else
                {
                    WheelEvent -= OnWheelEvent;
                    if (WheelEventDelegate != null)
                    {
                        WheelEventDelegate = null;
                    }
                }
            }
        }

        private bool OnEditingItemTouchEvent(object source, View.TouchEventArgs e)
        {
            if (e.Touch.GetMouseButton(0) != MouseButton.Primary)
                return false;
            return false;
        }

        /// <summary>
        /// Exits edit mode when a primary-button touch starts on anything other than the two arrows
        /// or the edited item. Returns false in every case, so the touch still reaches its target.
        /// </summary>
        private bool OnWindowInterceptTouchEvent(object source, Window.TouchEventArgs e)
        {
            if (e.Touch.GetMouseButton(0) != MouseButton.Primary)
                return false;
            if (arrowManager == null || itemManager.FocusedItem == null)
                return false;

            if (PointStateType.Down == e.Touch.GetState(0))
            {
                View actor = e.Touch.GetHitView(0);
                if (actor != null && (actor == arrowManager.arrowPrev || actor == arrowManager.arrowNext || actor == itemManager.FocusedItem.ItemView))
                    return false;

                FluxLogger.Fatal("edit-mode save & exit");
                // The event is built before EditModeExit because MovingExit resets the arrow
                // manager; the indices are therefore those of the finished edit.
                ListEventArgs args = new ListEventArgs
                {
                    EventType = ScrollableBase.ListEventType.TouchEditExit,
                    param = new int[] { arrowManager.editGroupIndex, arrowManager.editFromItemIndex, arrowManager.editGroupIndex, arrowManager.editToItemIndex },
                    data = new object[] { itemManager.FocusedItem.ItemView, null }
                };

                // Exit runs before listeners are told, so they see the list already out of edit
                // mode.
                EditModeExit(true);
                listEventHandlers?.Invoke(this, args);
            }

            return false;
        }

        // from editing component
        private void OnArrowExecute(object sender, ScrollableBaseInternal.ArrowManager.ArrowExecuteEventArgs e)
        {
            MoveItem(e.ArrowName);
        }

        /// <summary>
        /// Leaves edit mode. It unhooks touch watching, resets arrows and then commits or reverts
        /// the move: with submit the bridge is told of the move, without it the layout moves the
        /// item from toIndex back to fromIndex.
        /// </summary>
        private void MovingExit(int groupIndex, int fromIndex, int toIndex, bool submit)
        {
            if (AutoTouchEditModeExit == true)
            {
                if (currentWindow != null)
                {
                    currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                    currentWindow = null;
                }

                if (itemManager.FocusedItem?.ItemView != null)
                {
                    itemManager.FocusedItem.ItemView.TouchEvent -= OnEditingItemTouchEvent;
                }
            }

            StartReminderMotion();

            arrowManager.Reset(itemManager.FocusedItem);
            // Equal indices mean nothing moved, so the bridge is not notified and focus is simply
            // re-applied.
            if (fromIndex != toIndex)
            {
                if (submit)
                {
                    bridge.OnItemMoved(groupIndex, fromIndex, toIndex);
                    layout.MoveFocus(null, itemManager.FocusedItem, recycler);
                }
                else
                {
                    layout.MoveItem(groupIndex, toIndex, fromIndex, recycler);
                }
            }
            else
            {
                layout.MoveFocus(null, itemManager.FocusedItem, recycler);
            }
            // Views left over from the moves are recycled before pan scrolling and item touch
            // input are restored.
            layout.RecycleViews(recycler);
            panGestureDetector.Attach(this);
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem item = childHelper.GetChildAt(i);
                if (item != null && item.IsViewOrFolder)
                {
                    if (item.ItemView != null)
                    {
                        item.ItemView.InputEnabler["Touch"] = true;
                        item.ItemView.InputEnabler["Tap"] = true;
                        item.ItemView.InputEnabler["TouchLongPress"] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Turning it off also clears a Selected state left on the stored item and sets that item
        /// to Focused or Normal according to whether its view holds focus.
        /// </summary>
        public bool StateSelectEnabled
        {
            get
            {
                return stateSelectEnabled;
            }
            set
            {
                stateSelectEnabled = value;
                if (!value && storedFocusItem != null && storedFocusItem.ItemView != null && storedFocusItem.ItemView.Selected)
                {
                    storedFocusItem.ItemView.Selected = false;
                    storedFocusItem.CurrentState = storedFocusItem.ItemView.HasFocus() ? StateUtility.Focused : StateUtility.Normal;
                }
            }
        }

        /// <summary>
        /// Switching to "PushKeep" creates the attached title; switching away shows the real title
        /// of the attached group again and then destroys the attached one.
        /// </summary>
        public string SubtitleMotionType
        {
            get
            {
                return info.SubtitleMotionType;
            }
            set
            {
                if (SubtitleMotionType == value)
                {
                    return;
                }
                FluxLogger.Info("[{0}][{1}] subtitle motion type: {2}", ID, Name, value);
                info.SubtitleMotionType = value;

                if (info.SubtitleMotionType == "PushKeep")
                {
                    CheckAndCreateAttachedTitle();
                }
                else if (AttachedTitle != null)
                {
                    layout?.MakeGroupTitleVisible(AttachedTitle.GroupIndex, true);
                    CleanAndDestroyAttachedTitle();
                }
            }
        }

        /// <summary>
        /// Only explicit disposal releases managed state. Singleton subscriptions
        /// (RepeatKeyManager, FocusManager, window touch) are removed first so no callbacks reach a
        /// list that is being torn down.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            FluxLogger.Fatal("[{0}][{1}]~~~~~~~~~~~~~~", ID, Name);
            if (disposed)
                return;

            if (type == DisposeTypes.Explicit)
            {
                DeinitMouseArrow();
                VisibilityChanged -= OnVisibilityChanged;
                RepeatKeyManager.Instance.RepeatKeyEvent -= OnRepeatKeyEvent;

                FocusManager.Instance.FocusChanged -= OnInstanceFocusChanged;
                if (currentWindow != null)
                {
                    currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                    currentWindow = null;
                }
                if (arrowManager != null)
                {
                    arrowManager.ArrowExecute -= OnArrowExecute;
                    arrowManager.Dispose();
                    arrowManager = null;
                }

                // The scroll-bar handler is detached before its manager is disposed.
                if (scrollBarManager != null)
                {
                    DetachScrollBar();
                    scrollBarManager?.Dispose();
                    scrollBarManager = null;
                }

                remindAnimaion?.Dispose();
                remindAnimaion = null;
                groupTitleAnimation?.Dispose();
                groupTitleAnimation = null;

                CleanAndDestroyAttachedTitle();

                layout?.Dispose();
                layout = null;

                recyclerPool?.Clear();
                recyclerPool = null;
                recycler?.Clear();
                recycler = null;

                // info and itemManager are cleared after the layout, recycler and pool so those
                // teardown steps can still use them.
                info = null;
                itemManager.Dispose();
                itemManager = null;
                focusInfo = null;

                childHelper?.Destroy();
                childHelper = null;

                if (bridge != null)
                {
                    bridge.ItemEvent -= OnItemEvent;
                    bridge = null;
                }

                storedFocusItem = null;

                EnableWheelScroll = false;
                if (panGestureDetector != null)
                {
                    panGestureDetector.Detected -= OnPanGestureDetected;
                    panGestureDetector.DetachAll();
                    panGestureDetector.Dispose();
                    panGestureDetector = null;
                }
                taskList.Clear();
                taskList = null;
                if (dragHoldTimer != null)
                {
                    dragHoldTimer.Tick -= OnDragHoldTimerTick;
                }
                // The tick handler is removed first, then the timer is destroyed and the field
                // cleared.
                DestroyUtility.DestroyTimer(ref dragHoldTimer);
            }

            base.Dispose(type);
            Preset = null;
        }

        /// <summary>
        /// With fixed-focus scrolling and focus arriving from outside the list, the first
        /// completely visible item is chosen; otherwise a sibling search starts from the first
        /// child in the given direction.
        /// </summary>
        public View GetNextFocusableFluxView(View originView, View.FocusDirection direction)
        {
            View next = null;
            if (FixedFocusScrollEnabled && originView != null && originView.GetParent() != this)
            {
                next = layout?.FindFirstCompleteVisibleItem()?.ItemView;
            }
            else
            {
                next = AutoFocusAlgorithm.Instance.FindFocusableSiblingsFluxView(Children[0], direction, originView);
            }
            return next;
        }

        /// <summary>
        /// A null layout is ignored. The pan detector is created once, in the direction of the
        /// first layout attached; a later layout keeps that direction.
        /// </summary>
        internal void SetLayoutManager(ScrollableLayoutManager layoutManager)
        {
            if (layoutManager == null)
                return;

            layout = layoutManager;
            layout.UIDirection = UIDirection;
            // Fixed-focus settings are pushed to the layout here, so FixedFocusScrollEnabled has
            // to be set before this call.
            SetLayoutScrollType();
            layout.SetRecyclerView(this);

            if (panGestureDetector == null)
            {
                panGestureDetector = new PanGestureDetector();
                panGestureDetector.Detected += OnPanGestureDetected;

                if (layout.CanScrollVertically())
                {
                    panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);
                }
                else
                {
                    panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
                }

                panGestureDetector.Attach(this);
            }
        }

        internal ScrollableLayoutManager GetLayoutManager()
        {
            return layout;
        }

        /// <summary>
        /// Returns null without a bridge or for a negative group index; otherwise the item manager
        /// looks up the loaded view with the group's item count.
        /// </summary>
        internal Component GetLoadedItemView(int groupIndex, int itemIndex)
        {
            if (bridge == null || groupIndex < 0 || groupIndex > bridge.GetGroupCount())
            {
                return null;
            }
            return itemManager.GetLoadedItemView(groupIndex, itemIndex, bridge.GetItemCount(groupIndex));
        }

        internal Recycler GetRecycler()
        {
            return recycler;
        }

        internal ChildHelper GetChildHelper()
        {
            return childHelper;
        }

        internal ScrollableInfo GetScrollableInfo()
        {
            return info;
        }

        /// <summary>
        /// Called when an item loses focus. Only when focusInfo shows focus is really leaving does
        /// it raise FocusChange to (-1,-1), end long press, commit edit mode, apply Selected or
        /// push-back, update titles, clear FocusedItem and raise FocusMoveOut.
        /// </summary>
        internal void OnChildFocusLost(ScrollableItem child)
        {
            if (child == null)
                return;

            FocusManager.Instance.FocusChanged -= OnInstanceFocusChanged;

            child.CurrentState = StateUtility.Normal;
            if (child.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
            {
                // Only real item views change the stored focus index; titles and folders leave it
                // as it was.
                info.SetFocusedIndex(-1, -1);
            }

            // Stored even for moves inside the list, so RestoreFocus returns to the last item that
            // lost focus.
            storedFocusItem = child;

            FluxLogger.Fatal("[{0}][{1}] child:[{2}]{3} FocusPendingLost:{4} StateSelectEnabled:{5}",
                ID, Name,
                child.ItemView?.ID ?? 0, child.ItemView?.Name,
                Convert.ToInt32(focusInfo.FocusPendingLost), Convert.ToInt32(stateSelectEnabled));

            remindAnimaion.Stop();
            // Without a pending loss, focus is moving to another item of this list;
            // OnChildFocusGained then handles the change and FocusedItem stays as it is.
            if (focusInfo.FocusPendingLost)
            {
                ListEventArgs focusArg = new ListEventArgs
                {
                    EventType = ScrollableBase.ListEventType.FocusChange,
                    param = new int[] { child.GroupIndex, child.ItemIndex, -1, -1 },
                    data = new object[] { child.ItemView, null }
                };
                listEventHandlers?.Invoke(this, focusArg);
                focusInfo.Reset();

                // Stop long pressed motion
                if (info.LongPressMode)
                {
                    info.LongPressMode = false;
                    LongPressEnd();
                }

                if (editModeEnabled)
                {
                    info.EditingMode = false;
                    EditModeExit(true);
                }

                // A requested select state wins over push-back: the item keeps its Selected look
                // instead of being moved back.
                if (stateSelectEnabled)
                {
                    if (child.ItemView != null)
                    {
                        child.ItemView.Selected = true;
                    }
                    child.CurrentState = StateUtility.Selected;
                }
                else if (PushedBackEnabled)
                {
                    layout.MoveFocus(child, null, recycler);
                }

                UpdateTitleState(itemManager.FocusedItem, null);
                UpdateGroupTitle(itemManager.FocusedItem, null);

                itemManager.FocusedItem = null;

                // FocusMoveOut is raised only if FocusMoveIn was raised for this entry, which
                // keeps the two events paired.
                if (isListFocused)
                {
                    isListFocused = false;
                    ListEventArgs activatedArg = new ListEventArgs
                    {
                        EventType = ScrollableBase.ListEventType.FocusMoveOut,
                        param = new int[] { child.GroupIndex, child.ItemIndex, focusInfo.KeyDirection, 0 }
                    };
                    listEventHandlers?.Invoke(this, activatedArg);
                    HideMouseArrow();
                }
            }
        }

        /// <summary>
        /// Called when an item gains focus. It clears a pending Selected state, makes the child the
        /// FocusedItem, applies focus motion or scrolls the child on screen, and raises FocusChange
        /// and, on first entry, FocusMoveIn. Titles, scroll bar and reminder are updated last.
        /// </summary>
        internal void OnChildFocusGained(ScrollableItem child)
        {
            if (child == null)
                return;

            FocusManager.Instance.FocusChanged += OnInstanceFocusChanged;

            focusInfo.Reset();

            if (storedFocusItem != null && storedFocusItem.ItemView != null && storedFocusItem.ItemView.Selected && stateSelectEnabled)
            {
                storedFocusItem.ItemView.Selected = false;
                storedFocusItem.CurrentState = StateUtility.Normal;
            }
            // A select request is consumed by one focus loss only; any focus gain cancels it.
            stateSelectEnabled = false;
            info.FocusHintSide = ScrollableInfo.SideType.NONE;

            ScrollableItem oldFocusedItem = itemManager.FocusedItem;
            itemManager.FocusedItem = child;
            if (child.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW)
            {
                info.SetFocusedIndex(child.GroupIndex, child.ItemIndex);
            }

            // When focus arrives during a key long press, long-press motion or fast-scroll mode
            // may need to start now.
            if (RepeatKeyManager.Instance.LongPressedForScrollBase)
            {
                HandleLongPress();
            }

            FluxLogger.Fatal("[{0}][{1}] child:[{2}]{3} CurrentState:{4}, PushedBackEnabled:{5}",
                ID, Name, child?.ItemView?.ID ?? 0, child?.ItemView?.Name, child?.CurrentState,
                Convert.ToInt32(PushedBackEnabled));

            // The motion runs only if the item is not already in the Focused state, which avoids
            // re-animating an item that is focused again.
            if (child.CurrentState != StateUtility.Focused)
            {
                child.CurrentState = StateUtility.Focused;
                if (editModeEnabled)
                {
                    UpdateMovingArrow();
                }

                // Push-back layouts and group folders use the layout's focus motion from the old
                // item; other items are only scrolled into view.
                if (PushedBackEnabled || child.ItemType == ScrollableItem.Type.TYPE_GROUP_FOLDER)
                {
                    layout.MoveFocus(oldFocusedItem, itemManager.FocusedItem, recycler);
                    UpdateScrollShadow();
                }
                else
                {
                    layout.RequestChildOnScreen(this, child, recycler);
                }
            }

            // Raised above its siblings so a focus-scaled item is drawn over its neighbours.
            itemManager.FocusedItem?.ItemView?.RaiseToTop();

            if (itemManager.FocusedItem != null)
            {
                ListEventArgs args = new ListEventArgs
                {
                    EventType = ScrollableBase.ListEventType.FocusChange,
                    param = new int[] { oldFocusedItem != null ? oldFocusedItem.GroupIndex : -1, oldFocusedItem != null ? oldFocusedItem.ItemIndex : -1, itemManager.FocusedItem.GroupIndex, itemManager.FocusedItem.ItemIndex },
                    data = new object[] { oldFocusedItem?.ItemView, itemManager.FocusedItem.ItemView }
                };

                listEventHandlers?.Invoke(this, args);

                if ((child.ItemView?.FocusedByPointing ?? false))
                {
                    ShowMouseArrow();
                }

                // FocusMoveIn is raised only on entry from outside (no previous item) with a valid
                // stored index; the third param is 1 when focus came from pointing and 0
                // otherwise.
                if (!isListFocused && oldFocusedItem == null && info.FocusGroupIndex != -1 && info.FocusItemIndex != -1)
                {
                    isListFocused = true;
                    args = new ListEventArgs
                    {
                        EventType = ScrollableBase.ListEventType.FocusMoveIn,
                        param = new int[] { itemManager.FocusedItem.GroupIndex, itemManager.FocusedItem.ItemIndex, ((child.ItemView?.FocusedByPointing ?? false) ? 1 : 0), -1 },
                        data = new object[] { itemManager.FocusedItem.ItemView, null }
                    };
                    listEventHandlers?.Invoke(this, args);
                    if ((child.ItemView?.FocusedByPointing ?? false))
                    {
                        ShowMouseArrow();
                    }
                }
            }
            UpdateTitleState(oldFocusedItem, itemManager.FocusedItem);
            UpdateGroupTitle(oldFocusedItem, itemManager.FocusedItem);

            UpdateScrollBar();

            StartReminderMotion();
        }

        /// <summary>
        /// Does nothing when long-press mode is already on or while editing. In a resolving
        /// direction it starts long-press motion if enabled; otherwise fast-scroll items still
        /// enter long-press mode.
        /// </summary>
        private void HandleLongPress()
        {
            if (info.LongPressMode == true)
            {
                return;
            }
            if (editModeEnabled == true)
            {
                return;
            }
            var direction = ScrollableUtil.GetFocusDirection(RepeatKeyManager.Instance.KeyPressedName);
            if (ScrollableUtil.ShouldResolve(layout, direction))
            {
                if (LongPressMotionEnabled)
                {
                    info.LongPressMode = true;
                    LongPressStart();
                    UpdateGroupTitle(itemManager.FocusedItem, null);
                }

            }
            else
            {
                if (IsItemForFastScroll)
                {
                    info.LongPressMode = true;

                    LongPressStart();
                }
            }
        }

        /// <summary>
        /// Needs a bridge; the bridge may supply a different view to animate, and the focused
        /// item's own view is used when it returns null.
        /// </summary>
        private void StartReminderMotion()
        {
            if (itemManager.FocusedItem == null)
            {
                return;
            }

            Component itemView = bridge.GetReminderView(itemManager.FocusedItem.GroupIndex, itemManager.FocusedItem.ItemIndex, itemManager.FocusedItem.ItemView);
            if (itemView == null)
            {
                itemView = itemManager.FocusedItem.ItemView;
            }

            remindAnimaion.StartRemindTimer(itemView);
        }

        /// <summary>
        /// Does nothing with no loaded children; otherwise focus returns to the last item that lost
        /// focus, or to the first item when none is stored.
        /// </summary>
        internal void RestoreFocus()
        {
            if (childHelper.GetChildCount() == 0)
            {
                return;
            }

            if (storedFocusItem != null)
            {
                SetFocusTo(storedFocusItem.GroupIndex, storedFocusItem.ItemIndex);
            }
            else
            {
                SetFocusTo(0, 0);
            }
        }

        /// <summary>
        /// Supplied arrows are used as given; missing ones are built by Preset with Left/Right in
        /// horizontal layouts and Up/Down otherwise. The property maps apply only to arrows built
        /// here, and Preset must be set.
        /// </summary>
        private void CreateArrowManager(Component editArrowPrev = null, Component editArrowNext = null)
        {
            Component prev = editArrowPrev;
            Component next = editArrowNext;
            if (layout.CanScrollHorizontally())
            {
                if (prev == null)
                {
                    prev = Preset.CreateMovingArrow("Left");
                    if (EditArrow1PropertyMap != null)
                        prev.SetProperty(EditArrow1PropertyMap);
                }
                if (next == null)
                {
                    next = Preset.CreateMovingArrow("Right");
                    if (EditArrow2PropertyMap != null)
                        next.SetProperty(EditArrow2PropertyMap);
                }
            }
            else
            {
                if (prev == null)
                {
                    prev = Preset.CreateMovingArrow("Up");
                    if (EditArrow1PropertyMap != null)
                        prev.SetProperty(EditArrow1PropertyMap);
                }
                if (next == null)
                {
                    next = Preset.CreateMovingArrow("Down");
                    if (EditArrow2PropertyMap != null)
                        next.SetProperty(EditArrow2PropertyMap);
                }
            }
            arrowManager = new ScrollableBaseInternal.ArrowManager(prev, next);
            arrowManager.ArrowExecute += OnArrowExecute;
        }

        /// <summary>
        /// Creates the arrow manager if needed and stores the group and index range that edit moves
        /// may not leave.
        /// </summary>
        internal void SetEditableRange(int groupIndex, int itemIndex1, int itemIndex2)
        {
            if (arrowManager == null)
            {
                CreateArrowManager();
            }
            arrowManager.SetEditableRange(groupIndex, itemIndex1, itemIndex2);
        }

        /// <summary>
        /// Replaces the arrow views when a manager exists; otherwise builds one with them, using
        /// the preset for any null.
        /// </summary>
        internal void SetEditArrow(Component editArrowPrev, Component editArrowNext)
        {
            if (arrowManager == null)
            {
                CreateArrowManager(editArrowPrev, editArrowNext);
            }
            else
            {
                arrowManager.SetArrowView(editArrowPrev, editArrowNext);
            }
        }

        public Dictionary<string, object> EditArrow1PropertyMap { get; set; }
        public Dictionary<string, object> EditArrow2PropertyMap { get; set; }

        /// <summary>
        /// Does nothing outside edit mode. Submit commits through MovingExit; a cancel is only
        /// rolled back in the layout when AutoEditModeEnabled is on, and otherwise just clears the
        /// flag.
        /// </summary>
        internal void EditModeExit(bool submit)
        {
            if (editModeEnabled == false)
            {
                return;
            }

            editModeEnabled = false;
            if (submit)
            {
                MovingExit(arrowManager.editGroupIndex, arrowManager.editFromItemIndex, arrowManager.editToItemIndex, true);
            }
            else
            {
                if (AutoEditModeEnabled)
                    MovingExit(arrowManager.editGroupIndex, arrowManager.editFromItemIndex, arrowManager.editToItemIndex, false);
            }
        }

        internal void AttachShadow1(ScrollShadow scrollShadow)
        {
            scrollBarManager.ScrollShadow1 = scrollShadow;
        }

        internal void AttachShadow2(ScrollShadow scrollShadow)
        {
            scrollBarManager.ScrollShadow2 = scrollShadow;
        }

        /// <summary>
        /// A null scroll bar is ignored. The bar starts hidden and is shown by UpdateScrollBar once
        /// the list can scroll.
        /// </summary>
        internal void AttachScrollBar(ScrollBar scrollBar)
        {
            if (scrollBar == null)
            {
                return;
            }

            scrollBarManager.ScrollBar = scrollBar;
            scrollBarManager.Hide();

            scrollBarManager.ScrollBar.PanGestureEvent += OnScrollBarPanGestureEvent;
        }

        internal void DetachScrollBar()
        {
            if (scrollBarManager.ScrollBar != null)
            {
                scrollBarManager.ScrollBar.PanGestureEvent -= OnScrollBarPanGestureEvent;
            }
        }

        /// <summary>
        /// Scroll-bar drag: start clears focus held by the list and turns on forced recycling;
        /// dragging queues one scroll per value, dropping earlier ones; drop ends recycling,
        /// empties the pool and puts focus near the start side; a tap scrolls at once.
        /// </summary>
        private void OnScrollBarPanGestureEvent(object sender, ScrollBar.PanGestureArgs e)
        {
            if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Started)
            {
                if (IsActivated())
                {
                    FocusManager.Instance.ClearFocus();
                }

                forceRecycle = true;
            }
            else if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Dragging)
            {
                if (!e.CurrentValue.HasValue)
                {
                    return;
                }

                // Earlier queued scrolls are cancelled so that, under fast dragging, only the
                // newest thumb value is laid out.
                foreach (var item in taskList)
                {
                    UITaskManager.Instance.Remove(item);
                }
                taskList.Clear();

                var task = UITaskManager.Instance.Add(ScrollToByScrollBarValue,
                    e.CurrentValue.Value, UITaskManager.Priority.High);

                taskList.Add(task);
            }
            else if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Dropped)
            {
                forceRecycle = false;
                // The pool filled during the drag is emptied, and the focus hint makes the focus
                // handler pick from the start side of the new viewport.
                recyclerPool.Clear();
                info.FocusHintSide = ScrollableInfo.SideType.START;
                layout.UpdateFocusHandler();
            }
            else if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Tapped)
            {
                if (e.CurrentValue.HasValue)
                {
                    ScrollToByScrollBarValue(e.CurrentValue.Value);
                }
            }
        }

        /// <summary>
        /// Mirrors the value for horizontal RTL layouts, where the bar runs the other way: with max
        /// 100, a thumb value of 30 becomes 70.
        /// </summary>
        private uint MakesureScrollBarValue(uint currentValue, uint maxValue)
        {
            if (UIDirection == UIDirection.Rtl && layout?.CanScrollHorizontally() == true)
            {
                return maxValue - currentValue;
            }
            return currentValue;
        }

        /// <summary>
        /// Needs scrollableLayoutInfo and an attached bar; the value is turned into a group,
        /// in-group index and pixel offset that the layout then scrolls to.
        /// </summary>
        private void ScrollToByScrollBarValue(uint currentValue)
        {
            if (layout.scrollableLayoutInfo != null && scrollBarManager.ScrollBar != null)
            {
                currentValue = MakesureScrollBarValue(currentValue, scrollBarManager.ScrollBar.MaxValue);
                layout.scrollableLayoutInfo.GetItem((int)currentValue, out int groupIndex, out int inGroupIndex, out int initOffset);
                layout.ScrollToPositionWithOffset(groupIndex, inGroupIndex, initOffset);
            }
        }

        /// <summary>
        /// Hidden when disabled or the content does not scroll. Type 0 measures from the focused
        /// item. A non-zero type, when that item is not visible, measures from the last complete
        /// visible item if type &gt;= 0 or the first if negative.
        /// </summary>
        internal void UpdateScrollBar(bool flagAni = false, int type = 0)
        {
            if (layout == null)
            {
                return;
            }

            if (ScrollBarEnabled == false || layout.ComputeScrollable() == false)
            {
                scrollBarManager.Hide();
                return;
            }

            if (PageBasedScrollBarEnabled)
            {
                // Page-based bars need the layout's group geometry ready before range and offset
                // are computed.
                layout.MakeScrollableLayoutInfoReady();
            }


            float scrollRange = layout.ComputeScrollRange();
            ScrollableItem item = itemManager.FocusedItem;
            if (type != 0)
            {
                if (!layout.IsItemVisible(itemManager.FocusedItem, true))  // if focused item is in or cross vp area
                {
                    ScrollableItem completeVisibleItem;
                    if (type >= 0)
                    {
                        completeVisibleItem = layout.FindLastCompleteVisibleItem();
                    }
                    else
                    {
                        completeVisibleItem = layout.FindFirstCompleteVisibleItem();
                    }
                    item = completeVisibleItem;
                }
            }
            FluxLogger.Info("[{0}] scrollbar current value refer to :{1} {2},{3}", ID, item?.ItemView?.ID ?? 0, item != null ? item.GroupIndex : -1, item != null ? item.ItemIndex : -1);
            float offset = layout.ComputeScrollOffset(item);
            float extent = layout.ComputeScrollExtent();
            scrollBarManager.UpdateScrollBar(scrollRange, offset, extent, (UIDirection == UIDirection.Rtl) && layout.CanScrollHorizontally(), flagAni);
        }

        /// <summary>
        /// Shadows reflect whether the layout sits on its first or last page, mirrored for
        /// horizontal RTL.
        /// </summary>
        internal void UpdateScrollShadow()
        {
            if (layout != null)
            {
                scrollBarManager.UpdateScrollShadow((UIDirection == UIDirection.Rtl) && layout.CanScrollHorizontally(), layout.IsFirstPage(), layout.IsLastPage());
            }
            FluxLogger.Info("[{0}] Updated scroll shadow", ID);
        }

        /// <summary>
        /// Notifies the bridge that a loaded item view is now attached; items without a view are
        /// skipped.
        /// </summary>
        internal void DispatchChildAttached(ScrollableItem item)
        {
            Component view = item?.ItemView;
            if (view != null)
            {
                FluxLogger.Info("[{0}] dispatch item {1} attached", ID, view.ID);

                bool disabled = view.Disabled;
                view.Disabled = disabled;
                bridge?.OnViewAttachedToWindow(view);

                FluxLogger.Info("[{0}] dispatch item {1} attached End", ID, view.ID);
            }
        }

        internal void DispatchChildDetached(ScrollableItem item)
        {
            Component view = item?.ItemView;
            if (view != null)
            {
                FluxLogger.Info("[{0}] dispatch item {1} detached", ID, view.ID);

                // A focused view being detached unsubscribes the global focus handler, which was
                // added when that view gained focus.
                if (view.HasFocus())
                {
                    FocusManager.Instance.FocusChanged -= OnInstanceFocusChanged;
                }

                bridge?.OnViewDetachedFromWindow(view);

                FluxLogger.Info("[{0}] dispatch item {1} detached End", ID, view.ID);
            }
        }

        /// <summary>
        /// Clears every reference this list holds to the item before the view is unparented. Titles
        /// and folders are disposed here; item views go back to the bridge through
        /// OnDestroyItemView.
        /// </summary>
        internal void DispatchChildDestroyed(ScrollableItem item)
        {
            FluxLogger.Info("[{0}] destroy {1}, type: {2} Name :{3}", ID, item?.ItemView?.ID, item?.ItemView?.GetType()?.Name, item?.ItemView?.Name);
            Component view = item?.ItemView;
            if (view != null)
            {
                if (view.HasFocus())
                {
                    FocusManager.Instance.FocusChanged -= OnInstanceFocusChanged;
                }

                if (item == itemManager?.FocusedItem)
                {
                    itemManager.FocusedItem = null;
                }
                if (item == storedFocusItem)
                {
                    storedFocusItem = null;
                }
                view.Unparent();
                if (item.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    view.Dispose();
                }
                else
                {
                    bridge?.OnDestroyItemView(view);
                }
                item.Destroy();

                FluxLogger.Info("[{0}] dispatch item destroy End", ID);
            }
        }

        /// <summary>
        /// Listeners get the click first; the press-feedback animation then plays only for "Click"
        /// outside edit mode.
        /// </summary>
        internal void DispatchItemClicked(string type, ScrollableItem item)
        {
            ItemClickEventArgs args = new ItemClickEventArgs()
            {
                Type = type,
                GroupIndex = item.GroupIndex,
                ItemIndex = item.ItemIndex,
                ItemView = item.ItemView
            };
            clickEventHandlers?.Invoke(this, args);

            if (editModeEnabled == false && PressFeedbackEnabled)
            {
                if (type == "Click")
                {
                    item.ItemView?.PlayPressFeedbackAnimation();
                }
            }
        }

        internal void NotifyListEvent(ListEventArgs args)
        {
            listEventHandlers?.Invoke(this, args);
        }

        internal void StopRemindAni()
        {
            remindAnimaion.Stop();
        }

        /// <summary>
        /// Resizes the focused item to a new width in units converted to pixels, keeps its height
        /// and lets the layout move its neighbours.
        /// </summary>
        internal void ChangeFocusedItemWidth(int unitWidth)
        {
            if (itemManager.FocusedItem == null || itemManager.FocusedItem.ItemView == null)
            {
                return;
            }

            remindAnimaion.Stop();
            layout.ChangeItemSize(itemManager.FocusedItem, new Size(DisplayMetrics.Instance.UnitToPixel(unitWidth), (int)itemManager.FocusedItem.ItemView.SizeHeight, 0), recycler);
        }

        /// <summary>
        /// Mouse-arrow hover handling, active only when arrows are needed, edit mode is off and
        /// focus is inside this list. Start, motion or up shows the arrow once per hover session;
        /// leave hides it.
        /// </summary>
        internal void HandleHoveredEvent(PointStateType hoverState)
        {
            if (!NeedMouseArrow())
                return;

            if(editModeEnabled)
                return;

            View currentFocusedView = FocusManager.Instance.GetCurrentFocusView();
            if (!ScrollableUtil.IsDescendant(this, currentFocusedView))
            {
                return;
            }

            // Mouse is hovering over the list and mouse is touching current selected item
            if ((hoverState == PointStateType.Started || hoverState == PointStateType.Motion || hoverState == PointStateType.Up)
                && !isMouseHoverStartedOrMotionHandled)
            {
                ShowMouseArrow();
                isMouseHoverStartedOrMotionHandled = true;
            }
            // Mouse is out of list
            else if (hoverState == PointStateType.Leave)
            {
                HideMouseArrow();
            }
        }

        private void DeinitMouseArrow()
        {
            // Mouse arrow feature is only used for 10-foot common type
            if (UIConfig.SupportPointingMode != UIConfig.PointingMode.Common)
                return;

            FluxLogger.Info("[MouseArrow]{{{0}}}+{{{1}}} MouseArrow.Instance.DeInitialize", ID, Name);
            MouseArrow.Instance.DeInitialize();
            // The long-press timer is destroyed together with the arrow, so no queued tick can
            // move focus later.
            DisposeMouseArrowLongPressTimer();
        }

        /// <summary>
        /// Multiplier applied to release velocity to get the fling distance; for example, a
        /// vertical velocity of -1.5 becomes a scroll of -90 in Common pointing mode and -300
        /// otherwise.
        /// </summary>
        int FLICK_WEIGHT => (UIConfig.SupportPointingMode == UIConfig.PointingMode.Common) ? 60 : 200;

        /// <summary>
        /// The shared arrow is re-initialised with this list's callbacks and offset only when it
        /// currently belongs to another root; then it is shown and its enabled sides refreshed.
        /// </summary>
        private void ShowMouseArrow()
        {
            if (!NeedMouseArrow())
                return;

            if (MouseArrow.Instance.PreParent != Preset.MainRoot)
            {
                float mouseArrowItemOffsetX = 0;
                float mouseArrowItemOffsetY = 0;
                GetMouseArrowItemOffset(ref mouseArrowItemOffsetX, ref mouseArrowItemOffsetY);

                MouseArrow.Instance.ResetInfo(Preset.MainRoot,
                                              OnMouseArrowExecute,
                                              OnMouseCursorHiddenEvent,
                                              mouseArrowItemOffsetX,
                                              mouseArrowItemOffsetY,
                                              MouseArrowType.Horizontal);
            }
            MouseArrow.Instance.ShowWithAnimation();
            SetMouseArrowDisabledProperty();
        }

        private void HideMouseArrow()
        {
            if (!NeedMouseArrow())
                return;

            MouseArrow.Instance.HideWithAnimation();
            isMouseHoverStartedOrMotionHandled = false;
            isScrollAniByMouse = false;
        }

        /// <summary>
        /// True when the preset enables arrows, a bridge with more than one item and a layout exist
        /// and, without fixed focus, the first and last items are not both fully visible, since
        /// then there is nothing to scroll to.
        /// </summary>
        bool NeedMouseArrow()
        {
            if (Preset != null && Preset.MouseArrowEnabled
                && bridge != null && bridge.GetTotalCount() > 1 && layout != null)
            {
                if (!FixedFocusScrollEnabled)
                {
                    var firstVisibleItem = layout.FindFirstCompleteVisibleItem();
                    var lastVisibleItem = layout.FindLastCompleteVisibleItem();
                    if (firstVisibleItem == null || lastVisibleItem == null)
                        return false;

                    // If the all items are displayed on the screen, we should hide the mouse arrow.
                    if (firstVisibleItem.GroupIndex == 0 && firstVisibleItem.ItemIndex == 0
                        && lastVisibleItem.GroupIndex == layout.GetGroupCount() - 1
                        && lastVisibleItem.ItemIndex == layout.GetItemCount(layout.GetGroupCount() - 1) - 1)
                        return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the Y offset is computed; X is left as passed in. It is the distance from the main
        /// root's centre to the centre of the first visible row block.
        /// </summary>
        void GetMouseArrowItemOffset(ref float offsetX, ref float offsetY)
        {
            if (layout == null)
                return;

            // Calculate the offset of the first item from the center point
            // There is a requirment to show the mouse arrow relative to the first item thumbnail
            var firstVisibleItem = layout?.FindFirstCompleteVisibleItem();
            if (firstVisibleItem != null && firstVisibleItem.ItemView != null)
            {
                // Example: MainRoot height 1080 gives 540; ClipRoot Y 100, List Y 50, item Y 0,
                // item height 200, span 2, row gap 20 gives a block centre of 150+210=360;
                // 540-360=180, so offsetY is -180.
                var mouseArrowItemOffsetY = Preset.MainRoot.SizeHeight / 2f - (Preset.ClipRoot.PositionY + Preset.List.PositionY + firstVisibleItem.ItemView.PositionY + (firstVisibleItem.ItemView.SizeHeight * layout.SpanCount + info.RowGap * (layout.SpanCount - 1)) / 2f);
                offsetY = -mouseArrowItemOffsetY;
            }
        }

        /// <summary>
        /// Both sides start disabled and ShouldDisableMouseArrow enables those that lead to a
        /// focusable item, so without focus both arrows stay disabled.
        /// </summary>
        void SetMouseArrowDisabledProperty()
        {
            if (!NeedMouseArrow())
                return;

            bool shouldDisablePrevious = true;
            bool shouldDisableNext = true;
            ShouldDisableMouseArrow(ref shouldDisablePrevious, ref shouldDisableNext);
            MouseArrow.Instance.SetDisabledProperty(shouldDisablePrevious, shouldDisableNext);
        }

        /// <summary>
        /// Created once and restarted on each long press; StopMouseArrowLongPressTimer stops it
        /// without destroying it.
        /// </summary>
        private void StartMouseArrowLongPressTimer()
        {
            if (mouseArrowLongPressTimer == null)
            {
                mouseArrowLongPressTimer = new Timer(MOUSE_ARROW_LONG_PRESS_TIMER_DURATION);
                mouseArrowLongPressTimer.Tick += OnMouseArrowLongPressTimerTick;
            }

            mouseArrowLongPressTimer.Start();
        }

        /// <summary>
        /// Returning true keeps the timer repeating until LongPressFinished stops it.
        /// </summary>
        private bool OnMouseArrowLongPressTimerTick(object source, Timer.TickEventArgs e)
        {
            MoveFocusToNextItem(mouseArrowItemTypeForLongPress);

            return true;
        }

        private void StopMouseArrowLongPressTimer()
        {
            mouseArrowLongPressTimer?.Stop();
        }

        private void DisposeMouseArrowLongPressTimer()
        {
            if (mouseArrowLongPressTimer != null)
            {
                mouseArrowLongPressTimer.Tick -= OnMouseArrowLongPressTimerTick;
                DestroyUtility.DestroyTimer(ref mouseArrowLongPressTimer);
            }
        }

        /// <summary>
        /// Works in rows of spanCount. Previous: the item one row up, or the last item of the
        /// previous group on the first row. Next: the item one row down at the row start, or the
        /// first item of the next group on the last row. A side is enabled only if that item is
        /// found and focusable.
        /// </summary>
        private void ShouldDisableMouseArrow(ref bool shouldDisablePrevious, ref bool shouldDisableNext)
        {
            int groupIndex = -1;
            int itemIndex = -1;
            GetFocusItemIndex(ref groupIndex, ref itemIndex);

            if (groupIndex == -1 && itemIndex == -1)
            {
                return;
            }

            if (bridge == null || bridge.GetGroupCount() <= 0)
            {
                return;
            }

            int spanCount = layout.SpanCount;
            // Example, spanCount 3: item 4 sits in row 1, so the previous target is item 1; item 2
            // in group 1 sits in row 0, so the previous target is the last item of group 0.
            if (((groupIndex != 0) || ((itemIndex / spanCount) != 0)))
            {
                ScrollableItem newFocusedItem = null;

                if ((itemIndex / spanCount) == 0)
                {
                    newFocusedItem = itemManager.GetItem(groupIndex - 1, bridge.GetItemCount(groupIndex - 1) - 1, ScrollableItem.Type.TYPE_ITEM_VIEW);
                }
                else
                {
                    newFocusedItem = itemManager.GetItem(groupIndex, itemIndex - spanCount, ScrollableItem.Type.TYPE_ITEM_VIEW);
                }

                if (newFocusedItem?.ItemView?.Focusable == true)
                {
                    shouldDisablePrevious = false;
                }
            }

            // Example, 8 items and spanCount 3: the last row is 7/3 = 2; item 4 is in row 1, so
            // the next target is 4-1+3 = 6. An item in row 2 targets the first item of the next
            // group.
            if (((groupIndex != bridge.GetGroupCount() - 1) || ((itemIndex / spanCount) != ((bridge.GetItemCount(groupIndex) - 1) / spanCount))))
            {
                ScrollableItem newFocusedItem = null;

                if ((itemIndex / spanCount) == (bridge.GetItemCount(groupIndex) - 1) / spanCount)
                {
                    newFocusedItem = itemManager.GetItem(groupIndex + 1, 0, ScrollableItem.Type.TYPE_ITEM_VIEW);
                }
                else
                {
                    newFocusedItem = itemManager.GetItem(groupIndex, itemIndex - itemIndex % spanCount + spanCount, ScrollableItem.Type.TYPE_ITEM_VIEW);
                }

                if (newFocusedItem?.ItemView?.Focusable == true)
                {
                    shouldDisableNext = false;
                }
            }
        }

        /// <summary>
        /// Maps the arrow to Right for "next" in LTR or "previous" in RTL and to Left otherwise,
        /// then runs the skip filter and MoveFocus directly, bypassing OnKey and edit mode.
        /// </summary>
        void MoveFocusToNextItem(MouseArrowItemType mouseArrowItemType)
        {
            string keyPressedName = "Left";
            if ((((SystemProperty.Instance.UIDirection == UIDirection.Ltr) && (mouseArrowItemType == MouseArrowItemType.NEXT))
                || ((SystemProperty.Instance.UIDirection == UIDirection.Rtl) && (mouseArrowItemType == MouseArrowItemType.PREVIOUS))))
            {
                keyPressedName = "Right";
            }

            Key okKey = new Key { KeyPressedName = keyPressedName, State = Key.StateType.Down };

            if (CheckKeySkipIntervalTime(okKey))
            {
                focusInfo?.Reset();
                ListFocusMovable = MoveFocus(okKey);
            }
        }

        /// <summary>
        /// Double-click pages the list; the flag makes TouchScrollFinish refresh the arrows once
        /// the page scroll ends.
        /// </summary>
        void ScrollPage(MouseArrowItemType mouseArrowItemType)
        {
            isScrollAniByMouse = true;
            if (mouseArrowItemType == MouseArrowItemType.PREVIOUS)
            {
                PageMove(false);
            }
            else if (mouseArrowItemType == MouseArrowItemType.NEXT)
            {
                PageMove(true);
            }
        }

        /// <summary>
        /// Sets the shared RepeatKeyManager flags as a key long press would, so MoveFocus and
        /// HandleLongPress treat a held mouse arrow like a held key.
        /// </summary>
        void PrepareForLongPressStarted()
        {
            RepeatKeyManager.Instance.LongPressed = true;
            RepeatKeyManager.Instance.LongPressedForScrollBase = true;
            info.LongPressMode = true;
            LongPressStart();
        }

        /// <summary>
        /// Undoes PrepareForLongPressStarted only when the flags are still set, and mirrors the key
        /// long-press end handling: motion ends, focus is pushed back if active, and titles are
        /// updated.
        /// </summary>
        void PrepareForLongPressFinished()
        {
            if (RepeatKeyManager.Instance.LongPressed)
            {
                RepeatKeyManager.Instance.LongPressed = false;
                RepeatKeyManager.Instance.LongPressedForScrollBase = false;
                if (info.LongPressMode)
                {
                    info.LongPressMode = false;
                    LongPressEnd();
                    if (IsActivated() && PushedBackEnabled)
                    {
                        layout?.MoveFocus(null, itemManager.FocusedItem, recycler);
                    }
                    UpdateGroupTitle(null, itemManager.FocusedItem);
                }
            }
        }

        void HandleMouseArrowEvent(MouseArrowEventType mouseArrowEventType, MouseArrowItemType mouseArrowItemType)
        {
            switch (mouseArrowEventType)
            {
                case MouseArrowEventType.Click:
                    MoveFocusToNextItem(mouseArrowItemType);
                    SetMouseArrowDisabledProperty();
                    break;

                case MouseArrowEventType.LongPressStarted:
                    PrepareForLongPressStarted();
                    MoveFocusToNextItem(mouseArrowItemType);

                    // Start timer for key event by force if it is long press
                    StartMouseArrowLongPressTimer();

                    mouseArrowItemTypeForLongPress = mouseArrowItemType;
                    break;

                case MouseArrowEventType.LongPressFinished:
                    PrepareForLongPressFinished();

                    // Stop timer for key event by force
                    StopMouseArrowLongPressTimer();

                    SetMouseArrowDisabledProperty();
                    break;

                case MouseArrowEventType.DoubleClick:
                    ScrollPage(mouseArrowItemType);

                    SetMouseArrowDisabledProperty();
                    break;
            }
        }

        void OnMouseArrowExecute(object sender, MouseArrowExecuteEventArgs e)
        {
            HandleMouseArrowEvent(e.MouseArrowEventType, e.MouseArrowItemType);
        }

        void OnMouseCursorHiddenEvent(object sender, EventArgs e)
        {
            HideMouseArrow();
        }

        /// <summary>
        /// Hides the base member: the list also counts as focused when its focused item's view
        /// holds focus, not only when the list view itself does.
        /// </summary>
        internal bool IsFocused
        {
            get
            {
                return base.IsFocused || (itemManager.FocusedItem != null && itemManager.FocusedItem.ItemView != null && itemManager.FocusedItem.ItemView.HasFocus());
            }
        }

        internal bool ScrollShadowEnabled
        {
            get
            {
                return scrollBarManager.ScrollShadowEnabled;
            }
            set
            {
                scrollBarManager.ScrollShadowEnabled = value;
            }
        }

        /// <summary>
        /// Stored on the recycler; reads false and ignores writes once the recycler is gone after
        /// disposal.
        /// </summary>
        internal bool TextEnlargeEnabled
        {
            get
            {
                return recycler?.TextEnlargeEnabled ?? false;
            }
            set
            {
                if (recycler != null)
                {
                    recycler.TextEnlargeEnabled = value;
                }
            }
        }

        internal override LongPressMotionTypes LongPressMotionType
        {
            get
            {
                return info.LongPressMotionType;
            }
            set
            {
                info.LongPressMotionType = value;
            }
        }

        internal bool SpeedBasedLongPressEnabled
        {
            get
            {
                return info.SpeedBasedLongPressEnabled;
            }
            set
            {
                info.SpeedBasedLongPressEnabled = value;
            }
        }


        #region Private properties and private functions

        /// <summary>
        /// Pushes fixed-focus settings into the layout only when the flag is on; turning it off
        /// later does not reset the layout.
        /// </summary>
        void SetLayoutScrollType()
        {
            if (FixedFocusScrollEnabled && layout != null)
            {
                layout.FixedFocusScrollEnabled = FixedFocusScrollEnabled;
                layout.FixedFocusType = ScrollableLayoutManager.FixedFocusTypes.Fixed;
                layout.FixedFocusOffset = 0;
                layout.LastPageBlankEnabled = true;
            }
        }

        /// <summary>
        /// Sets the fast-scroll flag on every loaded view or folder item; items loaded later are
        /// not updated by this call.
        /// </summary>
        void UpdateItemsFastScrollProperty(bool isItemForFastScroll)
        {
            FluxLogger.Fatal("[{0}][{1}] isItemForFastScroll: {2}", ID, Name, Convert.ToInt32(isItemForFastScroll));
            var count = childHelper.GetChildCount();
            for (int i = 0; i < count; i++)
            {
                ScrollableItem item = childHelper.GetChildAt(i);
                if (item != null && item.IsViewOrFolder)
                {
                    if (item.ItemView != null)
                    {
                        item.ItemView.IsItemForFastScroll = isItemForFastScroll;
                    }
                }
            }
        }

        /// <summary>
        /// Long-press start: without long-press motion, fast-scroll flags are cleared while this
        /// list is active in a resolving direction, and speed-based mode starts its move chain.
        /// Long-press end: the chain stops and either long-press mode is undone or the flags are
        /// restored.
        /// </summary>
        void OnRepeatKeyEvent(object sender, RepeatKeyManager.RepeatKeyEventArgs e)
        {
            if (e.EventType == RepeatKeyManager.EventType.LongPressStart)
            {
                if (IsActivated() && ScrollableUtil.ShouldResolve(layout, ScrollableUtil.GetFocusDirection(RepeatKeyManager.Instance.KeyPressedName)) && !LongPressMotionEnabled)
                {
                    UpdateItemsFastScrollProperty(false);
                }

                // Wheel long presses never start the speed-based chain; it starts only when the
                // list holds focus.
                if (SpeedBasedLongPressEnabled && !e.IsWheelEvent && IsFocused)
                {
                    StartLongPressMoveFocus();
                }
            }
            else if (e.EventType == RepeatKeyManager.EventType.LongPressEnd)
            {
                DisposeRepeatTimer();

                if (info.LongPressMode)
                {
                    info.LongPressMode = false;
                    LongPressEnd();
                    // After long-press motion ends, the focused item is pushed back again, because
                    // moves made in long-press mode skipped that motion.
                    if (IsActivated() && PushedBackEnabled)
                    {
                        layout?.MoveFocus(null, itemManager.FocusedItem, recycler);
                    }
                    UpdateGroupTitle(null, itemManager.FocusedItem);
                }
                else if (IsActivated() && ScrollableUtil.ShouldResolve(layout, ScrollableUtil.GetFocusDirection(RepeatKeyManager.Instance.KeyPressedName)) && !LongPressMotionEnabled)
                {
                    UpdateItemsFastScrollProperty(IsItemForFastScroll);
                }
            }
        }
        /// <summary>
        /// True when the focused view's direct parent is this list, that is, an item view of this
        /// list holds focus; a focused sub-view inside an item gives false.
        /// </summary>
        internal bool IsActivated()
        {
            View v = FocusManager.Instance.GetCurrentFocusView();
            Component c = v?.GetParent() as Component;
            return c == this;
        }

        /// <summary>
        /// Only primary mouse-button pans scroll, and none are handled while editing.
        /// </summary>
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture))
            {
                return;
            }

            if (editModeEnabled == false)
            {
                GestureScrollHandler(e);
            }
        }

        internal void TouchScrollStart()
        {
            ListEventArgs args = new ListEventArgs { EventType = ListEventType.TouchScrollStarted };
            listEventHandlers?.Invoke(this, args);

            // A focused item with a pending RevertSize has its focus motion re-applied to itself
            // and all motions stopped before the drag starts.
            if (itemManager.FocusedItem != null && itemManager.FocusedItem.RevertSize != null)
            {
                layout.MoveFocus(itemManager.FocusedItem, itemManager.FocusedItem, recycler);
                layout.StopMotion("All");
            }
        }

        internal void TouchScrollFinish()
        {
            ListEventArgs args = new ListEventArgs { EventType = ListEventType.TouchScrollFinished };
            listEventHandlers?.Invoke(this, args);

            if (isScrollAniByMouse)
            {
                SetMouseArrowDisabledProperty();
                isScrollAniByMouse = false;
            }
        }

        /// <summary>
        /// Pan start stops motions, records the start point, temporarily swaps the attached title
        /// for the real group title, and raises TouchScrollStarted. Continuing scrolls by the
        /// displacement. Finish sets a focus hint, flings by velocity times FLICK_WEIGHT, and
        /// updates focus when no fling remains.
        /// </summary>
        private void GestureScrollHandler(PanGestureDetector.DetectedEventArgs e)
        {
            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                layout.StopMotion(ScrollableLayoutManager.MOTION_ALL);
                startScreenPosition = e.PanGesture.ScreenPosition;

                if (SubtitleMotionType == "PushKeep" && AttachedTitle != null)
                {
                    // The swap happens only with more than one group and when group 0's title is
                    // not limited to focus-only display.
                    if (bridge != null && bridge.GetGroupCount() > 1 && !bridge.IsGroupTitleShowOnlyFocused(0))
                    {
                        AttachedTitle.SetVisibility(false);
                        layout.MakeGroupTitleVisible(AttachedTitle.GroupIndex, true);
                    }
                }
                TouchScrollStart();
            }
            else if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                if (layout.CanScrollVertically())
                {
                    layout.ScrollVerticallyBy(e.PanGesture.ScreenDisplacement.Y, recycler, true);
                }
                else if (layout.CanScrollHorizontally())
                {
                    layout.ScrollHorizontallyBy(e.PanGesture.ScreenDisplacement.X, recycler, true);
                }

                // The scroll bar is updated through a queued high-priority task, without
                // animation, while the finger moves.
                UITaskManager.Instance.Add(UpdateScrollBarByGesture,
                    (e.PanGesture.ScreenPosition.X, e.PanGesture.ScreenPosition.Y, false),
                    UITaskManager.Priority.High);
            }
            else if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                UpdateFocusSideByGesture(e);

                float vel = 0;
                if (layout.CanScrollVertically())
                {
                    vel = layout.ScrollVerticallyBy(e.PanGesture.ScreenVelocity.Y * FLICK_WEIGHT, recycler, false, true);
                }
                else if (layout.CanScrollHorizontally())
                {
                    vel = layout.ScrollHorizontallyBy(e.PanGesture.ScreenVelocity.X * FLICK_WEIGHT, recycler, false, true);
                }

                // A zero result means no fling motion, so focus is updated and views recycled
                // right away; otherwise a timer sets focus later and the bar update is animated.
                if (vel.Equals(0))
                {
                    layout.UpdateFocusHandler();
                    layout.RecycleViews(recycler);
                }
                else
                {
                    isScrollAniByMouse = true;
                    layout.StartFocusSetTimer();

                    UITaskManager.Instance.Add(UpdateScrollBarByGesture,
                        (e.PanGesture.ScreenPosition.X, e.PanGesture.ScreenPosition.Y, true),
                        UITaskManager.Priority.High);
                }

                // A release outside the root layout bounds hides the mouse arrow.
                if (e.PanGesture.Position.X < 0 || e.PanGesture.Position.Y < 0 ||
                    e.PanGesture.Position.X > Preset.RootLayout.SizeWidth || e.PanGesture.Position.Y > Preset.RootLayout.SizeHeight)
                {
                    HideMouseArrow();
                }
            }
        }

        /// <summary>
        /// The tuple holds the current X, current Y and an animate flag. Example for a vertical
        /// drag: start Y 500 and current Y 300 give -200, so type -1 measures from the first
        /// complete visible item. In RTL the horizontal sign is flipped.
        /// </summary>
        private void UpdateScrollBarByGesture((float, float, bool) param)
        {
            if (PageBasedScrollBarEnabled)
            {
                UpdateScrollBar(param.Item3);
            }
            else
            {
                if (FixedFocusScrollEnabled)
                {
                    // Fixed-focus lists always measure from the first complete visible item.
                    UpdateScrollBar(param.Item3, -1);
                }
                else
                {
                    if (layout.CanScrollVertically())
                    {
                        UpdateScrollBar(param.Item3, (param.Item2 - startScreenPosition.Y) < 0 ? -1 : 1);
                    }
                    else
                    {
                        if (UIDirection == UIDirection.Ltr)
                        {
                            UpdateScrollBar(param.Item3, (param.Item1 - startScreenPosition.X) < 0 ? -1 : 1);
                        }
                        else
                        {
                            UpdateScrollBar(param.Item3, (param.Item1 - startScreenPosition.X) > 0 ? -1 : 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets which side of the viewport focus should land on after the pan. Negative velocity
        /// gives START and positive END, flipped for horizontal RTL; with zero velocity the net
        /// movement from the start point decides.
        /// </summary>
        private void UpdateFocusSideByGesture(PanGestureDetector.DetectedEventArgs e)
        {
            if (layout.CanScrollVertically())
            {
                if (e.PanGesture.ScreenVelocity.Y < 0)
                {
                    info.FocusHintSide = ScrollableInfo.SideType.START;
                }
                else if (e.PanGesture.ScreenVelocity.Y > 0)
                {
                    info.FocusHintSide = ScrollableInfo.SideType.END;
                }
                else
                {
                    info.FocusHintSide = (e.PanGesture.ScreenPosition.Y - startScreenPosition.Y) < 0 ? ScrollableInfo.SideType.START : ScrollableInfo.SideType.END;
                }
            }
            else
            {
                if (UIDirection == UIDirection.Ltr)
                {
                    if (e.PanGesture.ScreenVelocity.X < 0)
                    {
                        info.FocusHintSide = ScrollableInfo.SideType.START;
                    }
                    else if (e.PanGesture.ScreenVelocity.X > 0)
                    {
                        info.FocusHintSide = ScrollableInfo.SideType.END;
                    }
                    else
                    {
                        info.FocusHintSide = (e.PanGesture.ScreenPosition.X - startScreenPosition.X) < 0 ? ScrollableInfo.SideType.START : ScrollableInfo.SideType.END;
                    }
                }
                else
                {
                    if (e.PanGesture.ScreenVelocity.X < 0)
                    {
                        info.FocusHintSide = ScrollableInfo.SideType.END;
                    }
                    else if (e.PanGesture.ScreenVelocity.X > 0)
                    {
                        info.FocusHintSide = ScrollableInfo.SideType.START;
                    }
                    else
                    {
                        info.FocusHintSide = (e.PanGesture.ScreenPosition.X - startScreenPosition.X) < 0 ? ScrollableInfo.SideType.END : ScrollableInfo.SideType.START;
                    }
                }
            }
        }

        /// <summary>
        /// Horizontal drag editing of the focused item. The item follows the finger but is clamped:
        /// with list width 1000, margins 20 and item width 200, X stays in -20..820. Overlaps swap
        /// with a neighbour, holding at an edge repeats one-step moves, and release commits and
        /// raises TouchEditExit.
        /// </summary>
        private void GestureEditHandler(PanGestureDetector.DetectedEventArgs e)
        {
            if (itemManager.FocusedItem == null || itemManager.FocusedItem.ItemView == null)
            {
                return;
            }

            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                arrowManager.editFromItemIndex = itemManager.FocusedItem.ItemIndex;
                arrowManager.editToItemIndex = itemManager.FocusedItem.ItemIndex;
                info.EditingMode = true;

                startScreenPosition = e.PanGesture.ScreenPosition;
                startItemPosition = itemManager.FocusedItem.ItemView.PositionX;

                minItemPosition = -info.Margin.Start;
                maxItemPosition = SizeWidth + info.Margin.End - itemManager.FocusedItem.ItemView.SizeWidth;
            }
            else if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                float delta = e.PanGesture.ScreenPosition.X - startScreenPosition.X;
                // At either clamp the side is recorded in layout terms, so START is the left edge
                // in LTR and the right edge in RTL.
                if (startItemPosition + delta <= minItemPosition)
                {
                    itemManager.FocusedItem.ItemView.PositionX = minItemPosition;
                    dragToSide = (UIDirection == UIDirection.Ltr) ? ScrollableInfo.SideType.START : ScrollableInfo.SideType.END;
                }
                else if (startItemPosition + delta >= maxItemPosition)
                {
                    itemManager.FocusedItem.ItemView.PositionX = maxItemPosition;
                    dragToSide = (UIDirection == UIDirection.Ltr) ? ScrollableInfo.SideType.END : ScrollableInfo.SideType.START;
                }
                else
                {
                    itemManager.FocusedItem.ItemView.PositionX = startItemPosition + delta;
                    dragToSide = ScrollableInfo.SideType.NONE;
                    // Leaving the edge stops the repeating hold move.
                    dragHoldTimer?.Stop();
                }

                UpdateDragEnterItem(itemManager.FocusedItem);

                // A swap returns early, so the edge timer is not started on the same update.
                if (dragEnterItem != null && SwapCheck(itemManager.FocusedItem, dragEnterItem))
                {
                    MoveItem(itemManager.FocusedItem, dragEnterItem.ItemIndex);
                    return;
                }

                if (dragToSide != ScrollableInfo.SideType.NONE)
                {
                    if (dragHoldTimer == null)
                    {
                        // Repeats every 350 ms while the item is held at an edge.
                        dragHoldTimer = new Timer(350);
                        dragHoldTimer.Tick += OnDragHoldTimerTick;
                    }

                    if (!dragHoldTimer.IsRunning())
                    {
                        dragHoldTimer.Start();
                    }
                }
            }
            else if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                if (dragEnterItem != null && dragEnterItem.ItemView != null)
                {
                    dragEnterItem.ItemView.Opacity = Constant.OPACITY_ORIGINAL;
                }
                dragHoldTimer?.Stop();
                // Built before EditModeExit, which resets the arrow manager, so it carries the
                // final edit indices.
                ListEventArgs args = new ListEventArgs
                {
                    EventType = ScrollableBase.ListEventType.TouchEditExit,
                    param = new int[] { arrowManager.editGroupIndex, arrowManager.editFromItemIndex, arrowManager.editGroupIndex, arrowManager.editToItemIndex },
                    data = new object[] { itemManager.FocusedItem.ItemView, null }
                };

                info.EditingMode = false;
                EditModeExit(true);
                listEventHandlers?.Invoke(this, args);
            }
        }

        /// <summary>
        /// Moves the edited item one step toward the held side; returning info.EditingMode keeps
        /// the timer repeating until editing ends.
        /// </summary>
        private bool OnDragHoldTimerTick(object source, Timer.TickEventArgs e)
        {
            if (dragToSide == ScrollableInfo.SideType.NONE || itemManager.FocusedItem == null)
            {
                return false;
            }

            if (dragToSide == ScrollableInfo.SideType.START)
            {
                MoveItem(itemManager.FocusedItem, itemManager.FocusedItem.ItemIndex - 1);
            }
            else
            {
                MoveItem(itemManager.FocusedItem, itemManager.FocusedItem.ItemIndex + 1);
            }

            return info.EditingMode;
        }

        /// <summary>
        /// Ignored when the range ends are equal or the target lies outside
        /// editItemIndex1..editItemIndex2. The event is built before the layout move so it records
        /// the item's index before the move.
        /// </summary>
        private void MoveItem(ScrollableItem editingItem, int toIndex)
        {
            if (editingItem == null || editingItem.ItemView == null)
            {
                return;
            }

            if (arrowManager.editItemIndex1 == arrowManager.editItemIndex2
                || toIndex < arrowManager.editItemIndex1
                || toIndex > arrowManager.editItemIndex2)
            {
                return;
            }

            UpdateMovingArrow(toIndex);

            ListEventArgs args = new ListEventArgs
            {
                EventType = ScrollableBase.ListEventType.ItemMoved,
                param = new int[] { editingItem.GroupIndex, editingItem.ItemIndex, editingItem.GroupIndex, toIndex },
                data = new object[] { editingItem.ItemView, null }
            };

            layout.MoveItem(editingItem.GroupIndex, editingItem.ItemIndex, toIndex, recycler);
            arrowManager.editToItemIndex = toIndex;
            listEventHandlers?.Invoke(this, args);

            // Restored after the move because the overlapped neighbour may now be the item that
            // was swapped.
            if (dragEnterItem != null && dragEnterItem.ItemView != null)
            {
                dragEnterItem.ItemView.Opacity = Constant.OPACITY_ORIGINAL;
            }
        }

        /// <summary>
        /// The current overlap is kept while the horizontal spans still touch; otherwise the first
        /// loaded item of the same group whose span overlaps is dimmed and becomes the new overlap.
        /// </summary>
        private void UpdateDragEnterItem(ScrollableItem draggingItem)
        {
            if (dragEnterItem != null && dragEnterItem.ItemView != null)
            {
                // Example: dragged X 300 and width 200 span 300..500; a neighbour with Left 520 no
                // longer overlaps, because 500 < 520.
                if (draggingItem.ItemView.PositionX + draggingItem.ItemView.SizeWidth < dragEnterItem.Rect.Left()
                    || draggingItem.ItemView.PositionX > dragEnterItem.Rect.Right())
                {
                    dragEnterItem.ItemView.Opacity = Constant.OPACITY_ORIGINAL;
                    dragEnterItem = null;
                }
            }

            if (dragEnterItem == null)
            {
                int childCount = childHelper.GetChildCount();
                for (int i = 0; i < childCount; i++)
                {
                    ScrollableItem childItem = childHelper.GetChildAt(i);
                    if (childItem == null || childItem.ItemView == null)
                        continue;

                    if (childItem.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW
                        && childItem.GroupIndex == draggingItem.GroupIndex
                        && childItem != draggingItem
                        && !(draggingItem.ItemView.PositionX + draggingItem.ItemView.SizeWidth < childItem.Rect.Left()
                        || draggingItem.ItemView.PositionX > childItem.Rect.Right()))
                    {
                        dragEnterItem = childItem;
                        dragEnterItem.ItemView.Opacity = Constant.OPACITY_DIM;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A swap happens only when the dragged item's centre lies strictly inside the neighbour: X
        /// 300, width 200 gives centre 400, which is inside 350..550.
        /// </summary>
        private bool SwapCheck(ScrollableItem draggingItem, ScrollableItem enterItem)
        {
            float itemCenterPosition = draggingItem.ItemView.PositionX + draggingItem.ItemView.SizeWidth / 2.0f;
            if (itemCenterPosition > enterItem.Rect.Left() && itemCenterPosition < enterItem.Rect.Right())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies bridge change notifications. The layout's geometry info is updated before the
        /// item manager, so views are placed with the new group sizes. param[0] is the group where
        /// one is used.
        /// </summary>
        private void OnItemEvent(object sender, Bridge.ItemEventArgs e)
        {
            switch (e.EventType)
            {
                case Bridge.ItemEventTypes.Insert:
                    FluxLogger.Info("[{0}][{1}] total group count: {2} total item count : {3} of group {4}", ID, Name, bridge?.GetGroupCount() ?? 0, bridge?.GetItemCount(e.param[0]) ?? 0, e.param[0]);

                    layout?.ScrollableLayoutInfo?.Insert(e.param[0], e.param[1], e.param[2]);
                    itemManager.OnItemRangeInserted(this, layout, e.param[0], e.param[1], e.param[2], Convert.ToBoolean(e.param[3]));
                    break;

                case Bridge.ItemEventTypes.Remove:
                    FluxLogger.Info("[{0}][{1}] total group count: {2} total item count : {3} of group {4}", ID, Name, bridge?.GetGroupCount() ?? 0, bridge?.GetItemCount(e.param[0]) ?? 0, e.param[0]);

                    layout?.ScrollableLayoutInfo?.Remove(e.param[0], e.param[1], e.param[2]);
                    itemManager.OnItemRangeRemoved(this, layout, info, e.param[0], e.param[1], e.param[2], Convert.ToBoolean(e.param[3]));

                    UpdateScrollShadow();
                    break;

                case Bridge.ItemEventTypes.Move:
                    OnItemMoved(e.param[0], e.param[1], e.param[2]);
                    break;

                case Bridge.ItemEventTypes.Change:
                    itemManager.OnItemRangeChanged(this, e.param[0], e.param[1], e.param[2]);
                    break;

                // A plain reset restarts at group 0, item 0 with the invalid-offset marker and the
                // bridge's flag; ResetTo takes group, item and offset from the event and passes
                // false.
                case Bridge.ItemEventTypes.Reset:
                    layout?.ScrollableLayoutInfo?.ResetGroupInfos();
                    int count = bridge?.GetItemCount(0) ?? -1;
                    itemManager.OnItemReset(this, layout, 0, 0, count, LinearLayoutManagerinternal.INVALID_OFFSET, Convert.ToBoolean(e.param[0]));
                    break;

                case Bridge.ItemEventTypes.ResetTo:
                    layout?.ScrollableLayoutInfo?.ResetGroupInfos();
                    int count2 = bridge?.GetItemCount(0) ?? -1;
                    itemManager.OnItemReset(this, layout, e.param[0], e.param[1], count2, e.param[2], false);
                    break;

                case Bridge.ItemEventTypes.TitleChange:
                    itemManager.OnTitleChanged(this, e.param[0]);
                    break;

                case Bridge.ItemEventTypes.AddNewGroup:
                    // Adding a group can leave "PushKeep" in a horizontal, non-fixed layout with
                    // several groups, which falls back to "Push" as in SetBridge.
                    if (info.SubtitleMotionType == "PushKeep")
                        if (bridge.GetGroupCount() > 1 && layout?.CanScrollHorizontally() == true && !FixedFocusScrollEnabled)
                            SubtitleMotionType = "Push";

                    layout?.ScrollableLayoutInfo?.AddGroup(e.param[0]);
                    itemManager.OnGroupAdded(this, e.param[0]);
                    break;

                case Bridge.ItemEventTypes.RemoveGroup:
                    itemManager.OnGroupRemoved(this, layout, e.param[0], e.param[1]);
                    break;
            }
        }

        /// <summary>
        /// In edit mode, a move reported by the bridge is followed in the layout; a zero distance
        /// is ignored. Outside edit mode, the move is applied through MovingExit without submit.
        /// Example: a move 2 to 5 calls MovingExit(g,5,2,false), which moves layout item 2 to 5.
        /// </summary>
        private void OnItemMoved(int groupStart, int itemFrom, int itemTo)
        {
            FluxLogger.Fatal("[{0}][{1}] groupStart:{2} itemFrom:{3} itemTo:{4}", ID, Name, groupStart, itemFrom, itemTo);
            if (editModeEnabled)
            {
                if ((Math.Abs(itemTo - itemFrom)) == 0)
                {
                    return;
                }

                UpdateMovingArrow(itemTo);
                layout.MoveItem(groupStart, itemFrom, itemTo, recycler);
            }
            else
            {
                MovingExit(groupStart, itemTo, itemFrom, false);
            }
        }

        /// <summary>
        /// Watches global focus changes while an item holds focus. A cleared focus, or a move from
        /// an item of this list to a view outside it, records a pending loss; a move between items
        /// of this list clears it.
        /// </summary>
        private void OnInstanceFocusChanged(object sender, FocusManager.FocusChangedEventArgs e)
        {
            if (!HasBody())
            {
                // It's a safe code that added because Dispose function is called although FluxApplication is closeding.
                FluxLogger.Warn("[{0}] It seems list's native dali object is already disposed !!", ID);
            }
            else if (e.CurrentView == null)
            {
                FluxLogger.Warn("[{0}] CurrentView is null, should notice FLUX.Component team !! ", ID);
            }
            else if (e.NextView == null)
            {
                FluxLogger.Info("[{0}] CurrentView:[{1}] {2}, NextView is null, maybe someone called FocusManager.Instance.clearFocus() !! ", ID, e.CurrentView.ID, e.CurrentView.Name);
                // If FocusedPendingLost is true, this case must have been done and focus info must have been cleared already.
                if (!focusInfo.FocusPendingLost)
                {
                    focusInfo.UpdateFocusInfo(true, -1);
                }
            }
            else
            {
                FluxLogger.Info("[{0}][{1}] CurrentView:[{2}] {3} NextView:[{4}]{5}", ID, Name, e.CurrentView.ID, e.CurrentView.Name, e.NextView.ID, e.NextView.Name);

                // Item views are direct children of the list, so the parent tells whether each
                // view belongs here.
                if (e.CurrentView.GetParent() == null || e.NextView.GetParent() == null)
                {
                    FluxLogger.Warn("[{0}] CurrentView or NextView's parent is null, should notice FLUX.Component team !! ", ID);
                }
                else if (e.CurrentView.GetParent() == this)
                {
                    if (e.NextView.GetParent() != this)
                    {
                        // If FocusedPendingLost is true, this case must have been done and focus info must have been cleared already.
                        if (!focusInfo.FocusPendingLost)
                        {
                            focusInfo.UpdateFocusInfo(true, -1);
                        }
                    }
                    else
                    {
                        focusInfo.Reset();
                    }
                }
            }
        }

        private void OnVisibilityChanged(object sender, View.VisibilityChangedEventArgs e)
        {
            FluxLogger.Fatal("[{0}][{1}] Visibility: {2}", ID, Name, Convert.ToInt32(e.Visibility));

            if (e.Visibility == false)
            {
                // Back from Home.
                // When user presses Home key on the application, the app launches the home Window.
                // But last focused item still has focus. It means rectangle is still drawed on the screen.
                // We expect the last focused item should lostFocus, but it is not allowed by Dali-Core.
                if (itemManager != null && itemManager.FocusedItem != null && itemManager.FocusedItem.ItemView != null && itemManager.FocusedItem.ItemView.Selected)
                {
                    // Update state and dispatch group title animation
                    itemManager.FocusedItem.CurrentState = StateUtility.Normal;
                    itemManager.FocusedItem.ItemView.Selected = false;
                }
            }
        }

        /// <summary>
        /// Needs a bridge, a layout that supports attached titles, and no existing title. The title
        /// comes from the bridge for group 0's title type, with the preset as fallback, and is
        /// added as a child at the top padding.
        /// </summary>
        internal void CheckAndCreateAttachedTitle()
        {
            if (bridge == null || layout == null || !layout.SupportAttachedTitle())
                return;

            if (AttachedTitle == null)
            {
                Component title = bridge.OnCreateGroupTitle(bridge.GetGroupTitleType(0));
                Component titleView = (title != null) ? title : Preset?.OnCreateGroupTitle();
                if (titleView == null)
                {
                    return;
                }

                AttachedTitle = new AttachTitle(titleView, layout);
                AttachedTitle.GroupChanged += OnAttachedGroupChanged;

                Add(AttachedTitle.TitleView);
                AttachedTitle.TitleView.PositionY = info.Padding.Top;
            }
        }

        internal void CleanAndDestroyAttachedTitle()
        {
            if (AttachedTitle != null)
            {
                AttachedTitle.GroupChanged -= OnAttachedGroupChanged;
                AttachedTitle.Dispose();
                AttachedTitle = null;
            }
        }

        /// <summary>
        /// The attached title now shows the next group, so that group's own title is hidden. Moving
        /// back by one, with wrap-around, shows the current group's title again. With 4 groups,
        /// current 2 and next 1 gives (1+1)%4 = 2; current 0 and next 3 gives (3+1)%4 = 0.
        /// </summary>
        void OnAttachedGroupChanged(object sender, AttachTitle.GroupChangedEventArgs e)
        {
            FluxLogger.Info("CurrentGroupIndex: {0}, NextGroupIndex: {1}", e.CurrentGroupIndex, e.NextGroupIndex);

            if (((e.NextGroupIndex + 1) % bridge.GetGroupCount()) == (e.CurrentGroupIndex))
            {
                layout.MakeGroupTitleVisible(e.CurrentGroupIndex, true);
            }
            layout.MakeGroupTitleVisible(e.NextGroupIndex, false);
        }

        /// <summary>
        /// Title motion needs animation support, no long-press mode, and a target group whose title
        /// is not focus-only.
        /// </summary>
        private bool AttachedTitleMotionEnabled(int prevGroupIndex, int newGroupIndex)
        {

            return FeatureManager.IsSupportFluxAnimation && !info.LongPressMode && !bridge.IsGroupTitleShowOnlyFocused(newGroupIndex);

        }

        /// <summary>
        /// Moves the attached title for a focus change: fade or re-attach when the title group
        /// changes, a position animation toward the focus-dependent Y, and a padding shift on the
        /// real titles of the groups left and entered.
        /// </summary>
        private void UpdateAttachedTitle(ScrollableItem preFocusItem, ScrollableItem newFocusItem)
        {
            FluxLogger.Info("[{0}][{1}] preFocus: [{2}]{3},{4}", ID, Name, preFocusItem?.ItemView?.ID ?? 0, preFocusItem?.GroupIndex ?? -1, preFocusItem?.ItemIndex ?? -1);
            FluxLogger.Info("newFocus: [{0}]{1},{2}", newFocusItem?.ItemView?.ID ?? 0, newFocusItem?.GroupIndex ?? -1, newFocusItem?.ItemIndex ?? -1);

            if (AttachedTitle == null || layout == null || bridge == null)
            {
                return;
            }

            if (!layout.SupportAttachedTitle())
            {
                return;
            }
            ScrollableItem item = layout.GetTitleAttachItem(preFocusItem, newFocusItem);
            if (item == null)
            {
                return;
            }

            // Running title animations are finished before new ones are configured for this
            // change.
            groupTitleAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);

            if (preFocusItem != null && preFocusItem.ItemView != null && newFocusItem != null && newFocusItem.ItemView != null)
            {
                if (bridge.GetGroupCount() == 1)
                {
                    return;
                }

                if (item.GroupIndex != AttachedTitle.GroupIndex)
                {
                    if (AttachedTitleMotionEnabled(AttachedTitle.GroupIndex, item.GroupIndex))
                    {
                        // Moving forward by exactly one group fades the title out; any other jump
                        // re-attaches it to the new group and fades it in. With 3 groups, title 2
                        // and item group 0 gives (2+1)%3 = 0, so it fades out.
                        if (((AttachedTitle.GroupIndex + 1) % bridge.GetGroupCount()) == (item.GroupIndex))
                        {
                            AttachedTitle.FadeOut();
                        }
                        else
                        {
                            AttachedTitle.AttachTo(item, newFocusItem, bridge, info, false);
                            AttachedTitle.FadeIn();
                        }
                    }
                    else
                    {
                        AttachedTitle.AttachTo(item, newFocusItem, bridge, info, !info.LongPressMode);
                    }
                }
                else
                {
                    AttachedTitle.AttachTo(item, newFocusItem, bridge, info, !info.LongPressMode);
                }
            }
            else if (preFocusItem != null && newFocusItem == null)
            {
                // On focus loss the title is re-attached only for push-back lists; the last
                // argument is true when it stays in the same group.
                if (PushedBackEnabled)
                {
                    AttachedTitle.AttachTo(item, null, bridge, info, item.GroupIndex == AttachedTitle.GroupIndex);
                }
            }
            else if (preFocusItem == null && newFocusItem != null)
            {
                // No title motion when focus enters during long-press mode.
                if (info.LongPressMode)
                {
                    return;
                }

                if ((PushedBackEnabled))
                {
                    if (item.GroupIndex > AttachedTitle.GroupIndex && AttachedTitleMotionEnabled(AttachedTitle.GroupIndex, item.GroupIndex))
                    {
                        AttachedTitle.FadeOut();
                    }
                    else
                    {
                        AttachedTitle.AttachTo(item, newFocusItem, bridge, info, item.GroupIndex == AttachedTitle.GroupIndex);
                    }
                }
            }

            // Update Title position
            float dstTitleY = AttachedTitle.GetDestinationYByFocus(newFocusItem, item, info);
            // Set by any animation configured below, so Play runs only once and only if something
            // changed.
            bool isMotionAdded = false;

            if (!(dstTitleY.Equals(AttachedTitle.TitleView.PositionY)))
            {
                groupTitleAnimation.ConfigureAnimation(AttachedTitle.TitleView, "Push", false, dstTitleY);
                isMotionAdded = true;
            }

            // The group that lost focus has its title padding reset to 0 and animated back to its
            // rect Y.
            if (preFocusItem != null && (newFocusItem == null || preFocusItem.GroupIndex != newFocusItem.GroupIndex))
            {
                var oldGroupTitleItem = itemManager.GetItem(preFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
                if (oldGroupTitleItem != null && oldGroupTitleItem.Padding.Top != 0)
                {
                    oldGroupTitleItem.Padding.Top = 0;
                    groupTitleAnimation.ConfigureAnimation(oldGroupTitleItem.ItemView, "Push", false, oldGroupTitleItem.Rect.Y);
                    isMotionAdded = true;
                }
            }
            if (newFocusItem != null && (preFocusItem == null || newFocusItem.GroupIndex != preFocusItem.GroupIndex))
            {
                var newGroupTitleItem = itemManager.GetItem(newFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
                if (newGroupTitleItem != null)
                {
                    float offsetY = GetGroupTitleOffsetY(newGroupTitleItem, newFocusItem);

                    if (newGroupTitleItem.Padding.Top != (int)offsetY)
                    {
                        newGroupTitleItem.Padding.Top = (int)offsetY;
                        // A title of a later group than the attached one is moved instantly;
                        // otherwise the move is animated.
                        if (item.GroupIndex == newGroupTitleItem.GroupIndex && item.GroupIndex > AttachedTitle.GroupIndex)
                        {
                            newGroupTitleItem.ItemView.PositionY = newGroupTitleItem.Rect.Y + newGroupTitleItem.Padding.Top;
                        }
                        else
                        {
                            groupTitleAnimation.ConfigureAnimation(newGroupTitleItem.ItemView, "Push", false, newGroupTitleItem.Rect.Y + newGroupTitleItem.Padding.Top);

                            isMotionAdded = true;
                        }
                    }
                }
            }

            if (isMotionAdded)
            {
                groupTitleAnimation.Play();
            }
        }

        /// <summary>
        /// Offsets a focused title by half the height growth of the focused item: height 200 with
        /// focus scale Y 1.1 gives -200*0.1/2 = -10. Returns 0 when the title is not focused or in
        /// long-press mode.
        /// </summary>
        private float GetGroupTitleOffsetY(ScrollableItem groupTitleItem, ScrollableItem focusedItem)
        {
            if (groupTitleItem.ItemView.Focused && !info.LongPressMode)
            {
                return -focusedItem.ItemView.SizeHeight * (layout.GetItemScaleFactorByState(focusedItem, StateUtility.Focused).Y - 1f) / 2f;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// True for "Hide", and for "Push" when the layout scrolls horizontally, push-back is off,
        /// or a grid pushes back horizontally; false in all other cases.
        /// </summary>
        private bool CheckTitleMotionNeeded()
        {
            if (SubtitleMotionType == "Hide")
            {
                return true;
            }
            if (SubtitleMotionType == "Push")
            {
                if (layout?.CanScrollHorizontally() == true)
                {
                    return true;
                }
                if (!PushedBackEnabled)
                {
                    return true;
                }

                GridLayoutManager l = layout as GridLayoutManager;
                if (l != null && l.GridVPushBackHorizontally)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes focus from a group title while keeping its bottom edge fixed: rect Y 100 and
        /// height 60 (bottom 160) with a new view height 40 give rect Y 120.
        /// </summary>
        private void KillGroupTitleFocus(ScrollableItem titleItem)
        {
            if (!(titleItem != null && titleItem.ItemView != null) || !titleItem.ItemView.Focused)
            {
                return;
            }

            titleItem.ItemView.KillFocus();
            float bottom = titleItem.Rect.Y + titleItem.Rect.Height;
            titleItem.Rect.Height = titleItem.ItemView.SizeHeight;
            titleItem.Rect.Y = bottom - titleItem.Rect.Height;
            titleItem.ItemView.PositionY = titleItem.Rect.Y + titleItem.Padding.Top;
        }

        /// <summary>
        /// Same bottom-anchored update as KillGroupTitleFocus, used when the title gains focus and
        /// its view height changes.
        /// </summary>
        private void SetGroupTitleFocus(ScrollableItem titleItem)
        {
            if (!(titleItem != null && titleItem.ItemView != null) || titleItem.ItemView.Focused)
            {
                return;
            }

            titleItem.ItemView.SetFocus();
            float bottom = titleItem.Rect.Y + titleItem.Rect.Height;
            titleItem.Rect.Height = titleItem.ItemView.SizeHeight;
            titleItem.Rect.Y = bottom - titleItem.Rect.Height;
            titleItem.ItemView.PositionY = titleItem.Rect.Y + titleItem.Padding.Top;
        }

        /// <summary>
        /// Gives the attached title focus only when the new focus is in its group, then moves title
        /// focus from the old group's title to the new one when the group changes.
        /// </summary>
        private void UpdateTitleState(ScrollableItem preFocusItem, ScrollableItem newFocusItem)
        {
            if (AttachedTitle != null)
            {
                ScrollableItem item = layout?.GetTitleAttachItem(preFocusItem, newFocusItem);
                if (item != null)
                {
                    if (newFocusItem != null && item.GroupIndex == newFocusItem.GroupIndex)
                    {
                        AttachedTitle.SetFocus();
                    }
                    else
                    {
                        AttachedTitle.KillFocus();
                    }
                }
            }

            FluxLogger.Info("[{0}][{1}] preFocus: [{2}] {3},{4}", ID, Name, preFocusItem?.ItemView?.ID ?? 0, preFocusItem?.GroupIndex ?? -1, preFocusItem?.ItemIndex ?? -1);
            FluxLogger.Info("newFocus: [{0}] {1},{2}", newFocusItem?.ItemView?.ID ?? 0, newFocusItem?.GroupIndex ?? -1, newFocusItem?.ItemIndex ?? -1);

            if (preFocusItem != null && (newFocusItem == null || preFocusItem.GroupIndex != newFocusItem.GroupIndex))
            {
                KillGroupTitleFocus(itemManager.GetItem(preFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE));
            }

            if (newFocusItem != null && (preFocusItem == null || newFocusItem.GroupIndex != preFocusItem.GroupIndex))
            {
                var groupTitle = itemManager.GetItem(newFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
                SetGroupTitleFocus(groupTitle);
            }
        }

        /// <summary>
        /// Animates group titles that overlap the focused item. "PushKeep" is handled by
        /// UpdateAttachedTitle. For other motion types, the previous group's title returns to its
        /// rect when overlap ends and the new group's title moves when overlap begins; in "Push"
        /// the padding shifts by half the focus growth.
        /// </summary>
        private void UpdateGroupTitle(ScrollableItem preFocusItem, ScrollableItem newFocusItem)
        {
            FluxLogger.Info("[{0}][{1}] preFocus: [{2}] {3},{4}", ID, Name, preFocusItem?.ItemView?.ID ?? 0, preFocusItem?.GroupIndex ?? -1, preFocusItem?.ItemIndex ?? -1);
            FluxLogger.Info("newFocus: [{0}] {1},{2} {3} LongPressMode:{4}", newFocusItem?.ItemView?.ID ?? 0, newFocusItem?.GroupIndex ?? -1, newFocusItem?.ItemIndex ?? -1, SubtitleMotionType, Convert.ToInt32(info.LongPressMode));

            if (info.SubtitleMotionType == "PushKeep")
            {
                UpdateAttachedTitle(preFocusItem, newFocusItem);
                return;
            }

            if (layout == null || !CheckTitleMotionNeeded())
            {
                return;
            }

            groupTitleAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            if (preFocusItem != null && newFocusItem != null)
            {
                ScrollableItem preGroupTitleItem = itemManager.GetItem(preFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
                ScrollableItem newGroupTitleItem = itemManager.GetItem(newFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
                bool doesPreTitleOverlaidOnItem = layout.IsOverlaidOnTitle(preFocusItem, preGroupTitleItem);
                bool doesNewTitleOverlaidOnItem = layout.IsOverlaidOnTitle(newFocusItem, newGroupTitleItem);

                if (preFocusItem.GroupIndex == newFocusItem.GroupIndex)
                {
                    if (doesPreTitleOverlaidOnItem && !doesNewTitleOverlaidOnItem)
                    {
                        if (SubtitleMotionType == "Push")
                        {
                            preGroupTitleItem.Padding.Top = 0;
                        }
                        groupTitleAnimation.ConfigureAnimation(preGroupTitleItem.ItemView, SubtitleMotionType, false, preGroupTitleItem.Rect.Y + preGroupTitleItem.Padding.Top);
                        groupTitleAnimation.Play();
                    }
                    else if (!doesPreTitleOverlaidOnItem && doesNewTitleOverlaidOnItem)
                    {
                        // New-title motion is skipped in long-press mode, so titles do not jump on
                        // every fast step.
                        if (info != null && !info.LongPressMode)
                        {
                            if (SubtitleMotionType == "Push")
                            {
                                float height = newFocusItem.ItemView.SizeHeight;
                                newGroupTitleItem.Padding.Top = (int)(-height * (layout.GetItemScaleFactorByState(newFocusItem, StateUtility.Focused).Y - 1f) / 2f);
                            }
                            groupTitleAnimation.ConfigureAnimation(newGroupTitleItem.ItemView, SubtitleMotionType, true, newGroupTitleItem.Rect.Y + newGroupTitleItem.Padding.Top);
                            groupTitleAnimation.Play();
                        }
                    }
                }
                else
                {
                    if (doesPreTitleOverlaidOnItem || doesNewTitleOverlaidOnItem)
                    {
                        if (doesPreTitleOverlaidOnItem)
                        {
                            if (SubtitleMotionType == "Push")
                            {
                                preGroupTitleItem.Padding.Top = 0;
                            }
                            groupTitleAnimation.ConfigureAnimation(preGroupTitleItem.ItemView, SubtitleMotionType, false, preGroupTitleItem.Rect.Y + preGroupTitleItem.Padding.Top);
                        }

                        if (doesNewTitleOverlaidOnItem && info != null && !info.LongPressMode)
                        {
                            if (SubtitleMotionType == "Push")
                            {
                                float height = newFocusItem.ItemView.SizeHeight;
                                newGroupTitleItem.Padding.Top = (int)(-height * (layout.GetItemScaleFactorByState(newFocusItem, StateUtility.Focused).Y - 1f) / 2f);
                            }
                            groupTitleAnimation.ConfigureAnimation(newGroupTitleItem.ItemView, SubtitleMotionType, true, newGroupTitleItem.Rect.Y + newGroupTitleItem.Padding.Top);
                        }
                        groupTitleAnimation.Play();
                    }
                }
            }
            else if (preFocusItem != null && newFocusItem == null)
            {

                ScrollableItem preGroupTitleItem = itemManager.GetItem(preFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
                bool doesPreTitleOverlaidOnItem = layout.IsOverlaidOnTitle(preFocusItem, preGroupTitleItem);
                if (doesPreTitleOverlaidOnItem)
                {
                    if (SubtitleMotionType == "Push")
                    {
                        preGroupTitleItem.Padding.Top = 0;
                    }
                    groupTitleAnimation.ConfigureAnimation(preGroupTitleItem.ItemView, SubtitleMotionType, false, preGroupTitleItem.Rect.Y + preGroupTitleItem.Padding.Top);
                    groupTitleAnimation.Play();
                }
            }
            else if (preFocusItem == null && newFocusItem != null)
            {

                ScrollableItem newGroupTitleItem = itemManager.GetItem(newFocusItem.GroupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
                bool doesNewTitleOverlaidOnItem = layout.IsOverlaidOnTitle(newFocusItem, newGroupTitleItem);
                if (doesNewTitleOverlaidOnItem)
                {
                    if (SubtitleMotionType == "Push")
                    {
                        float height = newFocusItem.ItemView.SizeHeight;
                        newGroupTitleItem.Padding.Top = (int)(-height * (layout.GetItemScaleFactorByState(newFocusItem, StateUtility.Focused).Y - 1f) / 2f);
                    }
                    groupTitleAnimation.ConfigureAnimation(newGroupTitleItem.ItemView, SubtitleMotionType, true, newGroupTitleItem.Rect.Y + newGroupTitleItem.Padding.Top);
                    groupTitleAnimation.Play();
                }
            }
        }

        /// <summary>
        /// Scrolls so the item sits at the start side (offset 0) or the end side (offset of the
        /// list width or height); a horizontal list 1920 wide gives 1920 for the end side. If
        /// focused, focus follows after the scroll through the focus timer.
        /// </summary>
        private void ShowItemOnSide(int groupIndex, int itemIndex, bool startSide)
        {
            if (layout == null)
                return;

            // if focused, when page move, focus should be moved too
            bool focused = IsFocused;
            // load and show item
            int offset = 0;
            if (layout.CanScrollHorizontally())
            {
                if (!startSide)
                    offset = (int)SizeWidth;
            }
            else
            {
                if (!startSide)
                    offset = (int)SizeHeight;
            }

            if (focused)
            {
                // Fixed-focus lists always hint START, because focus stays at a fixed place.
                info.FocusHintSide = (!startSide && !FixedFocusScrollEnabled) ? ScrollableInfo.SideType.END : ScrollableInfo.SideType.START;
                layout.StartFocusSetTimer();
            }

            layout.ScrollToPositionWithOffset(groupIndex, itemIndex, offset, recycler, true);
        }

        /// <summary>
        /// Ignores out-of-range indices, stops motions, and records a pending focus index when
        /// focusSet is true. A loaded item is focused or scrolled on screen. An unloaded one goes
        /// to its group folder when one exists; otherwise the layout jumps there and the new view
        /// is focused.
        /// </summary>
        private void ScrollTo(int groupIndex, int itemIndex, bool focused, bool focusSet)
        {
            if (layout == null || groupIndex < 0 || groupIndex >= layout.GetGroupCount() || itemIndex < 0 || itemIndex >= layout.GetItemCount(groupIndex))
            {
                return;
            }

            layout.StopMotion(ScrollableLayoutManager.MOTION_ALL);

            Component view = null;
            ScrollableItem targetItem = itemManager.GetItem(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_VIEW);
            if (focusSet)
            {
                info.SetPendingFocusIndex(groupIndex, itemIndex);
            }

            // The item view may exist without being loaded into this list yet, so the layout has
            // to scroll before a view can be fetched.
            if (targetItem == null) // even if there is view, but it is not loaded yet
            {
                ScrollableItem folderItem = itemManager.GetItem(groupIndex, -1, ScrollableItem.Type.TYPE_GROUP_FOLDER);
                if (folderItem != null)
                {
                    view = focused ? folderItem.ItemView : null;
                }
                else
                {
                    layout.ScrollToPosition(groupIndex, itemIndex);
                    view = focused ? GetLoadedItemView(groupIndex, itemIndex) : null;
                }

                if (view != null)
                {
                    FocusManager.Instance.SetCurrentFocusView(view);
                }
            }
            else
            {
                if (focusSet)
                {
                    FocusManager.Instance.SetCurrentFocusView(targetItem.ItemView);
                }
                else
                {
                    layout.RequestChildOnScreen(this, targetItem, recycler);
                }
            }

            FluxLogger.Info("[{0}][{1}] groupIndex: {2} itemIndex: {3}, focused:{4}, focusSet:{5}", ID, Name, groupIndex, itemIndex, Convert.ToInt32(focused), Convert.ToInt32(focusSet));
            FluxLogger.Info("targetView:[{0}]{1} focusedView:[{2}]{3}", targetItem?.ItemView?.ID ?? 0, targetItem?.ItemView?.Name, view?.ID ?? 0, view?.Name);
        }

        /// <summary>
        /// Kinds of ListEvent notification; the meaning of each ListEventArgs slot depends on this
        /// type.
        /// </summary>
        public enum ListEventType
        {
            FocusChange,
            FocusMoveOut,
            FocusMoveIn,
            ItemMoved,
            ItemDeleted,
            ItemInserted,
            TouchScrollStarted,
            TouchScrollFinished,
            TouchEditExit
        }

        public class ItemClickEventArgs : EventArgs
        {
            public string Type;
            public int GroupIndex;
            public int ItemIndex;
            public Component ItemView;
        }

        /// <summary>
        /// param always has four ints and data two objects. FocusChange uses [oldGroup, oldItem,
        /// newGroup, newItem] with -1 for none. ItemMoved and TouchEditExit use [group, from,
        /// group, to].
        /// </summary>
        public class ListEventArgs : EventArgs
        {
            public ListEventType EventType { get; set; }
            public int[] param = new int[4];
            public object[] data = new object[2];
        }
        #endregion
    }
}
