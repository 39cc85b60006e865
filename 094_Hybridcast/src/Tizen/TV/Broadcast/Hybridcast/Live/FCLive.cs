/*
 * Forwards live-TV queries and settings over IPC. Each method builds a JSON request through
 * FCMarshal, sends it with Interop.FIIPCConnection_Bridge.RemoteCall under a fixed operation name
 * and, when the call reports success, decodes the reply JSON into its out parameter. When
 * RemoteCall returns false, the method returns false and fills its outputs with a fallback: an
 * empty list, a new default object, an Unknown enum value or single-space strings. Most setters
 * return true as soon as the call goes through and do not read the reply. The only shared state is
 * the instance cached by Instance.
 */
using System.Collections.Generic;
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Tizen.TV.Broadcast.Hybridcast.Privileage;
using Tizen.TV.Broadcast.Hybridcast.Types;

namespace Tizen.TV.Broadcast.Hybridcast.Live
{
	internal class FCLive : ILive
	{
		/// <summary>
		/// Holds the object handed out by Instance. It stays null until the first Instance call,
		/// and objects built directly with the public constructor are never stored here.
		/// </summary>
		static private FCLive _instance;

		public FCLive()
		{
			// Every construction, including the one made by Instance, runs this privilege call
			// before any remote method can be used.
			PrivileageUtil.IsAllowed();
		}

		/// <summary>
		/// Lazily creates the shared object on the first call and returns that same object on every
		/// later call.
		/// </summary>
		static public FCLive Instance()
		{
			if (_instance == null)
			{
				_instance = new FCLive();
			}

			return _instance;
		}

		public bool GetTunableChannelList(Types.LiveContentActivity activityID, out List<Types.LiveChannelAttribute> channels)
		{
			string json = "";
			// The request starts as an empty string and is passed by ref into each FCMarshal call,
			// so the JSON sent is whatever those calls leave in it.
			FCMarshal.activityIDToJson(activityID, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetTunableChannelList", json, out outJson))
			{
				// The out list must be assigned on every path, so a failed call yields an empty
				// list rather than null; callers have to check the return value to tell "no
				// channels" from "call failed".
				channels = new List<Types.LiveChannelAttribute>();
				return false;
			}

			FCMarshal.JsonToChannelList(outJson, out channels);

			return true;
		}

		/**
		* @fn   public bool SetRemoteContentConfig(string inJsonStr, out string outJsonStr)
		*       Methods to Set Live Content Config
		* @param[in] inJsonStr : Live Content Config info in Json
		* @param[out] outJsonStr : Reserved if anything needs to be passed to caller
		* @return bool : true if successful,	false on failure
		*/
		public bool SetRemoteContentConfig(string inJsonStr, out string outJsonStr)
		{
			// The caller's JSON is sent unchanged, and outJsonStr is whatever RemoteCall produced,
			// on success and on failure alike.
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("SetRemoteContentConfig", inJsonStr, out outJsonStr))
			{
				return false;
			}
			return true;
		}

		public bool GetFeaturedChannels(Types.LiveContentActivity activityID, out List<Types.LiveChannelAttribute> channels)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);
		
			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetFeaturedChannels", json, out outJson))
			{
				channels = new List<Types.LiveChannelAttribute>();
				return false;
			}

			FCMarshal.JsonToChannelList(outJson, out channels);
			return true;
		}

		public bool GetLiveContentConfig(Types.LiveContentActivity activityID, out Types.LiveMSOConfigAttribute config)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);

			string outJson;
			// The operation name is GetRemoteContentConfig, not the method's own name; the reply
			// is decoded into an LiveMSOConfigAttribute only on success.
			if(!Interop.FIIPCConnection_Bridge.RemoteCall("GetRemoteContentConfig", json, out outJson))
			{
				config = new Types.LiveMSOConfigAttribute();
				return false;
			}

			FCMarshal.JsonToFCRemoteMSOConfig(outJson, out config);

			return true;
		}

		public bool NotifyPreviewDownloaderFinish(string appID)
		{
			string outJson;

			// appID is sent as the raw request text, with no FCMarshal encoding.
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("NotifyPreviewDownloaderFinish", appID, out outJson)) {
				return false;
			}

			// A delivered call can still return false, because the result comes from
			// ParseReturnValue reading the reply rather than from RemoteCall.
			return Interop.FIIPCConnection_Bridge.ParseReturnValue(outJson); ;
		}

		public bool GetGenreList(Types.LiveContentActivity activityID, out List<Types.GenreAttribute> genres)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetGenreList", json, out outJson))
			{
				genres = new List<Types.GenreAttribute>();
				return false;
			}

			FCMarshal.JsonToGenreList(outJson, out genres);
			return true;
		}

		public bool GetLiveProgramByProgramSourceID(Types.LiveContentActivity activityID, string ProgramSourceId, ulong UtcCurrentTime, out Types.LiveProgramAttribute program)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);
			// The activity, program source ID and UTC time all go into the same request, in this
			// order, before the single remote call.
			FCMarshal.ProgramSourceIDToJson(ProgramSourceId, ref json);
			FCMarshal.UtcCurrentTimeToJson(UtcCurrentTime, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetFCRemoteProgramByProgramSourceID", json, out outJson))
			{
				program = new Types.LiveProgramAttribute();
				return false;
			}

			FCMarshal.JsonToProgram(outJson, out program);

			return true;
		}

		public bool GetLiveContentActivityByTVSourceAndTVMode(TVService.Types.Source source, int antennaMode, int serviceMode, out Types.LiveContentActivity activityID)
		{
			string json = "";
			FCMarshal.TVSourceAndTVModeToJson(source, antennaMode, serviceMode, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetRemoteContentActivityByTVSourceAndTSTVMode", json, out outJson))
			{
				// SlotUnknown is the fallback activity when the remote call fails.
				activityID = Types.LiveContentActivity.SlotUnknown;
				return false;
			}

			FCMarshal.JsonToActivityID(outJson, out activityID);

			return true;
		}

		public bool SetRemoteContentEnv(string country, string language)
		{
			string json = "";
			FCMarshal.CountryAndLangToJson(country, language, ref json);

			string outJson;
			// The reply is ignored, so true only means the remote call went through.
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("SetRemoteContentEnv", json, out outJson))
			{
				return false;
			}

			return true;
		}

		public bool GetRemoteContentEnv(out string country, out string language)
		{
			string json = "";

			Logger.Info("Inside GetRemoteContentEnv FClive.cs");

			string outJson;
			if(!Interop.FIIPCConnection_Bridge.RemoteCall("GetRemoteContentEnv", json, out outJson))
			{
				// A single space serves as the "not set" marker, both here and in the check after
				// decoding.
				country = " ";
				language = " ";
				return false;
			}

			FCMarshal.JsonToCountryAndLang(outJson, out country, out language);

			Logger.Info("Country " + country.ToString() + " , Language" + language.ToString());

			// Even when the call succeeds, the method reports true only if both decoded values
			// differ from a single space. For example, country "JP" with language " " returns
			// false.
			if (country != " " && language != " ")
				return true;
			else
				return false;
		}

		public bool GetActivityIDBySourceID(TVService.Types.Source source, out Types.MBRActivityID activityID)
		{
			string json = "";
			FCMarshal.SourceToJson(source, ref json);
			Logger.Info("GetActivityIDBySourceID::SourceToJson " + json);

			string outJson;
			bool ret = Interop.FIIPCConnection_Bridge.RemoteCall("GetActivityIDBySourceID", json, out outJson);
			if (!ret)
			{
				// MBR_ACTIVITY_ID_UNKNOWN marks a failed lookup, and the logged line shows that
				// value.
				activityID = MBRActivityID.MBR_ACTIVITY_ID_UNKNOWN;
				Logger.Info("Returning false from RemoteCall :  " + activityID);
				return false;
			}		

			FCMarshal.JsonToMBRActivityID(outJson, out activityID);
			Logger.Info("GetActivityIDBySourceID::JsonToActivityID " + activityID);

			return true;
		}

		public bool DeleteActivityID(Types.MBRActivityID activityID)
		{
			string json = "";
			FCMarshal.MBRActivityIDToJson(activityID, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("DeleteActivityID", json, out outJson))
			{
				return false;
			}
			else
			{
				// The reply is only written to the log and is not checked, so any delivered call
				// counts as a successful delete.
				Logger.Info(" Deleted " + outJson);
			}

			return true;
		}

		public bool AllocateActivityIDBySourceID(TVService.Types.Source source, out Types.MBRActivityID mbrActivityID)
		{
			string json = "";
			FCMarshal.SourceToJson(source, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("AllocateActivityIDBySourceID", json, out outJson))
			{
				mbrActivityID = MBRActivityID.MBR_ACTIVITY_ID_UNKNOWN;
				return false;
			}

			FCMarshal.JsonToMBRActivityID(outJson, out mbrActivityID);
			Logger.Info("Allocated MBRActivityID - " + mbrActivityID);
			return true;
		}

		public bool AppendSourceIDIntoActivityID(in MBRActivityID mbrActivityID, in TVService.Types.Source source)
		{
			string json = "";
			FCMarshal.SourceToJson(source, ref json);
			// The source is marshalled first and the activity ID second, both into the same
			// request.
			FCMarshal.MBRActivityIDToJson(mbrActivityID, ref json);
			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("AppendSourceIDIntoActivityID", json, out outJson))
			{
				return false;
			}
			return true;
		}

		public bool SetRemoteContentConfigByActivityID(Types.LiveContentActivity activityID, Types.LiveMSOConfigAttribute config)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);
			FCMarshal.FCRemoteMSOConfigToJson(config, ref json);

			Logger.Info("Input JSON " + json);
			string outJson;
			// This uses the same operation name as SetRemoteContentConfig, but the JSON is built
			// here from the activity and the config object instead of being supplied by the
			// caller.
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("SetRemoteContentConfig", json, out outJson))
			{
				return false;
			}

			return true;
		}

	}
}
