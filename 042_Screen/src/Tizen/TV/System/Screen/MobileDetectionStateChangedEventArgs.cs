using System;
using System.Text;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The MobileDetectionStateChangedEventArgs class is the event data class to handle screen manager event MobileDetectionStateChanged.
    /// </summary>
    public class MobileDetectionStateChangedEventArgs : EventArgs
    {
        /// <value>
        /// The value to check the mode of the WIFI state.
        /// </value>
        public int intVal
        {
            get;
            // Only this assembly can set this. It holds the first int passed by the native
            // callback.
            internal set;
        }

        /// <value>
        /// The value to check the ota of the sender of the WIFI state.
        /// </value>
        public StringBuilder strVal
        {
            get;
            // This is the native callback's StringBuilder, stored as is. Every handler gets the
            // same args, so one handler's edits show in the next.
            internal set;
        }
    }
}
