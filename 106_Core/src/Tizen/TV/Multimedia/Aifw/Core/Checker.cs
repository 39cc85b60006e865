/*
 * Extension helpers that turn native results and handles into exceptions for the wrapper classes.
 */
using System;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    internal static class Checker
    {
        internal static void VerifyOperation(this AifwCoreResult result, string message)
        {
            // Only Fail (0) throws; any other value passes, not just Success.
            if (result == AifwCoreResult.Fail)
            {
                throw new InvalidOperationException(message);
            }
        }

        internal static void VerifyHandle(this IntPtr ptr, string message)
        {
            if (ptr == IntPtr.Zero)
            {
                AifwCoreResult.Fail.VerifyOperation(message);
            }
        }

        internal static void ValidateObject(ref IntPtr obj, bool disposed)
        {
            // Either a zero handle or a set disposed flag raises ObjectDisposedException; the ref
            // is only read.
            if ((obj == IntPtr.Zero) || disposed)
            {
                throw new ObjectDisposedException("The instance is disposed or not created yet.");
            }
        }
    }
}
