/*
 * Declares the live-TV operations that FCLive implements over IPC. Each member reports success as
 * a bool and returns its data through out parameters.
 */
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Tizen.TV.Broadcast.Hybridcast.Types;

namespace Tizen.TV.Broadcast.Hybridcast.Live
{
	public interface ILive
	{
		/// <summary>
		/// The channels out value is assigned even when the call returns false, so callers must
		/// check the return value.
		/// </summary>
		bool GetTunableChannelList(Types.LiveContentActivity activityID, out System.Collections.Generic.List<Types.LiveChannelAttribute> channels);
		bool GetFeaturedChannels(Types.LiveContentActivity activityID, out System.Collections.Generic.List<Types.LiveChannelAttribute> channels);
		bool NotifyPreviewDownloaderFinish(string appID);
		bool GetGenreList(Types.LiveContentActivity activityID, out System.Collections.Generic.List<Types.GenreAttribute> genres);
		bool GetLiveProgramByProgramSourceID(Types.LiveContentActivity activityID, string ProgramSourceId, ulong UtcCurrentTime, out Types.LiveProgramAttribute program);
		bool GetLiveContentActivityByTVSourceAndTVMode(TVService.Types.Source source, int antennaMode, int serviceMode, out Types.LiveContentActivity activityID);
		/// <summary>
		/// This takes and returns raw JSON, while SetRemoteContentConfigByActivityID builds its
		/// JSON from typed values.
		/// </summary>
		bool SetRemoteContentConfig(string inJsonStr, out string outJsonStr);
		bool SetRemoteContentConfigByActivityID(Types.LiveContentActivity activityID, Types.LiveMSOConfigAttribute config);
		bool GetLiveContentConfig(Types.LiveContentActivity activityID, out Types.LiveMSOConfigAttribute config);
		bool GetRemoteContentEnv(out string country, out string language);
		bool SetRemoteContentEnv(string country, string language);
		bool GetActivityIDBySourceID(TVService.Types.Source source, out Types.MBRActivityID activityID);
		bool DeleteActivityID(Types.MBRActivityID activityID);
		bool AllocateActivityIDBySourceID(TVService.Types.Source source, out Types.MBRActivityID mbrActivityID);
		/// <summary>
		/// Both arguments are in parameters, so they are passed by read-only reference.
		/// </summary>
		bool AppendSourceIDIntoActivityID(in Types.MBRActivityID mbrActivityID, in TVService.Types.Source source);
	}
}
