/*
 * Holds one notification request as parsed data: its text, icon paths, timeouts, tag, service
 * info, type and visibility flags. It also keeps an optional list of buttons that
 * NotificationController turns into button actions. SetButtonInfo creates the button list on first
 * use, and Dispose releases it.
 */
using Tizen.Applications;
using System.Collections.Generic;
using static Com.Quavilor.TV.NotificationServiceApp.NotificationPayloadData;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Notification title, contentText
    /// Button #: text, action
    /// </summary>
    internal class NotificationInfo : System.IDisposable
    {
        /// <summary>
        /// One button: its label and the AppControl that NotificationController sets as its action,
        /// either of which may be null.
        /// </summary>
        public class ButtonInfo
        {
            public string name = null;
            public AppControl appControl = null;

            public ButtonInfo()
            {
            }
        }

        public void Dispose()
        {
            // After Dispose ButtonCount returns zero, because the list is null.
            btnList?.Clear();
            btnList = null;
        }

        public string Message { get; internal set; }

        public string RequestId { get; internal set; }

        public AppControl Action { get; internal set; }

        public string Title { get; internal set; }

        public string ContentText { get; internal set; }

        public string ContentTextSID { get; internal set; }

        public bool AutoRemove { get; internal set; } = true;

        public int HideTimeOut { get; internal set; } = 10;

        public int DeleteTimeOut { get; internal set; } = 10;

        public string IconPath { get; internal set; }

        public string ThumbnailPath { get; internal set; }

        /// <summary>
        /// Empty by default; NotificationController writes a generated tag here before posting.
        /// </summary>
        public string Tag { get; set; }

        public bool HasContentTextFromIot { get; internal set; } = false;

        public ServiceInfo ServiceInfo { get; internal set; } = null;

        public string NotiType { get; internal set; } = valueNotiTypeUserRequested;

        /// <summary>
        /// When false, the controller adds update_without_showing to the notification's extra data.
        /// </summary>
        public bool VisibleState { get; set; } = true;

        public MessageType MessageType { get; set; } = MessageType.None;

        public ActionType ActionType { get; set; } = ActionType.None;

        public bool IsRemindable { get; internal set; } = false;

        private List<ButtonInfo> btnList = null;
        /// <summary>
        /// The list is created only by SetButtonInfo, so this returns zero when no button was ever added.
        /// </summary>
        public int ButtonCount { get { return btnList?.Count ?? 0; } }

        /// <summary>
        /// True when the service id equals the id from the GetServiceId call. With no ServiceInfo
        /// the left side is null, so the result is then true only if that call also returns null.
        /// </summary>
        public bool IsIoTThingsNotification
        {
            get
            {
                return (ServiceInfo?.service_id == SmartThingsNotification.GetServiceId());
            }
        }      

        public IList<ButtonInfo> GetButtonList()
        {
            return btnList;
        }

        /// <summary>
        /// Null is ignored. Buttons keep insertion order, which becomes their button index.
        /// </summary>
        public void SetButtonInfo(ButtonInfo buttonInfo)
        {
            if (buttonInfo != null)
            {
                if (btnList == null)
                    btnList = new List<ButtonInfo>();

                btnList.Add(buttonInfo);
            }
        }
    }
}
