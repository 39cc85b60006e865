// Stand-in for NUI's 3D size (Tizen.NUI.Size).
namespace Tizen.NUI
{
    public class Size
    {
        public Size()
        {
        }

        public Size(float width, float height, float depth = 0)
        {
            Width = width;
            Height = height;
            Depth = depth;
        }

        public float Width { get; set; }
        public float Height { get; set; }
        public float Depth { get; set; }

        public static Size Zero => new Size(0, 0, 0);

        public static implicit operator Vector3(Size size) => size == null ? null : new Vector3(size.Width, size.Height, size.Depth);

        public static implicit operator Size2D(Size size) => size == null ? null : new Size2D((int)size.Width, (int)size.Height);

        public bool EqualTo(Size other) => Equals(other);

        public bool NotEqualTo(Size other) => !Equals(other);

        public override bool Equals(object obj) => obj is Size s && s.Width == Width && s.Height == Height && s.Depth == Depth;

        public override int GetHashCode() => (Width, Height, Depth).GetHashCode();

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0},{1})", Width, Height);
    }
}
