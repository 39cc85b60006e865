using System;
using System.Text;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The LifestyleappWakeupEventArgs class is the event data class to handle screen manager event LifestyleappWakeupChanged.
    /// </summary>
    public class LifestyleappWakeupEventArgs : EventArgs
    {
        /// <value>
        /// The value to check if the Lifestyle app Wake Up is transited.
        /// </value>
        public int intVal
        {
            get;
            // Only this assembly can set this. It holds the first int passed by the native
            // callback.
            internal set;
        }

        /// <value>
        /// The value to check The sender name of the LifestyleApp Wake Up according to ScreenManagerLifestyleAppType.
        /// </value>
        public StringBuilder strVal
        {
            get;
            // This is the StringBuilder from the native callback, stored as is. All handlers share
            // this args object, so one handler's edits reach the rest.
            internal set;
        }
    }
}
