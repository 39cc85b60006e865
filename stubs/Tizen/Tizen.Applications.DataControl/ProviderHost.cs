// Stand-in for the Tizen platform's data control channel (the framework between consumer apps and
// the providers): the providers running in this process by data id, the consumers' map requests
// (MapGet, MapAdd, MapRemove, MapSet, MapBulkAdd) handed to them, and their data changes
// (DataChanged). In a run, the input line "datacontrol DATAID get|add|remove|set KEY [VALUE...]"
// sends a request and prints the answer.
using System;
using System.Collections.Generic;

namespace Tizen.Applications.DataControl
{
    public static class ProviderHost
    {
        private static readonly Dictionary<string, Provider> s_providers = new Dictionary<string, Provider>();

        /// <summary>
        /// A provider's data change: the provider's data id, the change and its data.
        /// </summary>
        public static event Action<string, ChangeType, Bundle> DataChanged;

        internal static void Register(Provider provider)
        {
            lock (s_providers)
            {
                s_providers[provider.DataID] = provider;
            }
            MainLoop.AddCommand("datacontrol", RunCommand);
        }

        internal static void Unregister(Provider provider)
        {
            lock (s_providers)
            {
                if (s_providers.TryGetValue(provider.DataID, out Provider running) && running == provider)
                {
                    s_providers.Remove(provider.DataID);
                }
            }
        }

        internal static void RaiseDataChanged(Provider provider, ChangeType type, Bundle data)
        {
            DataChanged?.Invoke(provider.DataID, type, data);
        }

        /// <summary>
        /// The running provider with this data id; a request to none fails as on the platform.
        /// </summary>
        public static Provider Find(string dataId)
        {
            lock (s_providers)
            {
                if (dataId != null && s_providers.TryGetValue(dataId, out Provider provider))
                {
                    return provider;
                }
            }
            throw new InvalidOperationException("No provider runs for data id " + dataId);
        }

        public static IList<string> RunningDataIds
        {
            get
            {
                lock (s_providers)
                {
                    return new List<string>(s_providers.Keys);
                }
            }
        }

        public static MapGetResult MapGet(string dataId, string key) => Find(dataId).RequestMapGet(key);

        public static MapAddResult MapAdd(string dataId, string key, string value) => Find(dataId).RequestMapAdd(key, value);

        public static MapRemoveResult MapRemove(string dataId, string key, string value) => Find(dataId).RequestMapRemove(key, value);

        public static MapSetResult MapSet(string dataId, string key, string oldValue, string newValue) => Find(dataId).RequestMapSet(key, oldValue, newValue);

        public static MapBulkAddResult MapBulkAdd(string dataId, BulkData data) => Find(dataId).RequestMapBulkAdd(data);

        private static void RunCommand(string[] words)
        {
            if (words.Length < 3)
            {
                Console.WriteLine("datacontrol: DATAID get|add|remove|set KEY [VALUE...]; running: " + string.Join(", ", RunningDataIds));
                return;
            }
            string dataId = words[0];
            string key = words[2];
            string value = words.Length > 3 ? words[3] : null;
            try
            {
                switch (words[1])
                {
                    case "get":
                        MapGetResult get = MapGet(dataId, key);
                        Console.WriteLine("datacontrol {0} get {1}: {2} [{3}]", dataId, key, get?.Result, string.Join(", ", get?.ValueList ?? new string[0]));
                        break;
                    case "add":
                        Console.WriteLine("datacontrol {0} add {1} {2}: {3}", dataId, key, value, MapAdd(dataId, key, value)?.Result);
                        break;
                    case "remove":
                        Console.WriteLine("datacontrol {0} remove {1} {2}: {3}", dataId, key, value, MapRemove(dataId, key, value)?.Result);
                        break;
                    case "set":
                        string newValue = words.Length > 4 ? words[4] : value;
                        Console.WriteLine("datacontrol {0} set {1} {2}: {3}", dataId, key, newValue, MapSet(dataId, key, value, newValue)?.Result);
                        break;
                    default:
                        Console.WriteLine("datacontrol: unknown request " + words[1]);
                        break;
                }
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("datacontrol: " + e.Message);
            }
        }
    }
}
