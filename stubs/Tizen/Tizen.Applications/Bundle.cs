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
        /// A bundle over a native one: a copy of the bundle whose SafeBundleHandle it is (or whose
        /// handle value native code handed back, e.g. a callback's parameters), else empty.
        /// </summary>
        public Bundle(SafeBundleHandle handle)
        {
            Bundle owner = handle?.Owner;
            if (owner == null && handle != null && !handle.IsInvalid)
            {
                lock (Handed)
                {
                    Handed.TryGetValue(handle.DangerousGetHandle(), out owner);
                }
            }
            if (owner != null)
            {
                foreach (var item in owner._items)
                {
                    _items.Add(item.Key, item.Value);
                }
            }
        }

        // The bundles whose handle was taken, by handle value (a number per bundle).
        private static readonly Dictionary<IntPtr, Bundle> Handed = new Dictionary<IntPtr, Bundle>();
        private IntPtr handle;

        public SafeBundleHandle SafeBundleHandle
        {
            get
            {
                lock (Handed)
                {
                    if (handle == IntPtr.Zero)
                    {
                        handle = new IntPtr(Handed.Count + 1);
                        Handed[handle] = this;
                    }
                }
                return new SafeBundleHandle(handle, false) { Owner = this };
            }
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

        /// <summary>
        /// Adds a byte array item; a key that is already there throws ArgumentException.
        /// </summary>
        public void AddItem(string key, byte[] value)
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

        public bool TryGetItem(string key, out byte[] value)
        {
            value = _items.TryGetValue(key, out object item) ? item as byte[] : null;
            return value != null;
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

        /// <summary>
        /// The item under key as T; ArgumentException if there is none, InvalidCastException if it
        /// is not a T.
        /// </summary>
        public T GetItem<T>(string key)
        {
            return (T)GetItem(key);
        }

        public bool RemoveItem(string key) => _items.Remove(key);

        // Marks a byte array item in the encoded form (its base64 follows).
        private const string BytesMark = "\u0001bytes:";

        /// <summary>
        /// The items as one string (base64 of their JSON) that Decode turns back into a bundle.
        /// </summary>
        public string Encode()
        {
            var items = new Dictionary<string, string>();
            foreach (var item in _items)
            {
                items[item.Key] = item.Value is byte[] bytes ? BytesMark + Convert.ToBase64String(bytes) : item.Value?.ToString();
            }
            return Convert.ToBase64String(System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(items));
        }

        public static Bundle Decode(string bundleRaw)
        {
            var bundle = new Bundle();
            try
            {
                var items = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(Convert.FromBase64String(bundleRaw));
                foreach (var item in items)
                {
                    bundle._items[item.Key] = item.Value?.StartsWith(BytesMark, StringComparison.Ordinal) == true ? Convert.FromBase64String(item.Value.Substring(BytesMark.Length)) : item.Value;
                }
            }
            catch (Exception e) when (e is FormatException || e is System.Text.Json.JsonException)
            {
                throw new ArgumentException("Invalid bundle raw", nameof(bundleRaw));
            }
            return bundle;
        }

        public void Dispose()
        {
        }
    }
}
