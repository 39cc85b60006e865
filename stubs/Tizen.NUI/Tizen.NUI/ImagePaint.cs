// Stand-in for NUI's image vector paint (ImagePaint): an image with its fitting and background colour.
namespace Tizen.NUI
{
    internal class ImagePaint : Paint
    {
        public enum FittingModeType
        {
            Fill,
            Center,
        }

        public ImagePaint(string resourceUrl)
        {
            ResourceUrl = resourceUrl;
        }

        public string ResourceUrl { get; set; }

        public FittingModeType FittingMode { get; set; } = FittingModeType.Fill;

        public Color BackgroundColor { get; set; }
    }
}
