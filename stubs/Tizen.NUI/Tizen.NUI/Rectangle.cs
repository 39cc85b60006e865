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

        // A rectangle read from a view's property reports changes to it back to the view.
        internal delegate void RectangleChangedCallback(int x, int y, int width, int height);
        private readonly RectangleChangedCallback callback;
        private int x, y, width, height;

        internal Rectangle(RectangleChangedCallback cb, int x, int y, int width, int height) : this(x, y, width, height)
        {
            callback = cb;
        }

        public Rectangle(Rectangle other) : this(other.X, other.Y, other.Width, other.Height)
        {
        }

        public int X { get => x; set { x = value; callback?.Invoke(x, y, width, height); } }
        public int Y { get => y; set { y = value; callback?.Invoke(x, y, width, height); } }
        public int Width { get => width; set { width = value; callback?.Invoke(x, y, width, height); } }
        public int Height { get => height; set { height = value; callback?.Invoke(x, y, width, height); } }

        /// <summary>
        /// Dispose does nothing here, where NUI's Rectangle releases its native object.
        /// </summary>
        public void Dispose()
        {
        }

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
