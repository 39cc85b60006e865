using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// One tap detector, one long-press detector and the touch events of every item view a bridge
    /// has bound: each detection is handed on with the item's component, so the list learns which
    /// item was tapped, long-pressed or touched.
    /// </summary>
    internal class NListTouchGestureDetector
    {
        private readonly TapGestureDetector tapGestureDetector = new TapGestureDetector();
        private readonly LongPressGestureDetector longPressGestureDetector = new LongPressGestureDetector();

        internal event Action<Component, EventArgs> TapDetected;
        internal event Action<Component, EventArgs> LongPressDetected;
        internal event Func<Component, View.TouchEventArgs, bool> TouchDetected;

        internal NListTouchGestureDetector()
        {
            tapGestureDetector.Detected += (s, e) => TapDetected?.Invoke(e.View as Component, e);
            longPressGestureDetector.Detected += (s, e) => LongPressDetected?.Invoke(e.View as Component, e);
        }

        internal void Attach(Component itemView)
        {
            if (itemView == null)
            {
                return;
            }
            tapGestureDetector.Attach(itemView);
            longPressGestureDetector.Attach(itemView);
            itemView.TouchEvent -= OnTouchEvent;
            itemView.TouchEvent += OnTouchEvent;
        }

        internal void Detach(Component itemView)
        {
            if (itemView == null)
            {
                return;
            }
            tapGestureDetector.Detach(itemView);
            longPressGestureDetector.Detach(itemView);
            itemView.TouchEvent -= OnTouchEvent;
        }

        private bool OnTouchEvent(object source, View.TouchEventArgs e) => TouchDetected?.Invoke(source as Component, e) ?? false;
    }
}
