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

        // The anchor points, on a Position too: code inside a view writes "ParentOrigin.TopLeft" or
        // "PivotPoint.Center", which names the view's Position-typed property.
        public Position TopLeft => Tizen.NUI.ParentOrigin.TopLeft;
        public Position TopCenter => Tizen.NUI.ParentOrigin.TopCenter;
        public Position TopRight => Tizen.NUI.ParentOrigin.TopRight;
        public Position CenterLeft => Tizen.NUI.ParentOrigin.CenterLeft;
        public Position Center => Tizen.NUI.ParentOrigin.Center;
        public Position CenterRight => Tizen.NUI.ParentOrigin.CenterRight;
        public Position BottomLeft => Tizen.NUI.ParentOrigin.BottomLeft;
        public Position BottomCenter => Tizen.NUI.ParentOrigin.BottomCenter;
        public Position BottomRight => Tizen.NUI.ParentOrigin.BottomRight;

        public static implicit operator Position(Vector3 vector) => vector == null ? null : new Position(vector.X, vector.Y, vector.Z);

        public override bool Equals(object obj) => obj is Position p && p.X == X && p.Y == Y && p.Z == Z;

        public override int GetHashCode() => (X, Y, Z).GetHashCode();

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }
}
