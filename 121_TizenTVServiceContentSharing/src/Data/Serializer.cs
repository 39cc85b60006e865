using Newtonsoft.Json;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// The JSON form of the data that travels between the resolver and the service; type names are
    /// kept so that an exception or a derived statement reads back as its own type.
    /// </summary>
    internal static class Serializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        public static string Serialize<T>(T value) => JsonConvert.SerializeObject(value, typeof(T), Settings);

        public static T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);
    }
}
