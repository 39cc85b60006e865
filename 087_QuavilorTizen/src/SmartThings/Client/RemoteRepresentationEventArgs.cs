/*
 * Event data holding a resource representation string with its resource URI, data type, OCF error
 * code and plugin callback name, all plain strings that outside callers can only read.
 */
using System;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class RemoteRepresentationEventArgs : EventArgs
    {
        internal RemoteRepresentationEventArgs()
        {
        }

        public string ResourceRepresentation { get; internal set; }
        public string ResourceUri { get; internal set; }
        public string ResourceDataType { get; internal set; }
        public string OCFErrorCode { get; internal set; }
        public string PluginCallbackName { get; internal set; }
    }
}
