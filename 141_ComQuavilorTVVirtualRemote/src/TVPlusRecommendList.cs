/*
 * Keeps a TV Plus channel list with a service-ID-to-major lookup table, and turns the content
 * service's TV Plus preview metadata into recommended channel entries. CreateHashTab and
 * DestoryHashTab set up and clear the shared static TvPlusList and HashTab, but only while
 * TvSourceMgr reports TV Plus mode. GetRecommedList reads the JSON sections and their tiles, skips
 * repeated play URLs, and uses HashTab to give each entry a major number, so CreateHashTab must
 * run first for those numbers to be filled.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.ContentService;

namespace Com.Quavilor.TV.VirtualRemote
{
	internal class TVPlusRecommendList
	{
		public static List<ChannelData> TvPlusList { get; set; } = null;
		/// <summary>
		/// Maps ServiceID to ChMajor; the values are boxed, so lookups cast them back to int.
		/// </summary>
		public static Hashtable HashTab { get; set; } = null;
		/// <summary>
		/// Does nothing outside TV Plus mode, so a mode change before this call leaves the old list
		/// and table in place.
		/// </summary>
		public static void DestoryHashTab()
		{
			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
			{
				if (null != TvPlusList)
				{
					TvPlusList.Clear();
					TvPlusList = null;
				}

				if (null != HashTab)
				{
					HashTab.Clear();
					HashTab = null;
				}
			}
		}

		public static void CreateHashTab( List<ChannelData> defaultList )
		{
			if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
			{
				// Holds the caller's list itself rather than a copy, so DestoryHashTab's Clear
				// also empties the caller's list.
				TvPlusList = defaultList;
				HashTab = InItMajorHashTab(TvPlusList);
			}
		}

		/// <summary>
		/// The first entry for a service ID wins; later duplicates are skipped so Hashtable.Add
		/// does not throw. A null list gives a null table.
		/// </summary>
		private static Hashtable InItMajorHashTab(List<ChannelData> tvPlusList)
		{
			if (null == tvPlusList)
			{
				CommLogger.Error("Tv plus list can not get !!");
				return null;
			}

			Hashtable hashTab = new Hashtable();
			for (int i = 0; i < tvPlusList.Count; i++)
			{
				if (hashTab.ContainsKey(tvPlusList[i].ServiceID)) continue;

				hashTab.Add(tvPlusList[i].ServiceID, tvPlusList[i].ChMajor);
			};

			return hashTab;
		}

		/// <summary>
		/// Returns null when no metadata exists; otherwise returns up to
		/// ResourceDef.DefaultRecommendedNum entries, stopping as soon as that count is reached,
		/// across all sections combined.
		/// </summary>
		public static List<ChannelData> GetRecommedList()
		{
			List <ChannelData> list = new List<ChannelData>();
			List<string> ServiceIDList = new List<string>();
			CultureInfo cultureInfo = new CultureInfo("en-US");

			string recommendData = ContentDBAPI.GetPreviewMetadata("tvplus");
			if(null == recommendData)
			{
				CommLogger.Error("Invalid");
				return null;
			}
			else
			{
				JsonData jsonRoot = JsonMapper.ToObject(recommendData);
				if(null != recommendData)
				{
					jsonRoot = JsonMapper.ToObject(recommendData);
					CommLogger.Error(jsonRoot?.ToString());
					if (null != jsonRoot)
					{
						if (jsonRoot.ContainsKey("sections") &&
							null != jsonRoot["sections"] && jsonRoot["sections"].IsArray)
						{
							CommLogger.Error(string.Format("SECTIONS CNT: {0}", jsonRoot["sections"].Count));
							for (int section_index = 0; section_index < jsonRoot["sections"].Count; section_index++)
							{
								CommLogger.Error("current section's title : " + jsonRoot["sections"][section_index]["title"]);

								if (jsonRoot["sections"][section_index].ContainsKey("tiles") &&
									null != jsonRoot["sections"][section_index]["tiles"] && jsonRoot["sections"][section_index]["tiles"].IsArray)
								{
									//extract TVPlus Channel
									CommLogger.Error("TV Plus data size : " + jsonRoot["sections"][section_index]["tiles"].Count);
									foreach (JsonData data in (IEnumerable)jsonRoot["sections"][section_index]["tiles"])
									{
										// Tiles whose play URL was already added are skipped;
										// tiles without a play URL are never skipped and get no
										// service ID or channel number.
										if (data.ContainsKey("action_play_url") && ServiceIDList.Contains((string)data["action_play_url"]))
										{
											continue;
										}

										ChannelData channel = new ChannelData();

										channel.Source = "TVPLUS";
										channel.SrcType = "APP";

										if (data.ContainsKey("action_play_url"))
										{
											channel.ServiceID = (string)data["action_play_url"];
											CommLogger.Error("Action Play Url: " + channel.ServiceID);
											// The play URL is parsed as an unsigned number with
											// en-US rules to find the TV Plus logo.
											channel.IconUrl = ChannelLogo.GetTVPlusChannelLogo(Convert.ToUInt64(channel.ServiceID, cultureInfo));

											// Without a HashTab entry, ChMajor keeps the value a
											// new ChannelData starts with.
											if (null != HashTab && HashTab.ContainsKey(channel.ServiceID))
											{
												channel.ChMajor = (int)HashTab[channel.ServiceID];
											}
											channel.ChMinor = 0;
											channel.ChNumber = ChannelNumber.GetChannelNumber(channel.ChMajor, channel.ChMinor, out channel.ChMajorStr);

											ServiceIDList.Add(channel.ServiceID);
										}

										if (data.ContainsKey("title"))
										{
											channel.Title = (string)data["title"];
											CommLogger.Error("Title: " + channel.Title);
										}

										if (data.ContainsKey("subtitle"))
										{
											channel.SubTitle = (string)data["subtitle"];
											CommLogger.Error("SubTitle: " + channel.SubTitle);
										}
										list?.Add(channel);

										CommLogger.Error(string.Format("===>> {0}", list?.Count));
										if (list?.Count >= ResourceDef.DefaultRecommendedNum)
										{
											if (null != ServiceIDList)
											{
												ServiceIDList = null;
												GC.Collect();
											}
											return list;
										}
									}
								}
							}
							CommLogger.Error("");
						}
						else
						{
							CommLogger.Error("Data Error!!");
						}
					}
					else
					{
						CommLogger.Error("Data Error!!");
						return null;
					}
				}
				else
				{
					CommLogger.Error("Data Error!!");
					return null;
				}

				CommLogger.Error(string.Format("===>> {0}", list?.Count));
				if (null != ServiceIDList)
				{
					ServiceIDList = null;
					GC.Collect();
				}
			}
			return list;
		}
	}
}
