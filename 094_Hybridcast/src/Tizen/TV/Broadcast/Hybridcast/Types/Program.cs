/*
 * Maps a live program's attributes to and from a flat JSON object whose keys mostly contain
 * spaces, such as "utc start time", plus a "genre array" list of strings. FromJson parses the text
 * into a new instance, and ToJson writes the same keys back, so the two key lists must stay in
 * step. Times and duration are JSON numbers, IsRF is a JSON boolean and the rest are strings. Both
 * methods log exceptions and return false rather than throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Tizen.TV.Broadcast.Hybridcast.Utility;

namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    /// <summary>
    /// Setters are private, so only the constructor and FromJson set values; GenreArray stays null
    /// until FromJson assigns it.
    /// </summary>
    public class LiveProgramAttribute
    {
        public LiveContentActivity ActivityID { get; private set; }
        public string ProgramSourceID { get; private set; }
        public string ChannelName { get; private set; }
        public string ChannelNumber { get; private set; }
        public string ProgramId { get; private set; }
        public string Language { get; private set; }
        public string StartTime { get; private set; }
        /// <summary>
        /// Read with GetUInt64, so a negative or fractional number in the JSON fails the whole
        /// parse.
        /// </summary>
        public UInt64 UtcStartTime { get; private set; }
        public int Duration { get; private set; }
        public string Title { get; private set; }
        public string CertFlag { get; private set; }
        public List<string> GenreArray { get; private set; }

        public string PosterUrl { get; private set; }
        public string PosterType { get; private set; }
        public string PosterOverlay { get; private set; }
        public string PosterIndex { get; private set; }
        public string ShortDescription { get; private set; }
        public string Description { get; private set; }
        public string Series { get; private set; }
        public UInt64 EndTime { get; private set; }
        public bool IsRF { get; private set; } = false;

        public LiveProgramAttribute()
        {
        }

        internal static bool FromJson(string inJsonStr, out LiveProgramAttribute out_program)
        {
            Logger.Info("[FromJson] LiveProgramAttribute : " + inJsonStr);
            // Created before parsing, so on failure the out value keeps the fields read before the
            // failing key.
            out_program = new LiveProgramAttribute();
            try
            {
                using var document = JsonDocument.Parse(inJsonStr);

                var root = document.RootElement;
                // Every GetProperty throws on a missing key, so each key below is required; the
                // caught exception makes the method return false.
                out_program.UtcStartTime = root.GetProperty("utc start time").GetUInt64();
                out_program.Duration = root.GetProperty("duration").GetInt32();
                out_program.EndTime = root.GetProperty("EndTime").GetUInt64();

                out_program.ActivityID = (LiveContentActivity)root.GetProperty("activityID").GetInt32();
                out_program.ProgramSourceID = root.GetProperty("program source id").GetString();
                out_program.ChannelName = root.GetProperty("channel name").GetString();
                out_program.ChannelNumber = root.GetProperty("channel number").GetString();
                out_program.ProgramId = root.GetProperty("program id").GetString();
                out_program.Language = root.GetProperty("lang").GetString();
                out_program.StartTime = root.GetProperty("start time").GetString();
                out_program.Title = root.GetProperty("title").GetString();
                out_program.CertFlag = root.GetProperty("cert flag").GetString();
                out_program.PosterUrl = root.GetProperty("poster url").GetString();
                out_program.PosterType = root.GetProperty("poster type").GetString();
                out_program.PosterOverlay = root.GetProperty("poster overlay").GetString();
                out_program.PosterIndex = root.GetProperty("poster index").GetString();
                out_program.ShortDescription = root.GetProperty("short desc").GetString();
                out_program.Description = root.GetProperty("desc").GetString();
                out_program.Series = root.GetProperty("series").GetString();
                // GetBoolean accepts only the JSON literals true and false; a string such as
                // "true" throws.
                out_program.IsRF = root.GetProperty("IsRF").GetBoolean();
                // A fresh list is built for each parse, and items are added in array order.
                out_program.GenreArray = new List<string>();

                var jsonElem = root.GetProperty("genre array");
                // EnumerateArray throws if "genre array" is not an array.
                foreach (var item in jsonElem.EnumerateArray())
                {
                    // ToString gives a string element's text without quotes and the raw JSON text
                    // for other kinds, so ["News", 5] becomes "News" and "5".
                    var tempGenre = item.ToString();
                    var msg = $"tempGenre : {tempGenre} msg";
                    Logger.Info(msg);
                    out_program.GenreArray.Add(tempGenre);
                }
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the channel and config writers, this method does not clear outJsonStr first, so
        /// on failure the caller's string is left unchanged.
        /// </summary>
        internal static bool ToJson(LiveProgramAttribute in_remote_program, ref string outJsonStr)
        {
            try
            {
                var options = new JsonWriterOptions
                {
                    Indented = true,
                    SkipValidation = false
                };
                var memoryStream = new MemoryStream();

                Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

                writer.WriteStartObject();
                writer.WriteNumber("activityID", (int)in_remote_program.ActivityID);
                // UInt64 and int fields are written as JSON numbers, matching the GetUInt64 and
                // GetInt32 reads in FromJson.
                writer.WriteNumber("EndTime", in_remote_program.EndTime);
                writer.WriteString("program source id", in_remote_program.ProgramSourceID);
                writer.WriteString("channel name", in_remote_program.ChannelName);
                writer.WriteString("channel number", in_remote_program.ChannelNumber);
                writer.WriteString("program id", in_remote_program.ProgramId);
                writer.WriteString("lang", in_remote_program.Language);
                writer.WriteString("start time", in_remote_program.StartTime);
                writer.WriteNumber("utc start time", in_remote_program.UtcStartTime);
                writer.WriteNumber("duration", in_remote_program.Duration);
                writer.WriteString("title", in_remote_program.Title);
                writer.WriteString("cert flag", in_remote_program.CertFlag);
                writer.WriteString("poster url", in_remote_program.PosterUrl);
                writer.WriteString("poster type", in_remote_program.PosterType);
                writer.WriteString("poster overlay", in_remote_program.PosterOverlay);
                writer.WriteString("poster index", in_remote_program.PosterIndex);
                writer.WriteString("short desc", in_remote_program.ShortDescription);
                writer.WriteString("desc", in_remote_program.Description);
                writer.WriteString("series", in_remote_program.Series);
                writer.WriteBoolean("IsRF", in_remote_program.IsRF);
                // The list is written as an array of strings, so a genre read from a number, such
                // as 5, comes back as "5".
                writer.WriteStartArray("genre array");

                // If GenreArray is null, as after the parameterless constructor, this loop throws
                // and the method returns false.
                foreach (var item in in_remote_program.GenreArray)
                {
                    writer.WriteStringValue(item);
                }

                writer.WriteEndArray();
                writer.WriteEndObject();
                // Flushed so the buffered bytes are in the stream before being decoded.
                writer.Flush();
                outJsonStr = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                writer.Dispose();
            }
            catch (System.Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Info(excMsg);
                return false;
            }

            return true;
        }

    }
}
