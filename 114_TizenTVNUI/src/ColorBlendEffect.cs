using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// A colour blend effect: a mask image (with its nine-patch border and kind) filled with a
    /// colour; TVView.ApplyEffect puts it on a view.
    /// </summary>
    public class ColorBlendEffect
    {
        /// <summary>
        /// How the image blends with the colour.
        /// </summary>
        public enum ImageTypes
        {
            AlphamaskSolidColor = 0,
            Alpha,
            AlphamaskGradient,
            Image,
        }

        public string ImageUrl { get; private set; }

        public ImageTypes ImageType { get; private set; }

        public Rectangle Border { get; private set; }

        public Color Color { get; private set; }

        public void SetImage(string url, ImageTypes type)
        {
            ImageUrl = url;
            ImageType = type;
        }

        public void SetBorder(Rectangle border)
        {
            Border = border == null ? null : new Rectangle(border.X, border.Y, border.Width, border.Height);
        }

        public void SetColor(Color color)
        {
            Color = color == null ? null : new Color(color.R, color.G, color.B, color.A);
        }
    }
}
