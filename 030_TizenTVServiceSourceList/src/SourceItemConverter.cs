/*
 * Converts SourceItem to and from JSON for the serializer options SourceList uses, so
 * GetSourceList can turn the native JSON array into SourceItem objects. Read walks one object
 * token by token and matches property names exactly. Properties that are missing keep defaults,
 * and the item is built through the constructor that also takes settingMethod and both launcher
 * icon paths. Write emits all eleven properties under the same names, so a written item reads back
 * with equal values.
 */
using System;
using System.Text.Json.Serialization;
using System.Text.Json;

using Tizen;

namespace Tizen.TV.Service.SourceList
{
    /// <summary>
    /// A SourceItemConverter class supports JsonConverter functions for SourceItem class.
    /// </summary>
    internal class SourceItemConverter : JsonConverter<SourceItem>
    {
        /// <summary>
        /// A function for Deserialize a SourceItem class.
        /// </summary>
        /// <param name="reader">UTF8 json code</param>
        /// <param name="typeToConvert"></param>
        /// <param name="options">instance of JsonSerializerOptions</param>
        /// <returns>converted SourceItem class</returns>
        public override SourceItem Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // For a list, the serializer calls Read once per element with the reader on that
            // element's first token. Any element that is not an object stops deserialization here.
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Failed to read. reader.TokenType is not StartObject");
            }

            // Defaults for properties absent from the JSON: zero for numbers, empty strings, and
            // false.
            int sourceType = 0;
            string editName = "";
            string detectedName = "";
            string iconPath = "";
            string uniqueKey = "";
            bool connectionState = false;
            int powerState = 0;
            // The default of -2 matches the index SourceList passes when a caller gives no
            // activity index.
            int mbrActivityIndex = -2;
            string launcherFocusedIconPath = "";
            string launcherUnfocusedIconPath = "";
            int settingMethod = 0;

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
                    // Moves from the property name to its value token, so the switch below reads
                    // the value.
                    reader.Read();

                    // Matching is case-sensitive. A name not listed here falls through, and its
                    // value token is passed over by the next Read.
                    switch (propertyName)
                    {
                        case "sourceType":
                            // GetInt32 throws for a string token such as "5" or a number outside
                            // int range such as 3000000000. GetSourceList wraps any such exception
                            // in an InvalidOperationException.
                            sourceType = reader.GetInt32();
                            break;
                        case "editName":
                            // GetString returns null for a JSON null, so this name can be null
                            // instead of empty.
                            editName = reader.GetString();
                            break;
                        case "detectedName":
                            detectedName = reader.GetString();
                            break;
                        case "iconPath":
                            iconPath = reader.GetString();
                            break;
                        case "uniqueKey":
                            uniqueKey = reader.GetString();
                            break;
                        case "connectionState":
                            // Only the JSON tokens true and false are accepted; 0 or 1 throws.
                            connectionState = reader.GetBoolean();
                            break;
                        case "powerState":
                            powerState = reader.GetInt32();
                            break;
                        case "mbrActivityIndex":
                            mbrActivityIndex = reader.GetInt32();
                            break;
                        case "launcherFocusedIconPath":
                            launcherFocusedIconPath = reader.GetString();
                            break;
                        case "launcherUnfocusedIconPath":
                            launcherUnfocusedIconPath = reader.GetString();
                            break;
                        case "settingMethod":
                            settingMethod = reader.GetInt32();
                            break;
                    }
                }
            }

            // Arguments follow the constructor's order, in which settingMethod comes before the
            // two launcher icon paths.
            SourceItem ret = new SourceItem(sourceType, editName, detectedName, iconPath, uniqueKey, connectionState, powerState, mbrActivityIndex, settingMethod, launcherFocusedIconPath, launcherUnfocusedIconPath);

            return ret;
        }

        /// <summary>
        /// A function for serializing a SourceItem class.
        /// </summary>
        /// <param name="writer">instance of Utf8JsonWriter</param>
        /// <param name="sourceItem">instance of SourceItem class</param>
        /// <param name="options">instance of JsonSerializerOptions</param>
        public override void Write(Utf8JsonWriter writer, SourceItem sourceItem, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // These names are the ones Read switches on, so the output reads back through this
            // converter.
            writer.WriteNumber("sourceType", sourceItem.sourceType);
            // A null string property is written as a JSON null, which Read turns back into null.
            writer.WriteString("editName", sourceItem.editName);
            writer.WriteString("detectedName", sourceItem.detectedName);
            writer.WriteString("iconPath", sourceItem.iconPath);
            writer.WriteString("uniqueKey", sourceItem.uniqueKey);
            writer.WriteBoolean("connectionState", sourceItem.connectionState);
            writer.WriteNumber("powerState", sourceItem.powerState);
            writer.WriteNumber("mbrActivityIndex", sourceItem.mbrActivityIndex);
            // settingMethod is written ahead of the launcher paths; Read accepts properties in any
            // order.
            writer.WriteNumber("settingMethod", sourceItem.settingMethod);
            writer.WriteString("launcherFocusedIconPath", sourceItem.launcherFocusedIconPath);
            writer.WriteString("launcherUnfocusedIconPath", sourceItem.launcherUnfocusedIconPath);

            writer.WriteEndObject();
        }
    }
}
