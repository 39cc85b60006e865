/*
 * Turns a native vdcurl status code into an InvalidOperationException whose message names the
 * matching CurlError case.
 */
using System;

namespace Tizen.TV.Network.Curl
{
    //The purpose of this class is to convert error states to exceptions
    internal static class CurlErrorFactory
    {
        /// <summary>
        /// Never returns, because every branch throws. Callers such as CurlManager.ReturnCheck can
        /// therefore end a failure path with this call.
        /// </summary>
        internal static void ThrowCurlException(int exception)
        {
            // Casting an int that matches no CurlError member does not fail. Such a value reaches
            // the default branch: for example, -5 gives "unknown exception", while -22 gives
            // "Invalid Parameter".
            CurlError curlError = (CurlError)exception;
            switch (curlError)
            {
                case CurlError.Cancelled:
                    throw new InvalidOperationException("Operation cancelled");
                case CurlError.ResourceBusy:
                    throw new InvalidOperationException("resource is busy");
                case CurlError.OutOfMemory:
                    throw new InvalidOperationException("out of memory");
                case CurlError.InvalidParameter:
                    throw new InvalidOperationException("Invalid Parameter");
                case CurlError.TimedOut:
                    throw new InvalidOperationException("operation timed out");
                case CurlError.NotInitialized:
                    throw new InvalidOperationException("TVCurl not initialized");
                case CurlError.NotSupported:
                    throw new InvalidOperationException("operation not supported");
                case CurlError.PermissionDenied:
                    throw new InvalidOperationException("permission denied");
                case CurlError.QuotaExceeded:
                    throw new InvalidOperationException("quota exceeded");
                case CurlError.NowInProgress:
                    throw new InvalidOperationException("operation now in progress");
                case CurlError.NoData:
                    throw new InvalidOperationException("No data available");
                // Status 0 is also turned into an exception. ReturnCheck passes it here when the
                // native call returns 0.
                case CurlError.None:
                    throw new InvalidOperationException("None error occurred");
                default:
                    throw new InvalidOperationException("unknown exception");
            }
        }
    }
}
