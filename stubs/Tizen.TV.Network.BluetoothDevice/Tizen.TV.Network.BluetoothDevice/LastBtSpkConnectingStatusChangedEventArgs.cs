// Stand-in for the TV's event data of a last speaker's connection change (Tizen.TV.Network.BluetoothDevice.LastBtSpkConnectingStatusChangedEventArgs).
namespace Tizen.TV.Network.BluetoothDevice
{
    public class LastBtSpkConnectingStatusChangedEventArgs : System.EventArgs
    {
        public LastBtSpkConnectingStatusChangedEventArgs(ConnectingStatus status)
        {
            Status = status;
        }

        public ConnectingStatus Status { get; }
    }
}
