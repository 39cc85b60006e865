/*
 * A settings list layer that opens a popup SystemMenu under the focused tile when the Down key is
 * pressed. It closes that menu when data changes at or before the focused position. The single
 * `menu` field is shared state: CreateMenu replaces it, NeedUpdateMenuData compares against it,
 * OnHide hides it, and focus transitions are forwarded to it. DestroyMenu does not dispose the
 * menu. It sends an end view event chosen by MenuFocusState, and only while menu focus is current
 * and the layer is on screen, so subclasses that override the focus states get a different end
 * event.
 */
using System.Collections.Generic;
using System;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI;
using Newtonsoft.Json;
using Tizen.Applications.Messages;

using NUIComponent = Tizen.TV.FLUX.Component;
using ResourceManager = Tizen.TV.UIFW.BPI.ResourceCSFS;
using Tizen.TV.Service.CoBA.Common;
using System.Linq;
using static Tizen.TV.Service.ViewPlugin.Page.ViewPluginWrapper;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class SettingNListLayerView : CommonNListLayerView
    {
        public static readonly string TYPE = "systemlist";
        /// <summary>
        /// At most one menu exists at a time, and it stays null until CreateMenu first succeeds.
        /// </summary>
        private SystemMenu menu = null;

        protected override FocusState FocusState => new FocusState(FocusType.SETTING_LIST_FOCUS);
        protected override FocusState MenuFocusState => new FocusState(FocusType.SETTING_LIST_ITEM_OPEN_MENU_FOCUS);
        protected override bool UpdateItemsByRotation => true;

        public SettingNListLayerView(MultiLayerViewModel vm) : base(vm, null)
        {
            this.tag = "SettingNList_" + this.Serial;
        }

        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new SettingNListLayerView(vm);
        }

        internal override void ListFocusGained()
        {
            base.ListFocusGained();
        }

        internal override void ListFocusLost(bool byHide = false)
        {
            base.ListFocusLost();
        }

        public override void OnDestroy()
        {
            // DestroyMenu runs before base teardown because it reads CurrentState and
            // DisplayedOnScreen.
            this.vm.SetShowInterval(true);
            DestroyMenu();
            base.OnDestroy();
        }

        protected override void UpdateLayerStyleData()
        {
            base.UpdateLayerStyleData();
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        /// <summary>
        /// Returns true only when a popup menu was actually built. The show-on-focus path and every
        /// early exit return false.
        /// </summary>
        public override bool ShowFocusedItemMenu(bool isMovableMenu)
        {
            // check menu items
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            TileViewModel item = bridge.GetDataItem(groupIndex, itemIndex);
            if (item == null || !item.HasMenuItem())
                return false;

            // Missing extension data means show_menu_on_focus counts as false, so the popup path
            // is taken.
            ViewPluginWrapperExtension extension = item.CurrentElement?.UiExtension?.ToObject<ViewPluginWrapperExtension>();
            bool showMenuOnFocus = extension?.show_menu_on_focus ?? false;
            if (showMenuOnFocus)
            {
                // With show_menu_on_focus set, the first menu entry is triggered directly instead
                // of opening a popup, and the method still returns false.
                item.CurrentElement?.MenuData?[0]?.Selected();
            }
            else
            {
                if (item.CurrentElement?.MenuData != null && item.CurrentElement.MenuData.Count > 0)
                {
                    // The menu is anchored to the realised tile view, so a tile that is not loaded
                    // gets no menu.
                    if (baseList.GetLoadedItemView(groupIndex, itemIndex) is TileView tileView)
                    {
                        CreateMenu(item, tileView, ViewPluginWrapper.GetMenuWidth(item));
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true, meaning the open menu should be ended, in every case except one. That case
        /// is menu focus active, the layer shown, the item having menu data, its tile view loaded,
        /// and the menu itself reporting no change.
        /// </summary>
        internal bool NeedUpdateMenuData(int groupIndex, int itemIndex)
        {
            if (CurrentState.IsFocused(MenuFocusState.Type) && DisplayedOnScreen)
            {
                var item = bridge.GetDataItem(groupIndex, itemIndex);
                if (item != null)
                {
                    if (item != null && item.HasMenuItem())
                    {
                        if (baseList.GetLoadedItemView(groupIndex, itemIndex) is TileView tileView)
                        {
                            var menuData = item?.CurrentElement?.MenuData;
                            // Empty menu data with no menu object also yields true.
                            if ((menuData == null || menuData.Count <= 0) && menu == null)
                            {
                                return true;
                            }

                            // The height passed matches the one used in CreateMenu (ContentHeight
                            // × FocusedScale), so the menu compares against the geometry it was
                            // built with.
                            return menu.NeedUpdateMenu(menuData, tileView, GetMenuWidth(item), StyleData.FocusedScale * StyleData.ContentHeight);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a fresh menu for the tile from its MenuData. Empty or missing data leaves any
        /// existing menu untouched.
        /// </summary>
        internal void CreateMenu(TileViewModel tile, TileView tileView, int width)
        {
            FSLogger.DebugC("Enter!");

            List<MenuItemData> menuItems = tile?.CurrentElement?.MenuData;

            if (menuItems == null || menuItems.Count <= 0)
                return;

            // The previous menu is disposed before replacement, so two menus never coexist.
            if (this.menu != null)
            {
                this.menu.Dispose();
                this.menu = null;
            }

            // The height is the focused tile's scaled height, for example ContentHeight 100 ×
            // FocusedScale 1.1 = 110. The Destroyed callback undoes the outside-touch enabling
            // done after ShowMenu.
            this.menu = new SystemMenu(menuItems, tileView, width, StyleData.ContentHeight * StyleData.FocusedScale)
            {
                Destroyed = DisableOutsideTouchEvent,

                CurrentType = MenuFocusState.Type,
                SelectedTile = tile.Tile,
                MenuReturned = (type) => ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MENU_RETURNED_WITH_CALLBACK),
                OnItemClicked = () =>
                {
                    // A click clears Selected on the last focused item, so the tile does not stay
                    // marked once a menu entry is chosen.
                    if (this.baseList.GetLoadedItemView(LastFocusGroupIndex, LastFocusItemIndex) is NUIComponent.Component component)
                    {
                        if (component.Selected)
                        {
                            component.Selected = false;
                        }
                    }
                },
            };
            // The menu is shown and focused, outside touch is enabled, and only then is the start
            // event announced with the menu's focus type and tile.
            this.menu.ShowMenu();
            this.menu.TrySetFocus();
            EnableOutsideTouchEvent();

            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SPECIAL_FOCUSED_MENU_START_REQUEST, new MenuState(MenuFocusState.Type, tile.Tile));
            FSLogger.DebugC("Done!");
        }

        internal void DestroyMenu()
        {
            // Nothing is sent unless menu focus is current and the layer is displayed. The base
            // focus type maps to SETTING_LIST_ADD_ITEM_MENU_END, and the subclass's special focus
            // type maps to SPECIAL_FOCUSED_MENU_END_REQUEST.
            if (CurrentState.IsFocused(MenuFocusState.Type) && DisplayedOnScreen)
            {
                if (MenuFocusState.Type == FocusType.SETTING_LIST_ITEM_OPEN_MENU_FOCUS)
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SETTING_LIST_ADD_ITEM_MENU_END);
                else if (MenuFocusState.Type == FocusType.SPECIAL_FOCUSED_ITEM_MENU_FOCUS)
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SPECIAL_FOCUSED_MENU_END_REQUEST);
            }
        }

        public override void OnHide()
        {
            // The menu is hidden, not disposed, and the last focused tile's Selected flag is
            // cleared before base hiding.
            this.menu?.HideMenu();

            if (this.baseList.GetLoadedItemView(LastFocusGroupIndex, LastFocusItemIndex) is NUIComponent.Component component)
            {
                if (component.Selected)
                {
                    component.Selected = false;
                }
            }

            base.OnHide();
        }



        protected override bool ProcessKeyEvent(object source, Tizen.NUI.BaseComponents.View.KeyEventArgs args)
        {
            FSLogger.DebugC("[KeyCode] : {0} [KeyPressedName] : {1} [KeyState] : {2} [KeyTime] : {3}", args.Key.KeyCode, args.Key.KeyPressedName, FSLogger.GetEnumName(args.Key.State), args.Key.Time);

            // Keys from any source other than an FSNList are logged and not handled.
            FSNList nList = source as FSNList;
            if (nList == null)
            {
                FSLogger.ErrorC("key source view is null");
                return false;
            }

            // Only Down opens the menu, and the result of ShowFocusedItemMenu becomes the handled
            // flag.
            if (args.Key.KeyPressedName == "Down")
                return ShowFocusedItemMenu(false);

            return false;
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile, isPrecreation);

            // Example: with focus at (1,3), an insert at (1,2), at (1,3) or anywhere in group 0
            // shifts the focused item, so the menu is ended. An insert at (1,4) leaves it open.
            if (LastFocusGroupIndex > groupIndex || (LastFocusGroupIndex == groupIndex && LastFocusItemIndex >= itemIndex))
            {
                // inserted item is before of focused item
                DestroyMenu();
            }
        }

        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnUpdateItem(groupIndex, itemIndex, tile);

            // An update matters only for the focused item, and then only when its menu content or
            // geometry differs from the open menu.
            if (LastFocusGroupIndex == groupIndex && LastFocusItemIndex == itemIndex)
            {
                if (NeedUpdateMenuData(LastFocusGroupIndex, LastFocusItemIndex))
                {
                    DestroyMenu();
                }
            }
        }

        protected override void OnInsertGroup(int groupIndex, TileViewModel tile)
        {
            base.OnInsertGroup(groupIndex, tile);

            // A group change at or before the focused group (>=) can move or alter the focused
            // item, so the menu is ended.
            if (LastFocusGroupIndex >= groupIndex)
            {
                // inserted group is before of focused item
                DestroyMenu();
            }
        }

        protected override void OnRemoveGroup(int groupIndex)
        {
            base.OnRemoveGroup(groupIndex);

            if (LastFocusGroupIndex >= groupIndex)
            {
                // removed group is before of focused item
                DestroyMenu();
            }
        }

        protected override void OnUpdateGroup(int groupIndex, TileViewModel tile)
        {
            base.OnUpdateGroup(groupIndex, tile);

            if (LastFocusGroupIndex >= groupIndex)
            {
                // updated group is before of focused item
                DestroyMenu();
            }
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);

            // This uses the same rule as insertion. With focus at (2,5), removing (2,5), (2,0) or
            // any item in groups 0–1 ends the menu, while removing (2,6) does not.
            if (LastFocusGroupIndex > groupIndex || (LastFocusGroupIndex == groupIndex && itemIndex <= LastFocusItemIndex))
            {
                // removed item is before of focused item
                DestroyMenu();
            }
        }

        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            // The menu is ended before the base rebuilds the list, while the focus state it checks
            // is still intact.
            DestroyMenu();

            base.ResetViews(needDefaultFocus, defaultFocus);
        }

        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            // Focus transitions are forwarded only to the open menu, if any. The base handler is
            // not called here.
            menu?.OnFocusTransition(oldFocus, newFocus, animate);
        }
    }
}
