/*
 * Manages image downloads over IPC. RequestDownloadItem registers a URL with a storage location,
 * receives an item ID as the int result of RemoteCall, and then queries that item's status and
 * file path through GetDownloadedItem. Statuses come back as the remote int cast to
 * DownloadStatus, and DownloadStatusUndef means the IPC call itself failed. One lazily created
 * instance is shared through Instance.
 */
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Tizen.TV.Broadcast.Hybridcast.Privileage;

namespace Tizen.TV.Broadcast.Hybridcast.Thumbnail
{
	internal class FCThumbnail : IThumbnail
	{
		static private FCThumbnail _instance;

		public FCThumbnail()
		{
			// Each construction, including the one Instance makes, runs this privilege call first.
			PrivileageUtil.IsAllowed();
		}

		static public FCThumbnail Instance()
		{
			if (_instance == null)
			{
				_instance = new FCThumbnail();
			}

			return _instance;
		}



		public DownloadStatus RequestDownloadItem(string url, DownloadLocation location, out int itemId, out string filePath)
		{
            string json = "";
            FCMarshal.UrlToJson(url, ref json);
            FCMarshal.EDownloadLocationToJson(location, ref json);

			string outJson;
			// itemId is filled by RemoteCall's int output, which is -1 when the remote side does
			// not register the item.
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("RegisterDownloadItem", json, out outJson, out itemId))
			{
				filePath = "";
				// A failed call overrides itemId with -1 so the caller never sees a partial value.
				itemId = -1;
				return DownloadStatus.DownloadStatusUndef;
			}

			if (itemId == -1)
			{
				filePath = "";
				return DownloadStatus.DownloadStatusFail;
			}

			// The status is read straight away, so the result may be DownloadStatusWait or
			// DownloadStatusProgress rather than DownloadStatusSuccess; callers can poll
			// GetDownloadedItem again with the returned ID.
			return GetDownloadedItem(itemId, out filePath);
		}

		public DownloadStatus GetDownloadedItem(int id, out string filePath)
		{
			string json = "";
			FCMarshal.IdToJson(id, ref json);

			string outJson;
			int res;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetDownloadedItemById", json, out outJson, out res))
			{
				filePath = "";
				return DownloadStatus.DownloadStatusUndef;
			}

			FCMarshal.JsonToFile(outJson, out filePath);

			// The remote int maps directly onto the enum. For example, 3 gives
			// DownloadStatusSuccess and 2 gives DownloadStatusFail, while a value outside the enum
			// casts to an unnamed status.
			return (DownloadStatus)res;
		}

		public DownloadStatus GetDownloadedItem(string url, out string filePath)
		{
			string json = "";
			FCMarshal.UrlToJson(url, ref json);

			string outJson;
			int res;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetDownloadedItemByUrl", json, out outJson, out res))
			{
				filePath = "";
				return DownloadStatus.DownloadStatusUndef;
			}

			FCMarshal.JsonToFile(outJson, out filePath);

			return (DownloadStatus)res;
		}

		public bool DeleteAllImages(DownloadLocation location)
		{
			string json = "";
			FCMarshal.EDownloadLocationToJson(location, ref json);

			string outJson;
			// The remote operation name is DeleteAllImage, in the singular.
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("DeleteAllImage", json, out outJson))
			{
				return false;
			}

			bool result;
			FCMarshal.JsonToBool(outJson, out result);
			return result;
		}
	}
}
