// Stand-in for the Tizen platform's application preference store (Tizen.Applications.Preference):
// the running app's key/value pairs, kept in its data folder (preference.json) so they last
// from one run to the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Tizen.Applications
{
    public static class Preference
    {
        private static string FilePath => Path.Combine(ApplicationRegistry.AppRoot(ApplicationRegistry.CurrentApplicationId), "data", "preference.json");

        private static Dictionary<string, JsonElement> Load()
        {
            if (!File.Exists(FilePath))
            {
                return new Dictionary<string, JsonElement>();
            }
            return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JsonElement>();
        }

        private static void Save(Dictionary<string, JsonElement> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static bool Contains(string key) => Load().ContainsKey(key);

        public static void Set(string key, object value)
        {
            var values = Load();
            values[key] = JsonSerializer.SerializeToElement(value);
            Save(values);
        }

        /// <summary>
        /// The value stored under the key; KeyNotFoundException when there is none.
        /// </summary>
        public static T Get<T>(string key)
        {
            if (!Load().TryGetValue(key, out JsonElement value))
            {
                throw new KeyNotFoundException("No preference: " + key);
            }
            return value.Deserialize<T>();
        }

        public static void Remove(string key)
        {
            var values = Load();
            if (!values.Remove(key))
            {
                throw new KeyNotFoundException("No preference: " + key);
            }
            Save(values);
        }

        public static void RemoveAll() => Save(new Dictionary<string, JsonElement>());

        public static IEnumerable<string> Keys => Load().Keys;
    }
}
