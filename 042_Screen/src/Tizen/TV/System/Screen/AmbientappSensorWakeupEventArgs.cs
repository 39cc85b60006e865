using System;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The AmbientappSensorWakeupEventArgs class is the event data class to handle screen manager event AmbientappSensorWakeup.
    /// </summary>
    public class AmbientappSensorWakeupEventArgs : EventArgs
    {
        /// <value>
        /// The value to check if the Ambient app Sensor Wake Up is transited from blackscreen display mode, or notification mode to screen_manager_set_ambient mode.
        /// </value>
        public int value
        {
            get;
            // Only this assembly can set this. ScreenImpl copies in the first int of the native
            // sensor wakeup callback.
            internal set;
        }
    }
}
