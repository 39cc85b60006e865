/*
 * Adapts a Unipicture to IVideoWindowControl, turning display-area requests into
 * MovePictureDisplayArea calls on the wrapped player.
 */
using System;
using Tizen.TV.NUI.VideoWindowControl;

namespace Tizen.TV.Multimedia
{
    class PhotoWindowControl : IVideoWindowControl
    {
        private Unipicture picturePlayer;

        internal PhotoWindowControl(Unipicture picturePlayer)
        {
            this.picturePlayer = picturePlayer;
        }

        public void SetDisplayArea(int x, int y, int width, int height)
        {
            UnipictureZoomRect rect;
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;

            // A failure surfaces as the InvalidOperationException from MovePictureDisplayArea's
            // ThrowIfFailed check.
            picturePlayer.MovePictureDisplayArea(rect);
        }

        public void SetEcoreWindowHandle(IntPtr handle)
        {
        }
    }
}
