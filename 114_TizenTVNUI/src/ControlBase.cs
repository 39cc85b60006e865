using System;
using System.Globalization;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The base of the TV controls: a view that takes focus and keys through the OnFocusGained,
    /// OnFocusLost and OnKey hooks and tells its UI direction (left-to-right or right-to-left)
    /// through UIDirectionChangedEvent.
    /// </summary>
    public class ControlBase : View
    {
        /// <summary>
        /// The arguments of UIDirectionChangedEvent.
        /// </summary>
        public class DirectionChangedEventArgs : EventArgs
        {
            public UIDirection ParentUIDirection;
            public UIDirection OwnUIDirection;
        }

        private UIDirection uiDirection;
        private bool isFocused;

        public ControlBase() : base()
        {
            uiDirection = SystemProperty.Instance.UIDirection;
            Focusable = true;
            FocusGained += (s, e) => NotifyFocus(true);
            FocusLost += (s, e) => NotifyFocus(false);
            KeyEvent += (s, e) => OnKey(e.Key);
        }

        /// <summary>
        /// Raised when the UI direction of this control changes.
        /// </summary>
        public event EventHandler<DirectionChangedEventArgs> UIDirectionChangedEvent;

        /// <summary>
        /// Whether the control holds the focus.
        /// </summary>
        public bool IsFocused => isFocused;

        /// <summary>
        /// The UI direction of this control; setting another one raises UIDirectionChangedEvent.
        /// </summary>
        public UIDirection UIDirection
        {
            get => uiDirection;
            set
            {
                if (uiDirection != value)
                {
                    uiDirection = value;
                    UIDirectionChangedEvent?.Invoke(this, new DirectionChangedEventArgs { ParentUIDirection = value, OwnUIDirection = value });
                }
            }
        }

        /// <summary>
        /// Marks the control focused or not and calls OnFocusGained or OnFocusLost; a control that
        /// shows the focus for its parent (FocusedControl) gets it this way.
        /// </summary>
        internal void NotifyFocus(bool gained)
        {
            isFocused = gained;
            if (gained)
            {
                OnFocusGained();
            }
            else
            {
                OnFocusLost();
            }
        }

        /// <summary>
        /// Called when the control gets the focus.
        /// </summary>
        public virtual void OnFocusGained()
        {
        }

        /// <summary>
        /// Called when the control loses the focus.
        /// </summary>
        public virtual void OnFocusLost()
        {
        }

        /// <summary>
        /// Called for a key while the control (or a child) holds the focus; true consumes it.
        /// </summary>
        public virtual bool OnKey(Key key)
        {
            return false;
        }
    }
}
