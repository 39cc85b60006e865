using System;
using System.Collections.Generic;
using Tizen.NUI;
using static Tizen.TV.FLUX.Component.MotionSpec;
using View = Tizen.NUI.BaseComponents.View;

namespace Tizen.TV.FLUX.Component
{
    internal abstract class ScrollableLayoutManager
    {
        /// <summary>
        /// Fixed places the focused item at the padded start plus FixedFocusOffset. Center centres
        /// it in the padded area.
        /// </summary>
        public enum FixedFocusTypes
        {
            Fixed,
            Center,
        }

        static readonly internal string MOTION_ALL = "All";
        static readonly internal string MOTION_SCROLL = "Scroll";
        static readonly internal string LOOP_ONEWAY = "OneWay";
        static readonly internal string LOOP_TWOWAY = "TwoWay";
        static private readonly float INVALID_VALUE = -1.0f;
        static private readonly int FLICK_SCROLL_ANIMATION_DURATION = 300;
        static private readonly uint FOCUS_SET_TIMER_DURATION = 500;

        public bool FixedFocusScrollEnabled { get; set; } = false;
        public FixedFocusTypes FixedFocusType { get; set; } = FixedFocusTypes.Fixed;
        public int FixedFocusOffset { get; set; } = 0;
        public bool LastPageBlankEnabled { get; set; } = false;
        /// <summary>
        /// Valid values are 0 to 1. The default of -1 turns off showing part of the next item.
        /// </summary>
        public float LastItemVisibleRatio { get; set; } = -1.0f;
        /// <summary>
        /// INVALID_VALUE (-1) means the scale comes from the item's Focused state.
        /// </summary>
        public float PushBackScaleFactor { get; set; } = INVALID_VALUE;

        public float SelectedScaleFactor { get; set; } = INVALID_VALUE;

        // CacheSize means number of frame that fills with content outside of screen.
        // When cacheSize is 1, the number of frames is about 5.
        internal int CacheSize { get; set; } = 1;

        // Whether to unfold the group when the group is folded on focus when false, the group is folded when on select.
        // Defining the grouping structure folded or unfolded only on Focus can improve performance.
        // However, in theory, the grouping structure folded or unfolded on select can fix the scrollbar length and scroll area until edit mode.
        internal bool KeepUnfoldedAtSelectState { get; set; } = true;
        internal string LoopMode = LOOP_ONEWAY;

        internal ScrollableInfo info;

        internal Tizen.NUI.AlphaFunction ScrollCurve { get; set; } = CurveValues.ScrollCurve01;

        internal int ScrollDuration { get; set; } = Constant.DURATION_DEFAULT_SCROLL;

        internal int LayoutRepeatKeyInterval = Constant.DURATION_DEFAULT_SCROLL;
        /// <summary>
        /// Items wait here, marked PendingRecycle, until the scroll animation finishes or
        /// RecycleChildren flushes them.
        /// </summary>
        private List<ScrollableItem> pendingRecycleViews = new List<ScrollableItem>();
        /// <summary>
        /// Per-group title heights in pixels, keyed by group index.
        /// </summary>
        internal Dictionary<int, int> GroupTitleHeightList = new Dictionary<int, int>();
        private bool updatingFocus = false;

        internal ScrollableLayoutInfo scrollableLayoutInfo;
        private ScrollableBase scrollableBase;
        private ChildHelper childHelper;
        private FluxAnimationPlayer scrollAni;
        private Timer focusSetTimer;

        /**
         * Lay out all relevant child views from the given Recycler.
         *
         * @param recycler Recycler to use for fetching potentially cached views for a
         *                 position
         */
        abstract public void OnLayoutChildren(Recycler recycler);

        /**
         * Called on completed lay out.
         */
        public virtual void OnLayoutCompleted()
        {
        }

        /**
         * Returns the layout manager does not support scrolling in this axis.

         * @return whether Scroll is horizontal or Vertical or unknown
         */
        internal virtual int GetOrientation()
        {
            return -1;
        }

        /**
         * Returns whether this layout manager supports horizontal scrolling.
         *
         * @return True if this layout manager can scroll in the horizontal direction
         */
        public virtual bool CanScrollHorizontally()
        {
            return false;
        }

        /**
         * Returns whether this layout manager supports vertical scrolling.
         *
         * @return True if this layout manager can scroll in the vertical direction
         */
        public virtual bool CanScrollVertically()
        {
            return false;
        }

        /**
         * Scroll horizontally by dy pixels return the distance that was actually scrolled
         *
         * @param dy       distance to scroll in pixels. X increases as Scroll position
         *                 moves toward the right.
         * @param recycler Recycler to use for fetching potentially cached views for a
         *                 position
         * @return The actual distance scrolled. The return value will be negative if dy
         * was negative and actual Scroll position moved away from the left
         * wall.
         * @see #CanScrollHorizontally()
         */
        public virtual float ScrollHorizontallyBy(float dy, Recycler recycler, bool immediate, bool bRecycle = true)
        {
            return 0;
        }

        /**
         * Scroll vertically by dy pixels. return the distance that was actually scrolled
         *
         * @param dy       distance to scroll in pixels. Y increases as Scroll position
         *                 moves toward the bottom.
         * @param recycler Recycler to use for fetching potentially cached views for a
         *                 position
         * @return The actual distance scrolled. The return value will be negative if dy
         * was negative and actual Scroll position moved away from the left
         * wall.
         * @see #CanScrollVertically()
         */
        public virtual float ScrollVerticallyBy(float dy, Recycler recycler, bool immediate, bool bRecycle = true)
        {
            return 0;
        }

        /**
         * Query if Scroll is possible.
         *
         * @return True if the content can be scrolled
         */
        public virtual bool ComputeScrollable()
        {
            return false;
        }

        /**
         * Compute the offset of the Scrollbar's thumb within the Scrollbar's track.
         *
         * @param focusedItem focused item
         * @return The offset of the Scrollbar's thumb
         */
        public virtual float ComputeScrollOffset(ScrollableItem focusedItem)
        {
            return 0;
        }

        /**
         * Compute the total scroll range.
         *
         * @return The scroll range
         */
        public virtual float ComputeScrollRange()
        {
            return 0;
        }

        /**
         * Compute the extent of the Scrollbar's thumb within the scroll range.
         *
         * @return The extent of the Scrollbar's thumb
         */
        public virtual float ComputeScrollExtent()
        {
            return 0;
        }

        /**
         * Returns layout info
         *
         * @return layout info
         */
        internal ScrollableLayoutInfo ScrollableLayoutInfo
        {
            get
            {
                return scrollableLayoutInfo;
            }
        }

        internal bool PageBasedScrollBarEnabled
        {
            get
            {
                return scrollableBase != null ? scrollableBase.PageBasedScrollBarEnabled : false;
            }
        }

        internal bool LoopEnabled
        {
            get
            {
                if (scrollableBase == null || !scrollableBase.LoopEnabled)
                {
                    return false;
                }

                // This runs first so that scrollableLayoutInfo is not null. Looping needs looping
                // turned on in scrollableBase and a TotalSpace larger than SizeWidth.
                MakeScrollableLayoutInfoReady();
                return scrollableLayoutInfo.TotalSpace > SizeWidth;
            }
        }

        /// <summary>
        /// The layout info is built once from the current orientation, group 0's title height and
        /// the gaps. The gap is ColGap for horizontal layouts and RowGap otherwise. Later calls
        /// refresh only SpanCount.
        /// </summary>
        internal void MakeScrollableLayoutInfoReady()
        {
            if (scrollableLayoutInfo == null)
            {
                scrollableLayoutInfo = new ScrollableLayoutInfo(scrollableBase?.GetBridge(), CanScrollHorizontally()
                                                                ? OrientationHelper.HORIZONTAL
                                                                : OrientationHelper.VERTICAL,
                                                                SpanCount, GetGroupTitleHeight(0), TitleGap,
                                                                CanScrollHorizontally() ? ColGap : RowGap, ItemDividerSpace, GroupLayoutGap, GroupDividerSpace);
                scrollableLayoutInfo.ResetGroupInfos();
            }
            else
            {
                scrollableLayoutInfo.SpanCount = SpanCount;
            }
        }

        /**
         * Convenience method to scroll to a certain position.
         *
         * @param groupIndex group index of the position
         * @param itemIndex item index of the position
         */
        public virtual void ScrollToPosition(int groupIndex, int itemIndex)
        {
        }

        /**
         * Convenience method to scroll to a certain position with offset.
         *
         * @param groupIndex group index of the position
         * @param itemIndex item index of the position
         * @param offset offset from the position
         */
        public virtual void ScrollToPositionWithOffset(int groupIndex, int itemIndex, int offset, Recycler recycler = null,
                                          bool flagAni = false)
        {
        }

        /**
         * return whether view is on the first page or not
         *
         * @return whether view is on the first page or not
         */
        public virtual bool IsFirstPage()
        {
            return false;
        }

        /**
         * return whether view is on last page or not
         *
         * @return whether view is on last page or not
         */
        public virtual bool IsLastPage()
        {
            return false;
        }

        /**
         * Get span count
         */
        public virtual int SpanCount
        {
            get
            {
                return 1;
            }
        }

        /**
         * {@inheritDoc}
         */
        public virtual void Dispose()
        {
            if (focusSetTimer != null)
            {
                focusSetTimer.Tick -= OnFocusSetTimerTick;
                DestroyUtility.DestroyTimer(ref focusSetTimer);
            }

            if (scrollAni != null)
            {
                // The handler is detached and then called directly. Pending recycles and the title
                // reattach therefore run once, before scrollableBase and info are cleared below,
                // since the handler reads both.
                scrollAni.Finished -= OnScrollAnimationFinished;
                if (scrollAni.State == FluxAnimationPlayer.States.Playing)
                {
                    scrollAni.Stop(FluxAnimationPlayer.EndActions.Cancel);
                    OnScrollAnimationFinished(null, null);
                }

                DestroyUtility.DestroyFluxAnimationPlayer(ref scrollAni);
            }

            scrollableBase = null;
            childHelper = null;
            info = null;
            pendingRecycleViews.Clear();
            // From here on the list is null, so RecycleChildren and RecycleChildrenInt must not
            // run after Dispose.
            pendingRecycleViews = null;
            GroupTitleHeightList.Clear();
        }

        /**
         * Finds the view in the first visible item.
         *
         * @return a View that is first visible
         * @see #FindFirstCompleteVisibleItem()
         */
        public virtual ScrollableItem FindFirstVisibleItem()
        {
            return null;
        }

        /**
         * Finds the view in the first completely visible item from the first item.
         *
         * @return a View that is first Completely visible
         * @see #FindFirstCompleteVisibleItem()
         */
        public virtual ScrollableItem FindFirstCompleteVisibleItem()
        {
            return null;
        }

        /**
         * Finds the view in the Last visible item.
         *
         * @return a View that is first visible
         * @see #FindFirstCompleteVisibleItem()
         */
        public virtual ScrollableItem FindLastVisibleItem()
        {
            return null;
        }

        /**
         * Finds the view in the Last completely visible item.
         *
         * @return a View that is first Completely visible
         * @see #FindFirstCompleteVisibleItem()
         */
        public virtual ScrollableItem FindLastCompleteVisibleItem()
        {
            return null;
        }

        /**
         * define whether this item in completely visible or                          not
         *
         * @return completelyVisible completely Visible property
         */
        public virtual bool IsItemVisible(ScrollableItem item, bool completelyVisible)
        {
            return false;
        }

        /**
         * Change the size of the item
         *
         * @param item
         */
        internal virtual void ChangeItemSize(ScrollableItem item, Size newSize, Recycler recycler)
        {
        }

        /**
         * Return next focusable item according to Key
         *
         * @param focusedItem current focused item
         * @param Key can be KEY_UP, KEY_DOWN, KEY_LEFT, KEY_RIGHT
         * @return next focusable item according to Key
         *
         */
        internal virtual ScrollableItem FindNextFocusableItem(ScrollableItem current, Key key)
        {
            return null;
        }

        /**
         * Check isLayoutRTL or not
         *
         * @return true is RTL, false is LTR
         */
        public bool IsLayoutRTL()
        {
            return UIDirection == UIDirection.RTL;
        }

        //UIDirection
        internal UIDirection UIDirection { get; set; }

        /**
         * Get the item group title height
         *
         * @param groupIndex
         */
        public int GetGroupTitleHeight(int groupIndex)
        {
            int titleHeight;
            // Heights are cached per group. Once stored, a value changes only through
            // UpdateGroupTitleHeight or is cleared by Dispose.
            if (GroupTitleHeightList.TryGetValue(groupIndex, out titleHeight))
            {
                return titleHeight;
            }

            // Nothing is cached in this case, so a later call can still compute the height once a
            // bridge and preset exist.
            if (scrollableBase == null || scrollableBase.Preset == null || scrollableBase.GetBridge() == null)
            {
                return 0;
            }

            // Check group title height priority
            // precedence
            // 1. OnCreateGroupTitle -> If user overrides this function, it is applied.
            // 2. Unit Size Height(if avail) -> If the UnitSizeHeight is defined on bridge. apply that.
            // 3. Title height user set in ProperityTab using textview size.
            // 4. Default size.

            // 1. Check group title created by OnCreateGroupTitle
            Component titleView = scrollableBase.GetBridge().OnCreateGroupTitle(scrollableBase.GetBridge().GetGroupTitleType(groupIndex));
            if (titleView != null)
            {
                // The title is laid out so that SizeHeight holds its measured size. It is then
                // disposed, and the cast truncates, so 52.7 becomes 52.
                titleView.UpdateLayout();
                int height = (int)(titleView.SizeHeight);
                GroupTitleHeightList[groupIndex] = height;
                titleView.Dispose();
                return height;
            }

            // 2.Check if there is height info on Unit Proprieties Tab
            Dictionary<string, object> properties = new Dictionary<string, object>();
            scrollableBase.GetBridge().GetTitleTextProperty(groupIndex, properties);
            if (properties.TryGetValue("UnitSizeHeight", out object unitSizeObject))
            {
                // Only a boxed int is accepted. A UnitSizeHeight of any other type falls through
                // to the next rule.
                if (unitSizeObject is int)
                {
                    int unitSizeValue = (int)unitSizeObject;
                    int height
                        = DisplayMetrics.Instance.UnitToPixel(unitSizeValue);
                    GroupTitleHeightList[groupIndex] = height;
                    return height;
                }
            }

            // 3.Check if there is height info on Textview Properties Tab
            if (properties.TryGetValue("Text", out object textSizeObject))
            {
                // A non-empty Text property uses the preset title height converted from units to
                // pixels.
                if (!string.IsNullOrEmpty(textSizeObject as string))
                {
                    int height = DisplayMetrics.Instance.UnitToPixel(scrollableBase.Preset.GroupTitleHeight);
                    GroupTitleHeightList[groupIndex] = height;
                    return height;
                }
            }

            // 4.Default Title Height, check if the title exists and return default title height.
            string titleText = scrollableBase.GetBridge().GetTitleText(groupIndex);
            if (!string.IsNullOrEmpty(titleText))
            {
                int height = DisplayMetrics.Instance.UnitToPixel(scrollableBase.Preset.GroupTitleHeight);
                GroupTitleHeightList[groupIndex] = height;
                return height;
            }

            // If not available, set the default height as zero.
            GroupTitleHeightList[groupIndex] = 0;
            return 0;
        }


        /**
         * Update the item group title height
         *
         * @param groupIndex
         * @param titleHeigt
         */
        public void UpdateGroupTitleHeight(int groupIndex, int titleHeight)
        {
            GroupTitleHeightList[groupIndex] = titleHeight;
        }

        public bool IsGroupTitleShowOnlyFocused(int groupIndex)
        {
            return GetBridge()?.IsGroupTitleShowOnlyFocused(groupIndex) ?? false;
        }

        /// <summary>
        /// Attached titles are used only in layouts that do not scroll vertically.
        /// </summary>
        internal bool SupportAttachedTitle()
        {
            if (CanScrollVertically())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Picks the item the attached title follows. Single-group layouts, or fixed focus with a
        /// blank last page, use the new focus, then the previous focus. A group whose title shows
        /// only on focus uses the new focus. All other cases use the first completely visible item,
        /// which may be null.
        /// </summary>
        internal ScrollableItem GetTitleAttachItem(ScrollableItem preFocusItem = null, ScrollableItem newFocusItem = null)
        {
            if (!SupportAttachedTitle())
            {
                return null;
            }

            if (GetGroupCount() == 1 || (FixedFocusScrollEnabled && LastPageBlankEnabled))
            {
                if (newFocusItem != null)
                {
                    return newFocusItem;
                }
                else if (preFocusItem != null)
                {
                    return preFocusItem;
                }
            }
            else if (newFocusItem != null && IsGroupTitleShowOnlyFocused(newFocusItem.GroupIndex))
            {
                return newFocusItem;
            }

            return FindFirstCompleteVisibleItem();
        }

        /**
         * When child item is focused, this function calculates Scroll distance to
         * show child view on center position
         *
         * @param parent current view that is guarantee to show child view
         * @param child selected item
         */
        public virtual bool RequestChildOnScreen(ScrollableBase parent, ScrollableItem child, Recycler recycler)
        {
            Vector2 ret = GetChildOnScreenScrollAmount(child);
            float dx = ret[0];
            float dy = ret[1];

            if (dx != 0 || dy != 0)
            {
                // Any running scroll is settled first, so the new offset starts from views at
                // their final positions and pending recycles are flushed.
                StopMotion(MOTION_SCROLL);
                // Horizontal scrolling takes priority, so when both amounts are non-zero only one
                // axis moves. True is returned whenever the amount is non-zero, even if neither
                // axis can scroll.
                if (dx != 0 && CanScrollHorizontally())
                {
                    ScrollHorizontallyBy(dx, recycler, false, true);
                }
                else if (dy != 0 && CanScrollVertically())
                {
                    ScrollVerticallyBy(dy, recycler, false, true);
                }
                // scrollableBase must be set by SetRecyclerView before this runs, because it is
                // used without a null check.
                scrollableBase.UpdateScrollShadow();
                return true;
            }

            return false;
        }

        /**
         * Get ColumnCount
         *
         * @return columnCount
         */
        public virtual int GetColumnCount(int groupIndex)
        {
            return 0;
        }

        /**
         * Return the number of attached child views
         *
         * @return child view count.
         */
        public int GetChildCount()
        {
            return childHelper != null ? childHelper.GetChildCount() : 0;
        }

        /**
         * Return the attached child view which has index
         *
         * @return child view by index
         */
        public ScrollableItem GetChildAt(int index)
        {
            return childHelper != null ? childHelper.GetChildAt(index) : null;
        }

        /**
         * Get isGroupFoldable
         *
         * @param groupIndex
         * @return
         */
        public bool IsGroupFoldable(int groupIndex)
        {
            return scrollableBase?.GetBridge()?.IsGroupFoldable(groupIndex) ?? false;
        }

        /// <summary>
        /// The timer is created once and started again on each call. Its 500 ms interval is counted
        /// in milliseconds, as NUI timers are.
        /// </summary>
        internal void StartFocusSetTimer()
        {
            if (focusSetTimer == null)
            {
                focusSetTimer = new Timer(FOCUS_SET_TIMER_DURATION);
                focusSetTimer.Tick += OnFocusSetTimerTick;
            }

            focusSetTimer.Start();
        }

        private bool OnFocusSetTimerTick(object source, Timer.TickEventArgs e)
        {
            // The update runs only if a hint side is still pending.
            if (info.FocusHintSide != ScrollableInfo.SideType.NONE)
            {
                UpdateFocusHandler();
            }

            // Returning false makes the NUI timer fire once per Start.
            return false;
        }

        /// <summary>
        /// If the timer is still waiting, the pending focus update runs at once instead of being
        /// dropped.
        /// </summary>
        internal void StopFocusSetTimer()
        {
            if (focusSetTimer != null && focusSetTimer.IsRunning())
            {
                focusSetTimer.Stop();

                if (info.FocusHintSide != ScrollableInfo.SideType.NONE)
                {
                    UpdateFocusHandler();
                }
            }
        }

        /**
         * Offset Child View Horizontally
         *
         * @param dx
         * @param immediate
         */
        public void OffsetChildrenHorizontal(float dx, bool immediate)
        {
            if (childHelper == null)
            {
                return;
            }

            if (dx.Equals(0.0f))
            {
                return;
            }

            // Positions are sampled before a running animation is cancelled. Each view can then
            // start the new animation from where it is on screen rather than from a cancel end
            // state.
            int childCount = childHelper.GetChildCount();
            List<float> OldPositionXList = new List<float>();

            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem item = childHelper.GetChildAt(i);
                if (item == null || item.ItemView == null)
                {
                    OldPositionXList.Add(0.0f);
                    continue;
                }

                OldPositionXList.Add(item.ItemView.PositionX);
            }

            if (scrollAni == null)
            {
                scrollAni = new FluxAnimationPlayer(MotionTypes.Scroll_01);
                scrollAni.Finished += OnScrollAnimationFinished;
            }
            else if (scrollAni.State == FluxAnimationPlayer.States.Playing)
            {
                scrollAni.Stop(FluxAnimationPlayer.EndActions.Cancel);
            }

            // Clear drops the targets of the previous animation so that Play runs only the targets
            // added below.
            scrollAni.Clear();

            if (immediate)
            {
                for (int i = (childCount - 1); i >= 0; --i)
                {
                    ScrollableItem item = childHelper.GetChildAt(i);
                    if (item == null || item.ItemView == null)
                    {
                        continue;
                    }
                    // Rect holds the laid-out position. It accumulates dx even if an earlier
                    // animation was cut short, so the target is always the layout position plus
                    // the ItemView padding offset.
                    item.Rect.X += dx;
                    item.ItemView.PositionX = item.Rect.X + item.Padding.Left;
                }
            }
            else
            {
                AlphaFunction animationCurve = null;
                int animationDuration = 0;
                bool isInitaited = false;
                for (int i = (childCount - 1); i >= 0; --i)
                {
                    ScrollableItem item = childHelper.GetChildAt(i);
                    if (item == null || item.ItemView == null)
                    {
                        continue;
                    }
                    // The sampled position is restored first, so the animation runs from the
                    // on-screen spot to Rect.X + Padding.Left.
                    item.ItemView.PositionX = OldPositionXList[i];
                    item.Rect.X += dx;
                    float destination = item.Rect.X + item.Padding.Left;

                    // Every child moves by the same dx, so the curve and duration worked out for
                    // the first animated child hold for all of them. This keeps the whole row
                    // moving in step.
                    if (!isInitaited)
                    {
                        UpdateScrollAnimationProperty(OldPositionXList[i], destination, out animationCurve, out animationDuration);
                        isInitaited = true;
                    }

                    // In editing mode the focused item's Rect still moves, but its view is not
                    // animated and stays where it was put at line 715.
                    if (info.EditingMode && item.CurrentState == StateUtility.Focused)
                    {
                        continue;
                    }

                    scrollAni.AnimateTo(item.ItemView, "PositionX", destination, 0, animationDuration,
                                                 animationCurve);
                }

                scrollAni.Play();
            }

            OldPositionXList.Clear();
        }

        /**
         * Offset Child View Vertically
         *
         * @param dy
         * @param immediate
         */
        public void OffsetChildrenVertical(float dy, bool immediate)
        {
            if (childHelper == null)
            {
                return;
            }

            if (dy.Equals(0.0f))
            {
                return;
            }

            int childCount = childHelper.GetChildCount();
            List<float> OldPositionYList = new List<float>();

            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem item = childHelper.GetChildAt(i);
                if (item == null || item.ItemView == null)
                {
                    OldPositionYList.Add(0.0f);
                    continue;
                }
                OldPositionYList.Add(item.ItemView.PositionY);
            }

            if (scrollAni == null)
            {
                scrollAni = new FluxAnimationPlayer(MotionTypes.Scroll_01);
                scrollAni.Finished += OnScrollAnimationFinished;
            }
            else if (scrollAni.State == FluxAnimationPlayer.States.Playing)
            {
                scrollAni.Stop(FluxAnimationPlayer.EndActions.Cancel);
            }

            scrollAni.Clear();

            if (immediate)
            {
                for (int i = (childCount - 1); i >= 0; --i)
                {
                    ScrollableItem item = childHelper.GetChildAt(i);
                    if (item == null || item.ItemView == null)
                    {
                        continue;
                    }

                    item.Rect.Y += dy;
                    item.ItemView.PositionY = item.Rect.Y + item.Padding.Top;
                }
            }
            else
            {
                AlphaFunction animationCurve = null;
                int animationDuration = 0;
                bool isInitaited = false;
                for (int i = (childCount - 1); i >= 0; --i)
                {
                    ScrollableItem item = childHelper.GetChildAt(i);
                    if (item == null || item.ItemView == null)
                    {
                        continue;
                    }
                    item.ItemView.PositionY = OldPositionYList[i];
                    item.Rect.Y += dy;
                    float destination = item.Rect.Y + item.Padding.Top;

                    if (!isInitaited)
                    {
                        UpdateScrollAnimationProperty(OldPositionYList[i], destination, out animationCurve, out animationDuration);
                        isInitaited = true;
                    }
                    scrollAni.AnimateTo(item.ItemView, "PositionY", destination, 0, animationDuration,
                                                 animationCurve);
                }
                scrollAni.Play();
            }
            OldPositionYList.Clear();
        }

        public ScrollableItem GetLoadedItem(int groupIndex, int itemIndex)
        {
            return childHelper?.GetItem(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_VIEW);
        }

        public ScrollableItem GetItem(int groupIndex, int itemIndex)
        {
            ScrollableItem item = (childHelper?.GetItem(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_VIEW));
            if (item != null)
            {
                return item;
            }

            // If the item is not loaded, the layout scrolls to it so it gets created. The result
            // can still be null, since the base ScrollToPosition does nothing.
            ScrollToPosition(groupIndex, itemIndex);

            return (childHelper?.GetItem(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_VIEW));
        }

        public void RequestRelayout()
        {
            scrollableBase?.UpdateLayout();
        }

        /**
         * Get group count
         */
        public int GetGroupCount()
        {
            Bridge bridge = scrollableBase != null ? scrollableBase.GetBridge() : null;
            return bridge != null ? bridge.GetGroupCount() : 0;
        }

        /**
         * Get item coun in group.
         */
        public int GetItemCount(int groupIndex)
        {
            Bridge bridge = scrollableBase != null ? scrollableBase.GetBridge() : null;
            return bridge != null ? bridge.GetItemCount(groupIndex) : 0;
        }

        /**
         * Get item Size
         */
        public Size2D GetItemSize(int groupIndex, int itemIndex, string state)
        {
            Bridge bridge = scrollableBase?.GetBridge();
            // Unit sizes are converted to pixels. Null is returned when there is no bridge or it
            // gives no size.
            UnitSize unitSize = bridge != null ? bridge.GetItemSize(groupIndex, itemIndex, state) : null;
            if (unitSize != null)
            {
                return new Size2D(DisplayMetrics.Instance.UnitToPixel(unitSize.Width),
                               DisplayMetrics.Instance.UnitToPixel(unitSize.Height));
            }
            return null;
        }

        public ScrollableItem GetFocusedItem()
        {
            int groupIndex = -1;
            int itemIndex = -1;
            // An item is returned only when scrollableBase reports a focus index and the focused
            // view is a Component that belongs to an attached item.
            scrollableBase.GetFocusItemIndex(ref groupIndex, ref itemIndex);
            if (groupIndex != -1 && itemIndex != -1)
            {
                if (FocusManager.Instance.GetCurrentFocusView() is Component currentFocusView)
                {
                    return childHelper.FindContainingItem(currentFocusView);
                }
            }

            return null;
        }

        public bool IsActivated()
        {
            return scrollableBase != null ? scrollableBase.IsActivated() : false;
        }

        /**
         * Add a view to the currently attached recyclerview if different than attaching it directly to the RecyclerView.
         *
         * @param item View to be Added
         */
        public void AddView(ScrollableItem item)
        {
            AddView(item, -1);
        }

        /**
         * Add a fixed view to the recyclerview at the given index.
         * * @param item View to be Added
         * @param index index of position
         */
        public void AddView(ScrollableItem item, int index)
        {
            childHelper.AddView(item, index);
        }

        /**
         * Scrap all active views
         *
         * @param recycler
         */
        public void ScrapAttachedViews(Recycler recycler)
        {
            if (childHelper == null)
            {
                return;
            }

            childHelper.ScrapViews(recycler);
        }

        /**
         * Destroy view item.
         *
         * @param view item
         */
        public void DestroyView(ScrollableItem item)
        {
            if (item == null)
            {
                return;
            }
            // The pending-remove mark is cleared before the view is removed and destroyed.
            item.PendingRemove = false;
            childHelper.RemoveAndDestroyView(item);
        }

        /**
         * Recycle view scraps.
         *
         * @param view item
         */
        internal void RemoveAndRecycleScraps()
        {
            childHelper?.RemoveAndRecycleScraps(scrollableBase?.GetRecycler(), false);
        }

        /**
         * Recycle view item.
         *
         * @param view item
         */
        public void RemoveAndRecycleView(ScrollableItem item, Recycler recycler)
        {
            if (item == null)
            {
                return;
            }

            // Without a recycler argument, the one from scrollableBase is used. The view is
            // detached before it is handed to the recycler.
            if (recycler == null)
            {
                recycler = scrollableBase.GetRecycler();
            }

            childHelper.RemoveView(item);
            recycler.RecycleView(item, true);
        }

        /**
         * Recycle childrens.
         *
         * @param recycler
         * @param startIndex start index
         * @param endIndex end index
         * @param recycleImmediate recycle immediate
         * @param needChche need cache view
         */
        public void RecycleChildren(Recycler recycler, int startIndex, int endIndex, bool recycleImmediate, bool needCache)
        {
            // An empty range queues nothing, but it also skips the immediate flush of anything
            // already pending.
            if (startIndex == endIndex)
            {
                return;
            }

            int cacheCount = 0;
            int prevItemGroupIndex = -1;
            int prevRowIndex = -1;
            // endIndex is exclusive, and the walk may run backwards. For example, (count - 1, -1)
            // visits every child from the last one down.
            int step = endIndex > startIndex ? 1 : -1;
            for (int i = startIndex; i != endIndex; i += step)
            {
                ScrollableItem child = childHelper.GetChildAt(i);
                // Rows are counted per group by ItemIndex / SpanCount. With SpanCount 3 and
                // CacheSize 1, items 9, 10 and 11 form row 3. The first view of that row uses up
                // the cache budget, and the other two are kept because they share its group and
                // row. Item 12 (row 4) is then queued for recycling.
                int currentRowIndex = child.ItemIndex / SpanCount;
                if (needCache
                    && (cacheCount < CacheSize
                        || (prevItemGroupIndex == child.GroupIndex && prevRowIndex == currentRowIndex))
                )
                {
                    // Only view or folder items that start a new row consume the cache budget.
                    // Other children pass while the budget is not used up and are kept without
                    // counting.
                    if (child.IsViewOrFolder && (prevItemGroupIndex != child.GroupIndex || prevRowIndex != currentRowIndex))
                    {
                        cacheCount++;
                        prevItemGroupIndex = child.GroupIndex;
                        prevRowIndex = currentRowIndex;
                    }
                    continue;
                }
                else if (child.PendingRecycle == false)
                {
                    child.PendingRecycle = true;
                    pendingRecycleViews.Add(child);
                }
            }

            // Without immediate recycling, the queued items wait until OnScrollAnimationFinished
            // or StopMotion flushes them. Views that are scrolling out of sight therefore stay
            // attached for the rest of the animation.
            if (recycleImmediate)
            {
                RecycleChildrenInt(recycler);
            }
        }

        /**
         * Get recyclerview width
         */
        public float SizeWidth
        {
            get
            {
                return info?.Size2D.Width ?? 0;
            }
        }

        /**
         * Get recyclerview height
         */
        public float SizeHeight
        {
            get
            {
                return info?.Size2D.Height ?? 0;
            }
        }

        /**
         * Get padding left
         */
        public int PaddingLeft
        {
            get
            {
                return info?.Padding.Start ?? 0;
            }
        }

        /**
         * Get padding top
         */
        public int PaddingTop
        {
            get
            {
                return info?.Padding.Top ?? 0;
            }
        }

        /**
         * Get padding right
         */
        public int PaddingRight
        {
            get
            {
                return info?.Padding.End ?? 0;
            }
        }

        /**
         * Get padding bottom
         */
        public int PaddingBottom
        {
            get
            {
                return info?.Padding.Bottom ?? 0;
            }
        }

        /**
         * Get margin left
         */
        public int MarginLeft
        {
            get
            {
                return info?.Margin.Start ?? 0;
            }
        }

        /**
         * Get margin top
         */
        public int MarginTop
        {
            get
            {
                return info?.Margin.Top ?? 0;
            }
        }

        /**
         * Get margin right
         */
        public int MarginRight
        {
            get
            {
                return info?.Margin.End ?? 0;
            }
        }

        /**
         * Get margin bottom
         */
        public int MarginBottom
        {
            get
            {
                return info?.Margin.Bottom ?? 0;
            }
        }

        /**
         * Gets gap between rows
         */
        public int RowGap
        {
            get
            {
                return info?.RowGap ?? 1;
            }
        }

        /**
         * Gets gap between columns
         */
        public int ColGap
        {
            get
            {
                return info?.ColumnGap ?? 1;
            }
        }

        /**
         * Gets gap between groups
         */
        public int GroupLayoutGap
        {
            get
            {
                return info?.GroupLayoutGap ?? 1;
            }
        }

        /**
         * Gets gap between groupdividers.
         */
        public int GroupDividerSpace
        {
            get
            {
                return info?.GroupDividerSpace ?? 1;
            }
        }

        /**
         * Gets gap between itemdividers.
         */
        public int ItemDividerSpace
        {
            get
            {
                return info?.ItemDividerSpace ?? 1;
            }
        }

        /**
         * Gets gap between title and group
         */
        public int TitleGap
        {
            get
            {
                return info?.TitleGap ?? 1;
            }
        }

        /**
         * Gets gap between editItem and Items.
         */
        public int EditItemGap
        {
            get
            {
                return info?.EditItemGap ?? 10;
            }
        }

        /**
         * Returns pushed back status.
         */
        public bool PushedBackEnabled
        {
            get
            {
                // Push-back is turned off while scrolling fast.
                return info != null && info.PushedBackEnabled && !IsFastScrolling();
            }
        }

        internal bool IsFastScrolling()
        {
            // LongPressMode counts as fast scrolling even in edit mode. Edit mode otherwise rules
            // it out.
            if (info?.LongPressMode ?? false)
            {
                return true;
            }
            else if (scrollableBase == null || scrollableBase.EditModeEnabled)
            {
                return false;
            }
            else if (RepeatKeyManager.Instance.LongPressedForScrollBase)
            {
                // For a long-pressed key, ShouldResolve on its focus direction decides whether
                // LongPressMotionEnabled or IsItemForFastScroll applies.
                if (ScrollableUtil.ShouldResolve(this, ScrollableUtil.GetFocusDirection(RepeatKeyManager.Instance.KeyPressedName)))
                {
                    return scrollableBase.LongPressMotionEnabled;
                }
                else
                {
                    return scrollableBase.IsItemForFastScroll;
                }
            }
            return false;
        }

        /**
         * Return motion type of subtitle
         *
         * @return motion type
         */
        internal string SubtitleMotionType
        {
            get
            {
                return info?.SubtitleMotionType;
            }
        }

        internal AttachTitle AttachedTitle
        {
            get
            {
                return scrollableBase?.AttachedTitle;
            }
        }

        /**
         * Get Scale Factor By State
         *
         * @param Item, state
         * @return scale vector
         */
        internal Vector3 GetItemScaleFactorByState(ScrollableItem item, string state)
        {
            if (state == StateUtility.Focused)
            {
                // A PushBackScaleFactor other than -1 overrides the focused scale for X and Y,
                // with Z fixed at 1. Equals compares exactly, so only -1 itself means unset.
                if (!PushBackScaleFactor.Equals(INVALID_VALUE))
                {
                    return new Vector3(PushBackScaleFactor, PushBackScaleFactor, 1.0f);
                }

                if (item?.ItemView != null)
                {
                    StateProperty property = item.ItemView.State.GetStateProperty(state);
                    if (property?.animatable != null
                        && property.animatable.TryGetValue("Scale", out object propertyObj))
                    {
                        Vector3 scaleValue = propertyObj as Vector3;
                        // A focused Scale below 1 on either axis is turned into a ratio against
                        // the Normal state's Scale. A focused 0.9 over a normal 0.8 gives 1.125 on
                        // that axis. Without a Normal Scale, the focused value is returned as it
                        // is.
                        if (scaleValue != null && (scaleValue.X < 1.0f || scaleValue.Y < 1.0f))
                        {
                            property = item.ItemView.State.GetStateProperty(StateUtility.Normal);
                            if (property?.animatable != null
                                && property.animatable.TryGetValue("Scale", out object normalObj))
                            {
                                Vector3 normalValue = normalObj as Vector3;
                                if (normalValue != null)
                                {
                                    return scaleValue / normalValue;
                                }
                            }
                        }
                        return (propertyObj as Vector3);
                    }

                    // Without a Scale entry in the state, image tiles and other views fall back to
                    // different MotionSpec focus-in scales.
                    ImageTileBase ImageTileItem = item.ItemView as ImageTileBase;
                    if (ImageTileItem != null)
                    {
                        return new Vector3(MotionSpec.ImageTileFocusInScaleValue, MotionSpec.ImageTileFocusInScaleValue, 1.0f);
                    }
                    else
                    {
                        return new Vector3(MotionSpec.FocusInScaleValue, MotionSpec.FocusInScaleValue, 1.0f);
                    }
                }
            }
            else if (state == StateUtility.Selected)
            {
                // The same override and ratio rules apply to the Selected state, using
                // SelectedScaleFactor.
                if (!SelectedScaleFactor.Equals(INVALID_VALUE))
                {
                    return new Vector3(SelectedScaleFactor, SelectedScaleFactor, 1.0f);
                }

                if (item?.ItemView != null)
                {
                    StateProperty property = item.ItemView.State.GetStateProperty(state);
                    if (property?.animatable != null
                        && property.animatable.TryGetValue("Scale", out object propertyObj))
                    {
                        Vector3 scaleValue = propertyObj as Vector3;
                        if (scaleValue != null && (scaleValue.X < 1.0f || scaleValue.Y < 1.0f))
                        {
                            property = item.ItemView.State.GetStateProperty(StateUtility.Normal);
                            if (property?.animatable != null
                                && property.animatable.TryGetValue("Scale", out object normalObj))
                            {
                                Vector3 normalValue = normalObj as Vector3;
                                if (normalValue != null)
                                {
                                    return scaleValue / normalValue;
                                }
                            }

                        }
                        return (propertyObj as Vector3);
                    }
                    return new Vector3(MotionSpec.SelectInScaleValue, MotionSpec.SelectInScaleValue, 1.0f);
                }
            }
            // Any other state, or a missing item or view, yields the normal scale.
            return new Vector3(MotionSpec.NomalScaleValue, MotionSpec.NomalScaleValue, 1.0f);
        }

        internal virtual ScrollableItem OnFocusSearchFailed(Component focused, Key key, Recycler recycler)
        {
            return null;
        }

        internal virtual void PlayBounceBackMotion(View.FocusDirection direction)
        {
        }

        /**
         * Insert new item when EditMode
         *
         * @param groupIndex insert group index
         * @param itemIndex insert item index
         * @return insert item is successful or not
         */
        internal virtual bool InsertItem(int groupIndex, int itemIndex, Recycler recycler)
        {
            return false;
        }

        /**
         * Delete item when EditMode
         *
         * @param deleteItem delete target item
         * @return delete item is successful or not
         */
        internal virtual bool DeleteItem(ScrollableItem deleteItem, Recycler recycler)
        {
            return false;
        }

        /**
         * Move item when EditMode
         *
         * @param fromIndex item's original index in group
         * @param toIndex item's index to move in group
         */
        internal virtual void MoveItem(int groupIndex, int fromIndex, int toIndex, Recycler recycler)
        {
        }

        internal virtual bool MoveItem(ScrollableItem focusedItem, string keyPressedName, Recycler recycler, ScrollableBaseInternal.ArrowManager arrowManager)
        {
            return false;
        }

        internal virtual void RecycleViews(Recycler recycler)
        {
        }

        internal virtual void MoveFocus(ScrollableItem prevFocusItem, ScrollableItem focusedItem, Recycler recycler)
        {
        }

        internal virtual float GetColumnEnd(ScrollableItem item)
        {
            return 0.0f;
        }

        internal virtual float GetColumnMaxEnd(ScrollableItem item)
        {
            return 0.0f;
        }

        internal virtual float GetColumnStart(ScrollableItem item)
        {
            return 0.0f;
        }

        internal virtual float GetColumnMinStart(ScrollableItem item)
        {
            return 0.0f;
        }

        /**
         * Stop motion
         *
         * @param motion
         */
        internal virtual void StopMotion(string motion)
        {
            FluxLogger.FatalP("motion:%s1", 9999999, 9999999, 9999999, 9999999, 9999999,
                                      motion,
                                      null, null, null, null, 9999999, 9999999, 9999999, 9999999, 9999999,
                                      "TV.FLUX.Component",
                                      "/home/abuild/rpmbuild/BUILD/csapi-tv-flux-component-2.1.98/Tizen.TV.FLUX.Component/Components/ScrollableView/internal/ScrollableLayoutManager.cs",
                                      "StopMotion", 963);

            if (motion == MOTION_ALL || motion == MOTION_SCROLL)
            {
                if (scrollAni != null)
                {
                    if (scrollAni?.State == FluxAnimationPlayer.States.Playing)
                    {
                        // Reset does the stopping here. The finish handler is called directly so
                        // that pending recycles and the attached title are handled even though the
                        // animation did not reach its end.
                        scrollAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                        OnScrollAnimationFinished(null, null);
                    }

                    // Stopping the timer also performs any focus update it was waiting to do. This
                    // is reached only once a scroll animation has existed.
                    StopFocusSetTimer();
                }
            }
        }

        internal void NotifyListEvent(ScrollableBase.ListEventArgs args)
        {
            scrollableBase?.NotifyListEvent(args);
        }

        internal Bridge GetBridge()
        {
            return scrollableBase?.GetBridge();
        }

        internal void SetRecyclerView(ScrollableBase scrollableBase)
        {
            this.scrollableBase = scrollableBase;
            // The helper and info are cached here. Most members read them without null checks, so
            // this call must come before layout, scrolling or focus work.
            childHelper = scrollableBase.GetChildHelper();
            info = scrollableBase.GetScrollableInfo();
        }

        /// <summary>
        /// Only the child scroll animation counts as scrolling here.
        /// </summary>
        internal bool IsScrolling()
        {
            return scrollAni != null && scrollAni.State == FluxAnimationPlayer.States.Playing;
        }

        internal virtual ScrollableItem GetNextItemWhenScrolled(Recycler recycler, ScrollableItem focusedItem, Vector2 scrollAmount)
        {
            return null;
        }

        /// <summary>
        /// Works out the scroll that shows visibleRatio of a child lying wholly outside the view,
        /// measured from the margin edge. Vertically, a 200 px item with Bottom -50 and ratio 0.25
        /// gives shown -100 and Y 100 when MarginTop is 0, leaving 50 px (a quarter) visible.
        /// </summary>
        internal void GetChildPartialShownScrollAmount(ref Vector2 ret, ScrollableItem child,
                                                                  float visibleRatio)
        {
            if (ret == null)
            {
                ret = new Vector2();
            }

            ret.X = 0;
            ret.Y = 0;
            if (child == null || child.ItemView == null)
            {
                return;
            }

            // A child that overlaps the view even partly gets a zero amount. Horizontally, column
            // bounds are used instead of the item's own Rect.
            if (CanScrollHorizontally())
            {
                if (child.Rect.Right() < 0)
                {
                    int shown = (int)(GetColumnEnd(child) - child.ItemView.SizeWidth * visibleRatio);
                    ret.X = -MarginLeft - shown;
                }
                else if (child.Rect.Left() > SizeWidth)
                {
                    int shown = (int)(GetColumnStart(child) + child.ItemView.SizeWidth * visibleRatio);
                    ret.X = (int)SizeWidth + MarginRight - shown;
                }
            }
            else
            {
                if (child.Rect.Bottom() < 0)
                {
                    int shown = (int)(child.Rect.Bottom() - child.ItemView.SizeHeight * visibleRatio);
                    ret.Y = -MarginTop - shown;
                }
                else if (child.Rect.Top() > SizeHeight)
                {
                    int shown = (int)(child.Rect.Top() + child.ItemView.SizeHeight * visibleRatio);
                    ret.Y = (int)SizeHeight + MarginBottom - shown;
                }
            }
        }

        internal Vector2 GetChildOnScreenScrollAmount(ScrollableItem child)
        {
            Vector2 ret = new Vector2(0, 0);
            if (child == null)
            {
                return ret;
            }

            if (!FixedFocusScrollEnabled)
            {
                int parentStart = PaddingLeft;
                int parentEnd = (int)SizeWidth - PaddingRight;
                int parentTop = PaddingTop;
                int parentBottom = (int)SizeHeight - PaddingBottom;
                // distance of group title height
                int groupTitleHeight = 0;
                // In vertical layouts, items in a group's first row also bring the group title and
                // TitleGap into view. A 40 px title with a 10 px gap raises the child's top by 50.
                if (child.ItemIndex / SpanCount == 0 && CanScrollVertically())
                {
                    int height = GetGroupTitleHeight(child.GroupIndex);
                    groupTitleHeight = height != 0 ? height + TitleGap : 0;
                }

                int childStart = (int)child.Rect.Left();
                int childTop = (int)child.Rect.Top() - groupTitleHeight;
                int childEnd = (int)child.Rect.Right();
                int childBottom = (int)child.Rect.Bottom();
                // The amounts are the smallest move that brings the child inside the padded area.
                // dx is negative when the child starts before the start edge, and dx2 is positive
                // when it runs past the end edge.
                int dx = Math.Min(0, childStart - parentStart);
                int dy = Math.Min(0, childTop - parentTop);
                int dx2 = Math.Max(0, childEnd - parentEnd);
                int dy2 = Math.Max(0, childBottom - parentBottom);

                // When the child overflows only at the end, the move is capped at its distance
                // from the start edge, so a child wider than the view is aligned to its start.
                // With a view of 0..1000, a child at 900..1300 gives 300. A child at 100..1500
                // gives 100.
                int scrollAmountX = dx != 0 ? dx : Math.Min(childStart - parentStart, dx2);
                int scrollAmountY = dy != 0 ? dy : Math.Min(childTop - parentTop, dy2);
                // The sign is flipped because the content moves opposite to the overflow. A child
                // 300 px past the end needs a scroll of -300.
                ret.X = -scrollAmountX;
                ret.Y = -scrollAmountY;

                // Any ratio outside 0..1, including the default -1, turns off the partial reveal
                // of the next item.
                if (LastItemVisibleRatio < 0.0f || LastItemVisibleRatio > 1.0f)
                {
                    return ret;
                }

                FluxLogger.FatalP("The LastItemVisibeRatio is : %f1", 9999999, 9999999, 9999999, 9999999, 9999999,
                                      null,
                                      null, null, null, null, LastItemVisibleRatio, 9999999, 9999999, 9999999, 9999999,
                                      "TV.FLUX.Component",
                                      "/home/abuild/rpmbuild/BUILD/csapi-tv-flux-component-2.1.98/Tizen.TV.FLUX.Component/Components/ScrollableView/internal/ScrollableLayoutManager.cs",
                                      "GetChildOnScreenScrollAmount", 1110);

                ScrollableItem itemToShow = GetNextItemWhenScrolled(scrollableBase?.GetRecycler(), child, ret);
                if (itemToShow != null)
                {
                    // GetChildPartialShownScrollAmount resets ret before computing. When an item
                    // is found, its amount replaces the one computed above instead of adding to
                    // it.
                    GetChildPartialShownScrollAmount(ref ret, itemToShow, LastItemVisibleRatio);
                }
            }
            else
            {
                GetChildToFixedPositionScrollAmount(ref ret, child);
            }

            return ret;
        }

        internal void GetChildToFixedPositionScrollAmount(ref Vector2 ret, ScrollableItem child)
        {
            if (ret == null)
            {
                ret = new Vector2();
            }

            ret.X = 0;
            ret.Y = 0;
            if (child == null || child.ItemView == null)
            {
                return;
            }

            if (CanScrollHorizontally())
            {
                // Center mode aims the child's centre at half the padded width. With width 1920,
                // no padding and a child at 100..400, the centre 960 minus 250 gives 710.
                if (FixedFocusType == FixedFocusTypes.Center)
                {
                    int center = ((int)SizeWidth - PaddingLeft - PaddingRight) / 2;
                    int childCenter = (int)(child.Rect.Right() + child.Rect.Left()) / 2;
                    ret.X = center - childCenter;
                }
                else
                {
                    // In LTR the column start is placed at PaddingLeft + FixedFocusOffset. In RTL
                    // the column end is placed at FixedFocusOffset inside the right padding edge.
                    ret.X = !IsLayoutRTL() ? PaddingLeft + FixedFocusOffset - GetColumnStart(child) : (SizeWidth - PaddingRight - FixedFocusOffset - GetColumnEnd(child));
                }

                // Without a blank last page, the move is clamped so that no empty space shows
                // after the last item or before the first. GetLastItem and GetFirstItem return an
                // item only when that end item is attached, so the clamps act near the ends only.
                if (!LastPageBlankEnabled)
                {
                    if (!IsLayoutRTL())
                    {
                        // Check is lastpage
                        ScrollableItem lastItem = GetLastItem();
                        if (lastItem != null && GetColumnMaxEnd(lastItem) + ret.X < SizeWidth - PaddingRight)
                        {
                            ret.X = SizeWidth - PaddingRight - GetColumnMaxEnd(lastItem);
                        }

                        // Check is firstpage
                        ScrollableItem firstItem = GetFirstItem();
                        if (firstItem != null && GetColumnMinStart(firstItem) + ret.X > PaddingLeft)
                        {
                            ret.X = PaddingLeft - firstItem.Rect.Left();
                        }
                    }
                    else
                    {
                        // Check is lastpage
                        ScrollableItem lastItem = GetLastItem();
                        if (lastItem != null && GetColumnMinStart(lastItem) + ret.X > PaddingLeft)
                        {
                            ret.X = PaddingLeft - GetColumnMinStart(lastItem);
                        }

                        // Check is firstpage
                        ScrollableItem firstItem = GetFirstItem();
                        if (firstItem != null && GetColumnMaxEnd(firstItem) + ret.X < SizeWidth - PaddingRight)
                        {
                            ret.X = SizeWidth - PaddingRight - GetColumnMaxEnd(firstItem);
                        }
                    }
                }
            }
            else
            {
                if (FixedFocusType == FixedFocusTypes.Center)
                {
                    int center = ((int)SizeHeight - PaddingTop - PaddingBottom) / 2;
                    int childCenter = (int)(child.Rect.Bottom() + child.Rect.Top()) / 2;
                    ret.Y = center - childCenter;
                }
                else
                {
                    ret.Y = PaddingTop + FixedFocusOffset - GetColumnStart(child);
                }

                if (!LastPageBlankEnabled)
                {
                    // Check is lastpage
                    ScrollableItem lastItem = GetLastItem();
                    if (lastItem != null && GetColumnMaxEnd(lastItem) + ret.Y < SizeHeight - PaddingBottom)
                    {
                        ret.Y = SizeHeight - PaddingBottom - GetColumnMaxEnd(lastItem);
                    }

                    // Check is firstpage
                    ScrollableItem firstItem = GetFirstItem();
                    if (firstItem!= null && GetColumnMinStart(firstItem) + ret.Y > PaddingTop)
                    {
                        ret.Y = PaddingTop - GetColumnMinStart(firstItem);
                    }
                }
            }

            FluxLogger.InfoP("----------->>> child: %s1 ret:%d1,%d2 FixedFocusType: %s2 FixedFocusOffset: %d3 LastPageBlankEnabled: %d4",
                                      (int)ret.X, (int)ret.Y, FixedFocusOffset, Convert.ToInt32(LastPageBlankEnabled),
                                      9999999, child.ItemView.Name, FluxLogger.EnumToString(FixedFocusType), null, null, null, 9999999, 9999999, 9999999, 9999999, 9999999,
                                      "TV.FLUX.Component",
                                      "/home/abuild/rpmbuild/BUILD/csapi-tv-flux-component-2.1.98/Tizen.TV.FLUX.Component/Components/ScrollableView/internal/ScrollableLayoutManager.cs",
                                      "GetChildToFixedPositionScrollAmount", 1218);
        }

        /// <summary>
        /// Searches children from start toward end (end exclusive) in either direction for the
        /// first view or folder item. Returns null if there is none.
        /// </summary>
        internal ScrollableItem FindFirstItemView(int start, int end)
        {
            int step = end > start ? 1 : -1;
            for (int i = start; i != end; i += step)
            {
                ScrollableItem item = GetChildAt(i);
                if (item != null && item.IsViewOrFolder)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first attached view only if it is item 0 of group 0, so the first-page clamp
        /// applies only when the list's real beginning is loaded.
        /// </summary>
        private ScrollableItem GetFirstItem()
        {
            ScrollableItem child = FindFirstItemView(0, GetChildCount());
            if (child != null && child.GroupIndex == 0 && child.ItemIndex == 0)
            {
                return child;
            }
            return null;
        }

        /// <summary>
        /// Returns the last attached view only if it is the last item of the last group. With no
        /// groups, nothing matches and null is returned.
        /// </summary>
        private ScrollableItem GetLastItem()
        {
            ScrollableItem child = FindFirstItemView(GetChildCount() - 1, -1);
            if (child != null && (child.GroupIndex == (GetGroupCount() - 1))
                && (child.ItemIndex == (GetItemCount(child.GroupIndex) - 1)))
            {
                return child;
            }
            return null;
        }

        /**
         * Calculates scroll-distance based on the ratio of previous Position to current Position of the focused item
         * on long pressed condition
         *
         * @param previousPos previous item position
         * @param newPos new item position
         * @return scroll distance based on ratio
         */
        private int GetIntervalBasedDistance(float previousPos, float newPos)
        {
            // The result is proportional to the distance, so a long-press scroll runs at a
            // constant speed whatever the step.
            return (int)(Math.Abs(previousPos - newPos) / Constant.LONGPRESS_SCROOL_SPPED);
        }

        /**
         * Calculates appropriate duration and animationCurve for long pressed scroll
         *
         * @param previousPos previous item position
         * @param newPos new item position
         * @param animationCurve animation curve for long pressed case, linear is mainly used
         * @param duration animation duration calculated based on scroll distance
         */
        private void UpdateScrollAnimationProperty(float previousPos, float newPos, out AlphaFunction animationCurve, out int duration)
        {
            // During a long press the curve is linear. The duration is either proportional to the
            // distance or the default, and the repeat-key interval is set to that duration minus
            // SCROOL_TIMER_RATIO.
            if (RepeatKeyManager.Instance.LongPressed)
            {
                animationCurve = CurveValues.Linear;
                if (info.SpeedBasedLongPressEnabled)
                {
                    duration = GetIntervalBasedDistance(previousPos, newPos);
                }
                else
                {
                    duration = Constant.DURATION_DEFAULT_SCROLL;
                }

                LayoutRepeatKeyInterval = duration - Constant.SCROOL_TIMER_RATIO;
            }
            else
            {
                animationCurve = ScrollCurve;
                // Scrolls driven by a focus hint or a focus update use the fixed 300 flick
                // duration. Others use ScrollDuration.
                duration = ((info.FocusHintSide != ScrollableInfo.SideType.NONE) || updatingFocus) ? FLICK_SCROLL_ANIMATION_DURATION : ScrollDuration;
            }
        }

        /**
         * Gets the scroll animation property.
         *
         * @param duration
         * @param animationCurve
         */
        internal void GetScrollAnimationProperty(out int duration, out AlphaFunction animationCurve)
        {
            // Under a long press this also rewrites LayoutRepeatKeyInterval. With speed-based long
            // press, the zero distance gives a duration of 0.
            UpdateScrollAnimationProperty(0.0f, 0.0f, out animationCurve, out duration);
        }

        internal void MakeGroupTitleVisible(int groupIndex, bool visible)
        {
            ScrollableItem item = childHelper?.GetItem(groupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
            if (item != null && item.ItemView != null)
            {
                // Hiding uses opacity, so the title keeps its place in the layout.
                item.ItemView.Opacity = visible ? Constant.OPACITY_ORIGINAL : Constant.OPACITY_HIDE;
            }
        }

        internal bool IsOverlaidOnTitle(ScrollableItem item, ScrollableItem groupTitleItem)
        {
            if (item == null || item.ItemView == null || groupTitleItem == null
                || groupTitleItem.ItemView == null || SpanCount < 1)
            {
                return false;
            }

            TextBox textViewTitle = groupTitleItem.ItemView as TextBox;
            if (textViewTitle != null)
            {
                // In vertical layouts only first-row items can overlap a text title.
                if (CanScrollVertically() && (item.ItemIndex / SpanCount) != 0)
                {
                    return false;
                }

                // remove the item when conflicted with title horizontally
                int TextBoxNaturalWidth = textViewTitle.TextBoxNaturalWidth;
                // The overlap reaches as far as the text's natural width, capped at the title's
                // width. A title at X 0 with width 500 and text 300 wide overlaps items whose X is
                // below 300.
                if (UIDirection == UIDirection.LTR)
                {
                    return (item.Rect.X < groupTitleItem.Rect.X + Math.Min(TextBoxNaturalWidth, groupTitleItem.Rect.Width));
                }
                else
                {
                    return (item.Rect.Right() > groupTitleItem.Rect.Right() - Math.Min(TextBoxNaturalWidth, groupTitleItem.Rect.Width));
                }
            }

            // remove the item when conflicted with title for non-TextView (e.g. ImageView)
            return (item.ItemIndex / SpanCount) == 0;
        }

        internal void UpdateFocusHandler()
        {
            ScrollableItem focusedItem = GetFocusedItem();
            // With fixed focus the first completely visible item always takes focus. Otherwise
            // focus moves only if the focused item is not fully visible, going to the first or
            // last visible item depending on the hint side.
            if (FixedFocusScrollEnabled)
            {
                focusedItem = FindFirstCompleteVisibleItem();
            }
            else if (!IsItemVisible(focusedItem, true))
            {
                if (info.FocusHintSide == ScrollableInfo.SideType.START)
                {
                    focusedItem = FindFirstCompleteVisibleItem();
                }
                else
                {
                    focusedItem = FindLastCompleteVisibleItem();
                }
            }

            // While this flag is set, scroll animations started by the focus change use
            // FLICK_SCROLL_ANIMATION_DURATION.
            updatingFocus = true;
            if (focusedItem != null && focusedItem.ItemView != null)
            {
                if (focusedItem.ItemView != FocusManager.Instance.GetCurrentFocusView())
                {
                    FocusManager.Instance.SetCurrentFocusView(focusedItem.ItemView);
                }
                else if (FixedFocusScrollEnabled)
                {
                    MoveFocus(focusedItem, focusedItem, scrollableBase?.GetRecycler());
                }
            }

            if (AttachedTitle != null)
            {
                ScrollableItem attachItem = GetTitleAttachItem(null, focusedItem);
                AttachedTitle.AttachTo(attachItem, focusedItem, GetBridge(), info, false);

                // Outside fixed focus the title jumps straight to its target Y without an
                // animation.
                if (!FixedFocusScrollEnabled)
                {
                    float destination = AttachedTitle.GetDestinationYByFocus(focusedItem, attachItem, info);
                    if (!destination.Equals(AttachedTitle.TitleView.PositionY))
                    {
                        AttachedTitle.TitleView.PositionY = destination;
                    }
                }

                // With several groups, the in-list title of the attached group is hidden by
                // opacity so that the two do not show at once.
                if (GetGroupCount() > 1 && !IsGroupTitleShowOnlyFocused(0))
                {
                    AttachedTitle.SetVisibility(true);
                    // AttachedTitle could cover group title at first group.
                    MakeGroupTitleVisible(AttachedTitle.GroupIndex, false);
                }
            }
            updatingFocus = false;
            // The hint side is cleared so that a later timer tick or animation finish does not
            // repeat this update.
            info.FocusHintSide = ScrollableInfo.SideType.NONE;
            scrollableBase?.TouchScrollFinish();
        }

        private void OnScrollAnimationFinished(object sender, EventArgs e)
        {
            Recycler recycler = scrollableBase?.GetRecycler();
            if (recycler != null)
            {
                RecycleChildrenInt(recycler);

                // The recycled view pool is emptied only when a focus hint side is pending at the
                // end of a scroll.
                if (info.FocusHintSide != ScrollableInfo.SideType.NONE)
                {
                    recycler.GetRecycledViewPool()?.Clear();
                }
            }

            if (AttachedTitle != null)
            {
                AttachedTitle.SetVisibility(true);
                // With no focus items passed, single-group layouts and ordinary cases attach the
                // title to the first completely visible item.
                AttachedTitle.AttachTo(GetTitleAttachItem(null, null), GetFocusedItem(), GetBridge(), info, false);
            }
        }

        private void RecycleChildrenInt(Recycler recycler)
        {
            // The loops work on a snapshot, and the list is cleared once at the end, after every
            // snapshot item has been handled.
            ScrollableItem[] pendingItems = pendingRecycleViews.ToArray();
            FluxLogger.InfoP("pendingRecycleViews.Count:%d1...", pendingRecycleViews.Count, 9999999, 9999999, 9999999, 9999999,
                                      null, null, null, null, null, 9999999, 9999999, 9999999, 9999999, 9999999,
                                      "TV.FLUX.Component",
                                      "/home/abuild/rpmbuild/BUILD/csapi-tv-flux-component-2.1.98/Tizen.TV.FLUX.Component/Components/ScrollableView/internal/ScrollableLayoutManager.cs",
                                      "RecycleChildrenInt", 1423);

            // The view count must be known for the whole batch before the first item is recycled,
            // because every item gets the same flag.
            int numOfItemViews = 0;
            foreach (ScrollableItem child in pendingItems)
            {
                if (child == null)
                {
                    continue;
                }
                if (child.IsViewOrFolder)
                {
                    numOfItemViews++;
                }
            }

            foreach (ScrollableItem child in pendingItems)
            {
                if (child == null)
                {
                    continue;
                }
                // The flag is reset before removal, so RecycleChildren may queue the same item
                // again once it is reused.
                child.PendingRecycle = false;
                childHelper.RemoveView(child);

                // The second argument is true only when this batch holds no more view or folder
                // items than one row. With SpanCount 4, three pending views pass true and six pass
                // false.
                recycler.RecycleView(child, numOfItemViews <= SpanCount);
            }
            pendingRecycleViews.Clear();
        }
    }
}
