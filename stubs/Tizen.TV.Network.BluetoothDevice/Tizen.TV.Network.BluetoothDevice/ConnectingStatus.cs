// Stand-in for the TV's Bluetooth speaker connection states (Tizen.TV.Network.BluetoothDevice.ConnectingStatus).
namespace Tizen.TV.Network.BluetoothDevice
{
    public enum ConnectingStatus
    {
        disconnected,
        connecting,
        connected,
    }
}
