using System;
using System.Text;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The BLESettingResponseEventArgs class is the event data class to handle screen manager event BLESettingResponse.
    /// </summary>
    public class BLESettingResponseEventArgsEventArgs : EventArgs
    {
        /// <value>
        /// The value to check the mode of the BLE state.
        /// </value>
        public int intVal
        {
            get;
            // Only this assembly can set this. Subscribers only read it.
            internal set;
        }

        /// <value>
        /// The value to check the ota of the sender of the BLE state.
        /// </value>
        public StringBuilder strVal
        {
            get;
            // A StringBuilder is mutable, so a handler that edits it changes what any later reader
            // of these args sees.
            internal set;
        }
    }
}
