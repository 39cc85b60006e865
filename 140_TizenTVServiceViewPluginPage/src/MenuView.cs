/*
 * Page view with two system layers, a top menu list and a preview list, placed in a
 * PartialBackground that CreateViews builds on the parent layout. Start registers the view as an
 * observer of the view model. OnNotify and OnShow both call LoadPage, which builds the top menu
 * (except in launcher mode) and swaps in the preview list for the tile reported through the
 * "CurrentFocusTile" state. Preview list views are cached per list view model and reused when that
 * tile changes. Up and Down keys move focus between the two layers, and focusedLayer records which
 * layer last accepted focus. CreateViews must run before LoadPage, OnShow or key handling, because
 * they use backgroundView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX;
using Tizen.NUI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class MenuView : PageViewBase
    {
        /// <summary>
        /// Each instance takes the current value of the shared static counter and then increments
        /// it: the first view gets 0 and the next gets 1. The value is used only to build LogTag.
        /// </summary>
        internal readonly int Serial = lastSerial++;
        protected SystemMultiLayerViewModel vm;

        private PartialBackground backgroundView = null;
        protected Layout rootLayout;
        /// <summary>
        /// Preview list views keyed by the list view model they were built for. SwapSystemList
        /// reuses an entry instead of building a new view, and ClearPreviewListData destroys
        /// entries.
        /// </summary>
        private Dictionary<MultiLayerViewModel, LayerView> previewListViewDic = new Dictionary<MultiLayerViewModel, LayerView>();

        // key is below name.
        private const string KEY_UP = "Up";
        private const string KEY_DOWN = "Down";

        private static int lastSerial;
        protected string LogTag;
        /// <summary>
        /// Set by OnShow and cleared by OnHide, so a repeated OnShow without an OnHide in between
        /// does nothing.
        /// </summary>
        private bool onShow = false;

        private LayerView currentPreviewListView = null;
        private LayerView topMenuListView = null;

        /// <summary>
        /// Layer that last accepted focus through TrySetFocus. The value none means no layer has
        /// taken focus since construction or since InitState.
        /// </summary>
        private SystemLayerType focusedLayer = SystemLayerType.none;

        private LayerTypeManager layerTypeManager;

        /// <summary>
        /// True only when SetFocus arrives with no tile while no layer holds focus. The flag is
        /// passed to vm.SetPreviewTile.
        /// </summary>
        private bool usingShowInterval = false;
        /// <summary>
        /// Tile delivered by the "CurrentFocusTile" state change. While it is null,
        /// UpdatePreviewList and therefore LoadPage build no preview list.
        /// </summary>
        private Tile currentFocusedTile = null;

        private readonly string defaultlayerType = "systemlist";

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuView"/> class.
        /// </summary>
        public MenuView(SystemMultiLayerViewModel vm)
        {
            LogTag = string.Format("[Menuview_{0}]", Serial);
            FSLogger.DebugC("%s1.ctor", LogTag);
            this.vm = vm;
            layerTypeManager = new LayerTypeManager();
        }

        public override void OnNotify(PageViewModelEventArgs args)
        {
            FSLogger.DebugC("%s1.OnNotify: %s2 %s3 %s4 %s5",
                LogTag, args.ToString(),
                FSLogger.GetEnumName(args.Type),
                args.Parent?.Tile?.ID, args.Tile?.Tile?.ID);
            // Load, Update and UpdateForHC all rebuild through LoadPage. Every other event type is
            // ignored.
            switch (args.Type)
            {
                case PageEventArgs.PageEventType.Load:
                case PageEventArgs.PageEventType.Update:
                case PageEventArgs.PageEventType.UpdateForHC:
                    LoadPage();
                    break;
                default:
                    break;
            }
        }

        internal void LoadPage()
        {
            // In launcher mode the top menu is neither created nor refreshed; only the preview
            // list is updated.
            if (!IsSystemLauncherMode())
            {
                CreateTopMenuList();
            }
            UpdatePreviewList(false);

            backgroundView.UpdateLayout();
        }

        /// <summary>
        /// Event handler for button(key) event
        /// </summary>
        private bool OnKeyEvent(object sender, View.KeyEventArgs e )
        {
            // Only the key-down of Up or Down is handled here. Other keys and key-up events return
            // false, so they are not consumed.
            if(e.Key.State == Key.StateType.Down)
            {
                FSLogger.DebugC("Key : %s1", e.Key.KeyPressedName);
                switch (e.Key.KeyPressedName)
                {
                    case KEY_UP:
                    case KEY_DOWN:
                        return KeyProcessing(e.Key.KeyPressedName);
                }
            }
            return false;
        }

        private bool KeyProcessing(string key)
        {
            // In launcher mode Up and Down are consumed without moving focus.
            if (IsSystemLauncherMode()) return true;

            // Up from the preview list goes to the top menu, and Down from the top menu goes to
            // the preview list, each using FirstItem focus. Other combinations, including
            // focusedLayer none, move nothing but still consume the key.
            switch (focusedLayer)
            {
                case SystemLayerType.preview:
                    if (key == KEY_UP)
                    {
                        TrySetFocus(SystemLayerType.topmenu, false);
                    }
                    break;
                case SystemLayerType.topmenu:
                    if (key == KEY_DOWN)
                    {
                        TrySetFocus(SystemLayerType.preview, false);
                    }
                    break;
            }

            return true;
        }

        private void CreateTopMenuList()
        {
            // The tile is read before SetTopMenuTile so the else branch can tell whether that call
            // changed it. If it did not change and the view already exists, nothing is done.
            Tile tile = vm.GetTile(SystemLayerType.topmenu);
            vm.SetTopMenuTile();

            if (topMenuListView == null)
            {
                if (vm.GetViewModel(SystemLayerType.topmenu) is MultiLayerViewModel listVm)
                {
                    topMenuListView = layerTypeManager.Instance("systemcommonlist", listVm, null);
                    if (topMenuListView != null)
                    {
                        // A fixed style overrides whatever style the layer data carries.
                        topMenuListView.ForcedLayerStyle = "systemtopmenu";
                        topMenuListView.CreateViews(backgroundView.GetLayout(SystemLayerType.topmenu));
                        topMenuListView.UpdateParent(backgroundView.GetLayout(SystemLayerType.topmenu));
                        topMenuListView.SetLayerProperty(vm.GetViewModel(SystemLayerType.topmenu).GetRoot());
                        topMenuListView.ResetViews(true);
                    }
                }
            }
            else if(tile != vm.GetTile(SystemLayerType.topmenu))
            {
                topMenuListView.UpdateParent(backgroundView.GetLayout(SystemLayerType.topmenu));
                topMenuListView.SetLayerProperty(vm.GetViewModel(SystemLayerType.topmenu).GetRoot());
                topMenuListView.SwapIn();
            }
            return;
        }

        private void CheckVisibility(bool visible)
        {
            // Each list is told about visibility together with the tile its layer currently shows.
            currentPreviewListView?.NotifyVisibilityChange(vm.GetTile(SystemLayerType.preview), visible);
            topMenuListView?.NotifyVisibilityChange(vm.GetTile(SystemLayerType.topmenu), visible);
        }

        private void LauncherItemClicked(int groupIndex, int itemIndex)
        {
            TrySetFocus(SystemLayerType.preview, true);
        }

        private void UpdatePreviewList(bool withTimer = false)
        {
            // Without a tile from the "CurrentFocusTile" state there is nothing to show, so the
            // call returns without touching the current list.
            if (currentFocusedTile == null) return;

            using (new CheckTime($"UpdatePreviewList. withTimer = {withTimer}, focusedTile = {currentFocusedTile?.ID}, showInterval= {usingShowInterval}", "UpdatePreviewList"))
            {
                SwapSystemList();
            }
        }

        private void FocusedToSystem()
        {
            FSLogger.DebugC("%s1.ContentView.FocusedToSystem", LogTag);
        }

        /// <summary>
        /// Replaces the preview list when the tile from the "CurrentFocusTile" state differs from
        /// the view model's preview tile. In that case the old list is reset, hidden, swapped out
        /// and dropped before the new one is swapped in. If the tiles match and a list is already
        /// shown, it returns early. If the tiles match but no list exists yet, it builds one.
        /// </summary>
        private void SwapSystemList()
        {
            var tile = vm.GetTile(SystemLayerType.preview);
            if(currentFocusedTile != null && tile != currentFocusedTile)
            {
                currentPreviewListView?.ResetLayerList();
                currentPreviewListView?.NotifyVisibilityChange(tile, false);
                currentPreviewListView?.SwapOut();
                currentPreviewListView = null;
            }
            else if (currentFocusedTile == null || currentPreviewListView != null)
            {
                currentFocusedTile = tile;
                return;
            }

            // The preview tile is set before the preview view model is fetched. The fetched model
            // is the key for previewListViewDic.
            vm.SetPreviewTile(currentFocusedTile, usingShowInterval);
            if (vm.GetViewModel(SystemLayerType.preview) as MultiLayerViewModel is MultiLayerViewModel listVm)
            {
                currentPreviewListView = previewListViewDic.GetOrDefault(listVm, null);
                if(currentPreviewListView == null)
                {
                    FSLogger.DebugC("Create View");
                    var layerType = GetLayerType(currentFocusedTile);
                    currentPreviewListView = layerTypeManager.Instance(layerType, listVm, null);

                    if (currentPreviewListView != null)
                    {
                        // Only the "systemlist" type is forced to style "systemlist01". A
                        // "systemeditlist" view gets an empty forced style.
                        currentPreviewListView.ForcedLayerStyle = layerType == defaultlayerType ? "systemlist01" : string.Empty;
                        currentPreviewListView.ForcedUrgent = true;
                        previewListViewDic.Add(listVm, currentPreviewListView);

                        currentPreviewListView.CreateViews(backgroundView.GetLayout(SystemLayerType.preview));
                        currentPreviewListView.SyncRow = true;
                        currentPreviewListView.ResetViews(true);

                        backgroundView.GetLayout(SystemLayerType.preview)?.UpdateLayout();
                    }
                }

                // Both a newly built view and a cached one are reset, re-parented, bound to the
                // focused tile and swapped in.
                if (currentPreviewListView != null)
                {
                    currentPreviewListView.ResetLayerList();
                    currentPreviewListView.UpdateParent(backgroundView.GetLayout(SystemLayerType.preview));
                    currentPreviewListView.SetLayerProperty(currentFocusedTile);
                    currentPreviewListView.SwapIn();
                }
            }
            else
            {
                FSLogger.ErrorC("listVM is null");
                return;
            }

            // check visibility
            CheckVisibility(backgroundView.GetBgLayout().IsOnScreen(rootLayout));
        }

        /// <summary>
        /// Returns "systemeditlist" only when the tile's UI extension names exactly that
        /// layer_type. A missing tile, missing extension, blank value or any other value gives
        /// "systemlist": for example "systemlist02" gives "systemlist".
        /// </summary>
        internal string GetLayerType(Tile tile)
        {
            var layerDetail = tile?.CurrentElement?.UiExtension?.ToObject<LayerDetail>();
            if (!string.IsNullOrWhiteSpace(layerDetail?.layer_type))
            {
                if (layerDetail.layer_type == "systemeditlist")
                {
                    return layerDetail.layer_type;
                }
            }
            return defaultlayerType;
        }

        private void ClearPreviewListData(bool withCurrentPage = true)
        {
            FSLogger.InfoC("ClearPreviewList. withCurrentPage = %s1", withCurrentPage ? "T" : "F");
            // With withCurrentPage false and both a current view and a focused tile present, every
            // cached view except the current one is cleared and destroyed. Otherwise every cached
            // view is destroyed and currentPreviewListView is reset to null.
            if (!withCurrentPage && currentPreviewListView != null && currentFocusedTile != null)
            {
                // Keys are collected first and removed after the loop, because removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                List<MultiLayerViewModel> removedItem = new List<MultiLayerViewModel>();
                foreach (var item in previewListViewDic)
                {
                    if(item.Value != currentPreviewListView)
                    {
                        removedItem.Add(item.Key);
                        item.Key.Clear();
                        item.Value.OnDestroy();
                    }
                }
                foreach(var item in removedItem)
                {
                    previewListViewDic.Remove(item);
                }
                removedItem.Clear();

                vm.ClearPreviewModelData(withCurrentPage);
            }
            else
            {
                currentPreviewListView = null;
                foreach (var item in previewListViewDic)
                {
                    item.Key.Clear();
                    item.Value.OnDestroy();
                }
                previewListViewDic.Clear();

                vm.ClearPreviewModelData();
            }
            return;
        }

        public override void CreateViews(object parent)
        {
            // The parent must be a Layout. Otherwise the method returns early and backgroundView
            // stays null.
            rootLayout = parent as Layout;

            if (rootLayout == null)
            {
                FSLogger.ErrorC("parent is null!");
                return;
            }

            // The menu color chip comes from the root tile's UI extension. When that value is
            // blank or missing, it falls back to "CC_BG4100".
            var ext = vm.GetRoot()?.CurrentElement?.UiExtension?.ToObject<PartialBackgroundExtension>();
            if (!string.IsNullOrWhiteSpace(ext?.menu_colorchip))
            {
                VPGUIConfig.MENU_COLORCHIP = ext.menu_colorchip;
            }
            else
            {
                VPGUIConfig.MENU_COLORCHIP = "CC_BG4100";
            }
            backgroundView = new PartialBackground(rootLayout);

            // set key event
            backgroundView.GetBgLayout().KeyEvent += OnKeyEvent;
        }

        public override void OnShow(bool withAni)
        {
            FSLogger.InfoC("%s1.OnShow, withAni = %s2", LogTag, withAni ? "T" : "F");
            if (onShow)
            {
                return;
            }

            onShow = true;
            LoadPage();

            // When the background needs a size update, the angle-change relayout runs before the
            // lists are shown.
            if (backgroundView.NeedToUpdateSize())
            {
                OnAngleChanged();
            }
            // In launcher mode the top menu is hidden instead of shown, which matches LoadPage
            // skipping it.
            if (!IsSystemLauncherMode()) {
                topMenuListView?.OnShow(false);
            } else {
                topMenuListView?.OnHide();
            }
            currentPreviewListView?.OnShow(false);
            backgroundView.OnShow();
            CheckVisibility(backgroundView.GetBgLayout().IsOnScreen(rootLayout));
            // Page loading completion is signalled only after the lists and background are shown
            // and visibility has been reported.
            CurrentState.PageLoadingCompletedInvoke();
        }

        public override void OnHide()
        {
            FSLogger.InfoC("%s1.OnHide currMode:%s2 pauseWshow:%s3", LogTag,
                FSLogger.GetEnumName(CurrentState.CurrentMode), CurrentState.PausedWithShow ? "T" : "F");

            // Even when the view is not shown, DestroyPreviewList still runs, so focus state can
            // be reset.
            if (!onShow)
            {
                DestroyPreviewList();
                return;
            }

            onShow = false;
            currentPreviewListView?.OnHide();
            topMenuListView?.OnHide();
            backgroundView.OnHide();
            CheckVisibility(false);
            DestroyPreviewList();
        }

        private void InitState()
        {
            focusedLayer = SystemLayerType.none;
            topMenuListView?.ResetLayerList();
            foreach(var item in previewListViewDic)
            {
                item.Value.ResetLayerList();
            }
        }

        /// <summary>
        /// In WindowFocused mode, resets focusedLayer and every list's layer list. No view is
        /// destroyed. In every other mode, nothing happens.
        /// </summary>
        private void DestroyPreviewList()
        {
            switch(CurrentState.CurrentMode)
            {
                case ShowMode.WindowFocused:
                    InitState();
                    break;
            }
        }

        public override Tile GetFocusedTile()
        {
            return null;
        }

        internal void ResetView(bool withAnimation)
        {
            FSLogger.DebugC("");
            LoadPage();
        }

        /// <summary>
        /// Performs the OnDestroy action.
        /// </summary>
        public override void OnDestroy()
        {
            FSLogger.DebugC("%s1.OnDestroy", LogTag);
            // The view model is detached first. View teardown, which destroys all cached preview
            // views, the top menu and the background, is passed as a callback to
            // FSEventManager.Send instead of being run inline.
            vm.RemoveViewModel();
            vm.OnDestroy();
            vm.RemoveObserver(this);
            FSEventManager.Send(o =>
            {
                ClearPreviewListData();
                topMenuListView?.OnDestroy();
                topMenuListView = null;

                backgroundView.OnDestroy();
                backgroundView = null;
            });
        }

        public override void Start()
        {
            //attach viewmodel observer
            vm.AddObserver(this);
            // The observer is added before Reset and CreateViewModel, so notifications those calls
            // raise can reach OnNotify.
            vm.Reset();
            vm.CreateViewModel();

        }
        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            FSLogger.DebugC("oldFocus = %s1, newFocus =%s2",
                FSLogger.GetEnumName(oldFocus.Type), FSLogger.GetEnumName(newFocus.Type));

            currentPreviewListView?.OnFocusTransition(oldFocus, newFocus, animate);
        }

        public override bool RequestMenu(Tile tile)
        {
            FSLogger.InfoC("layer tile : %s1", currentPreviewListView?.GetRootTile()?.ID);

            if (currentPreviewListView != null)
            {
                return currentPreviewListView.RequestMenu(tile);
            }
            return false;
        }

        public override bool CancelMoveMode()
        {
            FSLogger.InfoC("layer tile : %s1", currentPreviewListView?.GetRootTile()?.ID);

            if (currentPreviewListView != null)
            {
                return currentPreviewListView.CancelMoveMode();
            }
            return false;
        }

        public override void Stop(bool keepVM)
        {
            //remove viewmodel observer
            vm.RemoveObserver(this);
        }

        /// <summary>
        /// A true defaultFocus selects Default focus, and false selects FirstItem. A given tile is
        /// focused directly in the preview list. A missing list view gives false, and focusedLayer
        /// changes only when focus succeeds.
        /// </summary>
        private bool TrySetFocus(SystemLayerType layerType, bool defaultFocus, Tile tile = null)
        {
            bool ret = false;
            SetFocusType focusType = defaultFocus ? SetFocusType.Default : SetFocusType.FirstItem;
            switch (layerType)
            {
                case SystemLayerType.preview:
                    if(tile != null)
                    {
                        ret = currentPreviewListView?.SetFocus(false, tile) ?? false;
                    }
                    else
                    {
                        ret = currentPreviewListView?.TrySetFocus(focusType) ?? false;
                    }
                    break;
                case SystemLayerType.topmenu:
                    ret = topMenuListView?.TrySetFocus(focusType) ?? false;
                    break;
            }
            if (ret)
            {
                focusedLayer = layerType;
            }
            return ret;
        }

        /// <summary>
        /// A tile with a group index of 0 or more is a group item and gets default focus in the
        /// preview list. Otherwise its group count must fall within the group list: with 3 groups,
        /// 2 focuses the tile and 3 returns false. Both accepted paths return true whatever the
        /// inner focus call returns.
        /// </summary>
        private bool TrySetFocus(Tile focusTile)
        {
            if (focusTile == null)
            {
                FSLogger.DebugC("focusTile = null");
            }
            else
            {
                FSLogger.DebugC("focusTile = %s1", focusTile.ID);
            }

            var tileCount = vm.FindGroupIndex(focusTile);
            FSLogger.DebugC("tileCount = %d1", tileCount);

            // FocusTile is GroupItem or not?
            if (tileCount >= 0)
            {
                FSLogger.DebugC("Tile Count %d1", tileCount);
                TrySetFocus(SystemLayerType.preview, true);
                return true;
            }

            tileCount = vm.FindTileGroupCount(focusTile);
            // find target group to set focus
            var groups = vm.GetGroupList();
            FSLogger.DebugC("tileCount = %d1, groups = %d2", tileCount, groups.Count);

            if (tileCount >= 0 && tileCount < groups.Count)
            {
                TrySetFocus(SystemLayerType.preview, false, focusTile);
                return true;
            }

            return false;
        }

        public override bool SetFocus(bool defaultFocus, Tile curr, bool withAni)
        {
            FSLogger.DebugC("SetFocus");

            // Focus is handled only while the window is focused and the page is shown; otherwise
            // the method returns false.
            if (CurrentState.WindowFocused && CurrentState.Shown)
            {
                Singleton<CoBA.Core.Vdb>.GetInstance().SetCustomKey("vs_hide", true);
                // True only for a first focus without a tile. Later calls with no tile reuse
                // focusedLayer.
                usingShowInterval = curr == null && focusedLayer == SystemLayerType.none;
                if (curr != null)
                {
                    return TrySetFocus(curr);
                }
                else if (focusedLayer == SystemLayerType.none)
                {
                    return TrySetFocus(SystemLayerType.preview, defaultFocus);
                }
                else
                {
                    return TrySetFocus(focusedLayer, defaultFocus);
                }
            }
            return false;
        }

        private void OnAngleChanged()
        {
            // The window size is reset first. The background is updated before and after the lists
            // relayout.
            VPGUIConfig.ResetWindowSize();
            backgroundView.OnAngleChanged();
            OnRelayout();
            backgroundView.OnAngleChanged();
        }

        private void OnRelayout()
        {
            topMenuListView?.OnRelayout();
            foreach(var item in previewListViewDic)
            {
                item.Value.OnRelayout();
            }
        }

        /// <summary>
        /// Event handler function for HomeService or other plugin's event handler
        /// </summary>
        /// <param name="state">Notified event name</param>
        /// <param name="param1">Parameter1</param>
        /// <param name="param2">Parameter2(Optional)</param>
        public override void OnStateChanged(string state, object param1, object param2 = null)
        {
            switch (state)
            {
                case "OnAngleChanged":
                    // Angle changes are applied only when param1 is a UnitSize.
                    if (param1 is UnitSize)
                    {
                        FSLogger.InfoC("OnAngleChanged");
                        OnAngleChanged();
                    }
                    break;
                case "OnHighContrastChanged":
                    OnRelayout();
                    break;
                case "OnEnlargeChanged":
                    OnRelayout();
                    break;
                case "OnPartialChanged":
                    if (param1 is bool state1)
                    {
                        backgroundView.SetTransparent(state1);
                    }
                    break;
                case "InitState":
                    topMenuListView?.ResetLayerList();
                    break;
                case "CurrentFocusTile":
                    // A param1 that is not a Tile becomes null, and the update then does nothing.
                    currentFocusedTile = param1 as Tile;
                    UpdatePreviewList();
                    break;
                default:
                    break;
            }
        }

        private bool IsSystemLauncherMode()
        {
            return CurrentState.CurrentMode == ShowMode.WindowFocusedForLauncher;
        }
    }
}
