/*
 * String keys for the content pages, each equal to its own constant name. The one-way and five-way
 * panels each have lock, guidance and menu pages, and the five-way set adds invisible variants of
 * its guidance pages.
 */
namespace PanelKeyApp.Core.Infrastructures
{
    public static class ContentPageConstants
    {
        public const string OneWayLockContentPage = "OneWayLockContentPage";
        public const string OneWayGuidanceContentPage = "OneWayGuidanceContentPage";
        public const string OneWayMenuContentPage = "OneWayMenuContentPage";

        public const string FiveWayLockContentPage = "FiveWayLockContentPage";
        public const string FiveWayGuidanceContentPage = "FiveWayGuidanceContentPage";
        public const string FiveWayGuidanceInvisibleContentPage = "FiveWayGuidanceInvisibleContentPage";
        public const string FiveWayMenuContentPage = "FiveWayMenuContentPage";
        public const string FiveWayUIGuidanceContentPage = "FiveWayUIGuidanceContentPage";
        public const string FiveWayUIGuidanceInvisibleContentPage = "FiveWayUIGuidanceInvisibleContentPage";
    }
}
