/*
 * Launches a stored search entry. An entry of type "web" opens its url in the web browser. Every
 * other type, and a null entry, goes to LaunchSearch, which starts the searchall app with a bundle
 * holding the caller, keyword and encoded data. Launch returns false when the entry or its url is
 * null, and true once the launch call has been made.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
namespace Tizen.Tv.App.CoBA.Components.Search
{
    public sealed class SearchLauncher
    {
        SearchData launchData = null;

        public SearchLauncher(SearchData data)
        {
            launchData = data;
        }
        /// <summary>
        /// The finalizer only drops the reference to the entry.
        /// </summary>
        ~SearchLauncher()
        {
            launchData = null;
        }

        public bool Launch()
        {
            FSLogger.DebugC("Launch Type: %s1", launchData?.type);
            // A null entry yields a null type and falls to the default branch, where LaunchSearch
            // returns false.
            switch (launchData?.type)
            {
                case "web":
                    return LaunchWeb();
                default:
                    return LaunchSearch();
            }
        }

        bool LaunchSearch()
        {
            if (launchData == null)
            {
                FSLogger.ErrorC("launchData == null");
                return false;
            }

            // Each key is a distinct constant, so Add cannot hit a duplicate; null keyword or data
            // values are allowed as dictionary values.
            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("caller_id", DB.PACKAGE_NAME);
            bundle.Add("keywords", launchData.keyword);
            bundle.Add("data", launchData.bundleEncode);
            bundle.Add("enter_point", "firstscreen_recent");
            bundle.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);

            AppLauncher.LaunchApp("com.quavilor.tv.searchall", bundle, false);
            return true;
        }

        bool LaunchWeb()
        {
            FSLogger.DebugC("url: %s1", launchData.url);
            // launchData is known to be non-null here, because this method is reached only when
            // its type is "web".
            if (launchData.url == null)
            {
                FSLogger.ErrorC("launchData.url == null");
                return false;
            }

            AppLauncher.LaunchWebBrowser(launchData.url);
            return true;
        }
    }
}
