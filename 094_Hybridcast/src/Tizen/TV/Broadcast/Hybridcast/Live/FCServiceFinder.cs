/*
 * Resolves between live channels, program source IDs and numeric service IDs over IPC. Each method
 * passes an activity plus one key through FCMarshal into a JSON request, sends it with RemoteCall
 * and decodes the reply. On failure, the method returns false and sets its output to a default
 * channel, 0 or an empty list. The program-source lookups also log at Fatal level. A lazily
 * created instance is shared through Instance.
 */
using System.Collections.Generic;
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Tizen.TV.Broadcast.Hybridcast.Privileage;
using Tizen.TV.Broadcast.Hybridcast.Types;


namespace Tizen.TV.Broadcast.Hybridcast.Live
{
	internal class FCServiceFinder : IServiceFinder
	{
		static private FCServiceFinder _instance;

		public FCServiceFinder()
		{
			// Each construction, including the one Instance makes, runs this privilege call first.
			PrivileageUtil.IsAllowed();
		}

		/// <summary>
		/// Creates the shared object on the first call and returns it on every later call.
		/// </summary>
		static public FCServiceFinder Instance()
		{
			if (_instance == null)
			{
				_instance = new FCServiceFinder();
			}

			return _instance;
		}

		public bool GetLiveChannelByServiceID(Types.LiveContentActivity activityID, ulong serviceID, out Types.LiveChannelAttribute liveChannel)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);
			FCMarshal.VCServiceIdToJson(serviceID, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetFCRemoteChannelByTCServiceId", json, out outJson))
			{
				liveChannel = new Types.LiveChannelAttribute();
				return false;
			}

			FCMarshal.JsonToFCRemoteChannel(outJson, out liveChannel);

			return true;
		}

		public bool GetServiceIDByLiveChannel(Types.LiveContentActivity activityID, Types.LiveChannelAttribute liveChannel, out ulong serviceID)
		{
			string json = "";
			// Unlike the other lookups, the channel is marshalled before the activity ID.
			FCMarshal.FCRemoteChannelToJson(liveChannel, ref json);
			FCMarshal.activityIDToJson(activityID, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetTCServiceIdByFCRemoteChannel", json, out outJson))
			{
				// 0 is the fallback service ID, so a caller that ignores the return value cannot
				// tell a failed lookup from a service ID of 0.
				serviceID = 0;
				return false;
			}

			FCMarshal.VCJsonToServiceId(outJson, out serviceID);

			return true;
		}

		public bool GetServiceIDByProgramSourceID(Types.LiveContentActivity activityID, string in_program_source_id, out ulong serviceID)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);
			FCMarshal.ProgramSourceIDToJson(in_program_source_id, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetTCServiceIdByProgramSourceID", json, out outJson))
			{
				Logger.Fatal("GetTCServiceIdByProgramSourceID fail");
				serviceID = 0;
				return false;
			}

			FCMarshal.VCJsonToServiceId(outJson, out serviceID);

			return true;
		}

		public bool GetServiceIDListByProgramSourceID(Types.LiveContentActivity activityID, string programSourceID, out List<ulong> serviceIDList)
		{
			string json = "";
			FCMarshal.activityIDToJson(activityID, ref json);
			FCMarshal.ProgramSourceIDToJson(programSourceID, ref json);

			string outJson;
			if (!Interop.FIIPCConnection_Bridge.RemoteCall("GetTCServiceIdListByProgramSourceID", json, out outJson))
			{
				Logger.Fatal("GetTCServiceIdListByProgramSourceID fail");
				// The failure path gives an empty list, never null, so the caller can iterate
				// without a null check.
				serviceIDList = new List<ulong>();
				return false;
			}
			// Unlike GetServiceIDByProgramSourceID, this decodes every service ID that matches the
			// program source ID, not just one.
			FCMarshal.JsonToServiceIDList(outJson, out serviceIDList);
			return true;
		}
	}
}
