using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// An image held in memory and shown through a texture url; ImageBox.ImageBuffer shows it
    /// at its own size.
    /// </summary>
    public class ImageBuffer
    {
        private readonly string textureUrl;
        private readonly Size2D size;

        public ImageBuffer(string textureUrl, Size2D size)
        {
            this.textureUrl = textureUrl;
            this.size = size;
        }

        public string GetTextureUrl() => textureUrl;

        public Size2D GetSize() => size;
    }
}
