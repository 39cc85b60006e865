/*
 * Builds extra set-top-box channel entries from the Hybridcast live API and appends them to a list
 * the caller passes in. GetMSOSource reads the DVB live content config to decide how each live
 * channel is keyed. For a TV source, the service ID is looked up through the service finder and
 * the TV service database. For any other source, a "major-minor" key is formed from the channel
 * numbers. GetStbDefaultList walks featured channels first and then the tunable list, and uses
 * CheckAddList and ListFileParse.CheckExistContent to keep out channels whose numbers are already
 * present.
 */
using Tizen.TV.Broadcast.Hybridcast.Types;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System;

namespace Com.Quavilor.TV.VirtualRemote
{
	internal class STBChannelList
	{
		public class SLiveChannelInfo
		{
			public string ChannelName = null;
			public int Major = 0;
			public int Minor = 0;
			public string ServiceID = null;
			public string IconUrl = null;
		};

		/// <summary>
		/// Returns the DVB live content config, or null when the live API is unavailable or the
		/// call throws; the exception is only logged, not rethrown.
		/// </summary>
		private static LiveMSOConfigAttribute GetMSOConfig()
		{
			LiveMSOConfigAttribute res = null;
			try
			{
				Tizen.TV.Broadcast.Hybridcast.Live.ILive liveAPI = HybridcastAPIFactory.GetLiveAPI();

				if (null != liveAPI)
				{
					liveAPI.GetLiveContentConfig(LiveContentActivity.Dvb, out res);
				}
			}
			catch (Exception e)
			{
				CommLogger.Error(e.Message);
			};

			return res;
		}


		/// <summary>
		/// Casts the config's SourceType straight to SourceType; with no config it reports
		/// SourceType.Undefined, which GetStbDefaultList then treats like any non-TV source.
		/// </summary>
		public static SourceType GetMSOSource()
		{
			LiveMSOConfigAttribute mso = GetMSOConfig();
			if( null != mso )
			{
				CommLogger.Debug(string.Format("MSO IS SET to {0}.", mso.SourceType));
				return (SourceType)mso.SourceType;
			}
			else
			{
				CommLogger.Debug("MSO is NOT SET in this target.");
			}
			return SourceType.Undefined;
		}

		/// <summary>
		/// Returns false when an entry flagged IsMostChannel already has these numbers, so the
		/// caller skips the duplicate; unflagged entries are ignored. When both minors are negative
		/// only majors are compared, e.g. 7/-1 matches an entry 7/-1 but not 7/2. With isCheck
		/// false every channel passes.
		/// </summary>
		private static bool CheckAddList(List<ChannelData> channelList, int major, int minor, bool isCheck = true)
		{
			if (!isCheck)  return true;

			for (int i = 0; i < channelList.Count; i++)
			{
				ChannelData data = channelList[i];
				if (!data.IsMostChannel) continue;

				if (minor < 0 && data.ChMinor < 0)
				{
					if (major == data.ChMajor)
					{
						return false;
					}
				}
				else
				{
					if (minor == data.ChMinor && major == data.ChMajor)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Appends up to RemainSlots new channels to channelList and returns it. A RemainSlots of
		/// -1 means no limit and also skips the ChannelLogo lookup of the icon URL. It returns null
		/// when the live API is missing or when channelList is null, since every channel is then
		/// skipped. Any other exception is logged and the list built so far is returned.
		/// </summary>
		public static List<ChannelData> GetStbDefaultList(ref List<ChannelData> channelList, int RemainSlots )
		{
			int channelNo = 0;

			try
			{
				CommLogger.Error("=========> Trying to build Live Channel Cache from SLIVE-PROVIDER.");
				// Channel number text is parsed with en-US rules whatever the device culture.
				CultureInfo cultureInfo = new CultureInfo("en-US");
				Tizen.TV.Broadcast.Hybridcast.Live.ILive liveApi = HybridcastAPIFactory.GetLiveAPI();
				Tizen.TV.Broadcast.Hybridcast.Live.IServiceFinder serviceFinderApi = HybridcastAPIFactory.GetServiceFinderAPI();

				if (null == liveApi)
				{
					CommLogger.Error("Error!!! Failed to get Live API.");
					return null;
				}

				SourceType msoSrc = GetMSOSource();
				CommLogger.Info(string.Format("Live Channel Cache [Current MSO Source]: {0}", msoSrc));

				// Pass 0 reads featured channels and pass 1 the tunable list, so featured channels
				// take the limited slots first.
				for (int loop = 0; loop < 2; loop++)
				{
					List<LiveChannelAttribute> channels = null;

					if (loop == 0)
					{
						liveApi.GetFeaturedChannels(LiveContentActivity.Dvb, out channels);
					}
					else
					{
						liveApi.GetTunableChannelList(LiveContentActivity.Dvb, out channels);
					}
					CommLogger.Info(string.Format("Live Channel Count: Iteration #{0}, {1}", loop, channels?.Count));

					if (null != channels)
					{
						foreach (LiveChannelAttribute attr in channels)
						{
							int Major = attr.Major;
							int Minor = attr.Minor;
							string ServiceId = null;

							// For a TV source the live channel's numbers are replaced by those
							// stored for its service ID; if the finder is missing or the lookup
							// fails or throws, ServiceId stays null and the channel is skipped
							// below.
							if (msoSrc == SourceType.TV)
							{
								if (null != serviceFinderApi)
								{
									try
									{
										ulong serviceID;

										serviceFinderApi.GetServiceIDByLiveChannel(LiveContentActivity.Dvb, attr, out serviceID);
										CommLogger.Info(string.Format("GetServiceIDByLiveChannel IN [{0}], out [{1}]", attr.ChannelName, serviceID));

										using (IService service = TVServiceAPI.Instance().CreateService())
										{
											CriteriaHelper criteriaHelper = new CriteriaHelper();
											criteriaHelper.Fetch(ServiceData.FetchType.MAJOR);
											criteriaHelper.Fetch(ServiceData.FetchType.MINOR);
											criteriaHelper.Fetch(ServiceData.FetchType.SERVICE_ID);
											criteriaHelper.Where(ServiceData.WhereType.SERVICE_ID, serviceID);

											// serviceData is filled with the numbers of the service
											// that serviceID names.
											using (ServiceData serviceData = new ServiceData())
											{
												if (TryReturn.TVS_TRY_OK == service.FindService(criteriaHelper, serviceData))
												{
													Major = serviceData.GetMajor();
													Minor = serviceData.GetMinor();
													ServiceId = serviceData.GetServiceId().ToString();

													// An empty service ID with a valid major falls back
													// to a "major-minor" key, e.g. 11 and 2 give "11-2".
													if ("" == ServiceId && Major >= 0)
													{
														ServiceId = string.Format("{0}-{1}",  Major, Minor);
													}
												}
												else
												{
													CommLogger.Error("Invalid serviceID " + attr.ChannelName);
												}
											}
										}
									}
									catch (Exception)
									{
										CommLogger.Error("Can't find serviceID by program source ID " + attr.ProgramSourceID);
									}
								}
							}
							else
							{
								// A major of -1 is treated as missing and parsed from
								// ChannelNumber; if that text is not an integer the major stays
								// -1, no key is formed and the channel is skipped.
								if (Major == -1)
								{
									try
									{
										Major = Convert.ToInt32(attr.ChannelNumber, cultureInfo);
									}
									catch (Exception)
									{
										CommLogger.Error(string.Format("Can't find major number attr.Major {0}, attr.ChannelNumber '{1}'", attr.Major, attr.ChannelNumber));
									}
								}

								if (Major != -1)
								{
									ServiceId = string.Format("{0}-{1}",  Major, Minor);
								}
							}

							CommLogger.Error(string.Format("Slive Cache Live Channel Key = {0} / {1}-{2}", ServiceId, Major, Minor));
							if (null == ServiceId)
							{
								CommLogger.Error("Can't determine channel key.");
								continue;
							}

							if (null == channelList)
							{
								continue;
							}

							// Add channel info which not included in gviwer list to channel list
							if (CheckAddList(channelList, Major, Minor) && ListFileParse.CheckExistContent(Major, Minor) == false)
							{
								ChannelData channel = new ChannelData();
								channel.ChName = attr.ChannelName;
								channel.ChMajor = Major;
								channel.ChMinor = Minor;
								channel.ChNumber = ChannelNumber.GetChannelNumber(channel.ChMajor, channel.ChMinor, out channel.ChMajorStr);
								// The "%02d" placeholder in the icon URL is replaced with the text
								// "89" before any logo lookup.
								channel.IconUrl = attr.IconUrl?.Replace("%02d", "89");
								if (RemainSlots != -1)
								{
									channel.IconUrl = ChannelLogo.GetChannelLogoByUrl(channel.IconUrl);
								}

								channelList.Add(channel);
								channelNo = channelNo + 1;

								// With a limit, returns as soon as this call has added RemainSlots
								// channels, e.g. a limit of 3 stops after the third new channel
								// even in the middle of a pass.
								if (RemainSlots != -1 && channelNo >= RemainSlots)
								{
									return channelList;
								}
							}

						}
					}
				}
			}
			catch( Exception e)
			{
				CommLogger.Error(e.Message ?? "");
			}

			return channelList;
		}
	}
}
