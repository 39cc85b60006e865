/*
 * Turns a parsed System.Text.Json element into the library's own token tree, and re-reads a
 * string's bytes under a second encoding. Build recurses: arrays become JArray and objects become
 * JObject, with each child built by the same call. Every other value kind becomes a plain JToken
 * with a Type and a boxed Value. The Parse and ReadFrom methods call Build while their
 * JsonDocument is still open, because the elements cannot be read after it is disposed.
 */
using System;
using System.Text.Json;
using System.Text;

namespace Tizen.TV.Service.IoT.Client.Json
{
    /// <summary>
    /// Json token type
    /// </summary>
    internal enum JTokenType
    {
        None,
        Object,
        Array,
        Constructor,
        Property,
        Comment,
        Integer,
        Float,
        String,
        Boolean,
        Null,
        Undefined,
        Date,
        Raw,
        Bytes,
        Guid,
        Uri,
        TimeSpan
    }

    /// <summary>
    /// A generic Util class
    /// </summary>
	internal class Util
	{
        /// <summary>
        /// Builds a JToken tree from a JsonElement
        /// </summary>
        /// <param name="rootElement"></param>
        /// <returns></returns>
        public static JToken Build(System.Text.Json.JsonElement rootElement)
        {
            if(rootElement.ValueKind == JsonValueKind.Array)
            {
                var array  = new JArray();
                foreach (JsonElement element in rootElement.EnumerateArray())
                {
                    array.Add(Build(element));
                }
                return array;
            }
            else if(rootElement.ValueKind == JsonValueKind.Object)
            {
                var jobject = new JObject();
                foreach (System.Text.Json.JsonProperty property in rootElement.EnumerateObject())
                {
                    // Goes through the indexer setter, which calls JObject.Add, so a repeated
                    // property name overwrites the earlier one: {"a":1,"a":2} leaves a single "a"
                    // holding 2.
                    jobject[property.Name] =  Build(property.Value);
                }
                return jobject;
            }

            var b = new JToken();
            switch(rootElement.ValueKind)
            {
                case JsonValueKind.Number:
                    // Every number is stored as a double under Float, integers included: 7 becomes
                    // 7.0 boxed as double, so callers must unbox Value as double, not as int or
                    // long.
                    b.Type = JTokenType.Float;
                    b.Value = rootElement.GetDouble();
                    break;
                case JsonValueKind.False:
                    b.Type = JTokenType.Boolean;
                    b.Value = false;
                    break;
                case JsonValueKind.True:
                    b.Type = JTokenType.Boolean;
                    b.Value = true;
                    break;
                case JsonValueKind.String:
                    b.Type = JTokenType.String;
                    b.Value = rootElement.GetString();
                    break;
                // Null, and any other kind not matched above, becomes a Null token with a null
                // Value.
                default:
                    b.Type = JTokenType.Null;
                    b.Value = null;
                    break;
            }
            return b;        
        }

        /// <summary>
        /// Encodes the string with one encoding and decodes it with another
        /// </summary>
        /// <param name="str"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns>string</returns>
        public static string EncodeTransfer(string str, Encoding from, Encoding to)
        {
            // If either encoding throws, the stack trace is logged and the input string comes back
            // unchanged; a null str also lands here and returns null.
            try {
                byte[] bytes = from.GetBytes(str);
                return to.GetString(bytes);
            } catch(Exception e) {
                Log.Error(Constant.tag , e.StackTrace);
            }
            return str;
        }
    }
}
