// Stand-in for NUI's ellipse vector shape (EllipseShape).
namespace Tizen.NUI
{
    internal class EllipseShape : Shape
    {
        public EllipseShape(Stroke stroke, Fill fill) : base(stroke, fill)
        {
        }
    }
}
