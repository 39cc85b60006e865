namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Which screen a view event comes from, handed as the second parameter of ViewEventArgs
    /// (written from its caller, 140's BaseMenu, which shows the loading view over a banner).
    /// </summary>
    public enum ViewPriority
    {
        BANNER_SCREEN,
    }
}
