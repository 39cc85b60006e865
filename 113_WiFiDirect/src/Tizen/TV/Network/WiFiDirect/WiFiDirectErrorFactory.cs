/*
 * Maps a native Wi-Fi Direct error code to a .NET exception and throws it; no path returns
 * normally. The int is cast to WiFiDirectError and matched against the known codes, and any other
 * value falls to the default case.
 */
using System;
using Tizen.Network.WiFiDirect;

namespace Tizen.TV.Network.WiFiDirect
{
    /// <summary>
    /// Turns native Wi-Fi Direct error codes into .NET exceptions.
    /// </summary>
    internal static class WiFiDirectErrorFactory
    {
        /// <summary>
        /// Always throws; callers check for None before calling.
        /// </summary>
        internal static void ThrowWiFiDirectException(int exception)
        {
            // The cast never fails: a value with no named member simply matches no case.
            switch ((WiFiDirectError)exception)
            {
                case WiFiDirectError.InvalidParameter:
                    throw new ArgumentException("Invalid Parameter");
                case WiFiDirectError.OutOfMemory:
                    throw new OutOfMemoryException("Out Of Memory");
                case WiFiDirectError.PermissionDenied:
                    throw new UnauthorizedAccessException("Permission Denied");
                case WiFiDirectError.NotSupported:
                    throw new NotSupportedException("Not Supported");
                // NotPermitted and ResourceBusy both throw InvalidOperationException and differ
                // only in their message.
                case WiFiDirectError.NotPermitted:
                    throw new InvalidOperationException("Not Permitted");
                case WiFiDirectError.ResourceBusy:
                    throw new InvalidOperationException("Resource Busy");
                case WiFiDirectError.ConnectionTimeOut:
                    throw new TimeoutException("Connection TimeOut");
                default:
                    // Keeps the raw number in the message, so an input of 42 gives "Operation
                    // Failed, Error - 42".
                    throw new InvalidOperationException("Operation Failed, Error - " + exception);
            }
        }
    }
}
