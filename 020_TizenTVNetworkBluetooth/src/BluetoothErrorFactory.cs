using System;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Turns a native result code into the typed exception the product APIs document.
    /// </summary>
    internal static class BluetoothErrorFactory
    {
        internal static void ThrowBluetoothException(int exception)
        {
            BluetoothError error = (BluetoothError)exception;
            string message = error.ToString();
            switch (error)
            {
                case BluetoothError.NotEnabled:
                    throw new BluetoothNotEnabledException(message);
                case BluetoothError.InvalidParameter:
                    throw new BluetoothInvalidParameterException(message);
                case BluetoothError.OutOfMemory:
                    throw new BluetoothOutOfMemoryException(message);
                case BluetoothError.NotSupported:
                    throw new BluetoothNotSupportedException(message);
                case BluetoothError.NowInProgress:
                    throw new BluetoothInProgressException(message);
                case BluetoothError.PermissionDenied:
                    throw new BluetoothPermissionDeniedException(message);
                case BluetoothError.RemoteDeviceNotFound:
                case BluetoothError.RemoteDeviceNotConnected:
                    throw new BluetoothConnectionNoDeviceException(message);
                case BluetoothError.NotInitialized:
                    throw new BluetoothNotAvailableException(message);
                case BluetoothError.ResourceBusy:
                case BluetoothError.AgentBusy:
                case BluetoothError.TimedOut:
                    throw new BluetoothTryAgainException(message);
                case BluetoothError.QuotaExceeded:
                case BluetoothError.ServiceNotFound:
                case BluetoothError.ServiceSearchFailed:
                    throw new BluetoothNoResourcesException(message);
                default:
                    throw new BluetoothFatalErrorException(message);
            }
        }
    }

    /// <summary>Thrown when bluetooth is off.</summary>
    public class BluetoothNotEnabledException : InvalidOperationException
    {
        internal BluetoothNotEnabledException(string message) : base(message) { }
    }

    /// <summary>Thrown when an invalid parameter is passed.</summary>
    public class BluetoothInvalidParameterException : ArgumentException
    {
        internal BluetoothInvalidParameterException(string message) : base(message) { }
    }

    /// <summary>Thrown when an out of memory error occurs.</summary>
    public class BluetoothOutOfMemoryException : OutOfMemoryException
    {
        internal BluetoothOutOfMemoryException(string message) : base(message) { }
    }

    /// <summary>Thrown when a required feature is not supported.</summary>
    public class BluetoothNotSupportedException : NotSupportedException
    {
        internal BluetoothNotSupportedException(string message) : base(message) { }
    }

    /// <summary>Thrown when a bluetooth operation is in progress.</summary>
    public class BluetoothInProgressException : InvalidOperationException
    {
        internal BluetoothInProgressException(string message) : base(message) { }
    }

    /// <summary>Thrown when the function is called without the access rights.</summary>
    public class BluetoothPermissionDeniedException : UnauthorizedAccessException
    {
        internal BluetoothPermissionDeniedException(string message) : base(message) { }
    }

    /// <summary>Thrown when a device is not found.</summary>
    public class BluetoothConnectionNoDeviceException : InvalidOperationException
    {
        internal BluetoothConnectionNoDeviceException(string message) : base(message) { }
    }

    /// <summary>Thrown when the trusted process is not installed or running.</summary>
    public class BluetoothNotAvailableException : InvalidOperationException
    {
        internal BluetoothNotAvailableException(string message) : base(message) { }
    }

    /// <summary>Thrown when a temporary error occurs.</summary>
    public class BluetoothTryAgainException : InvalidOperationException
    {
        internal BluetoothTryAgainException(string message) : base(message) { }
    }

    /// <summary>Thrown when a bluetooth service error occurs.</summary>
    public class BluetoothNoResourcesException : InvalidOperationException
    {
        internal BluetoothNoResourcesException(string message) : base(message) { }
    }

    /// <summary>Thrown when a fatal error occurs.</summary>
    public class BluetoothFatalErrorException : InvalidOperationException
    {
        internal BluetoothFatalErrorException(string message) : base(message) { }
    }
}
