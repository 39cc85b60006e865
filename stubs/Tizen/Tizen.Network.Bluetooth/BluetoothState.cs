// Stand-in for the platform's Tizen.Network.Bluetooth.BluetoothState (adapter on or off).
namespace Tizen.Network.Bluetooth
{
    public enum BluetoothState
    {
        Disabled = 0,
        Enabled = 1,
        On = Enabled,
    }
}
