// Stand-in for the Tizen platform's key/value bundle (Tizen.Applications.Bundle): keeps its items
// in a dictionary.
using System;
using System.Collections.Generic;

namespace Tizen.Applications
{
    public class Bundle : IDisposable
    {
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        public Bundle()
        {
        }

        /// <summary>
        /// A bundle over a native one: the stand-in reads no native bundle, so it starts empty.
        /// </summary>
        public Bundle(SafeBundleHandle handle)
        {
        }

        public int Count => _items.Count;

        public IEnumerable<string> Keys => _items.Keys;

        /// <summary>
        /// Adds an item; a key that is already there throws ArgumentException, as on the platform.
        /// </summary>
        public void AddItem(string key, string value)
        {
            if (key == null || value == null)
            {
                throw new ArgumentNullException(key == null ? nameof(key) : nameof(value));
            }
            if (_items.ContainsKey(key))
            {
                throw new ArgumentException("Key already exists: " + key, nameof(key));
            }
            _items.Add(key, value);
        }

        public bool Contains(string key) => _items.ContainsKey(key);

        public bool TryGetItem(string key, out string value)
        {
            if (_items.TryGetValue(key, out object item) && item is string text)
            {
                value = text;
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// The item under key; ArgumentException if there is none.
        /// </summary>
        public object GetItem(string key)
        {
            if (key == null || !_items.TryGetValue(key, out object item))
            {
                throw new ArgumentException("Key does not exist: " + key, nameof(key));
            }
            return item;
        }

        public bool RemoveItem(string key) => _items.Remove(key);

        public void Dispose()
        {
        }
    }
}
