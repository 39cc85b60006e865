using System;
using Tizen.Network.Bluetooth;


namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Provides the functions for Bluetooth socket.
    /// </summary>
    public class BluetoothProductSocket
    {
        /// <summary>
        /// Creates a secure RFCOMM socket.
        /// </summary>
        /// <param name="uuid">The Bluetooth profile UUID of the server.</param>
        /// <param name="socket_fd">The socket file descriptor created.</param>
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// If the socket creation is successful, the socket which is created is returned via the reference(@p socket_fd). \n
        /// Once the secure rfcomm socket created, user needs to use socket APIs(connect/listen/accept/close) provided by Bluetooth.
        /// </remarks>
        public static void BtSocketCreateSecureRfcomm(string uuid, out int socket_fd)
        {
            // Bluetooth must be on. When it is off the native call is never made and the caller
            // gets the generic Fail error.
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The native call fills socket_fd. Any return other than None is logged with its
                // error name and raised as an exception.
                int ret = Interop.Bluetooth.BtSocketCreateSecureRfcomm(uuid, out socket_fd);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSocketCreateSecureRfcomm, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
                // An out parameter has to be assigned on every path for this to compile, so -1
                // stands for no socket.
                socket_fd = -1;
            }
        }
    }
}
