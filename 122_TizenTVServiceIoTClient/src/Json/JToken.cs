using System;
using System.Text.Json;

namespace Tizen.TV.Service.IoT.Client.Json
{
    /// <summary>
    /// A lightweight wrapper to hold generic Json strings
    /// </summary>
    internal class JToken
    {
        /// <summary>
        /// JSON Property
        /// </summary>
        public JTokenType Type { get; set; }

        /// <summary>
        /// JSON property value
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Constructor for Json token
        /// </summary>
        public  JToken()
        {
        }

        /// <summary>
        /// Constructs JToken based on provided JTokenType and Value
        /// </summary>
        /// <param name="t"></param>
        /// <param name="v"></param>
        public JToken(JTokenType t , object v)
        {
            Type = t;
            Value = v;
        }

        /// <summary>
        /// overloaded [] operator
        /// </summary>
        /// <param name="key"></param>
        public virtual JToken this[string key]
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// overloaded [] operator
        /// </summary>
        /// <param name="index"></param>
        /// <returns>null</returns>
        public virtual JToken this[int index]
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// load the json from reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns> JToken , if it fails it's JsonException</returns>
        public static JToken ReadFrom(JsonTextReader reader)
        {
            try
            {
                // The whole stream is read into memory before parsing.
                string res = reader.Reader.ReadToEnd();
                var options = new JsonDocumentOptions {AllowTrailingCommas = true};
                // Capitalized True and False are rewritten to JSON literals before parsing, outside
                // string values.
                using (JsonDocument doc = JsonDocument.Parse(JObject.LowerBooleans(@res), options))
                {
                    // A root that is not an object yields null, because of the "as" cast.
                    return Json.Util.Build(doc.RootElement) as JObject;
                }
            }
            catch(Exception e)
            {
                // Every parse or read failure is rethrown as the library's JsonException. Only the
                // message is kept.
                throw new JsonException(e.Message);
            }
        }
        
        /// <summary>
        /// sets JToken of type Float
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator JToken(float value)
        {
            // Both float and double are stored as Float tokens. Their boxed values keep their own
            // CLR type.
            JToken j = new JToken(JTokenType.Float , value);
            return j;
        }
        
        /// <summary>
        /// sets JToken of type Float
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator JToken(double value)
        {
            JToken j = new JToken(JTokenType.Float , value);
            return j;
        }

        /// <summary>
        /// sets JToken of type string
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator JToken(string value)
        {
            JToken j = new JToken(JTokenType.String , value);
            return j;
        }

        /// <summary>
        /// sets JToken of type Integer
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator JToken(long value)
        {
            // int and long both become Integer tokens. Util.Build, by contrast, stores every
            // parsed number as a double Float.
            JToken j = new JToken(JTokenType.Integer , value);
            return j;
        }

        /// <summary>
        /// sets JToken of type boolean
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator JToken(bool value)
        {
            JToken j = new JToken(JTokenType.Boolean , value);
            return j;
        }

        /// <summary>
        /// sets JToken of type Interger
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator JToken(int value)
        {
            JToken j = new JToken(JTokenType.Integer , value);
            return j;
        }

        
        /// <summary>
        /// Converts a boolean token to bool
        /// </summary>
        /// <param name="value"></param>
        public static explicit operator bool (JToken value)
        {
            // A Float or String token throws instead of being converted.
            if(value.Type != JTokenType.Boolean)
            {
                throw new JsonException("Type is Not bool !");
            }
            return (bool)value.Value;
        }

        /// <summary>
        /// Value as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // ToString gives the bare value text: strings come without surrounding quotes, so
            // containers add the quotes themselves.
            if (Type == JTokenType.Null) {
                return "null";
            } else if (Type == JTokenType.Boolean) {
                return (bool)Value ? "true":"false";
            } else if (Type == JTokenType.String) {
                // Only double quotes are escaped. For example, a"b becomes a\"b.
                return ((string)Value).Replace("\"" , "\\\"");
            } else {
                return Value.ToString();
            }
        }


        /// <summary>
        /// Helper function to check value is null or not
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool IsNull(JToken t)
        {
            // Treats both a missing token (null reference) and an explicit JSON null as null.
            return ( t == null || t.Type == JTokenType.Null) ;
        }
    }
}
