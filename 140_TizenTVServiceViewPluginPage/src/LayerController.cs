/*
 * Keeps one LayerView for each group tile in a MultiViewModel's group list, keyed by that tile's
 * layer view model. LoadLayer and OnInsertGroup build or update those views inside the
 * BaseBackground's per-index layers, and views whose models leave the list are destroyed.
 * CurrentTileCount and currentLayerTile select the current layer, and focus, move, menu,
 * long-press and media requests are forwarded to it, while ControlLayer fans commands out to every
 * listed layer. SetLayerController must run before any loading or dimming, because those paths use
 * the background directly. Destroy undoes the Vdb listener and repeat-key subscriptions made by
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    using ComponentLayout = Tizen.TV.FLUX.Component.Layout;
    using FluxView = Tizen.TV.FLUX.FluxView;
    using KeyEventArgs = Tizen.TV.FLUX.Component.RepeatKeyManager.RepeatKeyEventArgs;

    /// <summary>
    /// Also receives Vdb value changes through IChangeValue; only the string-keyed "media_control"
    /// notification has any effect.
    /// </summary>
    internal class LayerController : IChangeValue

    {
        /// <summary>
        /// Source of the group list, of each tile's layer view model and of group index lookups.
        /// </summary>
        private MultiViewModel vm;
        private LayerTypeManager layerTypeManager;
        /// <summary>
        /// Live views by model; an entry is added only when the background has a layer for that
        /// index, and every removal goes through DestroyLayer first.
        /// </summary>
        private Dictionary<MultiLayerViewModel, LayerView> layerViewDic = new Dictionary<MultiLayerViewModel, LayerView>();
        /// <summary>
        /// Models in group order from the last LoadLayer, plus any appended by OnInsertGroup;
        /// ControlLayer reaches only views whose models are listed here.
        /// </summary>
        private List<MultiLayerViewModel> layerViewModelList = new List<MultiLayerViewModel>();
        private BaseBackground layerBackground = null;
        /// <summary>
        /// Invoked when the focused layer is moved to another group index, so the page can take
        /// focus back.
        /// </summary>
        public Action FocusToPage {
            get;
            set;    
        }

        /// <summary>
        /// Group index of the current layer; LoadLayer and TrySetFocus clamp it into 0..Count-1 of
        /// the group list.
        /// </summary>
        public int CurrentTileCount { get; set; } = 0;

        /// <summary>
        /// Group tile resolved from CurrentTileCount; null means no current layer, and every
        /// forwarded request then returns false.
        /// </summary>
        private Tile currentLayerTile = null;
        private FLUX.Component.Layout rootLayout = null;
        private BaseScrollView scrollView = null;
        /// <summary>
        /// Remembered horizontal position of the focused item, -1 when none; passed to
        /// LayerView.TrySetFocus.
        /// </summary>
        private int positionX = -1;
        private Description description = new Description();
        /// <summary>
        /// Last dim state set through ControlLayer; newly created layers and the background are
        /// dimmed to match it.
        /// </summary>
        private bool currentDimStatus = false;

        /// <summary>
        /// Set to false when TrySetFocus(SetFocusType) succeeds and to true when focus moves to a
        /// non-AREA type.
        /// </summary>
        public bool CreatedUsingTimer { get; set; } = true;

        /// <summary>
        /// Subscribes to "media_control" changes and repeat-key events; Destroy removes both
        /// subscriptions.
        /// </summary>
        public LayerController(MultiViewModel vm)
        {
            this.vm = vm;
            this.layerTypeManager = new LayerTypeManager();

            Vdb.GetInstance().RegisterListener("media_control", this);
            FLUX.Component.RepeatKeyManager.Instance.RepeatKeyEvent += OnRepeatKeyEvent;
        }

        public BaseBackground GetBackground()
        {
            return layerBackground;
        }

        /// <summary>
        /// Reads layer_type from the tile's UiExtension as a LayerDetail; a null link anywhere in
        /// that chain, or a blank or whitespace value such as "  ", yields
        /// VPGUIConfig.DEFAULT_LAYER_TYPE.
        /// </summary>
        internal string GetLayerType(Tile tile)
        {
            var layerDetail = tile?.CurrentElement?.UiExtension?.ToObject<LayerDetail>();
            if(!string.IsNullOrWhiteSpace(layerDetail?.layer_type))
            {
                return layerDetail?.layer_type;
            }
            else
            {
                return VPGUIConfig.DEFAULT_LAYER_TYPE;
            }
        }

        /// <summary>
        /// Creates or refreshes the view for the group at index tileCount and appends its model to
        /// list; a view whose type no longer matches the tile is destroyed and rebuilt.
        /// </summary>
        private void UpdateLayer(Tile tile, int tileCount, ref List<MultiLayerViewModel> list)
        {
            using (new CheckTime("UpdateLayer"))
            {
                FSLogger.Info($"LoadLayer ID :%s1 Count: %d1", tile.ID, tileCount);

                vm.SetParentTile(tile, null, tileCount);

                var layerViewModel = vm.GetLayerViewModel(tile);
                var layerType = GetLayerType(tile);
                var currentLayer = layerViewDic.GetOrDefault(layerViewModel);
                // The model is appended before any early return, so LoadLayer counts it as in use
                // even when no view ends up created.
                list?.Add(layerViewModel);
                // Example: the stored view is of type "A" but the tile now says "B"; the view is
                // destroyed and its entry removed, leaving currentLayer null so the creation
                // branch below runs.
                if(currentLayer != null && currentLayer.GetLayerType() != layerType)
                {
                    FSLogger.Debug($"currentLayerType:%s1 != layerType:%s2", currentLayer.GetLayerType(), layerType);
                    DestroyLayer(ref currentLayer);
                    layerViewDic.Remove(layerViewModel);
                }

                var layer = layerBackground.GetBackgroundLayer(tileCount);
                var lastBgLayer = layerBackground.GetBackgroundLayer(tileCount - 1);
                if(currentLayer == null)
                {
                    FSLogger.Info($"Layerview == null, CreateLayer[%d1]", tileCount);
                    layerViewModel.SetReturnFocus(ReturnFocus);
                    currentLayer = layerTypeManager.Instance(layerType, layerViewModel, description);
                    // An unknown layer type gives no view; the failure is logged and the model
                    // stays in the caller's list without a view.
                    if(currentLayer == null)
                    {
                        FSLogger.Exception(new Exception("Layerview is null, please check layertype : " + layerType));
                        return;
                    }

                    // Without a background layer for this index, the new view is not stored, so
                    // the next update for this tile tries to create it again.
                    if(layer != null)
                    {
                        // Dictionary.Add throws on a duplicate key, so a model already present is
                        // logged and the method stops instead.
                        if(layerViewDic.ContainsKey(layerViewModel))
                        {
                            FSLogger.Exception(new Exception("Exception " + tile?.ID + ", " + layerViewModel?.GetRoot()?.ID));
                            return;
                        }
                        layerViewDic.Add(layerViewModel, currentLayer);
                        currentLayer.CreateViews(layer);
                        // These three handlers are the ones DestroyLayer unsubscribes; add any new
                        // subscription there as well.
                        currentLayer.ParentUpdateLayout += ScrollViewUpdateLayout;
                        currentLayer.UpdateBackgroundOffset += layerBackground.UpdateBackgroundScrollType;
                        currentLayer.FocusGained += UpdateFocusIndexByTouch;
                        currentLayer.UpdateParent(layer, tileCount);
                        currentLayer.SetDim(currentDimStatus);
                        currentLayer.SetLayerProperty(tile);
                        // Only the first GetSyncRange() groups are synced and bridged; with a sync
                        // range of 2, indices 0 and 1 qualify.
                        currentLayer.SyncRow = tileCount >= 0 && tileCount < vm.GetSyncRange();
                        if(tileCount >= 0 && tileCount < vm.GetSyncRange())
                        {
                            currentLayer.ControlBridge(true);
                        }
                        currentLayer.ResetViews();
                        currentLayer.SwapIn();
                    }
                }
                else
                {
                    // A stored index that differs from tileCount means the group moved; if that
                    // view holds AREA focus in a focused window, focus is handed to the page
                    // before the view is re-parented.
                    var changedLayer = (currentLayer.GetLayerCount() != tileCount);
                    if(changedLayer && CurrentState.IsFocused(FocusType.AREA) && currentLayer.HasFocus() && CurrentState.WindowFocused)
                    {
                        FSLogger.Info($"Set Focus to page. count : %d1",tileCount);
                        FocusToPage?.Invoke();
                    }

                    currentLayer.UpdateParent(layer, tileCount);
                    currentLayer.SetLayerProperty(tile);
                    currentLayer.SyncRow = tileCount >= 0 && tileCount < vm.GetSyncRange();
                    // Views are rebuilt and swapped in only when the group moved and a background
                    // layer exists; otherwise only the parent, properties and sync flag are
                    // refreshed.
                    if(layer != null && changedLayer)
                    {
                        currentLayer.ResetViews();
                        currentLayer.SwapIn();
                    }
                }
            }
        }
        /// <summary>
        /// Touch focus reports a layer index; negative values are ignored and leave the current
        /// layer unchanged.
        /// </summary>
        internal void UpdateFocusIndexByTouch(int index)
        {
            if(0 <= index)
            {
                CurrentTileCount = index;
                currentLayerTile = GetCurrentTile(CurrentTileCount);
            }
        }

        /// <summary>
        /// Searches forward from the current index to the end, then backward toward 0, and stops at
        /// the first layer that accepts auto focus. With 5 groups and current index 2, it tries 2,
        /// 3, 4, 1 and 0. Each try runs MoveFocusLayer and a relayout. On total failure,
        /// CurrentTileCount is left at the last index tried and an UNHANDLED_KEY_ERROR view event
        /// is sent.
        /// </summary>
        private void ReturnFocus()
        {
            var initialLayerCount = CurrentTileCount;
            var groupList = vm.GetGroupList();

            for(var index = initialLayerCount; index < vm.GetGroupList().Count; ++index)
            {
                CurrentTileCount = index;
                if(TrySetFocus(SetFocusType.AutoFocus))
                {
                    FSLogger.Info("Return to %d1 layer", CurrentTileCount);
                    return;
                }
            }

            for(int i = 0; i < initialLayerCount; ++i)
            {
                CurrentTileCount = initialLayerCount - i - 1;

                if(TrySetFocus(SetFocusType.AutoFocus))
                {
                    FSLogger.Info("Return to %d1 layer", CurrentTileCount);
                    return;
                }
            }

            FSLogger.Info("This page is not focusable");
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.UNHANDLED_KEY_ERROR, null);
            return;
        }

        /// <summary>
        /// Must be called before LoadLayer, OnInsertGroup, UpdateLayerBackground or
        /// ControlLayer(SetDim), which dereference layerBackground without a null check.
        /// </summary>
        public void SetLayerController(ComponentLayout rootLayout, BaseScrollView scrollView, BaseBackground layerBackground)
        {
            this.rootLayout = rootLayout;
            this.scrollView = scrollView;
            this.layerBackground = layerBackground;
        }

        /// <summary>
        /// Binds or unbinds the view of the tile's group; a view whose GetLayerCount() is -1 is
        /// skipped.
        /// </summary>
        public void ControlBridge(TileViewModel tile, bool bind)
        {
            if(tile?.Tile != null)
            {
                var layerView = GetLayerView(tile.Tile);
                if(layerView != null && layerView.GetLayerCount() != -1)
                {
                    layerView.ControlBridge(bind);
                }
            }
        }

         /// <summary>
         /// Computes the old list minus the new list in place: every model in newList is removed
         /// from layerViewModelList, and the models left over have their views hidden, their page
         /// view models removed and their views destroyed. Example: old [A, B, C] and new [A, C]
         /// leave B, so B's view is destroyed.
         /// </summary>
         private void RemoveUnusedLayerViewModel(ref List<MultiLayerViewModel> newList)
        {
            for(var index = 0; index < newList.Count; ++index)
            {
                if(layerViewModelList.Contains(newList[index])){
                    layerViewModelList.Remove(newList[index]);
                }
            }

            for(var index = 0; index < layerViewModelList.Count; ++index)
            {
                var currentLayer = layerViewDic.GetOrDefault(layerViewModelList[index]);
                if(currentLayer != null)
                {
                    FSLogger.Info($"RemoveUnusedLayerViewModel %s1", currentLayer.GetRootTile()?.ID);
                    NotifyVisibilityChange(currentLayer, currentLayer.GetRootTile(), false);
                    vm.RemovePageViewModel(currentLayer.GetRootTile());
                    DestroyLayer(ref currentLayer);
                    layerViewDic.Remove(layerViewModelList[index]);
                }
            }
        }

        /// <summary>
        /// Refreshes properties of the group's existing view only; no view is created here.
        /// </summary>
        public void OnUpdateGroup(int groupIndex, TileViewModel tile)
        {
            if(tile?.Tile != null)
            {
                var layerView = GetLayerView(tile?.Tile);
                if(layerView != null && layerView.GetLayerCount() != -1)
                {
                    layerView.SetLayerProperty(tile.Tile);
                }
            }
        }

        /// <summary>
        /// Handles only an append at the end while every earlier group already has a view. Example:
        /// 3 stored views and a group list that now holds 4, with groupIndex 3, is handled. Any
        /// other insert returns false and creates nothing.
        /// </summary>
        public bool OnInsertGroup(int groupIndex, TileViewModel tile)
        {
            using (new CheckTime($"OnInsertGroup G : {groupIndex}, T : {vm.GetGroupList().Count}, ID : {tile.Tile}"))
            {
                if(vm.GetGroupList().Count - 1 == groupIndex && layerViewDic.Count == groupIndex)
                {
                    UpdateLayerBackground();

                    List<MultiLayerViewModel> sampleList = new List<MultiLayerViewModel>();
                    UpdateLayer(tile.Tile, groupIndex, ref sampleList);
                    // UpdateLayer appends before any early return, so sampleList holds exactly one
                    // model here.
                    if(!layerViewModelList.Contains(sampleList[0]))
                    {
                        layerViewModelList.Add(sampleList[0]);
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Does nothing; within this class, a removed group's view is destroyed only by the next
        /// LoadLayer or by DestroyLayerList.
        /// </summary>
        public void OnRemoveGroup(int groupIndex, TileViewModel tile)
        {
        }

        /// <summary>
        /// Tells every listed layer NeedUpdateLayout(false) before the scroll view lays out, and
        /// NeedUpdateLayout(true) after it; only an OffsetScrollView can animate the layout.
        /// </summary>
        public void ScrollViewUpdateLayout(bool withAni = false)
        {
            using (new CheckTime("ScrollView UpdateLayout"))
            {
                ControlLayer(Command.NeedUpdateLayout, new CommandArgs(false));
                if(scrollView as OffsetScrollView is OffsetScrollView otherScrollView)
                {
                    if(withAni)
                    {
                        otherScrollView.GetScrollView().UpdateLayoutWithAnimation();
                    }
                    else
                    {
                        otherScrollView.GetScrollView().UpdateLayout();
                    }
                }
                else
                {
                    scrollView?.GetScrollView().UpdateLayout();
                }
                ControlLayer(Command.NeedUpdateLayout, new CommandArgs(true));
            }
        }

        /// <summary>
        /// Rebuilds the background's per-group layers from the current group list using the stored
        /// dim state.
        /// </summary>
        public void UpdateLayerBackground()
        {
            layerBackground.UpdateLayerBackground(vm.GetGroupList(), currentDimStatus);
        }

        /// <summary>
        /// Reloads all groups in order, after refreshing the background and clamping
        /// CurrentTileCount. Example: 3 groups and CurrentTileCount 5 give 2; an empty list gives
        /// 0. If skip is set and the elapsed FSLogger.CurrentTime exceeds the limit after any
        /// layer, it returns false. In that case unused views are not removed and
        /// layerViewModelList keeps its old contents, while views created in this pass stay in
        /// layerViewDic.
        /// </summary>
        public bool LoadLayer(bool usingInitCount, bool skip = true)
        {
            var startTime = FSLogger.CurrentTime();
            UpdateLayerBackground();

            CurrentTileCount = usingInitCount ? InitialLayerCount() : CurrentTileCount;
            var tileCount = vm.GetGroupList().Count;
            if(0 == tileCount)
            {
                CurrentTileCount = 0;
            }
            else if(CurrentTileCount > tileCount - 1)
            {
                CurrentTileCount = tileCount - 1;
            }
            FSLogger.Info($"LoadLayer focusedLayer : %d1/%d2", CurrentTileCount, tileCount);

            var newList = new List<MultiLayerViewModel>();
            for(int index = 0; index < tileCount; index++)
            {
                var tile = GetCurrentTile(index);
                if(tile != null)
                {
                    UpdateLayer(tile, index, ref newList);
                    if(skip && FSLogger.CurrentTime() - startTime > 5000000L)
                    {
                        FSLogger.Error($"[Skip] duration = %d1", FSLogger.CurrentTime() - startTime);
                        newList.Clear();
                        return false;
                    }
                }
            }

            // Unused views are destroyed first, then the listed models are replaced by this pass's
            // models in group order.
            RemoveUnusedLayerViewModel(ref newList);
            layerViewModelList.Clear();
            for(var index = 0; index < newList.Count; ++index)
            {
                layerViewModelList.Add(newList[index]);
            }
            newList.Clear();
            return true;
        }

        public void FocusedToSideBar()
        {
            positionX = -1;
        }

        /// <summary>
        /// Returns null for an index outside the group list or for a null group entry.
        /// </summary>
        public Tile GetCurrentTile(int count)
        {
            var groupList = vm.GetGroupList();
            if(groupList.Count <= count || count < 0)
            {
                return null;
            }
            return groupList[count]?.Tile ?? null;
        }

        /// <summary>
        /// Forgets the remembered position and resets each stored view's internal list.
        /// </summary>
        public void OnReset()
        {
            FSLogger.Debug($"Reset LayerCount %d1", layerViewModelList.Count);
            positionX = -1;
            foreach (var currentLayer in layerViewDic.Values)
            {
                currentLayer?.ResetLayerList();
            }
        }

        /// <summary>
        /// Asks the current layer's view for its focused tile; null when there is no current layer
        /// or view.
        /// </summary>
        internal Tile GetFocusedTile()
        {
            if (currentLayerTile == null) return null;
            var layerViewModel = vm.GetLayerViewModel(currentLayerTile);
            var layerView = layerViewDic.GetOrDefault(layerViewModel);
            if(layerView != null)
            {
                return layerView.GetFocusedTile();
            }
            return null;
        }

        /// <summary>
        /// SetDim first stores the state, dims the background and relays out, then dims each layer
        /// in the loop below. The relayout re-enters ControlLayer with NeedUpdateLayout only, so
        /// there is no recursion loop. All commands reach only views whose models are in
        /// layerViewModelList.
        /// </summary>
        public void ControlLayer(Command command, CommandArgs commandArgs = null)
        {
            FSLogger.Debug($"%s1, layerViewModelList = %d1", layerViewModelList.Count, FSLogger.GetEnumName(command));

            if(Command.SetDim == command)
            {
                currentDimStatus = (bool)(commandArgs?.param1 ?? false);
                layerBackground.SetDim(currentDimStatus);
                ScrollViewUpdateLayout(false);
            }

            for(int index = 0; index < layerViewModelList.Count; index++)
            {
                var currentLayer = layerViewDic.GetOrDefault(layerViewModelList[index]);
                if(currentLayer != null)
                {
                    switch(command)
                    {
                        case Command.UnSubscribeKeyEvent:
                            break;
                        case Command.OnShow:
                            currentLayer.OnShow();
                            break;
                        case Command.OnHide:
                            using(new CheckTime($"{currentLayer.GetRootTile()?.ID} layer"))
                            {
                                currentLayer.OnHide();
                                NotifyVisibilityChange(currentLayer, currentLayer.GetRootTile(), false);
                            }
                            break;
                        case Command.OnRelayout:
                            currentLayer.OnRelayout();
                            break;
                        case Command.OnReloadLayer:
                            currentLayer.ReloadView();
                            break;
                        case Command.OnHideAfterAnimation:
                            currentLayer.OnHideAfterAnimation();
                            break;
                        case Command.OnEnlargeChanged:
                            currentLayer.OnEnlargeChanged();
                            break;
                        case Command.OnHighContrastChanged:
                            currentLayer.OnHighContrastChanged();
                            break;
                        case Command.CheckVisibility:
                            // A layer counts as visible only when param1 is true and its base
                            // component is on screen under rootLayout; without a rootLayout it is
                            // reported hidden.
                            NotifyVisibilityChange(currentLayer, currentLayer.GetRootTile(), (bool)(commandArgs?.param1 ?? false) && LayerOnScreen(currentLayer.BaseComponent()));
                            break;
                        case Command.Destroy:
                            currentLayer.OnHide();
                            NotifyVisibilityChange(currentLayer, currentLayer.GetRootTile(), false);
                            break;
                        case Command.PaddingChanged:
                            currentLayer.PaddingChanged();
                            break;
                        case Command.SetDim:
                            currentLayer.SetDim((bool)(commandArgs?.param1 ?? false));
                            break;
                        case Command.NeedUpdateLayout:
                            // NeedUpdateLayout with null arguments is skipped; otherwise param1
                            // must hold a bool.
                            if(commandArgs != null){
                               currentLayer.NeedUpdateLayout((bool)commandArgs.param1);
                            }
                            break;
                        case Command.Stop:
                            currentLayer.Stop(false);
                            break;
                        case Command.Start:
                            currentLayer.Start();
                            break;
                        case Command.ScrollStarted:
                            currentLayer.ScrollStarted();
                            break;
                        case Command.ScrollFinished:
                            currentLayer.ScrollFinished();
                            break;
                        // Unbinds only layers that are not displayed on screen, so visible ones
                        // stay bridged.
                        case Command.UnbindingInvisibleLayer:
                            if(!currentLayer.DisplayedOnScreen)
                            {
                                currentLayer.ControlBridge(false);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Records the focused item's X position in the current layer, or -1 when that layer has no
        /// view.
        /// </summary>
        public void SetPrePosition()
        {
            if(currentLayerTile != null)
            {
                positionX = GetLayerView(currentLayerTile)?.GetFocusedItemPositionX() ?? -1;
            }
        }

        /// <summary>
        /// Resets CurrentTileCount to 0 as a side effect and returns it.
        /// </summary>
        public int InitialLayerCount()
        {
            CurrentTileCount = 0;
            return CurrentTileCount;
        }

        private LayerView GetLayerView(Tile tile)
        {
            return layerViewDic.GetOrDefault(vm.GetLayerViewModel(tile));
        }

        /// <summary>
        /// Re-finds the current tile's group index after the list changes; when the tile is missing
        /// it keeps the old index and returns false.
        /// </summary>
        public bool ResetCurrentTileCount()
        {
            if(currentLayerTile == null)
            {
                return false;
            }

            var count  = vm.FindGroupIndex(currentLayerTile);
            CurrentTileCount = count == -1 ? CurrentTileCount : count;
            return count == -1 ? false : true;
        }

        /// <summary>
        /// Checks whether the component is on screen relative to rootLayout; false when either is
        /// null.
        /// </summary>
        private bool LayerOnScreen(FLUX.Component.Component component)
        {
            if(rootLayout != null && component != null)
            {
                return component.IsOnScreen(rootLayout);
            }
            return false;
        }

        /// <summary>
        /// Reloads from index 0 under the time limit, then resets each view's list.
        /// </summary>
        internal void LowMemory()
        {
            LoadLayer(true);
            OnReset();
        }

        /// <summary>
        /// Unsubscribes the handlers added in UpdateLayer, swaps the view out and destroys it;
        /// through ref, the caller's variable is set to null.
        /// </summary>
        private void DestroyLayer(ref LayerView layerView)
        {
            if(layerView != null)
            {
                layerView.ParentUpdateLayout -= ScrollViewUpdateLayout;
                if(layerBackground != null){
                    layerView.UpdateBackgroundOffset -= layerBackground.UpdateBackgroundScrollType;
                }
                layerView.FocusGained -= UpdateFocusIndexByTouch;
                layerView.SwapOut();
                layerView.OnDestroy();
                layerView = null;
            }
        }

        /// <summary>
        /// Clears each model, destroys its view and empties both collections.
        /// </summary>
        public void DestroyLayerList()
        {
            foreach(var currentLayer in layerViewDic)
            {
                currentLayer.Key.Clear();
                var layerView = currentLayer.Value;
                DestroyLayer(ref layerView);
            }
            layerViewDic.Clear();

            for(int index = 0; index < layerViewModelList.Count; index++)
            {
                var currentLayer = layerViewDic.GetOrDefault(layerViewModelList[index]);
                if(currentLayer != null)
                {
                    DestroyLayer(ref currentLayer);
                }
            }
            layerViewModelList.Clear();
        }

        /// <summary>
        /// A repeat DOWN marks a long press; the next UP clears the mark and ends the long press on
        /// the current layer's view only.
        /// </summary>
        private void OnRepeatKeyEvent(object sender, KeyEventArgs repeatKeyEventArgs)
        {
            var keyName = FLUX.Component.RepeatKeyManager.Instance.KeyPressedName;
            switch(repeatKeyEventArgs.EventType)
            {
                case FLUX.Component.RepeatKeyManager.EventType.DOWN:
                    CurrentState.LongPressed = true;
                    break;
                case FLUX.Component.RepeatKeyManager.EventType.UP:
                    if(CurrentState.LongPressed)
                    {
                        CurrentState.LongPressed = false;
                        GetLayerView(currentLayerTile)?.LongPressEnd();
                    }
                    break;
            }
        }

        /// <summary>
        /// Release order: listeners first so no events arrive mid-teardown, then layer types,
        /// views, background and description; the nulled fields cannot be used afterward.
        /// </summary>
        public void Destroy()
        {
            Vdb.GetInstance().UnregisterListener("media_control", this);
            FLUX.Component.RepeatKeyManager.Instance.RepeatKeyEvent -= OnRepeatKeyEvent;

            layerTypeManager?.Destroy();
            layerTypeManager = null;

            DestroyLayerList();

            layerBackground?.Destroy();
            layerBackground = null;

            description.Destroy();
            description = null;
        }

        /// <summary>
        /// Resolves currentLayerTile from CurrentTileCount, optionally reset to 0 first, and relays
        /// out only when a tile exists.
        /// </summary>
        public void MoveFocusLayer(bool usingInitCount = false)
        {
            CurrentTileCount = usingInitCount ? InitialLayerCount() : CurrentTileCount;
            currentLayerTile = GetCurrentTile(CurrentTileCount);
            FSLogger.Info($"layer tile : %s1 count : %d1", currentLayerTile?.ID, CurrentTileCount);

            if(currentLayerTile != null)
            {
                ScrollViewUpdateLayout(false);
            }
        }

        /// <summary>
        /// When the tile is itself found as a group, only the index is set and focusToGroup reports
        /// that the group should take focus. Otherwise the tile's containing group becomes current
        /// and that group's view is asked to focus the tile.
        /// </summary>
        public bool TrySetFocus(Tile focusTile, out bool focusToGroup)
        {
            FSLogger.Debug("focusTile = %s1", focusTile?.ID);
            focusToGroup = false;
            var itemCount = vm.FindGroupIndex(focusTile);
            if(itemCount >= 0)
            {
                CurrentTileCount = itemCount;
                focusToGroup = true;
                return true;
            }

            itemCount = vm.FindTileGroupCount(focusTile);
            if(itemCount >= 0)
            {
                CurrentTileCount = itemCount;
                MoveFocusLayer();
                if(currentLayerTile != null)
                {
                    FSLogger.Debug($"Focused Layer %s1", currentLayerTile.ID);
                    return GetLayerView(currentLayerTile)?.SetFocus(false, focusTile) ?? false;
                }
            }
            return false;
        }

        /// <summary>
        /// Clamps CurrentTileCount: with 0 or 1 groups it becomes 0, and with 3 groups and index 4
        /// it becomes 2. AutoFocus is upgraded to InitFocus while the layer is in its initial
        /// state.
        /// </summary>
        public bool TrySetFocus(SetFocusType focusType = SetFocusType.AutoFocus)
        {
            FSLogger.Info("SetFocusType = %s1", FSLogger.GetEnumName(focusType));
            var groupList = vm.GetGroupList();
            if(groupList.Count <= 1)
            {
                CurrentTileCount = 0;
            }
            else if(groupList.Count <= CurrentTileCount)
            {
                CurrentTileCount = groupList.Count - 1;
            }

            MoveFocusLayer();
            LayerView layerView;
            if(currentLayerTile != null && (layerView = GetLayerView(currentLayerTile)) != null)
            {
                if(focusType == SetFocusType.AutoFocus && layerView.GetInitState())
                {
                    focusType = SetFocusType.InitFocus;
                }
                if(layerView.TrySetFocus(focusType, positionX))
                {
                    CreatedUsingTimer = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks views in dictionary order and skips those with a negative count; the first view
        /// that enters move mode supplies CurrentTileCount, while currentLayerTile is not updated
        /// here.
        /// </summary>
        public bool TrySetFocusMovingTile(int focusedLayerCount)
        {
            LayerView layerView;
            foreach(var currentLayer in layerViewDic)
            {
                if(currentLayer.Value.GetLayerCount() >= 0 && (layerView = currentLayer.Value) != null)
                {
                    if(layerView.TryStartMoveMode(focusedLayerCount))
                    {
                        CurrentTileCount = layerView.GetLayerCount();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Logs the list position only when hiding a tile with a non-empty ID whose layer reports a
        /// change.
        /// </summary>
        private void NotifyVisibilityChange(LayerView layer, Tile tile, bool visible)
        {
            if(layer.NotifyVisibilityChange(tile, visible) && !string.IsNullOrEmpty(tile?.ID) && !visible)
            {
                var position = layer.GetListPosition();
                FSLogger.Debug($"%s1's Position :  Group[%d1] Item[%d2] Offset[%d3]", tile.ID,
                    position.Group, position.Item, position.Offset);
            }
        }

        /// <summary>
        /// Any focus type other than AREA sets CreatedUsingTimer back to true; the transition is
        /// forwarded to the current layer.
        /// </summary>
        public void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            if(newFocus.Type != FocusType.AREA)
            {
                CreatedUsingTimer = true;
            }

            LayerView layerView;
            if(currentLayerTile != null && (layerView = GetLayerView(currentLayerTile)) != null)
            {
                layerView.OnFocusTransition(oldFocus, newFocus, animate);
            }
        }

        /// <summary>
        /// Forwards to the current layer; false when there is no current layer or view.
        /// </summary>
        public bool RequestMove(Tile tile, bool timeout = false)
        {
            FSLogger.Debug("%s1", currentLayerTile?.ID);
            LayerView layerView;
            if(currentLayerTile != null && (layerView = GetLayerView(currentLayerTile)) != null)
            {
                return layerView.RequestMove(tile, timeout);
            }
            return false;
        }

        /// <summary>
        /// Forwards a menu request for the tile to the current layer; false when there is no
        /// current layer or view.
        /// </summary>
        public bool RequestMenu(Tile tile)
        {
            FSLogger.Info("layer tile : %s1", currentLayerTile?.ID);
            LayerView layerView;
            if(currentLayerTile != null && (layerView = GetLayerView(currentLayerTile)) != null)
            {
                return layerView.RequestMenu(tile);
            }
            return false;
        }

        /// <summary>
        /// Cancels move mode in the current layer only; false when there is no current layer or
        /// view.
        /// </summary>
        public bool CancelMoveMode()
        {
            LayerView layerView;
            if(currentLayerTile != null && (layerView = GetLayerView(currentLayerTile)) != null)
            {
                return layerView.CancelMoveMode();
            }
            return false;
        }

        /// <summary>
        /// Typed Vdb keys are ignored; only the string-keyed overload reacts.
        /// </summary>
        public void OnChangeValue(Vdb.StringKey key, String value)
        {
        }

        public void OnChangeValue(Vdb.IntegerKey key, Int32 value)
        {
        }

        /// <summary>
        /// Reacts only to "media_control" values that are string dictionaries with control
        /// "setMedia", by resizing the current layer. compId is only logged, and any other value,
        /// or no current layer, is ignored.
        /// </summary>
        public void OnChangeValue(String key, Object value)
        {
            if("media_control" == key)
            {
                if(currentLayerTile == null)
                {
                    return;
                }
                var layerViewModel = vm.GetLayerViewModel(currentLayerTile);
                var layerView = layerViewDic.GetOrDefault(layerViewModel);
                if(layerView != null)
                {
                    var dictionary = value as Dictionary<String, String>;
                    if(dictionary != null)
                    {
                        dictionary.TryGetValue("compId", out string key1);
                        dictionary.TryGetValue("control", out string key2);
                        FSLogger.Info($"compId: %s1, control: %s2", key1, key2);
                        if(key2 == "setMedia")
                        {
                            layerView.SetMorphingWidth();
                        }
                    }
                }
            }
        }
    }
}
