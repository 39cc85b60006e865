// Stand-in for NUI's keyboard focus manager (Tizen.NUI.FocusManager): keeps the focused view and
// tells it and the listeners when focus moves.
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class FocusManager : BaseHandle
    {
        public class FocusChangedEventArgs : EventArgs
        {
            public View Previous { get; set; }
            public View Current { get; set; }
            public View CurrentView { get => Previous; set => Previous = value; }
            public View NextView { get => Current; set => Current = value; }
        }

        private View _current;

        public static FocusManager Instance { get; } = new FocusManager();

        public event EventHandler<FocusChangedEventArgs> FocusChanged;

        public bool FocusIndicatorEnabled { get; set; }

        public View FocusIndicator { get; set; }

        public bool SetCurrentFocusView(View view)
        {
            // A null view gives false in this stub, where NUI's FocusManager throws
            // ArgumentNullException for it.
            if (view == null || !view.Focusable)
            {
                return false;
            }
            if (view == _current)
            {
                return true;
            }
            View previous = _current;
            _current = view;
            previous?.RaiseFocusLost();
            view.RaiseFocusGained();
            FocusChanged?.Invoke(this, new FocusChangedEventArgs { Previous = previous, Current = view });
            return true;
        }

        /// <summary>The focus search an app sets in place of the default one (null: default).</summary>
        public interface ICustomFocusAlgorithm
        {
            View GetNextFocusableView(View current, View proposed, View.FocusDirection direction);
        }

        internal ICustomFocusAlgorithm CustomAlgorithm { get; private set; }

        public void SetCustomAlgorithm(ICustomFocusAlgorithm arg0)
        {
            CustomAlgorithm = arg0;
        }

        public View GetCurrentFocusView()
        {
            return _current != null && !_current.Disposed ? _current : null;
        }

        public void ClearFocus()
        {
            View previous = _current;
            _current = null;
            if (previous != null)
            {
                previous.RaiseFocusLost();
                FocusChanged?.Invoke(this, new FocusChangedEventArgs { Previous = previous, Current = null });
            }
        }
    }
}
