using System.IO;
using StbImageSharp;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Picks the colour of an image: the mean of its pixels' red, green and blue (0 to 1), opaque.
    /// An image that can't be read throws.
    /// </summary>
    public class ImageColorPicker
    {
        private static ImageColorPicker instance;

        public static ImageColorPicker Instance => instance ?? (instance = new ImageColorPicker());

        private ImageColorPicker()
        {
        }

        public Tizen.NUI.Color GetImageColorPick(string imagePath)
        {
            ImageResult image;
            using (FileStream stream = File.OpenRead(imagePath))
            {
                image = ImageResult.FromStream(stream, ColorComponents.RedGreenBlue);
            }
            long r = 0, g = 0, b = 0;
            for (int i = 0; i + 2 < image.Data.Length; i += 3)
            {
                r += image.Data[i];
                g += image.Data[i + 1];
                b += image.Data[i + 2];
            }
            float pixels = global::System.Math.Max(1, image.Data.Length / 3) * 255f;
            return new Tizen.NUI.Color(r / pixels, g / pixels, b / pixels, 1.0f);
        }
    }
}
