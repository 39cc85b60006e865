/*
 * Maps native sensor error codes to .NET exception types. The method only builds the exception;
 * its callers throw it.
 */
using System;

namespace Tizen.TV.System.Sensor
{
    /// <summary>
    /// Turns a native sensor error code into the exception the sensor API throws.
    /// </summary>
    internal static class SensorErrorFactory
    {
        internal static Exception CheckAndThrowException(int error, string msg)
        {
            switch ((SensorError)error)
            {
                case SensorError.InvalidParameter:
                    return new ArgumentException(msg);
                case SensorError.NotSupported:
                    return new NotSupportedException(msg);
                case SensorError.PermissionDenied:
                    return new UnauthorizedAccessException(msg);
                case SensorError.OutOfMemory:
                    return new OutOfMemoryException(msg);
                default:
                    // Any other code becomes InvalidOperationException with the number appended,
                    // e.g. code -5 gives "msg (error -5)".
                    return new InvalidOperationException(msg + " (error " + error + ")");
            }
        }
    }
}
