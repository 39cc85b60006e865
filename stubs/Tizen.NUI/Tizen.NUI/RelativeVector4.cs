// Stand-in for NUI's relative vector (Tizen.NUI.RelativeVector4): four values relative to a size
// (0..1), such as an image's pixel area.
namespace Tizen.NUI
{
    public class RelativeVector4
    {
        public RelativeVector4()
        {
        }

        public RelativeVector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        public float W { get; set; }

        public static implicit operator Vector4(RelativeVector4 v) => v == null ? null : new Vector4(v.X, v.Y, v.Z, v.W);

        public static implicit operator RelativeVector4(Vector4 v) => v == null ? null : new RelativeVector4(v.X, v.Y, v.Z, v.W);

        public override bool Equals(object obj) => obj is RelativeVector4 v && v.X == X && v.Y == Y && v.Z == Z && v.W == W;

        public override int GetHashCode() => (X, Y, Z, W).GetHashCode();

        public override string ToString() => "(" + X + "," + Y + "," + Z + "," + W + ")";
    }
}
