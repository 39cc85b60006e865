// Stand-in for the Tizen platform's connection type (Tizen.Network.Connection.ConnectionType).
namespace Tizen.Network.Connection
{
    public enum ConnectionType
    {
        Disconnected = 0,
        WiFi = 1,
        Cellular = 2,
        Ethernet = 3,
        Bluetooth = 4,
        NetProxy = 5
    }
}
