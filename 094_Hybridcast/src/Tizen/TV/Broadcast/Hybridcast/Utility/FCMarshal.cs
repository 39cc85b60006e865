/*
 * Converts values exchanged with the native service into and out of JSON text. The ...ToJson
 * methods log their input, hand the string built so far to a JsonUtil writer under a fixed key,
 * then log the result, so several can be chained on one ref string to build a single request. The
 * JsonTo... methods read replies: single fields through JsonUtil getters, and arrays by parsing
 * the document and converting each element with the matching attribute type's FromJson. The list
 * readers catch and log every exception, while the other readers, apart from JsonToCountryAndLang,
 * let any exception from JsonUtil reach the caller.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;

using Tizen.TV.Broadcast.Hybridcast.Utility;
using Source = Tizen.TV.Broadcast.TVService.Types.Source;

namespace Tizen.TV.Broadcast.Hybridcast.Utility
{
    using TVPlus;
    using Tizen.TV.Broadcast.Hybridcast.Types;

    internal class FCMarshal
    {
        /// <summary>
        /// The id is written as decimal text rather than as a JSON number, and VCJsonToServiceId
        /// reads it back from the same TCServiceId key.
        /// </summary>
        internal static void VCServiceIdToJson(ulong serviceId, ref string outJsonStr)
        {
            Logger.Info("[VCServiceIdToJson][INPUT] " + serviceId.ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteString("TCServiceId", serviceId.ToString(), ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        internal static void RatingToJson(string rating, ref string outJsonStr)
        {
            Logger.Info("[rating][INPUT] " + rating);
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteString("rating", rating, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// The enum is written as its underlying integer, so renumbering ChannelLogoSize changes
        /// what the service receives.
        /// </summary>
        internal static void LogoSizeToJson(ChannelLogoSize logoSize, ref string outJsonStr)
        {
            Logger.Info("[LogoSizeToJson][INPUT] " + ((int)logoSize).ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteInt("logoSize", (int)logoSize, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        internal static void JsonToChannelLogo(System.String inJsonStr, out System.String channelLogo)
        {
            Logger.Info("[JsonToChannelLogo][INPUT] " + inJsonStr);
            channelLogo = JsonUtil.GetString("channelLogo", inJsonStr);
        }

        internal static void VCJsonToServiceId(System.String inJsonStr, out System.UInt64 serviceId)
        {
            Logger.Info("[VCJsonToServiceId][INPUT] " + inJsonStr);
            serviceId = 0;

            string jsonValue = JsonUtil.GetString("TCServiceId", inJsonStr);
            // TryParse uses the current culture and leaves 0 on failure, so a missing or
            // non-numeric value such as abc gives 0, while 4097 gives 4097.
            UInt64.TryParse(jsonValue, out serviceId);
        }

        /// <summary>
        /// Writes the enum's integer value under activityID, the key JsonToActivityID reads back.
        /// </summary>
        internal static void activityIDToJson(LiveContentActivity in_activityID, ref string outJsonStr)
        {
            Logger.Info("[activityIDToJson][INPUT] " + ((int)in_activityID).ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteInt("activityID", (int)in_activityID, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        internal static void MBRActivityIDToJson(MBRActivityID in_activityID, ref string outJsonStr)
        {
            Logger.Info("[MBRActivityIDToJson][INPUT] " + ((int)in_activityID).ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteInt("activityID", (int)in_activityID, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// Parsing, including what happens on bad JSON, is left entirely to LiveChannelAttribute.
        /// </summary>
        internal static void JsonToFCRemoteChannel(System.String inJsonStr, out LiveChannelAttribute out_channel)
        {
            LiveChannelAttribute.FromJson(inJsonStr, out out_channel);
        }
        
        internal static void FCRemoteChannelToJson(LiveChannelAttribute in_channel, ref string outJsonStr)
        {
            LiveChannelAttribute.ToJson(in_channel, ref outJsonStr);
        }

        /// <summary>
        /// Yields an empty list when channel_array is absent. If parsing fails or channel_array is
        /// not an array, the error is logged and the list keeps the channels added before the
        /// failure, so a partial list looks like a complete one.
        /// </summary>
        internal static void JsonToChannelList(System.String inJsonStr, out List<LiveChannelAttribute> out_channel_array)
        {
            Logger.Info("[JsonToChannelList][INPUT] " + inJsonStr);
            out_channel_array = new List<LiveChannelAttribute>();
            try
            {
                using (var document = JsonDocument.Parse(inJsonStr))
                {
                    // TryGetProperty returns false on a missing key but throws when the root is
                    // not an object, and the catch below handles that too.
                    if (document.RootElement.TryGetProperty("channel_array", out System.Text.Json.JsonElement channelElems))
                    {
                        Logger.Info(" channelElems " + channelElems.ToString());

                        foreach (System.Text.Json.JsonElement channelElem in channelElems.EnumerateArray())
                        {
                            // Each element is turned back into text so it goes through the same
                            // string-based FromJson as a single-channel reply.
                            LiveChannelAttribute.FromJson(channelElem.ToString(), out LiveChannelAttribute out_channel);
                            out_channel_array.Add(out_channel);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The whole exception, stack trace included, goes to the error log.
                String str = String.Format("Exception : {0}", e);
                Logger.Error(str);
            }
        }

        /// <summary>
        /// As with channels, parsing of the MSO config belongs to LiveMSOConfigAttribute.
        /// </summary>
        internal static void JsonToFCRemoteMSOConfig(System.String inJsonStr, out LiveMSOConfigAttribute out_config)
        {
            LiveMSOConfigAttribute.FromJson(inJsonStr, out out_config);
        }

        internal static void FCRemoteMSOConfigToJson(LiveMSOConfigAttribute in_config, ref string out_config)
        {
            LiveMSOConfigAttribute.ToJson(in_config, ref out_config);
        }

        internal static void BoolToJson(bool ret, ref string outJsonStr)
        {
            Logger.Info("[BoolToJson][INPUT] ret : " + ret.ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            // Writes under ret, the key that JsonToBool and RemoteCall read back.
            JsonUtil.WriteBool("ret", ret, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// Only a JSON true or false sets the result: {"ret":1} logs an error and leaves false, and
        /// invalid JSON is caught and also leaves false.
        /// </summary>
        internal static void JsonToBool(System.String inJsonStr, out System.Boolean ret)
        {
            Logger.Info("[JsonToBool][INPUT] " + inJsonStr);
            ret = false;
            try
            {
                using (var document = JsonDocument.Parse(inJsonStr))
                {
                    if (document.RootElement.TryGetProperty("ret", out System.Text.Json.JsonElement retElem))
                    {
                        if (retElem.ValueKind == JsonValueKind.True || retElem.ValueKind == JsonValueKind.False)
                        {
                            ret = retElem.GetBoolean();
                            Logger.Info(" ret : " + ret.ToString());
                        }
                        else
                        {
                            Logger.Error(" ret is not boolean : " + ret.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                String str = String.Format("Exception : {0}", e);
                Logger.Error(str);
            }
        }

        internal static void UrlToJson(string url, ref string outJsonStr)
        {
            Logger.Info("[UrlToJson][INPUT] " + url);
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteString("url", url, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }
        internal static void EDownloadLocationToJson(Tizen.TV.Broadcast.Hybridcast.Thumbnail.DownloadLocation in_downloadLocation, ref string outJsonStr)
        {
            Logger.Info("[EDownloadLocationToJson][INPUT] " + in_downloadLocation.ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            // The download location is sent as its enum integer under location.
            JsonUtil.WriteInt("location", (int)in_downloadLocation, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        internal static void IdToJson(int id, ref string outJsonStr)
        {
            Logger.Info("[IdToJson][INPUT] " + id.ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteInt("id", id, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// The file path comes from the reply's file key.
        /// </summary>
        internal static void JsonToFile(System.String inJsonStr, out System.String file)
        {
            Logger.Info("[JsonToFile][INPUT] " + inJsonStr);
            file = JsonUtil.GetString("file", inJsonStr);
        }


        /// <summary>
        /// Reads ret through JsonUtil.GetNumber; what a missing key yields is decided by that
        /// getter.
        /// </summary>
        internal static void JsonToInt(System.String inJsonStr, out System.Int32 ret)
        {
            Logger.Info("[JsonToFile][INPUT] " + inJsonStr);
            ret = JsonUtil.GetNumber("ret", inJsonStr);
        }

        internal static void ProgramSourceIDToJson(System.String in_program_source_id, ref string outJsonStr)
        {
            Logger.Info("[ProgramSourceIDToJson][INPUT] " + in_program_source_id);
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            // Keys containing spaces, such as this one and utc current time, are sent exactly as
            // written.
            JsonUtil.WriteString("program source id", in_program_source_id, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// Both fields go into one request, provider id first.
        /// </summary>
        internal static void ProviderIdAndServiceIdToJson(System.String onProviderId, System.String onServiceId, ref string outJsonStr)
        {
            Logger.Info("[ProviderIdAndServiceIdToJson][INPUT] onProviderId : " + onProviderId + "  onServiceId :" + onServiceId);
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteString("onTvProviderId", onProviderId, ref outJsonStr);
            JsonUtil.WriteString("onTvServiceId", onServiceId, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// Recovers from errors the same way as JsonToChannelList, but reads array_genre and hands
        /// each element to GenreAttribute.FromJson as a JsonElement while the document is still
        /// open.
        /// </summary>
        internal static void JsonToGenreList(System.String inJsonStr, out List<GenreAttribute> out_genre_array)
        {
            Logger.Info("[JsonToGenreList][INPUT] " + inJsonStr);
            out_genre_array = new List<GenreAttribute>();
            try
            {
                using (var document = JsonDocument.Parse(inJsonStr))
                {
                    if (document.RootElement.TryGetProperty("array_genre", out System.Text.Json.JsonElement genreElems))
                    {
                        Logger.Info(" genreElems " + genreElems.ToString());

                        foreach (System.Text.Json.JsonElement genreElem in genreElems.EnumerateArray())
                        {
                            GenreAttribute.FromJson(genreElem, out GenreAttribute programInfo);
                            out_genre_array.Add(programInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                String str = String.Format("Exception : {0}", e);
                Logger.Error(str);
            }
        }

        internal static void UtcCurrentTimeToJson(System.UInt64 UtcCurrentTime, ref string outJsonStr)
        {
            Logger.Info("[UtcCurrentTimeToJson][INPUT] UtcCurrentTime : " + UtcCurrentTime.ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteInt("utc current time", UtcCurrentTime, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// Parsing of the program reply belongs to LiveProgramAttribute.
        /// </summary>
        internal static void JsonToProgram(System.String inJsonStr, out LiveProgramAttribute out_config)
        {
            LiveProgramAttribute.FromJson(inJsonStr, out out_config);
        }

        /// <summary>
        /// Writes source, antenna mode and service mode as three integer fields of one request.
        /// </summary>
        internal static void TVSourceAndTVModeToJson(Source in_source, System.Int32 in_antennaMode, System.Int32 in_serviceMode, ref string outJsonStr)
        {
            Logger.Info("[TVSourceAndTVModeToJson][INPUT] in_source : " + in_source.ToString() + "  in_antennaMode : " + in_antennaMode.ToString() + "  in_serviceMode : " + in_serviceMode.ToString());
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteInt("in_source", (int) in_source, ref outJsonStr);
            JsonUtil.WriteInt("in_antennaMode", (int)in_antennaMode, ref outJsonStr);
            JsonUtil.WriteInt("in_serviceMode", (int)in_serviceMode, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        internal static void CountryAndLangToJson(string country, string language, ref string outJsonStr)
        {
            Logger.Info("[LanguageAndCountryToJson][INPUT] country : " + country + "  language :" + language);
            Logger.Info("[CUR_JSON] : " + outJsonStr);
            JsonUtil.WriteString("country", country, ref outJsonStr);
            JsonUtil.WriteString("language", language, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// If either read throws, both outputs become a single space, including a country that had
        /// already been read.
        /// </summary>
        internal static void JsonToCountryAndLang(System.String inJsonStr, out string country, out string language)
        {
            Logger.Info("[JsonToCountryAndLang][INPUT] " + inJsonStr);
            try
            {
                country = JsonUtil.GetString("country", inJsonStr);
                language = JsonUtil.GetString("language", inJsonStr);
            }
            catch(Exception e)
            {
                country = " ";
                language = " ";
                Logger.Info("Exception JsonToCountryAndLang " + e.Message);
                
            }                
        }

        internal static void SourceToJson(Source in_source, ref string outJsonStr)
        {
            Logger.Info("[SourceToJson][INPUT] " + in_source.ToString());
            JsonUtil.WriteInt("source", (int)in_source, ref outJsonStr);
            Logger.Info("[RESULT] outJsonStr : " + outJsonStr);
        }

        /// <summary>
        /// The number is cast to the enum without a range check, so a value with no named member
        /// passes through unchanged.
        /// </summary>
        internal static void JsonToActivityID(System.String inJsonStr, out LiveContentActivity outActivityID)
        {
            Logger.Info("[JsonToActivityID][INPUT] " + inJsonStr);
            outActivityID = (LiveContentActivity)JsonUtil.GetNumber("activityID", inJsonStr);
        }

        internal static void JsonToMBRActivityID(System.String inJsonStr, out MBRActivityID outActivityID)
        {
            Logger.Info("[JsonToMBRActivityID][INPUT] " + inJsonStr);
            outActivityID = (MBRActivityID)JsonUtil.GetNumber("activityID", inJsonStr);
        }

        /// <summary>
        /// Adds one entry per array element, 0 when its TCServiceId does not parse, so the list
        /// keeps the array's length and order. Parsing uses invariant culture with
        /// NumberStyles.Any, so 4,097 reads as 4097.
        /// </summary>
        internal static void JsonToServiceIDList(System.String inJsonStr, out List<ulong> serviceIDList)
        {
            Logger.Info("[JsonToActivityID][INPUT] " + inJsonStr);
            serviceIDList = new List<ulong>();
            try
            {
                using (var document = JsonDocument.Parse(inJsonStr))
                {
                    if (document.RootElement.TryGetProperty("service_list", out System.Text.Json.JsonElement elements))
                    {
                        Logger.Info(" elements " + elements.ToString());
                        foreach (System.Text.Json.JsonElement element in elements.EnumerateArray())
                        {
                            ulong serviceId = 0;
                            // Each element is serialized back to text so that JsonUtil.GetString
                            // can read its TCServiceId field.
                            string jsonValue = JsonUtil.GetString("TCServiceId", element.ToString());
                            ulong.TryParse(jsonValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out serviceId);
                            serviceIDList.Add(serviceId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                String str = String.Format("Exception : {0}", e);
                Logger.Error(str);
            }
        }
        /// <summary>
        /// The version text comes from the reply's str key.
        /// </summary>
        internal static void JsonToFreesiaVersion(System.String inJsonStr, out string freesiaVersion)
        {
            Logger.Info("[JsonToFreesiaVersion][INPUT] " + inJsonStr);
            freesiaVersion = JsonUtil.GetString("str", inJsonStr);
        }
    }

}
