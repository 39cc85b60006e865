// Stand-in for NUI's rectangle (Tizen.NUI.Rect): a place and size, with its edges.
namespace Tizen.NUI
{
    public class Rect
    {
        public Rect()
        {
        }

        public Rect(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public float Left() => X;

        public float Right() => X + Width;

        public float Top() => Y;

        public float Bottom() => Y + Height;

        public bool IsEmpty() => Width.Equals(0f) || Height.Equals(0f);

        public override string ToString() => "(" + X + "," + Y + " " + Width + "x" + Height + ")";
    }
}
