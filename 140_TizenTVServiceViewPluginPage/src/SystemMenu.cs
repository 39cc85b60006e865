/*
 * Builds a system menu that sits above its anchor, is at least 33 units wide and by default
 * ignores Left and Right. Its NeedUpdateMenu overload returns true, meaning rebuild, when the
 * parent differs, the data is null or the clamped width changes. Otherwise it moves the list and
 * refreshes its rows in place.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin;
using System.Collections.Generic;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    using Tizen.TV.Service.CoBA.Common;
    internal class SystemMenu : BaseMenu
    {
        readonly int minWidthSize = 33;

        public SystemMenu(List<MenuItemData> datas, object parent, int width, float focusedHeight, bool movableMenu = false) : base(datas, parent, movableMenu)
        {
            if (parent == null)
            {
                return;
            }

            // Widths of 33 or less become 33. For example, 20 gives 33 and 40 stays 40.
            normalSize.Width = width > minWidthSize ? width : minWidthSize;

            defaultFocusIndex = 0; 
            CreateButtons();
            buttonListOption.ParentOrigin = ParentOrigin.TopCenter;
            buttonListOption.PivotPoint = ParentOrigin.BottomCenter;
            buttonListOption.PositionUsesPivotPoint = true;
            UIPlate uiPlat = buttonListOption.GetElement("UIPlate") as UIPlate;
            if (uiPlat != null)
            {
                uiPlat.ThemeBackgroundPlaneColorChip = VPGUIConfig.MENU_COLORCHIP;
            }
            buttonListOption.UpdateLayout();

            if (parent is FSNList && focusedHeight > 0)
            {
                // Lifts the menu above the focused item by half its height plus two. For example,
                // a height of 9 gives -4 - 2 = -6.
                buttonListOption.UnitPositionY = -(int)(focusedHeight / 2.0f) - 2;
            }
            else if (parent is TileView)
            {
                buttonListOption.UnitPositionY = -2;  // position by center (TileView)
            }
        }

        public bool NeedUpdateMenu(List<MenuItemData> datas, object parent, int width, float focusedHeight)
        {
            if (!(parent != null && this.parent == parent && datas != null))
            {
                return true;
            }
            // Compares against the same clamped width the constructor stored, so two widths that
            // are both 33 or less count as equal.
            if (normalSize.Width != (width > minWidthSize ? width : minWidthSize))
            {
                return true;
            }

            if (parent is FSNList && focusedHeight > 0)
            {
                buttonListOption.UnitPositionY = -((int)(focusedHeight / 2.0f) + 2);
            }
            else if (parent is TileView)
            {
                buttonListOption.UnitPositionY = -2;  // position by center (TileView)
            }

            return NeedUpdateMenu(datas);
        }
    }
}
