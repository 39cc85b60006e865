using System;

namespace Tizen.TV.Accessory.Usbsound
{
    /// <summary>
    /// Define event information to receive UsbSound Service callback event.
    /// </summary>
    public class UsbSoundStateChangeEvent : EventArgs
    {
        /// <summary>
        /// USB sound state change type value.
        /// </summary>
        public uint UsbSoundStateChangeType { get; internal set; }
    }
}
