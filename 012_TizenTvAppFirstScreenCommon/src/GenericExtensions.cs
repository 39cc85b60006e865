/*
 * Two small collection helpers: a dictionary lookup that falls back to a given value, and a
 * first-match search over a linked list that returns the node itself rather than its value.
 */
using System;
using System.Collections.Generic;

namespace Tizen.Tv.App.FirstScreen.Common
{
    public static class GenericExtensions
    {
        public static V GetOrDefault<K, V>(this Dictionary<K, V> dictionary, K key, V defaultValue = default(V))
        {
            V val;
            // A null key returns the fallback without a lookup, since TryGetValue throws on a null
            // key.
            if (key != null && dictionary.TryGetValue(key, out val)) return val;
            return defaultValue;
        }

        public static LinkedListNode<T> Find<T>(this LinkedList<T> list, Predicate<T> predicate)
        {
            for (LinkedListNode<T> node = list.First; node != null; node = node.Next)
            {
                if (predicate(node.Value)) return node;
            }
            return null;
        }
    }
}
