// Stand-in for NUI's vector shape base (Shape): a shape with its stroke and fill, kept as given.
namespace Tizen.NUI
{
    internal class Shape
    {
        public Shape(Stroke stroke, Fill fill)
        {
            StrokeStyle = stroke;
            FillStyle = fill;
        }

        public Stroke StrokeStyle { get; set; }

        public Fill FillStyle { get; set; }
    }
}
