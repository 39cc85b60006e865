/*
 * Builds the channel lists the view shows, based on the current TV mode. In RF and STB modes,
 * GetChannelList puts most-watched channels first, up to ResourceDef.DefaultMostWatchedNum. It
 * then fills the remaining slots from the broadcast service list or the STB default list, skipping
 * entries that CheckAddList finds are duplicates. TVPlus mode returns the recommendation list
 * instead. InitMgr and TerminateMgr bracket TVPlus use by creating and destroying the
 * recommendation hash table from the full list. MostCount and IsDisplayMost are shared static
 * state: GetChannelList sets them and OnRmvMostChannel counts them down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tizen.Uix.Tts;
using Tizen.Applications;
using Tizen.TV.ContextAware;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
	class ChannelListMgr
	{
		static List<ServiceData> tvPlusList;
		static Hashtable ht;
		/// <summary>
		/// Number of most-watched entries at the head of the last RF/STB list; GetChannelList
		/// resets it to zero on each call, and OnRmvMostChannel decrements it.
		/// </summary>
		public static int MostCount { get; set; }
		public static bool IsDisplayMost { get; set; } = false;
		/// <summary>
		/// Returns the full, unfiltered channel list; in TVPlus mode the same list also seeds the
		/// recommendation hash table.
		/// </summary>
		public static List<ChannelData> InitMgr ()
		{
			List<ChannelData> channelList = GetAllChannelList ();

			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) {
				TVPlusRecommendList.CreateHashTab (channelList);
			}

			return channelList;
		}

		public static void TerminateMgr ()
		{
			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) {
				TVPlusRecommendList.DestoryHashTab ();
			}
		}

		/// <summary>
		/// Copies up to DefaultMostWatchedNum most-watched entries into channelList, flagged
		/// IsMostChannel so CheckAddList later compares against them. Returns the list's total
		/// count, which equals the number added when the list starts empty, as it does in
		/// GetChannelList.
		/// </summary>
		static int AddToChannelList (ref List<ChannelData> channelList, List<ContextAwareChannel> mostList)
		{
			int currentCount = mostList.Count;
			int serviceMode = ChannelNumber.GetServiceMode ();
			for (int idx = 0; idx < currentCount && idx < ResourceDef.DefaultMostWatchedNum; idx++) {
				ChannelData data = new ChannelData ();
				data.IsMostChannel = true;
				data.ChMajor = mostList[idx].ChMajor;
				data.ChMinor = (short)mostList[idx].ChMinor;
				data.ChNumber = ChannelNumber.GetChannelNumber (data.ChMajor, data.ChMinor, out data.ChMajorStr, serviceMode);
				data.ChName = mostList[idx].ChName;
				data.ServiceID = mostList[idx].ServiceID;
				data.IsDigital = mostList[idx].IsDigital;
				data.Source = mostList[idx].Source;
				data.SrcType = mostList[idx].SrcType;
				// STB entries carry a logo URL template whose placeholder is filled before the
				// logo is resolved; other modes look the logo up by numeric service ID.
				if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
				{
					/* Hard Coding for 89 */
					string icon = mostList[idx].IconUrl?.Replace ("%02d", "89");
					data.IconUrl = ChannelLogo.GetChannelLogoByUrl (icon);
				} else {
					data.IconUrl = ChannelLogo.GetRFChannelLogoByServiceID (Convert.ToUInt64 (mostList[idx].ServiceID, System.Globalization.CultureInfo.InvariantCulture));
				}

				channelList.Add(data);
			}
		
			return (channelList.Count);
		}

		/// <summary>
		/// Returns false when data repeats a most-watched entry already in channelList; entries not
		/// flagged as most-watched are skipped. When both sides have a ServiceID they match by ID,
		/// e.g. "1234" against "1234". When both lack one, they match by major alone if both minors
		/// are negative, otherwise by major and minor. When only one side has a ServiceID, no
		/// comparison is made.
		/// </summary>
		static bool CheckAddList(List<ChannelData> channelList, ChannelData data)
		{
			for (int idx = 0; idx < channelList.Count; idx++) {
				ChannelData existData = channelList[idx];
				if (existData?.IsMostChannel == false) {
					continue;
				}
				if ((data != null && data.ServiceID != null) && existData?.ServiceID != null) {
					if (data?.ServiceID == existData?.ServiceID) {
						CommLogger.Error ("Service Id is same!!");
						return false;
					}
				} else {
					if ((data == null || data.ServiceID == null) && existData?.ServiceID == null) {
						if (data != null && data.ChMinor < 0 && existData?.ChMinor < 0) {
							if (data?.ChMajor == existData?.ChMajor) {
								CommLogger.Error ("Major is same!!");
								return false;
							}
						} else {
							if (data?.ChMinor == existData?.ChMinor && data?.ChMajor == existData?.ChMajor) {
								CommLogger.Error ("Minor is same!!");
								return false;
							}
						}
					}
					// This branch compares by number, then moves on so later entries are also
					// compared.
					continue;
				}
			}
			return true;
		}

		public static string GetIcon (ChannelType chType, ulong serviceId)
		{
			CommLogger.Error ($"--->>> {chType}, {serviceId}");
			if (chType == ChannelType.TVPlus)
				return ChannelLogo.GetTVPlusChannelLogo (serviceId);
			else
				return ChannelLogo.GetRFChannelLogoByServiceID (serviceId);
		}

		/// <summary>
		/// Appends services from rfList. With remainSlots -1 every service is added without
		/// filtering. Otherwise, services that ListFileParse.CheckExistContent reports or that
		/// duplicate a most-watched entry are skipped, and the loop stops once remainSlots have
		/// been added. Returns rfList.Count, not the number added.
		/// </summary>
		static int AddToChannelList (ref List<ChannelData> channelList, List<ServiceData> rfList, int remainSlots, ChannelType chType = ChannelType.Cable, bool isGetIcon = true)
		{
			int currentCount = rfList.Count;
			int count = 0;
			int serviceMode = ChannelNumber.GetServiceMode();

			for (int i = 0; i < currentCount; i++)
			{
				ChannelData data = new ChannelData ();
				/* Get Channel Number */
				data.ChMajor = rfList[i].GetMajor ();
				data.ChMinor = (short)rfList[i].GetMinor ();
				data.ChNumber = ChannelNumber.GetChannelNumber (data.ChMajor, data.ChMinor, out data.ChMajorStr, serviceMode);
				data.ChName = rfList[i].GetServiceName();
				data.ServiceID = rfList[i].GetServiceId().ToString();
				data.chType = chType;

                CommLogger.Error ($"{data.ChMajor}-{data.ChMinor}, {data.ChName}");
				// Example: with remainSlots 3 and the second service rejected, services one, three
				// and four are added, then the loop breaks.
				if (remainSlots != -1 && (ListFileParse.CheckExistContent (data.ChMajor, data.ChMinor) || !CheckAddList(channelList, data)))
					continue;
				// GetAllChannelList passes false here, so the full list carries no logos and no
				// downloads are made.
				if (isGetIcon) {
					/* Fine Logo */
					if (chType == ChannelType.TVPlus)
						data.IconUrl = ChannelLogo.GetTVPlusChannelLogo (rfList [i].GetServiceId ());
					else
						data.IconUrl = ChannelLogo.GetRFChannelLogoByServiceID (rfList [i].GetServiceId ());
				}
				data.Source = TvSourceMgr.CurrentSource.ToString ();
				channelList.Add(data);
				count++;

				if (remainSlots != -1 && count >= remainSlots)
					break;
			}

			return (currentCount);
		}

		/// <summary>
		/// TVPlus mode also reads the broadcast service list here; remainSlots -1 takes every
		/// service without the duplicate or file checks.
		/// </summary>
		public static List<ChannelData> GetAllChannelList ()
		{
			CommLogger.Error ($"Current Tv Mode: {TvSourceMgr.CurrentTVMode}");
			List<ChannelData> channelList = new List<ChannelData> ();
			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF || TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) {
				ChannelType chtype = (ChannelType)(-1);
                List<ServiceData> rfList = RFChannelList.GetServiceList(out chtype);
				if (rfList != null) {
					AddToChannelList(ref channelList, rfList, -1, chtype, false);
				}
				return channelList;
			} else { /* STB Channel list: From definition */
				return STBChannelList.GetStbDefaultList (ref channelList, -1);
			}
		}

		/// <summary>
		/// Removes the channel from the most-watched source and records its major/minor through
		/// ListFileParse. When the last counted most-watched entry goes, the most-watched title is
		/// hidden via EventMgr.
		/// </summary>
		public static void OnRmvMostChannel(int major, int minor)
		{
			CommLogger.Error ($"Rmv {major}-{minor}");
			MostChannelList.OnRmvMostChannel (major, minor);

			ChannelData data = new ChannelData ();
			data.ChMajor   = major;
			data.ChMinor   = (short)minor;
			ListFileParse.WriteChannelListToFile (major, minor);

			MostCount--;

			if (MostCount == 0) {
				IsDisplayMost = false;
				EventMgr.Instance.OnNotifyChannelTitleDisplayEvent (false);
			}
		}

		public static List<ChannelData> GetChannelList ()
		{
			CommLogger.Error ($"Current Tv Mode: {TvSourceMgr.CurrentTVMode}");

			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF || TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB) { /* DTV, STB Channel List */
				int currentCount = 0;

				List<ChannelData> channelList = new List<ChannelData>();
				MostCount = 0;
				List<ContextAwareChannel> mostList = MostChannelList.GetMostRecentList (TvSourceMgr.CurrentSource);
				if (mostList != null)
				{
					currentCount = AddToChannelList (ref channelList, mostList);
					if (currentCount > 0) {
						IsDisplayMost = true;
						MostCount = currentCount;
					}
				}
 
				/* Fill list with default list if most recent list is less than default num */
				if (currentCount < ResourceDef.DefaultMostWatchedNum)
				{
					// Example: a limit of 5 with 2 most-watched entries leaves 3 slots for default
					// channels.
					int remainSlots = ResourceDef.DefaultMostWatchedNum - currentCount;
					CommLogger.Error ($"Count {currentCount} < {ResourceDef.DefaultMostWatchedNum}, Will get Default List!!");
					if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF) {
						ChannelType chtype = (ChannelType)(-1);
                        List<ServiceData> rfList = RFChannelList.GetServiceList(out chtype);
						if (rfList != null) {
							AddToChannelList(ref channelList, rfList, remainSlots, chtype);
						}
					} else {
						// The STB path returns straight from GetStbDefaultList, so the empty-list
						// null check below applies only to RF.
						return STBChannelList.GetStbDefaultList (ref channelList, remainSlots);
					}
				}

				// Callers get null rather than an empty list when nothing could be added.
				if (channelList.Count == 0)
				{
					CommLogger.Error ("Channel List get Error~");
					return null;
				}
				return channelList;
			} else if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) { /* TVPLUS */
				return TVPlusRecommendList.GetRecommedList ();
			} else {
				CommLogger.Error ("Check your code parameter, Tv mode is not right~");
				return null;
			}
		}
	}

	public class ChannelData
	{
		public int    ChMajor = 0;
		/// <summary>
		/// The default -1 fails CheckValidMinor, so a channel without a minor is numbered by its
		/// major alone.
		/// </summary>
		public int    ChMinor = -1;
		public string Tts = null;
		public string ChMajorStr = null;
		public string ChNumber = null;
		public string ChName = null;
		public int    IsDigital = 0;
		public string ServiceID = null;
		public string Source = null;
		public string SrcType = null;
		public string IconUrl = null;
		public string Title = null;
		public string SubTitle = null;
		public string ActionData = null;
		public ChannelType chType = (ChannelType)(-1);
		public bool   IsMostChannel = false;
	}
}
