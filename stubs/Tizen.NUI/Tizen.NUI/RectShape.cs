// Stand-in for NUI's rectangle vector shape (RectShape).
namespace Tizen.NUI
{
    internal class RectShape : Shape
    {
        public RectShape(Stroke stroke, Fill fill) : base(stroke, fill)
        {
        }
    }
}
