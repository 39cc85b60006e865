using System;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The AmbientappWakeupEventArgs class is the event data class to handle screen manager event AmbientappWakeup.
    /// </summary>
    public class AmbientappWakeupEventArgs : EventArgs
    {
        /// <value>
        /// The value to check if the Ambient app Wake Up is transited from blackscreen display mode, or notification mode to screen_manager_set_ambient mode.
        /// </value>
        public int value
        {
            get;
            // Only this assembly can set this. ScreenImpl copies in the first int the native
            // wakeup callback passes.
            internal set;
        }
    }
}
