// Stand-in for the TV's event data of a Bluetooth speaker list change (Tizen.TV.Network.BluetoothDevice.BtSpkInfoChangedEventArgs).
namespace Tizen.TV.Network.BluetoothDevice
{
    public class BtSpkInfoChangedEventArgs : System.EventArgs
    {
    }
}
