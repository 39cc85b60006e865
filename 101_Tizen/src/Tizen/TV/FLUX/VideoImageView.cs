using System;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// The FLUX view that shows a player's video as an image (a texture) inside the UI; keeps the
    /// player it draws from.
    /// </summary>
    public class VideoImageView : FluxView
    {
        public Type PlayerType { get; private set; }

        public IntPtr PlayerHandle { get; private set; }

        public void SetPlayerHandle(Type playerType, IntPtr handle)
        {
            PlayerType = playerType;
            PlayerHandle = handle;
        }
    }
}
