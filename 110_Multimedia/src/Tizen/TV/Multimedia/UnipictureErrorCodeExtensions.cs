/*
 * Turns a failing PictureErrorCode into an InvalidOperationException, e.g. "render error :
 * PICTURE_ERROR_RENDER.", with "Operation failed" standing in for a null message.
 */
using System;

namespace Tizen.TV.Multimedia
{
    internal static class UnipictureErrorCodeExtensions
    {
        internal static void ThrowIfFailed(this PictureErrorCode err, string message)
        {
            if (err == PictureErrorCode.PICTURE_ERROR_NONE)
                return;

            string msg = (message ?? "Operation failed") + " : " + err.ToString() + ".";
            throw new InvalidOperationException(msg);
        }
    }
}
