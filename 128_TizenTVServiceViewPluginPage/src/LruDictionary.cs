/*
 * Holds values by key up to a fixed count, keeping a linked list of keys ordered from least to
 * most recently used beside the dictionary of values. Get and Set move a key to the newest end,
 * RemoveOldest evicts the front key and raises DestroyValue so the owner can release its value,
 * and Clear raises it for every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class LruDictionary<K, V>
    {
        public delegate void DestroyValueDelegate(K key, V value);
        public event DestroyValueDelegate DestroyValue;

        private int maxCount;
        private Dictionary<K, V> values = new Dictionary<K, V>();
        /// <summary>
        /// Front is the least recently used key, back the most recent.
        /// </summary>
        private LinkedList<K> keys = new LinkedList<K>();

        public LruDictionary(int maxCount)
        {
            this.maxCount = maxCount;
        }

        public V Get(K key)
        {
            if (values.ContainsKey(key))
            {
                keys.Remove(key);
                keys.AddLast(key);
            }
            return values.GetOrDefault(key);
        }

        public void Set(K key, V value)
        {
            if (values.ContainsKey(key))
            {
                keys.Remove(key);
                keys.AddLast(key);
            }
            else
            {
                keys.AddLast(key);
                values.Add(key, value);
            }

            // The check runs after the key is added, so room has to be made with RemoveOldest
            // before a key past maxCount is set.
            if (keys.Count > this.maxCount)
            {
                throw new Exception($"Count of keys can not be beyond max count!\n {GetErrorInfo()}");
            }
        }

        public void RemoveOldest()
        {
            try
            {
                var oldestKey = keys.First.Value;
                var oldestValue = values[oldestKey];
                keys.RemoveFirst();
                values.Remove(oldestKey);
                DestroyValue?.Invoke(oldestKey, oldestValue);
            }
            catch (Exception e)
            {
                throw new Exception($"Can not find oldestKey in Values!\n {GetErrorInfo()}\n {e.GetType().Name}: {e.Message}");
            }
        }

        public V GetOldest()
        {
            // With no entries keys.First is null, so this throws NullReferenceException;
            // RemoveOldest instead wraps that failure in an Exception that lists the contents.
            var oldestKey = keys.First.Value;
            return values.GetOrDefault(oldestKey);
        }

        public void Clear()
        {
            foreach (var item in values)
            {
                DestroyValue?.Invoke(item.Key, item.Value);
            }
            keys.Clear();
            values.Clear();
        }

        private string GetErrorInfo()
        {
            var keysString = string.Join(" | ", keys.Select((k) => k.ToString()));
            var valuesString = string.Join(" | ", values.Keys.Select((vk) => vk.ToString()));
            return $"keys = [ {keysString} ]\n values : [ {valuesString} ]";
        }
    }
}
