using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Result of the native player calls; anything but None is a failure.
    /// </summary>
    internal enum PlayerErrorCode
    {
        None = 0,
    }

    internal static class PlayerErrorCodeExtensions
    {
        internal static void ThrowIfFailed(this PlayerErrorCode err, string message)
        {
            if (err == PlayerErrorCode.None)
            {
                return;
            }

            Log.Error(Player.LogTag, message + " : " + err);
            throw new InvalidOperationException(message + " : " + err);
        }
    }
}
