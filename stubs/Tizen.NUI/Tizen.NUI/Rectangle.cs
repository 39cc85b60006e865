// Stand-in for NUI's integer rectangle (Tizen.NUI.Rectangle).
namespace Tizen.NUI
{
    public class Rectangle
    {
        public Rectangle()
        {
        }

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

        public void Set(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left() => X;

        public int Right() => X + Width;

        public int Top() => Y;

        public int Bottom() => Y + Height;

        public bool Intersects(Rectangle other) =>
            other != null && X < other.X + other.Width && other.X < X + Width && Y < other.Y + other.Height && other.Y < Y + Height;
    }
}
