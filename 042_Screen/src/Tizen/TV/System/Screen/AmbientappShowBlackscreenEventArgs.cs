using System;


namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The AmbientappShowBlackscreenEventArgs class is the event data class to handle screen manager event AmbientappShowBlackscreenChanged.
    /// </summary>
    public class AmbientappShowBlackscreenEventArgs : EventArgs
    {
        /// <value>
        /// The value to check if the Ambient app show Blackscreen is transited.
        /// </value>
        public int intVal
        {
            get;
            // Only this assembly can set this. It holds the native callback's first int; the
            // callback's string is not kept.
            internal set;
        }
    }
}
