using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class SettingsList
    {
        /// <summary>
        /// Holds a single entry, so the sub menu shows one item, and OnSubMenuItemClickEvent treats
        /// any click on it as the start of a move.
        /// </summary>
        private readonly string[] subMenuDatas = { "COM_SID_MOVE" };
        /// <summary>
        /// Set while the sub menu was opened by OnRequestMenuEvent; it stops the next Return
        /// key-down from moving focus into the sub menu, and the Return key-up clears it.
        /// </summary>
        private bool IsRequestMenu = false;
        /// <summary>
        /// Set when the sub menu entry starts a move; together with IsMouseClicked it lets a
        /// mouse-driven Return commit the move even if AutoEditModeEnabled is off.
        /// </summary>
        private bool IsMoveItemClicked = false;
        /// <summary>
        /// Set by a mouse click and cleared only in the Return key-down branch that leaves edit
        /// mode; while it is set, key-downs leave CobaExten.remoteType at MOUSE.
        /// </summary>
        private bool IsMouseClicked = false;
        /// <summary>
        /// -1 in both request indices means no tile owns a requested menu; OnListEditEvent ignores
        /// every call in that state.
        /// </summary>
        private int requestMenuGroupIndex = -1;
        private int requestMenuItemIndex = -1;
        /// <summary>
        /// True while a tile's sub menu is in play; it stops long presses from starting a move and
        /// enables the Up/Right handling that refocuses or repositions the sub menu.
        /// </summary>
        private bool listEditMode = false;
        private int from_index = 0;
        /// <summary>
        /// Refers to the editable group's inner list from OnCreate; its Count bounds the editable
        /// range and marks the end-of-list position in the voice guides.
        /// </summary>
        private List<EntityData> DataList = null;
        /// <summary>
        /// Tells the Return key-up that the matching key-down already opened a tile or committed a
        /// move, so it must not open the focused tile again.
        /// </summary>
        private bool IsSubmitEdit = false;
        /// <summary>
        /// Set when a long press (list event or timer tick) has started a move, so that releasing
        /// Return does not also open the tile.
        /// </summary>
        private bool IsLongPressed = false;
        /// <summary>
        /// One-shot timer started on Return key-down; if it fires before key-up, it turns the press
        /// into a move.
        /// </summary>
        private Timer longPressTimer = null;
        /// <summary>
        /// Last tile opened through OnItemClick; OnSettingFocusIn returns focus to its index.
        /// </summary>
        private TileButton selectedButton = null;
        private bool downKeyPressed = false;
        private FluxAnimation selectAnimation = null;
        private SettingsListBridge bridgeGroup = null;
        private ListH settingList = null;

        /// <summary>
        /// Requires list to have an entry at ResourceDef.EditableGroup, because OnCreate indexes
        /// it. The list key handler is attached inside OnCreate, and the remaining handlers are
        /// attached here.
        /// </summary>
        public SettingsList(Layout parent, List<List<EntityData>> list)
        {
            CommLogger.Error(string.Format("Add Bridge List Count: {0}, {1}", list.Count, parent));
            OnCreate(parent, list);

            EventMgr.Instance.AppPauseHandlerEvent += new EventMgr.AppPauseHandler(OnAppPauseEvent);
            EventMgr.Instance.SettingFocusInEvent += new EventMgr.SettingFocusInEventHandler(OnSettingFocusIn);
            EventMgr.Instance.SettingSetFocusEvent += new EventMgr.SettingSetFocusEventHandler(OnSettingSetFocus);
            EventMgr.Instance.RequestMenuEvent += new EventMgr.RequestMenuEventHandler(OnRequestMenuEvent);
            settingList.ItemClickEvent += OnListHItemClickEvent;
            settingList.ListEvent += OnListHListEvent;
            EventMgr.Instance.ListEditEvent += new EventMgr.ListEditEventHandler(OnListEditEvent);
            EventMgr.Instance.MouseClickItemEvent += new EventMgr.MouseClickItemEventHandler(OnMouseClickItemEvnet);
            // Registers OnSubMenuItemClickEvent as the callback for the shared sub menu, which is
            // how choosing the single move entry reaches this list.
            SubMenuUtil.Instance.Initialize(subMenuDatas, OnSubMenuItemClickEvent, 30);
        }

        /// <summary>
        /// Adds the already-built settingList to another layout; OnCreate has already added it to
        /// the constructor's parent.
        /// </summary>
        public void AddTo(Layout parent)
        {
            parent.Add(settingList);
        }

        /// <summary>
        /// Turns a mouse click into an Enter key. The caller has already focused the clicked tile,
        /// so the synthesized key reaches OnListHKeyEvent with that tile focused and runs the
        /// normal Return handling. Any open toast or message box is disposed first.
        /// </summary>
        private void OnMouseClickItemEvnet(int group, int index)
        {
            CommLogger.Error(string.Format("Mouse Click: {0}, {1}", group, index));
            IsMouseClicked = true;
            ToastImagePopupView.Instance.Dispose();
            ToastPopupView.Instance.Dispose();
            CbMessageBox.Instance.Dispose();
            KeyMap.Instance.SendKey(ResourceDef.BtnEnter, true);
        }

        /// <summary>
        /// Applies an edit-mode change only while a requested menu is pending. true makes the tile
        /// at the fixed ListEditGroup/ListEditItemIndex unfocusable and keeps the request indices.
        /// false makes it focusable again and clears them, so later calls are ignored until
        /// OnRequestMenuEvent runs again.
        /// </summary>
        private void OnListEditEvent(bool flag)
        {
            if (requestMenuGroupIndex == -1 || requestMenuItemIndex == -1)
            {
                return;
            }
            listEditMode = flag;

            CommLogger.Error(string.Format("[Focus]: {0}, {1}, {2}, {3}", requestMenuGroupIndex, requestMenuItemIndex, ResourceDef.ListEditGroup, ResourceDef.ListEditItemIndex));

            TileButton item = settingList.GetLoadedItemView(ResourceDef.ListEditGroup, ResourceDef.ListEditItemIndex) as TileButton;
            if (item != null && item != null)
            {
                if (flag == false)
                {
                    CommLogger.Error(string.Format("[Focus]: Focusable! {0}, {1}", item?.ItemData?.entity?.ID, flag));
                    item.Focusable = true;
                    requestMenuGroupIndex = -1;
                    requestMenuItemIndex = -1;
                }
                else
                {
                    CommLogger.Error(string.Format("[Focus]: UnFocusable! {0}, {1}", item?.ItemData?.entity?.ID, flag));
                    item.Focusable = false;
                }
            }
        }

        /// <summary>
        /// "Execute" is a pointer click and "LongPressExecute" a pointer long press; any other type
        /// is only logged.
        /// </summary>
        private void OnListHItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            CommLogger.Error(string.Format("[CLICK]: Type: {0}, Group: {1}, Item: {2}", e.Type, e.GroupIndex, e.ItemIndex));
            if (e.Type == "Execute")
            {
                CommLogger.Error(string.Format("[CLICK]: OnListHItemClickEvent {0}, {1}, MenuShow: {2}", e.GroupIndex, e.ItemIndex, SubMenuUtil.Instance.IsShow));

                // Marks the input as mouse before the synthesized Enter arrives; IsMouseClicked
                // then stops the key handler from overwriting this.
                CobaExten.remoteType = RemoteType.MOUSE;

                // Sub menu clicks are handled only when the sub menu is open and the click is
                // outside ListEditGroup; otherwise the click falls through to the focus-then-Enter
                // path below.
                if (SubMenuUtil.Instance.IsShow && e.GroupIndex != ResourceDef.ListEditGroup)
                {
                    BindItemInfo bindItem = SubMenuUtil.Instance.GetBindItem();
                    CommLogger.Error(string.Format("{0}:{1} {2}:{3}", e.GroupIndex, e.ItemIndex, bindItem?.groupIndex, bindItem?.itemIndex));
                    if (bindItem != null && e.GroupIndex == bindItem.groupIndex && e.ItemIndex == bindItem.itemIndex)
                    {
                        // 点击相同item, 按最外层确认按键, focus to submenu
                        SubMenuUtil.Instance.SetFocus();
                    }
                    else 
                    {
                        // 点击不同的item, 设置Focus到对应的item, 考虑相关按钮的红点问题
                        EventMgr.Instance.OnSettingSetFocusEventHandler(e.GroupIndex, e.ItemIndex);
                        // The sub menu is rebound to the newly clicked tile and redrawn above it,
                        // and the exit countdown restarts so the open menu does not time out at
                        // once.
                        TileButton item = settingList.GetLoadedItemView(e.GroupIndex, e.ItemIndex) as TileButton;
                        if (item != null && item != null)
                        {
                            PopupSubMenuByView(e.GroupIndex, e.ItemIndex, item);
                            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                        }
                    }
                }
                else
                {
                    // Focus must move before the mouse event fires, because the Enter key it
                    // produces acts on whatever KeyEventProcesser reads as focused.
                    EventMgr.Instance.OnSettingSetFocusEventHandler(e.GroupIndex, e.ItemIndex);
                    EventMgr.Instance.OnMouseClickItemEvent(e.GroupIndex, e.ItemIndex);
                }
            }
            else if (e.Type == "LongPressExecute")
            {
                CommLogger.Error(string.Format("[CLICK]: OnListHItemClickEvent {0}, {1}", e.GroupIndex, e.ItemIndex));

                // A long press during list edit mode is ignored, so a sub menu that is already
                // open is not replaced by a move.
                if (!listEditMode)
                {
                    if (settingList == null)
                    {
                        return;
                    }
                    IsLongPressed = true;
                    CommLogger.Error(string.Format("Edit DataList Count: {0}", DataList.Count));
                    // Opens the whole editable group for moving; with 5 entries in DataList the
                    // range is 0..4.
                    settingList.SetEditableRange(ResourceDef.EditableGroup, 0, DataList.Count - 1);
                    TileButton item = settingList.GetLoadedItemView(e.GroupIndex, e.ItemIndex) as TileButton;
                    if (item != null && item != null)
                    {
                        from_index = e.ItemIndex;
                        CommLogger.Error(string.Format("Popup Menu: {0}, {1}, {2}", e.ItemIndex, from_index, item?.ItemData?.entity?.ID));
                        // Turning on AutoEditModeEnabled starts the move; after that, Left/Right
                        // announce positions and Return or an exit key ends it.
                        settingList.AutoEditModeEnabled = true;
                        ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                        PlayMoveItemVoiceGuide(item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps an open but unfocused sub menu attached to its tile while the list scrolls.
        /// </summary>
        private void OnListHListEvent(object sender, ListBase.ListEventArgs e)
        {
            ListH eventSender = sender as ListH;
            if (eventSender != null)
            {
                CommLogger.Error(string.Format("------ {0}, {1}", SubMenuUtil.Instance.IsMenuFocused, SubMenuUtil.Instance.IsShow));
                if (e.EventType == ListBase.ListEventType.ContentsScrolled)
                {
                    if (!SubMenuUtil.Instance.IsMenuFocused && SubMenuUtil.Instance.IsShow)
                    {
                        // For this event type, param[2] and param[3] carry the group and item, and
                        // data must be an object array whose second element is the TileButton,
                        // because the cast below is not checked.
                        int groupIdx = e.param[2];
                        int itemIdx = e.param[3];
                        TileButton button = (TileButton)((object[])e.data)[1];
                        CommLogger.Error(string.Format("GroupIndex:{0}, itemIndex:{1}", groupIdx, itemIdx));
                        if (groupIdx == -1 || itemIdx == -1 || button == null)
                        {
                            CommLogger.Error("don't need to process!");
                            return;
                        }
                        if (groupIdx == ResourceDef.EditableGroup && listEditMode)
                        {
                            CommLogger.Error(string.Format("Popup subMenu: {0}, {1}", groupIdx, itemIdx));
                            // true keeps the existing bind item, so only the pop-up position
                            // follows the scrolled tile.
                            PopupSubMenuByView(groupIdx, itemIdx, button, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the sub menu on the last tile of the editable group and enters list edit mode with
        /// IsRequestMenu set. The entity is only validated and logged; it does not pick the tile.
        /// </summary>
        private void OnRequestMenuEvent(Entity entity)
        {
            if (settingList == null || entity == null || entity.ID == null)
            {
                return;
            }
            // The group index is stored before the count check, so it stays set even when the
            // bridge is null and the item index is left as it was.
            requestMenuGroupIndex = ResourceDef.EditableGroup;
            // The nullable count from bridgeGroup?. fails the pattern when the bridge is null,
            // which skips everything below. With 6 tiles the target index is 5; with an empty
            // group it becomes -1.
            if (bridgeGroup?.GetItemCount(ResourceDef.EditableGroup) is int itemCount)
            {
                requestMenuItemIndex = itemCount - 1;
                CommLogger.Error(string.Format("Request menu: {0}, {1}, {2}", entity.ID, requestMenuGroupIndex, requestMenuItemIndex));
                settingList?.SetFocusTo(requestMenuGroupIndex, requestMenuItemIndex);
                listEditMode = true;
                IsRequestMenu = true;
                TileButton item = settingList.GetLoadedItemView(ResourceDef.EditableGroup, requestMenuItemIndex) as TileButton;
                if (item != null && item != null)
                {
                    PopupSubMenuByView(requestMenuGroupIndex, requestMenuItemIndex, item);
                    PlayRequestMenuVoiceGuide(item);
                }
            }
        }
        private void OnSettingSetFocus(int group, int index)
        {
            CommLogger.Error(string.Format("--------->>>>>>> {0}, {1}", group, index));
            settingList.SetFocusTo(group, index);
        }

        /// <summary>
        /// Sends focus back to the last opened tile in group 0 when the settings row takes focus
        /// again. For the network tile, an index other than 1 first checks the connection and
        /// raises the settings exit event instead when it is wired or its status is 0.
        /// </summary>
        private void OnSettingFocusIn(int index)
        {
            // Nothing has been opened yet, or the tile lost its data, so focus is left where it
            // is.
            if (selectedButton == null || selectedButton.ItemData == null || selectedButton.ItemData.entity == null)
            {
                CommLogger.Error("selectedButton is null");
                return;
            }
            CommLogger.Error(string.Format("--------->>>>>>> {0}, {1}, {2}", index, selectedButton?.ItemData?.entity?.ID, selectedButton?.ItemIndex));
            if (selectedButton.ItemData.entity.ID == "s/setting.layer.network")
            {
                if (index == 1)
                {
                    settingList.SetFocusTo(0, selectedButton.ItemIndex);
                }
                else
                {
                    if (CheckApi.GetNetWorkType() == "Wired")   //ethernet人为网络断开，network状态final和normal都是0
                    {
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_SETTING_BTN);
                        CheckApi.SetPadShowVconf(0);
                        return;
                    }
                    if (CheckApi.GetNetWorkStatus() == 0)
                    {
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_SETTING_BTN);
                        CheckApi.SetPadShowVconf(0);
                        return;
                    }
                    settingList.SetFocusTo(0, selectedButton.ItemIndex);
                }
            }
            else
            {
                settingList.SetFocusTo(0, selectedButton.ItemIndex);
            }
            // Runs after every path that refocuses; the network early returns skip it.
            settingList.UpdateLayout();
        }

        /// <summary>
        /// Only acts when downKeyPressed is set; the flag is cleared before the key is sent, so a
        /// second pause does not send it again.
        /// </summary>
        private void OnAppPauseEvent()
        {
            CommLogger.Error("OnAppPause Event");
            if (downKeyPressed)
            {
                downKeyPressed = false;
                KeyMap.Instance.SendKey(385);
            }
        }

        /// <summary>
        /// All data wrappers return quietly once OnDestory has cleared bridgeGroup, so late updates
        /// after teardown do nothing.
        /// </summary>
        public void AddData(int group, EntityData data)
        {
            if (bridgeGroup == null)
            {
                return;
            }
            bridgeGroup.AddData(group, data);
        }

        public void AddData(int groupIndex, int index, EntityData data)
        {
            if (bridgeGroup == null)
            {
                return;
            }
            // data and data.entity must not be null, because the log line dereferences them before
            // the bridge is reached.
            CommLogger.Error(string.Format("[VISIBLE]: AddData {0}, {1}, {2}", groupIndex, index, data.entity.ID));
            bridgeGroup.AddData(groupIndex, index, data);
        }

        public void RemoveData(int groupIndex, int index)
        {
            if (bridgeGroup == null)
            {
                return;
            }
            CommLogger.Error(string.Format("[VISIBLE]: RmvData {0}, {1}", groupIndex, index));
            bridgeGroup.RemoveData(groupIndex, index);
        }

        public void ChangeAllSettingData(int group, EntityData data)
        {
            if (bridgeGroup == null)
            {
                return;
            }
            bridgeGroup.ChangeAllSettingData(group, 0, data);
        }

        public void ChangeAllSettingData(int group)
        {
            if (bridgeGroup == null)
            {
                return;
            }
            bridgeGroup.ChangeAllSettingData(group);
        }

        /// <summary>
        /// list is the full group list; list[ResourceDef.EditableGroup] must exist, and its count
        /// sets the first editable range (with 4 entries, 0..3; with none, 0..-1).
        /// </summary>
        public void OnCreate(Layout parent, List<List<EntityData>> list)
        {
            CommLogger.Error(string.Format("Add Bridge List Count: {0}, {1}", list.Count, parent));
            settingList = new ListH(false, "P_ListH_01")
            {
                Name = "ListH[SingleGroup]",
                UnitSizeHeight = 42,
                UnitSizeWidth = 30,
                Padding = new Extents(10, 10, 11, 0),
                BounceBackEnabled = false,
                PushedBackEnabled = false,
                ScrollBarEnable = false,
                RemindEnabled = true,
                AutoEditModeEnabled = false,
                ColumnGap = 6,
                GroupGap = 1
            };
            // Pointer long presses are still reported as "LongPressExecute" clicks, which
            // OnListHItemClickEvent handles.
            settingList.LongPressMotionEnabled = false;
            settingList.ExpandingClippingArea = new ListBase.ClippingArea()
            {
                ExpandingType = "Fixed",
                ClippingUnitArea = new Extents(0, 0, 5, 0)
            };
            settingList.SetEditableRange(ResourceDef.EditableGroup, 0, list[ResourceDef.EditableGroup].Count - 1);
            settingList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            settingList.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            parent.Add(settingList);

            // This stores a reference to the same inner list that is handed to the bridge below,
            // not a separate copy made here.
            DataList = list[ResourceDef.EditableGroup];

            CommLogger.Error(string.Format("Add Bridge List Count: {0}", list.Count));
            bridgeGroup = new SettingsListBridge(list);
            // The bridge is attached after the list is already in the parent; UpdateLayout then
            // lays it out with the bridge's items.
            settingList.SetBridge(bridgeGroup);
            bridgeGroup.GroupDividerEnabled = true;
            parent.UpdateLayout();

            // Shared by every tile selection; SelectedAnimation stops and clears it before each
            // reuse, and its segment timings fit inside the 500 given here.
            selectAnimation = new FluxAnimation(500)
            {
                EndAction = Animation.EndActions.StopFinal,
            };
            CommLogger.Error(string.Format("Add Bridge List Count: {0}", list.Count));
            // Only the key handler is attached here; the constructor attaches the rest, so the key
            // handler is not added twice on creation.
            settingList.KeyEvent += new EventHandlerWithReturnType<object, View.KeyEventArgs, bool>(OnListHKeyEvent);
        }

        /// <summary>
        /// Restores focus to the tile that OnItemClick remembered for the current view type, and
        /// falls back to the first tile.
        /// </summary>
        public void OnSetFocus()
        {
            string childID, parentID;
            string viewType = CheckApi.GetFileType(ViewTypes.viewType);
            // OnItemClick stores the entity ID together with ResourceDef.LayoutSetting, so only a
            // memory whose childID matches that value is used, and parentID is looked up as an
            // entity in the bridge.
            if (KeyMemory.GetMemory(viewType, out childID, out parentID) && childID == ResourceDef.LayoutSetting && parentID != null)
            {
                CommLogger.Error("Get " + parentID + " last Memory!");
                int index = bridgeGroup.GetIndexFromList(parentID);
                // An entity that is no longer in the list maps to index 0.
                index = (index == -1) ? 0 : index;
                // Guards against a stale index larger than the current group; if the remembered
                // entity was at 7 but the group now holds 5 tiles, focus goes to (0, 0).
                if (index < bridgeGroup?.GetItemCount(ResourceDef.EditableGroup))
                {
                    CommLogger.Error("Set Focus To: " + parentID);
                    settingList.SetFocusTo(0, index);
                }
                else
                {
                    CommLogger.Error("Set Focus To: 0");
                    settingList.SetFocusTo(0, 0);
                }
            }
            else
            {
                CommLogger.Error("Set Focus To: 0");
                settingList.SetFocusTo(0, 0);
            }
        }

        /// <summary>
        /// Removing a newly created delegate works, because C# delegates compare equal when they
        /// share target and method. AddEvent must follow only after this call, or every handler
        /// runs twice.
        /// </summary>
        public void RemoveEvent()
        {
            settingList.KeyEvent -= new EventHandlerWithReturnType<object, View.KeyEventArgs, bool>(OnListHKeyEvent);
            EventMgr.Instance.AppPauseHandlerEvent -= new EventMgr.AppPauseHandler(OnAppPauseEvent);
            EventMgr.Instance.SettingFocusInEvent -= new EventMgr.SettingFocusInEventHandler(OnSettingFocusIn);
            EventMgr.Instance.SettingSetFocusEvent -= new EventMgr.SettingSetFocusEventHandler(OnSettingSetFocus);
            EventMgr.Instance.RequestMenuEvent -= new EventMgr.RequestMenuEventHandler(OnRequestMenuEvent);
            settingList.ListEvent -= OnListHListEvent;
            settingList.ItemClickEvent -= OnListHItemClickEvent;
            EventMgr.Instance.ListEditEvent -= new EventMgr.ListEditEventHandler(OnListEditEvent);
            EventMgr.Instance.MouseClickItemEvent -= new EventMgr.MouseClickItemEventHandler(OnMouseClickItemEvnet);
        }

        /// <summary>
        /// Mirrors RemoveEvent exactly; calling it while handlers are still attached subscribes
        /// each of them a second time.
        /// </summary>
        public void AddEvent()
        {
            settingList.KeyEvent += new EventHandlerWithReturnType<object, View.KeyEventArgs, bool>(OnListHKeyEvent);
            EventMgr.Instance.AppPauseHandlerEvent += new EventMgr.AppPauseHandler(OnAppPauseEvent);
            EventMgr.Instance.SettingFocusInEvent += new EventMgr.SettingFocusInEventHandler(OnSettingFocusIn);
            EventMgr.Instance.SettingSetFocusEvent += new EventMgr.SettingSetFocusEventHandler(OnSettingSetFocus);
            EventMgr.Instance.RequestMenuEvent += new EventMgr.RequestMenuEventHandler(OnRequestMenuEvent);
            settingList.ListEvent += OnListHListEvent;
            settingList.ItemClickEvent += OnListHItemClickEvent;
            EventMgr.Instance.ListEditEvent += new EventMgr.ListEditEventHandler(OnListEditEvent);
            EventMgr.Instance.MouseClickItemEvent += new EventMgr.MouseClickItemEventHandler(OnMouseClickItemEvnet);
        }

        /// <summary>
        /// Unhooks everything, then tears down the animation, list view, pending long-press timer
        /// and sub menu state. Clearing bridgeGroup afterwards turns AddData, RemoveData and
        /// ChangeAllSettingData into no-ops.
        /// </summary>
        public void OnDestory()
        {
            settingList.KeyEvent -= new EventHandlerWithReturnType<object, View.KeyEventArgs, bool>(OnListHKeyEvent);
            EventMgr.Instance.AppPauseHandlerEvent -= new EventMgr.AppPauseHandler(OnAppPauseEvent);
            EventMgr.Instance.SettingFocusInEvent -= new EventMgr.SettingFocusInEventHandler(OnSettingFocusIn);
            EventMgr.Instance.SettingSetFocusEvent -= new EventMgr.SettingSetFocusEventHandler(OnSettingSetFocus);
            EventMgr.Instance.RequestMenuEvent -= new EventMgr.RequestMenuEventHandler(OnRequestMenuEvent);
            settingList.ListEvent -= OnListHListEvent;
            settingList.ItemClickEvent -= OnListHItemClickEvent;
            EventMgr.Instance.ListEditEvent -= new EventMgr.ListEditEventHandler(OnListEditEvent);
            EventMgr.Instance.MouseClickItemEvent -= new EventMgr.MouseClickItemEventHandler(OnMouseClickItemEvnet);

            DestroyUtility.DestroyAnimation(ref selectAnimation);
            DestroyUtility.DestroyView(ref settingList);
            OnEndLongPressTimer();
            CleanSubMenu();
            if (bridgeGroup != null)
            {
                bridgeGroup.Clear();
                bridgeGroup = null;
            }
        }

        /// <summary>
        /// Opens a tile. It announces the selection, plays the press animation and records the tile
        /// for later refocus. For a fixed set of entity IDs, it also raises the exit event and
        /// remembers the tile, unless the tile is disabled. The KPI report and the exit countdown
        /// restart happen for every non-null button.
        /// </summary>
        private void OnItemClick(TileButton button, int itemIndex)
        {
            CommLogger.Error("Item clicked!!");
            if (button == null)
            {
                CommLogger.Error("Null button!");
                return;
            }
            CommLogger.Error("Selected Entity: " + button.ItemData.entity.ID);
            EventMgr.Instance.OnEntitySelectededEvent(button.ItemData.entity);
            SelectedAnimation(button);
            // Syncs both the data's and the button's index to where the tile is now, since a move
            // may have shifted it.
            button.ItemData.itemIndex = itemIndex;
            if (button.ItemIndex != itemIndex)
            {
                CommLogger.Error(string.Format("Selected Item: {0}, {1}", itemIndex, button.ItemIndex));
                button.ItemIndex = itemIndex;
            }
            // OnSettingFocusIn reads this to put focus back on the same tile.
            selectedButton = button;
            CommLogger.Error(string.Format("Selected Button: {0}, {1}, {2}, {3}", selectedButton?.ItemData?.entity?.ID, itemIndex, selectedButton?.ItemIndex, button.IsFocused));

            // 基线处理： track点击 播报项目名称
            if (button.ItemData.entity.ID != "s/setting.layer.edit" && button.ItemData.entity.Elements.Length > 1 && button.IsFocused)
            {
                TTSHelper.Instance.PlaySettingElementsGuide(in button.ItemData, false, true, false);
            }
            // These entries leave the settings row when opened; every one except bt_devices also
            // raises the exit event with its own ID.
            if (button.ItemData.entity.ID == "s/setting.layer.more"
                || button.ItemData.entity.ID == "s/setting.layer.support"
                || button.ItemData.entity.ID == "s/setting.layer.picture_setup"
                || button.ItemData.entity.ID == "s/setting.layer.bt_speaker"
                || button.ItemData.entity.ID == "s/setting.layer.input_device"
                || button.ItemData.entity.ID == "s/setting.layer.storedemo"
                || button.ItemData.entity.ID == "s/setting.layer.energy_saving"
                || button.ItemData.entity.ID == "s/setting.layer.luxo_scalemove"
                || button.ItemData.entity.ID == "s/setting.layer.luxo_keystone"
                || button.ItemData.entity.ID == "s/setting.layer.luxo_focus"
                || button.ItemData.entity.ID == "s/setting.layer.flexmovescreen"
                || button.ItemData.entity.ID == "s/setting.layer.bt_devices")
            {
                CommLogger.Error(string.Format("button.Disabled {0}", button.IsDisable));
                if (button.IsDisable == false)
                {
                    if (button.ItemData.entity.ID != "s/setting.layer.bt_devices")
                    {
                        EventMgr.Instance.OnPlayExitEvent(button.ItemData.entity.ID);
                        CheckApi.SetPadShowVconf(0);
                    }

                    // Read in the exit-key branch of ProcessKeyDownState, which removes it on the
                    // next non-Back exit key.
                    PreferenceLoc.Set("hide.setting.by_item", true);

                    string viewType = CheckApi.GetFileType(ViewTypes.viewType);
                    if (!string.IsNullOrWhiteSpace(viewType))
                    {
                        // Saves the opened entity for OnSetFocus; this is skipped when the view
                        // type string is null, empty or whitespace.
                        KeyMemory.Rember(viewType, button.ItemData.entity.ID, ResourceDef.LayoutSetting);
                    }
                }
            }
            KPIHelper.Instance.OnSelectSettingBtn(button.ItemData);
            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
        }

        /// <summary>
        /// With one sub menu entry, any click starts a move of the focused tile; e.ItemIndex is
        /// only logged.
        /// </summary>
        private void OnSubMenuItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            if (settingList == null)
            {
                return;
            }
            SubMenuUtil.Instance.HideSubMenu();
            // Focus is restored to the list before reading it, so the index below is the tile that
            // owned the sub menu and not the sub menu's own item.
            SubMenuUtil.Instance.RestoreFocusView();

            int gIdx, itemIdx;
            settingList.GetFocusedItemIndex(out gIdx, out itemIdx);
            from_index = itemIdx;
            CommLogger.Error(string.Format("OnSubMenuItemClickEvent: {0}, {1}, {2}, {3}, {4}", e.ItemIndex, gIdx, itemIdx, from_index, DataList.Count));

            settingList.SetEditableRange(ResourceDef.EditableGroup, 0, DataList.Count - 1);
            settingList.AutoEditModeEnabled = true;

            // Lets a mouse-driven Return later commit this move through the IsMoveItemClicked &&
            // IsMouseClicked check.
            IsMoveItemClicked = true;
            TileButton item = settingList.GetLoadedItemView(gIdx, itemIdx) as TileButton;
            if (item != null && item != null)
            {
                PlayMoveItemVoiceGuide(item);
            }
        }

        /// <summary>
        /// Speaks the tile's name when the sub menu is requested, only while TTS is on. The name is
        /// the title for multi-element tiles and the subtitle otherwise, with a comma after it. The
        /// edit-list hint goes first when a toast is showing.
        /// </summary>
        private void PlayRequestMenuVoiceGuide(TileButton button)
        {
            if (!EnviromentCheck.IsTtsOn())
            {
                return;
            }

            if (button == null || button.ItemData == null || button.ItemData.currentData == null)
            {
                CommLogger.Error("ItemData is null, please check!");
                return;
            }

            string title = button.ItemData.currentData.title;
            string subTitle = button.ItemData.currentData.subtitle;

            string ttsString = "";
            if (ToastPopupView.Instance.IsShow == true)
            {
                ttsString += VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_HOME_CCJAN_EDIT_LIST_PRESS_HOLD_SELECT_BUTTON", VirtualRemoteTextResources.Resources.Culture) + " ";
            }

            if (button.ItemData.entity.Elements.Length > 1)
            {
                ttsString += title + ",";
            }
            else
            {
                ttsString += subTitle + ",";
            }

            TTSHelper.Instance.PlayVoiceGuide(ttsString);
        }

        /// <summary>
        /// SelectedAnimation attaches this handler on each play, so it detaches itself on finish to
        /// avoid a growing handler list.
        /// </summary>
        void ProgressFinished(object sender, EventArgs e)
        {
            selectAnimation.Finished -= new EventHandler(ProgressFinished);
            CommLogger.Error("Animation Finished!!");
        }

        /// <summary>
        /// Plays the press feedback on the tile's AdditionalInfo2 image and its main text. Each
        /// property shrinks or fades from 0 to 200 and then returns to full scale and opacity by
        /// 500 (opacity by 417).
        /// </summary>
        private void SelectedAnimation(TileButton button)
        {
            if (button == null || button.Button == null)
            {
                CommLogger.Error("button is null !");
                return;
            }

            // Stopping and clearing first lets a fast repeat click restart from the beginning
            // instead of stacking on the previous run.
            selectAnimation.Stop();
            selectAnimation.Clear();

            selectAnimation.Finished += new EventHandler(ProgressFinished);

            ImageTileBasic imageTileBasic = button.Button.GetElement("AdditionalInfo2") as ImageTileBasic;
            if (imageTileBasic != null && imageTileBasic != null)
            {
                selectAnimation.AnimateTo(imageTileBasic, "Scale", ResourceDef.ScaleRate_03, 0, 200, ResourceDef.ALPHAFUNCTION_FLUX_BASIC);
                selectAnimation.AnimateTo(imageTileBasic, "Opacity", 0.2f, 0, 200, ResourceDef.ALPHAFUNCTION_FLUX_BASIC);
                selectAnimation.AnimateTo(imageTileBasic, "Scale", ResourceDef.ScaleRate_1, 200, 500, ResourceDef.ALPHAFUNCTION_FLUX_APPEAR_02);
                selectAnimation.AnimateTo(imageTileBasic, "Opacity", 1f, 200, 417, ResourceDef.ALPHAFUNCTION_FLUX_BASIC);

                FluxView mainImage = imageTileBasic.GetElement("MainImage") as FluxView;
                if (mainImage == null)
                {
                    CommLogger.Error("NUI side MainImage get error !!");
                    // Returning here skips the text animation and Play as well, so no feedback
                    // runs when the image element lacks MainImage.
                    return;
                }
                selectAnimation.AnimateTo(mainImage, "Opacity", 0.2f, 0, 200, ResourceDef.ALPHAFUNCTION_FLUX_BASIC);
                selectAnimation.AnimateTo(mainImage, "Opacity", 1, 200, 417, ResourceDef.ALPHAFUNCTION_FLUX_BASIC);
            }

            TextBox currentText = (button.Button.GetElement("TextTile") as TextTileBase)?.GetElement("MainText") as TextBox;
            if (currentText != null && currentText != null)
            {
                selectAnimation.AnimateTo(currentText, "Scale", ResourceDef.ScaleRate_02, 0, 200, ResourceDef.ALPHAFUNCTION_FLUX_BASIC);
                selectAnimation.AnimateTo(currentText, "Scale", ResourceDef.ScaleRate_1, 200, 500, ResourceDef.ALPHAFUNCTION_FLUX_APPEAR_02);
            }

            selectAnimation.Play();
        }

        /// <summary>
        /// Decides whether the list consumes a key. Returning false leaves the key to other
        /// handlers, which the Down and exit-key paths rely on.
        /// </summary>
        private bool OnListHKeyEvent(object source, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down && IsMouseClicked == false)
            {
                // Only key-downs that did not come from a synthesized mouse click set the remote
                // type, by device name prefix.
                if (e.Key.DeviceName.StartsWith("Smart"))
                {
                    CobaExten.remoteType = RemoteType.PEA;
                }
                else
                {
                    CobaExten.remoteType = RemoteType.RCU;
                }
            }

            ListH listH = source as ListH;
            if (listH != null && listH != null)
            {
                SettingsListBridge listBridge = listH.GetBridge() as SettingsListBridge;
                if (listBridge != null && listBridge != null)
                {
                    return KeyEventProcesser(listH, listBridge, e);
                }
            }
            return false;
        }

        /// <summary>
        /// Closes the sub menu and clears the edit state, so the next OnListEditEvent is ignored.
        /// </summary>
        private void HideSubMenu()
        {
            SubMenuUtil.Instance.HideSubMenu();
            listEditMode = false;
            requestMenuGroupIndex = -1;
            requestMenuItemIndex = -1;
        }

        /// <summary>
        /// Same state reset as HideSubMenu, but it asks SubMenuUtil to clean up instead of just
        /// hiding; it is used on teardown.
        /// </summary>
        private void CleanSubMenu()
        {
            SubMenuUtil.Instance.CleanUp();
            listEditMode = false;
            requestMenuGroupIndex = -1;
            requestMenuItemIndex = -1;
        }

        /// <summary>
        /// Places the sub menu just above a tile. The tile's screen X is kept and Y is moved up by
        /// 0.9 of the view's height, so a tile at (400, 600) that is 120 high puts the menu at
        /// (400, 492).
        /// </summary>
        private void PopupSubMenuByView(int groupIndex, int itemIndex, Component view, bool IsFocusChange = false)
        {
            if (view == null || settingList == null)
            {
                CommLogger.Error("Null pointer!!");
                return;
            }
            Vector2 screenPosition = settingList.GetItemScreenPosition2D(groupIndex, itemIndex);
            if (screenPosition == null)
            {
                CommLogger.Error("Null pointer!!");
                return;
            }
            Vector2 position2D = new Vector2()
            {
                X = screenPosition.X,
                Y = screenPosition.Y - view.SizeHeight * 0.9f
            };

            CommLogger.Error(string.Format("Bind popup Index: {0}, {1}", groupIndex, itemIndex));
            // A focus-change call only repositions the menu; it keeps the tile that SetBindItem
            // recorded earlier, so same-tile click detection stays valid.
            if (!IsFocusChange)
            {
                SubMenuUtil.Instance.SetBindItem(groupIndex, itemIndex, view);
            }
            CommLogger.Error(string.Format("{0}, {1}, {2}", position2D, position2D.X, position2D.Y));
            SubMenuUtil.Instance.PopupAt(position2D);
        }

        /// <summary>
        /// Speaks the move hint when a move starts. The tile's title or subtitle (chosen as in
        /// PlayRequestMenuVoiceGuide, with a trailing comma) goes into the resource string's {0}
        /// slot.
        /// </summary>
        private void PlayMoveItemVoiceGuide(TileButton button)
        {
            if (!EnviromentCheck.IsTtsOn())
            {
                return;
            }

            if (button == null || button.ItemData == null || button.ItemData.currentData == null)
            {
                CommLogger.Error("ItemData is null, please check!");
                return;
            }

            string title = button.ItemData.currentData.title;
            string subTitle = button.ItemData.currentData.subtitle;

            string ttsString = "";

            if (button.ItemData.entity.Elements.Length > 1)
            {
                ttsString = title + ",";
            }
            else 
            {
                ttsString += subTitle + ",";
            }
            //基线要求播放列表项编辑的气泡提示tts
            string strMoveItemTip = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_HOME_MIX_CBAUG_MOVE_USING_LR_BUTTON_MSG", VirtualRemoteTextResources.Resources.Culture);
            ttsString = strMoveItemTip?.Replace("{0}", ttsString);
 
            TTSHelper.Instance.PlayVoiceGuide(ttsString);
        }

        /// <summary>
        /// Runs once, about one second after a Return key-down that did not end a move. Like
        /// LongPressExecute, it starts a move, but on the focused tile, and it sets IsLongPressed
        /// so that releasing Return does not open that tile.
        /// </summary>
        private bool OnLongPressTimerTick(object source, Timer.TickEventArgs e)
        {
            CommLogger.Error("******************* Time to show sub menu ************************");
            if (!listEditMode)
            {
                if (settingList == null)
                {
                    return false;
                }
                int groupIndx, itemIndex;
                settingList.GetFocusedItemIndex(out groupIndx, out itemIndex);
                IsLongPressed = true;
                CommLogger.Error(string.Format("Edit DataList Count: {0}", DataList.Count));
                settingList.SetEditableRange(ResourceDef.EditableGroup, 0, DataList.Count - 1);
                TileButton item = settingList.GetLoadedItemView(groupIndx, itemIndex) as TileButton;
                if (item != null && item != null)
                {
                    from_index = itemIndex;
                    CommLogger.Error(string.Format("Popup Menu: {0}, {1}, {2}", itemIndex, from_index, item?.ItemData?.entity?.ID));
                    settingList.AutoEditModeEnabled = true;
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                    PlayMoveItemVoiceGuide(item);
                }
            }

            // Returning false and disposing here make this a one-shot timer; OnStartLongPressTimer
            // creates a new one for each press.
            if (longPressTimer != null)
            {
                longPressTimer.Tick -= OnLongPressTimerTick;
                longPressTimer.Stop();
                longPressTimer.Dispose();
                longPressTimer = null;
            }
            return false;
        }

        /// <summary>
        /// Called on every Return key-up, so a press released before the tick never starts a move,
        /// and again on teardown.
        /// </summary>
        private void OnEndLongPressTimer()
        {
            if (longPressTimer != null)
            {
                longPressTimer.Tick -= OnLongPressTimerTick;
                longPressTimer.Stop();
                longPressTimer.Dispose();
                longPressTimer = null;
            }
        }

        /// <summary>
        /// Any earlier timer is ended first, so at most one long-press countdown is live; the null
        /// check after it always passes.
        /// </summary>
        private void OnStartLongPressTimer(uint ms)
        {
            OnEndLongPressTimer();
            if (longPressTimer == null)
            {
                longPressTimer = new Timer(ms);
                longPressTimer.Tick += OnLongPressTimerTick;
                longPressTimer.Start();
            }
        }

        /// <summary>
        /// Announces where the moving tile now sits. Index 0 uses the beginning template,
        /// DataList.Count - 1 the end template, and any other index the between template with {1}
        /// and {2} filled by the neighbouring tiles. With 5 tiles and focus at 2, tile 2 fills {0},
        /// tile 1 fills {1} and tile 3 fills {2}.
        /// </summary>
        private void PlayMoveItems(int focusedGroupIndex, int focusedItemIndex)
        {
            if (!EnviromentCheck.IsTtsOn())
            {
                return;
            }
            TileButton focusedItem = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex) as TileButton;
            if (focusedItem != null)
            {
                CommLogger.Error(string.Format("Current Focus: {0}, {1}", focusedGroupIndex, focusedItemIndex));
                string title = focusedItem.ItemData.currentData.title;
                string subTitle = focusedItem.ItemData.currentData.subtitle;

                string ttsString = "";
                // The network tile always speaks its title, even though it has a single element.
                if (focusedItem.ItemData.entity.Elements.Length > 1 || focusedItem.ItemData.entity.ID == "s/setting.layer.network")
                {
                    ttsString = title;
                }
                else 
                {
                    ttsString += subTitle;
                }

                if (focusedItemIndex == 0)
                {
                    string strMoveItem = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_HOME_MIX_CBAUG_NOW_BEGINNING_LIST", VirtualRemoteTextResources.Resources.Culture);
                    ttsString = strMoveItem?.Replace("{0}", ttsString);
                }
                else if (focusedItemIndex == DataList.Count - 1)
                {
                    string strMoveItem1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_HOME_MIX_CBAUG_NOW_AT_END_OF_LIST", VirtualRemoteTextResources.Resources.Culture);
                    ttsString = strMoveItem1?.Replace("{0}", ttsString);
                }
                else 
                {
                    string strMoveItem2 = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_EDEN_MIX_NOW_BETWEEN_MSG", VirtualRemoteTextResources.Resources.Culture);
                    ttsString = strMoveItem2?.Replace("{0}", ttsString);
                    string preItemTitle = "";
                    string preItemSubTitle = "";
                    // A neighbour that is not loaded leaves its placeholder in the text unfilled.
                    TileButton preFocusedItem = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex - 1) as TileButton;
                    if (focusedItemIndex - 1 >= 0 && preFocusedItem != null)
                    {
                        preItemTitle = preFocusedItem.ItemData.currentData.title;
                        preItemSubTitle = preFocusedItem.ItemData.currentData.subtitle;

                        // The network check looks at the focused tile, so while it is focused the
                        // neighbours are spoken by title as well.
                        if (preFocusedItem.ItemData.entity.Elements.Length > 1 || focusedItem.ItemData.entity.ID == "s/setting.layer.network")
                        {
                            ttsString = ttsString.Replace("{1}" , preItemTitle);
                        }
                        else 
                        {
                            ttsString = ttsString.Replace("{1}" , preItemSubTitle);
                        }
                    }
                    string nextItemTitle = "";
                    string nextItemSubTitle = "";
                    TileButton nextFocusedItem = null;
                    if (focusedItemIndex + 1 <= DataList.Count - 1
                        && (nextFocusedItem = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex + 1) as TileButton) != null)
                    {
                        nextItemTitle = nextFocusedItem.ItemData.currentData.title;
                        nextItemSubTitle = nextFocusedItem.ItemData.currentData.subtitle;

                        if (nextFocusedItem.ItemData.entity.Elements.Length > 1 || focusedItem.ItemData.entity.ID == "s/setting.layer.network")
                        {
                            ttsString = ttsString.Replace("{2}", nextItemTitle);
                        }
                        else 
                        {
                            ttsString = ttsString.Replace("{2}", nextItemSubTitle);
                        }
                    }
                }

                TTSHelper.Instance.PlayVoiceGuide(ttsString);
            }
        }

        /// <summary>
        /// Handles key release using the focused indices read at release time, so they show
        /// wherever the list put focus while the key was down.
        /// </summary>
        private bool ProcessKeyUpState(ListH listH, SettingsListBridge listBridge, View.KeyEventArgs e, int focusedGroupIndex, int focusedItemIndex)
        {
            if (e.Key.KeyPressedName == "Up" || e.Key.KeyPressedName == "Down")
            {
                // Down is never consumed on release, and neither is Up in TV access mode; Up is
                // also passed on during a move, and consumed otherwise.
                if (TVAccess.IsTVAccessMode == true || e.Key.KeyPressedName == "Down")
                {
                    CommLogger.Error("Tv Access Mode, Do nothing!");
                    return false;
                }
                if (listH.AutoEditModeEnabled)
                {
                    return false;
                }
                return true;
            }
            else if (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
            {
                // During a move, each Left/Right release restarts the exit countdown and speaks
                // the new position.
                if (listH.AutoEditModeEnabled)
                {
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                    PlayMoveItems(focusedGroupIndex, focusedItemIndex);
                }
                // Redraws the sub menu when Right brings focus back onto the tile that requested
                // it; key-down does the same check.
                if (listEditMode && e.Key.KeyPressedName == "Right")
                {
                    TileButton item = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex) as TileButton;
                    if (item != null)
                    {
                        CommLogger.Error(string.Format("Focus: {0}, {1}, Request: {2}, {3}", focusedGroupIndex, focusedItemIndex, requestMenuGroupIndex, requestMenuItemIndex));
                        if (focusedGroupIndex == requestMenuGroupIndex
                            && focusedItemIndex == requestMenuItemIndex)
                        {
                            PopupSubMenuByView(focusedGroupIndex, focusedItemIndex, item);
                        }
                    }
                }
                return true;
            }
            else if (e.Key.KeyPressedName == "Return")
            {
                CommLogger.Error(string.Format("LongPress: {0}, Item:{1}, SubmitEdit {2}, Menu Clicked: {3}", IsLongPressed, focusedItemIndex, IsSubmitEdit, SubMenuUtil.Instance.IsMenuItemClicked));
                // Releasing Return always cancels a pending long press, which is what makes a
                // short press a click.
                OnEndLongPressTimer();
                // The tile opens only if this press did nothing else: no edit mode, no long press,
                // no commit or key-down open (IsSubmitEdit) and no sub menu click. After a long
                // press, for example, IsLongPressed is true, so the release only clears flags.
                if (!listEditMode
                    && !IsLongPressed
                    && !IsSubmitEdit
                    && !SubMenuUtil.Instance.IsMenuItemClicked)
                {
                    TileButton item;
                    if (!listEditMode
                        && (item = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex) as TileButton) != null)
                    {
                        OnItemClick(item, focusedItemIndex);
                    }
                }
                // Every flag is cleared on each Return release, so the next press starts from a
                // clean state whatever this one did.
                SubMenuUtil.Instance.IsMenuItemClicked = false;
                IsLongPressed = false;
                IsSubmitEdit = false;
                IsRequestMenu = false;
                return true;
            }
            else
            {
                return true;
            }
        }

        private void PlayMoveCancel()
        {
            if (!EnviromentCheck.IsTtsOn())
            {
                return;
            }
            string ttsString = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_EDEN_MOVE_CANCELED", VirtualRemoteTextResources.Resources.Culture);
            TTSHelper.Instance.PlayVoiceGuide(ttsString);
        }

        /// <summary>
        /// Handles key press; nearly every branch consumes the key, and only the exit keys without
        /// an active move pass it on.
        /// </summary>
        private bool ProcessKeyDownState(ListH listH, SettingsListBridge listBridge, View.KeyEventArgs e, int focusedGroupIndex, int focusedItemIndex)
        {
            downKeyPressed = false;
            if (e.Key.KeyPressedName == "Return")
            {
                // Tiles outside the editable group, and every tile on HTV, open on key-down.
                // IsSubmitEdit is set to true here so that the following key-up does not open the
                // same tile a second time.
                if (focusedGroupIndex != ResourceDef.EditableGroup || TVProductCheck.IsHTV())
                {
                    TileButton btnSch = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex) as TileButton;
                    if (btnSch != null)
                    {
                        CommLogger.Error(string.Format("Item Click: {0}, {1}, {2}", focusedGroupIndex, focusedItemIndex, btnSch.ItemData.entity.ID));
                        OnItemClick(btnSch, focusedItemIndex);
                        IsSubmitEdit = true;
                    }
                    return true;
                }
                // In list edit mode, a Return outside a requested menu first moves focus into the
                // sub menu, and a second Return while the menu is focused falls through.
                CommLogger.Error(string.Format("List Edit: {0}, RequestMenu: {1}, Menu Foc: {2}", listEditMode, IsRequestMenu, SubMenuUtil.Instance.IsMenuFocused));
                if (listEditMode && !IsRequestMenu)
                {
                    if (!SubMenuUtil.Instance.IsMenuFocused)
                    {
                        SubMenuUtil.Instance.SetFocus();
                        return true;
                    }
                }
                IsLongPressed = false;
                IsSubmitEdit = false;
                OnEndLongPressTimer();
                CommLogger.Error(string.Format("{0}, {1}, {2}", e.Key.State, e.Key.KeyPressedName, listH.AutoEditModeEnabled));
                // A move in progress, or a move started from the sub menu by a mouse click, is
                // committed here. IsSubmitEdit then keeps the release from opening the tile.
                if (listH.AutoEditModeEnabled || (IsMoveItemClicked && IsMouseClicked))
                {
                    IsMoveItemClicked = false;
                    IsMouseClicked = false;
                    listH.EditModeExit(true);
                    IsSubmitEdit = true;
                }
                else
                {
                    // Otherwise the press may become a long press; the key-up cancels this timer
                    // if it comes first.
                    OnStartLongPressTimer(1000);
                }
                return true;
            }
            else if (e.Key.KeyPressedName == "Up")
            {
                // In list edit mode, Up sends focus to the sub menu when the focused tile is
                // loaded; the key is consumed by the final return.
                if (listEditMode)
                {
                    TileButton item = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex) as TileButton;
                    if (item != null)
                    {
                        SubMenuUtil.Instance.SetFocus();
                    }
                }
            }
            else if (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
            {                
                if (listEditMode && e.Key.KeyPressedName == "Right")
                {
                    TileButton item = settingList.GetLoadedItemView(focusedGroupIndex, focusedItemIndex) as TileButton;
                    if (item != null)
                    {
                        CommLogger.Error(string.Format("Focus: {0}, {1}, Request: {2}, {3}", focusedGroupIndex, focusedItemIndex, requestMenuGroupIndex, requestMenuItemIndex));
                        if (focusedGroupIndex == requestMenuGroupIndex && focusedItemIndex == requestMenuItemIndex)
                        {
                            PopupSubMenuByView(focusedGroupIndex, focusedItemIndex, item);
                        }
                    }
                }
            }
            else if (e.Key.KeyPressedName == "XF86More")
            {
                if (TVAccess.IsTVAccessMode == true)
                {
                    CommLogger.Error("Tv Access Mode, Do nothing!");
                    return true;
                }
                // Leaving for the next view closes the sub menu and resets edit state first; the
                // target view depends on whether the default color mode is supported.
                HideSubMenu();
                FeedBack.PlaySound(e.Key.KeyPressedName);
                if (CheckApi.isSupportDefaultColorMode)
                {
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Setting2Color, "XF86More");
                }
                else
                {
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Setting2Num, "XF86More");
                }

            }
            else if (e.Key.KeyPressedName == "XF86Exit" 
                || e.Key.KeyPressedName == "XF86Back"
                || e.Key.KeyPressedName == "XF86Netflix"
                || e.Key.KeyPressedName == "XF86Amazon"
                || e.Key.KeyPressedName == "XF86WWW"
                || e.Key.KeyPressedName == "XF86ChannelGuide"
                || e.Key.KeyPressedName == "XF86Home"
                || e.Key.KeyPressedName == "XF86RaiseChannel"
                || e.Key.KeyPressedName == "XF86LowerChannel"
                || e.Key.KeyPressedName == "XF86KeyTVPlus"
                || e.Key.KeyPressedName == "XF86AndroidMenu")
            {
                // An exit key during a move cancels it with EditModeExit(false) instead of
                // committing. Back then only hides the sub menu, and the other keys also raise the
                // settings exit event.
                if (listH.AutoEditModeEnabled)
                {
                    PlayMoveCancel();
                    listH.EditModeExit(false);
                    if (e.Key.KeyPressedName == "XF86Back")
                    {
                        SubMenuUtil.Instance.HideSubMenu();
                    }
                    else 
                    {
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_SETTING_BTN);
                        CheckApi.SetPadShowVconf(2);
                    }
                    return true;
                }
                // 过滤setting item影响back到首页的标记，因） 其他item点击back均三级菜单、二梯菜单或者推出
                if (e.Key.KeyPressedName != "XF86Back" && PreferenceLoc.Contains("hide.setting.by_item"))
                {
                    // The flag left by OnItemClick is used once: the next non-Back exit key
                    // removes it and skips the sub menu handling below.
                    PreferenceLoc.Remove("hide.setting.by_item");
                }
                else
                {
                    //ACVR适配：按back隐藏SubMenu
                    if (e.Key.KeyPressedName == "XF86Back" && SubMenuUtil.Instance.IsShow)
                    {
                        // Back with the sub menu open only closes it; returning before the exit
                        // event keeps the settings view up.
                        SubMenuUtil.Instance.HideSubMenu();
                        return false;
                    }
                    if (e.Key.KeyPressedName == "XF86Home" && SubMenuUtil.Instance.IsShow)
                    {
                        SubMenuUtil.Instance.HideSubMenu();
                    }
                }

                //基线要求退出vr需要切回hml，不退出应用
                EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_SETTING_BTN);
                CheckApi.SetPadShowVconf(2);
                return false;
            }
            else if (e.Key.KeyPressedName == "Down")
            {
                if (TVAccess.IsTVAccessMode == true)
                {
                    CommLogger.Error("Tv Access Mode, Do nothing!");
                    return true;
                }
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", ViewTypes.viewType, e.Key.KeyPressedName));
                HideSubMenu();
                // Focus is cleared before switching to the channel view; the switch event is used
                // except on Lite products or in the INIT app state, where a plain view change is
                // raised.
                FocusManager.Instance.ClearFocus();
                if (!TVProductCheck.IsLite() && !(AppStates.AppState == AppStates.APPSTATE.INIT))
                {
                    PreferenceLoc.Set("switchkey.name", "Down");
                    EventMgr.Instance.OnSwitchEvent(EventMgr.ViewChangeType.Setting2Channel, "Down");
                }
                else
                {
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Setting2Channel, "Down");
                }

                return true;
            }
            return true;
        }

        /// <summary>
        /// Every list key first raises the toggle-update event, then is rejected when nothing is
        /// focused (-1). Otherwise it goes to the key-up handler for Up state and to the key-down
        /// handler for any other state.
        /// </summary>
        private bool KeyEventProcesser(ListH listH, SettingsListBridge listBridge, View.KeyEventArgs e)
        {
            EventMgr.Instance.OnToggleUpdateEventHandler();
            listH.GetFocusedItemIndex(out int focusedGroupIndex, out int focusedItemIndex);
            if (focusedGroupIndex == -1 || focusedItemIndex == -1)
            {
                CommLogger.Error("Error group or itemIndex!");
                return false;
            }
            CommLogger.Error(string.Format("{0}, {1}, {2}", e.Key.KeyPressedName, focusedGroupIndex, focusedItemIndex));

            if (e.Key.State == Key.StateType.Up)
            {
                return ProcessKeyUpState(listH, listBridge, e, focusedGroupIndex, focusedItemIndex);
            }
            else
            {
                return ProcessKeyDownState(listH, listBridge, e, focusedGroupIndex, focusedItemIndex);
            }
        }
    }
}
