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

        // A vector read from a view's property reports changes to it back to the view.
        internal delegate void RelativeVector4ChangedCallback(float x, float y, float z, float w);
        private readonly RelativeVector4ChangedCallback callback;
        private float x, y, z, w;

        internal RelativeVector4(RelativeVector4ChangedCallback cb, float x, float y, float z, float w) : this(x, y, z, w)
        {
            callback = cb;
        }

        /// <summary>
        /// The HandleRef carries the vector itself with a zero pointer rather than a native one as
        /// in NUI, so Interop reads the values through its Wrapper.
        /// </summary>
        public static global::System.Runtime.InteropServices.HandleRef getCPtr(RelativeVector4 obj) => new global::System.Runtime.InteropServices.HandleRef(obj, global::System.IntPtr.Zero);

        public float X { get => x; set { x = value; callback?.Invoke(x, y, z, w); } }

        public float Y { get => y; set { y = value; callback?.Invoke(x, y, z, w); } }

        public float Z { get => z; set { z = value; callback?.Invoke(x, y, z, w); } }

        public float W { get => w; set { w = value; callback?.Invoke(x, y, z, w); } }

        public static implicit operator Vector4(RelativeVector4 v) => v == null ? null : new Vector4(v.X, v.Y, v.Z, v.W);

        public static implicit operator RelativeVector4(Vector4 v) => v == null ? null : new RelativeVector4(v.X, v.Y, v.Z, v.W);

        public override bool Equals(object obj) => obj is RelativeVector4 v && v.X == X && v.Y == Y && v.Z == Z && v.W == W;

        public override int GetHashCode() => (X, Y, Z, W).GetHashCode();

        public override string ToString() => "(" + X + "," + Y + "," + Z + "," + W + ")";
    }
}
