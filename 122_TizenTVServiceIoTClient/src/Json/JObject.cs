using System;
using System.Text;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Encodings.Web;

namespace Tizen.TV.Service.IoT.Client.Json
{
    /// <summary>
    /// JSON Object class 
    ///  useful for building complex Json object
    /// Subset of Newton Soft Object class.
    /// For ease of use in parser and handling complex Json Object like list
    /// </summary>
    internal class JObject : JToken
    {
        /// <summary>
        /// Members key and value map list
        /// </summary>
        /// <typeparam name="string"></typeparam>
        /// <typeparam name="JToken"></typeparam>
        Dictionary<string, JToken> members = new Dictionary<string, JToken>();


        /// <summary>
        /// Properties 
        /// </summary>
        /// <typeparam name="string"></typeparam>
        /// <typeparam name="JProperty"></typeparam>
        Dictionary<string, JProperty> propertyMap = new Dictionary<string, JProperty>();

        /// <summary>
        /// Constructor
        /// </summary>
        public JObject () {
            // members and propertyMap must always hold the same keys. Add and RemoveAll keep them
            // in step.
            Type = JTokenType.Object;
        }

        /// <summary>
        /// Parses josn String and returns JObject if success
        /// THrows expection if any error in parsing
        /// </summary>
        /// <param name="json">Must be in Object json type</param>
        /// <returns> JObject</returns>
        public static JObject Parse(string json) 
        {
            var options = new JsonDocumentOptions {AllowTrailingCommas = true};
            JObject obj = null;
            // A True/False rewrite like JToken.ReadFrom's is applied here, outside string literals.
            using (JsonDocument doc = JsonDocument.Parse(LowerBooleans(json) , options))
            {
                // An array or scalar root throws here instead of returning null.
                if(doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new JsonException("Json isn't Object type of formate !!");
                }

                obj = Json.Util.Build(doc.RootElement) as JObject;
            }
            return obj;
        }

        internal static string LowerBooleans(string json)
        {
            StringBuilder sb = new StringBuilder(json.Length);
            bool inString = false;
            for (int i = 0; i < json.Length; i++) {
                char c = json[i];
                if (inString) {
                    if (c == '\\' && i + 1 < json.Length) { sb.Append(c).Append(json[++i]); continue; }
                    if (c == '"') inString = false;
                } else if (c == '"') {
                    inString = true;
                } else if ((c == 'T' && String.CompareOrdinal(json, i + 1, "rue", 0, 3) == 0) ||
                           (c == 'F' && String.CompareOrdinal(json, i + 1, "alse", 0, 4) == 0)) {
                    c = Char.ToLowerInvariant(c);
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Escapes a key or string value for ToString, as JArray.ToString does for its strings.
        /// </summary>
        internal static string Escape(string s)
        {
            return JsonEncodedText.Encode(s, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).ToString();
        }

        /// <summary>
        /// Adds new JProperty string=jToken
        /// </summary>
        /// <param name="key">name</param>
        /// <param name="value">JToken value</param>
        /// <returns></returns>
        public void Add(string key, JToken value)
        {
            if(members.ContainsKey(key)) {
                // A null value is stored as a Null token, so members never holds a null reference.
                if (value == null) value = new JToken(JTokenType.Null, null);
                members[key] = value;
                // The existing JProperty is updated in place, so lists returned earlier by
                // Properties() see the new value.
                propertyMap[key].Value = value;
            } else {
                if (value == null) value = new JToken(JTokenType.Null , null);
                members.Add(key, value);
                propertyMap.Add(key , new JProperty(key , value));
            }
        }

        public void RemoveAll()
        {
            members.Clear();
            propertyMap.Clear();
        }
    
        /// <summary>
        /// Overloaded [] operator
        /// </summary>
        /// <param name="key"></param>
        /// <returns> JToken </returns>
        public override JToken this[string key]
        {
           get{
               // A missing key returns null without throwing. A present key holding JSON null
               // returns a Null token, which IsNull also treats as null.
               if(members.ContainsKey(key)) {
                   return members[key];
               }
               return null;
           }
           set {
               // Assignment overwrites an existing key; it never duplicates it.
               Add(key, value);
           }
        }

        /// <summary>
        /// Overloaded [] set operator
        /// </summary>
        /// <param name="index"></param>
        /// <returns> JToken </returns>

       public override JToken this[int index]
       {
           get{
               // Always throws: objects are accessed only by key.
               throw new JsonException("JObject Don't have index-value format of data , please use key !");
           }
       }

       /// <summary>
       /// Accepts any class object and returns JObject 
       /// admissible only for simple class object.
       /// If there is complex hierarchy, This may not work.
       /// </summary>
       /// <param name="obj"> Any object of class </param>
       /// <returns> JObject </returns>
       public static JObject FromObject(object obj)
       {
           var options = new JsonSerializerOptions() { WriteIndented = true };
           // Serialization goes through text and is parsed back, so numbers come out as Float
           // tokens and the root must serialize to an object.
           String json = System.Text.Json.JsonSerializer.Serialize<object>(obj,options);
           return Parse(json);
       }

       /// <summary>
       /// Alias to [] operator
       /// </summary>
       /// <param name="key"></param>
       /// <returns></returns> returns JToken
       public JToken GetValue(String key)
       {
           if(members.ContainsKey(key)) {
               return members[key];
           }
           return null;
       }

       /// <summary>
       /// Try to get Value 
       /// </summary>
       /// <param name="key"></param> key name
       /// <param name="token"></param> output token
       /// <returns></returns> true/false
       public bool TryGetValue(String key, out JToken token)
       {
           if(members.ContainsKey(key)) {
               token = members[key];
               return true;
           } else {
               token = null;
               return false;
           }
       }

       /// <summary>
       /// Deserialize to any type T
       /// </summary>
       /// <typeparam name="T"></typeparam> Any arbitrary type
       /// <returns> Returns T type from Json</returns>
       public T ToObject<T>()
       {
           var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = true };
           // Round-trips through ToString, so property names are matched case-insensitively.
           T member = System.Text.Json.JsonSerializer.Deserialize<T>(ToString(),options);
           return member;
       }

       /// <summary>
       /// gets list of JProperty
       /// </summary>
       /// <returns> list of JProperty</returns>
       public List<JProperty> Properties()
       {
           // Returns a copy. Adding or removing keys later does not change the returned list.
           return new List<JProperty>(propertyMap.Values);
       }

        /// <summary>
        /// ToString of Json class 
        /// </summary>
        /// <returns></returns>
       public override string ToString() 
       {
            try {
                StringBuilder builder=new StringBuilder();
                builder.Append("{");

                foreach (KeyValuePair<string, JToken> kvp in members)
                {
                    // Nested objects and arrays produce their own brackets and quotes. Only string
                    // scalars get quotes around them here.
                    string key = Escape(kvp.Key);
                    if (kvp.Value is JObject) {
                        builder.Append("\"" + key + "\":" + kvp.Value.ToString() + ",");
                    } else if (kvp.Value is JArray){
                        builder.Append ("\"" + key + "\":" + kvp.Value.ToString() + ",");
                    } else {
                        if (kvp.Value.Type == JTokenType.String) {
                            builder.Append("\"" + key + "\":\"" + Escape((string)kvp.Value.Value ?? String.Empty) + "\",");
                        } else {
                            builder.Append("\"" + key + "\":" + kvp.Value.ToString() + ",");
                        }
                    }
                }
                builder.Append("}");

                string result = builder.ToString();
                // Drops the last comma, which is the one after the final member. For example,
                // {"a":1,} becomes {"a":1}. An empty object has no comma and stays {}.
                int ch = result.LastIndexOf(",");
                Log.Error(Constant.tag , String.Format("index[{0}], result_len[{1}] , result[{2}]" , ch , result.Length , result));
                if(ch > -1  && ch < result.Length){
                    result = result.Remove(ch , 1);
                }
                return result;
            } catch(Exception e) {
                Log.Error(Constant.tag , e.Message);
                // Any failure gives an empty string instead of throwing.
                return String.Empty;
            }

        }


        /// <summary>
        /// convert JObject to JArray
        /// </summary>
        /// <param name="value"></param>
        public static explicit operator JArray(JObject value)
        {
            Log.Error(Constant.tag , "JObject explicit");
            var j = new JArray();
            // Wraps the object as the single element of a new array.
            j.Add(value);
            return j;
        }

    }
}
