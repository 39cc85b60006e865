// Stand-in for the Tizen platform's connection type change (Tizen.Network.Connection.ConnectionTypeEventArgs).
using System;

namespace Tizen.Network.Connection
{
    public class ConnectionTypeEventArgs : EventArgs
    {
        internal ConnectionTypeEventArgs(ConnectionType type)
        {
            ConnectionType = type;
        }

        public ConnectionType ConnectionType { get; }
    }
}
