namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// None is the last member, not the default value 0.
    /// </summary>
    public enum FocusType
    {
        SideBar,
        Popup,
        Page,
        SystemPage,
        LauncherMenu,
        SystemMenu,
        ExternalPage,
        PartialPage,
        PartialMenu,
        None,
        // Name the ViewPlugin Home tiles (139) use.
        FOCUS_TO_PAGE = Page,
        // Names the Edenview presentation (072 with 011's src/CoBA) uses.
        BackgroundFocused = None + 1,
        Base,
        FocusTransferring,
        Menu,
        RowFocused,
        Tile,
        UI,
        // Names the ViewPlugin page (140) uses; its launcher row's menu is the launcher menu, its system list's the system menu.
        AppEditViewMenu = LauncherMenu, SETTING_LIST_ITEM_OPEN_MENU_FOCUS = SystemMenu,
        AREA = UI + 1, BOTTOM, Browser, COLLECTION, Content, ContextMenu, Current, EditList, Focus, Home, MenuFocus,
        MenuR1F1, MenuR1F2, MenuR2F1, NListLayer, NotInterestedMenu, NotInterestedSubMenu, PageControlC, QuickSetting, SCROLL,
        SETTING_LIST_FOCUS, SETTING_PARTIAL_UIN_FOCUS, SPECIAL_FOCUSED_ITEM_MENU_FOCUS,
        SetCurrentFocusView, System, Transformation,
    }
}
