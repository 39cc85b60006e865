// Stand-in for the TV's event data of a Bluetooth speaker list change (Tizen.TV.Network.BluetoothDevice.LastBtSpkInfoChangedEventArgs).
namespace Tizen.TV.Network.BluetoothDevice
{
    public class LastBtSpkInfoChangedEventArgs : System.EventArgs
    {
    }
}
