namespace Tizen.TV.Application
{
    /// <summary>
    /// The UIType class provides constants for the possible values of UIType.
    /// </summary>
    public enum UIType
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// FULLSCREEN UI.
        /// </summary>
        Fullscreen = 0,
        /// <summary>
        /// PARTIAL UI.
        /// </summary>
        Partial = 1,
        /// <summary>
        /// POPUP UI.
        /// </summary>
        Popup = 2,
        /// <summary>
        /// CONTROL UI.
        /// </summary>
        Control = 3,
        /// <summary>
        /// NOTICE UI.
        /// </summary>
        Notice = 4,
        Watch = Notice,
        Notification = Popup,
        Launcher = Fullscreen,
    }
}
