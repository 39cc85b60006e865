/*
 * Resolves a channel's logo to a local file path in one of three ways. For RF channels it looks up
 * the live channel by service ID, fills the icon URL template and downloads the image through the
 * thumbnail API. For TV Plus channels it asks the TV Plus API for a stored logo. For context-aware
 * channel entries it downloads the icon only when the value is an http or https URL. Failures are
 * logged and reported as null, though a few paths return an empty string or the original URL
 * instead.
 */
using System;
using System.IO;
using System.Linq;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Live;
using Tizen.TV.Broadcast.Hybridcast.Thumbnail;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Tizen.TV.Broadcast.Hybridcast.TVPlus;

using ST = Tizen.TV.Broadcast.TVService.Types;

namespace Com.Quavilor.TV.VirtualRemote
{
    class ChannelLogo
    {
        /// <summary>
        /// Returns the downloaded file path, or null when the channel has no icon URL or the
        /// download does not report SUCCESS.
        /// </summary>
        static public string GetRFChannelLogoByServiceID(ulong serviceID)
        {
            ILive hybridLiveAPI = HybridcastAPIFactory.GetLiveAPI();
            // The -1 casts here and on the download status are sentinels, so a missing API never
            // matches a real activity or SUCCESS by accident.
            LiveContentActivity LiveActivity = (LiveContentActivity)(-1);
            IServiceFinder hybridServFinderAPI = HybridcastAPIFactory.GetServiceFinderAPI();
            IThumbnail thumbnailApi = HybridcastAPIFactory.GetThumbnailAPI();
            int antennaMode = -1;
            int serviceMode = -1;

            // Antenna and service mode are only read for the DTV source; any other source passes
            // -1 for both to the live lookup.
            if ((int)TvSourceMgr.CurrentSource == (int)ST.Source.DTV) // DTV
            {
                using (IServiceNavigation navi = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
                {
                    var current_tvmode = new TvMode();
                    // If navi is null, the modes come from a default-constructed TvMode.
                    if (navi != null) navi.GetTvMode(current_tvmode);
                    antennaMode = (int)current_tvmode.antennaMode;
                    serviceMode = (int)current_tvmode.serviceMode;
                }
            }

            LiveChannelAttribute pLiveChAttr = null;

            if (hybridLiveAPI != null) hybridLiveAPI.GetLiveContentActivityByTVSourceAndTVMode(TvSourceMgr.CurrentSource, antennaMode, serviceMode, out LiveActivity);

            if (hybridServFinderAPI != null) hybridServFinderAPI.GetLiveChannelByServiceID(LiveActivity,  serviceID, out pLiveChAttr);

            if (pLiveChAttr?.IconUrl == null)
            {
                CommLogger.Error("Current Channel have no logo!!", CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                return null;
            }
            else
            {
                // The icon URL is a template whose "%02d" placeholder is replaced with the
                // channel's UrlIndex string, for example "logo_%02d.png" with UrlIndex "07"
                // becomes "logo_07.png".
                string stringUrl = pLiveChAttr?.IconUrl.Replace("%02d", pLiveChAttr?.UrlIndex);
                CommLogger.Error(stringUrl ?? "", CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                // Download Logo
                int downloadId = 0;
                string saveDataPath = "";
                DownloadStatus downloadResult = (DownloadStatus)(-1);

                if (thumbnailApi != null ) {
                    downloadResult = thumbnailApi.RequestDownloadItem(stringUrl, DownloadLocation.LocationUndef, out downloadId, out saveDataPath);
                }

                if (downloadResult == DownloadStatus.SUCCESS)
                {
                    CommLogger.Error("Logo Path: " + saveDataPath, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                    return saveDataPath;
                }
                else
                {
                    CommLogger.Error("Down load not success!!", CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the logo path, or null when the TV Plus API reports failure; when the API itself
        /// is unavailable the initial empty string is returned unchanged.
        /// </summary>
        static public string GetTVPlusChannelLogo(UInt64 svcId)
        {
            ITVPlus hybridTvPlusAPI = HybridcastAPIFactory.GetTVPlusAPI();
            // Always requests the 111x40 logo size.
            ChannelLogoSize logoSize = ChannelLogoSize.Size111x40;
            string logoPath = "";

            if (hybridTvPlusAPI != null)
            {
                if (true != hybridTvPlusAPI.GetChannelLogo(svcId, logoSize, out logoPath))
                {
                    CommLogger.Error("Get Channel Logo failed!!", CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                    return null;
                }
            }

            if (logoPath != null)
            {
                CommLogger.Error("=> " + logoPath, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

            }
            return logoPath;
        }

        /// <summary>
        /// Downloads http or https icons and returns the saved path; any other non-blank value is
        /// returned unchanged as an already usable path.
        /// </summary>
        static public string GetChannelLogoByUrl(string iconUrl)
        {
            // Contains is used, not StartsWith, so a scheme appearing anywhere in the string also
            // triggers a download.
            if (iconUrl != null && (iconUrl.Contains("http://") || iconUrl.Contains("https://")))
            {
                string downloadPath = "";
                int downloadId = 0;
                DownloadStatus downloadStatus = (DownloadStatus)(-1);
                IThumbnail thumbnailApi = HybridcastAPIFactory.GetThumbnailAPI();

                if (thumbnailApi != null)
                {
                    downloadStatus = thumbnailApi.RequestDownloadItem(iconUrl, (DownloadLocation)1, out downloadId, out downloadPath);
                }

                if (downloadStatus == DownloadStatus.SUCCESS)
                {
                    CommLogger.Info(String.Format("{0} : {1} -> {2}", downloadStatus, iconUrl, downloadPath), CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                    return downloadPath;
                }
                else
                {
                    CommLogger.Error(String.Format("Down load not success -> {0}", downloadStatus), CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                }
            }

            // A failed http download falls through to here and returns the URL itself, so callers
            // can receive a remote URL instead of a local path. Only "" and a single space count
            // as blank; null is returned as null either way.
            if (iconUrl != null && (iconUrl == "" || iconUrl == " "))
            {
                CommLogger.Error("iconUrl is null", CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                return null;
            }
            else
                return iconUrl;
        }
    }
}
