using System;

namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// Defines the Downloadable Applications exception type
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    public class DownLoadableAppException : Exception
    {
        /// <summary>
        /// Represents the Downloadable Applications exception error message
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string ErrorMessage { get; }

        /// <summary>
        /// Constructs the Downloadable Applications exception instance
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public DownLoadableAppException(string message): base(message)
        {
            // ErrorMessage holds the same string passed to the base constructor, so it matches
            // Message unless a subclass overrides Message; a null message stays null here.
            ErrorMessage = message;
        }
    }
}
