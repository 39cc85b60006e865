// Stand-in for NUI's 3D position (Tizen.NUI.Position).
namespace Tizen.NUI
{
    public class Position
    {
        public Position()
        {
        }

        public Position(float x, float y, float z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public override bool Equals(object obj) => obj is Position p && p.X == X && p.Y == Y && p.Z == Z;

        public override int GetHashCode() => (X, Y, Z).GetHashCode();

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }
}
