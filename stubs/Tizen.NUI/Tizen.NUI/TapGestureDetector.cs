// Stand-in for NUI's tap detector (Tizen.NUI.TapGestureDetector): Tap(view, gesture) raises
// Detected for a view it is attached to (there is no touch screen here; a program or test taps).
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class TapGestureDetector : GestureDetector
    {
        public class DetectedEventArgs : EventArgs
        {
            public View View { get; set; }
            public TapGesture TapGesture { get; set; }
        }

        public TapGestureDetector()
        {
        }

        public TapGestureDetector(uint tapsRequired)
        {
            MinimumTapsRequired = MaximumTapsRequired = tapsRequired;
        }

        public event DaliEventHandler<object, DetectedEventArgs> Detected;

        public uint MinimumTapsRequired { get; set; } = 1;

        public uint MaximumTapsRequired { get; set; } = 1;

        public void SetMinimumTapsRequired(uint taps) => MinimumTapsRequired = taps;

        public void SetMaximumTapsRequired(uint taps) => MaximumTapsRequired = taps;

        /// <summary>
        /// Raises Detected for an attached view; false when the view is not attached.
        /// </summary>
        public bool Tap(View view, TapGesture gesture = null)
        {
            for (uint i = 0; i < GetAttachedViewCount(); i++)
            {
                if (GetAttachedView(i) == view)
                {
                    Detected?.Invoke(this, new DetectedEventArgs { View = view, TapGesture = gesture ?? new TapGesture() });
                    return true;
                }
            }
            return false;
        }
    }
}
