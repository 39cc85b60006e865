namespace Tizen.TV.FLUX
{
    /// <summary>
    /// A size in FLUX units (see DisplayMetrics).
    /// </summary>
    public class UnitSize
    {
        public UnitSize()
        {
        }

        public UnitSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        private int width;
        private int height;

        /// <summary>
        /// Set on the size a view hands out (FluxView.UnitSize): setting Width or Height resizes the view.
        /// </summary>
        internal global::System.Action<UnitSize> Changed;

        public int Width { get => width; set { width = value; Changed?.Invoke(this); } }

        public int Height { get => height; set { height = value; Changed?.Invoke(this); } }

        public static bool operator ==(UnitSize a, UnitSize b) => ReferenceEquals(a, b) || (a is object && a.Equals(b));

        public static bool operator !=(UnitSize a, UnitSize b) => !(a == b);

        public static UnitSize operator +(UnitSize a, UnitSize b) => new UnitSize(a.Width + b.Width, a.Height + b.Height);

        public override bool Equals(object obj) => obj is UnitSize s && s.Width == Width && s.Height == Height;

        public override int GetHashCode() => (Width, Height).GetHashCode();

        public override string ToString() => Width + ", " + Height;
    }
}
