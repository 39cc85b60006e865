namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Defines the different window show modes of the UI.
    /// </summary>
    public enum ShowMode
    {
        /// <summary>
        /// Defines invalid state mode.
        /// </summary>
        None,
        /// <summary>
        /// Defines the window to be shown in the home state mode.
        /// </summary>
        Home,
        /// <summary>
        /// Defines the window to be shown in the system state mode.
        /// </summary>
        System,
        /// <summary>
        /// Defines the window to be shown in the system launcher state mode.
        /// </summary>
        SystemLauncher,
        /// <summary>
        /// Defines the window to be shown in the partial user interface state mode with home state.
        /// </summary>
        PartialUIWithHome,
        /// <summary>
        /// Defines the window to be shown in the partial user interface state mode.
        /// </summary>
        PartialUI,
        // Names the Edenview presentation (072 with 011's src/CoBA) uses.
        CEC,
        ExternalApp,
        MainUI,
        // The window hider's name of the mode the home shows in (set as MainUI on resume): Back hides the home there.
        Full = MainUI,
        Partial,
        PARTIAL_5,
        PartialMenu,
        Passive,
        Portal,
        PreviewFocused,
        SHOW_FULL_PAGE,
        ShowNextHome,
        SmartHub,
        // Names the ViewPlugin page (140) uses.
        OnExtraSetup, OnSetup, PREVIEW, WindowFocused, WindowFocusedForLauncher,
    }
}
