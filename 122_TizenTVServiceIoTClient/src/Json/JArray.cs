using System;
using System.Text;
using System.Collections.Generic;
using System.Text.Json;
using System.Collections;

namespace Tizen.TV.Service.IoT.Client.Json
{
    /// <summary>
    /// A json array like map, It's a subset version of Newton Soft.Json.
    /// 
    /// In Newton Soft.Json, there separate classes for JArray, JObject and so on.
    /// We have used only JSonToken to handle all types of JSon which can be array or Object
    /// So JArray is subclass of JsonToken
    /// </summary>
	internal class JArray : JToken, ICollection<JToken>
	{
        /// <summary>
        /// List of child
        /// </summary>
        /// <typeparam name="JToken"></typeparam>
        List<JToken> childrens = new List<JToken>();


		/// <summary>
        /// Array constructor
		/// </summary>
		public JArray () {
            // Elements keep insertion order, and duplicates are allowed.
            Type = JTokenType.Array;
        }

		/// <summary>
		/// Parse string as JArray
		/// </summary>
		/// <param name="json"></param>
		/// <returns></returns>
        public static JArray Parse(String json)
        {
            var options = new JsonDocumentOptions {AllowTrailingCommas = true};
            JArray obj = null;

            using (JsonDocument doc = JsonDocument.Parse(JObject.LowerBooleans(json), options))
            {
                // A non-array root throws here.
                if(doc.RootElement.ValueKind != JsonValueKind.Array)
                {
                    throw new JsonException("Json isn't Array type of formate !!");
                }

                obj = Json.Util.Build(doc.RootElement) as JArray;
            }
            return obj;
        }

        /// <summary>
        /// Overloaded [] operator
        /// </summary>
        /// <param name="key"></param>
        /// <returns> Jtoken </returns>
        public override JToken this[string key]
        {
           get{
               // Always throws: arrays are accessed only by index.
               throw new JsonException("JArray Don't have key-value format of data , please use index !");
           }
        }


        /// <summary>
        /// Overloaded [] operator set
        /// </summary>
        /// <param name="index"></param> index of collection
        /// <returns> JToken </returns>
       public override JToken this[int index]
       {
           get{
               // An index at or past Count returns null. A negative index still throws from the
               // list.
               if(childrens.Count > index )
                   return childrens[index];
               else
                   return null;
           }
       }

        /// <summary>
        /// ICollection<T> Count
        /// </summary>
        /// <value></value>
        public int Count
        {
            get => childrens.Count;
        }

        /// <summary>
        /// ICollection<T> ReadOnly
        /// </summary>
        /// <value></value>
        public bool IsReadOnly
        {
            get => false; 
        }

        
        /// <summary>
        /// ICollection<T> method Add
        /// </summary>
        /// <param name="item"></param>
        public void Add(JToken item)
        {
            // A null item is stored as a Null token, so ToString never meets a null element.
            if(item == null) item = new JToken(JTokenType.Null , null);
            childrens.Add(item);
        }

        /// <summary>
        /// ICollection<T> method Clear
        /// </summary>
        public void Clear()
        {
            childrens.Clear();

        }

        /// <summary>
        /// ICollection<T> method Contains
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns> true/false
        public bool Contains(JToken item)
        {
            // Compares by reference, because JToken does not override Equals.
            return childrens.Contains(item);
        }

        /// <summary>
        /// ICollection<T> method CopyTo
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(JToken[] array, int arrayIndex)
        {
            childrens.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// ICollection<T> method GetEnumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator<JToken> GetEnumerator()
        {
            return childrens.GetEnumerator();
        }

        /// <summary>
        /// ICollection<T> method Remove
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns> true /false
        public bool Remove(JToken item)
        {
            return childrens.Remove(item);
        }

        /// <summary>
        /// IEnumerator GetEnumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return childrens.GetEnumerator();
        }

        /// <summary>
        /// Represent class in JSON string format
        /// </summary>
        /// <returns></returns> 
        public override String ToString()
        {
            var builder = new StringBuilder();
            builder.Append("[");
            foreach(var item in childrens)
            {
                if(item is JObject) {
                    builder.Append(item.ToString() + ",");
                } else if(item is JArray) {
                    builder.Append(item.ToString() + ",");
                } else {
                    if(item.Type == JTokenType.String) {
                        builder.Append("\"" + JObject.Escape((string)item.Value ?? String.Empty) + "\",");
                    } else {
                        builder.Append(item.ToString() + ",");
                    }
                }
            }
            builder.Append("]");

            string result = builder.ToString();
            int ch = result.LastIndexOf(",");
            // Removes the comma after the last element. An empty array stays [].
            if (ch > -1) result = result.Remove(ch , 1);
            
            return result;
        }

        /// <summary>
        /// Implicit type conversion for JObject to JSonObject
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator JArray(JObject value)
        {
            Log.Error(Constant.tag , "JArray implicit");
            var j = new JArray();
            // Produces a one-element array, not a conversion of the object's members.
            j.Add(value);
            return j;
        }
    }
}
