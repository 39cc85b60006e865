/*
 * AppsData holds one app's entry for the Apps components, filled from Json data or from
 * downloadable app info and copied through its shallow Clone.
 */
namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// UCD-1.0.2006 - Data type to be assigned based on Json files
    /// </summary>
    public class AppsData
    {
        public string packageName2;

        public string storeId;

        public string appType;

        public string icon_r;

        public string icon;

        public string launcherApp;

        public string launcherAppType;

        public string order;

        public string title;

        public string titleLang;

        public string url;

        public string normalIconUrl;

        public string focusedIconUrl;

        public string acceleratorIconUrl;

        public string normalIcon;

        public string focusedIcon;

        public string acceleratorIcon;

        /// <summary>
        /// ReverseShowCacheData keeps only entries with visible set to true.
        /// </summary>
        public bool visible;

        public AppsLayerType appsLayerType;

        public int installedSourceType;

        /// <summary>
        ///  Apps clone function
        /// </summary>
        /// <returns>object</returns>
        public object Clone()
        {
            // MemberwiseClone makes a shallow copy, so every field of the new object holds the
            // same value or reference as the source.
            return this.MemberwiseClone();
        }
    }
}
