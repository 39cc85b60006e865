// Stand-in for the platform's Tizen.Network.Bluetooth.StateChangedEventArgs (the adapter's new state).
namespace Tizen.Network.Bluetooth
{
    public class StateChangedEventArgs : System.EventArgs
    {
        public StateChangedEventArgs(BluetoothState state)
        {
            BTState = state;
        }

        public BluetoothState BTState { get; }
    }
}
