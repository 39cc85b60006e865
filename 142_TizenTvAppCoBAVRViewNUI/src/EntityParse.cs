/*
 * Converts an element's UI JSON string into a UIData object through the ref parameter, with
 * Newtonsoft.Json doing the property mapping. It returns false and logs when the element or its
 * JSON is null, when the JSON is a Config entry, when parsing throws, or when the result is null.
 */
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class EntityParse
    {
        /// <summary>
        /// Parse Element UI Json file
        /// </summary>
        /// <param name="element">The Element</param>
        /// <param name="data">The parsed UI data</param>
        /// <returns>true or false</returns>
        public static bool ParseElment(Element element, ref UIData data)
        {
            if (element == null || element.UIJson == null)
            {
                CommLogger.Error($"Null uijson for {element}");
                return false;
            }
            // This is a plain substring test, so it only catches the exact spacing "type":
            // "Config" with one space after the colon.
            if (element.UIJson.Contains(@"""type"": ""Config"""))
            {
                CommLogger.Error(element.ElementID + " uijson have nothing!!");
                return false;
            }

            try
            {
                var jsonObj = JObject.Parse(element.UIJson);
                if (jsonObj != null)
                {
                    // On every early false return, data keeps whatever value the caller passed in.
                    data = jsonObj.ToObject<UIData>();
                }
                else
                {
                    CommLogger.Debug("NULL Json Object");
                    return false;
                }
            }
            catch (System.Exception e)
            {
                CommLogger.Error(e.Message ?? "");
                return false;
            }

            if (data == null)
            {
                CommLogger.Debug("NULL Json Object");
                return false;
            }

            return true;
        }
    }
}
