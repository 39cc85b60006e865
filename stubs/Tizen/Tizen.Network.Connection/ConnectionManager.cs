// Stand-in for the platform's connection API (Tizen.Network.Connection.ConnectionManager): hands out
// the process's one connection handle.
namespace Tizen.Network.Connection
{
    public static class ConnectionManager
    {
        private static readonly object handleLock = new object();
        private static SafeConnectionHandle connectionHandle;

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
