/*
 * Converts USBData to and from JSON for the serializer options SourceList uses, so GetUsbData can
 * turn the native library's reply into a USBData. Read walks a single object and matches six
 * string property names exactly. Names that do not appear stay empty strings, and Read then calls
 * the six-argument constructor that includes volumeName. Write emits the same six names, so its
 * output reads back with equal values.
 */
using System;
using System.Text.Json.Serialization;
using System.Text.Json;

using Tizen;

namespace Tizen.TV.Service.SourceList
{
    /// <summary>
    /// A USBDataConverter class supports JsonConverter functions for USBData class.
    /// </summary>
    internal class USBDataConverter : JsonConverter<USBData>
    {
        /// <summary>
        /// A function for Deserialize a USBData class.
        /// </summary>
        /// <param name="reader">UTF8 json code</param>
        /// <param name="typeToConvert"></param>
        /// <param name="options">instance of JsonSerializerOptions</param>
        /// <returns>converted USBData class</returns>
        public override USBData Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The reply must be one JSON object. An array or a bare string fails here with a
            // JsonException, which GetUsbData does not catch.
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Failed to read. reader.TokenType is not StartObject");
            }

            // Missing properties stay empty; for example, a reply without volumeName yields a
            // volumeName of "".
            string calledApp = "";
            string deviceType = "";
            string deviceName = "";
            string vendorName = "";
            string volumeName = "";
            string devicePath = "";

            // Each pass handles one token, and the loop stops at an EndObject token.
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    break;
                }

                if (reader.TokenType == JsonTokenType.PropertyName)
                {
                    string propertyName = reader.GetString();
                    // Moves from the property name to its value token before the switch reads it.
                    reader.Read();

                    // Matching is case-sensitive, and unknown names are ignored.
                    switch (propertyName)
                    {
                        case "calledApp":
                            // GetString returns null for a JSON null and throws for a number or
                            // boolean, for example "deviceType": 3.
                            calledApp = reader.GetString();
                            break;
                        case "deviceType":
                            deviceType = reader.GetString();
                            break;
                        case "deviceName":
                            deviceName = reader.GetString();
                            break;
                        case "vendorName":
                            vendorName = reader.GetString();
                            break;
                        case "volumeName":
                            volumeName = reader.GetString();
                            break;
                        case "devicePath":
                            devicePath = reader.GetString();
                            break;
                    }
                }
            }

            // Uses the six-argument constructor instead of the obsolete five-argument one, so
            // volumeName is kept.
            USBData ret = new USBData(calledApp, deviceType, deviceName, vendorName, volumeName, devicePath);

            return ret;
        }

        /// <summary>
        /// A function for serializing a USBData class.
        /// </summary>
        /// <param name="writer">instance of Utf8JsonWriter</param>
        /// <param name="usbData">instance of USBData class</param>
        /// <param name="options">instance of JsonSerializerOptions</param>
        public override void Write(Utf8JsonWriter writer, USBData usbData, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // The names match those Read expects, so the output round-trips through this
            // converter.
            writer.WriteString("calledApp", usbData.calledApp);
            writer.WriteString("deviceType", usbData.deviceType);
            writer.WriteString("deviceName", usbData.deviceName);
            writer.WriteString("vendorName", usbData.vendorName);
            // An object built with the obsolete constructor has a null volumeName, which is
            // written as a JSON null.
            writer.WriteString("volumeName", usbData.volumeName);
            writer.WriteString("devicePath", usbData.devicePath);

            writer.WriteEndObject();
        }
    }
}
