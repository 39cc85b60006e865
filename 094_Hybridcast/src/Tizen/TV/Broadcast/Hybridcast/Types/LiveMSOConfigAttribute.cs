/*
 * Maps the configuration attributes to and from a JSON object in which they all sit under one
 * nested "config" key. FromJson reads each field from that inner object, and ToJson writes the
 * same keys back inside a new outer object. The three enum fields travel as integers and the rest
 * as strings. Failures are logged and reported by returning false.
 */
using System;
using System.IO;
using System.Text.Json;
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Source = Tizen.TV.Broadcast.TVService.Types.Source;
using ServiceMode = Tizen.TV.Broadcast.TVService.Types.ServiceMode;

namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    public class LiveMSOConfigAttribute
    {
        /// <summary>The headend ID (setup.headend.id).</summary>
        public string Headend { get; set; }

        /// <summary>
        /// A device type (device.type) which contains either of CE (domestic HDTV) / CE4K (domestic 4K TV) / CE8K (domestic
        /// 8K TV) / JapanCE (domestic TV).
        /// </summary>
        public string DeviceType { get; set; }
        /// <summary>
        /// Copied as a string with no format check.
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// The type of broadcasting source (medium of supplying broadcast programs to end-users through the middleware).
        /// </summary>
        public Source SourceType { get; set; }

        /// <summary>
        /// The contents of ARIB STD-B25 ver.
        /// 2.1 (Digital Browser Standard Specification) Appendix B / 10180 primary_receiver_code.
        /// </summary>
        public AntennaMode AntennaMode { get; set; }

        /// <summary>
        /// The contents of ARIB STD-B25 ver.
        /// 2.1 (Digital Browser Standard Specification) Appendix B / 10180 primary_receiver_code.
        /// </summary>
        public ServiceMode ServiceMode { get; set; }

        /// <summary>Other additional info. with JSON format.</summary>
        public string AdditionalInfoWithJsonFormat { get; set; }
        /// <summary>
        /// Undefined and Unknown mark the enum fields as unset until FromJson or a caller assigns
        /// them.
        /// </summary>
        public LiveMSOConfigAttribute()
        {
            SourceType = Source.Undefined;
            AntennaMode = AntennaMode.Undefined;
            ServiceMode = ServiceMode.Unknown;
        }

        internal static bool FromJson(string inJsonStr, out LiveMSOConfigAttribute outConfig)
        {
            Logger.Info("[FromJson] LiveMSOConfigAttribute : " + inJsonStr);
            // The out value is created before parsing, so on failure the caller gets an instance
            // holding whatever fields were read before the error.
            outConfig = new LiveMSOConfigAttribute();
            try
            {
                using var document = JsonDocument.Parse(inJsonStr);
                var root = document.RootElement;

                // The fields must sit inside this nested object; keys placed at the top level are
                // not read, and a missing "config" throws.
                var config = root.GetProperty("config");

                outConfig.Headend = config.GetProperty("strHeadend").GetString();
                outConfig.DeviceType = config.GetProperty("strDeviceType").GetString();
                outConfig.ZipCode = config.GetProperty("strZipCode").GetString();
                // Integers are cast straight to the enums with no check against defined members; a
                // non-number or a value outside the int range throws, and the method returns
                // false.
                outConfig.SourceType = (Source)config.GetProperty("source").GetInt32();
                outConfig.AntennaMode = (AntennaMode)config.GetProperty("antennaMode").GetInt32();
                outConfig.ServiceMode = (ServiceMode)config.GetProperty("serviceMode").GetInt32();
                // Stored as raw text; its contents are not parsed here.
                outConfig.AdditionalInfoWithJsonFormat = config.GetProperty("str_additional_info_with_json_format").GetString();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
                return false;
            }

            return true;
        }

        internal static bool ToJson(LiveMSOConfigAttribute in_config, ref string outJsonStr)
        {
            try
            {
                var options = new JsonWriterOptions
                {
                    Indented = true,
                    SkipValidation = false
                };
                // Reset so that a failed write leaves "" in the caller's string.
                outJsonStr = "";
                var memoryStream = new MemoryStream();

                Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

                writer.WriteStartObject();
                // Opens the nested "config" object that FromJson expects; the two WriteEndObject
                // calls below close it and then the outer object, in that order.
                writer.WriteStartObject("config");
                // Key order differs from FromJson, which looks keys up by name, so the order does
                // not matter.
                writer.WriteNumber("source", (int)in_config.SourceType);
                writer.WriteNumber("antennaMode", (int)in_config.AntennaMode);
                writer.WriteNumber("serviceMode", (int)in_config.ServiceMode);
                writer.WriteString("strHeadend", in_config.Headend);
                writer.WriteString("strDeviceType", in_config.DeviceType);
                writer.WriteString("strZipCode", in_config.ZipCode);
                writer.WriteString("str_additional_info_with_json_format", in_config.AdditionalInfoWithJsonFormat);
                writer.WriteEndObject();
                writer.WriteEndObject();
                // Flushing pushes the buffered bytes into the stream before they are decoded as
                // UTF-8.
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
