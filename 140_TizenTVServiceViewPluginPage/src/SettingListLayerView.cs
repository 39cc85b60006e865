/*
 * Setting list layer of type "systemlist" that opens a SystemMenu for the focused tile when Down
 * is pressed. ShowFocusedItemMenu either selects the first menu item directly when the tile's UI
 * extension sets show_menu_on_focus, or builds a menu anchored to the loaded tile view; the menu
 * field holds one menu at a time. Item and group inserts, removals and updates request menu
 * destruction through a view event when the change is at or before the last focused position, and
 * updated non-focused items are dimmed while the system list has focus. The key handler is
 * attached in CreateViews and detached in OnDestroy.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class SettingListLayerView : CommonListLayerView
    {
        public static readonly string TYPE = "systemlist";

        /// <summary>
        /// Each read builds a new list focus state.
        /// </summary>
        protected override FocusState FocusState => new FocusState(FocusType.List);
        protected override bool UpdateItemsByRotation => true;

        /// <summary>
        /// The open SystemMenu; it is null until CreateMenu first runs and is replaced on each
        /// later call.
        /// </summary>
        private SystemMenu menu = null;

        public SettingListLayerView(MultiLayerViewModel vm) : base(vm, null)
        {
        }

        /// <summary>
        /// The description is ignored; the view is built from the model alone.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.Debug(nameof(Alloc));
            return new SettingListLayerView(vm);
        }

        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);
            baseList.KeyEvent += OnKeyEvent;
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
            // The key handler is detached only when the list exists.
            if (baseList != null) {
                baseList.KeyEvent -= OnKeyEvent;
            }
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

        internal bool ShowFocusedItemMenu()
        {
            // Returns true only when a menu was actually opened, so the Down key is reported as
            // unhandled when the tile is missing, has no menu items, shows its menu on focus, or
            // its item view is not loaded.
            baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            var tile = bridge.GetDataItem(groupIndex, itemIndex);
            if (tile == null)
                return false;

            if (!tile.HasMenuItem())
                return false;

            ViewPluginWrapper.ViewPluginWrapperExtension extension = tile.CurrentElement?.UiExtension?.
                                                                             ToObject<ViewPluginWrapper.ViewPluginWrapperExtension>();
            bool showMenuOnFocus = extension?.show_menu_on_focus ?? false;
            // With show_menu_on_focus, press feedback is turned off and the first menu item is
            // selected immediately instead of showing a menu.
            if (showMenuOnFocus)
            {
                baseList.PressFeedbackEnabled =  false;
                List<MenuItemData> menuData = tile.CurrentElement?.MenuData;
                menuData?[0]?.Selected();
                return false;
            }
            List<MenuItemData> menus = tile.CurrentElement?.MenuData;
            if (menus != null && menus.Count > 0)
            {
                TileView itemView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
                if (itemView != null)
                {
                    // Selection state is turned on for the list before the menu is opened against
                    // this item view.
                    baseList.StateSelectEnabled = true;
                    CreateMenu(tile, itemView,
                               ViewPluginWrapper.GetMenuWidth(tile));
                    return true;
                }
            }

            return false;
        }

        internal bool NeedUpdateMenuData(int groupIndex, int itemIndex)
        {
            // Returns false only when the system list has focus, the layer is visible, the item
            // and its view are loaded, and the open menu reports no change for the current menus
            // and width. Every other path, including having no open menu, returns true.
            if (CurrentState.IsFocused(FocusType.SystemList) && isVisible)
            {
                TileViewModel tile = bridge.GetDataItem(groupIndex, itemIndex);
                if (tile != null && tile.HasMenuItem())
                {
                    TileView view = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
                    if (view != null)
                    {
                        List<MenuItemData> menus = tile.CurrentElement?.MenuData;
                        if ((menus == null || menus.Count == 0) && menu == null)
                        {
                            return true;
                        }
                        return menu?.NeedUpdateMenu(menus, view,
                                                    ViewPluginWrapper.GetMenuWidth(tile)) ?? true;
                    }
                }
            }

            return true;
        }

        internal void CreateMenu(TileViewModel tile, TileView tileView, int width)
        {
            FSLogger.Debug("Enter!");

            List<MenuItemData> menus = tile?.CurrentElement?.MenuData;
            if (menus == null || menus.Count <= 0)
            {
                return;
            }

            bool dim = false;
            if (tile?.CurrentElement?.UiExtension != null)
            {
                ViewPluginWrapper.ViewPluginWrapperExtension extension = tile.CurrentElement.UiExtension.
                                                                              ToObject<ViewPluginWrapper.
                                                                                  ViewPluginWrapperExtension>();
                dim = extension?.dim ?? false;
            }

            // Any previous menu is disposed first, so only one menu is alive at a time.
            if (menu != null)
            {
                menu.Dispose();
                menu = null;
            }
            menu = new SystemMenu(menus, tileView, width);

            // Leaving the menu sends HideMenu; opening it sends ShowMenu with the SystemList focus
            // and the tile.
            menu.MenuReturned = (string type) => ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideMenu);
            menu.ShowMenu();
            menu.TrySetFocus();

            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ShowMenu, new MenuState(FocusType.SystemList, tile.Tile));
            FSLogger.Debug("Done!");
        }

        internal void DestroyMenu()
        {
            // Only sends DestroyMenu while the system list has focus and the layer is visible; the
            // menu field itself is not cleared here.
            if (CurrentState.IsFocused(FocusType.SystemList) && isVisible)
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.DestroyMenu);
            }
        }

        public override void OnHide()
        {
            // Any open menu is hidden, and the selected state left on the last focused item is
            // cleared before the base hide runs.
            menu?.HideMenu(false);
            var itemView = baseList.GetLoadedItemView(lastFocusGroupIndex, lastFocusItemIndex);
            if (itemView != null)
            {
                if (itemView.Selected)
                {
                    itemView.Selected = false;
                }
            }
            base.OnHide();
        }

        private bool OnKeyEvent(object source, View.KeyEventArgs args)
        {
            if (args == null || args.Key == null)
            {
                FSLogger.Debug("Received null key event");
                return false;
            }

            FSLogger.Debug($"SettingList.KeyEventHandler [KeyCode] : {args.Key.KeyCode} [KeyPressedName] : {args.Key.KeyPressedName} [KeyState] : {args.Key.State} [KeyTime] : {args.Key.Time}");

            // Only key-down events are handled, and Down is the only key that acts.
            if (args.Key.State != Key.StateType.Down)
            {
                return false;
            }

            var itemView = source as Tizen.TV.FLUX.Component.ListH;
            if (itemView == null)
            {
                //Can not be a null. leave a log
                FSLogger.Error("key source view is null");
                return false;
            }

            switch (args.Key.KeyPressedName)
            {
                case "Down":
                    
                    return ShowFocusedItemMenu();
            }

            return false;
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile);

            // A dummy tile that has an ID triggers a create request for that ID and its parent.
            if (tile?.Tile?.ID != null && tile?.Tile?.Dummy == true)
            {
                RequestManager.GetInstance().RequestCreate(tile.Tile.ID, tile.Tile.Parent);
            }

            // An insert at or before the last focus shifts it. For example, with the last focus at
            // (1,3), an insert at (1,2) or anywhere in group 0 destroys the menu.
            if (lastFocusGroupIndex > groupIndex || (lastFocusGroupIndex == groupIndex && lastFocusItemIndex >= itemIndex))
            {
                DestroyMenu();
            }
        }

        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnUpdateItem(groupIndex, itemIndex, tile);

            // An update to the last focused item destroys the menu only when NeedUpdateMenuData
            // reports changed data; other loaded items are dimmed to 0.4 while the system list has
            // focus and is visible.
            if (lastFocusGroupIndex == groupIndex && lastFocusItemIndex == itemIndex)
            {
                if (NeedUpdateMenuData(lastFocusGroupIndex, lastFocusItemIndex))
                {
                    DestroyMenu();
                }
            }
            else if (CurrentState.IsFocused(FocusType.SystemList) && isVisible)
            {
                var view = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
                if (view != null)
                {
                    view.Opacity = 0.4f;
                }
            }
        }

        protected override void OnInsertGroup(int groupIndex, TileViewModel tile)
        {
            base.OnInsertGroup(groupIndex, tile);

            // A group change at or before the focused group destroys the menu; for example, with
            // focus in group 2, a change to group 0, 1 or 2 does so. The same rule holds for group
            // removal and update below.
            if (lastFocusGroupIndex >= groupIndex)
            {
                DestroyMenu();
            }
        }

        protected override void OnRemoveGroup(int groupIndex)
        {
            base.OnRemoveGroup(groupIndex);

            if (lastFocusGroupIndex >= groupIndex)
            {
                DestroyMenu();
            }
        }

        protected override void OnUpdateGroup(int groupIndex, TileViewModel tile)
        {
            base.OnUpdateGroup(groupIndex, tile);

            if (lastFocusGroupIndex >= groupIndex)
            {
                DestroyMenu();
            }
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);

            // Same rule as for inserts: a removal at or before the last focus destroys the menu.
            if (lastFocusGroupIndex > groupIndex || (lastFocusGroupIndex == groupIndex && lastFocusItemIndex >= itemIndex))
            {
                DestroyMenu();
            }
        }

        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            // The menu is destroyed before the base reset rebuilds the views.
            DestroyMenu();
            base.ResetViews(needDefaultFocus, defaultFocus);
        }

        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            // Only the menu reacts to focus transitions; the base implementation is not called.
            menu?.OnFocusTransition(oldFocus, newFocus, animate);
        }
    }
}
