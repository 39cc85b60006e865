/*
 * Builds the context submenu for a source component by comparing the set of item kinds already in
 * a menu with the set the component now enables. Both sets are bit flags. The current set comes
 * from the runtime types of the existing items, and the new set comes from asking the component,
 * as an IMenuEnabler, about each entry in a fixed mapping table. When the two sets match, the
 * existing list is kept, and only its visibility is refreshed. Otherwise a new list is built in a
 * fixed order, with delegates bound to the component as an IMenuDelegator. In both cases,
 * visibility is set from the static VisibleOffFlag and the wall property.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class SourceMenuCreator
    {
        /// <summary>
        /// Each value is a distinct power of two, so item kinds combine with OR and can be tested
        /// with AND. Example: Edit and AddToHome together give 4 | 1 = 5.
        /// </summary>
        [Flags]
        public enum MenuItemType
        {
            None = 0,
            AddToHome = 1,
            AnynetPlus = 2,
            Edit = 4,
            SetUpTV = 8,
            UniversalRemote = 16,
            ViewInformation = 32,
        }

        /// <summary>
        /// Each enabler check switches on exactly one item kind. All six non-None item kinds
        /// appear, so only these checks decide the new flags.
        /// </summary>
        private static readonly Dictionary<MenuEnablerType, MenuItemType> menuMappingTable = new Dictionary<MenuEnablerType, MenuItemType>()
        {
            { MenuEnablerType.MbrAbility,       MenuItemType.UniversalRemote },
            { MenuEnablerType.NotDuplicated,    MenuItemType.AddToHome },
            { MenuEnablerType.Editable,         MenuItemType.Edit },
            { MenuEnablerType.AnynetPlus,       MenuItemType.AnynetPlus },
            { MenuEnablerType.Usb,              MenuItemType.ViewInformation },
            { MenuEnablerType.SetUpTVAvailable, MenuItemType.SetUpTV }
        };

        /// <summary>
        /// This is an OR flag for displaying the menu.
        /// If any of the set flag fulfil conditon, the relevant menu will NOT be displayed.
        /// </summary>
        public static MenuItemType VisibleOffFlag { get; set; }  = MenuItemType.None;

        /// <summary>
        /// Example: an existing menu holding Edit and AddToHome gives 5. If the component enables
        /// only Editable and NotDuplicated, the new flags are also 5, and the same list object is
        /// returned. If Usb is enabled as well, the new flags are 37, and a fresh list is built.
        /// </summary>
        public static List<MenuItem> CreateSubMenuList ( Component component, List<MenuItem> menu )
        {
            GetCurrentMenuItems(menu, out MenuItemType flagsOfCurrent);
            GetNewMenuItems(component, out MenuItemType flagsOfNew);

            // A null menu gives None. If the component also enables nothing, the flags match, and
            // null is returned, since visibility skips null.
            if ( flagsOfCurrent == flagsOfNew )
            {
                ApplyMenuVisiblity(ref menu);
                return menu;
            }

            FSLogger.InfoC("Create NEW Menu Items!!!");

            List<MenuItem> list = new List<MenuItem>();

            // Items are added in this order: SetUpTV, UniversalRemote, AnynetPlus, Edit,
            // ViewInformation, AddToHome. Every branch that binds a delegate casts the component
            // to IMenuDelegator, which throws InvalidCastException if the component does not
            // implement it.
            if ( ( flagsOfNew & MenuItemType.SetUpTV ) == MenuItemType.SetUpTV )
            {
                list.Add(new SetUpTVMenuItem( new DelegateGetPayloadForSetUpTVMenu(((IMenuDelegator)component).DelegateGetPayloadForSetUpTVMenu) ));
            }

            if ( ( flagsOfNew & MenuItemType.UniversalRemote ) == MenuItemType.UniversalRemote )
            {
                list.Add(new UniversalRemotMenuItemMenuItem());
            }

            if ( ( flagsOfNew & MenuItemType.AnynetPlus ) == MenuItemType.AnynetPlus )
            {
                list.Add(new AnynetPlusMenuItem());
            }

            if ( ( flagsOfNew & MenuItemType.Edit ) == MenuItemType.Edit )
            {
                list.Add(new EditMenuItem(component, new DelegateGetPayloadForEditMenu(((IMenuDelegator)component).DelegateGetPayloadForEditMenu) ));
            }

            if ( ( flagsOfNew & MenuItemType.ViewInformation) == MenuItemType.ViewInformation )
            {
                list.Add(new ViewInformationMenuItem(new DelegateGetDetailInformation(((IMenuDelegator)component).DelegateGetDetailInformation) ));
            }

            if ( ( flagsOfNew & MenuItemType.AddToHome ) == MenuItemType.AddToHome)
            {
                list.Add(new AddToHomMenuItem(new DelegateAddToHome(((IMenuDelegator)component).DelegateAddToHome) ));
            }

            ApplyMenuVisiblity(ref list);
            return list;
        }

        /// <summary>
        /// Derives flags only from the item types. Items of any other type add no bits, and
        /// repeated items of one type set the same bit once.
        /// </summary>
        private static void GetCurrentMenuItems ( List<MenuItem> menu, out MenuItemType flags )
        {
            flags = MenuItemType.None;

            if ( menu == null )
            {
                return;
            }

            foreach ( MenuItem item in menu )
            {
                if ( item is AddToHomMenuItem )
                {
                    flags |= MenuItemType.AddToHome;
                }
                else if ( item is AnynetPlusMenuItem )
                {
                    flags |= MenuItemType.AnynetPlus;
                }
                else if ( item is EditMenuItem )
                {
                    flags |= MenuItemType.Edit;
                }
                else if ( item is SetUpTVMenuItem )
                {
                    flags |= MenuItemType.SetUpTV;
                }
                else if ( item is UniversalRemotMenuItemMenuItem )
                {
                    flags |= MenuItemType.UniversalRemote;
                }
                else if ( item is ViewInformationMenuItem )
                {
                    flags |= MenuItemType.ViewInformation;
                }
            }

            FSLogger.InfoC("   Current MentItem Flags : %s1", FSLogger.GetEnumName(flags));
        }

        private static void GetNewMenuItems (Component component, out MenuItemType flags )
        {
            // The component must implement IMenuEnabler. Otherwise menuEnabler is null, and the
            // first CheckMenuEnabler call throws NullReferenceException.
            IMenuEnabler menuEnabler = component as IMenuEnabler;
            flags = MenuItemType.None;

            foreach ( KeyValuePair<MenuEnablerType, MenuItemType> item in menuMappingTable )
            {
                if ( menuEnabler.CheckMenuEnabler(item.Key) )
                {
                    flags |= item.Value;
                }
            }

            FSLogger.InfoC("   New MenuItem Flags : %s1", FSLogger.GetEnumName(flags));
        }

        /// <summary>
        /// Only SourceMenuItemBase items are touched, and other items keep their Visible value.
        /// </summary>
        private static void ApplyMenuVisiblity(ref List<MenuItem> menuList )
        {
            if ( menuList == null )
            {
                return;
            }

            foreach ( MenuItem item in menuList )
            {
                if ( item is SourceMenuItemBase )
                {
                    SourceMenuItemBase sourceMenuItem = item as SourceMenuItemBase;
                    // An item is hidden on The Wall, or when its type is set in VisibleOffFlag.
                    // Example: with VisibleOffFlag = Edit | AddToHome, those two items are hidden
                    // and the rest are shown. Since HasFlag of zero is always true, an item whose
                    // type is None would be hidden.
                    item.Visible = !( FSSystemProperty.IsTheWall || VisibleOffFlag.HasFlag(sourceMenuItem.SourceMenuType) );
                    FSLogger.InfoC("        Menu:[%s1] Visible:[%s2]", FSLogger.GetEnumName(sourceMenuItem.SourceMenuType), item.Visible ? "T" : "F");
                }
            }
        }
    }
}
