/*
 * Fills a PIG tile's playback, channel and display fields from a JSON preview record looked up by
 * tile id, and tracks whether the tile's content rating is locked. UpdateByPreviewData is the
 * entry point. Under synclock it clears the old state, stores the id, parses the record through
 * GetDataFromPreviewData, then re-evaluates the rating lock with UpdateRatingLock. The parser
 * branches on the record's action type to choose source type, action data, channel number and
 * name, then takes the display window and rating string from the extension, content-detail or
 * extra-data parts. UpdateChannelInfo can later refresh the channel number and name from the TV
 * service for the stored ActionData.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Core.Manager;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class RecommendedPIGData : PIGData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RecommendedPIGData() : base()
        {
        }

        /// <summary>
        /// Reports channel info as available for every instance, whatever the parsed record
        /// contained.
        /// </summary>
        public override bool HasChannelInfo()
        {
            return true;
        }

        public bool UpdateByPreviewData(string id)
        {
            // A null or empty id returns false before any state is touched.
            if (string.IsNullOrEmpty(id))
                return false;

            lock (synclock)
            {
                // Clearing first keeps fields from a previously shown tile from surviving into
                // this one.
                ClearData();

                // set input
                tileID = id;
                // ClearData here does not reset contentRating, so it is reset explicitly; a record
                // with no rating then leaves it null.
                contentRating = null;

                // When parsing reports failure, the rating lock is not re-evaluated and false is
                // returned.
                if (!GetDataFromPreviewData())
                    return false;

                UpdateRatingLock();
            }

            return true;
        }

        /// <summary>
        /// Takes no lock. It re-reads number and name from the TV service for ActionData and
        /// returns true if either differed. For example, an unchanged number with a renamed channel
        /// still sets isSet and logs the content.
        /// </summary>
        public bool UpdateChannelInfo()
        {
            var cn = LiveTVUtil.GetChannelNumberByTVService(ActionData);
            var cname = LiveTVUtil.GetChannelNameByTVService(ActionData);

            var isSet = false;
            if (ChannelNumber != cn)
            {
                ChannelNumber = cn;
                isSet = true;
            }
            if (ChannelName != cname)
            {
                ChannelName = cname;
                isSet = true;
            }

            if (isSet)
                PrintPIGContent();

            return isSet;
        }

        /// <summary>
        /// Asks RatingLockInfo whether contentRating is locked, passing IsTVPlus, and returns
        /// whether the stored lock value changed. If the query throws, rating still equals backup,
        /// so ratingLock is untouched and false is returned.
        /// </summary>
        public override bool UpdateRatingLock(bool? locked = null)
        {
            lock (synclock)
            {
                var backup = ratingLock;
                var rating = backup;

                try
                {
                    rating = Singleton<RatingLockInfo>.GetInstance().IsContentRatingLocked(contentRating,IsTVPlus);
                    FSLogger.InfoC($"[{ProgramName}] RatingLock({contentRating}) {(backup ? "T" : "F")} -> {(rating ? "T" : "F")}");
                    ratingLock = rating;
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                return backup != rating;
            }
        }

        #region Local functions

        /// <summary>
        /// Resets this class's fields after the base ones; contentRating is left for callers to
        /// reset.
        /// </summary>
        protected override void ClearData()
        {
            lock (synclock)
            {
                base.ClearData();
                tileID = "";
                TitleDisplayMode = "";
                SubtitleDisplayMode = "";
                ContentDetail = null;
            }
        }

        protected override void PrintPIGContent()
        {
            FSLogger.DebugC($"PIG Content Recommended");
            FSLogger.DebugC($"    - tileID:          {tileID}");
            base.PrintPIGContent();
            FSLogger.DebugC($"    - contentRating:   {contentRating}");
            FSLogger.DebugC($"    - titleMode:       {TitleDisplayMode}");
            FSLogger.DebugC($"    - subtitleMode:    {SubtitleDisplayMode}");
        }

        private bool GetDataFromPreviewData()
        {
            var pc = new PreviewManager();
            // The raw preview string is fetched by tileID and deserialized. A null result makes
            // the method log and return false.
            var str_data = pc.Data(tileID);
            FSLogger.InfoC($"{tileID}");
            FSLogger.InfoC($"{str_data}");
            var jsonTile = LiveTVUtil.DeserializeJson<UIDataPIGCh>(str_data);
            if (jsonTile != null)
            {
                try
                {
                    ProgramName = jsonTile.title;
                    ThumbnailPath = jsonTile.focused_icon;
                    switch (jsonTile.action_type)
                    {
                        case "TUNER_REQUEST":
                            SourceType = SourceType.TV;
                            ActionType = ActionType.TunnerRequest;
                            if (string.IsNullOrEmpty(jsonTile.action_play_url))
                                throw new Exception($"action_play_url is null or empty. (id: {tileID})");
                            // A play URL containing "serviceId" has that key's value taken as
                            // ActionData. Otherwise the whole URL is used and the tile is marked
                            // IsTVPlus, which later changes the rating lock lookup.
                            if (jsonTile.action_play_url.Contains("serviceId"))
                            {
                                ActionData = LiveTVUtil.GetJsonValue(jsonTile.action_play_url, "serviceId");
                            }
                            else
                            {
                                IsTVPlus = true;
                                ActionData = jsonTile.action_play_url;
                            }
                            MbrIndex = SourceMbrActivityIndex.None;
                            ChannelNumber = LiveTVUtil.GetChannelNumberByTVService(ActionData);
                            // A non-empty subtitle takes precedence over the name the TV service
                            // reports.
                            ChannelName = string.IsNullOrEmpty(jsonTile.subtitle)
                                ? LiveTVUtil.GetChannelNameByTVService(ActionData)
                                : jsonTile.subtitle;
                            // Runs only after ActionData is set, since the manual lock is tied to
                            // the tuned service.
                            UpdateManualLock();
                            using (var svc = LiveTVUtil.GetServiceData(ActionData))
                                {
                                    if (svc != null)
                                    {
                                        var is_atsc3 = svc.Get(ServiceDataTag.IS_ATSC3);
                                        // ATSC30 becomes true only when the IS_ATSC3 tag's string
                                        // form is "1"; a missing tag gives false. When no service
                                        // data is found, ATSC30 keeps its cleared value.
                                        ATSC30 = (((is_atsc3 != null) ? is_atsc3.ToString() : null) == "1");
                                    }
                                }
                            break;
                        case "MBR_REQUEST":
                            if (!SetSourceTypeForExternalSource(jsonTile.source))
                            {
                                FSLogger.ErrorC($"[{tileID}] Failed to parse source type {jsonTile.source}");
                                // Returning here exits from inside the try, so the fields already
                                // set stay in place.
                                return false;
                            }

                            MbrIndex = LiveTVUtil.GetMbrActivityIndex(SourceType);
                            // A negative MbrIndex means no usable activity for the source type, so
                            // the tile is rejected.
                            if (MbrIndex < 0)
                            {
                                FSLogger.ErrorC($"[{tileID}] Failed to get valid MbrIndex {FSLogger.GetEnumName(MbrIndex)}");
                                return false;
                            }
                            ActionType = ActionType.MbrRequest;
                            ActionData = jsonTile.action_play_url;
                            // The play URL itself serves as the channel number. With an empty
                            // subtitle it must parse as an integer; otherwise Int32.Parse throws
                            // and the catch clears the data.
                            ChannelNumber = ActionData;
                            ChannelName = string.IsNullOrEmpty(jsonTile.subtitle)
                                ? LiveTVUtil.GetChannelNameBySLive(SourceType, Int32.Parse(ChannelNumber, NumberStyles.Any, CultureInfo.InvariantCulture), -1)
                                : jsonTile.subtitle;
                            break;
                        case "HTTP_REQUEST":
                            if (!SetSourceTypeForExternalSource(jsonTile.source))
                            {
                                FSLogger.ErrorC($"[{tileID}] Failed to parse source type {jsonTile.source}");
                                return false;
                            }

                            MbrIndex = LiveTVUtil.GetMbrActivityIndex(SourceType);
                            if (MbrIndex < 0)
                            {
                                FSLogger.ErrorC($"[{tileID}] Failed to get valid MbrIndex {FSLogger.GetEnumName(MbrIndex)}");
                                return false;
                            }

                            ActionType = ActionType.HttpRequest;
                            ActionData = jsonTile.action_play_url;
                            var split = ActionData.Split(new [] { '/' });
                            if (split != null)
                            {
                                // The channel number is the last path segment: "x/y/7" gives "7".
                                // A trailing slash yields an empty segment, which fails
                                // Int32.Parse when the subtitle is empty.
                                ChannelNumber = split[split.Length - 1];
                                ChannelName = string.IsNullOrEmpty(jsonTile.subtitle)
                                    ? LiveTVUtil.GetChannelNameBySLive(SourceType, Int32.Parse(ChannelNumber, NumberStyles.Any, CultureInfo.InvariantCulture), -1)
                                    : jsonTile.subtitle;
                            }
                            break;
                        default:
                            // An unknown action type is only logged. Parsing goes on and the
                            // method still returns true with the action fields unset.
                            FSLogger.ErrorC($"Invalid action type {jsonTile.action_type}");
                            break;
                    }

                    if (jsonTile.extension != null)
                    {
                        // A missing display_from or display_until is read as "0".
                        DisplayFrom = UInt64.Parse((string)jsonTile.extension.display_from ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture);
                        DisplayUntil = UInt64.Parse((string)jsonTile.extension.display_until ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture);
                        TitleDisplayMode = jsonTile.extension.title_display_mode;
                        SubtitleDisplayMode = jsonTile.extension.subtitle_display_mode;
                    }

                    ContentDetail = jsonTile.content_detail;

                    // The rating source is picked in order: content_detail's parental_rating, then
                    // extra_data's rating, else null.
                    if (ContentDetail != null)
                    {
                        JObject jContentDetail = JObject.Parse(ContentDetail?.ToString());
                       
                        contentRating = jContentDetail["parental_rating"]?.ToString();
                        FSLogger.InfoC($"parental_rating: {jContentDetail["parental_rating"]?.ToString()}");
                    }
                    else if (!string.IsNullOrEmpty(jsonTile.extra_data))
                    {
                        JObject json = JObject.Parse(jsonTile.extra_data);
                        contentRating = json["rating"]?.ToString();
                        FSLogger.InfoC($"extra.rating: {json["rating"]?.ToString()}");
                    }
                    else {
                        contentRating = null;
                    }
                }
                catch (Exception e)
                {
                    // parsing error occurs
                    var backup_id = tileID;
                    // Keeps tileID across the clear so the following logs still name the tile.
                    // Execution then falls through to print and return true.
                    ClearData();
                    tileID = backup_id;
                    FSLogger.ErrorC($"[{tileID}] Clear ");
                    FSLogger.Error(e);
                }
            }
            else
            {
                FSLogger.ErrorC($"{tileID} - Can't parse preview db tile data. set to empty object.");
                return false;
            }
            PrintPIGContent();
            return true;
        }

        /// <summary>
        /// A null source uses the provider's current source type from SourceManager. Otherwise the
        /// string is parsed as an integer enum value, and a non-numeric string throws into the
        /// caller's catch. Only values above Undefined return true.
        /// </summary>
        private bool SetSourceTypeForExternalSource(string sourceType)
        {
            if (sourceType == null)
            {
                SourceManager.GetInstance().GetProviderSourceType(out SourceType srcType);
                SourceType = srcType;
            }
            else
            {
                SourceType = (SourceType)Int32.Parse(sourceType, NumberStyles.Any, CultureInfo.InvariantCulture);
            }

            return ((int)SourceType) > (int)Tizen.TV.Service.CoBA.Core.Manager.SourceType.Undefined;
        }
        #endregion

        #region Vars - Data
        public string TitleDisplayMode { get; private set; } = "";
        public string SubtitleDisplayMode { get; private set; } = "";

        /// <summary>
        /// Raw content_detail object from the record; its string form is parsed as JSON to find the
        /// parental rating.
        /// </summary>
        public object ContentDetail = null;

        private string tileID = "";
        /// <summary>
        /// Rating string passed to RatingLockInfo; null when the record carries no rating.
        /// </summary>
        private string contentRating = null;
        #endregion
    }
}
