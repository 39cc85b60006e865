using rawValue = global::Interop.Bluetooth;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Enumeration for the Bluetooth error codes the product APIs log and throw on.
    /// </summary>
    public enum BluetoothError
    {
        /// <summary>Successful.</summary>
        None = rawValue.BluetoothError.None,
        /// <summary>Invalid parameter.</summary>
        InvalidParameter = rawValue.BluetoothError.InvalidParameter,
        /// <summary>Out of memory.</summary>
        OutOfMemory = rawValue.BluetoothError.OutOfMemory,
        /// <summary>Device or resource busy.</summary>
        ResourceBusy = rawValue.BluetoothError.ResourceBusy,
        /// <summary>Timeout error.</summary>
        TimedOut = rawValue.BluetoothError.TimedOut,
        /// <summary>Operation now in progress.</summary>
        NowInProgress = rawValue.BluetoothError.NowInProgress,
        /// <summary>Not supported.</summary>
        NotSupported = rawValue.BluetoothError.NotSupported,
        /// <summary>Permission denied.</summary>
        PermissionDenied = rawValue.BluetoothError.PermissionDenied,
        /// <summary>Quota exceeded.</summary>
        QuotaExceeded = rawValue.BluetoothError.QuotaExceeded,
        /// <summary>No data available.</summary>
        NoData = rawValue.BluetoothError.NoData,
        /// <summary>Operation cancelled.</summary>
        Cancelled = rawValue.BluetoothError.Cancelled,
        /// <summary>Local adapter not initialized.</summary>
        NotInitialized = rawValue.BluetoothError.NotInitialized,
        /// <summary>Local adapter not enabled.</summary>
        NotEnabled = rawValue.BluetoothError.NotEnabled,
        /// <summary>Operation already done.</summary>
        AlreadyDone = rawValue.BluetoothError.AlreadyDone,
        /// <summary>Operation failed.</summary>
        OperationFailed = rawValue.BluetoothError.OperationFailed,
        /// <summary>Operation not in progress.</summary>
        NotInProgress = rawValue.BluetoothError.NotInProgress,
        /// <summary>Remote device not bonded.</summary>
        RemoteDeviceNotBonded = rawValue.BluetoothError.RemoteDeviceNotBonded,
        /// <summary>Authentication rejected.</summary>
        AuthRejected = rawValue.BluetoothError.AuthRejected,
        /// <summary>Authentication failed.</summary>
        AuthFailed = rawValue.BluetoothError.AuthFailed,
        /// <summary>Remote device not found.</summary>
        RemoteDeviceNotFound = rawValue.BluetoothError.RemoteDeviceNotFound,
        /// <summary>Service search failed.</summary>
        ServiceSearchFailed = rawValue.BluetoothError.ServiceSearchFailed,
        /// <summary>Remote device is not connected.</summary>
        RemoteDeviceNotConnected = rawValue.BluetoothError.RemoteDeviceNotConnected,
        /// <summary>Resource busy.</summary>
        AgentBusy = rawValue.BluetoothError.AgentBusy,
        /// <summary>Service not found.</summary>
        ServiceNotFound = rawValue.BluetoothError.ServiceNotFound,
    }

    /// <summary>
    /// Enumeration for the product-level result codes.
    /// </summary>
    public enum BluetoothProductErrorCode
    {
        /// <summary>Successful.</summary>
        None = rawValue.BluetoothError.None,
        /// <summary>The operation failed (the adapter is not ready).</summary>
        Fail = rawValue.BluetoothError.OperationFailed,
    }
}
