/*
 * Event data for a notification: a device id, a resource URI and a resource representation string,
 * all read-only outside this assembly.
 */
using System;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class NotificationEventArgs : EventArgs
    {
        internal NotificationEventArgs()
        {
        }

        public string DeviceId { get; internal set; }
        public string ResourceUri { get; internal set; }
        public string ResourceRep { get; internal set; }
    }
}
