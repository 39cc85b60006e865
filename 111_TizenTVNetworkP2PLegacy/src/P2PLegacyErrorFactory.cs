/*
 * Turns a failing P2PLegacyError into a .NET exception. The manager calls it when a native call
 * reports anything other than None, or when the initialization flag is off.
 */
using System;

namespace Tizen.TV.Network.P2PLegacy
{
    internal static class P2PLegacyErrorFactory
    {
        /// <summary>
        /// Never returns normally: every branch, including None and unlisted values, throws.
        /// </summary>
        internal static void ThrowP2PLegacyException(P2PLegacyError error)
        {
            switch (error)
            {
                case P2PLegacyError.NotPermitted:
                    throw new InvalidOperationException("Not Permitted");
                case P2PLegacyError.InvalidParameter:
                    throw new InvalidOperationException("Invalid Parameter");
                case P2PLegacyError.OutOfMemory:
                    throw new InvalidOperationException("Out Of Memory");
                case P2PLegacyError.PermissionDenied:
                    throw new InvalidOperationException("Permission Denied");
                case P2PLegacyError.ResourceBusy:
                    throw new InvalidOperationException("Resource Busy");
                case P2PLegacyError.ConnectionTimeOut:
                    throw new InvalidOperationException("Connection TimeOut");
                case P2PLegacyError.Canceled:
                    throw new InvalidOperationException("Canceled");
                case P2PLegacyError.NowInProgress:
                    throw new InvalidOperationException("Now In Progress");
                case P2PLegacyError.NotSupported:
                    throw new InvalidOperationException("Not Supported");
                case P2PLegacyError.NoData:
                    throw new InvalidOperationException("No Data");
                // NotInitialized is the only code mapped to NotSupportedException, which is the
                // exception the public API documents for an uninitialized manager. Every other
                // listed code becomes InvalidOperationException with a fixed message.
                case P2PLegacyError.NotInitialized:
                    throw new NotSupportedException("Not Initialized");
                case P2PLegacyError.ErrorInternal:
                    throw new InvalidOperationException("Error Internal");
                case P2PLegacyError.AlreadyDone:
                    throw new InvalidOperationException("Already Done");
                case P2PLegacyError.OperationFailed:
                    throw new InvalidOperationException("Operation Failed");
                case P2PLegacyError.IpAssignmentFailed:
                    throw new InvalidOperationException("Ip Assignment Failed");
                case P2PLegacyError.AlreadyRegistered:
                    throw new InvalidOperationException("Already Registered");
                case P2PLegacyError.DBFailed:
                    throw new InvalidOperationException("DB Failed");
                case P2PLegacyError.NotRegistered:
                    throw new InvalidOperationException("Not Registered");
                // Reached for None and for any value not listed in the enum. The numeric code is
                // not kept in this message, so the manager's preceding error log is the only place
                // it appears.
                default:
                    throw new InvalidOperationException("UnhandledException");
            }
        }
    }
}
