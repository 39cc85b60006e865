// Stand-in for NUI's integer 2D size (Tizen.NUI.Size2D).
namespace Tizen.NUI
{
    public class Size2D : global::System.IDisposable
    {
        /// <summary>
        /// Does nothing here; NUI's Size2D frees its native object on Dispose.
        /// </summary>
        public void Dispose()
        {
        }

        public Size2D()
        {
        }

        public Size2D(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }
        public int Height { get; set; }

        public static implicit operator Size(Size2D size) => size == null ? null : new Size(size.Width, size.Height);

        public static implicit operator Vector2(Size2D size) => size == null ? null : new Vector2(size.Width, size.Height);

        public Size2D Clone() => new Size2D(Width, Height);

        public bool EqualTo(Size2D other) => Equals(other);

        public bool NotEqualTo(Size2D other) => !Equals(other);

        public override bool Equals(object obj) => obj is Size2D s && s.Width == Width && s.Height == Height;

        public override int GetHashCode() => (Width, Height).GetHashCode();

        public override string ToString() => "(" + Width + "," + Height + ")";
    }
}
