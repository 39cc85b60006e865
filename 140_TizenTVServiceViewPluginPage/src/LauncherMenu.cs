/*
 * Builds the launcher menu as a list that hangs below its anchor. In portrait mode it has shorter
 * rows, less padding and a narrower width. The constructor builds the list, so the menu is ready
 * to show once it has been constructed.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin;
using System;
using System.Collections.Generic;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    using Tizen.TV.Service.CoBA.Common;
    internal class LauncherMenu : BaseMenu
    {

        /// <summary>
        /// These are read on each access, so the portrait state at construction sets the height.
        /// For example, 3 items give 10*3 + (2+1)*2 = 36 in landscape and 6*3 + (1+1)*2 = 22 in
        /// portrait.
        /// </summary>
        protected override int ButtonItemHeight => CurrentState.PortraitMode ? 6 : 10;

        protected override UInt16 TopPadding => CurrentState.PortraitMode ? (UInt16)1 : (UInt16)2;
        protected override UInt16 LeftPadding => CurrentState.PortraitMode ? (UInt16)1 : (UInt16)3;

        public LauncherMenu(List<MenuItemData> datas, object parent, float focusedHeight, bool movableMenu = true) : base(datas, parent, movableMenu)
        {
            if (parent == null)
            {
                return;
            }

            CurrentType = FocusType.NotInterestedMenu;

            normalSize.Width = (CurrentState.PortraitMode? 26 : 38); 

            defaultFocusIndex = 0; 
            CreateButtons();
            // The list's top edge pins to the bottom center of its parent, so a positive Y moves
            // it further down.
            buttonListOption.ParentOrigin = ParentOrigin.BottomCenter;
            buttonListOption.PivotPoint = ParentOrigin.TopCenter;
            buttonListOption.PositionUsesPivotPoint = true;
            UIPlate uiPlat = buttonListOption.GetElement("UIPlate") as UIPlate;
            if (uiPlat != null)
            {
                uiPlat.ThemeBackgroundPlaneColorChip = VPGUIConfig.MENU_COLORCHIP;
            }

            buttonListOption.PositionUsesPivotPoint = true;
            buttonListOption.UpdateLayout();

            if (parent is FSNList && focusedHeight > 0)
            {
                // Half the focused item's height plus one. For example, a height of 9 gives 4 + 1
                // = 5.
                buttonListOption.UnitPositionY = (int)(focusedHeight/2.0f) + 1;
            }
            else if (parent is TileView)
            {
                buttonListOption.UnitPositionY = 1;  // position by center (TileView)
            }
        }

    }
}
