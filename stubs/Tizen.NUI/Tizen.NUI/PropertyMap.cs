// Stand-in for NUI's property map (Tizen.NUI.PropertyMap): values by int or string key, in the
// order added; Add and Insert set a key (Add returns the map for chaining).
using System.Collections.Generic;

namespace Tizen.NUI
{
    public class PropertyMap : BaseHandle
    {
        private readonly List<KeyValuePair<object, PropertyValue>> _entries = new List<KeyValuePair<object, PropertyValue>>();

        public PropertyMap()
        {
        }

        public uint Count() => (uint)_entries.Count;

        public PropertyMap Add(int key, PropertyValue value) { Set(key, value); return this; }

        public PropertyMap Add(string key, PropertyValue value) { Set(key, value); return this; }

        public void Insert(int key, PropertyValue value) => Set(key, value);

        public void Insert(string key, PropertyValue value) => Set(key, value);

        public PropertyValue Find(int key) => Get(key);

        public PropertyValue Find(string key) => Get(key);

        /// <summary>
        /// The value under the index key, else under the string key (null when neither is there).
        /// </summary>
        public PropertyValue Find(int indexKey, string stringKey) => Get(indexKey) ?? Get(stringKey);

        public bool Empty() => _entries.Count == 0;

        public PropertyValue this[int key] { get => Get(key); set => Set(key, value); }

        public PropertyValue this[string key] { get => Get(key); set => Set(key, value); }

        public bool Remove(int key) => _entries.RemoveAll(e => Equals(e.Key, key)) > 0;

        public bool Remove(string key) => _entries.RemoveAll(e => Equals(e.Key, key)) > 0;

        public void Clear() => _entries.Clear();

        public void Merge(PropertyMap from)
        {
            if (from == null) return;
            foreach (KeyValuePair<object, PropertyValue> e in from._entries)
            {
                Set(e.Key, e.Value);
            }
        }

        private PropertyValue Get(object key)
        {
            foreach (KeyValuePair<object, PropertyValue> e in _entries)
            {
                if (Equals(e.Key, key)) return e.Value;
            }
            return null;
        }

        private void Set(object key, PropertyValue value)
        {
            int i = _entries.FindIndex(e => Equals(e.Key, key));
            if (i >= 0) _entries[i] = new KeyValuePair<object, PropertyValue>(key, value);
            else _entries.Add(new KeyValuePair<object, PropertyValue>(key, value));
        }
    }
}
