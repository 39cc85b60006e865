/*
 * Banner layout variants, with Undefined as the zero default.
 */
namespace Com.Quavilor.TV.NotificationApp.Models
{
    public enum BannerViewType { Undefined, Basic, Progress, Rich, ImageOnly }
}
