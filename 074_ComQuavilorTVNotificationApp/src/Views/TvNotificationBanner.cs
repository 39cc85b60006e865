/*
 * Banner built from a NotificationInfo entirely through the base NotificationBanner constructor.
 */
using Com.Quavilor.TV.NotificationApp.Models;

namespace Com.Quavilor.TV.NotificationApp.Views
{
    class TvNotificationBanner : NotificationBanner
    {
        public TvNotificationBanner(NotificationInfo info) : base(info)
        {
        }
    }
}
