/*
 * Presents one horizontal list layer of a multi-layer page: a ListH whose groups and items are fed
 * from the view model through a ListLayerBridge, with TileViews reused via a shared recycler.
 * View-model notifications (insert, update, remove, reset, diff finished) are forwarded to the
 * bridge, and each one then restores the list to the saved focus position held in
 * lastFocusGroupIndex and lastFocusItemIndex. List focus events toggle the Focused flag through
 * ListFocusGained and ListFocusLost, and TrySetFocus, FindFocusIndex and CheckFocusableItem move
 * focus back to the saved or nearest item. The visibility tracker reports entirely visible tiles
 * so dummy tiles get a create request and tiles get show and hide calls. CreateLayerView must run
 * before the style and attribute updates, because they write to the bridge it creates.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// \internal
    /// List base layer
    /// </summary>
    internal class ListBaseLayerView : LayerView
    {
        /// <summary>
        /// Capacity passed to the recycler: up to 12 cached views, across up to 12 tile types.
        /// </summary>
        private const int MAX_NUM_OF_ITEMS = 12;
        private const int MAX_NUM_OF_TYPES = 12;
        /// <summary>
        /// Pool of TileViews shared with the bridge; evicted views are disposed and reused views
        /// are shown again.
        /// </summary>
        private Recycler<TileView> viewRecycler;

        protected ListLayerBridge bridge = null;
        /// <summary>
        /// Nothing in this class assigns it, yet NotifyVisibilityChange, RequestCreate and the
        /// insert, update and remove handlers dereference it without a null check, so it must be
        /// set before those run; only OnDestroy tolerates null.
        /// </summary>
        protected FluxListVisibilityTracker listVisibilityTracker = null;

        /// <summary>
        /// The list component itself; like the tracker it must be assigned before any handler here
        /// runs, since most methods call it directly.
        /// </summary>
        protected ListH baseList = null;

        /// <summary>
        /// Set only by ListFocusGained and cleared by ListFocusLost and SwapOut; it keeps gain and
        /// lost handling to one call per transition.
        /// </summary>
        protected bool Focused = false;
        /// <summary>
        /// One shared instance: UpdateTileViewAttribute mutates it and hands it to the bridge, and
        /// OnRelayout assigns the same object to every loaded wrapper.
        /// </summary>
        protected TileViewAttribute tileAttr = new TileViewAttribute();

        /// <summary>
        /// Subclass hooks: FocusState is sent with each FocusGained view event, ListMotionEnable is
        /// passed to bridge.Remove, and UpdateItemsByRotation selects the full relayout path in
        /// OnRelayout.
        /// </summary>
        protected virtual FocusState FocusState { get => new FocusState(FocusType.Home); }
        protected virtual bool ListMotionEnable { get => false; }
        protected virtual bool UpdateItemsByRotation { get => false; }

        /// <summary>
        /// \internal
        /// Creates the ListBaseLayerView instance
        /// </summary>
        /// <param name="vm"></param>
        public ListBaseLayerView(MultiLayerViewModel vm) : base(vm)
        {
            tag = "LayerList";

            if (null == viewRecycler)
            {
                // A destroyed view has DisposeItem called on it; a view taken back out of the pool
                // is shown again with Show.
                viewRecycler = new Recycler<TileView>(MAX_NUM_OF_ITEMS, MAX_NUM_OF_TYPES);
                viewRecycler.DestroyValue += (string type, TileView view) => view.DisposeItem();
                viewRecycler.ResetValue += (TileView view) => view.Show();
            }
        }

        internal override bool NotifyVisibilityChange(Tile tile, bool visible)
        {
            // Only when the base reports a real change is the tracker updated, with the layer's
            // current isVisible and no delay timer.
            if (base.NotifyVisibilityChange(tile, visible))
            {
                listVisibilityTracker.SetListVisibilityWithoutTimer(isVisible);
                return true;
            }
            return false;
        }

        protected override void CreateLayerView()
        {
            base.CreateLayerView();

            // The bridge starts with empty data and group lists; ResetViews fills it later. The
            // view-model lookup delegate and the recycler are attached before the style data is
            // pushed, because UpdateLayerStyleData ends in bridge.SetTileViewAttribute.
            bridge = new ListLayerBridge(this, new List<List<TileViewModel>>(), new List<TileViewModel>());
            bridge.GetTileViewModelByComponent = GetTileViewModelByComponent;
            bridge.SetViewRecycler(viewRecycler);

            UpdateLayerStyleData();
        }

        protected override void UpdateLayerStyleData()
        {
            base.UpdateLayerStyleData();

            // Copies the style's focused scale, selected scale and content height into tileAttr
            // and passes it on to the bridge.
            UpdateTileViewAttribute(StyleData.FocusedScale, StyleData.SelectedScale, StyleData.ContentHeight);
        }

        internal override void OnEnlargeChanged()
        {
            base.OnEnlargeChanged();

        }

        internal override void OnHighContrastChanged()
        {
            base.OnHighContrastChanged();

        }

        /// <summary>
        /// \internal
        /// tileVisibilityChange detector
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="tileVisible"></param>
        protected void TileVisibilityChanged(Tile tile, int groupIndex, int itemIndex, bool tileVisible)
        {
            // A shown tile that is still a dummy with an ID gets a create request for its ID and
            // parent before InvokeShow; a hidden tile only gets InvokeHide.
            if (tileVisible)
            {
                FSLogger.Debug(tag + ".Tile.Show: " + tile?.ID + " (" + tile?.CurrentElement?.Title + ")");
                if (tile?.ID != null && tile?.Dummy == true)
                {
                    RequestManager.GetInstance().RequestCreate(tile.ID, tile.Parent);
                }
                tile?.InvokeShow();
            }
            else
            {
                FSLogger.Debug(tag + ".Tile.Hide: " + tile?.ID + " (" + tile?.CurrentElement?.Title + ")");
                tile?.InvokeHide();
            }

            // for background scroll animation
            TileView tileView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
            if (tileView != null)
            {
                tileView.EntirelyVisibilityChanged(tileVisible);
            }
        }

        internal override void OnRelayout()
        {
            base.OnRelayout();

            // With rotation updates on, every loaded item that is a ViewPluginWrapper gets the
            // current tileAttr and relays out from its view model, and then both the list and the
            // layer background update layout; otherwise only the list does.
            if (UpdateItemsByRotation)
            {
                for (int group = 0; group < bridge.GetGroupCount(); ++group)
                {
                    for (int item = 0; item < bridge.GetItemCount(group); ++item)
                    {
                        ViewPluginWrapper tileView = baseList.GetLoadedItemView(group, item) as ViewPluginWrapper;
                        if (null != tileView)
                        {
                            TileViewModel tileViewModel = vm.GetTileViewModel(group, item);
                            tileView.Attribute = tileAttr;
                            tileView.OnRelayout(tileViewModel);
                        }
                    }
                }
                baseList.UpdateLayout();
                layerBg.UpdateLayout();

            }
            else
            {
                baseList.UpdateLayout();
            }
        }

        /// <summary>
        /// \internal
        /// List Event Callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnListEvent(object sender, ListBase.ListEventArgs e)
        {

            FSLogger.Debug(string.Format("{0}.OnLinearEvent EventType = {1}", tag, e.EventType));

            // The event carries the target component in data[1] and four indices in param: from
            // group, from item, to group, to item.
            var comp = e.data[1] as Tizen.TV.FLUX.Component.Component;
            int fromGroupIndex = e.param[0];
            int fromItemIndex = e.param[1];
            int toGroupIndex = e.param[2];
            int toItemIndex = e.param[3];

            switch (e.EventType)
            {
                case ListBase.ListEventType.FocusChange:
                    FSLogger.Debug(string.Format("{0}.from: {1}, {2} -> to: {3}, {4}", tag, fromGroupIndex, fromItemIndex, toGroupIndex, toItemIndex));
                    // A target of -1 or a null component means focus left this list, so an
                    // existing focus is dropped; otherwise the new position is saved before
                    // ListFocusChange and the parent layout is raised above its siblings.
                    if ((toGroupIndex != -1) && (toItemIndex != -1) && (comp != null))
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusGained, this.FocusState);
                        if (!Focused)
                        {
                            ListFocusGained();
                        }
                        lastFocusGroupIndex = toGroupIndex;
                        lastFocusItemIndex = toItemIndex;
                        ListFocusChange(lastFocusGroupIndex, lastFocusItemIndex);
                        parentLayout.RaiseToTop();
                    }
                    else
                    {
                        if (Focused)
                        {
                            ListFocusLost();
                        }
                    }
                    break;
                case ListBase.ListEventType.RebindFinished:
                    // After a rebind the bridge is marked for first focus again and any list focus
                    // is released.
                    ResetFirstFocusOnGroup();
                    if (Focused)
                    {
                        ListFocusLost();
                    }
                    break;
                case ListBase.ListEventType.FocusGained:
                    // FocusGained only calls ListFocusGained on the first gain; a later gain while
                    // Focused is already true does nothing.
                    if (!Focused)
                    {
                        ListFocusGained();
                    }
                    break;
            }
        }

        public override void OnHide()
        {
            base.OnHide();
            // Hiding passes byHide=true, so focus is cleared without running the layout animation.
            if (Focused)
            {
                ListFocusLost(true);
            }
        }

        internal virtual void ListFocusLost(bool byHide = false)
        {
            if (byHide == false)
            {
                UpdateLayoutWithAnimation?.Invoke();
            }
            Focused = false;
        }

        internal virtual void ListFocusGained()
        {
            // On gain in Home mode the root tile decides the window hint: the three listed tile
            // IDs set "1" and bind the primary video channel to this window's resource ID,
            // d/menu.category leaves the hint unchanged, and any other tile sets "0".
            UpdateLayoutWithAnimation?.Invoke();
            Focused = true;
            Tile tile = GetRootTile();

            if (tile != null && CurrentState.CurrentMode == ShowMode.Home)
            {
                FSLogger.Info(tile.ID + " is focused");
                if (tile.ID == "s/livetv.row@OnNow" ||
                    tile.ID == "d/dhcategory@TerraCategory_GROUP_ID_ONNOW" ||
                    tile.ID == "d/dhcategory@TerraCategory_GROUP_ID_LIVETV_SETUP")
                {
                    CurrentState.WindowHintTvsState = "1";
                    try
                    {
                        FSLogger.Info(string.Format("Request SetXWindow({0})", TVWindow.GetResourceID(Window.Instance)));
                        // The video control is disposed right after SetXWindow; any exception on
                        // the way is logged and focus gain carries on.
                        using (var videoControl = Broadcast.TVService.TVServiceAPI.Instance().CreateVideoControl(Broadcast.TVService.Types.Profile.VIDEO_CHANNEL_PRIMARY))
                        {
                            videoControl.SetXWindow((uint)TVWindow.GetResourceID(Window.Instance));
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }
                }
                else if (tile.ID != "d/menu.category")
                {
                    CurrentState.WindowHintTvsState = "0";
                }
            }
        }

        internal virtual void ListFocusChange(int groupIndex, int itemIndex)
        {
            // Any real focus change means the layer is no longer in its initial state.
            isInitState = false;
        }

        private void ResetFirstFocusOnGroup()
        {
            bridge.FirstFocus = true;
        }

        internal override void ResetLayerList()
        {
            base.ResetLayerList();

            // The scroll to (0,0) is issued only when the saved position is elsewhere; the
            // recycler is cleared and first focus re-armed in either case.
            if (lastFocusGroupIndex != 0 || lastFocusItemIndex != 0)
            {
                lastFocusGroupIndex = 0;
                lastFocusItemIndex = 0;

                FSLogger.Debug(tag + ".ScrollTo");
                baseList?.ScrollTo(lastFocusGroupIndex, lastFocusItemIndex);
            }

            viewRecycler.Clear();
            ResetFirstFocusOnGroup();
        }

        /// <summary>
        /// \internal
        /// Item Event Callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            FSLogger.Debug(string.Format("{0}.OnItemClickEvent Group = {1}, item = {2}", tag, e.GroupIndex, e.ItemIndex));

            ItemClick(e.GroupIndex, e.ItemIndex);
        }

        /// <summary>
        /// \internal
        /// Return the data corresponding to the ListBase component
        /// </summary>
        /// <param name="component"> ListBase child component </param>
        /// <returns> Component data </returns>
        internal TileViewModel GetTileViewModelByComponent(Tizen.TV.FLUX.Component.Component component)
        {
            // Maps a child component to its group and item indices in the list, then returns the
            // view model at that position; the bridge uses this as its GetTileViewModelByComponent
            // delegate.
            baseList.GetChildIndex(component, out int groupIndex, out int itemIndex);
            return vm.GetTileViewModel(groupIndex, itemIndex);
        }

        internal TileViewModel GetTileViewModel(int groupIndex, int itemIndex)
        {
            return vm.GetTileViewModel(groupIndex, itemIndex);
        }

        public override void OnDestroy()
        {
            // Teardown order: the recycler is emptied and detached from the bridge, the observer
            // is removed, the tracker is set invisible before its handler is removed and it is
            // disposed, list handlers are removed before the list is disposed, and the bridge is
            // cleared and disposed last.
            base.OnDestroy();

            viewRecycler.Clear();
            viewRecycler = null;
            bridge?.SetViewRecycler(null);

            vm.RemoveObserver(this);

            if (listVisibilityTracker != null)
            {
                listVisibilityTracker.SetListVisibilityWithoutTimer(false);
                listVisibilityTracker.ItemVisibilityChanged -= TileVisibilityChanged;
                listVisibilityTracker.Dispose();
                listVisibilityTracker = null;
            }

            baseList.ListEvent -= OnListEvent;
            baseList.ItemClickEvent -= OnItemClickEvent;
            EraseUtil.DisposeAndEraseComponent(ref baseList);

            if (bridge != null)
            {
                bridge.Clear();
                bridge.Dispose();
                bridge = null;
            }
        }

        public override void SetLayerProperty(Tile parentTile)
        {
            FSLogger.Debug(tag + ".SetBackground data=" + TileUtils.Describe(vm.GetDataList()));

            // A null parent tile skips the base call and the style update; only the first log line
            // runs.
            if (parentTile == null)
            {
                return;
            }

            base.SetLayerProperty(parentTile);

            UpdateLayerStyleData();

            FSLogger.Debug(tag + ".SetBackground done");
        }

        internal void UpdateTileViewAttribute(float focusedScale, float selectedScale, int itemHeight)
        {
            // Mutates the shared tileAttr in place, then passes it to the bridge.
            tileAttr.FocusedScale = focusedScale;
            tileAttr.SelectedScale = selectedScale;
            tileAttr.ViewHeight = itemHeight;
            bridge.SetTileViewAttribute(tileAttr);
        }

        public override void OnNotify(PageViewModelEventArgs args)
        {
            FSLogger.Debug(tag + ".OnNotify " + args.ToString());
            base.OnNotify(args);

            switch (args.Type)
            {
                // Only DIFF_FINISHED is forwarded to the bridge; every other event type goes to
                // the base handler alone.
                case PageEventArgs.PageEventType.DIFF_FINISHED:
                    bridge.DiffFinished();
                    break;
                default:
                    break;
            }
        }

        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            FSLogger.Debug(tag + ".ResetViews data=" + TileUtils.Describe(vm.GetDataList()));
            base.ResetViews(needDefaultFocus, defaultFocus);

            IReadOnlyList<IReadOnlyList<TileViewModel>> dataList = vm.GetDataList();
            IReadOnlyList<TileViewModel> groupList = vm.GetGroupList();

            // Fast path: with NotifyAddGroup set, a bridge holding one group fewer than the view
            // model, exactly two groups, and a first group whose tile matches, only group 1 and
            // its items are appended and the full reset is skipped. For example, a bridge with 1
            // group and a view model with 2 gets the second group added in place.
            if (StyleData.NotifyAddGroup && (bridge.GetGroupCount() + 1) == groupList.Count)
            {
                if (groupList.Count == 2)
                {
                    if (bridge.GetGroupItem(0).Tile == groupList[0].Tile)
                    {
                        bridge.AddGroup(1, groupList[1]);
                        for (int i = 0; i < dataList[1].Count; i++)
                        {
                            bridge.InsertItem(1, i, dataList[1][i]);
                        }
                        RequestCreate();

                        FSLogger.Info(tag + ".AddGroup " + groupList[1].Tile?.ID);
                        return;
                    }
                }
            }

            // The data item under focus is captured before the reset so focus can be put back on
            // the same tile, even if that tile moves to another index.
            bool hasFocus = HasFocus();
            FSLogger.Debug(string.Format("hasFocus = {0}", hasFocus));
            TileViewModel viewModel = null;
            if (hasFocus)
            {
                baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                if (groupIndex == -1 || itemIndex == -1)
                {
                    hasFocus = false;
                }
                else
                {
                    viewModel = bridge.GetDataItem(groupIndex, itemIndex);
                }
            }

            // A saved position of (0,0) resets from the start; any other position is passed in
            // with its offset so the list keeps its scroll.
            if (lastFocusGroupIndex == 0 && lastFocusItemIndex == 0)
            {
                bridge.Reset(dataList, groupList);
            }
            else
            {
                bridge.Reset(lastFocusGroupIndex, lastFocusItemIndex, lastFocusOffset, dataList, groupList);
            }

            if (hasFocus)
            {
                // The saved position is moved to wherever the previously focused tile now sits; if
                // the tile is gone, the old indices are kept and TrySetFocus falls back to (0,0)
                // when they are not focusable.
                ListViewModel.Position position = vm.FindChildPosition(viewModel?.Tile);
                FSLogger.Debug(string.Format("SetFocusTo {0} : [{1}]x[{2}]", viewModel?.Tile?.ID, position?.Group, position?.Item));
                if (position != null)
                {
                    lastFocusGroupIndex = position.Group;
                    lastFocusItemIndex = position.Item;
                }

                TrySetFocus(false);
            }

            RequestCreate();
            FSLogger.Info(string.Format("{0}.ResetViews done hasFocus: {1}, lastFocusGroupIndex {2} lastFocusItemIndex {3}", tag, hasFocus, lastFocusGroupIndex, lastFocusItemIndex));
        }


        public override void RequestCreate()
        {
            base.RequestCreate();

            // A null list counts as empty; each entirely visible tile that is a dummy with a
            // non-blank ID gets a create request for it and its parent.
            List<FluxListVisibilityTracker.EntirelyVisibleTiles> visibleList = listVisibilityTracker.GetVisibleTiles();
            for (int i = 0; i < (visibleList?.Count ?? 0); i++)
            {
                if (!string.IsNullOrWhiteSpace(visibleList[i]?.VisibleTiles?.ID) && visibleList[i].VisibleTiles.Dummy)
                {
                    RequestManager.GetInstance().RequestCreate(visibleList[i].VisibleTiles.ID, visibleList[i].VisibleTiles.Parent);
                }
            }
        }

        internal override void SwapOut()
        {
            using (new CheckTime(tag + ".LayerView SwapOut"))
            {
                base.SwapOut();
                // Focus is cleared directly rather than through ListFocusLost, so no layout
                // animation runs, and the background is detached from its parent.
                Focused = false;
                layerBg.Unparent();
            }
        }

        internal override void SwapIn()
        {
            using (new CheckTime(tag + ".LayerView SwapIn"))
            {
                base.SwapIn();
                // When swapped back in, the list scrolls to the saved focus position.
                baseList.ScrollTo(lastFocusGroupIndex, lastFocusItemIndex);
            }
        }

        /// <summary>
        /// Get the last focused list position
        /// </summary>
        /// <returns></returns>
        public override ListViewModel.Position GetListPosition()
        {
            // The offset is read fresh from the list for the saved position, stored, and returned
            // with the indices.
            lastFocusOffset = baseList.GetItemOffset(lastFocusGroupIndex, lastFocusItemIndex);
            return new ListViewModel.Position(lastFocusGroupIndex, lastFocusItemIndex, lastFocusOffset);
        }

        public ListViewModel.Position GetFocusedComponetIndex(Tizen.TV.FLUX.Component.Component component)
        {
            if (component == null)
            {
                return null;
            }

            // The offset is always 0 here; a null component gives null rather than a position.
            baseList.GetChildIndex(component, out int groupIndex, out int itemIndex);
            return new ListViewModel.Position(groupIndex, itemIndex, 0);
        }

        protected virtual void ItemClick(int groupIndex, int itemIndex)
        {
            TileView tileView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
            TileViewModel viewModel = GetTileViewModel(groupIndex, itemIndex);
            // A click on an item with no loaded view is only logged. When OnSelected returns true
            // the view model handles the click; when it returns false the tile view has handled it
            // itself.
            if (tileView == null)
            {
                FSLogger.Debug(tag + ".Tile view is null, maybe out of screen!");
            }
            else if (tileView.OnSelected(viewModel))
            {
                FSLogger.Debug(string.Format("{0}.Invoke OnSelected event here {1} {2}", tag, groupIndex, itemIndex));
                vm.OnItemClick(groupIndex, itemIndex);
            }
            else
            {
                FSLogger.Debug(tag + ".Invoke OnSelected event in tileview");
            }
        }


        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            // After the insert the list scrolls back to the saved focus position, and the tracker
            // rechecks visibility only while the layer is visible.
            bridge.InsertItem(groupIndex, itemIndex, tile);
            baseList.ScrollTo(lastFocusGroupIndex, lastFocusItemIndex);
            if (isVisible)
            {
                listVisibilityTracker.NotifyDataChanged();
            }
        }

        protected override void OnInsertGroup(int groupIndex, TileViewModel tile)
        {
            bridge.InsertGroup(groupIndex, tile);
        }

        protected override void OnRemoveGroup(int groupIndex)
        {
            bridge.RemoveGroup(groupIndex);
        }

        protected override void OnUpdateGroup(int groupIndex, TileViewModel tile)
        {
            FSLogger.Debug(string.Format("UpdateGroup = index({0}):{1}", groupIndex, tile?.CurrentElement?.Title));
            bridge.UpdateGroup(groupIndex, tile);
        }

        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            FSLogger.Debug(string.Format("{0}.Update item groupIndex={1} itemIndex={2}", tag, groupIndex, itemIndex));
            bridge.Update(groupIndex, itemIndex, tile, true);    //Update data.

            if (baseList?.EditModeEnabled == true)
            {
                // We need to avoid calling ScrollTo, TrySetFocus, SetHilightFocus or etc.
                // Because these will end up 'baseList.SetFocusTo', then it will 'Move Focused item to top'.
            }
            else
            {
                // When the updated item is the focused one and the layer holds focus, focus is set
                // on it again, and if that fails the view model is asked to return focus
                // elsewhere; any other update just keeps the list at the saved position.
                if (HasFocus() && lastFocusGroupIndex == groupIndex && lastFocusItemIndex == itemIndex)
                {
                    FSLogger.Debug("SetFocus to lastPosition");
                    if (!TrySetFocus(false))
                    {
                        vm.InvokeReturnFocus();
                    }
                }
                else
                {
                    baseList.ScrollTo(lastFocusGroupIndex, lastFocusItemIndex);
                }

                if (isVisible)
                {
                    listVisibilityTracker.NotifyDataChanged();
                }

                FSLogger.Debug(tag + ".Update item done");
            }
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            // True when the removed item is the one at the saved focus position.
            bool focused = groupIndex == lastFocusGroupIndex && itemIndex == lastFocusItemIndex;
            FSLogger.Debug(string.Format("groupIndex={0}, itemIndex={1}, pregroup={2}, preitem={3}, focused={4}",
                groupIndex, itemIndex, lastFocusGroupIndex, lastFocusItemIndex, focused));

            // Try to set focus first to remove current item properly
            if (HasFocus() & focused)
            {
                FSLogger.Info(string.Format("Try set groupIndex={0}, itemIndex={1}", groupIndex, itemIndex));
                TrySetFocus(false);
            }
            else
            {
                // focus is changed via below steps, because groupindex and itemindex to should be changed to focused label.
                // 1. move to last item in group, which group index is only larger than group focused
                // 2. group is deleted, which group direction is only upper than group focused
                if (groupIndex == lastFocusGroupIndex && itemIndex < lastFocusItemIndex && lastFocusItemIndex > 0)
                {
                    // Removing an earlier item in the focused group shifts the saved item left,
                    // e.g. focus (0,5) and removing (0,2) gives (0,4).
                    lastFocusItemIndex--;
                }
                else if (groupIndex < lastFocusGroupIndex && bridge.GetItemCount(groupIndex) == 1 && lastFocusGroupIndex > 0)
                {
                    // The item count is read before bridge.Remove, so a count of 1 means this
                    // removal empties an earlier group; e.g. focus in group 3 and removing the
                    // only item of group 1 gives group 2.
                    lastFocusGroupIndex--;
                }
            }

            // The removal runs after the saved position is adjusted, so the following ScrollTo
            // uses the corrected indices.
            bridge.Remove(groupIndex, itemIndex, true, ListMotionEnable);
            baseList.ScrollTo(lastFocusGroupIndex, lastFocusItemIndex);
            if (isVisible)
            {
                listVisibilityTracker.NotifyDataChanged();
            }
        }

        internal override bool TrySetFocus(bool withDefaultFocus, int preFocusPositionX = -1)
        {
            base.TrySetFocus(withDefaultFocus, preFocusPositionX);

            // An empty view model returns false before any focus index is touched.
            if (vm.GetTotalCount() <= 0)
            {
                return false;
            }

            FSLogger.Info(string.Format("{0}.Group : {1} Index : {2} withDefaultFocus : {3}", tag, lastFocusGroupIndex, lastFocusItemIndex, withDefaultFocus));
            if (withDefaultFocus)
            {
                // With default focus, the view model's default position replaces the saved one,
                // falling back to (0,0) when it has none.
                ListViewModel.Position position = vm.GetDefaultFocusPosition();
                lastFocusGroupIndex = position?.Group ?? 0;
                lastFocusItemIndex = position?.Item ?? 0;
            }

            // recheck already focused
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            // If the list already has focus on the saved position, nothing is moved and the call
            // succeeds.
            if (groupIndex != -1 && itemIndex != -1 &&
                lastFocusGroupIndex == groupIndex && lastFocusItemIndex == itemIndex)
            {
                FSLogger.Info(tag + ".Already focused to lastPosition");
                return true;
            }

            // With the "closest" focus type and a known previous x position, the saved position is
            // first replaced by the visible item nearest that x.
            if (StyleData.FocusType == "closest" && preFocusPositionX != -1)
            {
                GetfocusedItemIndex(preFocusPositionX);
            }

            // FindFocusIndex may move the saved position to (0,0); false means neither position
            // has a focusable loaded view.
            if (!FindFocusIndex())
            {
                return false;
            }

            baseList.SetFocusTo(lastFocusGroupIndex, lastFocusItemIndex);
            baseList.GetFocusedItemIndex(out groupIndex, out itemIndex);
            FSLogger.Info(string.Format("SetFocus To {0}.Group : {1} Index : {2}", tag, lastFocusGroupIndex, lastFocusItemIndex));
            // SetFocusTo is checked by reading the focus back; a mismatch with the saved position
            // counts as failure.
            if (lastFocusGroupIndex != groupIndex || lastFocusItemIndex != itemIndex)
            {
                FSLogger.Info(string.Format("{0}.can't SetFocus. lastPosition : ({1},{2}), getPosition : ({3},{4})", tag, lastFocusGroupIndex, lastFocusItemIndex, groupIndex, itemIndex));
                return false;
            }

            FSLogger.Debug(tag + ".Done");
            return true;
        }

        private bool FindFocusIndex()
        {
            // Tries the saved position first, then (0,0).
            if (CheckFocusableItem(lastFocusGroupIndex, lastFocusItemIndex))
            {
                return true;
            }

            return CheckFocusableItem(0, 0);
        }

        private bool CheckFocusableItem(int groupIndex, int itemIndex)
        {
            // The saved position is overwritten before the check, so after a failed FindFocusIndex
            // it is left at (0,0).
            lastFocusGroupIndex = groupIndex;
            lastFocusItemIndex = itemIndex;

            // Scrolls first, then looks for a loaded TileView at that position; a null view counts
            // as not focusable.
            baseList.ScrollTo(groupIndex, itemIndex);

            TileView tileView = baseList.GetLoadedItemView(lastFocusGroupIndex, lastFocusItemIndex) as TileView;
            return (tileView != null) && tileView.Focusable;
        }

        /// <summary>
        /// Return the focused item position.
        /// </summary>
        /// <returns>Focused Item Position between 0 and WINDOW_WIDTH</returns>
        internal override int GetFocusedItemPositionX()
        {
            try
            {
                baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                // With no list focus, the saved position is used if it has a loaded view,
                // otherwise (0,0).
                if (groupIndex < 0 || itemIndex < 0)
                {
                    if (lastFocusGroupIndex >= 0 && lastFocusItemIndex >= 0 && baseList.GetLoadedItemView(lastFocusGroupIndex, lastFocusItemIndex) != null)
                    {
                        groupIndex = lastFocusGroupIndex;
                        itemIndex = lastFocusItemIndex;
                    }
                    else
                    {
                        groupIndex = 0;
                        itemIndex = 0;
                    }
                }

                var positionData = baseList.GetItemScreenPosition(groupIndex, itemIndex);
                // Returns 0 for a missing position or one outside 0..WINDOW_WIDTH.
                if (positionData == null || positionData.X < 0 || positionData.X > VPGUIConfig.WINDOW_WIDTH)
                {
                    return 0;
                }
                FSLogger.Debug(string.Format("{0}.position {1} x {2}", tag, positionData.X, positionData.Y));
                FluxView tileView = baseList.GetLoadedItemView(groupIndex, itemIndex);
                if (tileView != null)
                {
                    // Returns the item's horizontal center, e.g. X=300 with UnitSizeWidth=200
                    // gives 400; without a loaded view, the left edge alone.
                    return positionData.X + tileView.UnitSizeWidth / 2;
                }
                return positionData.X;
            }
            catch (Exception e)
            {
                // Use for NUI LAYOUT ERROR
                FSLogger.Error(string.Format("{0}", e));
                return 0;
            }
        }

        // Get UI Selection target by preFocusPosition
        private void GetfocusedItemIndex(int preFocusPositionX)
        {
            // Scans the visible range from first to last visible item; if either end is unknown,
            // the saved position falls back to (0,0).
            baseList.GetFirstVisibleItem(out int firstGroup, out int firstItem, out Tizen.TV.FLUX.Component.Component comp);
            baseList.GetLastVisibleItem(out int lastGroup, out int lastItem, out comp);

            if (firstGroup == -1 || firstItem == -1 || lastGroup == -1 || lastItem == -1)
            {
                FSLogger.Error(string.Format("{0}.fG:{1},fI:{2},lG:{3},lI:{4}", tag, firstGroup, firstItem, lastGroup, lastItem));
                lastFocusGroupIndex = 0; lastFocusItemIndex = 0;
                return;
            }

            int minPositionX = VPGUIConfig.WINDOW_WIDTH;
            for (int group = firstGroup; group <= lastGroup; ++group)
            {
                // Inner groups run from item 0 to their last item; the first and last groups are
                // clipped to the visible range.
                int startItem = (group == firstGroup) ? firstItem : 0;
                int endItem = (group == lastGroup) ? lastItem : bridge.GetItemCount(group) - 1;

                for (int item = startItem; item <= endItem; ++item)
                {
                    var position = baseList.GetItemScreenPosition(group, item);
                    if (position != null)
                    {
                        int divide = 0;
                        FluxView tileView = baseList.GetLoadedItemView(group, item);
                        if (tileView != null)
                        {
                            divide = tileView.UnitSizeWidth / 2;
                        }
                        // Distance from the item's center to the previous x. The scan stops at the
                        // first item whose distance does not shrink, so it assumes centers grow
                        // with index: centers 100, 400, 700 against x=500 give 400, 100, 200, so
                        // the second item is chosen and the loop ends at the third. Items with no
                        // screen position are skipped without ending the scan.
                        int newPositionX = Math.Abs(position.X + divide - preFocusPositionX);
                        if (minPositionX > newPositionX)
                        {
                            minPositionX = newPositionX;
                            lastFocusGroupIndex = group;
                            lastFocusItemIndex = item;
                            continue;
                        }
                        return;
                    }
                }
            }
        }

        internal override bool HasFocus()
        {
            // Besides the Focused flag, the layer must be shown and its window focused, and the
            // focus type must match the layer: Home for layers whose type does not start with
            // "system" (a null type counts as not system), Edit for those that do.
            return Focused && CurrentState.Shown && CurrentState.WindowFocused &&
                   ((CurrentState.IsFocused(FocusType.Home) && GetLayerType()?.StartsWith("system") != true) ||
                    (CurrentState.IsFocused(FocusType.Edit) && GetLayerType()?.StartsWith("system") == true));
        }

        public override Tizen.TV.FLUX.Component.Component BaseComponent()
        {
            return baseList;
        }

        public override void SetMorphingWidth()
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            TileView currenttileView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
            if (currenttileView != null)
            {
                // Only a focused "HomeVideoPreview" tile that is taller than it is wide has its
                // width morphed to DEFAULT_ONNOW_TILE_WIDTH.
                if (currenttileView.TileType == "HomeVideoPreview")
                {
                    FSLogger.Debug(string.Format("{0}, {1}", currenttileView.UnitSizeWidth, currenttileView.UnitSizeHeight));
                    if (currenttileView.UnitSizeWidth < currenttileView.UnitSizeHeight)
                    {
                        baseList.MorphFocusedItemUnitWidth(VPGUIConfig.DEFAULT_ONNOW_TILE_WIDTH);
                    }
                }
            }
        }

        public override Tile GetFocusedTile()
        {
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            // Looks up the view model at the list's focused indices and returns its tile, or null
            // when there is no view model.
            return vm.GetTileViewModel(groupIndex, itemIndex)?.Tile;
        }
    }
}
