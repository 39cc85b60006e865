/*
 * Guards for the native wrappers: a Fail result or a zero handle raises InvalidOperationException,
 * while ValidateObject raises ObjectDisposedException.
 */
using System;
using Tizen;

namespace Tizen.TV.Multimedia.Aifw.Api
{
    static class Checker
    {
        public static void VerifyOperation(this AifwApiResult result, string message)
        {
            if (result == AifwApiResult.Fail)
            {
                throw new InvalidOperationException(message);
            }
        }
        /// <summary>
        /// Sends a zero handle through VerifyOperation, so a failed creation throws the same
        /// exception type as a failed native call.
        /// </summary>
        public static void VerifyHandle(this IntPtr ptr, string message)
        {
            if (ptr.Equals(IntPtr.Zero))
            {
                AifwApiResult.Fail.VerifyOperation(message);
            }
        }
        /// <summary>
        /// The zero check runs first, so a disposed instance whose handle was reset to zero gets
        /// the "not created yet" message.
        /// </summary>
        public static void ValidateObject(ref IntPtr obj, bool disposed)
        {
            if (obj.Equals(IntPtr.Zero))
            {
                throw new ObjectDisposedException("The instance is not created yet.");
            }

            if (disposed == true)
            {
                throw new ObjectDisposedException("The instance is disposed");
            }
        }
    }
}
