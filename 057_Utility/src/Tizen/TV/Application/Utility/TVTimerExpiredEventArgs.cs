using System;

namespace Tizen.TV.Application.Utility
{
    /// <summary>
    /// Provides data for the ExpiredEvent event.
    /// </summary>
    public class TVTimerExpiredEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TVTimerExpiredEventArgs class.
        /// </summary>
        /// <param name="item">The expired timer item.</param>
        /// <since_tizen> 3 </since_tizen>
        public TVTimerExpiredEventArgs(TVTimer item)
        {
            Item = item;
        }

        /// <summary>
        /// Gets the expired timer item.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public TVTimer Item
        {
            get;
            private set;
        }
    }
}
