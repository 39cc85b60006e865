// Stand-in for the Tizen platform's active notification style (Tizen.Applications.Notifications.Notification.ActiveStyle):
// the banner's auto-remove, remove times, default button and button actions.
using System;
using System.Collections.Generic;

namespace Tizen.Applications.Notifications
{
    public partial class Notification
    {
        /// <summary>
        /// Unlike Tizen's ActiveStyle, this one has no hidden-by-user, hidden-by-timeout or
        /// hidden-by-external app controls to set.
        /// </summary>
        public sealed class ActiveStyle : StyleBase
        {
            private readonly List<ButtonAction> _buttons = new List<ButtonAction>();
            private int _hideTimeout;
            private int _deleteTimeout;

            public bool IsAutoRemove { get; set; }

            public ButtonIndex DefaultButton { get; set; }

            internal int HideTimeout => _hideTimeout;

            internal int DeleteTimeout => _deleteTimeout;

            internal List<ButtonAction> Buttons => _buttons;

            public void SetRemoveTime(int hideTime, int deleteTime)
            {
                if (hideTime < 0 || deleteTime < 0)
                {
                    throw new ArgumentException("Invalid remove time");
                }
                _hideTimeout = hideTime;
                _deleteTimeout = deleteTime;
            }

            public void AddButtonAction(ButtonAction action)
            {
                if (action == null)
                {
                    throw new ArgumentException("Invalid button action", nameof(action));
                }
                _buttons.RemoveAll(b => b.Index == action.Index);
                _buttons.Add(action);
            }
        }
    }
}
