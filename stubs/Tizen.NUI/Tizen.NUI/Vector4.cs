// Stand-in for NUI's four-component vector (Tizen.NUI.Vector4).
using System.Globalization;

namespace Tizen.NUI
{
    public class Vector4 : global::System.IDisposable
    {
        // A vector read from a view's property reports changes to it back to the view.
        internal delegate void Vector4ChangedCallback(float x, float y, float z, float w);
        private readonly Vector4ChangedCallback callback;
        private float x, y, z, w;

        internal Vector4(Vector4ChangedCallback cb, float x, float y, float z, float w) : this(x, y, z, w)
        {
            callback = cb;
        }

        /// <summary>
        /// As in the Vector2 stub, getCPtr here always gives a zero pointer and Dispose does
        /// nothing, whereas NUI's Vector4 hands over and frees a native DALi vector.
        /// </summary>
        public static global::System.Runtime.InteropServices.HandleRef getCPtr(Vector4 obj) => new global::System.Runtime.InteropServices.HandleRef(obj, global::System.IntPtr.Zero);

        public void Dispose()
        {
        }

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

        public float X { get => x; set { x = value; callback?.Invoke(x, y, z, w); } }
        public float Y { get => y; set { y = value; callback?.Invoke(x, y, z, w); } }
        public float Z { get => z; set { z = value; callback?.Invoke(x, y, z, w); } }
        public float W { get => w; set { w = value; callback?.Invoke(x, y, z, w); } }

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
