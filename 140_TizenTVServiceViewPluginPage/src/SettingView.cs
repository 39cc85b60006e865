/*
 * A settings page that shows a single preview list inside a partial background and rebuilds that
 * list whenever the page model reports layer activation or a page update. CreateViews must run
 * first, because it builds the background that LoadPage, SwapSystemList and the show, hide and
 * angle handlers all use. Start registers the view as an observer of the model. Notifications from
 * the model then drive LoadPage, which chooses the first group's tile as the focused tile.
 * SwapSystemList then either reuses the existing LayerView or destroys and rebuilds it under the
 * background's preview layout.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class SettingView : PageViewBase
    {
        /// <summary>
        /// Shared across all instances, so each new SettingView gets the next serial: the first is
        /// 0 and its LogTag becomes "[SettingView_0]".
        /// </summary>
        private static int lastSerial = 0;
        internal readonly int Serial = lastSerial++;

        protected SystemMultiLayerViewModel vm;
        protected Tizen.TV.FLUX.Component.Layout rootLayout;

        protected string LogTag;

        private LayerView currentPreviewListView;
        private MultiLayerViewModel currentMultiLayerViewModel;

        private LayerTypeManager layerTypeManager;

        /// <summary>
        /// Stays null until CreateViews runs, and OnDestroy sets it back to null inside its
        /// deferred callback.
        /// </summary>
        PartialUIBackground backgroundView = null;

        /// <summary>
        /// Guards OnShow and OnHide so that a repeated show does nothing and a hide without a prior
        /// show only resets the layer list.
        /// </summary>
        bool onShow = false;

        public SettingView(SystemMultiLayerViewModel vm)
        {
            LogTag = string.Format("[SettingView_{0}]", Serial);
            FSLogger.DebugC("{0}.ctor", LogTag);
            this.vm = vm;
            this.layerTypeManager = new LayerTypeManager();
        }

        public override void OnNotify(PageViewModelEventArgs args)
        {
            FSLogger.DebugC("{0}.OnNotify: {1} {2} {3} {4}", LogTag, args.ToString(), FSLogger.GetEnumName(args.Type), args.Parent?.Tile?.ID, args.Tile?.Tile?.ID);

            switch (args.Type)
            {
                // The four activation and update events share one path, and every other event type
                // is ignored.
                case PageEventArgs.PageEventType.LastLayerActivated:
                case PageEventArgs.PageEventType.PageLayerActivated:
                case PageEventArgs.PageEventType.FirstLayerActivated:
                case PageEventArgs.PageEventType.PageUpdated:
                    LoadPage();
                    break;
            }
        }

        internal void LoadPage()
        {
            // The background layout is refreshed after the list is swapped, so it reflects any
            // newly created preview list view.
            UpdatePreviewList(false);

            backgroundView.UpdateLayout();
        }

        bool OnKeyEvent(object sender, View.KeyEventArgs e)
        {
            // Up and Down key-down events are consumed here with true, so they do not propagate
            // further. Every other key, and every key-up, returns false.
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.DebugC("Key : {0}", e.Key.KeyPressedName);
                switch (e.Key.KeyPressedName)
                {
                    case "Up":
                    case "Down":
                        return true;
                }
            }

            return false;
        }

        private void CheckVisibility(bool visible)
        {
            currentPreviewListView?.NotifyVisibilityChange(vm.GetTile(SystemLayerType.preview), visible);
        }

        /// <summary>
        /// Does nothing when the model is missing, has no groups, or its first group has no tile.
        /// Otherwise the first group's tile becomes the focused tile before the swap.
        /// </summary>
        private void UpdatePreviewList(bool withTimer = false)
        {
            var groups = vm?.GetGroupList();

            if (groups != null && groups.Count > 0 && groups[0].Tile != null)
            {

                currentFocusedTile = groups[0].Tile;

                // The CheckTime object is created around the swap and disposed by the using block
                // when the swap finishes.
                using (var ct = new CheckTime("UpdatePreviewList. withTimer = " + withTimer + ", focusedTile = " + currentFocusedTile?.ID))
                {
                    SwapSystemList();
                }
            }
        }

        private void FocusedToSystem()
        {
            FSLogger.DebugC("{0}.ContentView.FocusedToSystem", LogTag);
        }

        /// <summary>
        /// Three cases apply. If the focused tile differs from the model's preview tile, the old
        /// view is hidden and destroyed, and a new one is built. If the two match and a view
        /// already exists, it returns early. If they match but no view exists yet, it falls through
        /// and creates one. For example, on the first load the preview tile is whatever the model
        /// holds, and the focused tile is groups[0]. If these differ, the list is built for
        /// groups[0].
        /// </summary>
        private void SwapSystemList()
        {
            Tile tile = vm.GetTile(SystemLayerType.preview);

            if (currentFocusedTile != null && tile != currentFocusedTile)
            {
                currentPreviewListView?.NotifyVisibilityChange(tile, false);
                currentPreviewListView?.OnDestroy();
                currentPreviewListView = null;
            }
            else if (currentFocusedTile == null || currentPreviewListView != null)
            {
                // In the early-return branch this aligns the focused tile with the model's preview
                // tile, so the next comparison sees them as equal.
                this.currentFocusedTile = tile;
                return;
            }

            // Tells the model which tile to preview before its preview view model is fetched
            // below.
            vm.SetPreviewTile(currentFocusedTile, false);

            var listVM = vm.GetViewModel(SystemLayerType.preview) as MultiLayerViewModel;

            if (listVM != null)
            {
                if (currentPreviewListView == null)
                {
                    FSLogger.DebugC("Create View");

                    LayerView lv = layerTypeManager.Instance("partialuilist", listVM, null);

                    if (lv != null)
                    {
                        // The style and urgency are set before CreateViews, so the views are built
                        // with them.
                        lv.ForcedLayerStyle = "partialuilist01";
                        lv.ForcedUrgent = true;
                        currentMultiLayerViewModel = listVM;

                        currentPreviewListView = lv;

                        currentPreviewListView.CreateViews((backgroundView.GetLayout(SystemLayerType.preview)));

                        currentPreviewListView.SyncRow = true;

                        currentPreviewListView.ResetViews(true);

                        backgroundView.GetLayout(SystemLayerType.preview)?.UpdateLayout();
                    }
                }

                // This also runs for a reused view, so both a new list and a kept list get
                // re-parented, re-bound to the focused tile and swapped in.
                if (currentPreviewListView != null)
                {
                    currentPreviewListView.ResetLayerList();
                    currentPreviewListView.UpdateParent(backgroundView.GetLayout(SystemLayerType.preview), 0);
                    currentPreviewListView.SetLayerProperty(currentFocusedTile);
                    currentPreviewListView.SwapIn();
                }
            }
            else
            {
                FSLogger.ErrorC("listVM is null");
                return;
            }

            // Visibility is reported from whether the background layout is currently on screen
            // within the root layout.
            CheckVisibility(GenericExtension.IsOnScreen(backgroundView.GetBgLayout(), rootLayout));
        }

        /// <summary>
        /// Returns the tile's layer_type only when it is "systemeditlist". A missing or blank
        /// value, or any other value, falls back to defaultlayerType.
        /// </summary>
        internal string GetLayerType(Tile tile)
        {
            var detail = tile?.CurrentElement?.UiExtension?.ToObject<LayerDetail>();

            if (!string.IsNullOrWhiteSpace(detail?.layer_type))
            {
                switch (detail.layer_type)
                {
                    case "systemeditlist":
                        return detail.layer_type;
                }
            }

            return defaultlayerType;
        }

        readonly string defaultlayerType = "partialuilist";

        /// <summary>
        /// With the default true, and also when no view or focused tile exists, this takes the else
        /// branch. That branch drops the view reference without destroying it and clears all
        /// preview data in the model.
        /// </summary>
        private void ClearPreviewListData(bool withCurrentPage = true)
        {
            FSLogger.InfoC("ClearPreviewList. withCurrentPage = {0}", withCurrentPage ? "T" : "F");

            if (!withCurrentPage && currentPreviewListView != null && currentFocusedTile != null)
            {
                currentPreviewListView.OnDestroy();
                currentPreviewListView = null;

                vm.ClearPreviewModelData(withCurrentPage);
            }
            else
            {
                currentPreviewListView = null;

                vm.ClearPreviewModelData();
            }
        }

        Tile currentFocusedTile = null;

        #region ViewPlugin
        public override void CreateViews(object parent)
        {
            // Only a FLUX Layout parent is accepted. For any other parent the method logs and
            // returns before the background is created.
            rootLayout = parent as Tizen.TV.FLUX.Component.Layout;

            if (rootLayout == null)
            {
                FSLogger.ErrorC("parent is null!");
                return;
            }

            // The color chip comes from the root tile's UI extension when it is non-blank.
            // Otherwise the fixed default is used, and either way the value is written to the
            // global VPGUIConfig.
            PartialBackgroundExtension ex = vm?.GetRoot()?.CurrentElement?.UiExtension?.ToObject<PartialBackgroundExtension>();
            if (!string.IsNullOrWhiteSpace(ex?.menu_colorchip))
            {
                VPGUIConfig.MENU_COLORCHIP = ex.menu_colorchip;
            }
            else
            {
                VPGUIConfig.MENU_COLORCHIP = "CC_BG4100";
            }

            backgroundView = new PartialUIBackground(rootLayout);

            // Attaches the Up/Down key filter to the background layout.
            backgroundView.GetBgLayout().KeyEvent += OnKeyEvent;
        }


        public override void OnShow(bool withAni)
        {
            FSLogger.InfoC("{0}.OnShow, withAni = {1}", LogTag, withAni ? "T" : "F");
            if (!onShow)
            {
                onShow = true;

                // The list is loaded before any size update, so OnAngleChanged can relayout a view
                // that exists.
                LoadPage();
                if(backgroundView.NeedToUpdateSize())
                {
                    OnAngleChanged();
                }
                currentPreviewListView?.OnShow(false);

                backgroundView.OnShow();

                CheckVisibility(GenericExtension.IsOnScreen(backgroundView.GetBgLayout(), rootLayout));
                // Page loading is reported complete only on the first show after a hide.
                CurrentState.PageLoadingCompletedInvoke();
            }
        }

        public override void OnHide()
        {
            FSLogger.InfoC("{0}.OnHide currMode:{1} pauseWshow:{2}", LogTag, FSLogger.GetEnumName(CurrentState.CurrentMode), CurrentState.PausedWithShow ? "T" : "F");

            if (!onShow)
            {
                currentPreviewListView?.ResetLayerList();
                return;
            }

            onShow = false;

            currentPreviewListView?.OnHide();

            currentPreviewListView?.ResetLayerList();

            backgroundView.OnHide();

            CheckVisibility(false);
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
        /// The model is torn down immediately. Clearing the preview list and destroying the
        /// background are passed as a callback to FSEventManager.Send.
        /// </summary>
        public override void OnDestroy()
        {
            FSLogger.DebugC("{0}.OnDestroy", LogTag);

            vm.RemoveViewModel();
            vm.OnDestroy();

            vm.RemoveObserver(this);
            FSEventManager.Send(o =>
            {
                ClearPreviewListData();

                backgroundView.OnDestroy();
                backgroundView = null;
            });
        }
        #endregion

        /// <summary>
        /// Registers as an observer before resetting and building the view model, so the resulting
        /// notifications reach OnNotify.
        /// </summary>
        public override void Start()
        {
            vm.AddObserver(this);
            vm.Reset();
            vm.CreateViewModel();
        }

        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            FSLogger.DebugC("oldFocus = {0}, newFocus ={1}", FSLogger.GetEnumName(oldFocus.Type), FSLogger.GetEnumName(newFocus.Type));

            currentPreviewListView?.OnFocusTransition(oldFocus, newFocus, animate);
        }

        public override void Stop(bool keepVM)
        {
            vm.RemoveObserver(this);
        }

        /// <summary>
        /// Only the preview layer type is handled, and any other type returns false. defaultFocus
        /// picks SetFocusType.Default, otherwise SetFocusType.Down. A given tile is focused
        /// directly, and a missing list view yields false.
        /// </summary>
        private bool TrySetFocus(SystemLayerType layerType, bool defaultFocus, Tile tile = null)
        {
            bool ret = false;

            var setFocus = defaultFocus ? SetFocusType.Default : SetFocusType.Down;

            switch (layerType)
            {
                case SystemLayerType.preview:
                    if (tile != null)
                    {
                        ret = currentPreviewListView?.SetFocus(false, tile, false) ?? false;
                    }
                    else
                    {
                        ret = currentPreviewListView?.TrySetFocus(setFocus) ?? false;
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// If the tile is found as a group, default focus goes to the preview list. Otherwise its
        /// group count must fall within [0, number of groups) to focus that tile. For example, with
        /// 3 groups a count of 2 focuses the tile, while a count of 3 returns false. Both success
        /// paths return true whatever the inner focus call returns.
        /// </summary>
        private bool TrySetFocus(Tile focusTile)
        {
            if (focusTile == null)
            {
                FSLogger.DebugC("focusTile = null");
            }
            else
            {
                FSLogger.DebugC("focusTile = {0}", focusTile.ID);
            }


            int tileCount = vm.FindGroupIndex(focusTile);

            FSLogger.DebugC("tileCount = {0}", tileCount);

            if (tileCount >= 0)
            {
                FSLogger.DebugC("Tile Count {0}", tileCount);

                TrySetFocus(SystemLayerType.preview, true);
                return true;
            }
            else
            {
                tileCount = vm.FindTileGroupCount(focusTile);

                IReadOnlyList<TileViewModel> groupList = vm.GetGroupList();
                FSLogger.DebugC("tileCount = {0}, groups = {1}", tileCount, groupList.Count);

                if (tileCount >= 0 && tileCount < groupList.Count)
                {
                    TrySetFocus(SystemLayerType.preview, false, focusTile);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public override bool SetFocus(bool defaultFocus, Tile curr, bool withAni)
        {
            FSLogger.DebugC("SetFocus");
            // Focus is attempted only when the window has focus and the page is shown. In every
            // other case the method returns false.
            if(CurrentState.WindowFocused && CurrentState.Shown)
            {
                Vdb.GetInstance().SetCustomKey("vs_hide", true);

                if(curr != null)
                {
                    return TrySetFocus(curr);
                }
                else
                {
                    return TrySetFocus(SystemLayerType.preview, defaultFocus, null);
                }
            }

            return false;
        }


        /// <summary>
        /// The window size is reset first, so the background and then the list relayout against the
        /// new dimensions.
        /// </summary>
        private void OnAngleChanged()
        {
            VPGUIConfig.ResetWindowSize();

            backgroundView.OnAngleChanged();

            OnRelayout();
        }

        private void OnRelayout()
        {
            currentPreviewListView?.OnRelayout();
        }

        public override void OnStateChanged(string state, object param1, object param2 = null)
        {
            switch (state)
            {
                case "OnAngleChanged":
                    {
                        // The angle change is acted on only when param1 is a UnitSize, and it is
                        // otherwise ignored.
                        if (param1 is UnitSize)
                        {
                            FSLogger.InfoC("OnAngleChanged");
                            OnAngleChanged();
                        }
                    }
                    break;
                case "OnHighContrastChanged":
                    {
                        OnRelayout();
                    }
                    break;
                case "OnEnlargeChanged":
                    {
                        OnRelayout();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
