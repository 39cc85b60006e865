// Stand-in for NUI's vector fill (Fill): paint and fill rule, kept as given.
namespace Tizen.NUI
{
    internal class Fill
    {
        public enum PathFillType
        {
            Winding,
            EvenOdd,
        }

        public Fill(Paint paint) : this(paint, PathFillType.Winding)
        {
        }

        public Fill(Paint paint, PathFillType fillType)
        {
            Paint = paint;
            FillType = fillType;
        }

        public Paint Paint { get; set; }

        public PathFillType FillType { get; set; }
    }
}
