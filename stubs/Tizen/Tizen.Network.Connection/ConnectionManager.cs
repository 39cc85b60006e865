// Stand-in for the platform's connection API (Tizen.Network.Connection.ConnectionManager): hands out
// the process's one connection handle, and the current connection: none on this machine (the type
// Disconnected) unless TV_NETWORK=connected; no change of type is raised here.
using System;

namespace Tizen.Network.Connection
{
    public static class ConnectionManager
    {
        private static readonly object handleLock = new object();
        private static SafeConnectionHandle connectionHandle;

        public static event EventHandler<ConnectionTypeEventArgs> ConnectionTypeChanged;

        public static ConnectionItem CurrentConnection
        {
            get
            {
                // TV_NETWORK=connected (a run pointing the apps at a server on this machine) gives a wired connection.
                if (Environment.GetEnvironmentVariable("TV_NETWORK") == "connected")
                {
                    return new ConnectionItem(ConnectionType.Ethernet, ConnectionState.Connected);
                }
                return new ConnectionItem(ConnectionType.Disconnected, ConnectionState.Disconnected);
            }
        }

        public static SafeConnectionHandle GetConnectionHandle()
        {
            lock (handleLock)
            {
                if (connectionHandle == null)
                {
                    connectionHandle = new SafeConnectionHandle();
                }
                return connectionHandle;
            }
        }
    }
}
