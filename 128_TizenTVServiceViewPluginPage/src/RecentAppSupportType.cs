namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Defines the type of the app list displayed on the Recent window.
    /// </summary>
    public enum RecentAppSupportType
    {
        /// <summary>
        /// No app list will be displayed.
        /// </summary>
        None,
        /// <summary>
        /// An app list will be displayed with the AUTOPLAY_REQUEST_PREVIEW value.
        /// </summary>
        WithAutoPlay,
        /// <summary>
        /// An app list will be displayed with the AUTOPLAY_REQUEST_DISMISS value.
        /// </summary>
        WithoutAutoPlay,
        // Names the ViewPlugin Home tiles (139) use.
        NONE = None,
        TYPE1 = WithAutoPlay,
        Partial = WithoutAutoPlay,
        // Names the Edenview presentation (072 with 011's src/CoBA) uses.
        BACKGROUND,
        canBackToApp,
        cannotBackToApp,
        canNotBackToNextApp,
        NotSet,
        SupportWithoutShow,
        // Names the ViewPlugin page (140) uses.
        Off = None,
    }
}
