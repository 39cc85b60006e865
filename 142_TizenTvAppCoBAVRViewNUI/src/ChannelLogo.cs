/*
 * Resolves channel logos to local file paths through the Hybridcast APIs. Broadcast logos are
 * found by service ID through the service finder and downloaded by the thumbnail API. TVPlus logos
 * come from the TVPlus API, and URL logos are downloaded to temporary storage. Most failures yield
 * null, with the exceptions noted on each method.
 */
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Thumbnail = Tizen.TV.Broadcast.Hybridcast.Thumbnail;
using Live = Tizen.TV.Broadcast.Hybridcast.Live;
using System.IO;
using TVServiceTypes = Tizen.TV.Broadcast.TVService.Types;
using TVServiceAPIs = Tizen.TV.Broadcast.TVService.API.Interface;
using Tvservice = Tizen.TV.Broadcast.TVService;
using TVPlus = Tizen.TV.Broadcast.Hybridcast.TVPlus;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
	class ChannelLogo {
		/// <summary>
		/// Fills the channel's "%02d" URL placeholder with its UrlIndex, downloads the result to
		/// public storage, and returns the local path only on SUCCESS. The status starts at -1, so
		/// a missing thumbnail API also yields null.
		/// </summary>
		public static string GetRFChannelLogoByServiceID(ulong serviceID)
		{
			Live.ILive live = HybridcastAPIFactory.GetLiveAPI();
			LiveContentActivity activity = LiveContentActivity.DeviceUnsupported;
			Live.IServiceFinder sf = HybridcastAPIFactory.GetServiceFinderAPI ();
			Thumbnail.IThumbnail thumbanailAPI = HybridcastAPIFactory.GetThumbnailAPI();
			int antennaMode = -1, serviceMode = -1;

			if (TvSourceMgr.CurrentSource == TVServiceTypes.Source.DTV) {
				TVServiceTypes.TvMode tvSvcMode = new TVServiceTypes.TvMode ();
				using (TVServiceAPIs.IServiceNavigation naviHandle = Tvservice.TVServiceAPI.Instance ().CreateServiceNavigation ()) {
					naviHandle?.GetTvMode (tvSvcMode);
					antennaMode = (int)tvSvcMode.antennaMode;
					serviceMode = (int)tvSvcMode.serviceMode;
				}
			}
			LiveChannelAttribute liveChannel = null;
			sf?.GetLiveChannelByServiceID (activity, serviceID, out liveChannel);
			if (liveChannel?.IconUrl == null) {
				CommLogger.Error ("Current Channel have no logo!!");
				return null;
			}
			
			string logopath = liveChannel?.IconUrl.Replace ("%02d", liveChannel?.UrlIndex);

            CommLogger.Error (logopath ?? "");
			
			int logoSize = 0;
			string retlogopath = "";

			Thumbnail.DownloadStatus dwdstatus = unchecked((Thumbnail.DownloadStatus)(-1));
			if (thumbanailAPI != null) {
				dwdstatus = thumbanailAPI.RequestDownloadItem (logopath, Thumbnail.DownloadLocation.Public, out logoSize, out retlogopath);
			}

			if (dwdstatus == Thumbnail.DownloadStatus.SUCCESS) {
				CommLogger.Error ("Logo Path: " + retlogopath);
				return retlogopath;
			} else {
				CommLogger.Error ("Down load not success!!");
				return null;
			}
		}

		/// <summary>
		/// Asks the TVPlus API for the largest logo; returns null when that call fails, and the
		/// initial empty string when the API is unavailable.
		/// </summary>
		public static string GetTVPlusChannelLogo (ulong svcId)
		{
			TVPlus.ITVPlus tvPlus = HybridcastAPIFactory.GetTVPlusAPI ();
			TVPlus.ChannelLogoSize fileSize = TVPlus.ChannelLogoSize.BiggestResolution;
			string logoPath = "";
			if (tvPlus != null) {
				if (!tvPlus.GetChannelLogo (svcId, fileSize, out logoPath)) {
					CommLogger.Error ("Get Channel Logo failed!!");
					return null;
				}
			}
			if (logoPath != null) {
				CommLogger.Error ("=> " + logoPath); 
			}
			return logoPath;
		}
		/// <summary>
		/// An http or https URL is downloaded and its local path returned; if the download fails,
		/// the URL itself is returned. Empty or single-space input gives null; any other string,
		/// such as a local path, is returned unchanged.
		/// </summary>
		public static string GetChannelLogoByUrl(string iconUrl)
		{
			if (iconUrl != null && (iconUrl.Contains("http://") || iconUrl.Contains("https://"))) {
				int logoSize = 0;
				string outLogoPath = "";
				Thumbnail.DownloadStatus outDownloadStatus = unchecked((Thumbnail.DownloadStatus)(-1));
				Thumbnail.IThumbnail thumbanailAPI = HybridcastAPIFactory.GetThumbnailAPI();
				if (thumbanailAPI != null) {
					outDownloadStatus = thumbanailAPI.RequestDownloadItem (iconUrl, Thumbnail.DownloadLocation.Temporary, out logoSize, out outLogoPath);
				}
				if (outDownloadStatus == Thumbnail.DownloadStatus.SUCCESS) {
					CommLogger.Info ($"{outDownloadStatus} : {iconUrl} -> {outLogoPath}");
					return outLogoPath;
				} else {
					CommLogger.Error ($"Down load not success -> {outDownloadStatus}");
				}
			}

			if (iconUrl != null && (iconUrl == "" || iconUrl == " ")) {
				CommLogger.Error ("iconUrl is null");
				return null;
			}
			return iconUrl;
		}
	}
}
