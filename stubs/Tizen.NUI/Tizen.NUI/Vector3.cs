// Stand-in for NUI's three-component vector (Tizen.NUI.Vector3).
using System.Globalization;

namespace Tizen.NUI
{
    /// <summary>
    /// NUI's Vector3 wraps a native DALi object and is disposable; this stub keeps only managed
    /// properties and has no Dispose or getCPtr.
    /// </summary>
    public class Vector3
    {
        public Vector3()
        {
        }

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public static Vector3 ZAxis => new Vector3(0, 0, 1);

        public static Vector3 operator /(Vector3 a, Vector3 b) => new Vector3(a.X / b.X, a.Y / b.Y, a.Z / b.Z);

        public float Width { get => X; set => X = value; }
        public float Height { get => Y; set => Y = value; }
        public float Depth { get => Z; set => Z = value; }

        public float this[uint index]
        {
            get => index == 0 ? X : index == 1 ? Y : Z;
            set
            {
                if (index == 0) X = value;
                else if (index == 1) Y = value;
                else Z = value;
            }
        }

        public override bool Equals(object obj) => obj is Vector3 v && v.X == X && v.Y == Y && v.Z == Z;

        public override int GetHashCode() => (X, Y, Z).GetHashCode();

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }
}
