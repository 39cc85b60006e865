using System;

namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// The TV's screen saver.
    /// </summary>
    public static class Screensaver
    {
        /// <summary>
        /// Restarts the screen saver's idle time, as a user action does.
        /// </summary>
        /// <exception cref="InvalidOperationException">The screen saver could not be reset.</exception>
        public static void Reset()
        {
            int ret = Interop.Screensaver.ResetTimeout();
            if (ret < 0)
            {
                throw new InvalidOperationException(string.Format("[{0}] failed to reset the screen saver", ret));
            }
        }
    }
}
