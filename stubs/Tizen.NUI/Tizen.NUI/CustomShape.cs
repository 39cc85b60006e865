// Stand-in for NUI's free-form vector shape (CustomShape): keeps the path commands it is given.
using System.Collections.Generic;

namespace Tizen.NUI
{
    internal class CustomShape : Shape
    {
        public CustomShape(Stroke stroke, Fill fill) : base(stroke, fill)
        {
        }

        public List<string> Commands { get; } = new List<string>();

        public bool Closed { get; private set; }

        public void ArcTo(Vector2 center, float radiusX, float radiusY, float startAngle, float endAngle, ushort direction)
        {
            Commands.Add($"ArcTo {center?.X},{center?.Y} {radiusX},{radiusY} {startAngle}->{endAngle} {(Path.Direction)direction}");
        }

        public void Close()
        {
            Closed = true;
        }
    }
}
