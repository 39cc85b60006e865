/*
 * NList is a horizontal list component that shows the groups and items of an NListBridge. The
 * bridge supplies counts, view types, expected sizes and the item and title components. The list
 * keeps one NListItem per item in MAIN.NItems, addressed by a linear index, and maps between that
 * index and (group, item) pairs through the per-group counts in GroupItemCount. Bridge ItemEvents
 * change that data and go out to the ScrollableView as RenderEvents. Bind and unbind requests come
 * back as MainEvents through PutEventAction into a concurrent queue, which ProcessEvent drains
 * when the scroll view calls ProcessEventAction. Focus, group-title focus, mouse arrows, touch and
 * pan gestures and the reorder edit mode all act on scrollableView.CurrentFocusIndex, and each
 * BindBridge or UnbindBridge increments MAIN.renderUID so MainEvents stamped for an earlier
 * binding are skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Collections.Concurrent;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component.Extension.Internal;

namespace Tizen.TV.FLUX.Component.Extension
{
    public class NList : Component
    {
        /// <summary>
        /// Static counter shared by every NList. Initialize puts its current value into the Name
        /// "(DBG n)" and then increments it, so each list gets a distinct name in the logs.
        /// </summary>
        private static int debugIndex = 0;
        /// <summary>
        /// Last uid handed out by GetUID. It is static, so uids stay distinct across all NList
        /// instances; the first uid issued is 100001.
        /// </summary>
        static int g_uid = 100000;
        static readonly int tmp = 0;
        /// <summary>
        /// Group and item that the list focuses right after a bridge is bound. RestoreListInfo and
        /// InitListPosition copy them from the bridge's ListInfo, and SetFocusTo consumes them.
        /// </summary>
        private int initGroupIndex = 0;
        private int initItemIndex = 0;
        /// <summary>
        /// A 1x1 view centred in the scroll view whose ID is given to the scroll view as
        /// FollowComponentID. Views passed to AttachToFocusView become its children.
        /// </summary>
        internal ComponentBase focusFollowingView;
        /// <summary>
        /// A 1x1 view attached to viewArea only so that UpdateRendering has a target to hand to
        /// RenderingBehaviorManager together with a duration.
        /// </summary>
        private Component renderRequestView = new Component();
        /// <summary>
        /// Item count per group, keyed 0..groupCount-1 after a full recount. ConvertLinearIndex and
        /// ConvertMultigroupIndex walk it in key order, so it must match MAIN.NItems or every index
        /// conversion is off. It stays null until the first UpdateItemsCount run with a bridge
        /// bound.
        /// </summary>
        private Dictionary<int, int> GroupItemCount = null;
        private int groupCount = 0;
        /// <summary>
        /// Sum of the GroupItemCount values. It bounds focus clamping, arrow states and both index
        /// conversions, and it is kept in step by the full recount and by
        /// UpdateItemsCount(groupIndex, diff).
        /// </summary>
        private int totalItemCount = 0;
        /// <summary>
        /// Bridge that is bound now. It is null between UnbindBridge and the next BindBridge, and
        /// most bind, unbind and conversion paths return early when it is null.
        /// </summary>
        private NListBridge ownBridge = null;

        // M2R
        private readonly ConcurrentQueue<MainEvent> queueR2M = new ConcurrentQueue<MainEvent>();
        /// <summary>
        /// Work list for ProcessEvent, filled from the concurrent queueR2M. Events that one call
        /// could not finish stay here for the next call, and ClearEvent empties both collections.
        /// </summary>
        private readonly List<MainEvent> listM2M = new List<MainEvent>();
        /// <summary>
        /// Pool of item components keyed by view type. UnbindComponentUID and UpdateComponentUID
        /// push released components here, and GetComponent pops from it before trying
        /// Recycler.Instance or asking the bridge to create a component.
        /// </summary>
        private readonly Recycler localRecycler = new Recycler(Recycler.RecyclerType.ItemView);
        /// <summary>
        /// Pool of group title components, keyed by the bridge's group title type. Only
        /// BindGroupTitle pops from it and only UnbindGroupTitle pushes to it.
        /// </summary>
        private readonly Recycler titleTextRecycler = new Recycler(Recycler.RecyclerType.GroupTitle);
        /// <summary>
        /// Padding in units as last set through UnitPadding. Its Top is also read by
        /// UpdateMouseArrowOffset to place the arrows.
        /// </summary>
        private Extents listUnitPadding = new Extents(0, 0, 0, 0);
        internal ComponentBase titleArea;
        internal ComponentBase clipRoot;
        internal ComponentBase viewArea;

        // View (Special View)
        private ScrollableView scrollableView = null;
        /// <summary>
        /// Callback that ProcessEvent runs with (groupIndex, itemIndex) from each LANDING_FINISH
        /// MainEvent.
        /// </summary>
        private Action<int, int> landingFinished = null;

        /// <summary>
        /// Edit mode state: PrepareEditMode fills the linear range and sets editModePrepared,
        /// EnterEditMode sets editModeEnabled, and ExitEditMode and DiscardEditMode put the range
        /// back to -1 and the flags back to false.
        /// </summary>
        private bool editModeEnabled = false;
        /// <summary>
        /// Linear focus index saved when edit mode starts. ExitEditMode(false) moves the edited
        /// item back to this index, and ExitEditMode(true) clears it to -1.
        /// </summary>
        private int backupFocusIndex = -1;
        private int editModeRangeStart = -1;
        private int editModeRangeEnd = -1;
        private bool editModePrepared = false;
        private EditModeArrowController editModeArrowController = null;
        /// <summary>
        /// Set when the list gains focus but the focused item has no bound component yet.
        /// BindComponentUID then calls UpdateFocus with moveIn once that item is bound, and
        /// UpdateFocus clears the flag.
        /// </summary>
        private bool needToMoveInFocus = false;
        /// <summary>
        /// Per-list item state: NItems holds one NListItem per linear index, GroupItems holds the
        /// title and divider of each group, and renderUID marks the current binding.
        /// </summary>
        private readonly MainThreadItems MAIN = new MainThreadItems();
        /// <summary>
        /// Finds the first or last visible item from the geometry of the bound components under
        /// clipRoot.
        /// </summary>
        private IVisibilityChecker visibilityChecker = new ListHVisibilityChecker();
        private ClippingArea expandingClippingArea;
        /// <summary>
        /// A 100 ms timer started when a pan ends. Its tick, OnResetFocusTimerTick, picks a visible
        /// item to focus after the flick has been handed to the scroll view.
        /// </summary>
        private Timer panGestureFinishedTimer = new Timer(100);
        private Tizen.NUI.PanGestureDetector panGestureDetector;
        /// <summary>
        /// Optional linear bounds set by SetFocusableRange. UpdateFocus clamps every target into
        /// them, and null means no bound on that side.
        /// </summary>
        private int? focusableFromIndex = null;
        private int? focusableToIndex = null;
        private readonly bool GlobalRecyclerEnabled = false;
        // Mouse Arrow
        private bool enableWheelScroll = false;
        /// <summary>
        /// Arrow states computed by CheckArrowState. ShowMouseArrow and ProcessMouseArrowClick pass
        /// their negations to MouseArrow as the disabled flags.
        /// </summary>
        private bool prevArrowVis = false;
        private bool nextArrowVis = true;
        /// <summary>
        /// Created on the first arrow press and reused. While an arrow is held it repeats
        /// ProcessMouseArrowClick every 80 ms.
        /// </summary>
        private Timer mouseArrowLongPressTimer;
        private MouseArrowItemType longPressArrowItemType;
        private readonly bool firstItemVisible = false;
        private readonly bool lastItemVisible = false;
        /// <summary>
        /// Page width from the last PAGE_SIZE_CHANGED event. UpdateMouseArrow hides the arrows when
        /// the container is at least this wide and focus is not fixed.
        /// </summary>
        private int pageRectWidth;
        /// <summary>
        /// Largest item UnitSizeHeight seen by SizeChangedCallback. UpdateMouseArrowOffset centres
        /// the arrows on this height, and falls back to the bridge's expected size for item (0,0)
        /// while it is still null.
        /// </summary>
        private int? itemRectHeight = null;
        private bool needUpdateOffset = false;

        // Hover
        private bool hoverLeaved = true;

        /// <summary>
        /// Same as BindBridge: a null bridge or the bridge that is already bound is ignored, and
        /// binding a different bridge while one is bound throws.
        /// </summary>
        public void SetBridge(NListBridge bridge)
        {
            BindBridge(bridge);
        }

        public NListBridge GetBridge()
        {
            return ownBridge;
        }

        /// <summary>
        /// Fails with only a log when the pair cannot be converted. ConvertLinearIndex maps an
        /// itemIndex at or past the group's count to the group's end, so such an index focuses the
        /// linear slot right after the group.
        /// </summary>
        public void SetFocusTo(int groupIndex, int itemIndex)
        {
            if (!ConvertLinearIndex(out var index, groupIndex, itemIndex))
            {
                FluxExLogger.ErrorP($"[{scrollableView?.ID}] Fail to Set Focus [{ groupIndex},{itemIndex}] -> No item ");
                return;
            }
            FluxExLogger.ErrorP($"[{scrollableView?.ID}] SetFocusTo [{ groupIndex},{itemIndex}]");
            // Item (0,0) also sends RESET_FOCUS, stamped with the current renderUID, when the
            // looping scroll view has its firstIndex above 0 and its previous focus index is not
            // 1.
            if (groupIndex == 0 && itemIndex == 0)
            {
                UpdateFocus(0);
                if (scrollableView != null && scrollableView.looping &&
                    scrollableView.firstIndex > 0 &&
                    scrollableView.PreviousFocusIndex != 1)
                {
                    var req = new RenderEvent();
                    req.requestType = RenderEvent.EType.RESET_FOCUS;
                    req.bridge.renderUID = MAIN.renderUID;
                    scrollableView.PutRenderEvent(req);
                }
            }
            else
            {
                UpdateFocus(index);
            }
        }

        /// <summary>
        /// Converts the scroll view's linear focus to (group, item). Both outputs are -1 when the
        /// focus is negative or not below totalItemCount.
        /// </summary>
        public void GetFocusedItemIndex(out int groupIndex, out int itemIndex)
        {
            ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out groupIndex, out itemIndex);
        }

        /// <summary>
        /// Returns null when the pair is invalid, when the index is past NItems, or when the item
        /// has no bound component at the moment.
        /// </summary>
        public Component GetLoadedItemView(int groupIndex, int itemIndex)
        {
            if (!ConvertLinearIndex(out var index, groupIndex, itemIndex))
            {
                return null;
            }

            return MAIN.NItems.ElementAtOrDefault(index)?.comp;
        }

        /// <summary>
        /// Matches only each item's root component ID. FindIndex gives -1 when nothing matches,
        /// which ConvertMultigroupIndex turns into false with both outputs -1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool GetLoadedItemIndexByID(uint componentID, out int groupIndex, out int itemIndex)
        {
            var itemIndex1D = MAIN.NItems.FindIndex(item =>
               item?.comp?.ID == componentID);

            return ConvertMultigroupIndex(itemIndex1D, out groupIndex, out itemIndex);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool GetLoadedItemIncludeTextBoxID(uint componentID, out int groupIndex, out int itemIndex)
        {
            FluxExLogger.DebugP($"[{ID}] Request {componentID}");

            for (int i = MAIN.NItems.Count - 1; i >= 0; i--)
            {
                var item = MAIN.NItems[i];
                if (SceneTreeTraverse.TraverseToFindID(item.comp, componentID))
                {
                    var itemIndex1D = i;
                    return ConvertMultigroupIndex(itemIndex1D, out groupIndex, out itemIndex);
                }
            }
            groupIndex = -1;
            itemIndex = -1;
            return false;
        }

        /// <summary>
        /// Both page moves return false only when there is no scroll view. Otherwise they ask for
        /// the page scroll and request rendering for a duration of 1000.
        /// </summary>
        public bool MovePreviousPage()
        {
            bool res = false;
            if (scrollableView != null)
            {
                scrollableView.MovePageScroll(false);
                UpdateRendering(1000);
                res = true;
            }
            return res;
        }

        public bool MoveNextPage()
        {
            bool res = false;

            if (scrollableView != null)
            {
                scrollableView.MovePageScroll(true);
                UpdateRendering(1000);
                res = true;
            }
            return res;
        }

        public void GetFirstVisibleItemIndex(out int groupIndex, out int itemIndex)
        {
            // The four Get*VisibleItemIndex methods differ only in the two trailing flags passed
            // to the checker: (false,false), (true,false), (false,true) and (true,true). A result
            // of -1 gives -1 for both outputs.
            var linearIndex = visibilityChecker.FindVisibleItemIndex(MAIN.NItems, clipRoot, WorldScale.X, false, false);
            ConvertMultigroupIndex(linearIndex, out groupIndex, out itemIndex);
            FluxExLogger.ErrorP($"[{ID}], linearIndex:{linearIndex}, groupIndex:{groupIndex}, itemIndex:{itemIndex}");
        }

        public void GetFirstCompleteVisibleItemIndex(out int groupIndex, out int itemIndex)
        {
            int linearIndex;
            // With looping on, the loop-aware search also receives the scroll view's firstIndex
            // and lastIndex window.
            if(scrollableView.looping)
            {
                linearIndex = visibilityChecker.FindLoopVisibleItemIndex(MAIN.NItems, clipRoot, WorldScale.X,
                scrollableView.firstIndex, scrollableView.lastIndex, true, false);
            }
            else
            {
                linearIndex = visibilityChecker.FindVisibleItemIndex(MAIN.NItems, clipRoot, WorldScale.X, true, false);
            }

            ConvertMultigroupIndex(linearIndex, out groupIndex, out itemIndex);
            FluxExLogger.ErrorP($"[{ID}], linearIndex:{linearIndex}, groupIndex:{groupIndex}, itemIndex:{itemIndex}");
        }

        public void GetLastVisibleItemIndex(out int groupIndex, out int itemIndex)
        {
            var linearIndex = visibilityChecker.FindVisibleItemIndex(MAIN.NItems, clipRoot, WorldScale.X, false, true);
            ConvertMultigroupIndex(linearIndex, out groupIndex, out itemIndex);
            FluxExLogger.ErrorP($"[{ID}], linearIndex:{linearIndex}, groupIndex:{groupIndex}, itemIndex:{itemIndex}");
        }

        public void GetLastCompleteVisibleItemIndex(out int groupIndex, out int itemIndex)
        {
            int linearIndex;
            if (scrollableView.looping)
            {
                linearIndex = visibilityChecker.FindLoopVisibleItemIndex(MAIN.NItems, clipRoot, WorldScale.X,
                    scrollableView.firstIndex, scrollableView.lastIndex, true, true);
            }
            else
            {
                linearIndex = visibilityChecker.FindVisibleItemIndex(MAIN.NItems, clipRoot, WorldScale.X, true, true);  
            }
            ConvertMultigroupIndex(linearIndex, out groupIndex, out itemIndex);
            FluxExLogger.ErrorP($"[{ID}], linearIndex:{linearIndex}, groupIndex:{groupIndex}, itemIndex:{itemIndex}");
        }

        /// <summary>
        /// Handlers for item clicks. DispatchItemClicked raises them with Type "Execute",
        /// "LongPressExecute" or "Click".
        /// </summary>
        private EventHandler<ItemClickEventArgs> clickEventHandlers;
        public event EventHandler<ItemClickEventArgs> ItemClickEvent
        {
            add => clickEventHandlers += value;
            remove => clickEventHandlers -= value;
        }

        /// <summary>
        /// Handlers for list events: focus changes, inserts, deletes, touch scrolling and edit-mode
        /// exit. The param layout for each type is given in ListEventType.
        /// </summary>
        private EventHandler<ListEventArgs> listEventHandlers;
        public event EventHandler<ListEventArgs> ListEvent
        {
            add => listEventHandlers += value;
            remove => listEventHandlers -= value;
        }


        public Action<int, int> LandingFinished
        {
            get => landingFinished;
            set => landingFinished = value;
        }

        /// <summary>
        /// Getters of the deprecated pixel gaps log an error and return -1; setters log and ignore
        /// the value.
        /// </summary>
        [Obsolete("@Deprecated ColumnGap is deprecated. Please use ColumnUnitGap.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ColumnGap
        {
            get
            {
                FluxExLogger.ErrorP("Deprecated api has been called");
                return (-1);
            }
            set => FluxExLogger.ErrorP("Deprecated api has been called");
        }

        [Obsolete("@Deprecated GroupGap is deprecated. Please use GroupUnitGap.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int GroupGap
        {
            get
            {
                FluxExLogger.ErrorP("Deprecated api has been called");
                return (-1);
            }
            set => FluxExLogger.ErrorP("Deprecated api has been called");
        }

        [Obsolete("@Deprecated TitleGap is deprecated. Please use TitleUnitGap.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int TitleGap
        {
            get
            {
                FluxExLogger.ErrorP("Deprecated api has been called");
                return (-1);
            }
            set => FluxExLogger.ErrorP("Deprecated api has been called");
        }

        /// <summary>
        /// Stored in pixels on the scroll view and converted with DisplayMetrics on every get and
        /// set. Both gap properties need the scroll view and throw once it is disposed.
        /// </summary>
        public int ColumnUnitGap
        {
            get => DisplayMetrics.Instance.PixelToUnit(scrollableView.listGapPixel);
            set => scrollableView.listGapPixel = DisplayMetrics.Instance.UnitToPixel(value);
        }

        public int GroupUnitGap
        {
            get => DisplayMetrics.Instance.PixelToUnit(scrollableView.divideGapPixel);
            set => scrollableView.divideGapPixel = DisplayMetrics.Instance.UnitToPixel(value);
        }

        public int TitleUnitGap
        {
            // Unlike the two gaps above, the title gap goes to the scroll view without unit
            // conversion.
            get => scrollableView.TitleGap;
            set => scrollableView.TitleGap = value;
        }

        public bool EditModeEnabled
        {
            get => editModeEnabled;
        }

        public LoopMode ListLoopMode
        {
            get
            {
                LoopMode ret = LoopMode.OFF;

                if (scrollableView != null)
                {
                    // AutoLoop true maps to 1, which is LoopMode.AUTO. With no scroll view the
                    // mode reads OFF.
                    ret = (LoopMode)(scrollableView.AutoLoop ? 1 : 0);
                }
                return ret;
            }
        }

        public bool EnableMouseArrow
        {
            get => scrollableView.MouseArrowEnabled;
            set
            {
                // Turning the arrows off also deinitializes the shared MouseArrow instance, not
                // just this list's use of it.
                scrollableView.MouseArrowEnabled = value;
                if (!value)
                {
                    DestroyMouseArrow();
                }
            }
        }

        private EditModeArrowController EditModeArrowController
        {
            get
            {
                // Created on first use with the list's UIDirection at that moment.
                // ApplyUIDirection keeps an existing controller in step, and Dispose disposes it.
                if (editModeArrowController == null)
                {
                    editModeArrowController = new EditModeArrowController
                    {
                        UIDirection = UIDirection
                    };
                }
                return editModeArrowController;
            }
        }

        /// <summary>
        /// Restricts focus to a range of items
        /// </summary>
        /// <param name="groupIndex">Group index</param>
        /// <param name="fromIndex">first focusable item index</param>
        /// <param name="toIndex">last focusable item index</param>
        public void SetFocusableRange(int groupIndex, int fromIndex, int toIndex)
        {
            // Both ends are converted within the same group. A pair that fails conversion returns
            // silently, while one that converts but lands outside [0, totalItemCount) throws.
            if (!ConvertLinearIndex(out var from, groupIndex, fromIndex))
            {
                return;
            }

            if (!ConvertLinearIndex(out var to, groupIndex, toIndex))
            {
                return;
            }

            // Because the conversion maps an index past the group to the group's end, a single
            // group of 5 with toIndex 7 gives to = 5, which fails this check and throws.
            if (from < totalItemCount && from >= 0 && to < totalItemCount && to >= 0)
            {
                focusableFromIndex = from;
                focusableToIndex = to;

                // A focus outside the new range is pulled to the nearer bound: with range 3..6,
                // focus 1 moves to 3, focus 8 moves to 6 and focus 4 stays.
                int curIndex = scrollableView.CurrentFocusIndex;
                if (curIndex < from)
                {
                    UpdateFocus(from);
                }
                else if (curIndex > to)
                {
                    UpdateFocus(to);
                }
            }
            else
            {
                throw new Exception($"Set Invalid Range fromIndex[{from}] , toIndex[{to}]");
            }
        }

        /// <summary>
        /// Drops both bounds without moving the focus.
        /// </summary>
        public void ClearFocusableRange()
        {
            focusableFromIndex = null;
            focusableToIndex = null;
        }

        public bool EnableWheelScroll
        {
            get { return enableWheelScroll; }
            set
            {
                // The equality check keeps OnWheelEvent from being subscribed twice or removed
                // when it was never added.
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
                }
            }
        }
                

        /// <summary>
        /// Releases every group title and divider and every bound component, empties NItems, and
        /// sends RESET_ITEMS stamped with the current renderUID. With NItems already empty it
        /// returns at once, so no RESET_ITEMS is sent.
        /// </summary>
        private void ClearItems()
        {
            if (MAIN.NItems.Count == 0)
            {
                return;
            }

            // Titles and dividers are released and GroupItems cleared before the items, so the
            // per-item unbinds below find no titles left to drop.
            foreach (var comp in MAIN.GroupItems)
            {
                UnbindGroupTitle(comp.Key);
                UnbindGroupDivider(comp.Key);
            }
            MAIN.GroupItems.Clear();

            // Unbind all components from the scene
            foreach (NListItem item in MAIN.NItems)
            {
                if (item != null && item.comp != null)
                {
                    // A focused component loses focus before it is handed back to the recycler.
                    if (item.comp.Focused)
                    {
                        FluxExLogger.DebugP($"[KILLFOCUS] KillFocus is called Comp ID [{item.comp.ID}]");
                        item.comp?.KillFocus();
                    }
                    UnbindComponentUID(item.uid);
                }
            }
            
            MAIN.NItems.Clear();

            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.RESET_ITEMS;            
            req.bridge.renderUID = MAIN.renderUID; 
            scrollableView.PutRenderEvent(req);
        }

        //Unbind All then Bind All 
        private void RebindItems()
        {
            // Pending idle events for this list's ID are dropped so that title updates queued for
            // the old items do not run afterwards. Then the items are cleared, firstIndex and
            // lastIndex are reset to -1, counts are reloaded from the bridge, the items are
            // rebuilt, and BIND_BRIDGE goes out last.
            EventManager.ClearIdleEvents(ID);

            ClearItems();

            scrollableView.lastIndex = scrollableView.firstIndex = -1;
            UpdateItemsCount();
            InitializeItem();

            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.BIND_BRIDGE;            
            req.bridge.renderUID = MAIN.renderUID; 
            scrollableView.PutRenderEvent(req);
        }

        /// <summary>
        /// Kept empty; UnbindBridge calls it before clearing the bridge.
        /// </summary>
        private void SaveListInfo()
        {
        }

        private void RestoreListInfo(NListBridge bridge)
        {
            // Throws when the bridge or its ListInfo is null, before any state changes.
            if (bridge == null || bridge.ListInfo == null)
            {
                throw new Exception("bridge is abnormal");
            }

            FluxExLogger.InfoP($"{Name} scrollableView.CurrentFocusIndex [{scrollableView.CurrentFocusIndex}]");
            // The render core is reset and the renderer reconnected before the new settings are
            // copied. Recycler cache size, FixedFocus, scroll duration, pushback and local
            // recycler use come from ListInfo, and the initial focus pair is stored for
            // BindBridge.
            scrollableView.ResetRenderCore();
            scrollableView.ConnectRenderer();

            localRecycler.LocalRecyclerCacheSize = bridge.ListInfo.LocalRecyclerCacheSize;
            scrollableView.FixedFocus = bridge.ListInfo.FixedFocus;
            scrollableView.ScrollDuration = bridge.ListInfo.MoveDurationTime;
            scrollableView.PushbackEnabled = bridge.ListInfo.PushBackEnabled;
            scrollableView.useLocalRecycler = bridge.ListInfo.UseLocalRecycler;

            initGroupIndex = bridge.ListInfo.InitGroupIndex;
            initItemIndex = bridge.ListInfo.InitItemIndex;
        }

        /// <summary>
        /// Target of scrollableView.PutEventAction. It only enqueues into the concurrent queue, and
        /// ProcessEvent does the work later.
        /// </summary>
        private void PutMainEvent(MainEvent e)
        {
            queueR2M.Enqueue(e);
        }

        private void Initialize(LoopMode loopMode)
        {
            // Initialize Registers
            EventManager.Initialize();
            // Builds the view tree this → clipRoot → viewArea → titleArea, attaches the scroll
            // view and renderRequestView to viewArea, and connects the scroll view's callbacks
            // back to this list. The constructors run it before BindBridge, which depends on
            // scrollableView.
            Name = $"(DBG {debugIndex++})";
            clipRoot = new ComponentBase() { Name = "clipRoot" };
            Add(clipRoot);

            viewArea = new ComponentBase() { Name = "viewArea" };
            clipRoot.Add(viewArea);

            titleArea = new ComponentBase() { Name = "NListTitleArea!!" };
            viewArea.Add(titleArea);

            // ProcessEventAction and PutEventAction are how the scroll view hands MainEvents back.
            // FocusChangeAction sends its focus changes through UpdateFocus with moveIn.
            scrollableView = new ScrollableView(UIDirection)
            {
                ProcessEventAction = () => ProcessEvent(),
                PutEventAction = (MainEvent e) => PutMainEvent(e),
                FocusChangeAction = OnFocusChanged
            };
            scrollableView.AutoLoop = loopMode == LoopMode.AUTO ? true : false;

            viewArea.Attach(scrollableView);
            focusFollowingView = new ComponentBase
            {
                Name = $"FocusFollowingView",
                UnitSizeWidth = 1,
                UnitSizeHeight = 1,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = ParentOrigin.Center
            };
            scrollableView.Attach(focusFollowingView);
            scrollableView.FollowComponentID = focusFollowingView.ID;

            // Request Rendering
            renderRequestView.SizeWidth = 1;
            // renderRequestView is never shown content; it exists only as the UpdateRendering
            // target.
            renderRequestView.SizeHeight = 1;
            viewArea.Attach(renderRequestView);

            // Event 
            Focusable = true;
            // All of these handlers are removed again in Dispose, except AddedToWindow and
            // RemovedFromWindow.
            this.FocusGained += RTList_FocusGained;
            this.FocusLost += RTList_FocusLost;
            this.KeyEvent += ItemKeyEvent;
            this.Execute += OnTileExecute;
            this.LongPressExecute += OnTileLongPressExecute;
            this.AddedToWindow += NList_AddedToWindow;
            this.RemovedFromWindow += NList_RemovedFromWindow;

            // Only horizontal pans are reported to OnPanGestureDetected.
            panGestureDetector = new PanGestureDetector();
            panGestureDetector.Detected += OnPanGestureDetected;
            panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
            panGestureDetector.Attach(this);

            // The tick handler decides the focus after a pan; OnPanGestureDetected starts and
            // stops the timer.
            panGestureFinishedTimer.Tick += OnResetFocusTimerTick;

            // MouseArrow
            HoverEvent += OnHovered;
            // LeaveRequired makes NUI deliver hover Leave events to this view, which OnHovered
            // uses to hide the arrows.
            LeaveRequired = true;
        }

        private bool OnHovered(object source, View.HoverEventArgs e)
        {
            // Leave or Interrupted hides the arrows. Down, Up and Motion mark the pointer as
            // inside and re-evaluate the arrows. Returning false leaves the hover unconsumed.
            var state = e.Hover.GetState(0);
            switch (state)
            {
                case PointStateType.Leave:
                case PointStateType.Interrupted:
                    hoverLeaved = true;
                    HideMouseArrow();
                    break;

                case PointStateType.Down:
                case PointStateType.Up:
                case PointStateType.Motion:
                    hoverLeaved = false;
                    UpdateMouseArrow();
                    break;
            }

            return false;
        }

        private void UpdateMouseArrow()
        {
            // Hides when focus is not fixed and there is one item, when there are no items, when
            // edit mode is active or prepared, when the pointer has left, or when focus is not
            // fixed and the container is at least as wide as the page. For example, a container of
            // 1920 px and a page of 1500 px hides the arrows; otherwise they are shown.
            if (!EnableMouseArrow)
            {
                return;
            }

            if ((scrollableView.FixedFocus == false && totalItemCount == 1) || (totalItemCount == 0 || EditModeEnabled ||
                editModePrepared || hoverLeaved) || (!scrollableView.FixedFocus && scrollableView.ContainerPixelWidth >= pageRectWidth))
            {
                HideMouseArrow();
            }
            else
            {
                ShowMouseArrow();
            }
        }

        private void HideMouseArrow()
        {
            // Only acts while the shared MouseArrow is parented to this list's clipRoot, so one
            // list does not hide arrows that another list owns. Hiding also stops the long-press
            // repeat.
            if (MouseArrow.Instance.PreParent != clipRoot)
            {
                return;
            }

            MouseArrow.Instance.HideWithAnimation();
            StopLongPressMode();
        }

        private void ShowMouseArrow()
        {
            if (!EnableMouseArrow && totalItemCount == 0)
            {
                return;
            }

            // Three cases follow: arrows parented elsewhere are re-parented to clipRoot with this
            // list's callbacks and shown; arrows that are owned but hidden are shown and
            // repositioned; arrows that are visible while the pointer hovers are only
            // repositioned, which also clears needUpdateOffset.
            MouseArrow.Instance.SetDisabledProperty(!prevArrowVis, !nextArrowVis);

            if (MouseArrow.Instance.PreParent != clipRoot)
            {
                float offsetX = 0f;
                float offsetY = 0f;
                UpdateMouseArrowOffset(ref offsetX, ref offsetY);
                MouseArrow.Instance.ResetInfo(clipRoot, OnMouseArrowExecute, OnMouseCursorHiddenEvent, offsetX, offsetY);
                MouseArrow.Instance.ShowWithAnimation();
                MouseArrow.Instance.UpdateLayout();
            }
            else if (MouseArrow.Instance.IsVisible == false)
            {
                float offsetX = 0f;
                float offsetY = 0f;
                UpdateMouseArrowOffset(ref offsetX, ref offsetY);
                MouseArrow.Instance.ShowWithAnimation();
                MouseArrow.Instance.UpdateOffset(offsetX, offsetY);
                MouseArrow.Instance.UpdateLayout();
            }
            else if (MouseArrow.Instance.IsVisible == true && hoverLeaved == false)
            {
                float offsetX = 0f;
                float offsetY = 0f;
                UpdateMouseArrowOffset(ref offsetX, ref offsetY);
                MouseArrow.Instance.UpdateOffset(offsetX, offsetY);
                MouseArrow.Instance.UpdateLayout();
                needUpdateOffset = false;
            }
        }

        private void DestroyMouseArrow()
        {
            MouseArrow.Instance.DeInitialize();
        }

        private void UpdateMouseArrowOffset(ref float offsetX, ref float offsetY)
        {
            // Leaves the offsets untouched when the arrows are not parented to clipRoot.
            if (MouseArrow.Instance.PreParent != clipRoot)
            {
                return;
            }
            int itemUnitHeight;

            // With no items or no bridge, the arrows centre on the whole viewArea height.
            if (totalItemCount == 0 || ownBridge == null)
            {
                //Use total height
                itemUnitHeight = viewArea.UnitSizeHeight;
            }
            else
            {
                var _itemRectHeight = itemRectHeight;
                itemUnitHeight = _itemRectHeight.HasValue
                    ? _itemRectHeight.Value
                    : ownBridge.ExpectedItemUnitSize(0, 0).Height;
            }

            // Used mouse icon height.
            int iconUnitHeight = 9;
            // Vertical offset from the view centre to the item centre, plus the top padding. For
            // example, item height 100, viewArea height 200 and top padding 10 give tmp (100-9)/2
            // = 45 and default (200-9)/2 = 95 in integer division, so offsetY = UnitToPixel(10 -
            // (95 - 45)) = UnitToPixel(-40).
            var tmpUnitOffsetY = (itemUnitHeight - iconUnitHeight) / 2;
            var defaultOffsetY = (viewArea.UnitSizeHeight - iconUnitHeight) / 2;

            offsetX = 0;
            offsetY = DisplayMetrics.Instance.UnitToPixel(listUnitPadding.Top - (defaultOffsetY - tmpUnitOffsetY));
        }

        private void OnMouseCursorHiddenEvent(object sender, System.EventArgs e)
        {
            HideMouseArrow();
        }

        private void OnMouseArrowExecute(object sender, MouseArrowExecuteEventArgs e)
        {
            // Focus is taken first so that the arrow action applies to this list. Click steps one
            // item, Hover moves a page, Press starts repeated steps and Release stops them.
            if (!HasFocus())
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
            var itemType = e.MouseArrowItemType;
            switch (e.MouseArrowEventType)
            {
                case MouseArrowEventType._Prepare_:
                    break;
                // Cursor was clicked on Arrow button.
                case MouseArrowEventType.Click:
                    ProcessMouseArrowClick(itemType);
                    break;
                // Cursor was hovered on Arrow button.
                case MouseArrowEventType.Hover:
                    {
                        if (itemType == MouseArrowItemType.ItemPrev)
                        {
                            MovePreviousPage();
                        }
                        else // MouseArrowItemType.ItemNext
                        {
                            MoveNextPage();
                        }
                    }
                    break;
                // Cursor was pressed on Arrow button.
                case MouseArrowEventType.Press:
                    StartLongPressMode(e);
                    break;
                // Cursor was released from Arrow button.
                case MouseArrowEventType.Release:
                    StopLongPressMode();
                    break;
                default:
                    break;
            }
        }

        private void ProcessMouseArrowClick(MouseArrowItemType itemType)
        {
            string keyPressedName;
            if (itemType == MouseArrowItemType.ItemPrev)
            {
                // ProcessDirectionKey flips the key again by the scroll view's direction, so when
                // both directions agree "prev" always steps to the lower index. In LTR "Left"
                // gives -1; in RTL "Right" is flipped back to "Left" and also gives -1.
                keyPressedName = UIDirection == UIDirection.LTR ? "Left" : "Right";
            }
            else // MouseArrowItemType.ItemNext
            {
                keyPressedName = UIDirection == UIDirection.LTR ? "Right" : "Left";
            }

            ProcessDirectionKey(keyPressedName);
            // Arrow states are recomputed after the step so a disabled arrow shows at the first or
            // last item at once.
            CheckArrowState();
            MouseArrow.Instance.SetDisabledProperty(!prevArrowVis, !nextArrowVis);
        }

        private void StartLongPressMode(MouseArrowExecuteEventArgs e)
        {
            // The timer is made once and reused. The item type stored at each press decides the
            // direction of every later tick.
            if (mouseArrowLongPressTimer == null)
            {
                mouseArrowLongPressTimer = new Timer(80);
                mouseArrowLongPressTimer.Tick += OnArrowLongPressTimerTick;

            }

            // Start longpress mode to handle long press gesture.
            longPressArrowItemType = e.MouseArrowItemType;
            mouseArrowLongPressTimer.Start();
        }

        private void StopLongPressMode()
        {
            if (mouseArrowLongPressTimer != null)
            {
                mouseArrowLongPressTimer.Stop();
            }
        }

        private bool OnArrowLongPressTimerTick(object source, Timer.TickEventArgs e)
        {
            // Returning true keeps the NUI timer running, so steps repeat every 80 ms until
            // StopLongPressMode.
            ProcessMouseArrowClick(longPressArrowItemType);
            return true;
        }

        private bool OnTouchDetected(Component component, View.TouchEventArgs e)
        {
            FluxExLogger.DebugP($"[{ID}] [{GetTypeName()}].[{Name}] touch [{e.Touch.GetState(0)}], {e.Touch.GetMouseButton(0)}");
            // Tracks Touched on primary-button Down and Up for the touched item; EnterEditMode
            // later clears these flags. Edit mode, a null component or another button leave
            // Touched unchanged. The handler always returns true.
            if (editModeEnabled ||
                component == null || e.Touch.GetMouseButton(0) != MouseButton.Primary)
            {
                return true;
            }
            var state = e.Touch.GetState(0);
            if (state == PointStateType.Down)
            {
                component.Touched = true;
            }
            else if (state == PointStateType.Up)
            {
                component.Touched = false;
            }

            return true;
        }

        private void OnFocusChanged(int focusIndex)
        {
            // Focus changes from the scroll view count as moving in, so UpdateFocus does not skip
            // them even when the index is unchanged.
            UpdateFocus(focusIndex, moveIn: true);
        }

        private bool OnResetFocusTimerTick(object source, Timer.TickEventArgs e)
        {
            // Called after PanGestureState.Detected by PanGestureFinishedTimer
            scrollableView.isScrollingByTouch = false;
            // Runs once, 100 ms after a pan finishes. It restores the focus flags, then chooses
            // among the fully visible items. With FixedFocus the first of them is chosen;
            // otherwise the previous focus is kept while it is visible, and replaced by the
            // nearest visible edge when it is not.
            scrollableView.FlagFocus = true;
            scrollableView.NeedUpdate = true;

            GetFirstAndLastVisibleItemLinearIndex(out var firstVisibleItemLinearIndex, out var lastVisibleItemLinearIndex);

            if (scrollableView.FixedFocus)
            {
                if (firstVisibleItemLinearIndex == -1) // item doesnt exist on screen
                {
                    scrollableView.ResetFocus();
                }
                else
                {
                    UpdateFocus(firstVisibleItemLinearIndex, moveIn: true);
                }

            }
            else // not fixedfocus
            {
                // With visible items 5..9, a previous focus of 2 moves to 5, a previous focus of
                // 12 moves to 9 and a previous focus of 7 stays. A missing previous item, or no
                // visible item, resets the focus instead.
                var previousFocusItem = MAIN.NItems.ElementAtOrDefault(scrollableView.PreviousFocusIndex);
                if (previousFocusItem == null)
                {
                    scrollableView.ResetFocus();
                }
                else
                {
                    if (firstVisibleItemLinearIndex == -1 || lastVisibleItemLinearIndex == -1)
                    {
                        scrollableView.ResetFocus();
                    }
                    else if (scrollableView.PreviousFocusIndex < firstVisibleItemLinearIndex)// item is on the left of screen
                    {
                        UpdateFocus(firstVisibleItemLinearIndex, moveIn: true);
                    }
                    else if (lastVisibleItemLinearIndex < scrollableView.PreviousFocusIndex)// item is on the right of screen
                    {
                        UpdateFocus(lastVisibleItemLinearIndex, moveIn: true);
                    }
                    else
                    {
                        UpdateFocus(scrollableView.PreviousFocusIndex, moveIn: true);
                    }
                }
            }

            // Update GroupTitleFocus
            int groupIndex;
            // With one group or no bridge the title of group 0 gets focus; otherwise the title of
            // the newly focused item's group does.
            if (ownBridge == null || ownBridge.GetGroupCount() == 1)
            {
                groupIndex = 0;
            }
            else
            {
                ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out groupIndex, out _);
            }
            UpdateGroupTitleFocus(groupIndex, true);

            UpdateRendering(1000);
            // Returning false stops the NUI timer, so each start gives one tick.
            return false;
        }

        private void GetFirstAndLastVisibleItemLinearIndex(out int firstVisibleItemLinearIndex, out int lastVisibleItemLinearIndex)
        {
            // Uses the fully-visible searches and converts their (group, item) results back to
            // linear indices; either output is -1 when there is none.
            GetLastCompleteVisibleItemIndex(out int lastVisibleGroupIndex, out int lastVisibleItemIndex);
            GetFirstCompleteVisibleItemIndex(out int firstVisibleGroupIndex, out int firstVisibleItemIndex);

            ConvertLinearIndex(out firstVisibleItemLinearIndex, firstVisibleGroupIndex, firstVisibleItemIndex);
            ConvertLinearIndex(out lastVisibleItemLinearIndex, lastVisibleGroupIndex, lastVisibleItemIndex);
        }

        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            // Ignored in edit mode and for buttons other than the primary one.
            if (editModeEnabled)
            {
                return;
            }

            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture))
            { return; }

            switch (e.PanGesture.State)
            {
                // A focused list moves focus out of the item without touching title focus and
                // clears FlagFocus, so the item is not refocused while dragging. An unfocused list
                // takes focus. Any scroll motion and any pending reset timer are stopped before
                // TouchScrollStarted is raised.
                case Gesture.StateType.Started:
                    {
                        FluxExLogger.DebugP($"[{ID}] - State : Started");
                        if (this.HasFocus())
                        {
                            var focusedIndex = scrollableView.CurrentFocusIndex;
                            scrollableView.FlagFocus = false;
                            needToMoveInFocus = false;

                            if (ConvertMultigroupIndex(focusedIndex, out int groupIndex, out _))
                            {
                                UpdateFocus(focusedIndex, moveOut: true, ignoreUpdateTitleFocus: true);
                            }
                        }
                        else
                        {
                            FocusManager.Instance.SetCurrentFocusView(this);
                        }

                        scrollableView.isScrollingByTouch = true;
                        scrollableView.StopScrollMotion();
                        panGestureFinishedTimer.Stop();

                        listEventHandlers?.Invoke(this, new ListEventArgs() { EventType = ListEventType.TouchScrollStarted, param = new int[4] { 0, 0, 0, 0 } });
                    }
                    break;

                // Each update scrolls by the horizontal screen displacement only.
                case Gesture.StateType.Continuing:
                    {
                        scrollableView.Scroll((int)e.PanGesture.ScreenDisplacement.X, 0, true);
                        scrollableView.NeedUpdate = true;
                        UpdateRendering(10);
                    }
                    break;

                case Gesture.StateType.Finished:
                    {
                        FluxExLogger.DebugP($"[{ID}] - State : Finished");

                        // Flick Operation 
                        var multifly = 60;
                        // The flick distance is the horizontal velocity times 60, so a velocity of
                        // -12 scrolls -720. The timer then picks the focus once the flick has been
                        // handed to the scroll view.
                        scrollableView.Scroll((int)e.PanGesture.ScreenVelocity.X * multifly, 0, true);
                        scrollableView.NeedUpdate = true;
                        UpdateRendering(100);
                        panGestureFinishedTimer.Start();
                        //Event Touch + Flick
                        listEventHandlers?.Invoke(this, new ListEventArgs() { EventType = ListEventType.TouchScrollFinished, param = new int[4] { 0, 0, 0, 0 } });
                    }
                    break;
            }
        }

        private void OnLongPressGestureDetector(Component component, System.EventArgs eventArgs)
        {
            // Only single-touch long presses in the Started state, made with the primary button,
            // are treated as a long-press execute.
            if (eventArgs is Tizen.NUI.LongPressGestureDetector.DetectedEventArgs args)
            {
                if (!GestureDetector.Instance.IsPrimaryMouseButton(args.LongPressGesture))
                { return; }

                if (args.LongPressGesture.NumberOfTouches == 1 && args.LongPressGesture.State == Gesture.StateType.Started)
                {
                    OnGestureDetector(component, "LongPressExecute");
                }
            }
        }

        private void OnGestureDetector(Component component, string type)
        {
            // Items with no bound component, or not in this list, give -1 and are ignored. An
            // unfocused list takes focus on the tapped item, but it dispatches a click only in
            // onlyPointingMode. A focused list moves focus and dispatches only for the item that
            // was already focused, or in onlyPointingMode. For example, with focus 1 a tap on item
            // 3 only moves focus, and a second tap on 3 clicks.
            var index = IndexFromComponentID(component.ID);
            if (index == -1)
            {
                return;
            }
            else if (!this.HasFocus())
            {
                scrollableView.CurrentFocusIndex = index;
                FocusManager.Instance.SetCurrentFocusView(this);

                // NList did not get focus when it's in " OnlyPointingMode " state
                // Temporarily fix the issue that user can't do other action when list didn't get focus.
                if (this.PointingBehavior == PointingBehaviorMode.onlyPointingMode)
                {
                    if (clickEventHandlers != null)
                    {
                        DispatchItemClicked(type, index);
                    }
                }
            }
            else
            {
                var oldFocusIndex = scrollableView.CurrentFocusIndex;
                UpdateFocus(index);

                if (oldFocusIndex == index || this.PointingBehavior == PointingBehaviorMode.onlyPointingMode)
                {
                    if (clickEventHandlers != null)
                    {
                        DispatchItemClicked(type, index);
                    }
                }
            }
        }

        private void OnTapGestureDetector(Component component, System.EventArgs eventArgs)
        {
            // Get Tap Gesture Event
            if (eventArgs is Tizen.NUI.TapGestureDetector.DetectedEventArgs args)
            {
                // Taps with another button or during edit mode are ignored.
                FluxExLogger.DebugP($"[{ID}] [{GetTypeName()}].[{Name}] - TapGesture NumberOfTap : [{args.TapGesture.NumberOfTaps}], SourceType : {args.TapGesture.SourceType}");
                if (!GestureDetector.Instance.IsPrimaryMouseButton(args.TapGesture))
                { return; }
                if (editModeEnabled)
                {
                    return;
                }

                OnGestureDetector(component, "Execute");
            }
        }

        private void NList_RemovedFromWindow(object sender, EventArgs e)
        {
            // Undoes each step of NList_AddedToWindow: the visibility handler, the renderer
            // connection, the window and the window ID.
            scrollableView.window.VisibilityChanged -= OnWindowVisibilityChanged;
            scrollableView.DisconnectRenderer();
            scrollableView.window = null;
            scrollableView.windowID = 0;
            FluxExLogger.InfoP($"Removed from window");
        }

        private void NList_AddedToWindow(object sender, EventArgs e)
        {
            // The window is stored before its resource ID is read, and the renderer is connected
            // last with that ID in place.
            scrollableView.window = Tizen.NUI.Window.Get(this);
            scrollableView.window.VisibilityChanged += OnWindowVisibilityChanged;
            scrollableView.windowID = TVWindow.GetResourceID(scrollableView.window);
            scrollableView.ConnectRenderer();
            FluxExLogger.InfoP($"Added to window : {scrollableView.windowID}");
        }

        private void OnWindowVisibilityChanged(object sender, Window.VisibilityChangedEventArgs e)
        {
            // On becoming visible, a reset that the scroll view flagged while hidden runs now,
            // then the app is marked as no longer paused; hiding only marks it as paused.
            if (e.Visibility == true)
            {
                if (scrollableView.IsResetRequired == true)
                {
                    FluxExLogger.InfoP($"[{Name}] Need to call Reset");
                    scrollableView.IsResetRequired = false;
                    NotifiedResetData();
                }
                scrollableView.IsAppPaused = false;
            }
            else
            {
                scrollableView.IsAppPaused = true;
            }
        }

        /// <summary>
        /// False while the owner (the ViewPlugin page's layer) holds the list's layout still: a layout
        /// pass that reaches the list then leaves it as it is.
        /// </summary>
        public bool NeedUpdateLayout { get; set; } = true;

        public override void UpdateLayout()
        {
            // Returning here leaves the scroll width, clipping and viewArea size as they were.
            if (!NeedUpdateLayout)
            {
                return;
            }
            FluxExLogger.InfoP($"UpdateLayout is called new Unit width [{UnitSizeWidth}]");
            // Container width is given in pixels, clipping is updated, and viewArea is sized to
            // the list before base.UpdateLayout runs.
            scrollableView.ContainerPixelWidth = DisplayMetrics.Instance.UnitToPixel(UnitSizeWidth);
            ExpandingClippingArea.UpdateClippingArea(this, clipRoot, viewArea);
            viewArea.SizeWidth = SizeWidth;
            viewArea.SizeHeight = SizeHeight;
            base.UpdateLayout();
        }

        private void ApplyUIDirection()
        {
            // The new direction goes to the edit arrows, then to the layout, and then to the
            // render side as UI_DIRECTION_CHANGED.
            if (editModeArrowController != null)
            {
                editModeArrowController.UIDirection = UIDirection;
            }
            UpdateLayout();
            var req = new RenderEvent();
            req.requestType = RenderEvent.EType.UI_DIRECTION_CHANGED;
            req.uiDirection = UIDirection;
            scrollableView.PutRenderEvent(req);
            FluxExLogger.InfoP($"is called [{FluxExLogger.EnumToString(UIDirection)}]");
            UpdateRendering(500);
        }

        private void ClearEvent()
        {
            // Drops both the work list and everything still in the concurrent queue, logging each
            // dropped event.
            MainEvent item = new MainEvent();
            // Clear M2M Queue
            listM2M.Clear();

            // Clear Remain Events
            while (queueR2M.TryDequeue(out item))
            {
                FluxExLogger.InfoP($"Remove Event TYPE:{FluxExLogger.EnumToString(item.type)} NAME:{Name} UID:{item.uid}");
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Runs once; only explicit disposal unhooks and releases the parts below.
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                HoverEvent -= OnHovered;
                // This deinitializes the shared MouseArrow instance.
                DestroyMouseArrow();
                if (scrollableView.window != null)
                {
                    FluxExLogger.DebugP($"Removed InterceptTouchEvent callback");
                    scrollableView.window.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                    scrollableView.window.VisibilityChanged -= OnWindowVisibilityChanged;
                }

                if (editModeArrowController != null)
                {
                    editModeArrowController.Dispose();
                    editModeArrowController = null;
                }

                landingFinished = null;

                if (panGestureDetector != null)
                {
                    panGestureDetector.Detected -= OnPanGestureDetected;
                    panGestureDetector.Detach(this);
                    panGestureDetector = null;
                }

                if (panGestureFinishedTimer != null)
                {
                    panGestureFinishedTimer.Stop();
                    panGestureFinishedTimer.Tick -= OnResetFocusTimerTick;
                    panGestureFinishedTimer.Dispose();
                    panGestureFinishedTimer = null;
                }

                if (EnableWheelScroll)
                {
                    EnableWheelScroll = false;
                }

                // The bridge is unbound while scrollableView still exists, because UnbindBridge
                // posts an event and disconnects the renderer through it.
                if (ownBridge != null)
                {
                    UnbindBridge();
                }

                this.FocusGained -= RTList_FocusGained;
                this.FocusLost -= RTList_FocusLost;
                this.KeyEvent -= ItemKeyEvent;
                this.Execute -= OnTileExecute;
                this.LongPressExecute -= OnTileLongPressExecute;

                if (renderRequestView != null)
                {
                    Detach(renderRequestView);
                    renderRequestView.Dispose();
                    renderRequestView = null;
                }

                if (scrollableView != null)
                {
                    if (focusFollowingView != null)
                    {
                        scrollableView.FollowComponentID = 0;
                        scrollableView.Detach(focusFollowingView);
                        focusFollowingView.Dispose();
                        focusFollowingView = null;
                    }

                    // The scroll view's callbacks are cleared before it is disposed so that it no
                    // longer reaches back into this list.
                    scrollableView.ProcessEventAction = null;
                    scrollableView.PutEventAction = null;
                    scrollableView.FocusChangeAction = null;

                    Detach(scrollableView);
                    scrollableView.Dispose();
                    scrollableView = null;
                }

                // The three container views are destroyed; visibilityChecker is cleared and idle
                // events for this ID are dropped.
                DestroyUtility.DestroyView(ref viewArea);
                DestroyUtility.DestroyView(ref clipRoot);
                DestroyUtility.DestroyView(ref titleArea);

                visibilityChecker = null;
                EventManager.ClearIdleEvents(ID);
            }
            base.Dispose(type);
        }

        private void RTList_FocusLost(object sender, EventArgs e)
        {
            // Losing focus during edit mode rolls the move back (submit false).
            if (editModeEnabled)
            {
                ExitEditMode(false);
            }

            // FlagFocus false and the moveOut update take focus off the item and its group title,
            // and FocusMoveOut is raised only when the focus index converts to a valid pair.
            int focusIndex = scrollableView.CurrentFocusIndex;
            scrollableView.FlagFocus = false;
            needToMoveInFocus = false;
            FluxExLogger.InfoP($"NLIST_FOCUS [{Name}] - FocusLost is called - focusIndex [{focusIndex}]");
            if (ConvertMultigroupIndex(focusIndex, out int groupIndex, out int itemIndex))
            {
                // Send Title UpdateFocus
                UpdateFocus(focusIndex, moveOut: true);

                FluxExLogger.InfoP($"NLIST_FOCUS [{Name}] - Send MoveOut Event index: {focusIndex} groupIndex:{groupIndex} itemIndex:{itemIndex}");
                listEventHandlers?.Invoke(this, new ListEventArgs()
                {
                    EventType = ListEventType.FocusMoveOut,
                    param = new int[4] { groupIndex, itemIndex, 0, 0 }
                });
            }
            HideMouseArrow();
        }

        private void RTList_FocusGained(object sender, EventArgs e)
        {
            // Raises FocusMoveIn, then focuses the item when it has a component. When the item has
            // no component, or the index is invalid, needToMoveInFocus is set so the focus is
            // applied when the item is bound.
            int focusIndex = scrollableView.CurrentFocusIndex;
            scrollableView.FlagFocus = true;

            FluxExLogger.InfoP($"NLIST_FOCUS [{Name}] - FocusGained is called - focusIndex [{focusIndex}]");
            if (ConvertMultigroupIndex(focusIndex, out _, out _))
            {
                SendMoveInEvent(focusIndex);

                // Check validity
                if (MAIN.NItems.ElementAtOrDefault(focusIndex)?.comp != null)
                {
                    UpdateFocus(focusIndex, moveIn: true);
                }
                else
                {
                    // Bind 시점에 SetFocus 
                    FluxExLogger.InfoP($"NLIST_FOCUS [{Name}] - Component is NULL - focusIndex [{focusIndex}] needToMove TRUE");
                    needToMoveInFocus = true;
                }
            }
            else
            {
                FluxExLogger.InfoP($"NLIST_FOCUS [{Name}] - Invalid Index :: focusIndex[{focusIndex}] needToMove TRUE");
                needToMoveInFocus = true;
            }
        }

        private void SendMoveInEvent(int focusIndex)
        {
            // Sends [group, item, -1, -1] only when there are listeners.
            if (listEventHandlers != null)
            {
                ConvertMultigroupIndex(focusIndex, out int groupIndex, out int itemIndex);
                FluxExLogger.InfoP($"NLIST_FOCUS [{Name}] - Send MoveIn Event index:{focusIndex} groupIndex:{groupIndex} itemIndex:{itemIndex}");
                var e =
                    new ListEventArgs()
                    {
                        EventType = ListEventType.FocusMoveIn,
                        param = new int[4] { groupIndex, itemIndex, -1, -1 }
                    };
                listEventHandlers(this, e);
            }
        }

        private void UpdateRendering(int duration)
        {
            // Marks the scroll view dirty as well as asking for rendering for the given duration.
            RenderingBehaviorManager.Instance.UpdateRendering(renderRequestView, duration);
            FluxExLogger.DebugP("isDirty = true");
            scrollableView.isDirty = true;
        }

        private bool ApplyListInfo()
        {
            // With items present it marks the view dirty, asks for an update and returns true, and
            // InitializeItem then skips rebuilding. After ClearItems the list is empty, so it
            // returns false.
            if (MAIN.NItems.Count <= 0)
            {
                FluxExLogger.DebugP($"[RECYCLER] Name [{Name}] RETURN false MAIN.NItems.Count < 0");
                return false;
            }

            FluxExLogger.DebugP($"is called");
            scrollableView.isDirty = true;
            scrollableView.NeedUpdate = true;
            UpdateRendering(4000);
            return true;
        }

        private void InitializeItem()
        {
            FluxExLogger.DebugP($"[RTLIST] LayoutItems start : {totalItemCount}");
            // Initialize Params
            int curPositionX = scrollableView.ListPadding.Left;
            int curPositionY = scrollableView.ListPadding.Top;
            int linearIndex = 0;

            // Builds one NListItem per bridge item and sends one INSERT per non-empty group,
            // without motion. For counts {2, 0, 3} this sends INSERT at linear 0 with 2 items for
            // group 0, skips group 1, and sends INSERT at linear 2 with 3 items for group 2.
            var r = ApplyListInfo();

            if (!r)
            {
                linearIndex = 0;
                int groupCount = ownBridge.GetGroupCount();
                for (int groupIndex = 0; groupIndex < ownBridge.GetGroupCount(); groupIndex++)
                {
                    int itemCount = ownBridge.GetItemCount(groupIndex);
                    if (itemCount == 0)
                    {
                        FluxExLogger.DebugP($"[{ID}] ItemCount is zero. ");
                        continue;
                    }

                    int[] uids = new int[itemCount];
                    int[] width = new int[itemCount];
                    int[] height = new int[itemCount];
                    int initIndex = linearIndex;
                    for (int index = 0; index < itemCount; index++)
                    {
                        var oneitem = new NListItem { uid = GetUID() };
                        uids[index] = oneitem.uid;
                        // The unit size from the bridge is converted to pixels. When the bridge
                        // gives null, GetExpectedWidth is used as the width unchanged and the
                        // height is 0.
                        var tt = ownBridge.ExpectedItemUnitSize(groupIndex, index);
                        if (tt != null)
                        {
                            width[index] = DisplayMetrics.Instance.UnitToPixel(tt.Width);
                            height[index] = DisplayMetrics.Instance.UnitToPixel(tt.Height);
                        }
                        else
                        {
                            width[index] = ownBridge.GetExpectedWidth(groupIndex, index);
                            height[index] = 0;
                        }
                        MAIN.NItems.Add(oneitem);
                        linearIndex++;
                    }

                    RenderEvent req = new RenderEvent();
                    req.requestType = RenderEvent.EType.INSERT;
                    req.linearIndex = initIndex;
                    req.indexGroup = groupIndex;
                    req.indexItem = 0;
                    req.enableMotion = false;
                    req.insert.count = itemCount;
                    req.insert.uid = uids;
                    req.insert.width = width;
                    req.insert.height = height;
                    scrollableView.PutRenderEvent(req);
                }
            }
            UpdateRendering(4000);
        }

        private void SizeChangedCallback(Component comp)
        {
            // Called through the bridge's SizeChanged. It sends the new pixel size as an UPDATE
            // for the component ID.
            if (comp == null)
            {
                FluxExLogger.DebugP($"comp is null");
                return;
            }

            FluxExLogger.InfoP($"SizeChangedCallback is called  sizeWidth[{comp.SizeWidth}] comp.id[{comp.ID}]");

            // Update Main Thread
            SendUpdateEvent(comp.ID, (int)comp.SizeWidth, (int)comp.SizeHeight);

            //for MouseArrow
            if (itemRectHeight == null || comp.UnitSizeHeight > itemRectHeight)
            {
                itemRectHeight = comp.UnitSizeHeight;
                if(EnableMouseArrow)
                {
                    needUpdateOffset = true;
                }
            }

            // Edit Mode Focused , not attached arrows...
            if (editModeEnabled)
            {
                // In edit mode the arrows follow the focused item when that item is the one that
                // was resized.
                int focusedIndex = scrollableView.CurrentFocusIndex;
                var item = MAIN.NItems.ElementAtOrDefault(focusedIndex);
                if (item != null && item.comp != null && item.comp == comp)
                {
                    FluxExLogger.DebugP(
                        $"focusedIndex[{focusedIndex}] sizeWidth[{comp.SizeWidth}] comp.id[{comp.ID}]");
                    editModeArrowController?.RePositionArrows(comp, focusedIndex);
                }
            }

            UpdateRendering(4000);
        }

        private void SendUpdateEvent(uint id, int width, int height)
        {
            // The render side finds the item by component ID; morphing is off for size updates
            // from components.
            FluxExLogger.DebugP($"[{Name}] COMP.ID:{id}, WH:{width}/{height}");
            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.UPDATE;
            req.update.compId = id;
            req.update.width = width;
            req.update.height = height;
            req.update.morphingOn = false;
            scrollableView.isDirty = true;
            scrollableView.PutRenderEvent(req);

            UpdateRendering(4000);
        }

        private void UpdateGroupTitleFocus(int groupIndex, bool setFocus, bool render = false)
        {
            // Groups with no bound title are skipped.
            if (!MAIN.GroupItems.TryGetValue(groupIndex, out var item))
            {
                return;
            }

            Component titleComp = item.groupTitle;
            if (titleComp == null)
            {
                return;
            }

            // The title height is read before and after SetFocus or KillFocus; focus is only set
            // while the list itself has focus. When the height is unchanged nothing more is done.
            int originHeight = titleComp.Size2D.Height;

			//Modify Titlecomp's focus
			if (setFocus)
			{ 
				if(HasFocus())
				{
					titleComp.SetFocus();
					FluxExLogger.DebugP($"Title Set Focus");
				}
			}
			else
			{
				titleComp.KillFocus();
				FluxExLogger.DebugP($"Title Kill Focus");
			}


			int Height = titleComp.Size2D.Height;
            if (originHeight == Height)
            {
                return; // No-op
            }

            // A height change, for example 60 to 80, sets PositionY to 75 and queues
            // UPDATE_GROUPNAME with the new size as an idle event. ClearIdleEvents(ID) drops it if
            // it has not run yet.
            titleComp.PositionY = titleComp.Size2D.Height - 5;


            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.UPDATE_GROUPNAME;
            req.indexGroup = groupIndex;
            req.update.compId = titleComp.ID;
            req.update.width = titleComp.Size2D.Width;
            req.update.height = titleComp.Size2D.Height;

            EventManager.SendIdleEvent(ID, () =>
            {
                if(this == null || scrollableView == null)
                {
                    FluxExLogger.ErrorP("this is null");
                    return;
                }
                FluxExLogger.DebugP($"[{ID}] - Send Event");

                scrollableView.isDirty = true;
                scrollableView.PutRenderEvent(req);
                if (render)
                {
                    UpdateRendering(4000);
                }
            });
        }

        private void UpdateFocus(int focusIndex, bool moveOut = false, bool moveIn = false, bool ignoreUpdateTitleFocus = false, bool bForceUpdate = false)
        {
            // Clamps first to the focusable range, then to [0, totalItemCount-1]. With range 2..6,
            // -3 becomes 2 and 12 becomes 6; with no range and 10 items, -1 becomes 0 and 12
            // becomes 9.
            FluxExLogger.InfoP($"UpdateFocus focusIndex:{focusIndex}, ItemCount: {totalItemCount}, moveOut:{moveOut}, moveIn:{moveIn}, TitleFocus:{ignoreUpdateTitleFocus}");
            //Focusable Range 
            if (focusableFromIndex != null && focusIndex < focusableFromIndex)
            {
                focusIndex = focusableFromIndex.Value;
            }
            else if (focusIndex < 0)
            {
                focusIndex = 0;
            }

            if (focusableToIndex != null && focusIndex > focusableToIndex)
            {
                focusIndex = focusableToIndex.Value;
            }
            else  if (focusIndex >= totalItemCount)
            {
                focusIndex = totalItemCount - 1; 
            }

            // An unchanged index is skipped unless it is forced or moves focus in or out.
            if (bForceUpdate == false && focusIndex == scrollableView.CurrentFocusIndex && moveOut == false && moveIn == false)
            {
                FluxExLogger.InfoP($"Skip update focus [{scrollableView.CurrentFocusIndex}], [{focusIndex}], [{Convert.ToInt32(moveOut)}], [{Convert.ToInt32(moveIn)}]");
                return;
            }

            // moveOut keeps CurrentFocusIndex and copies it into PreviousFocusIndex, so the block
            // below kills focus on the current item itself.
            if (moveOut)
            {
                scrollableView.PreviousFocusIndex = scrollableView.CurrentFocusIndex;
                scrollableView.FocusChanged = true;

                if (!ignoreUpdateTitleFocus)
                {
                    if (ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out int prevTitleIndex, out _))
                    {
                        UpdateGroupTitleFocus(prevTitleIndex, false);
                    }
                }

            }
            else
            {
                // A current focus of -1 has no real predecessor, so the new index is also recorded
                // as the previous one.
                scrollableView.PreviousFocusIndex = (scrollableView.CurrentFocusIndex != -1) ? scrollableView.CurrentFocusIndex : focusIndex;
                scrollableView.CurrentFocusIndex = focusIndex;

                scrollableView.FocusChanged = true;

                ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out var currTitleIndex, out var currItemIndex);
                ConvertMultigroupIndex(scrollableView.PreviousFocusIndex, out var prevGroupIndex, out var prevItemIndex);

                if (!ignoreUpdateTitleFocus)
                {
                    UpdateGroupTitleFocus(currTitleIndex, true);
                    if (prevGroupIndex != -1 && (prevGroupIndex != currTitleIndex))
                    {
                        UpdateGroupTitleFocus(prevGroupIndex, false);
                    }
                }
                // FocusChange carries the previous then the current (group, item); an invalid
                // index gives -1 in that pair.
                listEventHandlers?.Invoke(this, new ListEventArgs()
                {
                    EventType = ListEventType.FocusChange,
                    param = new int[4] { prevGroupIndex, prevItemIndex, currTitleIndex, currItemIndex }
                });

                // The focused component is raised above its neighbours, and any pending move-in is
                // satisfied here.
                var currentFocusItem = MAIN.NItems.ElementAtOrDefault(scrollableView.CurrentFocusIndex);
                if (currentFocusItem != null && currentFocusItem.comp != null)
                {
                    currentFocusItem.comp.RaiseToTop();
                }
                needToMoveInFocus = false;
            }

            // When FlagFocus is false on a normal move, the previous item keeps its focus state; a
            // null FlagFocus still allows the kill.
            bool isFocusChanged = true;
            if (moveOut == false && scrollableView.FlagFocus != null && scrollableView.FlagFocus == false)
            {
                isFocusChanged = false;
            }

            FluxExLogger.InfoP($"[NList] Focus Index is changed current[{scrollableView.CurrentFocusIndex}] ,  previous[{scrollableView.PreviousFocusIndex}] , ItemCount [{totalItemCount}] , focusIndex[{focusIndex}]");
            if (isFocusChanged)
            {
                if (scrollableView.PreviousFocusIndex >= 0)
                {
                    var item = MAIN.NItems.ElementAtOrDefault(scrollableView.PreviousFocusIndex);
                    if (item != null && item.comp != null)
                    {
                        FluxExLogger.DebugP($"[KILLFOCUS] KillFocus is called Comp ID [{item.comp.ID}]");

                        item.comp.KillFocus();
                        item.needFocus = false;
                    }
                }
            }

            // Focus is applied only while FlagFocus is true. An item that is unbound or not fully
            // bound gets needFocus, which BindComponentUID or UpdateComponentUID honours when
            // binding.
            if (scrollableView.FlagFocus == true &&
                    scrollableView.CurrentFocusIndex >= 0)
            {
                var item = MAIN.NItems.ElementAtOrDefault(scrollableView.CurrentFocusIndex);
                if (item != null)
                {
                    if (item.comp == null || !item.completeBind)
                    {
                        item.needFocus = true;
                        FluxExLogger.ErrorP($"[{ID}] Make needFocus is true , Focus Index [{scrollableView.CurrentFocusIndex}] item's completeBind [{(!item.completeBind ? "false" : "true")}]");
                    }
                    else
                    {
                        if (item.comp.Focused)
                        {
                            FluxExLogger.ErrorP($"[{ID}] [{item.comp.ID}]-Component.Focused is true but trying SetFocus");
                        }
                        else
                        {
                            FluxExLogger.DebugP($"[SETFOCUS] SetFocus is called Comp ID [{item.comp.ID}]");

                            item.comp.SetFocus();
                        }
                    }
                }
            }

            CheckArrowState();
            UpdateRendering(4000);
        }

        private void CheckArrowState()
        {
            // Calculate arrow visibility
            prevArrowVis = true;
            nextArrowVis = true;
            if(scrollableView.looping)
            {
                if (scrollableView.CurrentFocusIndex == 0 && scrollableView.firstIndex == 0)
                {
                    prevArrowVis = false;
                }
                nextArrowVis = true;
            }
            else
            {
                if (totalItemCount < 2)
                {
                    //disable both
                    prevArrowVis = nextArrowVis = false;
                }
                else
                {
                    prevArrowVis = scrollableView.CurrentFocusIndex >= 1;
                    nextArrowVis = scrollableView.CurrentFocusIndex < totalItemCount - 1;
                }
            }
        }

        private int UIDFromIndex(int index)
        {
            // Returns -1 for an index outside NItems or an item with no uid.
            return MAIN.NItems.ElementAtOrDefault(index)?.uid ?? -1;
        }

        private int IndexFromUID(int uid)
        {
            // Linear scan of NItems; -1 when no item has the uid.
            try
            {
                var ret = MAIN.NItems.FindIndex(o => o.uid == uid);
                if (ret >= 0)
                {
                    FluxExLogger.DebugP($"RET: INDEX:{ret}");
                    return ret;
                }
            }
            catch (Exception e)
            {
                FluxExLogger.ErrorP(e.ToString());
            }
            return -1;
        }

        private int IndexFromComponentID(uint componentID)
        {
            // Linear scan over the bound root components; unbound items never match.
            try
            {
                var ret = MAIN.NItems.FindIndex(o => o?.comp?.ID == componentID);
                if (ret >= 0)
                {
                    FluxExLogger.DebugP($"RET: INDEX:{ret}");
                    return ret;
                }
            }
            catch (Exception e)
            {
                FluxExLogger.ErrorP(e.ToString());
            }
            return -1;
        }

        private void UpdateComponentUID(int uid)
        {
            // Refreshes a bound item for a bridge Change. Unbound items are skipped, since their
            // data is read when they are next bound.
            if (ownBridge == null)
            {
                FluxExLogger.ErrorP($"RECYCLER ownBridge is null return");
                return;
            }

            var dataIndex = IndexFromUID(uid);
            if (dataIndex < 0)
            {
                FluxExLogger.ErrorP($"Cannot find UID[{uid}]");
                return;
            }

            var comp = MAIN.NItems.ElementAtOrDefault(dataIndex)?.comp;
            if (comp == null)
            {
                return;
            }
            if (!ConvertMultigroupIndex(dataIndex, out int groupIndex, out int index2D))
            {
                return;
            }

            var item = MAIN.NItems.ElementAtOrDefault(dataIndex);
            if (item == null)
            {
                return;
            }
            // The same view type keeps the component. OnUpdateItemView returning false falls back
            // to a full unbind and bind on the same component.
            var receipeId = ownBridge.GetItemViewType(groupIndex, index2D);
            var originalId = item.type;
            if (receipeId == originalId)
            {
                if (!ownBridge.OnUpdateItemView(comp, groupIndex, index2D))
                {
                    // fail back bind
                    ownBridge.OnUnBindComponent(receipeId, comp);
                    // The item is treated as fully bound after this path whether or not it was
                    // before.
                    ownBridge.OnBindItemComponent(comp, groupIndex, index2D);
                }

                if (item.completeBind == false)
                {
                    FluxExLogger.InfoP($"item.completeBind is false but called UpdateComponentUID uid:{uid}, index:{dataIndex}");
                }
                item.completeBind = true;
                scrollableView.NeedUpdate = true;
                FluxExLogger.DebugP("isDirty = true");
                scrollableView.isDirty = true;
                return;
            }

            // 0. Clear
            ownBridge.OnUnBindComponent(originalId, comp);

            // A changed view type releases the old component to the local recycler, or destroys it
            // through the bridge when LocalPush refuses it.
            item.completeBind = false;
            scrollableView.Remove(comp);

            // 1. Push to local Recycler
            if (GlobalRecyclerEnabled)
            {
                Recycler.Instance.Push(originalId, comp);
            }
            else
            {
                if (!localRecycler.LocalPush(originalId, comp))
                {
                    ownBridge.OnDestroyItemComponent(comp);
                }
            }
            // The replacement comes from the local pool, then the global pool, and the bridge
            // creates one only when both are empty; a null result leaves the item without a
            // component.
            comp = null;

            // 2. Pop
            if (!localRecycler.LocalPop(receipeId, ref comp) && !Recycler.Instance.Pop(receipeId, ref comp))
            {
                FluxExLogger.DebugP($"[{Name}] CREATE NEW COMP!! After Pop FAILED {receipeId} Count : {Recycler.Instance.Count(receipeId)}");
                comp = ownBridge.OnCreateItemComponent(receipeId);
            }

            if (comp == null)
            {
                FluxExLogger.ErrorP($"ItemCreat Failed!!!!");
                return;
            }

            // 3. Update
            item.type = receipeId;
            item.comp = comp;
            if (ownBridge != null && !ownBridge.ListInfo.UseLocalRecycler)
            {
                FluxExLogger.InfoP($"{Name} SendEvent M2R COMPLETE_BIND_COMPONENT ################ ID:{comp.ID} UID:{uid} linearIndex:{dataIndex}");
            }

            {
                // The render side is told the new component ID for this uid and linear index
                // before the bridge binds data to it.
                RenderEvent req = new RenderEvent();
                req.requestType = RenderEvent.EType.COMPLETE_BIND_COMPONENT;
                req.linearIndex = dataIndex;
                req.uid = uid;
                req.connectComponent.componentId = comp.ID;
                scrollableView.PutRenderEvent(req);
            }
            FluxExLogger.DebugP($"[{Name}] BIND ITEM >>>>>> Name {Name} groupIndex:{groupIndex} , itemIndex:{index2D} compID:{comp.ID}");
            ownBridge.OnBindItemComponent(comp, groupIndex, index2D);
            item.completeBind = true;
            scrollableView.Add(comp);
            FluxExLogger.DebugP($"editModeEnabled [{(editModeEnabled ? "TRUE" : "FALSE")}] index [{dataIndex}] focusIndex" +
                $" {{{scrollableView.CurrentFocusIndex}}}");
            if (editModeEnabled && dataIndex == scrollableView.CurrentFocusIndex)
            {
                editModeArrowController?.RePositionArrows(comp, dataIndex);
            }
            // The new component takes focus when it was waiting for focus or sits at the focus
            // index; otherwise it is lowered beneath its neighbours.
            if (item.needFocus || dataIndex == scrollableView.CurrentFocusIndex)
            {
                FluxExLogger.DebugP($"[SETFOCUS] SetFocus is called Comp ID [{item.comp.ID}]");
                item.comp.SetFocus();
                item.comp.RaiseToTop();
                item.needFocus = false;
            }
            else
            {
                item.comp.LowerToBottom();
            }
            comp.Show();
        }

        private Component GetComponent(string type)
        {
            // Local pool first, then Recycler.Instance, then a new component from the bridge; null
            // only when the bridge returns null.
            Component comp = null;
            if (!localRecycler.LocalPop(type, ref comp))
            {
                if (!Recycler.Instance.Pop(type, ref comp))
                {
                    FluxExLogger.DebugP($"[RECYCLER] BIND!! After Pop FAILED {type} Count : {Recycler.Instance.Count(type)}");
                    comp = ownBridge.OnCreateItemComponent(type);
                }
            }

            if (comp == null)
            {
                FluxExLogger.DebugP($"ItemCreat Failed!!!!");
            }
            return comp;
        }

        private void BindComponentUID(int uid, int x, int y, float scale, bool divider, bool asyncBind = false)
        {
            if (ownBridge == null)
            {
                FluxExLogger.ErrorP($"RECYCLER ownBridge is null return");
                return;
            }

            // Handles a BIND_COMPONENT MainEvent. It is skipped when there is no bridge, the uid
            // is not in NItems, or the index does not convert.
            int dataIndex = IndexFromUID(uid);
            int groupIndex, index2D;
            if (dataIndex < 0)
            {
                FluxExLogger.ErrorP($"BindComponentUID EXCEPTION !! >>>>>>>>>> I can't find uid({uid})");
                return;
            }
            else if (!ConvertMultigroupIndex(dataIndex, out groupIndex, out index2D))
            {
                FluxExLogger.ErrorP($"Failed to convert index gi:{groupIndex} ii:{index2D}");
                return;
            }

            var item = MAIN.NItems.ElementAtOrDefault(dataIndex);
            var name = "";
            if (!ownBridge.ListInfo.UseLocalRecycler)
            {
                FluxExLogger.InfoP($"{name} [BindComponent] Name {Name}, UID:{uid}, groupIndex:{groupIndex}, itemIndex:{index2D}");
            }

            // A component preloaded by NotifiedInsertData is reused. Otherwise the view type is
            // recorded and a component is taken from a pool or created.
            Component component = item.comp;
            if (component == null)
            {
                var type = ownBridge.GetItemViewType(groupIndex, index2D);
                item.type = type;
                FluxExLogger.DebugP($"{name} [BindComponent] Type {type}, UID:{uid}, groupIndex:{groupIndex}, itemIndex:{index2D}");
                component = GetComponent(type);
            }
            component.PositionX = x;
            component.PositionY = y;
            item.comp = component;
            FluxExLogger.DebugP($"{name} [RECYCLER] BIND ITEM >>>>>>>>>>>>>> Name {Name}, UID:{uid}, groupIndex:{groupIndex}, itemIndex:{index2D}");
            // The first bound item of a group also binds the group's title.
            if (MAIN.GroupItems.TryGetValue(groupIndex, out var titleItem) == false || titleItem.groupTitle == null)
            {
                BindGroupTitle(groupIndex); // Bind group title if not bound before
            }
            // A divider is bound only when a group gap is set and the event asks for one.
            if (scrollableView.divideGapPixel != 0 && divider)
            {
                BindGroupDivider(uid, dataIndex, groupIndex, item);
            }
            if (ownBridge != null && !ownBridge.ListInfo.UseLocalRecycler)
            {
                FluxExLogger.InfoP($"{name} SendEvent M2R COMPLETE_BIND_COMPONENT ################ ID:{component.ID} UID:{uid} linearIndex:{dataIndex}");
            }
            {
                // COMPLETE_BIND_COMPONENT is sent before OnBindItemComponent, so the render side
                // has the component ID first.
                RenderEvent req = new RenderEvent();
                req.requestType = RenderEvent.EType.COMPLETE_BIND_COMPONENT;
                req.linearIndex = dataIndex;
                req.uid = uid;
                req.connectComponent.componentId = component.ID;
                scrollableView.PutRenderEvent(req);
            }
            FluxExLogger.DebugP($"{name} RealUpdate ################ 1 ID:{component.ID}");

            if (ownBridge == null)
            {
                FluxExLogger.ErrorP($"ownBridge is null");
                return;
            }
            ownBridge.OnBindItemComponent(component, groupIndex, index2D);

            item.completeBind = true;
            FluxExLogger.DebugP($"RealUpdate ################ 2");
            scrollableView.Add(component); // Update Container 의 Children

            // needFocus raises the item, but SetFocus is called only if it still sits at the focus
            // index; an item that is not waiting for focus is lowered.
            if (item.needFocus)
            {
                if (item.comp.Focused)
                {
                    FluxExLogger.ErrorP($"[{item.comp.ID}] Component.Focused is true but trying SetFocus");
                }
                else
                {
                    if (dataIndex == scrollableView.CurrentFocusIndex)
                    {
                        FluxExLogger.DebugP($"[SETFOCUS] SetFocus is called Comp ID [{item.comp.ID}]");
                        item.comp.SetFocus();
                    }
                }
                item.comp.RaiseToTop();
                item.needFocus = false;
            }
            else
            {
                item.comp.LowerToBottom();
            }
            component.Show();

            var crrIndex = scrollableView.CurrentFocusIndex;
            FluxExLogger.DebugP($"{name} >>>>>>>> BINDED !!{groupIndex}/{index2D} needToMoveInFocus:{(needToMoveInFocus ? 1 : 0)}");
            // Completes a move-in that FocusGained deferred because this item had no component. A
            // NullReferenceException here is logged with the null state of the objects involved
            // and rethrown.
            if (crrIndex == dataIndex && needToMoveInFocus)
            {
                try
                {
                    UpdateFocus(crrIndex, moveIn: true);
                }
                catch (NullReferenceException e)
                {
                    Tizen.Log.Error("TV.FLUX.Component", e.Message);
                    Tizen.Log.Error("TV.FLUX.Component", e.Source);
                    Tizen.Log.Error("TV.FLUX.Component", e.StackTrace);
                    var debugLogger =
                        $"[CheckNullInstance] this:{this == null} comp:{component == null} item:{item == null} item.comp:{item?.comp == null} scrollableView:{scrollableView == null}";
                    Tizen.Log.Error("TV.FLUX.Component", debugLogger);
                    throw new NullReferenceException(debugLogger, e);
                }
            }
            FluxExLogger.DebugP($"PAIR BindComponemt {Name}-{dataIndex} UID:{uid}, ComponentID:{item.comp.ID} NAME:{component.Name}");

        }

        // Remove it from ScrollableView and Push it to the recycler
        private void UnbindComponentUID(int uid, bool isRemove = true)
        {
            // Skipped when there is no bridge, the uid is not found, or the item has no component.
            // The component link is cleared first, then the component is unbound, scaled back to
            // 1, hidden, removed from the scroll view and pooled, or destroyed when the pool
            // refuses it.
            if (ownBridge == null)
            {
                FluxExLogger.ErrorP($"ownBridge is null. return");
                return;
            }

            FluxExLogger.DebugP($"uid:{uid} isRemove:{(isRemove ? 1 : 0)}");
            var dataIndex = IndexFromUID(uid);
            if (dataIndex < 0 || dataIndex >= MAIN.NItems.Count)
            {
                FluxExLogger.ErrorP($"MODIFY can't find uid:({uid})");
                return;
            }

            var item = MAIN.NItems.ElementAtOrDefault(dataIndex);
            if (item == null)
            {
                FluxExLogger.ErrorP($"NListItem at ({dataIndex}) is null");
                return;
            }
            Component comp = item.comp;
            ConvertMultigroupIndex(dataIndex, out int groupIndex, out int index2D);
            if (!ownBridge.ListInfo.UseLocalRecycler)
            {
                FluxExLogger.InfoP($"[UnBindComponent] Name {Name}, UID:{uid}, groupIndex:{groupIndex}, itemIndex:{index2D}");
            }
            if (comp == null)
            {
                return;
            }
            FluxExLogger.DebugP($"PAIR UnbindComponemt {Name}-{dataIndex} UID:{uid}, ComponentID:{item.comp.ID}  isRemove:{(isRemove ? 1 : 0)} NAME:{comp.Name}");

            item.comp = null;

            // Reads GroupItemCount[groupIndex] directly, so the item's group must be present. With
            // counts {0:3, 1:1, 2:0}, removing group 1's item drops group 1's title and divider,
            // and because group 2 is empty, group 0's divider too; a missing next group counts as
            // empty.
            if (isRemove)
            {
                // Remove Title
                bool lastItemInGroup = GroupItemCount[groupIndex] <= 1;
                if (lastItemInGroup)
                {
                    UnbindGroupTitle(groupIndex, true);
                    UnbindGroupDivider(groupIndex);
                    var next = GroupItemCount.ContainsKey(groupIndex + 1) ? GroupItemCount[groupIndex + 1] < 1 : true;
                    if (next)
                    {
                        UnbindGroupDivider(groupIndex - 1);
                    }
                }
            }

            FluxExLogger.DebugP($"Group/Item Index:{groupIndex}/{index2D}");

            // The view type recorded at bind time, not the bridge's current type, decides which
            // pool the component joins.
            var type = item.type;
            ownBridge.OnUnBindComponent(type, comp);
            item.completeBind = false;
            comp.Scale = new Vector3(1, 1, 1);

            if (isRemove == true && GlobalRecyclerEnabled== true) // Global Push 
            {
                comp.Hide();
                scrollableView.Remove(comp);
                Recycler.Instance.Push(type, comp); // Remove Comp Event 발생
                FluxExLogger.DebugP($"Recycler.Push:{localRecycler.Count(type)}");
            }
            else // For Reorder Event (NotifiedMoveData)
            {
                comp.Hide();
                scrollableView.Remove(comp);

                // Make new one or Reuse old one.
                if (!localRecycler.LocalPush(type, comp))
                {
                    // Components the local pool refuses are destroyed through the bridge.
                    ownBridge.OnDestroyItemComponent(comp);
                }
                FluxExLogger.DebugP($"localRecycler.Push:{type}, {localRecycler.Count(type)}");
            }
        }

        private void BindGroupDivider(int uid, int linearIndex, int groupIndex, NListItem item)
        {
            // Binds at most one divider per group. Its height is a fixed default unless the bridge
            // gives "UnitSizeHeight", which must be a boxed int and is converted to pixels. The
            // width comes from the scroll view.
            if (item == null || linearIndex < 0 || groupIndex < 0)
            {
                return;
            }

            NListGroupItem groupItem = GetGroupItem(groupIndex);
            if (groupItem.divider != null)
            {
                return; // Do not bind twice.
            }

            Dictionary<string, object> tmpDict = new Dictionary<string, object>();
            ownBridge.GetGroupDividerProperty(groupIndex, tmpDict);

            int height = 205;
            if (tmpDict.TryGetValue("UnitSizeHeight", out object value))
            {
                height = DisplayMetrics.Instance.UnitToPixel((int)value);
            }

            var divider = new Divider("DividerV")
            {
                Size2D = new Size2D(scrollableView.dividerWidth, height)
            };


            // Colour chips that are not strings become null.
            if (tmpDict.TryGetValue("MainColorChip", out object mainColorChip))
            {
                divider.MainColorChip = mainColorChip as string;
            }

            if (tmpDict.TryGetValue("SubColorChip", out object subColorChip))
            {
                divider.SubColorChip = subColorChip as string;
            }

            scrollableView.Add(divider);
            divider.UpdateLayout();
            groupItem.divider = divider;

            // The render side gets the divider ID and pixel size, together with the uid and index
            // of the item whose bind created it.
            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.COMPLETE_BIND_GROUPDIVIDER;
            req.linearIndex = linearIndex;
            req.uid = uid;
            req.indexGroup = groupIndex;
            req.divider.componentId = divider.ID;
            req.divider.width = divider.Size2D.Width;
            req.divider.height = divider.Size2D.Height;
            scrollableView.PutRenderEvent(req);
        }

        private bool ItemKeyEvent(object source, View.KeyEventArgs e)
        {
            var keyPressedName = e.Key.KeyPressedName;
            // Only key-down is handled. Left and Right return whether the list moved; Return
            // dispatches "Click" for the focused item but still returns false, and any other key
            // is left unhandled.
            if (e.Key.State == Key.StateType.Down)
            {
                FluxExLogger.InfoP($"ItemKeyEvent : {keyPressedName}");
                if (keyPressedName == "Right" || keyPressedName == "Left")
                {
                    HideMouseArrow();
                    return ProcessDirectionKey(keyPressedName);
                }
                else if (keyPressedName == "Return")
                {
                    FluxExLogger.DebugP($"[RTLIST] KEY INPUTTED {keyPressedName}");
                    HideMouseArrow();
                    DispatchItemClicked("Click", scrollableView.CurrentFocusIndex);
                }
                else
                {
                    FluxExLogger.DebugP($"[RTLIST] KEY INPUTTED {keyPressedName}");
                }
            }

            FluxExLogger.InfoP($"[RTLIST] Return false {keyPressedName}");
            return false;
        }

        // Return clicks the focused item on the press (ItemKeyEvent); the list's Execute comes from pointer input only.
        internal override bool IsListItem() => true;

        private bool ProcessDirectionKey(string keyPressedName)
        {
            // The key is flipped for RTL before the checks, so "Left" always means the lower index
            // from here on.
            int currentFocusIndex = scrollableView.CurrentFocusIndex;
            if (scrollableView.UIDirection == UIDirection.RTL)
            {
                if (keyPressedName == "Right")
                {
                    keyPressedName = "Left";
                }
                else if (keyPressedName == "Left")
                {
                    keyPressedName = "Right";
                }
            }
            // An empty list does not consume the key.
            if (totalItemCount <= 0) return false;

            if (keyPressedName == "Left" )
            {
                scrollableView.isFocusToPrevious = true;
                // At index 0 the key is left unhandled unless the list loops and its firstIndex is
                // above 0. At the last index without looping, Right is left unhandled.
                if(scrollableView.CurrentFocusIndex == 0)
                {
                    if (scrollableView.looping == false)
                    {
                        return false;
                    }
                    if (scrollableView.firstIndex == 0)
                    {
                        return false;
                    }
                }
            }
            else if (keyPressedName == "Right")
            {
                scrollableView.isFocusToPrevious = false;
                if (scrollableView.looping == false && scrollableView.CurrentFocusIndex >= totalItemCount - 1)
                {
                    return false;
                }
            }

            // Steps and wraps: looping with 5 items, Right from 4 gives (5 + 5) % 5 = 0, and Left
            // from 0 gives (-1 + 5) % 5 = 4.
            currentFocusIndex += keyPressedName == "Right" ? 1 : -1;
            currentFocusIndex = (currentFocusIndex + totalItemCount) % totalItemCount;

            if (editModeEnabled)
            {
                // In edit mode a step outside the range is consumed without moving: with range
                // 2..6, Right from 6 gives 7 and stops. Inside the range the bridge is asked
                // through TC_API "MOVE" with [target group, source item, target item] and the key
                // is reported unhandled; if the bridge answers with a Move event, NotifiedMoveData
                // moves the focus in edit mode.
                if (currentFocusIndex < editModeRangeStart || currentFocusIndex > editModeRangeEnd)
                {
                    return true; // not move focuse
                }

                // Check Arrow Position				
                EditModeArrowController.UpdateVisiblity(currentFocusIndex);

                ConvertMultigroupIndex(currentFocusIndex, out var targetGroupIndex, out var targetItemIndex);
                ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out _, out var sourceItemIndex);
                ownBridge.TC_API("MOVE", new[] { targetGroupIndex, sourceItemIndex, targetItemIndex });
                return false;
            }

            ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out var outGroupIndex, out var outItemIndex);
            FluxExLogger.InfoP($"[NList] currentFocusIndex [{scrollableView.CurrentFocusIndex}] , groupIndex [{outGroupIndex}] itemIndex[{outItemIndex}]");
            
            UpdateFocus(currentFocusIndex);
            return true;
        }


        // Ex - All of View that linked to Bridge should be unique, so provide unique number 
        public static int GetUID()
        {
            // Increments a static counter before returning it, so the uids issued from 100000 on
            // are 100001, 100002 and so on, shared by every list.
            g_uid++;
            return g_uid;    
        }

        // For Bridge Event
        private void NotifiedAddData(int groupIndex, int itemIndex)
        {
            // Make New Item
            var newItem = new NListItem { uid = GetUID() };
            // The count grows before the index is converted, so an insert at the group's end
            // converts to a valid slot. req.uid can use g_uid because nothing between here and
            // there issues another uid.
            UpdateItemsCount(groupIndex, 1);
            if (!ConvertLinearIndex(out var mlIndex, groupIndex, itemIndex))
            {
                FluxExLogger.ErrorP($"Exception !! Index invalid groupIndex:[{groupIndex}] , itemIndex:[{itemIndex}]");
                return;
            }

            // Internal Save
            MAIN.NItems.Insert(mlIndex, newItem);

            FluxExLogger.InfoP($"[{ID}] NotifiedAddData is called group index {groupIndex}-{itemIndex}, linearIndex:{mlIndex}");

            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.INSERT;
            req.indexGroup = groupIndex;
            req.indexItem = itemIndex;
            req.linearIndex = mlIndex;
            req.uid = g_uid;
            scrollableView.PutRenderEvent(req);
            UpdateRendering(3000);
        }

        // For Callbackmodel Event
        private void NotifiedResetData()
        {
            // Rebuilds everything from the bridge, then puts the focus back at its old index,
            // clamped to the new last item: focus 8 with 5 items left becomes 4. An empty list
            // keeps no focus.
            FluxExLogger.InfoP($"NotifiedResetData [{ID}], total:[{totalItemCount}], CurrentFocusIndex:[{scrollableView.CurrentFocusIndex}]");

            // Remove All Data
            RebindItems();

            if (totalItemCount > 0)
            {
                int remainIndex = scrollableView.CurrentFocusIndex;
                if (remainIndex >= totalItemCount)
                {
                    remainIndex = totalItemCount - 1;
                }
                UpdateFocus(remainIndex, false, true);
            }
        }

        private void NotifiedInsertData(int groupIndex, int itemIndex, int count, bool preLoadingComp = false, bool enableMotion = false)
        {
            // A zero count is only logged; the INSERT still goes out with empty arrays.
            if (count == 0)
            {
                FluxExLogger.ErrorP($"[{ID}] ItemCount is zero. ");
            }
            // Counts grow before conversion, as in NotifiedAddData, so inserting at the group's
            // end is accepted.
            UpdateItemsCount(groupIndex, count);

            if (!ConvertLinearIndex(out var mlIndex, groupIndex, itemIndex))
            {
                FluxExLogger.ErrorP($"Exception !! Index invalid groupIndex:[{groupIndex}] , itemIndex:[{itemIndex}]");
                return;
            }

            int[] uids = new int[count];
            int[] width = new int[count];
            int[] height = new int[count];

            for (int index = 0; index < count; index++)
            {
                var oneitem = new NListItem { uid = GetUID() };
                uids[index] = oneitem.uid;

                var tt = ownBridge.ExpectedItemUnitSize(groupIndex, itemIndex + index);
                if (tt != null)
                {
                    width[index] = DisplayMetrics.Instance.UnitToPixel(tt.Width);
                    height[index] = DisplayMetrics.Instance.UnitToPixel(tt.Height);
                }
                else
                {
                    width[index] = ownBridge.GetExpectedWidth(groupIndex, itemIndex + index);
                    height[index] = 0;
                }
                // Items are inserted in order from mlIndex. Preloaded components are taken now but
                // not added to the scroll view; BindComponentUID reuses them later.
                MAIN.NItems.Insert(mlIndex + index, oneitem);

                if (preLoadingComp)
                {
                    var type = ownBridge.GetItemViewType(groupIndex, itemIndex + index);
                    oneitem.type = type;
                    oneitem.comp = GetComponent(type);
                }
            }

            FluxExLogger.InfoP($"NotifiedInsertData is called. groupIndex[{groupIndex}] , itemIndex[{itemIndex}] , count [{count}], group count[{groupCount}], itemcount :[{totalItemCount}]");

            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.INSERT;
            req.indexGroup = groupIndex;
            req.indexItem = itemIndex;
            req.linearIndex = mlIndex;
            req.enableMotion = enableMotion;
            req.insert.uid = uids;
            req.insert.count = count;
            req.insert.width = width;
            req.insert.height = height;
            scrollableView.PutRenderEvent(req);

            listEventHandlers?.Invoke(this, new ListEventArgs()
            {
                EventType = ListEventType.ItemInserted,
                param = new int[4] { groupIndex, itemIndex, count, -1 }
            });
            // A focus at or after the insert point shifts by the count: 3 items inserted at linear
            // 2 move focus 4 to 7, while focus 1 stays.
            if (mlIndex <= scrollableView.CurrentFocusIndex)
            {
                UpdateFocus(scrollableView.CurrentFocusIndex + count);
            }
            UpdateRendering(4000);
        }
        private bool CheckToRemove(int groupIndex, int itemIndex)
        {
            // True only when the group exists and itemIndex is below its count.
            if (GroupItemCount.TryGetValue(groupIndex, out int count) && count > itemIndex)
            {
                return true;
            }

            return false;
        }
        private void NotifiedRemoveData(int groupIndex, int itemIndex, bool enableMotion = false)
        {
            // Index Check
            if (!CheckToRemove(groupIndex, itemIndex))
            {
                FluxExLogger.ErrorP($"Exception !! Group Item number is not enough!! groupIndex:[{groupIndex}] , itemIndex:[{itemIndex}]");
                return;
            }

            if (!ConvertLinearIndex(out var mlIndex, groupIndex, itemIndex))
            {
                FluxExLogger.ErrorP($"Exception !! Index invalid groupIndex:[{groupIndex}] , itemIndex:[{itemIndex}]");
                return;
            }
            EventManager.ClearIdleEvents(ID);

            // Normal Process
            var needUpdateFocus = false;
            // With 10 items and focus 5: removing 3 gives focus 4; removing 5 keeps 5, where the
            // next item now sits; removing 7 leaves the focus alone; with focus 9, removing 9, the
            // last item, gives 8.
            var newFocusIndex = scrollableView.CurrentFocusIndex;
            var prevFocusIndex = scrollableView.CurrentFocusIndex;
            FluxExLogger.InfoP($"NotifiedRemoveData is called. groupIndex[{groupIndex}] , itemIndex[{itemIndex}] , LinearIndex:{mlIndex}, curFocusIndex:{newFocusIndex}");
            if (mlIndex <= newFocusIndex)
            {
                if (mlIndex == totalItemCount - 1 || mlIndex < newFocusIndex)
                {
                    newFocusIndex = newFocusIndex - 1;
                }

                needUpdateFocus = true;
                if (prevFocusIndex == mlIndex)
                {
                    // Terminate Focused View
                    var item = MAIN.NItems.ElementAtOrDefault(prevFocusIndex);
                    if (item != null && item.comp?.Focused == true && item.comp != null)
                    {
                        FluxExLogger.DebugP($"[KILLFOCUS] KillFocus is called Comp ID [{item.comp.ID}]");
                        item.comp.KillFocus();
                        item.needFocus = false;
                    }
                }
            }

            // Judge Title removal
            bool removeGroup = false;
            // Whether the group empties is decided before its count drops, so the render side
            // learns whether to remove the group.
            if (GroupItemCount.ContainsKey(groupIndex))
            {
                removeGroup = GroupItemCount[groupIndex] <= 1;
            }

            int uid = UIDFromIndex(mlIndex);
            // The component is unbound before the item leaves NItems and before the count drops,
            // because UnbindComponentUID finds the item by uid and reads the group count to decide
            // on the title.
            UnbindComponentUID(uid, true);

            // Internal Save
            MAIN.NItems.RemoveAt(mlIndex);

            UpdateItemsCount(groupIndex, -1);

            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.REMOVE;
            req.indexGroup = groupIndex;
            req.indexItem = itemIndex;
            req.linearIndex = mlIndex;
            req.uid = uid;
            req.enableMotion = enableMotion;
            req.remove.removeGroup = removeGroup;
            scrollableView.PutRenderEvent(req);

            // Send Listview event
            listEventHandlers?.Invoke(this, new ListEventArgs()
            {
                EventType = ListEventType.ItemDeleted,
                param = new int[4] { groupIndex, itemIndex, 1, -1 }
            });

            // Focus Update after remove group
            if (needUpdateFocus)
            {
                // The forced update refocuses even when the index is unchanged, since a different
                // item now sits there.
                UpdateFocus(newFocusIndex, bForceUpdate : true);
            }
            UpdateRendering(4000);
        }

        private void NotifiedUpdateData(int groupIndex, int itemIndex)
        {
            // Converts the pair and hands the item's uid to UpdateComponentUID; invalid pairs are
            // only logged.
            if (!ConvertLinearIndex(out var mlIndex, groupIndex, itemIndex))
            {
                FluxExLogger.ErrorP($"Exception !! Index invalid groupIndex:[{groupIndex}] , itemIndex:[{itemIndex}]");
                return;
            }
            FluxExLogger.InfoP($"[DATA TEST] NotifiedUpdateData is called. groupIndex[{groupIndex}] , itemIndex[{itemIndex}] , LinearIndex:{mlIndex}");
            // Update Comp
            int uid = UIDFromIndex(mlIndex);
            UpdateComponentUID(uid);
        }

        // View Swap
        private void NotifiedMoveData(int groupIndex, int from, int to)
        {
            // Get linearIndex index
            if (!ConvertLinearIndex(out var mlFrom, groupIndex, from))
            {
                FluxExLogger.ErrorP($"Exception !! Index invalid groupIndex:[{groupIndex}] , from:[{from}]");
                return;
            }
            if (!ConvertLinearIndex(out var mlTo, groupIndex, to))
            {
                FluxExLogger.ErrorP($"Exception !! Index invalid groupIndex:[{groupIndex}] , to:[{to}]");
                return;
            }

            // Both ends must convert within the same group. The move is a rotation, not a swap:
            // moving linear 1 to 4 turns [A,B,C,D,E] into [A,C,D,E,B].
            FluxExLogger.InfoP($"[DATA TEST] NotifiedSwapData is called group index {groupIndex}, prevIndex:{from}, next:{to} // ({mlFrom})->({mlTo})");

            // Internal Save
            if (mlFrom < mlTo)
            {
                NListItem item = MAIN.NItems[mlFrom];
                for (int index = mlFrom; index < mlTo; index++)
                {
                    MAIN.NItems[index] = MAIN.NItems[index + 1];
                }
                MAIN.NItems[mlTo] = item;
            }
            else
            {
                NListItem item = MAIN.NItems[mlFrom];
                for (int index = mlFrom; index > mlTo; index--)
                {
                    MAIN.NItems[index] = MAIN.NItems[index - 1];
                }
                MAIN.NItems[mlTo] = item;
            }

            // The render side gets the same linear from and to; in edit mode the focus follows the
            // moved item.
            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.MOVE;
            req.move.from = mlFrom;
            req.move.to = mlTo;
            scrollableView.PutRenderEvent(req);

            if (editModeEnabled)
            {
                UpdateFocus(mlTo);
            }
        }

        private void NotifiedTitleChange(int groupIndex)
        {
            // Group Nothing -> No-op
            if (MAIN.GroupItems.TryGetValue(groupIndex, out var temp))
            {
                if (temp.groupTitle != null)
                {
                    // Apply Group Name Title
                    var existWidth = temp.groupTitle.UnitSize.Width;
                    var existHeight = temp.groupTitle.UnitSize.Height;

                    ownBridge.OnBindGroupTitle(temp.groupTitle, groupIndex);
                    if (existWidth != temp.groupTitle.UnitSizeWidth || existHeight != temp.groupTitle.UnitSizeHeight)
                    {
                        RenderEvent req = new RenderEvent();
                        req.requestType = RenderEvent.EType.UPDATE_GROUPNAME;
                        req.indexGroup = groupIndex;
                        req.update.compId = temp.groupTitle.ID;
                        req.update.width = temp.groupTitle.Size2D.Width;
                        req.update.height = temp.groupTitle.Size2D.Height;
                        scrollableView.PutRenderEvent(req);
                    }
                }
            }
        }

        private void OnItemEvent(object sender, NListBridge.ItemEventArgs e)
        {
            // Params: Insert [group, item, count, 1 to preload]; Remove [group, item]; Move
            // [group, from, to]; Change [group, item]; TitleChange [group]. InsertGroup and
            // RemoveGroup do nothing.
            FluxExLogger.ErrorP($"[{ID}], EventType:{e.EventType.ToString()} - {{{e.param[0]}}}, {{{e.param[1]}}}, {{{e.param[2]}}}, {{{e.param[3]}}}");

            switch (e.EventType)
            {
                case NListBridge.ItemEventTypes.Insert:
                    {
                        var groupIndex = e.param[0];
                        var itemIndex = e.param[1];
                        var count = e.param[2];
                        var preLoading = (e.param[3] == 1 ? true : false);
                        NotifiedInsertData(groupIndex, itemIndex, count, preLoading, e.MotionEnabled);
                    }
                    break;
                case NListBridge.ItemEventTypes.Remove:
                    {
                        var groupIndex = e.param[0];
                        var itemIndex = e.param[1];
                        NotifiedRemoveData(groupIndex, itemIndex, e.MotionEnabled);
                    }
                    break;
                case NListBridge.ItemEventTypes.Move:
                    {
                        var groupIndex = e.param[0];
                        var itemIndex1 = e.param[1];
                        var itemIndex2 = e.param[2];
                        NotifiedMoveData(groupIndex, itemIndex1, itemIndex2);
                    }
                    break;
                case NListBridge.ItemEventTypes.Change:
                    {
                        var groupIndex = e.param[0];
                        var itemIndex = e.param[1];
                        NotifiedUpdateData(groupIndex, itemIndex);
                    }
                    break;
                case NListBridge.ItemEventTypes.Reset:
                    {
                        NotifiedResetData();
                    }
                    break;
                case NListBridge.ItemEventTypes.TitleChange:
                    {
                        var groupIndex = e.param[0];
                        NotifiedTitleChange(groupIndex);
                    }
                    break;
                case NListBridge.ItemEventTypes.InsertGroup:
                    break;
                case NListBridge.ItemEventTypes.RemoveGroup:
                    break;
            }
        }

        private bool UpdateItemsCount(int groupIndex, int diff)
        {
            // A missing group is added only for a positive diff, and a change that would take a
            // count below 0 is rejected. Group 3 missing with +2 adds {3:2} and returns true; a
            // count of 1 with -2 returns false. The arrows are re-evaluated either way.
            bool ret = false;

            if (!GroupItemCount.TryGetValue(groupIndex, out int count))
            {
                if (diff > 0)
                {
                    totalItemCount += diff;
                    GroupItemCount[groupIndex] = diff;
                    ret = true;
                }
            }
            else
            {
                if (count + diff >= 0)
                {
                    totalItemCount += diff;
                    GroupItemCount[groupIndex] += diff;
                    ret = true;
                }
            }

            UpdateMouseArrow();
            FluxExLogger.ErrorP($"[{ID}], groupIndex:{groupIndex}, diff:{diff}, count:{{{count}}}, totalItemCount:{totalItemCount}");

            return ret;
        }

        private int UpdateItemsCount()
        {
            // Full recount from the bridge; it returns 0 and changes nothing without a bridge.
            if (ownBridge == null)
            {
                return 0;
            }

            int index1DCnt = 0;
            groupCount = ownBridge.GetGroupCount();

            // Group Item Cnt
            if (GroupItemCount == null)
            {
                GroupItemCount = new Dictionary<int, int>();
            }

            // A changed group count clears the keys first, so going from 3 groups to 2 leaves no
            // stale key 2 to inflate GroupItemCount.Count.
            if (GroupItemCount.Count != groupCount)
            {
                GroupItemCount.Clear();
            }

            for (int index = 0; index < groupCount; index++)
            {
                int curCount = ownBridge.GetItemCount(index);
                GroupItemCount[index] = curCount;
                FluxExLogger.InfoP($"UpdateItemCount group[{index}] = {GroupItemCount[index]}");
                index1DCnt += curCount;
            }

            scrollableView.TotalItemCount = index1DCnt;
            totalItemCount = index1DCnt;

            return totalItemCount;
        }

        private bool ConvertLinearIndex(out int index, int groupIndex, int itemIndex)
        {
            // The bridge check comes first, so GroupItemCount is not read before a bridge has been
            // bound. Keys are assumed to be 0..Count-1.
            if (ownBridge == null || groupIndex < 0 || itemIndex < 0 || groupIndex >= GroupItemCount.Count)
            {
                index = -1;
                return false;
            }

            // With counts {0:3, 1:4}: (1,2) gives 2 + 3 = 5; (1,9) gives 4 + 3 = 7, one past the
            // end, which inserts use; (2,0) fails because 2 is not below Count.
            if (itemIndex >= GroupItemCount[groupIndex])
            {
                // Last index allowed as insert input
                index = GroupItemCount[groupIndex];
            }
            else
            {
                index = itemIndex;
            }

            for (int index1 = 0; index1 < groupIndex; index1++)
            {
                index = index + GroupItemCount[index1];
            }
            return true;
        }

        /// <returns> return false If linearIndex is Invalid </returns>
        private bool ConvertMultigroupIndex(int linearIndex, out int groupIndex, out int itemIndex)
        {
            groupIndex = -1;
            itemIndex = -1;
            if (groupCount <= 0 || ownBridge == null || linearIndex < 0 || totalItemCount <= linearIndex)
            {
                return false;
            }

            int index1D = 0;
            // Subtracts group counts from linearIndex + 1 until one covers it. With counts {0:3,
            // 1:4}, linear 5 gives 6, then 6 - 3 = 3, then 3 - 4 ≤ 0, so the result is group 1,
            // item 2; linear 2 gives 3 - 3 = 0, so group 0, item 2.
            int accIndex = linearIndex + 1;
            while (index1D < groupCount)
            {
                if (GroupItemCount.TryGetValue(index1D, out int count))
                {
                    if (accIndex - count <= 0)
                    {
                        groupIndex = index1D;
                        itemIndex = accIndex - 1;
                        break;
                    }
                    else
                    {
                        accIndex = accIndex - count;
                    }
                }
                index1D++;
            }

            return true;
        }

        private NListGroupItem GetGroupItem(int groupIndex)
        {
            // Creates the group entry on first use, so a title or a divider can be stored without
            // the other.
            if (!MAIN.GroupItems.ContainsKey(groupIndex))
            {
                MAIN.GroupItems[groupIndex] = new NListGroupItem();
            }

            return MAIN.GroupItems[groupIndex];
        }

        private void BindGroupTitle(int groupIndex)
        {
            FluxExLogger.DebugP($"Bind GroupTitle GroupIndex:({groupIndex})");
            // Takes a title of the group's type from the title pool, or has the bridge create one;
            // if neither gives a component, nothing is bound or sent.
            var type = ownBridge.GetGroupTitleType(groupIndex);
            Component comp = null;
            if (!titleTextRecycler.LocalPop(type, ref comp))
            {
                comp = ownBridge.OnCreateGroupTitleComponent(type);
            }

            if (comp == null)
            {
                return;
            }

            var groupItem = GetGroupItem(groupIndex);
            groupItem.groupTitle = comp;
            ownBridge.OnBindGroupTitle(comp, groupIndex);

            // Titles sit in titleArea beneath earlier siblings.
            titleArea.Add(comp);
            comp.LowerToBottom();


            // The title takes focus at once when its group holds the focused item and the list has
            // focus or is waiting to take it.
            if (ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out var currentGroupIndex, out var _))
            {
                if (groupIndex == currentGroupIndex &&
                    (needToMoveInFocus || HasFocus()))
                {
                    UpdateGroupTitleFocus(groupIndex, true);
                }
            }

            {
                // The render side gets the title ID and pixel size for the group.
                RenderEvent req = new RenderEvent();
                req.requestType = RenderEvent.EType.COMPLETE_BIND_GROUP_NAME;
                req.indexGroup = groupIndex;
                req.connectComponent.componentId = comp.ID;
                req.connectComponent.width = comp.Size2D.Width;
                req.connectComponent.height = comp.Size2D.Height;
                scrollableView.PutRenderEvent(req);
            }
        }

        private void UnbindGroupTitle(int groupIndex, bool remove = false)
        {
            // Kills any title focus, detaches the title and pools it under the bridge's current
            // title type. remove also drops the group entry, and with it any divider reference.
            if (!MAIN.GroupItems.TryGetValue(groupIndex, out var listGroupItemData))
            {
                return;
            }

            Component comp = listGroupItemData.groupTitle;
            if (comp == null)
            {
                return;
            }
            FluxExLogger.DebugP($"Unbind GroupTitle ID:{comp.ID} GroupIndex:({groupIndex})");

            if (comp.Focused)
            {
                comp.KillFocus();
            }

            comp.Unparent();
            titleTextRecycler.Push(ownBridge.GetGroupTitleType(groupIndex), comp);
            listGroupItemData.groupTitle = null;

            if (remove)
            {
                MAIN.GroupItems.Remove(groupIndex); // Erase group title
            }
        }

        private void UnbindGroupDivider(int groupIndex)
        {
            // Dividers are detached and disposed, not pooled; BindGroupDivider creates a new one
            // next time.
            if (!MAIN.GroupItems.TryGetValue(groupIndex, out var listGroupItemData))
            {
                return;
            }

            if (listGroupItemData.divider == null)
            {
                return;
            }

            FluxExLogger.DebugP($"Unbind GroupDivider ID:{listGroupItemData.divider.ID} GroupIndex:({groupIndex})");
            listGroupItemData.divider.Unparent();
            listGroupItemData.divider.Dispose();
            listGroupItemData.divider = null;
        }

        private void OnTileExecute(object sender, Component.ExecuteEventArgs e)
        {
            // Clicks only when the sender is an NList, for the item at the focus index.
            var recycler = sender as NList;

            if (recycler != null)
            {
                DispatchItemClicked("Execute", scrollableView.CurrentFocusIndex);
            }
        }

        private void OnTileLongPressExecute(object sender, Component.LongPressExecuteEventArgs e)
        {
            var recycler = sender as NList;
            if (recycler != null)
            {
                DispatchItemClicked("LongPressExecute", scrollableView.CurrentFocusIndex);
            }
        }

        private void DispatchItemClicked(string clickEventType, int linearIndex)
        {
            // ItemView is left null; GroupIndex and ItemIndex are -1 when the index does not
            // convert.
            ConvertMultigroupIndex(linearIndex, out var groupIndex, out var itemIndex);
            FluxExLogger.DebugP($"[ClickEvent] clickType {clickEventType} is called group [{groupIndex}] itemIndex [{itemIndex}]");
            var eventArgs = new ItemClickEventArgs()
            {
                Type = clickEventType,
                GroupIndex = groupIndex,
                ItemIndex = itemIndex,
                ItemView = null,
            };

            clickEventHandlers?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Runs when the scroll view calls ProcessEventAction. It moves queued MainEvents into
        /// listM2M, drops bind and unbind pairs that cancel out, processes the rest in order, and
        /// leaves any remainder for the next call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ProcessEvent() // Called by main thread.
        {
            if (this == null || listM2M == null || MAIN ==null)
            {
                FluxExLogger.ErrorP($"[NLIST-PROCESS] ProcessEvent Failed");
                return;
            }

            // QUEUE R2M => M2M
            MainEvent item = new MainEvent();
            // The start time bounds how long the processing loop below may run.
            long begin = FluxExLogger.GetTimeMS();
            while (queueR2M.TryDequeue(out item))
            {
                listM2M.Add(item);
            }
             if (listM2M.Count == 0)
            {
                FluxExLogger.DebugP($"[NLIST-PROCESS] >>>>>>>>>>>>> listM2M count is 0 return");
                return;
            }

            FluxExLogger.DebugP($"[NLIST-PROCESS] >>>>>>>>>>>>> Process Event is called listM2M.Count: {listM2M.Count}");
            // Step 2. Remove Dummy Event
            for (int index = listM2M.Count - 1; index >= 0; index--)
            {
                // Pairs are compared by uid, from the end backward. A BIND followed later in the
                // list by an UNBIND with a larger inc, or an UNBIND followed later by a BIND with
                // a smaller inc, removes both. For example [BIND uid 7 inc 3, UNBIND uid 7 inc 5]
                // leaves nothing for uid 7.
                var me = listM2M[index];
                int sub = index + 1;
                while (sub < listM2M.Count)
                {
                    var cur = listM2M[sub];
                    if (cur.uid != me.uid) // dummy remove on same uid
                    {
                        sub++;
                        continue;
                    }

                    // Bind - Unbind Dummy Update -> Real Update
                    if (me.type == MainEvent.EType.BIND_COMPONENT && cur.type == MainEvent.EType.UNBIND_COMPONENT)
                    {
                        if (me.inc < cur.inc)
                        {
                            FluxExLogger.DebugP($"[NLIST-PROCESS] Bind/ Unbind  UID:{cur.uid}");

                            listM2M.RemoveAt(sub);
                            listM2M.RemoveAt(index);
                            break;
                        }
                    }

                    // Dummy 제거 후 Real Update
                    if (me.type == MainEvent.EType.UNBIND_COMPONENT && cur.type == MainEvent.EType.BIND_COMPONENT)
                    {
                        if (me.inc > cur.inc)
                        {
                            FluxExLogger.DebugP($"[NLIST-PROCESS] Bind/ Unbind  UID:{cur.uid}");

                            listM2M.RemoveAt(sub);
                            listM2M.RemoveAt(index);
                            break;
                        }
                    }

                    sub++;
                }
            }

            // Events leave the list as they are handled, so a full pass ends with listM2M empty.
            while (true)
            {
                if (listM2M.Count == 0)
                {
                    FluxExLogger.DebugP($"[NLIST-PROCESS] >>>>>>>>>>>>> listM2M count is 0 return 222");
                    break;
                }
                item = listM2M[0];
                listM2M.RemoveAt(0);
                // Events whose renderUID differs from MAIN.renderUID are skipped; BindBridge and
                // UnbindBridge both increment it.
                if (item.renderUID != MAIN.renderUID)
                {
                    continue;
                }
                switch (item.type)
                {
                    case MainEvent.EType.BIND_COMPONENT:
                        {
                            FluxExLogger.DebugP($"[NLIST-PROCESS] >>>>>>>>>>>>> BindComponentUID is called");
                            BindComponentUID(item.uid, item.x, item.y, item.scale, item.divider, item.asyncBind);
                        }
                        break;

                    case MainEvent.EType.UNBIND_COMPONENT:
                        {
                            UnbindComponentUID(item.uid, item.isRemove);
                            if (item.isRemove)
                            {
                                FluxExLogger.DebugP("isDirty = true");
                                scrollableView.FocusChanged = true;
                                scrollableView.isDirty = true;
                            }
                        }
                        break;

                    case MainEvent.EType.BIND_GROUPNAME:
                        {
                            if (MAIN.GroupItems.TryGetValue(item.groupIndex, out var itemgroup) && itemgroup.groupTitle != null)
                            {
                                FluxExLogger.DebugP($"Bind GroupTitle GroupIndex:({item.groupIndex}) Failed. already binded");
                            }
                            else
                            {
                                BindGroupTitle(item.groupIndex);
                            }
                        }
                        break;

                    case MainEvent.EType.UNBIND_GROUPNAME:
                        {
                            UnbindGroupTitle(item.groupIndex);
                        }
                        break;
                    // Arrows are re-checked only when this list owns them, and they are redrawn
                    // only if a state changed; then landingFinished gets the landing pair.
                    case MainEvent.EType.LANDING_FINISH:
                    {
                        
                        if(MouseArrow.Instance.PreParent == clipRoot)
                        {
                            var preVis = prevArrowVis;
                            var nextVis = nextArrowVis;
                            CheckArrowState();
                            if (preVis != prevArrowVis || nextVis != nextArrowVis)
                            {
                                UpdateMouseArrow();
                            }
                        }

                            landingFinished?.Invoke(item.groupIndex, item.itemIndex);
                        }
                        break;
                    case MainEvent.EType.PAGE_SIZE_CHANGED:
                    {
                            // The page width is the absolute span of the rectangle: left 100 and
                            // right 1700 give 1600.
                            pageRectWidth = Math.Abs(item.rect.left - item.rect.right);
                            if(EnableMouseArrow)
                            {
                                CheckArrowState();
                                UpdateMouseArrow();
                            }
                    }

                        break;
                }

                // Stops once GetTimeMS has moved more than 300000 past the start; whatever is left
                // stays in listM2M.
                if (FluxExLogger.GetTimeMS() - begin > 300000)
                {
                    FluxExLogger.DebugP($"[NLIST-PROCESS] >>>>>>>>>>>>> CCLogger.GetTimeMS() - begin is over 300 ms return !");
                    break;
                }
            }

            // Bind 저장 후 Unbind 로 지워진 데이터 마무리       
            for (int index = listM2M.Count - 1; index >= 0; index--)
            {
                // Reached with events left only after the time stop. Unbinds are completed now,
                // from the end backward, while binds wait for the next call.
                item = listM2M[index];
                if (item.type == MainEvent.EType.UNBIND_COMPONENT)
                {
                    FluxExLogger.DebugP($"[NLIST-PROCESS] >>>>>>>>>>>>> UnbindComponentUID is called!");
                    UnbindComponentUID(item.uid, item.isRemove);
                    if (item.isRemove)
                    {
                        scrollableView.FocusChanged = true;
                        scrollableView.isDirty = true;
                    }

                    listM2M.RemoveAt(index);
                }
            }

        }

        private bool OnWindowInterceptTouchEvent(object source, Window.TouchEventArgs e)
        {
            // Inactivate edit arrow when other component event occurred while preparing edit mode
            if (!editModeEnabled)
            {
                // Installed by EnterEditMode. A primary-button press on anything other than the
                // two edit arrows or the focused item raises TouchEditExit and exits edit mode
                // with submit. It returns false so the touch is not consumed.
                return false;
            }
            if (e.Touch.GetMouseButton(0) != MouseButton.Primary)
            {
                return false;
            }
            if (editModeArrowController == null)
            {
                return false;
            }

            if (e.Touch.GetState(0) == PointStateType.Down)
            {
                var view = e.Touch.GetHitView(0);
                if (view != null)
                {
                    if (view == editModeArrowController.EditModeArrowPrev ||
                        view == editModeArrowController.EditModeArrowNext)
                    {
                        return false;
                    }
                    var w1 = MAIN.NItems.ElementAtOrDefault(scrollableView.CurrentFocusIndex)?.comp;
                    if (view == w1)
                    {
                        return false;
                    }
                }
                FluxExLogger.FatalP($"edit-mode save & exit");
                this?.listEventHandlers?.Invoke(this, new ListEventArgs()
                { EventType = ListEventType.TouchEditExit, param = new int[4] { 0, 0, 0, 0 } });
                ExitEditMode(true);
            }
            return false;
        }

        private bool OnWheelEvent(object source, View.WheelEventArgs e)
        {
            // Convert wheel event to key event and process it
            var direction = GestureDetector.Instance.ConvertWheelEventToHorizontal(e);
            if (direction == null)
            {
                return false;
            }
            var e2 = new Key() { KeyPressedName = direction, State = Key.StateType.Down };
            return OnKey(e2);
        }

        /// <summary>
        /// Payload of ItemClickEvent.
        /// </summary>
        public class ItemClickEventArgs
        {
            public string Type;
            public int GroupIndex;
            public int ItemIndex;
            public Component ItemView;
        }

        public class Item
        {
            public Component ItemView;
            public int GroupIndex;
            public int ItemIndex;
        }

        /// <summary>
        /// The upper-case names below alias the values of the members above, so handlers see one
        /// value for both names.
        /// </summary>
        public enum ListEventType
        {
            FocusChange,        // param[0:5] = [LastGroupIndex, LastItemIndex, CurrentGroupIndex, CurrentItemIndex]
            FocusMoveOut,       // param[0:5] = [GroupIndex, ItemIndex, unused, unused]
            FocusMoveIn,        // param[0:5] = [GroupIndex, ItemIndex, unused, unused]
            ItemMoved,          // param[0:5] = [GroupIndex, StartIndex, TargetIndex, unused]
            ItemDeleted,        // param[0:5] = [GroupIndex, StartIndex, Count, unused]
            ItemInserted,       // param[0:5] = [GroupIndex, StartIndex, Count, unused]
            GroupInserted,      // param[0:5] = [GroupIndex, unused, unused, unused]
            GroupRemoved,       // param[0:5] = [GroupIndex, unused, unused, unused]
            TouchScrollStarted, // param[0:5] = 0
            TouchScrollFinished, // param[0:5] = 0
            TouchEditExit,      // param[0:5] = 0
            // Names the ViewPlugin page (140) uses.
            FOCUSED = FocusChange, FOCUS_GAIN = FocusMoveIn, UNFOCUSED = FocusMoveOut, EDIT_MODE_EXIT = TouchEditExit,
            StopScrolling = TouchScrollFinished, ItemScrolled, DataChanged, EVAS_MOUSE_EVENT,
        }

        public enum LoopMode
        {
            OFF,
            AUTO,
        }

        /// <summary>
        /// param always holds four ints; unused slots are 0 or -1 depending on the event.
        /// </summary>
        public class ListEventArgs : EventArgs
        {
            public ListEventType EventType { get; set; }
            public int[] param = new int[4];
            public Object[] data = new Object[2];
        }

        public ClippingArea ExpandingClippingArea
        {
            get
            {
                // Created on first read as a "Fixed" area with zero extents. UpdateLayout passes
                // it to the clipping update together with clipRoot and viewArea.
                if (expandingClippingArea == null)
                {
                    expandingClippingArea = new ClippingArea()
                    {
                        ExpandingType = "Fixed",
                        ClippingUnitArea = new Extents(0, 0, 0, 0)
                    };
                }

                return expandingClippingArea;
            }
            set
            {
                expandingClippingArea = value;
            }
        }

        internal override void UIDirectionChanged(object sender, FluxView.DirectionChangedEventArgs e)
        {
            ApplyUIDirection();
        }

        /// <summary>
        /// Opacity sent with EDIT_MODE_PREPARE.
        /// </summary>
        public float EditModeOpacity { get; set; } = 1.0f;

        /// <summary>
        /// When true, EnterEditMode installs the window touch interceptor that exits edit mode on
        /// touches elsewhere, and ExitEditMode removes it.
        /// </summary>
        public bool AutoEditModeExitEnabled { get; set; } = true;

        public NList(string preset = "P_NListH_01", NListBridge bridge = null) : base(preset)
        {
            // Initialize runs before BindBridge because binding uses the scroll view. A null
            // bridge leaves the list empty until SetBridge or BindBridge.
            Initialize(LoopMode.OFF);
            BindBridge(bridge);
        }

        public NList(LoopMode mode, string preset = "P_NListH_01", NListBridge bridge = null) : base(preset)
        {
            Initialize(mode);
            BindBridge(bridge);
        }

        public NListBridge UnbindBridge()
        {
            // Returns the released bridge, or null when none was bound.
            if (this.ownBridge == null)
            {
                FluxExLogger.ErrorP($"[RECYCLER] UNBIND BRIDGE Name [{Name}] Bridge is null");
                return null;
            }

            // renderUID is incremented first so that MainEvents from this binding no longer match.
            // Bridge events are then unhooked, and the renderer is disconnected and the queues
            // cleared before components are released.
            MAIN.renderUID++;
            {
                RenderEvent req = new RenderEvent();
                req.requestType = RenderEvent.EType.UNBIND_BRIDGE;
                scrollableView.PutRenderEvent(req);
            }

            // Unbind Bridge events
            ownBridge.nListTouchGestureDetector.TapDetected -= OnTapGestureDetector;
            ownBridge.nListTouchGestureDetector.LongPressDetected -= OnLongPressGestureDetector;
            ownBridge.nListTouchGestureDetector.TouchDetected -= OnTouchDetected;
            FluxExLogger.ErrorP($"UnbindBridge {Name} renderCallback.UpdateDelegator = null");
            ownBridge.ItemEvent -= OnItemEvent;

            scrollableView.DisconnectRenderer();
            ClearEvent();
            FluxExLogger.InfoP($"UnbindBridge : {Name}");
            NListBridge oldBridge = null;
            // Unbind Components of groups/items
            FluxExLogger.DebugP($"MODIFY UnbindBridge 1");
            // Iterates a snapshot of NItems, unbinding each bound component with isRemove, then
            // clears this bridge's components from both pools and releases titles and dividers.
            List<NListItem> NItemsProcessing = new List<NListItem>(MAIN.NItems);
            foreach (NListItem item in NItemsProcessing)
            {
                if (item.comp == null)
                    continue;
                UnbindComponentUID(item.uid, true);
            }

            // Clear local recyclers
            localRecycler.LocalBridgeClear(ownBridge);
            FluxExLogger.DebugP($"MODIFY UnbindBridge 2");

            foreach (var comp in MAIN.GroupItems)
            {
                UnbindGroupTitle(comp.Key, false);
                UnbindGroupDivider(comp.Key);
            }
            MAIN.GroupItems.Clear();

            // Clear group recyclers
            titleTextRecycler.LocalBridgeClear(ownBridge);
            // Save ListInfo before bridge clear
            SaveListInfo();

            // Clear bridge
            ownBridge.SizeChanged = null;
            oldBridge = ownBridge;
            ownBridge = null;

            FluxExLogger.DebugP($"[RECYCLER] UNBIND BRIDGE Name [{Name}] Make Own Bridge is null ");
            return oldBridge;
        }

        public void BindBridge(NListBridge bridge)
        {
            FluxExLogger.DebugP($"BindBridge : {Name}");
            // A null bridge or the bridge already bound is ignored. RestoreListInfo runs before
            // the check below, so a bridge without ListInfo throws before anything is hooked, and
            // binding while another bridge is bound throws after the render core has been reset.
            if (bridge == null || ReferenceEquals(ownBridge, bridge))
            {
                FluxExLogger.DebugP($"[NList] Name [{Name}] Same Bridge was binded return !! {(bridge == null ? -1 : bridge.GetHashCode())}");
                return;
            }

            FluxExLogger.DebugP($"[NList] BindBridge START ");
            MAIN.renderUID++;

            FluxExLogger.DebugP("BindBridge bridge");
            RestoreListInfo(bridge); // It should same with Unbind order
            if (ownBridge != null)
            {
                // This is not expected.
                throw new Exception("Please check this ");
            }

            // The bridge gets this list's ID and callbacks, then the items are rebuilt and the
            // initial pair is focused.
            ownBridge = bridge;
            ownBridge.ID = ID;
            ownBridge.SizeChanged = SizeChangedCallback;
            ownBridge.ItemEvent += OnItemEvent;
            ownBridge.nListTouchGestureDetector.TapDetected += OnTapGestureDetector;
            ownBridge.nListTouchGestureDetector.LongPressDetected += OnLongPressGestureDetector;
            ownBridge.nListTouchGestureDetector.TouchDetected += OnTouchDetected;
            RebindItems();
            SetFocusTo(initGroupIndex, initItemIndex);
        }

        public void InitListPosition()
        {
            // Resets the scroll position, re-reads the initial pair from the bound bridge's
            // ListInfo, and focuses it.
            if (scrollableView != null)
            {
                scrollableView.InitScrollPosition();
            }

            if (ownBridge != null)
            {
                initGroupIndex = ownBridge.ListInfo.InitGroupIndex;
                initItemIndex = ownBridge.ListInfo.InitItemIndex;
            }

            SetFocusTo(initGroupIndex, initItemIndex);
        }

        public void PlayMorphing(int? unitSizeWidth, int? unitSizeHeight)
        {
            // Morphs the focused item; an axis given as null is sent as -1, and when both are null
            // nothing is sent.
            if (unitSizeWidth == null && unitSizeHeight == null)
            {
                return;
            }
            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.UPDATE;
            req.linearIndex = scrollableView.CurrentFocusIndex;
            req.update.width = unitSizeWidth != null ? DisplayMetrics.Instance.UnitToPixel((int)unitSizeWidth) : -1;
            req.update.height = unitSizeHeight != null ? DisplayMetrics.Instance.UnitToPixel((int)unitSizeHeight) : -1;
            req.update.morphingOn = true;
            scrollableView.isDirty = true;
            scrollableView.PutRenderEvent(req);
            UpdateRendering(4000);
        }

        public void AttachToFocusView(ComponentBase attachingView)
        {
            // PositionUsesPivotPoint is set so the view's Position places its pivot point within
            // focusFollowingView.
            if (attachingView != null)
            {
                attachingView.PositionUsesPivotPoint = true;
                focusFollowingView?.Attach(attachingView);
            }
        }

        public void DetachFromFocusView(ComponentBase attachingView)
        {
            if (attachingView != null)
            {
                focusFollowingView?.Detach(attachingView);
            }
        }

        #region EditMode

        public bool PrepareEditMode(int groupIndex, int startItemIndex = 0, int endItemIndex = -1)
        {
            // A prepared state with a valid range returns true without sending again. Reads
            // GroupItemCount[groupIndex] directly, so the group must exist, and an empty group or
            // an index that does not convert discards edit mode and returns false.
            if (editModePrepared == true && editModeRangeStart >= 0 && editModeRangeEnd >= 0)
            {
                return true;
            }

            if (endItemIndex == -1)
            {
                if (GroupItemCount[groupIndex] > 0)
                {
                    if (!ConvertLinearIndex(out endItemIndex, groupIndex, GroupItemCount[groupIndex] - 1))
                    {
                        DiscardEditMode();
                        return false;
                    }
                }
                else
                {
                    DiscardEditMode();
                    return false;
                }
            }

            if (ConvertLinearIndex(out var startIndex, groupIndex, startItemIndex))
            {
                editModeRangeStart = startIndex;
            }
            else
            {
                DiscardEditMode();
                return false;
            }

            if (ConvertLinearIndex(out var endIndex, groupIndex, endItemIndex))
            {
                editModeRangeEnd = endIndex;
            }
            else
            {
                DiscardEditMode();
                return false;
            }

            // The linear range and opacity go to the render side as EDIT_MODE_PREPARE; the arrows
            // then stay hidden until ExitEditMode.
            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.EDIT_MODE_PREPARE;
            req.editModeStartIndex = editModeRangeStart;
            req.editModeEndIndex = editModeRangeEnd;
            req.editModeOpacity = EditModeOpacity;
            scrollableView.PutRenderEvent(req);

            FluxExLogger.DebugP($"Send EDIT_MODE_PREPARE start[{editModeRangeStart}] end[{editModeRangeEnd}]");
            editModePrepared = true;
            UpdateRendering(100);

            return true;
        }

        private void DiscardEditMode()
        {
            // Clears the range and the enabled flag but leaves editModePrepared as it is.
            editModeRangeStart = -1;
            editModeRangeEnd = -1;
            editModeEnabled = false;
        }

        public void EnterEditMode(int groupIndex, int startItemIndex = 0, int endItemIndex = -1)
        {
            // Prepares on demand. Edit mode is cancelled when the focus lies outside the range or
            // its item has no component.
            if (editModeEnabled == true)
            {
                return;
            }

            if (editModePrepared == false)
            {
                if (PrepareEditMode(groupIndex, startItemIndex, endItemIndex) == false)
                {
                    DiscardEditMode();
                    FluxExLogger.ErrorP("EditMode index was wrong >>> EnterEditMode was canceled automatically");
                    return;
                }
            }

            HideMouseArrow();
            editModeEnabled = true;
            backupFocusIndex = scrollableView.CurrentFocusIndex;
            EditModeArrowController.EditItemRangeStart = editModeRangeStart;
            EditModeArrowController.EditItemRangeEnd = editModeRangeEnd;
            var comp = MAIN.NItems.ElementAtOrDefault(scrollableView.CurrentFocusIndex)?.comp;
            if (scrollableView.CurrentFocusIndex < editModeRangeStart || scrollableView.CurrentFocusIndex > editModeRangeEnd || comp == null)
            {
                editModeEnabled = false;
                FluxExLogger.DebugP($"Return false start[{editModeRangeStart}] end[{editModeRangeEnd}]");
                return;
            }

            // The focused component is raised and the arrows are attached to it; the Touched flags
            // set by OnTouchDetected are cleared.
            comp.RaiseToTop();
            EditModeArrowController.AttachArrows(comp, scrollableView.CurrentFocusIndex);

            List<NListItem> NItemsProcessing = new List<NListItem>(MAIN.NItems);
            foreach (NListItem item in NItemsProcessing)
            {
                if (item == null || item.comp == null || !item.comp.Touched)
                    continue;
                item.comp.Touched = false;
            }

            {
                // EDIT_MODE_START carries the backed-up focus and the focused item gap in pixels.
                RenderEvent req = new RenderEvent();
                req.requestType = RenderEvent.EType.EDIT_MODE_START;
                req.indexGroup = groupIndex;
                req.linearIndex = backupFocusIndex;
                req.editModeGap = DisplayMetrics.Instance.UnitToPixel(this.EditModeArrowController.EditModeFocusedItemUnitGap);
                scrollableView.PutRenderEvent(req);
            }
            FluxExLogger.DebugP($"Send EDIT_MODE_START start[{editModeRangeStart}] end[{editModeRangeEnd}]");

            if (AutoEditModeExitEnabled)
            {
                if (scrollableView.window != null)
                {
                    FluxExLogger.DebugP($"Added InterceptTouchEvent callback");
                    scrollableView.window.InterceptTouchEvent += OnWindowInterceptTouchEvent;
                }
            }
        }

        public void ExitEditMode(bool submit = true)
        {
            // Does nothing when edit mode is neither enabled nor prepared.
            if (editModeEnabled == false && editModePrepared == false)
            {
                return;
            }

            if (editModeEnabled)
            {
                if (AutoEditModeExitEnabled)
                {
                    if (scrollableView.window != null)
                    {
                        FluxExLogger.DebugP($"Removed InterceptTouchEvent callback");
                        scrollableView.window.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                    }
                }

                // Submit keeps the new order. Rollback moves the item from its current place back
                // to the backup: backup item 1 and current item 4 in group 0 give
                // NotifiedMoveData(0, 4, 1), then OnItemMoved on the bridge, then the focus
                // returns to the backup index.
                if (submit == true)
                {
                    backupFocusIndex = -1;
                }
                else // Rollback
                {
                    ConvertMultigroupIndex(backupFocusIndex, out var groupIndex, out var itemIndex1);
                    ConvertMultigroupIndex(scrollableView.CurrentFocusIndex, out var groupIndex2, out var itemIndex);
                    NotifiedMoveData(groupIndex2, itemIndex, itemIndex1);
                    ownBridge.OnItemMoved(groupIndex, itemIndex, itemIndex1);
                    UpdateFocus(backupFocusIndex);
                }
            }

            // EDIT_MODE_END is sent, and the state reset, whether edit mode was entered or only
            // prepared.
            RenderEvent req = new RenderEvent();
            req.requestType = RenderEvent.EType.EDIT_MODE_END;
            scrollableView.PutRenderEvent(req);
            editModeRangeStart = -1;
            editModeRangeEnd = -1;
            editModeEnabled = false;
            EditModeArrowController.DetachArrows();

            editModePrepared = false;
        }

        public float ItemFocusScaleValue
        {
            // Passes straight through to the scroll view.
            get => scrollableView.FocusedScale;
            set => scrollableView.FocusedScale = value;
        }

        public float ItemEditModeSelectedScale
        {
            get => scrollableView.EditModeSelectedScale;
            set => scrollableView.EditModeSelectedScale = value;
        }

        public Component EditModeArrowPrev
        {
            // Reading or writing these creates the edit arrow controller if there is none yet.
            get => EditModeArrowController.EditModeArrowPrev;
            set => EditModeArrowController.EditModeArrowPrev = value;
        }

        public Component EditModeArrowNext
        {
            get => EditModeArrowController.EditModeArrowNext;
            set => EditModeArrowController.EditModeArrowNext = value;
        }

        public int EditModeFocusedItemUnitGap
        {
            get => EditModeArrowController.EditModeFocusedItemUnitGap;
            set => EditModeArrowController.EditModeFocusedItemUnitGap = value;
        }

        public int EditModeIndicatorUnitGap
        {
            get => EditModeArrowController.EditModeIndicatorUnitGap;
            set => EditModeArrowController.EditModeIndicatorUnitGap = value;
        }
        #endregion

        public Extents UnitPadding
        {
            get => listUnitPadding;
            set
            {
                // Start and End map to Left and Right of the pixel padding as given, each
                // converted from units, and the scroll view is asked to update.
                listUnitPadding = value;
                scrollableView.ListPadding.Left = DisplayMetrics.Instance.UnitToPixel((int)listUnitPadding.Start);
                scrollableView.ListPadding.Right = DisplayMetrics.Instance.UnitToPixel((int)listUnitPadding.End);
                scrollableView.ListPadding.Top = DisplayMetrics.Instance.UnitToPixel((int)listUnitPadding.Top);
                scrollableView.ListPadding.Bottom = DisplayMetrics.Instance.UnitToPixel((int)listUnitPadding.Bottom);
                scrollableView.NeedUpdate = true;
            }
        }
    }
}
