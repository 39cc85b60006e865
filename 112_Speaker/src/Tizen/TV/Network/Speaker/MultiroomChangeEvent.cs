using System;
namespace Tizen.TV.Network.Speaker
{
    /// <summary>
    /// MultiroomChangeEvent multi room change event.
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    public class MultiroomChangeEvent : EventArgs
    {
        /// <summary>
        /// MultiroomChangeType
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public uint MultiroomChangeType
        {
            // Set only from the native multi-room callback, where it carries the data length
            // reported with the event.
            get;
            internal set;
        }
    }
}
