namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A layout's inner space on each side, in units.
    /// </summary>
    public class Padding
    {
        public Padding()
        {
        }

        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }

        /// <summary>
        /// Sets all four sides at once.
        /// </summary>
        public int All { set { Left = Right = Top = Bottom = value; } }
    }
}
