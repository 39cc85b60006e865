// Stand-in for NUI's rounded-rectangle vector shape (RoundRectShape): keeps its corner radii.
namespace Tizen.NUI
{
    internal class RoundRectShape : Shape
    {
        public RoundRectShape(float radiusX, float radiusY, Stroke stroke, Fill fill) : base(stroke, fill)
        {
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public float RadiusX { get; set; }

        public float RadiusY { get; set; }
    }
}
