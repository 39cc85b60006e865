/*
 * Converts native status codes, and exceptions by their HResult, into .NET exceptions for the
 * SmartThings client, and defines both code tables. GetException(Exception) maps a COM-style
 * HResult onto a SmartThingsClientErrorCode and then hands that int to GetException(int), so both
 * paths share one switch and one set of messages. Any code that switch does not list becomes an
 * InvalidOperationException.
 */
using System;
using System.Runtime.InteropServices;
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    internal static class SmartThingsClientError
    {
        /// <summary>
        /// Shared tag for the Tizen Log calls in this namespace, such as those in
        /// SmartThingsClientHandle and Subgroup.
        /// </summary>
        internal const string LogTag = "SC_CSAPI";

        /// <summary>
        /// ErrorNone, ErrorFileAlreadyExist and ErrorConnectionClosed have no case and fall to the
        /// default, so each comes back as InvalidOperationException("Invalid operation"). For
        /// example, -22 gives ArgumentException.
        /// </summary>
        internal static Exception GetException(int error)
        {
            switch (error)
            {
                // ErrorNotSupproted and ErrorLowerVersion both yield NotSupportedException. Apart
                // from the argument, permission and memory cases, the rest return
                // InvalidOperationException with differing messages.
                case (int)SmartThingsClientErrorCode.ErrorNotSupproted:
                    return new NotSupportedException("Not Supported");
                case (int)SmartThingsClientErrorCode.ErrorInvalidParameter:
                    return new ArgumentException("Invalid parameter");
                case (int)SmartThingsClientErrorCode.ErrorPermissionDenied:
                    return new UnauthorizedAccessException("Permission Denied");
                case (int)SmartThingsClientErrorCode.ErrorOutOfMemory:
                    return new OutOfMemoryException("Out of memory");
                case (int)SmartThingsClientErrorCode.ErrorNoData:
                    return new InvalidOperationException("No Data");
                case (int)SmartThingsClientErrorCode.ErrorNetworkUnreachable:
                    return new InvalidOperationException("Network Unreachable");
                case (int)SmartThingsClientErrorCode.ErrorFileNoSpace:
                    return new InvalidOperationException("File No Space");
                case (int)SmartThingsClientErrorCode.ErrorUnknown:
                    return new InvalidOperationException("Unknown");
                case (int)SmartThingsClientErrorCode.ErrorOperationFailed:
                    return new InvalidOperationException("Operation failed");
                case (int)SmartThingsClientErrorCode.ErrorDatabase:
                    return new InvalidOperationException("Database Error");
                case (int)SmartThingsClientErrorCode.ErrorOcf:
                    return new InvalidOperationException("OCF Error");
                case (int)SmartThingsClientErrorCode.ErrorServiceUnavailable:
                    return new InvalidOperationException("Service Unavailable");
                case (int)SmartThingsClientErrorCode.ErrorUnauthenticated:
                    return new InvalidOperationException("Unaunthenticated");
                case (int)SmartThingsClientErrorCode.ErrorLowerVersion:
                    return new NotSupportedException("Lower version error");
                default:
                    return new InvalidOperationException("Invalid operation");
            }
        }

        /// <summary>
        /// Worked example: an exception with HResult E_INVALIDARG (0x80070057) maps to
        /// ErrorInvalidParameter (-22) and so returns ArgumentException. E_HANDLE lands on
        /// ErrorOperationFailed, the same as the E_NOTIMPL group.
        /// </summary>
        internal static Exception GetException(Exception e)
        {
            int error;
            switch (e.HResult)
            {
                case (int)HResultErrorCode.E_NOTIMPL:
                case (int)HResultErrorCode.E_NOINTERFACE:
                case (int)HResultErrorCode.E_POINTER:
                case (int)HResultErrorCode.E_ABORT:
                case (int)HResultErrorCode.E_FAIL:
                case (int)HResultErrorCode.E_UNEXPECTED:
                    error = (int)SmartThingsClientErrorCode.ErrorOperationFailed; break;
                case (int)HResultErrorCode.E_ACCESSDENIED:
                    error = (int)SmartThingsClientErrorCode.ErrorPermissionDenied; break;
                case (int)HResultErrorCode.E_HANDLE:
                    error = (int)SmartThingsClientErrorCode.ErrorOperationFailed; break;
                case (int)HResultErrorCode.E_OUTOFMEMORY:
                    error = (int)SmartThingsClientErrorCode.ErrorOutOfMemory; break;
                case (int)HResultErrorCode.E_INVALIDARG:
                    error = (int)SmartThingsClientErrorCode.ErrorInvalidParameter; break;
                default:
                    // 99 is not a value of SmartThingsClientErrorCode, so it reaches the default
                    // case of GetException(int) and gives InvalidOperationException("Invalid
                    // operation").
                    error = 99; break;
            };
            return GetException(error);
        }
    }

    internal enum SmartThingsClientErrorCode
    {
        /// <summary>
        /// ErrorNone is tied to S_OK, so success is 0 in both tables. Native status ints compare
        /// against it directly, as SmartThingsClientHandle.ReleaseHandle does.
        /// </summary>
        ErrorNone = (int)HResultErrorCode.S_OK,
        ErrorNotSupproted = -1073741822,
        ErrorInvalidParameter = -22,
        ErrorPermissionDenied = -13,
        ErrorOutOfMemory = -12,
        ErrorNoData = -61,
        ErrorNetworkUnreachable = -101,
        ErrorFileNoSpace = -28,
        ErrorFileAlreadyExist = -17,
        ErrorConnectionClosed = -103,
        ErrorUnknown = -1073741824,
        ErrorOperationFailed = -1073741825,
        ErrorDatabase = -1073741826,
        ErrorOcf = -1073741827,
        ErrorServiceUnavailable = -1073741828,
        ErrorUnauthenticated = -1073741829,
        ErrorLowerVersion = -1073741830,
    }

    internal enum HResultErrorCode
    {
        S_OK = 0,
        /// <summary>
        /// unchecked is required because these hex literals exceed int.MaxValue. The cast
        /// reinterprets the bits as negative ints so they compare directly with Exception.HResult.
        /// </summary>
        E_NOTIMPL = unchecked((int)0x80004001),
        E_NOINTERFACE = unchecked((int)0x80004002),
        E_POINTER = unchecked((int)0x80004003),
        E_ABORT = unchecked((int)0x80004004),
        E_FAIL = unchecked((int)0x80004005),
        E_UNEXPECTED = unchecked((int)0x8000FFFF),
        E_ACCESSDENIED = unchecked((int)0x80070005),
        E_HANDLE = unchecked((int)0x80070006),
        E_OUTOFMEMORY = unchecked((int)0x8007000E),
        E_INVALIDARG = unchecked((int)0x80070057),
    }

}
