/*
 * Implements the "applist" edit-mode list layer, which opens a LauncherMenu on a tile after a long
 * press or a ShowMenu call. ShowMenu checks that the tile has menu data, replaces any open menu,
 * builds a new one on the loaded item view and turns on outside-touch handling until that menu is
 * destroyed. The menu's return callback decides what happens next: in movable mode an Up, Right or
 * Left return moves to the next item's menu, otherwise the menu hides or menu mode is cancelled.
 */
using System;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

using Tizen.TV.UIFW.UIConfig;

using Tizen.TV.Service.ViewPlugin.Common;

using TSize = System.Int32;

#pragma warning disable

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class AppEditNListLayerView : EditModeNListLayerView
    {

        /// <summary>
        /// Returned by GetLayerType; it does not start with "system", so NListHomeBridge gives this
        /// layer's dividers the content height.
        /// </summary>
        public static readonly string TYPE = "applist";

        public AppEditNListLayerView(MultiLayerViewModel vm) : base(vm)
        {
            tag = "applist_" + Serial.ToString();
        }

        /// <summary>
        /// The description argument is not read; every call builds a fresh layer on the given view
        /// model.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new AppEditNListLayerView(vm);
        }
        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);
            baseList.EditModeFocusedItemUnitGap = 12;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Returns true only when RequestMenu accepts the tile; a missing view model passes a null
        /// tile to RequestMenu.
        /// </summary>
        protected override bool LongPressAction(int groupIndex, int itemIndex)
        {
            TileViewModel item = vm.GetTileViewModel(groupIndex, itemIndex);
            if(RequestMenu(item?.Tile)) {
                FocusToMenu();
                return true;
            }
            return false;
        }

        protected override FocusType GetMenuFocusType()
        {
            return FocusType.AppEditViewMenu;
        }
        protected override FocusType GetPageFocusType()
        {
            return FocusType.NListLayer;
        }

        protected override bool ShowMenu(int groupIndex, int itemIndex, bool isMovableMenu, bool withAni = true)
        {
            FSLogger.InfoC("Enter %d1, %d2", groupIndex, itemIndex);
            // The base result is not checked, so this method's return value depends only on the
            // menu data and the loaded item view.
            base.ShowMenu(groupIndex, itemIndex, isMovableMenu, withAni);

            Tile itemData  = bridge.GetDataItem(groupIndex, itemIndex)?.Tile;
            if(false == HasMenu(itemData, out var menuData, true)) {
                return false;
            }

            // Disposing the previous menu first keeps at most one LauncherMenu alive per layer.
            menu?.Dispose();
            menu = null;

            TileView itemView = null;
            // Only items the list has already loaded return a view; for any other item no menu is
            // built and false is returned.
            itemView = baseList.GetLoadedItemView(groupIndex, itemIndex) as TileView;
            if(itemView == null) {
                FSLogger.ErrorC("itemView is null by GetLoadedItemView");
                return false;
            }

            // The height argument is content height times focused scale; for example, 200 × 1.1
            // gives 220.
            menu = new LauncherMenu(menuData, baseList, StyleData.ContentHeight * StyleData.FocusedScale, true);
            // Pairs with EnableOutsideTouchEvent below, so outside touch is turned off whenever
            // the menu goes away.
            menu.Destroyed = DisableOutsideTouchEvent;
            menu.CurrentType = MenuFocusState.Type;
            menu.MenuReturned = (type) => {
                switch (type) {
                    case "Up":
                    case "Right":
                    case "Left":
                        // In movable mode the selection is cleared only when CheckNextItemMenu
                        // succeeds, and focus then goes to auto focus.
                        if (movableMenuMode) {
                            if(CheckNextItemMenu(type)) {
                                if(itemView?.Selected ?? false) {
                                    itemView.Selected = false;
                                }
                                TrySetFocus(SetFocusType.AutoFocus, -1);
                            }
                        } else {
                            HideMenu();
                        }
                        break;
                    default:
                        CancelMenuMode();
                        break;
                }
            };

            menu.ShowMenu(withAni);
            EnableOutsideTouchEvent();

            return true;
        }
        internal override string GetLayerType()
        {
            return TYPE;
        }

    }
}
