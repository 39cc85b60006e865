using System;
using System.Text;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The LifestyleappShowBlackscreenEventArgs class is the event data class to handle screen manager event ScreenManagerLifestyleAppShowBlackscreenChanged.
    /// </summary>
    public class LifestyleappShowBlackscreenEventArgs : EventArgs
    {
        /// <value>
        /// The value to check if the Lifestyle app show Frame Blackscreen is transited.
        /// </value>
        public int intVal
        {
            get;
            // Only this assembly can set this. It holds the first int passed by the native
            // callback.
            internal set;
        }

        /// <value>
        /// The value to check The sender name of the LifestyleApp Show Blackscreen according to ScreenManagerLifestyleAppType.
        /// </value>
        public StringBuilder strVal
        {
            get;
            // This is the StringBuilder from the native callback, not a copy. All handlers share
            // one args object, so an edit made by one handler is seen by the next.
            internal set;
        }
    }
}
