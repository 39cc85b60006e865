/*
 * Declares lookups between live channels, program source IDs and numeric service IDs.
 * FCServiceFinder implements them, and each lookup returns false when it fails.
 */
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Tizen.TV.Broadcast.Hybridcast.Types;

namespace Tizen.TV.Broadcast.Hybridcast.Live
{
	public interface IServiceFinder
	{
		bool GetLiveChannelByServiceID(Types.LiveContentActivity activityID, ulong serviceID, out Types.LiveChannelAttribute liveChannel);
		bool GetServiceIDByLiveChannel(Types.LiveContentActivity activityID, Types.LiveChannelAttribute liveChannel, out ulong serviceID);
		bool GetServiceIDByProgramSourceID(Types.LiveContentActivity activityID, string programSourceID, out ulong serviceID);
		bool GetServiceIDListByProgramSourceID(Types.LiveContentActivity activityID, string programSourceID, out System.Collections.Generic.List<ulong> serviceIDList);
	}
}
