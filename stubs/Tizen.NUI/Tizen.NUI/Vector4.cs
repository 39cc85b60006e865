// Stand-in for NUI's four-component vector (Tizen.NUI.Vector4).
using System.Globalization;

namespace Tizen.NUI
{
    public class Vector4
    {
        public Vector4()
        {
        }

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static Vector4 Zero => new Vector4(0, 0, 0, 0);

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float W { get; set; }

        public float R { get => X; set => X = value; }
        public float G { get => Y; set => Y = value; }
        public float B { get => Z; set => Z = value; }
        public float A { get => W; set => W = value; }

        public float this[uint index]
        {
            get => index == 0 ? X : index == 1 ? Y : index == 2 ? Z : W;
            set
            {
                if (index == 0) X = value;
                else if (index == 1) Y = value;
                else if (index == 2) Z = value;
                else W = value;
            }
        }

        public override bool Equals(object obj) => obj is Vector4 v && v.X == X && v.Y == Y && v.Z == Z && v.W == W;

        public override int GetHashCode() => (X, Y, Z, W).GetHashCode();

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2},{3})", X, Y, Z, W);
    }
}
