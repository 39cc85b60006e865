/*
 * Maps a native connection error code onto the .NET exception that fits it and throws that
 * exception, never returning normally.
 */
using System;
using Tizen.Network.Connection;

namespace Tizen.TV.Network.TVConnection
{
    /// <summary>
    /// Turns the native network error codes into .NET exceptions.
    /// </summary>
    internal static class TVConnectionErrorFactory
    {
        /// <summary>
        /// Always throws; callers check for ConnectionError.None before calling.
        /// </summary>
        internal static void ThrowConnectionException(int errorCode)
        {
            // The int is cast without a range check, so a code that names no ConnectionError
            // member still reaches the default branch.
            ConnectionError error = (ConnectionError)errorCode;
            switch (error)
            {
                case ConnectionError.InvalidParameter:
                case ConnectionError.AddressFamilyNotSupported:
                    throw new ArgumentException("Invalid parameter, Error - " + error);
                case ConnectionError.OutOfMemoryError:
                    throw new OutOfMemoryException("Out of memory");
                case ConnectionError.PermissionDenied:
                    throw new UnauthorizedAccessException("Permission denied");
                case ConnectionError.NotSupported:
                    throw new NotSupportedException("Not supported");
                default:
                    // Every code not listed above, None included, ends here; the message carries
                    // the enum name, or the bare number when no member matches.
                    throw new InvalidOperationException("Operation failed, Error - " + error);
            }
        }
    }
}
