// Stand-in for the Tizen platform's Tizen.Multimedia.Size (width and height of a frame).
namespace Tizen.Multimedia
{
    public struct Size
    {
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public override string ToString() => $"Width={Width}, Height={Height}";
    }
}
