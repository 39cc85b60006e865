/*
 * Turns native encoder result codes into .NET exceptions and checks handle, disposal and state
 * preconditions before encoder calls. VerifyOperation maps each code to an exception that carries
 * the caller's message and the code's name, logs it, then throws; success returns quietly.
 * VerifyHandle reuses that mapping, so a zero handle fails the same way as a native
 * InvalidOperator result. Most public Encoder methods first call ValidateEncoderObject and then
 * wrap their native call in VerifyOperation, so a missing or disposed handle is rejected before
 * any native call is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Some encoder related Utility functions.
    /// </summary>
    internal static class EncoderUtility
    {
        /// <summary>
        /// Same tag string as Encoder.LogTag, so failures logged here appear alongside the
        /// encoder's own log lines.
        /// </summary>
        internal static readonly string LogTag = "Tizen.TV.Multimedia.Encoder";

        /// <summary>
        /// An extension method to determine if this TMM operation has done successfully or not.
        /// Refines TMM errors into .NET style exception and forwards to caller.
        /// </summary>
        /// <exception cref="InvalidOperationException"> In case of invalid parameter or any invalid operation</exception>
        /// <exception cref="OutOfMemoryException">In case allocation fails due to lack of memory</exception>
        public static void VerifyOperation(this EncoderErrorCodeInternal capiResult, string message)
        {
            // Stays null only when no case assigns it, which here means only for None, so every
            // other code ends in a throw.
            Exception err = null;

            // Error code to string details.
            string EncoderErrorCodeInternalCode = capiResult.ToString();

            // RefineException to throw before returning.
            switch (capiResult)
            {
                // OutOfMemory is the only code mapped to OutOfMemoryException; every other
                // non-None code, including unlisted ones, becomes InvalidOperationException.
                case EncoderErrorCodeInternal.OutOfMemory:
                    err = new OutOfMemoryException($"Out of memory exception. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.InvalidParameter:
                    err = new InvalidOperationException($"Invalid parameter. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.InvalidOperator:
                    err = new InvalidOperationException($"Invalid operation. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.NotSupported:
                    err = new InvalidOperationException($"File not supported. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.PermissionDenied:
                    err = new InvalidOperationException($"Permission denied message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.InvalidState:
                    err = new InvalidOperationException($"Invalid state. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.OutOfBuffer:
                    err = new InvalidOperationException($"Out of buffer. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.Internal:
                    err = new InvalidOperationException($"Interal error. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.NotInitialized:
                    err = new InvalidOperationException($"Not Initialized. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.InvalidStream:
                    err = new InvalidOperationException($"Invalid stream. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.EncoderNotFound:
                    err = new InvalidOperationException($"Encoder not found. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.ResourceConflict:
                    err = new InvalidOperationException($"Invalid stream. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
                case EncoderErrorCodeInternal.ResourceError:
                    err = new InvalidOperationException($"Resource Error. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;

                // Success leaves err null, so the method returns without logging or throwing.
                case EncoderErrorCodeInternal.None:
                    break;
                // Catches any code without its own case, such as a raw native value with no enum
                // name, whose ToString then yields just the number.
                default:
                    err = new InvalidOperationException($"Unknown error. message : {message}, code : {EncoderErrorCodeInternalCode}");
                    break;
            }

            // The error is logged before it is thrown, so it is recorded even if a caller catches
            // and ignores the exception.
            if (err != null)
            {
                Log.Error(LogTag, $"Exception is occurred from native library. err message : {err.Message}");
                Log.Error(LogTag, $"trace : {err.StackTrace}");
                throw err;
            }
        }

        /// <summary>
        /// A zero handle is reported through the InvalidOperator mapping, giving an
        /// InvalidOperationException with the caller's message.
        /// </summary>
        public static void VerifyHandle(this nint ptr, string message)
        {
            if (ptr == IntPtr.Zero)
            {
                VerifyOperation(EncoderErrorCodeInternal.InvalidOperator, message);
            }
        }

        /// <summary>
        /// Only reads the handle; a zero handle (never created, or cleared by Encoder.Dispose) and
        /// a set disposed flag both give ObjectDisposedException.
        /// </summary>
        public static void ValidateEncoderObject(ref nint encoder, bool disposed)
        {
            if(encoder == IntPtr.Zero || disposed)
                throw new ObjectDisposedException("Mmencoder instance is disposed or not created yet.");
        }

        /// <summary>
        /// validStates must name at least one state; an empty list is treated as a caller error,
        /// not as "any state allowed".
        /// </summary>
        public static void ValidateEncoderState(EncoderState current, params EncoderState[] validStates)
        {
            if (validStates.Length == 0)
                throw new InvalidOperationException($"Valid state arguments counts can't be zero. Current state : {current}");

            if (!validStates.Contains(current))
            {
                // Builds a readable list for the message, e.g. states A and B give "A, B, ",
                // trimmed to "A, B".
                var validStateList = new System.Text.StringBuilder();
                foreach (var state in validStates)
                    validStateList.Append($"{state}, ");
                // At least one state was appended, so the builder always holds the two-character
                // ", " that is removed here.
                validStateList.Remove(validStateList.Length - 2, 2); // remove last ", "

                throw new InvalidOperationException($"Mmencoder is not in the valid state. Valid states must be : {validStateList.ToString()}. But current state : {current}");
            }
        }
    }
}
