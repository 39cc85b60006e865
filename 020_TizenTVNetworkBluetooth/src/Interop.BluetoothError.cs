/*
 * Gathers the native Bluetooth result codes into one enum so interop calls can compare and switch
 * on them by name.
 */
using Tizen.Internals.Errors;

internal static partial class Interop
{
    internal static partial class Bluetooth
    {
        /// <summary>
        /// The codes the native Bluetooth libraries return: the platform's common codes and the
        /// Bluetooth range (TIZEN_ERROR_BLUETOOTH, -0x01C10000, ORed with the code).
        /// </summary>
        internal enum BluetoothError
        {
            None = ErrorCode.None,
            InvalidParameter = ErrorCode.InvalidParameter,
            OutOfMemory = ErrorCode.OutOfMemory,
            ResourceBusy = ErrorCode.ResourceBusy,
            /// <summary>
            /// TimedOut and QuotaExceeded are fixed literals, not ErrorCode members like their
            /// neighbours.
            /// </summary>
            TimedOut = -1073741823,
            NowInProgress = ErrorCode.NowInProgress,
            NotSupported = ErrorCode.NotSupported,
            PermissionDenied = ErrorCode.PermissionDenied,
            QuotaExceeded = -122,
            NoData = ErrorCode.NoData,
            Cancelled = ErrorCode.Canceled,
            /// <summary>
            /// The low 16 bits of -0x01C10000 are zero, so the OR acts as an addition:
            /// NotInitialized is -0x01C10000 + 0x0101 = -29425407, and each later member is one
            /// more.
            /// </summary>
            NotInitialized = -0x01C10000 | 0x0101,
            NotEnabled = -0x01C10000 | 0x0102,
            AlreadyDone = -0x01C10000 | 0x0103,
            OperationFailed = -0x01C10000 | 0x0104,
            NotInProgress = -0x01C10000 | 0x0105,
            RemoteDeviceNotBonded = -0x01C10000 | 0x0106,
            AuthRejected = -0x01C10000 | 0x0107,
            AuthFailed = -0x01C10000 | 0x0108,
            RemoteDeviceNotFound = -0x01C10000 | 0x0109,
            ServiceSearchFailed = -0x01C10000 | 0x010A,
            RemoteDeviceNotConnected = -0x01C10000 | 0x010B,
            AgentBusy = -0x01C10000 | 0x010C,
            ServiceNotFound = -0x01C10000 | 0x010D,
        }
    }
}
