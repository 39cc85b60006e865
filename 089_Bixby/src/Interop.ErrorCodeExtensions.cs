using System;
using System.Runtime.CompilerServices;

internal static class ErrorCodeExtensions
{
    /// <summary>
    /// Check whether the error code is none error or not
    /// </summary>
    /// <returns>true if the error code is none error, otherwise false</returns>
    internal static bool IsSuccess(this Interop.ErrorCode err)
    {
        return err == Interop.ErrorCode.None;
    }

    /// <summary>
    /// Check whether the error code is error code or not
    /// </summary>
    /// <returns>true if the error code is error code, otherwise false</returns>
    internal static bool IsFailed(this Interop.ErrorCode err)
    {
        return !IsSuccess(err);
    }

    /// <summary>
    /// Like ThrowIfFailed but only logs at debug level and returns false on failure, letting the
    /// caller continue.
    /// </summary>
    internal static bool WarnIfFailed(this Interop.ErrorCode err, String msg, [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
    {
        if (IsFailed(err))
        {
            Interop.Log.Debug( msg + ", err: " + err.ToString(), file, func, line);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Logs the failure with the caller's location, then throws the exception mapped from the code;
    /// returns true only on success.
    /// </summary>
    internal static bool ThrowIfFailed(this Interop.ErrorCode err, String msg, [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
    {
        if (IsFailed(err))
        {
            Interop.Log.Error( msg + ", err: " + err.ToString(), file, func, line);
            throw GetException(err, msg);
        }

        return true;
    }

    /// <summary>
    /// Maps native codes to .NET exceptions; InvalidState, AlreadyInProgress and any unknown code
    /// become InvalidOperationException. The code is appended to the message.
    /// </summary>
    internal static Exception GetException(this Interop.ErrorCode err, String message)
    {
        message += ", err: " + err.ToString();
        switch (err)
        {
            case Interop.ErrorCode.InvalidParameter:
                return new ArgumentException(message);
            case Interop.ErrorCode.OutOfMemory:
                return new OutOfMemoryException(message);
            case Interop.ErrorCode.PermissionDenied:
                return new UnauthorizedAccessException(message);
            case Interop.ErrorCode.NotSupported:
                return new NotSupportedException(message);
            case Interop.ErrorCode.InvalidState:
            default:
                return new InvalidOperationException(message);
        }
    }
}
