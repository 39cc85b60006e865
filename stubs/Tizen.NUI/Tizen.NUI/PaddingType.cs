// Stand-in for NUI's padding value (Tizen.NUI.PaddingType): start, end, top, bottom in pixels.
namespace Tizen.NUI
{
    public class PaddingType
    {
        public PaddingType()
        {
        }

        public PaddingType(float start, float end, float top, float bottom)
        {
            Start = start;
            End = end;
            Top = top;
            Bottom = bottom;
        }

        public float Start { get; set; }
        public float End { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }
}
