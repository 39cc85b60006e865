// Stand-in for NUI's vector stroke (Stroke): paint, width, cap, join and dash pattern, kept as given.
namespace Tizen.NUI
{
    internal class Stroke
    {
        public enum Cap
        {
            Butt,
            Round,
            Square,
        }

        public enum Join
        {
            Miter,
            Round,
            Bevel,
        }

        public Stroke(Paint paint, float width, Cap cap, Join join, float[] dashPattern)
        {
            Paint = paint;
            Width = width;
            CapType = cap;
            JoinType = join;
            DashPattern = dashPattern;
        }

        public Paint Paint { get; set; }

        public float Width { get; set; }

        public Cap CapType { get; set; }

        public Join JoinType { get; set; }

        public float[] DashPattern { get; set; }
    }
}
