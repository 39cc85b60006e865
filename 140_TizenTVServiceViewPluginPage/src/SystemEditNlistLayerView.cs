/*
 * Provides an edit-mode list layer whose context menu is either a single shared move entry or the
 * focused tile's own menu entries. Choosing the move entry or long-pressing a tile cancels any
 * open menu and requests a move of the focused tile. The constructor builds one EditMenuItem and
 * subscribes MoveMenuOnSelected to its NotifyOnSelected, and OnDestroy removes that subscription.
 * HasMenu picks the entry list. ShowMenu then disposes any previous menu and builds a SystemMenu,
 * anchored to the whole list in movable mode or to the tile view otherwise. It also defines the
 * move menu item and two small data holders.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;
using ResourceGUI = Tizen.Tv.App.CoBA.Edenview.ResourceGUI.ResourceTts;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class SystemEditNListLayerView : EditModeNListLayerView
    {
        /// <summary>
        /// Returned by GetLayerType, so it is the string that identifies this layer kind.
        /// </summary>
        public static readonly string TYPE = "systemeditlist";

        /// <summary>
        /// Each access builds a new FocusState, so comparisons in this class go through its Type
        /// rather than the instance.
        /// </summary>
        protected override FocusState FocusState => new FocusState(FocusType.EditList);

        protected override FocusState MenuFocusState => new FocusState(FocusType.ContextMenu);

        /// <summary>
        /// A one-element list around menuItem that every movable menu reuses; CreateMoveMenu
        /// refreshes its title instead of rebuilding it.
        /// </summary>
        private List<MenuItemData> editModeMenuItem = null;
        private EditMenuItem menuItem = null;

        public SystemEditNListLayerView(MultiLayerViewModel vm)
            : base(vm)
        {
            tag = "systemeditlist_" + Serial;

            menuItem = new EditMenuItem();
            // Paired with the removal in OnDestroy; while the handler is attached, the menu item's
            // delegate keeps a reference to this view.
            menuItem.NotifyOnSelected += this.MoveMenuOnSelected;
            editModeMenuItem = new List<MenuItemData>()
            {
                new MenuItemData(menuItem)
            };
        }

        /// <summary>
        /// The description argument is not used; every call returns a fresh view bound to vm.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new SystemEditNListLayerView(vm);
        }

        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);
            // Runs only after base.CreateViews has returned.
            baseList.EditModeFocusedItemUnitGap = 0;
        }

        public override void OnDestroy()
        {
            // Empties the shared list and detaches the handler before the base teardown, so a late
            // selection no longer reaches MoveMenuOnSelected.
            editModeMenuItem?.Clear();
            if (menuItem != null)
            {
                menuItem.NotifyOnSelected -= this.MoveMenuOnSelected;
                menuItem = null;
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Acts only while focus is on the context menu or the edit list, and returns RequestMove's
        /// result. A missing tile model passes a null tile to RequestMove.
        /// </summary>
        protected override bool LongPressAction(int groupIndex, int itemIndex)
        {
            FSLogger.InfoC(".");
            if (CurrentState.FocusedViewType() == MenuFocusState.Type || CurrentState.FocusedViewType() == FocusState.Type)
            {
                TileViewModel item = vm.GetTileViewModel(groupIndex, itemIndex);
                return RequestMove(item?.Tile, false);
            }
            return false;
        }

        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnUpdateItem(groupIndex, itemIndex, tile);

            // Sends MenuChanged only outside movable menu mode, only for the last focused item,
            // and only while the menu is focused and on screen. This keeps the open menu in step
            // with updates to the tile it belongs to.
            if (movableMenuMode == false &&
                LastFocusGroupIndex == groupIndex &&
                LastFocusItemIndex == itemIndex &&
                NeedUpdateMenuData(LastFocusGroupIndex, LastFocusItemIndex))
            {
                if (CurrentState.IsFocused(MenuFocusState.Type) && DisplayedOnScreen)
                {
                    if (MenuFocusState.Type == FocusType.ContextMenu)
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MenuChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to true whenever it cannot compare: the menu is not focused or not displayed,
        /// there is no data item, the tile has no menu item, or no TileView is loaded. Otherwise it
        /// asks the SystemMenu, and it returns false when the current menu is not a SystemMenu.
        /// </summary>
        internal bool NeedUpdateMenuData(int groupIndex, int itemIndex)
        {
            TileViewModel model;
            if (CurrentState.IsFocused(MenuFocusState.Type) && DisplayedOnScreen
                && null != (model = bridge.GetDataItem(groupIndex, itemIndex)))
            {
                TileView view;
                if (model != null && model.HasMenuItem()
                    && null != (view = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView))
                {
                    List<MenuItemData> menuData = model?.CurrentElement?.MenuData;
                    // Example: a tile with an empty MenuData list while no menu exists yields
                    // true. With the same data and an existing menu, the decision goes to
                    // NeedUpdateMenu instead.
                    if ((menuData == null || menuData.Count <= 0) && menu == null)
                    {
                        return true;
                    }
                    SystemMenu sysMenu = menu as SystemMenu;
                    // The height argument is the focused content height; a ContentHeight of 100 at
                    // FocusedScale 1.2 gives 120.
                    return sysMenu?.NeedUpdateMenu(menuData, view, ViewPluginWrapper.GetMenuWidth(model), StyleData.FocusedScale * StyleData.ContentHeight) ?? false;
                }
            }
            return true;
        }

        protected override FocusType GetMenuFocusType()
        {
            return MenuFocusState.Type;
        }

        protected override FocusType GetPageFocusType()
        {
            return FocusState.Type;
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        /// <summary>
        /// Triggered from EditMenuItem.OnSelected. Menu mode is cancelled first, then the focused
        /// index is read from baseList, so the move targets the tile that holds focus after the
        /// menu closes.
        /// </summary>
        private void MoveMenuOnSelected()
        {
            FSLogger.InfoC("FocusedViewType : %s1", FSLogger.GetEnumName(CurrentState.FocusedViewType()));
            if (CurrentState.FocusedViewType() == MenuFocusState.Type || CurrentState.FocusedViewType() == FocusState.Type)
            {
                CancelMenuMode(true, true);
                baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                var item = vm.GetTileViewModel(groupIndex, itemIndex);
                RequestMove(item?.Tile, false);
            }
        }

        /// <summary>
        /// Always returns true. menuItems aliases the field list, so callers share the same list
        /// and the same EditMenuItem.
        /// </summary>
        private bool CreateMoveMenu(out List<MenuItemData> menuItems)
        {
            if (editModeMenuItem?.Count > 0)
            {
                editModeMenuItem[0].Title = ResourceGUI.Text(ResourceGUI.TextType.MoveTileDefaultTitle);
            }

            menuItems = editModeMenuItem;

            return true;
        }

        /// <summary>
        /// Movable mode uses the shared move entry; otherwise it uses the tile's current element
        /// menu data, which is null when the tile or element is null. A null or empty result is
        /// logged and returns false.
        /// </summary>
        protected override bool HasMenu(Tile tile, out List<MenuItemData> menuItems, bool isMovableMenu = true)
        {
            if (isMovableMenu)
            {
                CreateMoveMenu(out menuItems);
            }
            else
            {
                menuItems = tile?.CurrentElement?.MenuData;
            }

            if (menuItems == null || menuItems.Count <= 0)
            {
                FSLogger.ErrorC("has no menu item!");
                return false;
            }

            FSLogger.DebugC("menuItems count : %d1", menuItems.Count);
            return true;
        }

        protected override bool ShowMenu(int groupIndex, int itemIndex, bool isMovableMenu, bool withAni = true)
        {
            FSLogger.InfoC("Enter %d1, %d2", groupIndex, itemIndex);
            // The base result is ignored; the outcome depends only on the steps below.
            base.ShowMenu(groupIndex, itemIndex, isMovableMenu, withAni);

            TileViewModel model = bridge.GetDataItem(groupIndex, itemIndex);

            if (HasMenu(model?.Tile, out List<MenuItemData> menuItems, isMovableMenu) == false)
            {
                return false;
            }

            // Disposing the previous menu first means at most one menu belongs to this layer at a
            // time.
            if (menu != null)
            {
                menu.Dispose();
                menu = null;
            }

            Vdb.GetInstance().SetCustomKey("hide_toast", true);

            TileView itemView = null;
            itemView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;


            float contentItemMinorTransitionSize;


            // ContentHeight 100 at FocusedScale 1.2 gives 120, passed as the menu's minor
            // transition size in both branches.
            contentItemMinorTransitionSize = StyleData.ContentHeight * StyleData.FocusedScale;

            // Movable menus attach to the whole list with the final flag true; if the tile view is
            // not loaded, menu mode is cancelled and the call fails.
            if (isMovableMenu)
            {
                if (itemView == null)
                {
                    CancelMenuMode(true, true);
                    return false;
                }

                menu = new SystemMenu(menuItems, baseList, ViewPluginWrapper.GetMenuWidth(model), contentItemMinorTransitionSize, true)
                {
                    Destroyed = DisableOutsideTouchEvent,
                    CurrentType = MenuFocusState.Type,
                    SelectedTile = model?.Tile,
                    MenuReturned = (type) =>
                    {
                        // The matches are case-sensitive: "down", "Right" and "Left". In movable
                        // mode, a successful CheckNextItemMenu deselects the old tile and moves
                        // focus automatically; outside it the menu is hidden. Any other value
                        // cancels menu mode.
                        switch (type)
                        {
                            case "down":
                            case "Right":
                            case "Left":
                                if (movableMenuMode)
                                {
                                    if (CheckNextItemMenu(type))
                                    {
                                        if (itemView?.Selected == true)
                                        {
                                            itemView.Selected = false;
                                        }
                                        TrySetFocus(SetFocusType.AutoFocus);
                                    }
                                }
                                else
                                {
                                    HideMenu();
                                }
                                break;
                            default:
                                CancelMenuMode(true, true);
                                break;
                        }
                    }
                };
                menu.ShowMenu(withAni);
                EnableOutsideTouchEvent();
            }
            else
            {
                // Here a missing view only logs and fails, without cancelling menu mode.
                if (itemView == null)
                {
                    FSLogger.ErrorC("itemView is null by GetLoadedItemView");
                    return false;
                }

                menu = new SystemMenu(menuItems, itemView, ViewPluginWrapper.GetMenuWidth(model), contentItemMinorTransitionSize, false)
                {
                    Destroyed = DisableOutsideTouchEvent,
                    CurrentType = MenuFocusState.Type,
                    SelectedTile = model?.Tile,
                    MenuReturned = (type) => ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CloseMenu)
                };
                // Always animates and ignores withAni, then moves focus into the menu and
                // announces ChangeMenu with the menu type and tile.
                menu.ShowMenu(true);
                menu.TrySetFocus();
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ChangeMenu, new MenuState(MenuFocusState.Type, model?.Tile));
                EnableOutsideTouchEvent();
            }
            return true;
        }
    }

    public class EditMenuItem : MenuItem
    {
        /// <summary>
        /// Invoked before base.OnSelected, so the move request starts before the base selection
        /// handling.
        /// </summary>
        public Action NotifyOnSelected { get; set; }
        public EditMenuItem()
        {
            ID = "editmode";
            TitleType = MenuTitleType.String;
            Title = ResourceGUI.Text(ResourceGUI.TextType.MoveTileDefaultTitle);
            SelectLoadingTime = -1;
            Enable = true;
            Visible = true;
            VoiceType = VoiceMenuType.Default;
            TitleImage = string.Empty;
        }

        /// <summary>
        /// Re-reads the title from resources, matching the constructor and CreateMoveMenu.
        /// </summary>
        public override void Update()
        {
            Title = ResourceGUI.Text(ResourceGUI.TextType.MoveTileDefaultTitle);
        }

        public override void OnSelected()
        {
            FSLogger.InfoC("OnSelected");
            NotifyOnSelected?.Invoke();
            base.OnSelected();
        }
    }

    /// <summary>
    /// Plain holder pairing an item index with X and Y positions; it has no logic of its own.
    /// </summary>
    internal class FocusCheckItem
    {
        public int ItemIndex { get; set; }
        public int ItemPostionX { get; set; }
        public int ItemPostionY { get; set; }
        public FocusCheckItem(int itemIndex, int posX, int posY)
        {
            ItemIndex = itemIndex;
            ItemPostionX = posX;
            ItemPostionY = posY;
        }
    }

    /// <summary>
    /// Plain holder for a row and column index with their spans; values are not validated and
    /// default to 0.
    /// </summary>
    internal class UIJsonDynamicThumbnailExtension
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public int RowSpan { get; set; }
        public int ColumnSpan { get; set; }
    }
}
