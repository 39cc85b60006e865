/*
 * A temporary focus state for a menu opened on a tile, whose return state is derived from the menu
 * type. LauncherMenu returns to Page, SystemMenu to SystemPage and PartialMenu to PartialPage, and
 * any other type makes the constructor throw. Two menu states are equal only when both Tile and
 * Type match.
 */
using System;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class MenuState : TemporaryState
    {
        public Tile Tile { get; }

        public MenuState(FocusType focusType, Tile tile)
            : base(focusType, GetReturnState(focusType))
        {
            Tile = tile;
        }

        private static FocusType GetReturnState(FocusType currentType)
        {
            switch (currentType)
            {
                case FocusType.LauncherMenu:
                    return FocusType.Page;
                case FocusType.SystemMenu:
                    return FocusType.SystemPage;
                case FocusType.PartialMenu:
                    return FocusType.PartialPage;
                default:
                    throw new Exception("Unknown menu type: " + currentType);
            }
        }

        public override string ToString()
        {
            return Type + " tile = " + Tile?.ID;
        }

        public override bool Equals(object obj)
        {
            return obj is MenuState menu && Tile == menu.Tile && Type == menu.Type;
        }
    }
}
