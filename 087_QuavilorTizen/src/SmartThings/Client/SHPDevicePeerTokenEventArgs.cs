/*
 * Event data pairing a device id with a device token string and a setup flag, readable but not
 * settable outside this assembly.
 */
using System;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class SHPDevicePeerTokenEventArgs : EventArgs
    {
        internal SHPDevicePeerTokenEventArgs()
        {
        }

        public string DeviceId { get; internal set; }
        public string SHPDeviceToken { get; internal set; }
        public bool IsSetup { get; internal set; }
    }
}
