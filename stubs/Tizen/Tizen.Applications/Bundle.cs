// Stand-in for the Tizen platform's key/value bundle (Tizen.Applications.Bundle): keeps its items
// in a dictionary.
using System;
using System.Collections.Generic;

namespace Tizen.Applications
{
    public class Bundle : IDisposable
    {
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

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

        public bool RemoveItem(string key) => _items.Remove(key);

        public void Dispose()
        {
        }
    }
}
