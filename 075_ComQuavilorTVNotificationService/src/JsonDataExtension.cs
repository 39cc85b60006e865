using LitJson;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// The JsonData calls the service makes that LitJson names otherwise: reading a member by name
    /// and adding a named member.
    /// </summary>
    internal static class JsonDataExtension
    {
        /// <summary>
        /// The member's value; callers check ContainsKey first.
        /// </summary>
        public static JsonData GetValue(this JsonData jsData, string fieldName)
        {
            return jsData[fieldName];
        }

        /// <summary>
        /// Sets the member (a null value is stored as null), making the data an object.
        /// </summary>
        public static void Add(this JsonData jsData, string key, string value)
        {
            jsData[key] = value;
        }
    }
}
