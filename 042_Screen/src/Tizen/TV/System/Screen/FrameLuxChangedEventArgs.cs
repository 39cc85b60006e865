using System;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The FrameLuxChangedEventArgs class is the event data class to handle screen manager event FrameLuxChanged.
    /// </summary>
    public class FrameLuxChangedEventArgs : EventArgs
    {
        /// <value>
        /// The value to check a lux level.
        /// </value>
        public int intVal
        {
            get;
            // Only this assembly can set this. It holds the native callback's first int; the
            // string is dropped.
            internal set;
        }
    }
}
