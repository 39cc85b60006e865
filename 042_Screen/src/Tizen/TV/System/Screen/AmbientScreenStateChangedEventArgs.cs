using System;
using System.Text;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The AmbientScreenStateChangedEventArgs class is the event data class to handle screen manager event AmbientScreenStateChanged.
    /// </summary>
    public class AmbientScreenStateChangedEventArgs : EventArgs
    {
        /// <value>
        /// The value to check ambient screen state.
        /// </value>
        public int intVal
        {
            get;
            // Only this assembly can set this. It holds the first int passed by the native
            // callback.
            internal set;
        }

        /// <value>
        /// The value to check the name of the requester.
        /// </value>
        public StringBuilder strVal
        {
            get;
            // This is the native callback's StringBuilder, not a copy. Every handler gets the same
            // args, so edits carry over.
            internal set;
        }
    }
}
