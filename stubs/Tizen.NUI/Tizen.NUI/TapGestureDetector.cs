// Stand-in for NUI's tap detector (Tizen.NUI.TapGestureDetector): Tap(view, gesture) raises
// Detected for a view it is attached to (there is no touch screen here; a program or test taps,
// or the main loop's line "tap NAME" taps the shown attached view of that name).
using System;
using System.Collections.Generic;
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

        private static readonly List<WeakReference<TapGestureDetector>> s_detectors = new List<WeakReference<TapGestureDetector>>();

        static TapGestureDetector()
        {
            Tizen.Applications.MainLoop.AddCommand("tap", words =>
            {
                WeakReference<TapGestureDetector>[] detectors;
                lock (s_detectors)
                {
                    detectors = s_detectors.ToArray();
                }
                foreach (WeakReference<TapGestureDetector> live in detectors)
                {
                    for (uint i = 0; live.TryGetTarget(out TapGestureDetector detector) && i < detector.GetAttachedViewCount(); i++)
                    {
                        if (detector.GetAttachedView(i).Name == words[0] && detector.GetAttachedView(i).Visibility && detector.Tap(detector.GetAttachedView(i)))
                        {
                            return;
                        }
                    }
                }
            });
        }

        public TapGestureDetector()
        {
            lock (s_detectors)
            {
                s_detectors.RemoveAll(live => !live.TryGetTarget(out _));
                s_detectors.Add(new WeakReference<TapGestureDetector>(this));
            }
        }

        public TapGestureDetector(uint tapsRequired) : this()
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
