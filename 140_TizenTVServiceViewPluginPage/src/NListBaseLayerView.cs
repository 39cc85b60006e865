/*
 * Shows a view model's groups and items in an FSNList, with an NListHomeBridge acting as the
 * adapter between the model and the list. CreateLayerView builds the bridge from the model's data
 * and group lists and then applies style data. Model callbacks for insert, update, remove and
 * reset pass each change to the bridge and then call NotifyDataChanged on the list. Focus is
 * tracked through Focused, dummyFocus and the LastFocus indexes: list events switch focus on and
 * off, and TrySetFocus asks the list to focus and then reads back where focus really landed.
 * OnDestroy queues two callbacks, one to unbind and detach the handlers and one to dispose the
 * list and clear the bridge.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Component = Tizen.TV.FLUX.Component.Component;
using static Tizen.TV.FLUX.Component.Extension.NList;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin.Page
{
	public class NListBaseLayerView : LayerView
	{
		// UIConfig
		protected virtual bool ListMotionEnable => false;
		protected virtual bool UpdateItemsByRotation => false;

		protected NListHomeBridge bridge = null;
		protected FSNList baseList = null;
		/// <summary>
		/// Starts with zero scales and zero height; UpdateTileViewAttribute replaces it with values
		/// from the style data.
		/// </summary>
		protected TileViewAttribute tileAttr = new TileViewAttribute(0.0f, 0.0f, 0);
		protected bool LastFocusToFixedArea = false;
		protected bool Visible = false;
		/// <summary>
		/// ScrollFinished passes its event on only when this flag is set, and always clears it, so
		/// a wrapper item receives ScrollFinished only after it received ScrollStarted.
		/// </summary>
		private bool hasFocusBeforeScroll = false;
		/// <summary>
		/// Set by TrySetFocus and cleared on FOCUS_GAIN and SwapOut. If UNFOCUSED arrives while it
		/// is still set and the layer is not Focused, focus was requested but never gained, so it
		/// is handed back through the view model.
		/// </summary>
		private bool dummyFocus = false;

		public NListBaseLayerView(MultiLayerViewModel vm) : base(vm)
		{
			tag = "LayerList_" + Serial;
		}

		internal override bool NotifyVisibilityChange(Tile tile, bool visible)
		{
			// Only when the base accepts the change does the list learn the on-screen state.
			// Becoming visible also rebinds the bridge, which refreshes the list info first.
			if (base.NotifyVisibilityChange(tile, visible))
			{
				baseList.NotifyVisibilityChange(DisplayedOnScreen);
				if (visible)
				{
					ControlBridge(true);
				}
				return true;
			}
			return false;
		}

		protected override void CreateLayerView()
		{
			base.CreateLayerView();

			var dataList = vm.GetDataList();
			var groupList = vm.GetGroupList();

			// The bridge must exist before UpdateLayerStyleData runs, because
			// UpdateTileViewAttribute uses bridge without a null check.
			bridge = new NListHomeBridge(this, dataList, groupList);
			bridge.ShowFocusedItemMenu += BridgeShowFocusedItemMenu;

			UpdateLayerStyleData();
		}

		private void BridgeShowFocusedItemMenu()
		{
			ShowFocusedItemMenu(false);
		}

		protected override void UpdateLayerStyleData()
		{
			base.UpdateLayerStyleData();
			// Update UI
			UpdateTileViewAttribute(StyleData.FocusedScale, StyleData.SelectedScale, StyleData.ContentHeight);
			bridge?.UpdateExpectedSize(StyleData.ExpectedWidth, StyleData.ContentHeight);

			// Per-group titles are refreshed unless the title type is "group". With an empty group
			// list, UpdateTitle sends no notifications.
			if (StyleData.TitleData.Type != "group")
			{
				UpdateTitle();
			}
		}

		private void UpdateTitle()
		{
			var groupList = vm.GetGroupList();
			for (int index = 0; index < groupList.Count; index++)
			{
				bridge.NotifyTitleChanged(index);
			}
		}

		internal override void OnRelayout()
		{
			base.OnRelayout();
			// A relayout resets the bridge from the current model lists and requests a default
			// focus.
			ResetViews(true);
		}

		protected virtual void OnListEvent(object sender, ListEventArgs e)
		{
			FSLogger.DebugC("%s1.OnLinearEvent EventType = %s2", tag, FSLogger.GetEnumName(e.EventType));
			Component component = ((object[])e.data)[1] as Component;

			int fromItemIndex, fromGroupIndex, toItemIndex, toGroupIndex;
			// e.param holds four ints in the order: from group, from item, to group, to item. For
			// example, {0, 2, 1, 0} means focus moved from item 2 of group 0 to item 0 of group 1.
			int[] param = e.param;
			fromGroupIndex = param[0];
			fromItemIndex = param[1];
			toGroupIndex = param[2];
			toItemIndex = param[3];

			switch (e.EventType)
			{
				case ListEventType.FOCUSED:
					// A target of -1 in either index means focus left the items, so this is
					// handled like losing focus.
					if (toGroupIndex != -1 && toItemIndex != -1)
					{
						if (Focused)
						{
							FSLogger.InfoC("%s1.from: %d1, %d2 -> to: %d3, %d4", tag, fromGroupIndex, fromItemIndex, toGroupIndex, toItemIndex);

							// The new index is stored before ListFocusChange reads it back. The
							// parent layout is then raised, and FocusChanged is broadcast with the
							// current FocusState.
							SetLastFocusIndex(toGroupIndex, toItemIndex, LastFocusOffset);
							ListFocusChange(LastFocusGroupIndex, LastFocusItemIndex);

							parentLayout.RaiseToTop();
							ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusChanged, FocusState);
						}
					}
					else
					{
						if (Focused)
						{
							ListFocusLost();
						}
					}
					break;
				case ListEventType.UNFOCUSED:
					if (Focused)
					{
						ListFocusLost();
					}
					else if (dummyFocus)
					{
						// This layer was given focus by TrySetFocus but never received FOCUS_GAIN,
						// so focus is returned through the view model.
						FSLogger.InfoC("Return Focus[%s1]", tag);
						vm.InvokeReturnFocus();
					}
					// The bridge's FirstFocus flag is reset on every UNFOCUSED event, whichever
					// branch ran above.
					ResetFirstFocusOnGroup();
					break;
				case ListEventType.FOCUS_GAIN:
					// ListFocusGained runs only when the layer is not already Focused, so a
					// repeated FOCUS_GAIN does not run LayerFocusGained twice.
					dummyFocus = false;
					if (!Focused)
					{
						ListFocusGained();
					}
					break;
				case ListEventType.EDIT_MODE_EXIT:
					ListEditModeExit();
					break;
				case ListEventType.EVAS_MOUSE_EVENT:
					ModeChangeByMouseTouch();
					break;
			}
		}

		public virtual void ListEditModeExit()
		{
		}

		public override void OnHide()
		{
			base.OnHide();
			if (Focused)
			{
				// byHide is true here, so overrides can tell a hide apart from an ordinary loss of
				// focus.
				ListFocusLost(true);
			}
		}

		public override void ControlBridge(bool bind)
		{
			base.ControlBridge(bind);

			if (bind)
			{
				// List options are set before the list itself is bound.
				UpdateListInfo();
			}

			baseList.ControlBridge(bind);
		}

		private void UpdateListInfo()
		{
			// Push-back is enabled only for the two named subclasses. The local recycler is used
			// only when SyncRow is false.
			baseList.PushBackEnabled(this is AppEditNListLayerView || this is PartialUINListLayerView);
			baseList.UseLocalRecycler(!SyncRow);
		}

		public override void ScrollStarted()
		{
			if (Focused)
			{
				var itemView = baseList.GetLoadedItemView(LastFocusGroupIndex, LastFocusItemIndex) as ViewPluginWrapper;
				if (itemView != null)
				{
					itemView.ScrollEvent("ScrollStarted");
					hasFocusBeforeScroll = true;

				}
			}
			else
			{
				hasFocusBeforeScroll = false;
			}
		}

		public override void ScrollFinished()
		{
			if (Focused && hasFocusBeforeScroll)
			{
				var itemView = baseList.GetLoadedItemView(LastFocusGroupIndex, LastFocusItemIndex) as ViewPluginWrapper;
				if (itemView != null)
				{
					itemView.ScrollEvent("ScrollFinished");
				}
			}
			hasFocusBeforeScroll = false;
		}

		internal virtual void ListFocusLost(bool byHide = false)
		{
			FSLogger.InfoC("");
			// Clears focus on the layer and on the list, then releases the grabbed playback keys.
			Focused = false;
			baseList.Focused = Focused;
			PlayBackKeyManager.GetInstance().UnGrabPlaybackKeyList();
		}

		internal virtual void ListFocusGained()
		{
			FSLogger.InfoC("");
			Focused = true;
			baseList.Focused = Focused;
			LayerFocusGained();
		}

		internal override void ListFocusChange(int groupIndex, int itemIndex)
		{
			// Once any focus change has happened, a later InitFocus in TrySetFocus also resets the
			// list position.
			isInitState = false;
			base.ListFocusChange(groupIndex, itemIndex);
		}

		protected virtual void ResetFirstFocusOnGroup()
		{
			if (bridge != null)
			{
				bridge.FirstFocus = true;
			}
		}

		internal override void ResetLayerList()
		{
			// The init position comes from the model. The list position is reset only while
			// bridged and not focused, so a focused list does not jump.
			ListViewModel.Position initPosition = vm.GetFocusPosition(SetFocusType.InitFocus);
			SetLastFocusIndex(initPosition.Group, initPosition.Item, LastFocusOffset);
			baseList.SetInitFocus(LastFocusGroupIndex, LastFocusItemIndex);
			if (baseList.BindingBridge && !Focused)
			{
				baseList.InitListPosition();
			}

			base.ResetLayerList();
			ResetFirstFocusOnGroup();
			baseList.NotifyDataChanged(true);

			// Extra diagnostic logging runs only for a SettingNListLayerView whose root ID is
			// "s/source".
			if (this is SettingNListLayerView && vm.GetRoot()?.ID == "s/source")
			{
				PrintSourceChild();
			}
		}

		private void PrintSourceChild()
		{
			var groupList = vm.GetGroupList();
			// Logs only when there are more than five groups; a null group list counts as zero.
			if ((groupList?.Count ?? 0) > 5)
			{
				FSLogger.ErrorC("vm.groupCount[%d1] bridge.Count[%d2]", groupList.Count, bridge?.GetGroupCount() ?? 0);
				for (int index = 0; index < groupList.Count; index++)
				{
					FSLogger.ErrorC("child[%d1] %s1", index, groupList[index].Tile?.ID);
				}
			}
		}

		public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
		{
			FSLogger.DebugC("%s1.ResetViews data=%s2", tag, vm.GetDataList().Describe());
			base.ResetViews(needDefaultFocus, defaultFocus);

			var dataList = vm.GetDataList();
			var groupList = vm.GetGroupList();
			// The focused tile is captured before bridge.Reset because indices can shift
			// afterwards. If the list reports -1 for either index, the layer is treated as
			// unfocused.
			var hasFocus = HasFocus();
			TileViewModel focusedTileModel = null;

			if (hasFocus)
			{
				baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
				if (groupIndex != -1 && itemIndex != -1)
				{
					focusedTileModel = bridge.GetDataItem(groupIndex, itemIndex);
				}
				else
				{
					hasFocus = false;
				}
			}

			bridge.Reset(dataList, groupList);

			if (hasFocus)
			{
				// Focus follows the tile to its new position and falls back to the previous
				// indexes when the tile is not found. For example, a focused tile that moved from
				// (0,3) to (1,0) becomes LastFocus (1,0).
				ListViewModel.Position focusedTilePosition = vm.FindChildPosition(focusedTileModel?.Tile);
				SetLastFocusIndex(focusedTilePosition?.Group ?? LastFocusGroupIndex, focusedTilePosition?.Item ?? LastFocusItemIndex, LastFocusOffset);
				TrySetFocus(SetFocusType.AutoFocus);
			}

			baseList.NotifyDataChanged(DisplayedOnScreen);
			FSLogger.InfoC("%s1.ResetViews done hasFocus: %s2, lastFocusGroupIndex %d1 lastFocusItemIndex %d2", tag, hasFocus ? "T" : "F", LastFocusGroupIndex, LastFocusItemIndex);
		}

		public override void NeedUpdateLayout(bool enable)
		{
			FSLogger.DebugC("UpdateLayoutPropagatable = %s1", enable ? "T" : "F");
			base.NeedUpdateLayout(enable);
			baseList.NeedUpdateLayout = enable;
		}

		internal override void SwapOut()
		{
			using (new CheckTime($"{tag}.LayerView SwapOut"))
			{
				base.SwapOut();
				// Focus, including dummy focus, is dropped on both the layer and the list, and the
				// background is detached.
				Focused = false;
				dummyFocus = false;
				baseList.Focused = Focused;
				layerBg.Unparent();
			}
		}

		internal override void SwapIn()
		{
			using (new CheckTime($"{tag}.LayerView SwapIn"))
			{
				base.SwapIn();
			}
		}

		public override ListViewModel.Position GetListPosition()
		{
			return new ListViewModel.Position(LastFocusGroupIndex, LastFocusItemIndex, LastFocusOffset);
		}

		public ListViewModel.Position GetFocusedComponetIndex()
		{
			// Returns (0,0,0) when there is no list. Otherwise it returns the list's focused
			// indexes, which can be -1.
			if (baseList == null)
			{
				return new ListViewModel.Position(0, 0, 0);
			}
			baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
			return new ListViewModel.Position(groupIndex, itemIndex, 0);
		}

		protected override void ItemClick(int groupIndex, int itemIndex)
		{
			var tileView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
			var dataItem = GetTileViewModel(groupIndex, itemIndex);

			// If the item view is not loaded, nothing else runs, not even base.ItemClick.
			if (tileView == null)
			{
				FSLogger.DebugC("%s1.Tile view is null, maybe out of screen!", tag);
			}
			else
			{ // Receive click event in OnSelected
				// A tile view that does not handle OnSelected itself falls back to the view
				// model's click, but only when data exists for that position.
				if (!tileView.OnSelected(dataItem))
				{
					FSLogger.DebugC("%s1.Invoke OnSelected event here %d1 %d2", tag, groupIndex, itemIndex);
					if (dataItem != null)
					{
						vm.OnItemClick(groupIndex, itemIndex);
					}
				}
				else
				{
					FSLogger.DebugC("%s1.Invoke OnSelected event in tileview", tag);
				}
				base.ItemClick(groupIndex, itemIndex);
				// A positive OnSelectLoadingTime asks for an indirect play of the tile; zero or
				// missing data sends nothing.
				int time = dataItem?.CurrentElement?.OnSelectLoadingTime ?? 0;
				if (time > 0)
				{
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.RequestedIndirectPlay, new ViewEventArgs(dataItem.Tile, time));
				}
			}
		}

		public override void OnShow(bool withAni = false)
		{
			base.OnShow(withAni);
			baseList.NotifyDataChanged(true);
		}

		protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
		{
			base.OnInsertTile(groupIndex, itemIndex, tile, isPrecreation);
			FSLogger.DebugC("OnInsertTile tile =%s1 isPrecreation = %s2", tile?.Tile?.ID, isPrecreation ? "true" : " false");
			// An insertion at (0,0) is always treated as precreation.
			if (groupIndex == 0 && itemIndex == 0)
			{
				isPrecreation = true;
			}

			bridge.InsertItem(groupIndex, itemIndex, tile, isPrecreation);
			baseList.NotifyDataChanged(DisplayedOnScreen);
		}

		protected override void OnInsertGroup(int groupIndex, TileViewModel tile)
		{
		}

		protected override void OnRemoveGroup(int groupIndex)
		{
		}

		protected override void OnUpdateGroup(int groupIndex, TileViewModel tile)
		{
			FSLogger.DebugC("UpdateGroup = index(%d1):%s1", groupIndex, tile?.CurrentElement?.Title);
			bridge.UpdateGroup(groupIndex, tile);
		}

		protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
		{
			base.OnUpdateItem(groupIndex, itemIndex, tile);
			FSLogger.DebugC("%s1.Update item groupIndex=%d1 itemIndex=%d2", tag, groupIndex, itemIndex);
			bridge.Update(groupIndex, itemIndex, tile);

			// In edit mode the update goes only to the bridge: no focus repair, no morphing check
			// and no list refresh.
			if (baseList.EditModeEnabled)
			{
			}
			else
			{
				// if focused item is removed or has been changed that index is gone. Should be reset focus.
				if (HasFocus() && LastFocusGroupIndex == groupIndex && LastFocusItemIndex == itemIndex)
				{
					FSLogger.DebugC("SetFocus to lastPosition");
					// If auto focus on the updated position fails, focus is returned through the
					// view model.
					if (!TrySetFocus(SetFocusType.AutoFocus))
					{
						vm.InvokeReturnFocus();
					}
				}

				CheckMorphingCase(tile.Tile);
				baseList.NotifyDataChanged(DisplayedOnScreen);
				FSLogger.DebugC("%s1.Update item done", tag);
			}
		}

		protected override void OnRemoveItem(int groupIndex, int itemIndex)
		{
			base.OnRemoveItem(groupIndex, itemIndex);

			var hasFocus = groupIndex == LastFocusGroupIndex && itemIndex == LastFocusItemIndex;
			FSLogger.DebugC("groupIndex=%d1, itemIndex=%d2, pregroup=%d3, preitem=%d4, focused=%s1", groupIndex, itemIndex, LastFocusGroupIndex, LastFocusItemIndex, hasFocus ? "T" : "F");
			// ListMotionEnable is passed to the bridge's Remove; it is false in this class. The
			// hasFocus value above is only logged.
			bridge.Remove(groupIndex, itemIndex, true, ListMotionEnable);
			baseList.NotifyDataChanged(DisplayedOnScreen);
		}

		internal override bool TrySetFocus(SetFocusType focusType, int preFocusPositionX = -1)
		{
			LastFocusToFixedArea = false;
			// The list position is re-initialised on InitFocus only after some focus change has
			// already happened.
			if (!isInitState && focusType == SetFocusType.InitFocus)
			{
				baseList.InitListPosition();
			}

			base.TrySetFocus(focusType, preFocusPositionX);
			// The base call runs before the empty check, so its work is done even when there are
			// no items; with zero items the method returns false.
			if (vm.GetTotalCount() <= 0)
			{
				return false;
			}

			FSLogger.InfoC("%s1.Group : %d1 Index : %d2 withInitFocus : %s2", tag, LastFocusGroupIndex, LastFocusItemIndex, FSLogger.GetEnumName(focusType));

			// For every focus type except AutoFocus, the target comes from the model; AutoFocus
			// reuses the stored LastFocus indexes.
			if (focusType != SetFocusType.AutoFocus)
			{
				ListViewModel.Position pos = vm.GetFocusPosition(focusType);
				SetLastFocusIndex(pos.Group, pos.Item, LastFocusOffset);
			}

			// Closest-item matching by preFocusPositionX is used only when the style's FocusType
			// is "closest" and this is not an auto focus.
			bool result = baseList.TrySetFocus(LastFocusGroupIndex, LastFocusItemIndex, preFocusPositionX, StyleData.FocusType == "closest" && focusType != SetFocusType.AutoFocus);
			// dummyFocus is set whatever the result, and it stays set until FOCUS_GAIN arrives.
			dummyFocus = true;
			ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusChanged, FocusState);

			// The list may settle on a different item than the one requested, so the actual index
			// is read back and stored.
			baseList.GetCurrentLastFocusIndex(out int currentLastFocusGroup, out int currentLastFocusItem);
			SetLastFocusIndex(currentLastFocusGroup, currentLastFocusItem, LastFocusOffset);

			return result;
		}

		internal override int GetFocusedItemPositionX()
		{
			return baseList.GetFocusedItemPositionX(LastFocusGroupIndex, LastFocusItemIndex);
		}

		internal override bool HasFocus()
		{
			// Requires Focused, shown and window focus, plus a focus area matching the layer type:
			// Browser for types not starting with "system" (including null), QuickSetting for
			// "system", and Transformation for "partial". For example, type "system_x" with focus
			// on Browser gives false.
			return Focused && CurrentState.Shown && CurrentState.WindowFocused &&
				(CurrentState.IsFocused(FocusType.Browser) && !(GetLayerType()?.StartsWith("system") ?? false) ||
				 CurrentState.IsFocused(FocusType.QuickSetting) && (GetLayerType()?.StartsWith("system") ?? false) ||
				 CurrentState.IsFocused(FocusType.Transformation) && (GetLayerType()?.StartsWith("partial") ?? false));
		}

		public override Component BaseComponent()
		{
			return baseList;
		}

		public override void SetMorphingWidth()
		{
			baseList.SetMorphingWidth();
		}

		public override Tile GetFocusedTile()
		{
			if (Focused)
			{
				baseList.GetFocusedItemIndex(out int group, out int item);
				return vm.GetTileViewModel(group, item)?.Tile;
			}
			return null;
		}

		internal TileViewModel GetTileViewModelByComponent(Component component)
		{
			// The component argument is ignored; this always returns the model for the last
			// focused position.
			return vm.GetTileViewModel(LastFocusGroupIndex, LastFocusItemIndex);
		}

		internal TileViewModel GetTileViewModel(int groupIndex, int itemIndex)
		{
			return vm.GetTileViewModel(groupIndex, itemIndex);
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			vm.RemoveObserver(this);

			// Two callbacks are queued in order. The first unbinds the list and removes its
			// handlers; the second disposes the list and releases the bridge.
			FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(o =>
			{
				baseList.ControlBridge(false);
				baseList.DestroyListVisibilityTracker();

				baseList.KeyEvent -= OnKeyEvent;
				baseList.ListEvent -= OnListEvent;
				baseList.ItemClickEvent -= OnItemClickEvent;
			}));

			FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(o =>
			{
				FSLogger.DebugC("Destroy List");
				EraseUtil.DisposeAndEraseComponent(ref baseList);

				if (bridge != null)
				{
					bridge.ShowFocusedItemMenu -= BridgeShowFocusedItemMenu;
					bridge.Clear();
					bridge = null;
				}
			}));
		}

		internal void UpdateTileViewAttribute(float focusedScale, float selectedScale, int itemHeight)
		{ // UIConfig
			// bridge must already exist, because the new attribute is passed to it without a null
			// check.
			tileAttr = new TileViewAttribute(focusedScale, selectedScale, itemHeight);
			bridge.SetTileViewAttribute(tileAttr); // UIConfig
		}

		internal override void ReloadView()
		{
			baseList.NotifyDataChanged(DisplayedOnScreen);
		}

		public virtual bool ShowFocusedItemMenu(bool isMovableMenu)
		{
			return false;
		}

		protected virtual bool ProcessKeyEvent(object source, View.KeyEventArgs e)
		{
			return false;
		}

		protected bool OnKeyEvent(object source, View.KeyEventArgs e)
		{
			// Only key-down events are handled. A device name starting with "Smart" marks a Smart
			// remote; any other device marks IR.
			if (e.Key.State == Key.StateType.Down)
			{
				if (e.Key.DeviceName.StartsWith("Smart"))
				{
					KeyChecker.GetInstance().LastInputRemoteType = RemoteType.Smart;
				}
				else
				{
					KeyChecker.GetInstance().LastInputRemoteType = RemoteType.IR;
				}

				ProcessKeyEvent(source, e);
				// A playback key asks the system popup app to show an "unavailable" alert; a
				// launch failure is only logged.
				if (PlayBackKeyManager.GetInstance().IsPlayBackKey(e.Key.KeyPressedName))
				{
					try
					{
						AppControl appControl = new AppControl();
						appControl.ApplicationId = "org.tizen.alert-syspopup";
						appControl.ExtraData.Add("type", "unavailable");

						AppControl.SendLaunchRequestAsync(appControl, null);
					}
					catch (Exception ee)
					{
						FSLogger.ErrorC("%s1", ee.Message);
					}
				}
				FSLogger.DebugC("Remote type for %s1 is %s2. Key: %s3", e.Key.DeviceName, FSLogger.GetEnumName(KeyChecker.GetInstance().LastInputRemoteType), e.Key.KeyPressedName);
			}
			// Always returns false, whatever the key, so the key event is not marked as handled
			// here.
			return false;
		}

		protected virtual void OnItemClickEvent(object sender, ItemClickEventArgs e)
		{
			FSLogger.DebugC("[%s1].%s2 Group = %d1, item = %d2", tag, e.Type, e.GroupIndex, e.ItemIndex);
			// "Execute" also records mouse input and triggers the mouse mode change; event types
			// other than "Click" and "Execute" are ignored.
			if (e.Type == "Click")
			{
				ItemClick(e.GroupIndex, e.ItemIndex);
			}
			else if (e.Type == "Execute")
			{
				KeyChecker.GetInstance().LastInputRemoteType = RemoteType.Mouse;
				ItemClick(e.GroupIndex, e.ItemIndex);
				ModeChangeByMouseTouch();
			}
		}

		private void ModeChangeByMouseTouch()
		{
			FSLogger.DebugC("ModeChangeByMouseTouch");
			// In QuickSetting focus with Partial mode, partial layers are hidden. In Browser
			// focus, layers are hidden during either setup mode; otherwise the side bar is asked
			// to hide.
			if (FocusState.Type == FocusType.QuickSetting)
			{
				if (CurrentState.CurrentMode == ShowMode.Partial)
				{
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HidePartialLayers, false);
				}
			}
			else if (FocusState.Type == FocusType.Browser)
			{
				if (CurrentState.CurrentMode == ShowMode.OnSetup || CurrentState.CurrentMode == ShowMode.OnExtraSetup)
				{
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideLayers, false);
				}
				else
				{
					ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.AskedDefaultButtonArea, new ViewEventArgs("HideSideBar", null));
				}
			}
		}

		private void CheckMorphingCase(Tile tile)
		{
			var uiExtension = tile?.CurrentElement?.UiExtension;
			// Morphing width is set only when the UI extension's compId equals the tile ID and
			// control is "setMedia"; a missing tile, extension or value returns early.
			if (tile == null || uiExtension == null)
				return;
			string compId = uiExtension["compId"]?.ToString();
			string control = uiExtension["control"]?.ToString();

			if (string.IsNullOrEmpty(compId) || string.IsNullOrEmpty(control))
				return;

			FSLogger.DebugC("compId: %s1, control: %s2", compId, control);
			if (compId == tile.ID && control == "setMedia")
			{
				SetMorphingWidth();
			}
		}
	}
}
