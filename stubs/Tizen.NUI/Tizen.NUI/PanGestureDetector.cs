// Stand-in for NUI's drag detector (Tizen.NUI.PanGestureDetector): keeps its directions; Pan(view,
// gesture) raises Detected for a view it is attached to (no touch screen here).
using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class PanGestureDetector : GestureDetector
    {
        public class DetectedEventArgs : EventArgs
        {
            public View View { get; set; }
            public PanGesture PanGesture { get; set; }
        }

        private readonly List<Radian> _directions = new List<Radian>();

        public static Radian DirectionLeft => new Radian(-(float)Math.PI);
        public static Radian DirectionRight => new Radian(0);
        public static Radian DirectionUp => new Radian(-(float)Math.PI / 2);
        public static Radian DirectionDown => new Radian((float)Math.PI / 2);
        public static Radian DirectionHorizontal => new Radian((float)Math.PI);
        public static Radian DirectionVertical => new Radian(-(float)Math.PI / 2);

        public event EventHandler<DetectedEventArgs> Detected;

        public void AddDirection(Radian direction) => _directions.Add(direction);

        public void ClearDirections() => _directions.Clear();

        public uint GetDirectionCount() => (uint)_directions.Count;

        /// <summary>
        /// Pan exists only in this stub, to raise Detected by hand. It raises nothing and returns
        /// false for a view that is not attached.
        /// </summary>
        public bool Pan(View view, PanGesture gesture)
        {
            for (uint i = 0; i < GetAttachedViewCount(); i++)
            {
                if (GetAttachedView(i) == view)
                {
                    Detected?.Invoke(this, new DetectedEventArgs { View = view, PanGesture = gesture });
                    return true;
                }
            }
            return false;
        }
    }
}
