// Stand-in for NUI's hover data (Tizen.NUI.Hover): the points of one hover event, each with its
// state and positions.
using System.Collections.Generic;

namespace Tizen.NUI
{
    /// <summary>
    /// Keeps the given hover points; the two-argument constructor sets the screen position equal to
    /// the local one, and out-of-range indexes give Finished and zero vectors.
    /// </summary>
    public class Hover : BaseHandle
    {
        private readonly List<(PointStateType State, Vector2 Local, Vector2 Screen)> _points = new List<(PointStateType, Vector2, Vector2)>();

        public Hover()
        {
        }

        public Hover(PointStateType state, Vector2 localPosition)
        {
            _points.Add((state, localPosition, localPosition));
        }

        public uint GetPointCount() => (uint)_points.Count;

        public PointStateType GetState(uint point) => point < _points.Count ? _points[(int)point].State : PointStateType.Finished;

        public Vector2 GetLocalPosition(uint point) => point < _points.Count ? _points[(int)point].Local : new Vector2(0, 0);

        public Vector2 GetScreenPosition(uint point) => point < _points.Count ? _points[(int)point].Screen : new Vector2(0, 0);
    }
}
