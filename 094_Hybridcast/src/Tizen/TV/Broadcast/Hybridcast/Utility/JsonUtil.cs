/*
 * Treats a JSON object held in a string as a small key-value store. Each Write method builds a
 * one-property object and merges it into the caller's string through
 * SimpleObjectMergeWithNullHandling, replacing that string by ref. GetString and GetNumber read
 * one top-level key back. Every public method catches and logs exceptions, so failures show up
 * only as an unchanged string or a default return value.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text;

namespace Tizen.TV.Broadcast.Hybridcast.Utility
{
    internal class JsonUtil
    {
        /// <summary>
        /// Merges two JSON objects, with newContent winning except where its value is null and
        /// originalJson has that key. Given original {"a":1,"b":2} and new {"b":null,"c":3}, the
        /// result is {"a":1,"b":2,"c":3}; with new {"b":5}, it is {"a":1,"b":5}. Kept original keys
        /// come first, then new ones. Both roots must be objects, or EnumerateObject throws.
        /// </summary>
        private static string SimpleObjectMergeWithNullHandling(string originalJson, string newContent)
        {
            using var stream = new MemoryStream();
            using var document = JsonDocument.Parse(originalJson);

            using (var document2 = JsonDocument.Parse(newContent))
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                JsonElement root = document.RootElement;
                JsonElement root2 = document2.RootElement;

                writer.WriteStartObject();

                // 속성 병합
                foreach (var prop in root.EnumerateObject())
                {
                    // Keeps an original property when the new object lacks the key or holds null
                    // for it.
                    if (!root2.TryGetProperty(prop.Name, out var _) ||
                        root2.TryGetProperty(prop.Name, out var value2) && value2.ValueKind == JsonValueKind.Null)
                    {
                        prop.WriteTo(writer);
                    }
                }

                foreach (var prop2 in root2.EnumerateObject())
                {
                    // Writes every new property except a null that would overwrite an existing
                    // key; a null for a key the original lacks is still added. Together with the
                    // loop above, this writes each key once.
                    if (!(prop2.Value.ValueKind == JsonValueKind.Null && root.TryGetProperty(prop2.Name, out var _)))
                    {
                        prop2.WriteTo(writer);
                    }
                }

                writer.WriteEndObject();
            }

            // The writer was disposed when the using block closed, which flushes it before the
            // stream is read.
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        /// <summary>
        /// Sets key to value in inJson. A null value is written as JSON null, so it adds the key
        /// when absent but leaves an existing value untouched. inJson is replaced only after the
        /// merge succeeds, so on invalid JSON, including a null string, it keeps its old text.
        /// </summary>
        public static void WriteString(string key, string value, ref string inJson)
        {
            try
            {
                // An empty string becomes an empty object so the merge has something to parse; "{
                // }" with key "k" and value "v" gives {"k":"v"}.
                if (inJson == "")
                {
                    inJson = "{ }";
                }

                JsonWriterOptions options = new JsonWriterOptions
                {
                    Indented = true,
                    SkipValidation = false
                };
                MemoryStream memoryStream = new MemoryStream();

                Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

                writer.WriteStartObject();
                writer.WriteString(key, value);
                writer.WriteEndObject();
                writer.Flush();

                string json = Encoding.UTF8.GetString(memoryStream.ToArray());
                // The whole string is rewritten with indentation on each call, so the caller's
                // original formatting is not kept.
                inJson = SimpleObjectMergeWithNullHandling(inJson, json);
                writer.Dispose();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
            }
        }

        /// <summary>
        /// Same steps as WriteString, with the value written as a JSON number.
        /// </summary>
        public static void WriteInt(string key, int value, ref string inJson)
        {
            try
            {
                if (inJson == "")
                {
                    inJson = "{ }";
                }

                JsonWriterOptions options = new JsonWriterOptions
                {
                    Indented = true,
                    SkipValidation = false
                };
                MemoryStream memoryStream = new MemoryStream();

                Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

                writer.WriteStartObject();
                writer.WriteNumber(key, value);
                writer.WriteEndObject();
                writer.Flush();

                string json = Encoding.UTF8.GetString(memoryStream.ToArray());
                inJson = SimpleObjectMergeWithNullHandling(inJson, json);
                writer.Dispose();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
            }
        }
        /// <summary>
        /// This overload stores values above int.MaxValue as plain JSON numbers.
        /// </summary>
        public static void WriteInt(string key, ulong value, ref string inJson)
        {
            try
            {
                if (inJson == "")
                {
                    inJson = "{ }";
                }

                JsonWriterOptions options = new JsonWriterOptions
                {
                    Indented = true,
                    SkipValidation = false
                };
                MemoryStream memoryStream = new MemoryStream();

                Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

                writer.WriteStartObject();
                writer.WriteNumber(key, value);
                writer.WriteEndObject();
                writer.Flush();

                string json = Encoding.UTF8.GetString(memoryStream.ToArray());
                inJson = SimpleObjectMergeWithNullHandling(inJson, json);
                writer.Dispose();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
            }
        }
        /// <summary>
        /// Same steps as WriteString, with a JSON true or false value.
        /// </summary>
        public static void WriteBool(string key, bool value, ref string inJson)
        {
            try
            {
                if (inJson == "")
                {
                    inJson = "{ }";
                }

                JsonWriterOptions options = new JsonWriterOptions
                {
                    Indented = true,
                    SkipValidation = false
                };
                MemoryStream memoryStream = new MemoryStream();

                Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

                writer.WriteStartObject();
                writer.WriteBoolean(key, value);
                writer.WriteEndObject();
                writer.Flush();

                string json = Encoding.UTF8.GetString(memoryStream.ToArray());
                inJson = SimpleObjectMergeWithNullHandling(inJson, json);
                writer.Dispose();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
            }
        }

        /// <summary>
        /// Returns the string at a top-level key. A missing key, invalid JSON or a non-string value
        /// all give "", so none of these can be told apart from a stored empty string; a JSON null
        /// gives null.
        /// </summary>
        public static string GetString(string key, string inJson)
        {
            try
            {
                using var document = JsonDocument.Parse(inJson);
                if (document.RootElement.TryGetProperty(key, out var value))
                {
                    var ret = value.GetString();
                    Logger.Error($"key : {key}, value :{ret}");
                    return ret;
                }

            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
            }

            return "";
        }

        /// <summary>
        /// Returns the int at a top-level key, or -1 when the key is missing, the JSON is invalid
        /// or the value is not a whole number that fits an int, such as 1.5; a stored -1 looks the
        /// same as a failure.
        /// </summary>
        public static int GetNumber(string key, string inJson)
        {
            try
            {
                using var document = JsonDocument.Parse(inJson);
                if (document.RootElement.TryGetProperty(key, out var value))
                {
                    // GetInt32 also throws for non-numbers, so a string value "5" gives -1.
                    var ret = value.GetInt32();
                    Logger.Error($"key : {key}, value :{ret}");
                    return ret;
                }

            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
            }

            return -1;
        }
    }
}
