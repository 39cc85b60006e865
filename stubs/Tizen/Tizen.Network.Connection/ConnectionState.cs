// Stand-in for the Tizen platform's connection state (Tizen.Network.Connection.ConnectionState).
namespace Tizen.Network.Connection
{
    public enum ConnectionState
    {
        Deactivated = 0,
        Disconnected = 1,
        Connected = 2
    }
}
