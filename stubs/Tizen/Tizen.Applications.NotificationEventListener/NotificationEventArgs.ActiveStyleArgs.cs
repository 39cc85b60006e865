// Stand-in for the Tizen platform's listened active (banner) style (NotificationEventArgs.ActiveStyleArgs).
using System.Collections.Generic;
using Tizen.Applications.Notifications;

namespace Tizen.Applications.NotificationEventListener
{
    public partial class NotificationEventArgs
    {
        public sealed class ActiveStyleArgs : StyleArgs
        {
            internal ActiveStyleArgs(Notification.ActiveStyle style)
            {
                IsAutoRemove = style.IsAutoRemove;
                DefaultButton = style.DefaultButton;
                HideTimeout = style.HideTimeout;
                DeleteTimeout = style.DeleteTimeout;
                Button = style.Buttons.ConvertAll(b => new ButtonActionArgs { Index = b.Index, Text = b.Text, Action = b.Action });
            }

            public bool IsAutoRemove { get; }

            public ButtonIndex DefaultButton { get; }

            public int HideTimeout { get; }

            public int DeleteTimeout { get; }

            public IList<ButtonActionArgs> Button { get; }

            /// <summary>
            /// The constructor leaves these three null in this stub, while in Tizen they carry the
            /// app controls of the active style's hidden-by-user, timeout and external actions.
            /// </summary>
            public AppControl HiddenByUserAction { get; internal set; }

            public AppControl HiddenByTimeoutAction { get; internal set; }

            public AppControl HiddenByExternalAction { get; internal set; }
        }
    }
}
