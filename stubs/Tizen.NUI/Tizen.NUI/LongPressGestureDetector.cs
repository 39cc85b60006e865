// Stand-in for NUI's long-press detector (Tizen.NUI.LongPressGestureDetector): LongPress(view,
// gesture) raises Detected for a view it is attached to (there is no touch screen here; a program
// or test presses).
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class LongPressGestureDetector : GestureDetector
    {
        public class DetectedEventArgs : EventArgs
        {
            public View View { get; set; }

            public LongPressGesture LongPressGesture { get; set; }
        }

        public LongPressGestureDetector()
        {
        }

        public event EventHandler<DetectedEventArgs> Detected;

        /// <summary>
        /// Raises Detected for an attached view; false when the view is not attached.
        /// </summary>
        public bool LongPress(View view, LongPressGesture gesture = null)
        {
            for (uint i = 0; i < GetAttachedViewCount(); i++)
            {
                if (GetAttachedView(i) == view)
                {
                    Detected?.Invoke(this, new DetectedEventArgs { View = view, LongPressGesture = gesture ?? new LongPressGesture(Gesture.StateType.Started) });
                    return true;
                }
            }
            return false;
        }
    }
}
