/*
 * Sends TV Plus requests over IPC. Each method builds its JSON with FCMarshal or parses it with
 * System.Text.Json, then calls RemoteCall. Several methods return the bool decoded from the reply,
 * so true needs both a delivered call and a true reply. LaunchTVPlusHomeScreen instead uses the
 * RemoteCall overload that also returns an int code. One lazily created instance is shared through
 * Instance.
 */
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Tizen.TV.Broadcast.Hybridcast.Privileage;

namespace Tizen.TV.Broadcast.Hybridcast.TVPlus
{
	internal class FCTVPlus : ITVPlus
	{
		static private FCTVPlus _instance;

		public FCTVPlus()
		{
			// Each construction, including the one Instance makes, runs this privilege call first.
			PrivileageUtil.IsAllowed();
		}

		/// <summary>
		/// Creates the shared object on the first call and returns it on every later call.
		/// </summary>
		static public FCTVPlus Instance()
		{
			if (_instance == null)
			{
				_instance = new FCTVPlus();
			}

			return _instance;
		}

		public bool GetChannelLogo(ulong serviceId, ChannelLogoSize logoSize, out string channelLogoPath)
		{
			string json = "";
			// The service ID and the requested logo size go into one request; the reply is decoded
			// into a logo file path.
			FCMarshal.VCServiceIdToJson(serviceId, ref json);
			FCMarshal.LogoSizeToJson(logoSize, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetChannelLogo", json, out outJson))
			{
				channelLogoPath = "";
				return false;
			}

			FCMarshal.JsonToChannelLogo(outJson, out channelLogoPath);

			return true;
		}

		public bool SetMyTvplus(bool condition)
		{
			string json = "";
			FCMarshal.BoolToJson(condition, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("SetMyTvplus", json, out outJson))
			{
				return false;
			}

			bool result = false;
			// result starts as false and becomes true only if the reply decodes to true.
			FCMarshal.JsonToBool(outJson, out result);

			return result;
		}

		public bool GetTvplusPreviewData(out string outData)
		{
			string json = "";

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetTvplusPreviewData", json, out outJson))
			{
				outData = "";
				return false;
			}

			// The reply is returned as the raw JSON string, with no decoding.
			outData = outJson.ToString();

			return true;
		}

		public bool SetDeepLink(string deepLinkInfo)
		{
			bool result = false;

			// JsonDocument.Parse throws on text that is not valid JSON, so malformed input fails
			// here before any IPC. The using block disposes the document on every exit, including
			// the early return.
			using (System.Text.Json.JsonDocument jDoc = System.Text.Json.JsonDocument.Parse(deepLinkInfo))
			{
				// The request is the parsed root element turned back into JSON text.
				string json = jDoc.RootElement.ToString();

				string outJson;
				if(!Interop.FIIPCConnection_Bridge.RemoteCall("SetDeepLink", json, out outJson))
				{
					return false;
				}

				FCMarshal.JsonToBool(outJson, out result);
			}

			return result;
		}

		public bool SetTVPlusOnOff(bool onoff)
		{
			string json = "";
			FCMarshal.BoolToJson(onoff, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("SetTVPlusOnOff", json, out outJson))
			{
				return false;
			}

			bool result = false;
			FCMarshal.JsonToBool(outJson, out result);

			return result;
		}

		public bool GetServiceIdFromOnTVProviderAndService(string onTvProviderId, string onTvServiceId, out ulong serviceId)
		{
			string json = "";
			FCMarshal.ProviderIdAndServiceIdToJson(onTvProviderId, onTvServiceId, ref json);

			string outJson;
			if(!Interop.FIIPCConnection_Bridge.RemoteCall("GetServiceIdFromOnTVProviderAndService", json, out outJson))
			{
				serviceId = 0;
				return false;
			}

			FCMarshal.VCJsonToServiceId(outJson, out serviceId);

			return true;
		}

		public bool LaunchTVPlusHomeScreen()
		{
			string json = "";
			string outJson;
			int ret;

			// This overload also returns an int code, and only a code of 0 counts as success; for
			// example, a delivered call returning 1 still yields false.
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("LaunchTVPlusHomeScreen", json, out outJson, out ret))
			{
				return false;
			}

			Logger.Info("outJsonStr:" + outJson);
			Logger.Info("outRes:" + ret.ToString());

			if (ret == 0)
			{
				return true;
			}

			else
			{
				return false;
			}
		}

		public bool IsTVPlusLaunched()
		{
			string json = "";
			string outJson;

			if (!Interop.FIIPCConnection_Bridge.RemoteCall("IsTVPlusLaunched", json, out outJson))
			{
				return false;
			}

			bool result = false;
			FCMarshal.JsonToBool(outJson, out result);

			return result;
		}

		public bool CheckTVPlusRatingLock()
		{
			string json = "";
			string outJson = "";

			if (!Interop.FIIPCConnection_Bridge.RemoteCall("CheckTVPlusRatingLock", json, out outJson))
			{
				return false;
			}

			bool result = false;
			FCMarshal.JsonToBool(outJson, out result);

			return result;
		}

		public bool GetFreesiaVersion(out string freesiaVersion)
		{
			string json = "";
			string outJson;

			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetFreesiaVersion", json, out outJson))
			{
				freesiaVersion = "";
				return false;
			}

			bool result = false;
			// The same reply is decoded twice: once for the version string and once for the bool
			// that becomes the return value.
			FCMarshal.JsonToFreesiaVersion(outJson, out freesiaVersion);
			FCMarshal.JsonToBool(outJson, out result);

			return result;
		}

		public bool CheckRatingLockStatus(string targetRating)
		{
			string json = "";
			// The target rating string is marshalled into the request, and the decoded bool reply
			// is returned.
			FCMarshal.RatingToJson(targetRating, ref json);
			string outJson;

			if (!Interop.FIIPCConnection_Bridge.RemoteCall("CheckRatingLockStatus", json, out outJson))
			{
				return false;
			}

			bool result = false;
			FCMarshal.JsonToBool(outJson, out result);

			return result;
		}


	}
}
