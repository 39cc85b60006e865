/*
 * Turns a failed DRM manager return code into a logged InvalidOperationException, disposing the
 * given manager first; success returns silently.
 */
using static Interop;
using static Interop.DRMManagerAPI;

namespace Tizen.TV.Multimedia
{
    internal static class DRMErrorCodeExtensions
    {
        internal static void ThrowIfFailed(this DMGRRet err, DRMManager manager, string message)
        {
            if (err != DMGRRet.DM_ERROR_NONE)
            {
                Log.Error(DRMManager.LogTag, "Invalid Operation. Error code : " + err.ToString());
                // Any non-success code disposes the manager before the exception is thrown.
                manager.Dispose();
                throw new System.InvalidOperationException(message);
            }
            return;
        }
    }
}
