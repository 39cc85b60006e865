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
    }
}
