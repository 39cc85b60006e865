using System;

namespace Tizen.TV.NUI.VideoWindowControl
{
    /// <summary>
    /// Places a video (or picture) output on the screen: the area it is shown in and the window it
    /// belongs to. Implemented by the players (Unipicture's photo control, the TV window control)
    /// and driven by the video views.
    /// </summary>
    public interface IVideoWindowControl
    {
        /// <summary>
        /// Sets the area of the screen the output is shown in.
        /// </summary>
        void SetDisplayArea(int x, int y, int width, int height);

        /// <summary>
        /// Sets the native window the output belongs to.
        /// </summary>
        void SetEcoreWindowHandle(IntPtr handle);
    }
}
