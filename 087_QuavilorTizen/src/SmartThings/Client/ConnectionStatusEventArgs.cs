using System;
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// This class represents the event arguments for the <see cref="SmartThingsClient.ConnectionStatusChanged"/> event handler.
    /// </summary>
    public class ConnectionStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Only the library creates these arguments, and it sets Status before raising
        /// ConnectionStatusChanged.
        /// </summary>
        internal ConnectionStatusEventArgs() { }

        /// <summary>
        /// Gets the connection status.
        /// </summary>
        public ConnectionStatus Status { get; internal set; }
    }
}
