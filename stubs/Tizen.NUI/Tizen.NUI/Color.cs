// Stand-in for NUI's RGBA colour (Tizen.NUI.Color), components 0..1.
using System.Globalization;

namespace Tizen.NUI
{
    public class Color
    {
        public Color()
        {
        }

        public Color(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        // A colour read from a view's property reports changes to it back to the view.
        internal delegate void ColorChangedCallback(float r, float g, float b, float a);
        private readonly ColorChangedCallback callback;
        private float r, g, b, a;

        internal Color(ColorChangedCallback cb, float r, float g, float b, float a) : this(r, g, b, a)
        {
            callback = cb;
        }

        public float R { get => r; set { r = value; callback?.Invoke(r, g, b, a); } }
        public float G { get => g; set { g = value; callback?.Invoke(r, g, b, a); } }
        public float B { get => b; set { b = value; callback?.Invoke(r, g, b, a); } }
        public float A { get => a; set { a = value; callback?.Invoke(r, g, b, a); } }

        /// <summary>
        /// Gives a HandleRef whose pointer is zero, since this stub holds no native colour; NUI's
        /// getCPtr gives the pointer of the native object.
        /// </summary>
        public static global::System.Runtime.InteropServices.HandleRef getCPtr(Color obj) => new global::System.Runtime.InteropServices.HandleRef(obj, global::System.IntPtr.Zero);

        public static readonly Color Black = new Color(0, 0, 0, 1);
        public static readonly Color White = new Color(1, 1, 1, 1);
        public static readonly Color Red = new Color(1, 0, 0, 1);
        public static readonly Color Green = new Color(0, 1, 0, 1);
        public static readonly Color Blue = new Color(0, 0, 1, 1);
        public static readonly Color Yellow = new Color(1, 1, 0, 1);
        public static readonly Color Magenta = new Color(1, 0, 1, 1);
        public static readonly Color Cyan = new Color(0, 1, 1, 1);
        public static readonly Color Transparent = new Color(0, 0, 0, 0);

        public static implicit operator Vector4(Color color) => color == null ? null : new Vector4(color.R, color.G, color.B, color.A);

        public static implicit operator Color(Vector4 vector) => vector == null ? null : new Color(vector.R, vector.G, vector.B, vector.A);

        public override bool Equals(object obj) => obj is Color c && c.R == R && c.G == G && c.B == B && c.A == A;

        public override int GetHashCode() => (R, G, B, A).GetHashCode();

        public bool EqualTo(Color other) => Equals(other);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2},{3})", R, G, B, A);
    }
}
