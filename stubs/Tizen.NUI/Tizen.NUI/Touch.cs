// Stand-in for NUI's touch data (Tizen.NUI.Touch): the points of one touch event, each with its
// state and local and screen positions.
using System.Collections.Generic;

namespace Tizen.NUI
{
    public class Touch : BaseHandle
    {
        private readonly List<(PointStateType State, Vector2 Local, Vector2 Screen)> _points = new List<(PointStateType, Vector2, Vector2)>();

        public Touch()
        {
        }

        public Touch(PointStateType state, Vector2 localPosition)
        {
            AddPoint(state, localPosition, localPosition);
        }

        public void AddPoint(PointStateType state, Vector2 local, Vector2 screen) => _points.Add((state, local, screen));

        public uint GetPointCount() => (uint)_points.Count;

        public PointStateType GetState(uint point) => point < _points.Count ? _points[(int)point].State : PointStateType.Finished;

        public Vector2 GetLocalPosition(uint point) => point < _points.Count ? _points[(int)point].Local : new Vector2(0, 0);

        /// <summary>
        /// The mouse button the touch came from (Invalid, as for a finger, until set).
        /// </summary>
        public MouseButton MouseButton { get; set; } = MouseButton.Invalid;

        /// <summary>
        /// The view the touch hit (null until set).
        /// </summary>
        public BaseComponents.View HitView { get; set; }

        public MouseButton GetMouseButton(uint point) => point < _points.Count ? MouseButton : MouseButton.Invalid;

        public BaseComponents.View GetHitView(uint point) => point < _points.Count ? HitView : null;

        public Vector2 GetScreenPosition(uint point) => point < _points.Count ? _points[(int)point].Screen : new Vector2(0, 0);
    }
}
