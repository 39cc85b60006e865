// Stand-in for NUI's 2D vector (Tizen.NUI.Vector2).
namespace Tizen.NUI
{
    public class Vector2
    {
        public Vector2()
        {
        }

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }

        public static Vector2 Zero => new Vector2(0, 0);

        public static Vector2 operator -(Vector2 v) => new Vector2(-v.X, -v.Y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);

        public bool Equals(Vector2 other) => other is not null && other.X == X && other.Y == Y;

        public float Width { get => X; set => X = value; }
        public float Height { get => Y; set => Y = value; }

        public float this[uint index]
        {
            get => index == 0 ? X : Y;
            set
            {
                if (index == 0) X = value;
                else Y = value;
            }
        }
    }
}
