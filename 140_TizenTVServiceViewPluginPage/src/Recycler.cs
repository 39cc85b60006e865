/*
 * Pools values under string keys for reuse, with a cap per key and a cap in total. Put stores a
 * value, or hands it to DestroyValue when a cap is reached. Obtain returns the newest value for a
 * key after calling ResetValue. Clear destroys all pooled values. totalCount counts the stored
 * values across all keys.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class Recycler<V> where V : class
    {
        public delegate void DestroyValueDelegate(String key, V value);
        public delegate void ResetValueDelegate(V value);

        private readonly int maxTotal;
        private readonly int maxByKey;

        public event DestroyValueDelegate DestroyValue;
        public event ResetValueDelegate ResetValue;

        private Dictionary<String, LinkedList<V>> recycled = new Dictionary<String, LinkedList<V>>();
        private int totalCount = 0;

        public Recycler(int maxTotal, int maxByKey)
        {
            this.maxTotal = maxTotal;
            this.maxByKey = maxByKey;
        }
        /// <summary>
        /// The per-key cap is checked before the total cap. With maxByKey 2 and two values already
        /// under a key, a third goes to DestroyValue and totalCount stays unchanged. The key's list
        /// is created even when the value is then destroyed.
        /// </summary>
        public void Put(String key, V value)
        {
            if (!recycled.ContainsKey(key))
            {
                recycled.Add(key, new LinkedList<V>());
            }

            LinkedList<V> linkedList = recycled[key];

            if (linkedList.Count + 1 > maxByKey)
            {
                DestroyValue?.Invoke(key, value);
            }
            else if (totalCount + 1 > maxTotal)
            {
                DestroyValue?.Invoke(key, value);
            }
            else
            {
                linkedList.AddLast(value);
                totalCount++;
            }
        }

        /// <summary>
        /// Returns null for an unknown or empty key; otherwise the last value added is the first
        /// one reused.
        /// </summary>
        public V Obtain(String key)
        {
            LinkedList<V> linkedList = recycled.GetOrDefault(key, null);
            if (linkedList == null || linkedList.Count == 0)
            {
                return null;
            }

            V value = linkedList.Last.Value;
            ResetValue?.Invoke(value);
            linkedList.RemoveLast();
            FSLogger.Debug(string.Format("totalCount : {0}", totalCount));
            totalCount--;

            return value;
        }

        public void Clear()
        {
            FSLogger.Debug(string.Format("totalCount : {0}", totalCount));
            foreach (var pair in recycled)
            {
                foreach (var value in pair.Value)
                {
                    DestroyValue?.Invoke(pair.Key, value);
                }
            }
            recycled.Clear();
            totalCount = 0;
        }
    }
}
