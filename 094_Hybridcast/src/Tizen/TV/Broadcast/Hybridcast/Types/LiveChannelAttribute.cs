/*
 * Maps a live channel's attributes to and from a flat JSON object whose keys are fixed strings
 * such as "str_major" or "embed". FromJson parses text into a new instance, and ToJson writes one
 * back. For a round trip to work, both must use exactly the same key spellings, including the ones
 * with spaces. Major, Minor and Embed start at -1 and are ints, while every other field is a
 * string copied as-is. Both methods log exceptions and report failure by returning false instead
 * of throwing.
 */
using System;
using System.IO;
using System.Text.Json;
using Tizen.TV.Broadcast.Hybridcast.Utility;

namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    /// <summary>
    /// Properties have private setters, so outside this class an instance is filled only by the
    /// constructor or FromJson.
    /// </summary>
    public class LiveChannelAttribute
    {
        public LiveContentActivity ActivityID { get; private set; }
        public string ProgramSourceID { get; private set; }
        public string ChannelName { get; private set; }
        public string ChannelNumber { get; private set; }
        public string Alias { get; private set; }
        public int Major { get; private set; }
        public int Minor { get; private set; }
        public string Onid { get; private set; }
        public string Tsid { get; private set; }
        public string Sid { get; private set; }
        public string Frequency { get; private set; }
        public string Ptc { get; private set; }
        public string IconUrl { get; private set; }
        public string UrlIndex { get; private set; }
        public string DtvSystem { get; private set; }
        public int Embed { get; private set; }
        public string DigitalFlag { get; private set; }
        public string QamFlag { get; private set; }
        public string GenreId { get; private set; }
        public string GenreName { get; private set; }

        /// <summary>
        /// -1 marks Major, Minor and Embed as unset; FromJson keeps that value for Major and Minor
        /// when their JSON strings are empty.
        /// </summary>
        public LiveChannelAttribute()
        {
            Major = -1;
            Minor = -1;
            Embed = -1;
        }

        internal static bool FromJson(string inJsonStr, out LiveChannelAttribute out_remote_channel)
        {
            Logger.Info("[FromJson] LiveChannelAttribute : " + inJsonStr);
            // Assigned before the try so the out value exists even on failure; if parsing stops at
            // a key, fields read before it stay set and the rest keep their defaults.
            out_remote_channel = new LiveChannelAttribute();

            try
            {
                using var document = JsonDocument.Parse(inJsonStr);

                var root = document.RootElement;

                // Major and Minor arrive as strings and are parsed only when non-empty: "12" gives
                // 12, and "" leaves -1. A JSON null gives a null string, which is not "", so
                // int.Parse throws and the method returns false; so does text such as "12a".
                if (root.GetProperty("str_major").GetString() != "")
                    out_remote_channel.Major = int.Parse(root.GetProperty("str_major").GetString());
                if (root.GetProperty("str_minor").GetString() != "")
                    out_remote_channel.Minor = int.Parse(root.GetProperty("str_minor").GetString());

                // Unlike Major and Minor, embed must be a JSON number that fits an int; a missing
                // key or a string value throws.
                out_remote_channel.Embed = root.GetProperty("embed").GetInt32();

                // The integer is cast to the enum directly, with no check that it names a defined
                // member.
                out_remote_channel.ActivityID = (LiveContentActivity)root.GetProperty("activityID").GetInt32();
                // Each GetProperty throws if its key is absent, so every key here is required;
                // GetString accepts a string or null and throws for any other kind.
                out_remote_channel.ProgramSourceID = root.GetProperty("str_program_source_id").GetString();
                out_remote_channel.ChannelName = root.GetProperty("str_channel_name").GetString();
                out_remote_channel.ChannelNumber = root.GetProperty("str_channel_number").GetString();
                out_remote_channel.Alias = root.GetProperty("str_alias").GetString();
                out_remote_channel.Onid = root.GetProperty("str_onid").GetString();
                out_remote_channel.Tsid = root.GetProperty("str_tsid").GetString();
                out_remote_channel.Sid = root.GetProperty("str_sid").GetString();
                out_remote_channel.Frequency = root.GetProperty("str_frequency").GetString();
                out_remote_channel.Ptc = root.GetProperty("str_ptc").GetString();
                out_remote_channel.IconUrl = root.GetProperty("str_icon_url").GetString();
                out_remote_channel.UrlIndex = root.GetProperty("str_url_index").GetString();
                out_remote_channel.DtvSystem = root.GetProperty("str_dtv").GetString();
                out_remote_channel.DigitalFlag = root.GetProperty("str_digital_flag").GetString();
                out_remote_channel.QamFlag = root.GetProperty("str_qam_flag").GetString();
                out_remote_channel.GenreId = root.GetProperty("genre id").GetString();
                out_remote_channel.GenreName = root.GetProperty("gere name").GetString();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
                // Any failure ends here with false, whether from invalid JSON, a missing key or a
                // wrong value kind.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the same keys FromJson reads, so the output parses back through FromJson with the
        /// same values.
        /// </summary>
        internal static bool ToJson(LiveChannelAttribute in_remote_channel, ref string outJsonStr)
        {
            try
            {
                var options = new JsonWriterOptions
                {
                    Indented = true,
                    SkipValidation = false
                };
                // Cleared first so a failure after this point leaves "" rather than the caller's
                // old text.
                outJsonStr = "";
                var memoryStream = new MemoryStream();

                Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

                writer.WriteStartObject();
                writer.WriteNumber("activityID", (int)in_remote_channel.ActivityID);
                // Major and Minor are written as strings to match FromJson: Major 12 gives "12",
                // and the unset -1 gives "-1", which FromJson parses back to -1 because it is not
                // empty.
                writer.WriteString("str_major", Convert.ToString(in_remote_channel.Major));
                writer.WriteString("str_minor", Convert.ToString(in_remote_channel.Minor));
                writer.WriteNumber("embed", in_remote_channel.Embed);
                // A null string property is written as JSON null, which FromJson reads back as
                // null.
                writer.WriteString("str_program_source_id", in_remote_channel.ProgramSourceID);
                writer.WriteString("str_channel_name", in_remote_channel.ChannelName);
                writer.WriteString("str_channel_number", in_remote_channel.ChannelNumber);
                writer.WriteString("str_alias", in_remote_channel.Alias);
                writer.WriteString("str_onid", in_remote_channel.Onid);
                writer.WriteString("str_tsid", in_remote_channel.Tsid);
                writer.WriteString("str_sid", in_remote_channel.Sid);
                writer.WriteString("str_frequency", in_remote_channel.Frequency);
                writer.WriteString("str_ptc", in_remote_channel.Ptc);
                writer.WriteString("str_icon_url", in_remote_channel.IconUrl);
                writer.WriteString("str_url_index", in_remote_channel.UrlIndex);
                writer.WriteString("str_dtv", in_remote_channel.DtvSystem);
                writer.WriteString("str_digital_flag", in_remote_channel.DigitalFlag);
                writer.WriteString("str_qam_flag", in_remote_channel.QamFlag);
                writer.WriteString("genre id", in_remote_channel.GenreId);
                writer.WriteString("gere name", in_remote_channel.GenreName);
                writer.WriteEndObject();
                // The writer buffers output, so it must be flushed before the stream's bytes are
                // read.
                writer.Flush();
                outJsonStr = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                writer.Dispose();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
                return false;
            }

            return true;
        }
    };
}
