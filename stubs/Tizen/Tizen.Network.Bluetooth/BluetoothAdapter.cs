// Stand-in for the platform's Tizen.Network.Bluetooth.BluetoothAdapter: the adapter state is asked
// of the native Bluetooth library (its stand-in in stubs/native/capi-network-bluetooth.c keeps it).
using System.Runtime.InteropServices;

namespace Tizen.Network.Bluetooth
{
    public static class BluetoothAdapter
    {
        [DllImport("libcapi-network-bluetooth.so.0", EntryPoint = "bt_adapter_get_state")]
        private static extern int GetState(out int adapterState);

        /// <summary>Whether the adapter is on (bt_adapter_get_state answers BT_ADAPTER_ENABLED, 1).</summary>
        public static bool IsBluetoothEnabled
        {
            get
            {
                int state;
                return GetState(out state) == 0 && state == 1;
            }
        }

        /// <summary>Raised when the adapter is turned on or off (no radio here: nothing turns it).</summary>
        public static event System.EventHandler<StateChangedEventArgs> StateChanged;
    }
}
