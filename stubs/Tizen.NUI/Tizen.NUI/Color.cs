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

        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; }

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

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2},{3})", R, G, B, A);
    }
}
