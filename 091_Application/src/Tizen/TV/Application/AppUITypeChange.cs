using System;

namespace Tizen.TV.Application
{
    /// <summary>
    /// EventArgs for AppUITypeChange event.
    /// </summary>
    public class AppUITypeChangeEventArgs : System.EventArgs
    {
        /// <summary>
        /// The application identifier.
        /// </summary>
        public string ApplicationId { get; internal set; }

        /// <summary>
        /// The UI type.
        /// </summary>
        public UIType Type { get; internal set; }
    }

    /// <summary>
    /// This EventArgs for fullscreen application changed event.
    /// </summary>
    public class FullscreenApplicationChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// The application identifier
        /// </summary>
        public string ApplicationId { get; internal set; }
    }
}
