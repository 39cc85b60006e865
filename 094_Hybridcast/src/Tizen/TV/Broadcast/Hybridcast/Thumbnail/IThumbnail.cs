using Tizen.TV.Broadcast.Hybridcast.Utility;

namespace Tizen.TV.Broadcast.Hybridcast.Thumbnail
{
	/// <summary>
	/// LocationMax marks the end of the range and is not a real location.
	/// </summary>
	public enum DownloadLocation
	{
		LocationUndef = -1,
		LocationPerm,
		LocationTemp,
		LocationPermTVPlus,
		LocationPermRF,
		LocationPermATSC30,
		LocationMax,
		// Where the Live TV component (008) has a channel's logo downloaded.
		MULTI_LOGO,
		// Names the VRView presentation (142) uses.
		Public = LocationPerm,
		Temporary = LocationTemp,
	};

	/// <summary>
	/// These values must match the service's result codes, since codes are cast directly to this
	/// type.
	/// </summary>
	public enum DownloadStatus
	{
		DownloadStatusUndef = -1,
		DownloadStatusWait,
		DownloadStatusProgress,
		DownloadStatusFail,
		DownloadStatusSuccess,
		DownloadStatusMax,
		// The name the VRView presentation (142) uses.
		SUCCESS = DownloadStatusSuccess,
	};

	public interface IThumbnail
	{
		/// <summary>
		/// id is -1 when the call fails or the request is refused.
		/// </summary>
		DownloadStatus RequestDownloadItem(string url, DownloadLocation location, out int id, out string filePath);

		DownloadStatus GetDownloadedItem(int id, out string filePath);

		DownloadStatus GetDownloadedItem(string url, out string filePath);

		bool DeleteAllImages(DownloadLocation location);
	}
}
