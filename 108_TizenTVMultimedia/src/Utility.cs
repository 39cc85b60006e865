/*
 * Static helpers that turn native result codes, zero handles, disposal and wrong player states
 * into .NET exceptions. Native failures are logged under the shared ESPlayer tag before they are
 * thrown.
 */
using System;
using System.Linq;
using System.Text;

namespace Tizen.TV.Multimedia
{
    internal static class Utility
    {
        internal static readonly string LogTag = "Tizen.Multimedia.ESPlayer";

        /// <summary>
        /// None is the only code that returns quietly. InvalidOperator, Unknown and every other
        /// code throw InvalidOperationException, differing only in the "Invalid operation" or
        /// "Unknown error" prefix, with the code's enum name appended.
        /// </summary>
        public static void VerifyOperation(this ESPlayerErrorCodeInternal capiResult, string message)
        {
            Exception exception = null;
            var codeStr = capiResult.ToString();
            switch (capiResult)
            {
                case ESPlayerErrorCodeInternal.None:
                    break;
                case ESPlayerErrorCodeInternal.InvalidOperator:
                    exception = new InvalidOperationException("Invalid operation. message : " + message + ", code : " + codeStr);
                    break;
                case ESPlayerErrorCodeInternal.Unknown:
                default:
                    exception = new InvalidOperationException("Unknown error. message : " + message + ", code : " + codeStr);
                    break;
            }

            if (exception == null)
                return;

            Log.Error(LogTag, "Exception is occurred from native library. err message : " + exception.Message);
            Log.Error(LogTag, "trace : " + exception.StackTrace);
            throw exception;
        }

        public static void VerifyHandle(this IntPtr ptr, string message)
        {
            if (ptr == IntPtr.Zero)
            {
                // A zero handle is reported as InvalidOperator, so it surfaces as
                // InvalidOperationException carrying the given message.
                Utility.VerifyOperation(ESPlayerErrorCodeInternal.InvalidOperator, message);
            }
        }

        public static void ValidatePlayerObject(ref IntPtr player, bool disposed)
        {
            // Either condition alone throws: a disposed flag throws even with a live handle, and a
            // zero handle throws even when not marked disposed.
            if (player == IntPtr.Zero || disposed)
            {
                throw new ObjectDisposedException("ESPlayer instance is disposed or not created yet.");
            }
        }

        public static void ValidatePlayerState(ESPlayerState current, params ESPlayerState[] validStates)
        {
            // An empty state list is a caller error rather than a mismatch, so it throws before
            // Contains is checked.
            if (validStates.Length == 0)
            {
                throw new InvalidOperationException(string.Format("Valid state arguments counts can't be zero. Current state : {0}", current));
            }

            if (!validStates.Contains(current))
            {
                StringBuilder builder = new StringBuilder();
                foreach (var state in validStates)
                {
                    builder.Append(string.Format("{0}, ", state));
                }
                // Strips the trailing ", ": for valid states Ready and Paused the builder holds
                // "Ready, Paused, " and becomes "Ready, Paused". The list has at least one entry
                // here, so the two characters are always present.
                builder.Remove(builder.Length - 2, 2);
                throw new InvalidOperationException(string.Format("ESPlayer is not in the valid state. Valid states must be : {0}. But current state : {1}", builder.ToString(), current));
            }
        }
    }
}
