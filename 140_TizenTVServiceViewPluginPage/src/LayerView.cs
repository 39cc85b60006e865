/*
 * Base view for one layer of a multi-layer page: it observes a MultiLayerViewModel and turns model
 * events into virtual hooks that derived layer views fill in. The constructor registers with the
 * model through Start, and OnDestroy unregisters through Stop before it disposes the owned
 * layouts. The last focused group, item and offset are kept in the LastFocus* properties; they are
 * restored from the model on SwapIn and ResetViews and cleared on SwapOut. UpdateParent moves the
 * layerBg background layout between parent layouts and records the layer's index in layerCount,
 * which the focus and background events report. Style data is recomputed from the model's root
 * tile, which also recolours the parent layout and raises UpdateBackgroundOffset. While outside
 * touch is enabled, a primary-button press on the enlarged layerBg area is turned into a back key.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Component = Tizen.TV.FLUX.Component.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Extension;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class LayerView : PageViewBase
    {
        /// <summary>
        /// LayerView Style Value
        /// </summary>
        public LayerViewStyleData StyleData { get; protected set; }

        public delegate void ParentUpdateLayoutDelegator(bool withAni);

        public ParentUpdateLayoutDelegator ParentUpdateLayout = null;

        /// <summary>
        /// Shared model; Start and Stop add and remove this view as its observer, and several
        /// members read it without a null check.
        /// </summary>
        protected MultiLayerViewModel vm;
        /// <summary>
        /// Raised at the end of UpdateLayerStyleData with layerCount, the layer height, the scroll
        /// type and the scroll offset from StyleData.
        /// </summary>
        public event Action<int, int, string, float> UpdateBackgroundOffset = null;
        /// <summary>
        /// Raised by LayerFocusGained with layerCount, and only once UpdateParent has set it to
        /// zero or more.
        /// </summary>
        public event Action<int> FocusGained = null;

        // If needed as Urgent=true, set as true to show at the top
        public bool ForcedUrgent = false;

        /// <summary>
        /// Read by GetUrgentLayer, where a focused layer counts as urgent.
        /// </summary>
        public bool Focused { get; protected set; } = false;
        /// <summary>
        /// Changed only by NotifyVisibilityChange, which acts only when the new value differs from
        /// this one.
        /// </summary>
        public bool DisplayedOnScreen { get; protected set; } = false;
        public bool SyncRow { get; set; } = false;
        /// <summary>
        /// If set by other than 'Default', use this setting instead of @ style setting
        /// </summary>
        public string ForcedLayerStyle { get; set; } = null;

        /// <summary>
        /// Each instance takes the current value of the static counter and then increments it, so
        /// the first view gets 0; the initializer runs before the constructor body, so LogTag can
        /// already include it.
        /// </summary>
        internal readonly int Serial = lastSerial++;
        protected string LogTag;

        /// <summary>
        /// Prefix put in front of the numbered step markers in log lines.
        /// </summary>
        protected string tag = "LayerBase";
        private static int lastSerial;

        /// <summary>
        /// Last focused position; SetLastFocusIndex is the only writer of these three values.
        /// </summary>
        protected int LastFocusItemIndex { get; private set; } = 0;
        protected int LastFocusGroupIndex { get; private set; } = 0;
        protected int LastFocusOffset { get; private set; } = 0;
        protected Layout dimLayout = null;
        protected Layout parentLayout = null;
        protected Layout layerBg = null;
        /// <summary>
        /// Created lazily by the touch handler to debounce back-key feeding, and disposed by
        /// DisableOutsideTouchEvent and OnDestroy.
        /// </summary>
        Timer keyTimer = null;

        /// <summary>
        /// Starts at 1 and is raised by NotifyVisibilityChange to the model's group count when that
        /// count has grown and visibility has not changed.
        /// </summary>
        private int sectionCount = 1;

        /// <summary>
        /// Index given to UpdateParent; -1 means not placed, so LayerFocusGained stays silent and
        /// the next UpdateParent call with a count of zero or more reparents layerBg.
        /// </summary>
        protected int layerCount = -1;
        /// <summary>
        /// Guards EnableOutsideTouchEvent and DisableOutsideTouchEvent so the touch handler is
        /// attached at most once and detached only when it is attached.
        /// </summary>
        private bool touchEnable = false;
        /// <summary>
        /// True until the first TrySetFocus call, and set back to true by ResetLayerList.
        /// </summary>
        protected bool isInitState = true;

        private const int NUM_OF_CREATE_REQUEST = 5;

        /// <summary>
        /// Each read builds a new FocusState; derived classes can override these to supply other
        /// focus kinds.
        /// </summary>
        protected virtual FocusState FocusState => new FocusState(FocusType.Focus);
        protected virtual FocusState MenuFocusState => new FocusState(FocusType.MenuFocus);

        /// <summary>
        /// Start runs before StyleData is assigned, so StyleData is still null during Start; a null
        /// model simply skips observer registration.
        /// </summary>
        public LayerView(MultiLayerViewModel vm)
        {
            LogTag = $"[LayerView_{Serial}]";
            FSLogger.DebugC($"{LogTag}1.ctor");
            this.vm = vm;
            Start();

            StyleData = new LayerViewStyleData();
        }

        /// <summary>
        /// The base version only leaves the initial state and reports that no focus was set;
        /// SetFocus returns its result.
        /// </summary>
        internal virtual bool TrySetFocus(SetFocusType focusType = SetFocusType.AutoFocus, int preFocusPositionX = -1)
        {
            isInitState = false;
            return false;
        }

        /// <summary>
        /// The model's saved position wins; when there is none, the current values are written back
        /// unchanged. For example, with no LastPosition and a stored (2, 5, 0), the result is still
        /// (2, 5, 0).
        /// </summary>
        private void LoadPosition()
        {
            var lp = vm.LastPosition ?? new ListViewModel.Position(LastFocusGroupIndex, LastFocusItemIndex, LastFocusOffset);
            SetLastFocusIndex(lp.Group, lp.Item, lp.Offset);
            FSLogger.InfoC($"lastFocusGroupIndex = {LastFocusGroupIndex}, lastFocusItemIndex = {LastFocusItemIndex}, lastFocusOffset = {LastFocusOffset}");
        }

        /// <summary>
        /// Restores the saved focus position when the layer is brought back; CheckTime measures the
        /// time spent inside the using block.
        /// </summary>
        internal virtual void SwapIn()
        {
            using (new CheckTime("ContentLayerBaseView SwapIn"))
            {
                LoadPosition();
            }
        }

        public virtual ListViewModel.Position GetListPosition()
        {
            return new ListViewModel.Position(LastFocusGroupIndex, LastFocusItemIndex, LastFocusOffset);
        }

        /// <summary>
        /// Clears the layer's placement and focus; layerBg stays attached to its old parent, but
        /// because layerCount is now -1, the next UpdateParent call with a count of zero or more
        /// re-adds it.
        /// </summary>
        internal virtual void SwapOut()
        {
            layerCount = -1;
            SetLastFocusIndex(0, 0, 0);
            parentLayout = null;
        }

        /// <summary>
        /// Consumes only the Up key-down, returning true so it goes no further; every other key or
        /// state returns false.
        /// </summary>
        bool OnTopListKeyEvent(object sender, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Up")
                {
                    FSLogger.DebugC("Top list receive Up key");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The parent must be a Layout; anything else leaves parentLayout null, logs an error and
        /// skips CreateLayerView.
        /// </summary>
        public override void CreateViews(object parent)
        {
            FSLogger.DebugC($"{tag}1.CreateViews");
            this.parentLayout = parent as Layout;
            if (this.parentLayout == null)
            {
                FSLogger.ErrorC("parent view is null");
            }
            else
            {
                CreateLayerView();
            }
        }

        /// <summary>
        /// Routes each model event to its hook; AllRefresh calls ResetViews with default arguments,
        /// and types with no case are ignored.
        /// </summary>
        public override void OnNotify(PageViewModelEventArgs args)
        {
            FSLogger.DebugC($"{tag}1.OnNotify {args.ToString()}");

            switch (args.Type)
            {
                case PageEventArgs.PageEventType.UpdateItem:
                    OnUpdateItem(args.GroupIndex, args.ItemIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.RemoveItem:
                    OnRemoveItem(args.GroupIndex, args.ItemIndex);
                    break;
                case PageEventArgs.PageEventType.InsertTile:
                    OnInsertTile(args.GroupIndex, args.ItemIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.InsertGroup:
                    OnInsertGroup(args.GroupIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.RemoveGroup:
                    OnRemoveGroup(args.GroupIndex);
                    break;
                case PageEventArgs.PageEventType.UpdateGroup:
                    OnUpdateGroup(args.GroupIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.AllRefresh:
                    ResetViews();
                    break;
                case PageEventArgs.PageEventType.CancelRequestMove:
                    OnCancelRequestMove();
                    break;
            }

        }

        public virtual void ControlBridge(bool bind)
        {
        }

        protected virtual void OnCancelRequestMove()
        {
        }

        /// <summary>
        /// OnNotify never passes isPrecreation, so it is false for model-driven inserts.
        /// </summary>
        protected virtual void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
        }

        protected virtual void OnInsertGroup(int groupIndex, TileViewModel tile)
        {
        }

        protected virtual void OnRemoveGroup(int groupIndex)
        {
        }

        protected virtual void OnUpdateGroup(int groupIndex, TileViewModel tile)
        {
        }

        protected virtual void OnRemoveItem(int groupIndex, int itemIndex)
        {
        }

        protected virtual void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
        }

        public virtual void NeedUpdateLayout(bool enable)
        {
        }

        public virtual Component BaseComponent()
        {
            return null;
        }

        public virtual void SetMorphingWidth()
        {
        }

        internal virtual int GetFocusedItemPositionX()
        {
            return 0;
        }

        protected virtual void CreateLayerView()
        {
        }

        /// <summary>
        /// Forwards a list focus change to FocusChanged subscribers.
        /// </summary>
        internal virtual void ListFocusChange(int groupIndex, int itemIndex)
        {
            FocusChanged?.Invoke(groupIndex, itemIndex);
        }

        internal virtual void LayerFocusGained()
        {
            if (layerCount >= 0)
            {
                FocusGained?.Invoke(layerCount);
            }
        }

        internal virtual void LongPressEnd()
        {
        }


        public event Action<int, int> FocusChanged;

        protected virtual void ItemClick(int groupIndex, int itemIndex)
        {
            OnItemClicked?.Invoke(groupIndex, itemIndex);
        }

        public event Action<int, int> OnItemClicked;

        public virtual void UnSelected()
        {
        }

        public virtual void OnSelected()
        {
        }

        public virtual UnitPosition GetSelectedItemPosition()
        {
            return null;
        }

        /// <summary>
        /// The data list is logged before the null check, so vm must be set; a null parentTile
        /// returns without refreshing style data.
        /// </summary>
        public virtual void SetLayerProperty(Tile parentTile)
        {
            FSLogger.DebugC($"{tag}1.SetBackground data={TileUtils.Describe(vm.GetDataList())}");
            if (parentTile == null) return;

            UpdateLayerStyleData();
            FSLogger.DebugC($"{tag}1.SetBackground done");
        }

        public virtual void PaddingChanged()
        {
        }

        /// <summary>
        /// The base version ignores both arguments and only reloads the saved focus position.
        /// </summary>
        public virtual void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            LoadPosition();
        }

        public override Tile GetFocusedTile()
        {
            return null;
        }

        /// <summary>
        /// Hiding the layer also turns off the outside-touch handler.
        /// </summary>
        public override void OnHide()
        {
            FSLogger.DebugC($"{tag}1.OnHide");

            DisableOutsideTouchEvent();
        }

        public override void OnShow(bool withAni = false)
        {
            FSLogger.DebugC($"{tag}1.OnShow, withAni = {(withAni ? 'T' : 'F')}");
        }

        /// <summary>
        /// Returns null when no model is set.
        /// </summary>
        public Tile GetRootTile()
        {
            return vm?.GetRoot();
        }

        /// <summary>
        /// A change of enlarge mode is handled as a full relayout.
        /// </summary>
        internal virtual void OnEnlargeChanged()
        {
            OnRelayout();
        }

        internal virtual void OnHighContrastChanged()
        {
            OnRelayout();
        }

        internal virtual void OnHideAfterAnimation()
        {
            FSLogger.DebugC($"{tag}1.OnHideAfterAnimation");
        }

        /// <summary>
        /// Marks the layer as initial again, so GetInitState reports true until the next
        /// TrySetFocus.
        /// </summary>
        internal virtual void ResetLayerList()
        {
            FSLogger.DebugC($"{tag}1.ResetLayerList");
            isInitState = true;
        }

        /// <summary>
        /// Refreshes style data and then calls SetLayerProperty with the root tile; for a non-null
        /// root that runs UpdateLayerStyleData a second time.
        /// </summary>
        internal virtual void OnRelayout()
        {
            UpdateLayerStyleData();
            SetLayerProperty(vm.GetRoot());
        }

        /// <summary>
        /// Adds a centred dim overlay the size of layerBg on top of the parent; a second true call
        /// is a no-op while the overlay exists, and nothing is created without a parent. Passing
        /// false disposes the overlay and clears the field.
        /// </summary>
        internal virtual void SetDim(bool isDim)
        {
            if (isDim)
            {
                if (dimLayout == null)
                {
                    if (parentLayout != null)
                    {
                        dimLayout = new Layout(LayoutTypes.Normal)
                        {
                            ThemeBackgroundColorChip = "CC_Dim50",
                            UnitSize = layerBg.UnitSize,
                            PositionUsesPivotPoint = true,
                            ParentOrigin = ParentOrigin.Center,
                            PivotPoint = PivotPoint.Center
                        };
                        // The overlay passes neither touch nor gesture events on.
                        dimLayout.DispatchTouchEvents = false;
                        dimLayout.DispatchGestureEvents = false;
                        // Fixed resize policies keep the UnitSize copied from layerBg instead of
                        // letting layout resize the overlay.
                        dimLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                        dimLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                        parentLayout.Add(dimLayout);
                        // Raised so the overlay covers children that were added to the parent
                        // earlier.
                        dimLayout.RaiseToTop();
                        dimLayout.UpdateLayout();
                    }
                }
            }
            else
            {
                EraseUtil.DisposeAndErase(ref dimLayout);
            }
        }

        /// <summary>
        /// Grows layerBg's touch area on all four sides, by the window width horizontally and the
        /// window height vertically, so presses outside the layer reach TouchLayoutTouchEvent.
        /// </summary>
        protected void EnableOutsideTouchEvent()
        {
            if (!touchEnable)
            {
                FSLogger.InfoC("");
                layerBg.TouchEvent += TouchLayoutTouchEvent;
                var outerArea = DisplayMetrics.Instance.UnitToPixel(VPGUIConfig.WINDOW_UNIT_WIDTH);
                var innerArea = DisplayMetrics.Instance.UnitToPixel(VPGUIConfig.WINDOW_UNIT_HEIGHT);
                layerBg.TouchAreaOffset = new Offset(-outerArea, outerArea, innerArea, -innerArea);
                // Gestures on layerBg stop reaching its parent while the handler is active;
                // DisableOutsideTouchEvent turns this back on.
                layerBg.DispatchParentGestureEvents = false;
                touchEnable = true;
            }
        }

        /// <summary>
        /// Reverses EnableOutsideTouchEvent, restoring the default touch area and parent gesture
        /// dispatch and dropping the debounce timer.
        /// </summary>
        protected void DisableOutsideTouchEvent()
        {
            if (touchEnable)
            {
                FSLogger.InfoC("");
                layerBg.TouchEvent -= TouchLayoutTouchEvent;
                layerBg.TouchAreaOffset = new Offset(0, 0, 0, 0);
                layerBg.DispatchParentGestureEvents = true;
                EraseUtil.DisposeAndEraseTimer(ref keyTimer);
                touchEnable = false;
            }
        }

        /// <summary>
        /// Turns a primary-button press into a fed XF86Back key-down unless the 300 ms timer is
        /// running. The tick returns false, so the timer stops after one tick, and each press calls
        /// Start again, which restarts it. For presses at 0, 200 and 400 ms, only the first feeds a
        /// key, because each later press falls within 300 ms of the one before. Every touch is
        /// consumed.
        /// </summary>
        bool TouchLayoutTouchEvent(object source, View.TouchEventArgs e)
        {
            if (e.Touch.GetMouseButton(0) == MouseButton.Primary)
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    FSLogger.InfoC("TouchEvent");
                    if (keyTimer == null)
                    {
                        keyTimer = new Timer(300);
                        keyTimer.Tick += (object keySource, Timer.TickEventArgs keyEvent) =>
                        {
                            return false;
                        };
                    }
                    if (!keyTimer.IsRunning())
                    {
                        Key keyEvents = new Key
                        {
                            State = Key.StateType.Down,
                            KeyPressedName = "XF86Back"
                        };
                        Window.Instance.FeedKey(keyEvents);
                    }
                    keyTimer.Start();
                }
            }
            return true;
        }

        internal int GetLayerCount()
        {
            return layerCount;
        }

        internal bool GetInitState()
        {
            FSLogger.InfoC($"isInitState {(isInitState ? 'T' : 'F')}");
            return isInitState;
        }

        /// <summary>
        /// Only an actual change shows or hides the given tile and every group tile and returns
        /// true; otherwise the group count only updates sectionCount, and a missing model or list
        /// gives -1.
        /// </summary>
        internal virtual bool NotifyVisibilityChange(Tile tile, bool visible)
        {
            var sectionSize = vm?.GetGroupList()?.Count ?? -1;

            if (DisplayedOnScreen != visible)
            {
                DisplayedOnScreen = visible;

                if (DisplayedOnScreen)
                {
                    tile?.InvokeShow();
                }
                else
                {
                    tile?.InvokeHide();
                }
                NotifyVisibilityChangeToSection(DisplayedOnScreen);
                return true;
            }
            else if (sectionCount < sectionSize)
            {
                sectionCount = sectionSize;
            }

            return false;
        }

        /// <summary>
        /// Shows or hides the tile of every group in the model; a null or empty group list does
        /// nothing.
        /// </summary>
        private void NotifyVisibilityChangeToSection(bool isVisible)
        {
            var list = vm?.GetGroupList();
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    FSLogger.DebugC($"{item.Tile?.ID} VisibilityChange : {(isVisible ? 'T' : 'F')}");
                    if (isVisible)
                    {
                        item.Tile?.InvokeShow();
                    }
                    else
                    {
                        item.Tile?.InvokeHide();
                    }
                }
            }
        }

        internal virtual void ReloadView()
        {
        }

        /// <summary>
        /// Reparents layerBg when the new parent Layout differs or the count changed; a parent that
        /// is null or not a Layout detaches it. layerCount is always updated. For the same parent
        /// with the same count, only the count is written again.
        /// </summary>
        internal void UpdateParent(object parent, int count = 0)
        {
            using (new CheckTime("UpdateParent"))
            {
                var pv = parent as Layout;
                if (pv != null && (layerCount != count || parentLayout != pv))
                {
                    FSLogger.DebugC("Updateparent " + count);
                    // A content background layout keeps one child layer, so the previous one is
                    // looked up by name and removed before layerBg takes its place.
                    var contentPage = pv as ContentLayerBackgroundLayout;
                    if (contentPage != null)
                    {
                        try
                        {
                            var child = contentPage.ChildLayout as View;
                            // Skips removal when the current child is already this layer's
                            // background.
                            if (child != null && child != layerBg)
                            {
                                FSLogger.InfoC("Find RemoveChild " + child.Name);

                                // A blank name cannot be searched for, so such a child is left in
                                // place.
                                if (!string.IsNullOrWhiteSpace(child.Name)
                                    && contentPage.FindChildByName(child.Name) is View halfChild)
                                {
                                    contentPage.Remove(halfChild);
                                    FSLogger.InfoC("RemoveChild - END " + halfChild.Name);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed removal is logged and ignored; layerBg is still registered
                            // and attached below.
                            FSLogger.ErrorC("RemoveChild Exception, " + e.Message);
                        }
                        contentPage.ChildLayout = layerBg;
                    }
                    // Detaches layerBg from any earlier parent before it is added to the new one.
                    layerBg.Unparent();
                    parentLayout = pv;
                    parentLayout.Add(layerBg);
                }
                else if (pv == null)
                {
                    layerBg.Unparent();
                    parentLayout = null;
                }
                layerCount = count;
            }
        }

        internal virtual bool HasFocus()
        {
            return false;
        }

        /// <summary>
        /// Returns 0 when no model is set.
        /// </summary>
        internal int GetTotalChildCount()
        {
            return vm?.GetTotalChildCount() ?? 0;
        }

        internal int GetVisibleChildCount(int groupIndex)
        {
            return vm?.GetVisibleChildCount(groupIndex) ?? 0;
        }

        internal virtual string GetLayerType()
        {
            return VPGUIConfig.DEFAULT_LAYER_TYPE;
        }

        /// <summary>
        /// Stops observing first, then hands the disposal to FSEventManager.Send; outside touch is
        /// disabled before layerBg is disposed, because disabling it reads layerBg.
        /// </summary>
        public override void OnDestroy()
        {
            FSLogger.DebugC("OnDestroy");
            Stop(false);

            FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object o) =>
            {
                DisableOutsideTouchEvent();
                EraseUtil.DisposeAndErase(ref dimLayout);
                EraseUtil.DisposeAndEraseTimer(ref keyTimer);
                EraseUtil.DisposeAndEraseLayout(ref layerBg);
            });
        }

        /// <summary>
        /// Sole writer of the stored position; callers that only move focus pass LastFocusOffset
        /// back to keep the current offset.
        /// </summary>
        protected void SetLastFocusIndex(int groupIndex, int itemIndex, int offset)
        {
            FSLogger.InfoC($"{tag}1.SetLastFocusIndex[{groupIndex}x{itemIndex}]");
            LastFocusGroupIndex = groupIndex;
            LastFocusItemIndex = itemIndex;
            LastFocusOffset = offset;
        }

        public virtual void ScrollStarted()
        {
        }

        public virtual void ScrollFinished()
        {
        }

        public override void Start()
        {
            if (vm != null)
            {
                vm.AddObserver(this);
            }
        }

        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
        }

        /// <summary>
        /// keepVM is not used here; the view just stops observing the model.
        /// </summary>
        public override void Stop(bool keepVM)
        {
            if (vm != null)
            {
                vm.RemoveObserver(this);
            }
        }

        /// <summary>
        /// Stores the tile's group and item while keeping the current offset. It tries to focus
        /// only when the window has focus, and otherwise returns true with the position saved for
        /// later. A tile the model cannot place returns false; defaultFocus and withAni are
        /// ignored.
        /// </summary>
        public override bool SetFocus(bool defaultFocus, Tile curr, bool withAni = false)
        {
            var curPos = vm.GetPosition(curr);
            if (curPos != null)
            {
                FSLogger.InfoC($"TrySetFocus Group(Tile focusTile, bool withAnimation) {curPos.Group}, Item {curPos.Item}");
                SetLastFocusIndex(curPos.Group, curPos.Item, LastFocusOffset);

                if (CurrentState.WindowFocused)
                {
                    return TrySetFocus(SetFocusType.AutoFocus);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether or not to display top has Urgent=true among the Top items
        /// </summary>
        /// <returns></returns>
        protected bool GetUrgentLayer()
        {
            // Equivalent to UrgentLayer || Focused || ForcedUrgent. For example, UrgentLayer
            // false, Focused true and ForcedUrgent false gives true; all three false gives false.
            return !((!StyleData.UrgentLayer) && (!Focused)) || ForcedUrgent;
        }

        public override void OnStateChanged(string state, object param1, object param2 = null)
        {
        }

        /// <summary>
        /// Recomputes style data from the root tile and the forced style, then sets IsWebAppRow
        /// only when the layer style contains "webappline". The check is case-sensitive, and the
        /// flag is reset first, so it never stays set from an earlier style.
        /// </summary>
        protected virtual void UpdateLayerStyleData()
        {
            StyleData.Update(vm.GetRoot(), ForcedLayerStyle);
            vm.IsWebAppRow = false;

            // Search for the value of the css style applied
            if (!string.IsNullOrWhiteSpace(StyleData.LayerStyle))
            {
                if (StyleData.LayerStyle.Contains("webappline"))
                {
                    vm.IsWebAppRow = true;
                }
            }

            UpdateBackgroundOffset?.Invoke(layerCount, StyleData.LayerHeight, StyleData.ScrollType, StyleData.ScrollOffset);
            UpdateBackgroundColorChip();
        }

        /// <summary>
        /// Updates background ColorChip.
        /// </summary>
        /// <returns>Returns whether parentLayout and ColorChip are updated.</returns>
        bool UpdateBackgroundColorChip()
        {
            if (parentLayout != null && parentLayout.ThemeBackgroundColorChip != StyleData.BGColorChip)
            {
                parentLayout.ThemeBackgroundColorChip = StyleData.BGColorChip;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The base layer supports neither move mode nor menus, so these requests report false.
        /// </summary>
        public virtual bool TryStartMoveMode(int focusedLayerCount)
        {
            return false;
        }

        public override bool RequestMenu(Tile tile)
        {
            return false;
        }

        public override bool RequestMove(Tile tile, bool timeout = false)
        {
            return false;
        }

        public override bool CancelMoveMode()
        {
            return false;
        }
    }
}
