/*
 * Builds exceptions for DRM failures given as ESPlayerErrorCodeInternal values, taking the message
 * from the code unless the caller passes its own text.
 */
using System;

namespace Tizen.TV.Multimedia
{
    internal class ESPlayerDRMException : Exception
    {
        internal ESPlayerDRMException() : base()
        {
        }

        internal ESPlayerDRMException(ESPlayerErrorCodeInternal code) : base(GetMessage(code)) { }

        /// <summary>
        /// The code is not kept; only the given message reaches the base exception.
        /// </summary>
        internal ESPlayerDRMException(ESPlayerErrorCodeInternal code, string message)
            : base(message) { }

        /// <summary>
        /// Four DRM codes get their own text and any other code falls back to the generic line. In
        /// each case {0} formats the enum by member name, e.g. "There is no DRM license. code :
        /// DRMNoLicense".
        /// </summary>
        internal static string GetMessage(ESPlayerErrorCodeInternal code)
        {
            switch (code)
            {
                case ESPlayerErrorCodeInternal.DRMDecryptionFailed:
                    return string.Format("DRM decryption is failed. code : {0}", code);
                case ESPlayerErrorCodeInternal.DRMExpired:
                    return string.Format("DRM session expired is failed. code : {0}", code);
                case ESPlayerErrorCodeInternal.DRMFutureUse:
                    return string.Format("DRM License will be used future. code : {0}", code);
                case ESPlayerErrorCodeInternal.DRMNoLicense:
                    return string.Format("There is no DRM license. code : {0}", code);
            }

            return string.Format("Unknown Exception code : {0}", code);
        }
    }
}
