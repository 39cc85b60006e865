// Stand-in for the Tizen platform's notification user event (Tizen.Applications.NotificationEventListener.UserEventType).
namespace Tizen.Applications.NotificationEventListener
{
    public enum UserEventType
    {
        ButtonClicked01,
        ButtonClicked02,
        ButtonClicked03,
        ClickOnNotification = 10,
        ClickOnIcon,
        ClickOnThumbnail,
        ClickOnTextInputButton,
        HiddenByUser = 100,
        HiddenByTimeout,
        HiddenByExternal,
        Deleted = 200,
        UserOpen,
        UserHide,
        UserTimeout,
        AutoDelete,
        DeleteNotification,
        Denied,
        NotificationCenterButtonClicked,
    }
}
