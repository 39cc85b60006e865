// Stand-in for NUI's pixel offset of the four sides (Tizen.NUI.Offset), e.g. a view's touch area
// widened beyond its size.
namespace Tizen.NUI
{
    public class Offset
    {
        public Offset()
        {
        }

        public Offset(int left, int right, int bottom, int top)
        {
            Left = left;
            Right = right;
            Bottom = bottom;
            Top = top;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int Top { get; set; }
    }
}
