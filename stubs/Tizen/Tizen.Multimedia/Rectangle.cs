// Stand-in for the Tizen platform's Tizen.Multimedia.Rectangle (position and size of an area).
namespace Tizen.Multimedia
{
    public struct Rectangle
    {
        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public override string ToString() => $"X={X}, Y={Y}, Width={Width}, Height={Height}";
    }
}
