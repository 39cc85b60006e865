/*
 * Keeps table rows of type T in memory, keyed by each row's UID, with add, update, delete and
 * lookup helpers over one Dictionary. Add, update and delete first check whether the key exists
 * and log an error plus an exception when the check fails, but none of them throw: they carry on
 * writing or removing. The list variants just loop over the single-item methods. Filtered lookups
 * read a public property of T by name through reflection and compare its ToString text to the
 * requested value. Every lookup returns a fresh List, while the row objects themselves are shared
 * with the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// TableBase supplies the UID key. The new() constraint together with the base class makes T a
    /// reference type, so GetCache can return null.
    /// </summary>
    internal class ControlDBCache<T> where T : TableBase, new()
    {
        private static readonly ThreadLocal<Dictionary<int, T>> tlValue = new ThreadLocal<Dictionary<int, T>>(() =>
        {
            return new Dictionary<int, T>();
        });


        /// <summary>
        /// Holds one entry per UID, so a later write for the same UID replaces the earlier row.
        /// </summary>
        private Dictionary<int, T> cache = new Dictionary<int, T>();


        public ControlDBCache()
        {
            FSLogger.Debug("{0}", typeof(T).Name);
        }


        internal void AddCache(T cacheItem)
        {
            // A duplicate UID is only logged. The indexer assignment below still replaces the
            // existing row.
            if (cache.ContainsKey(cacheItem.UID) == true)
            {
                FSLogger.Error("[Exception] The cache key of UID({0}) already exist to add", cacheItem.UID);
                FSLogger.Exception(new Exception("The cache key of UID already exist to add"));
            }

            cache[cacheItem.UID] = cacheItem;
        }


        internal void AddCaches(List<T> cacheItems)
        {
            FSLogger.Debug("[ControlDBCache Debug] [T({0})] AddCaches: Cache Count ({1})", typeof(T).Name, cacheItems.Count);

            foreach (var item in cacheItems)
            {
                AddCache(item);
            }
        }


        internal void UpdateCache(T cacheItem)
        {
            // A missing UID is logged, yet the assignment below still inserts the row, so an
            // update of an unknown UID behaves like an add.
            if (cache.ContainsKey(cacheItem.UID) == false)
            {
                FSLogger.Error("[Exception] There is no cache key of UID ({0}) to update", cacheItem.UID);
                FSLogger.Exception(new Exception("There is no cache key of UID to update"));
            }

            cache[cacheItem.UID] = cacheItem;
        }


        internal void UpdateCaches(List<T> cacheItems)
        {
            FSLogger.Debug("[ControlDBCache Debug] [T({0})] UpdateCaches: Cache Count ({1})", typeof(T).Name, cacheItems.Count);

            foreach (var item in cacheItems)
            {
                UpdateCache(item);
            }
        }


        internal void DeleteCache(int cacheItemKey)
        {
            if (cache.ContainsKey(cacheItemKey) == false)
            {
                FSLogger.Error("[Exception] There is no cache key of UID ({0}) to delete", cacheItemKey);
                FSLogger.Exception(new Exception("There is no cache key of UID to delete"));
            }

            // Dictionary.Remove on an absent key returns false without throwing, so after the log
            // the cache is left unchanged.
            cache.Remove(cacheItemKey);
        }


        internal void DeleteCache(string cacheItemKey)
        {
            // For example, "42" deletes UID 42. A null string converts to 0, and non-numeric text
            // makes Convert.ToInt32 throw FormatException.
            DeleteCache(Convert.ToInt32(cacheItemKey));
        }


        internal void DeleteCaches(List<T> cacheItems)
        {
            FSLogger.Debug("[ControlDBCache Debug] [T({0})] DeleteCaches: Cache Count ({1})", typeof(T).Name, cacheItems.Count);

            foreach (var item in cacheItems)
            {
                // Only each item's UID is used. The other fields of the passed items are not
                // compared with the cached rows.
                DeleteCache(item.UID);
            }
        }


        internal void ClearCache()
        {
            FSLogger.Debug("[ControlDBCache Debug] [T({0})] Clear All Caches", typeof(T).Name);

            cache.Clear();
        }


        internal T GetCache(int uid)
        {
            // An unknown UID yields null instead of an exception.
            if (cache.ContainsKey(uid) == true)
            {
                return cache[uid];
            }

            return null;
        }


        internal List<T> GetCacheList()
        {
            // The list is a new snapshot, so adding to or removing from it does not change the
            // cache.
            return cache.Values.ToList();
        }


        internal List<T> GetCacheList(string key, string value)
        {
            // A null or empty key means no filter, and every cached row is returned.
            if (string.IsNullOrEmpty(key) == true)
            {
                return GetCacheList();
            }

            PropertyInfo keyValue = typeof(T).GetProperty(key);
            // Matching uses exact, case-sensitive string equality of the property's text. For
            // example, an int property holding 5 matches value "5" but not "05".
            return cache.Values.Where(x => keyValue.GetValue(x).ToString() == value).ToList();
        }


        internal List<T> GetCacheList(string key, int value)
        {
            // The int is turned into text first. For example, 7 matches rows whose property's
            // ToString is "7".
            return GetCacheList(key, value.ToString());
        }


        internal List<T> GetCacheListByList(string key, string[] valueList)
        {
            PropertyInfo keyValue = typeof(T).GetProperty(key);
            // A row is kept when its property text equals any entry of valueList. For example,
            // {"1","3"} keeps rows whose property is 1 or 3.
            return cache.Values.Where(x => valueList.Contains(keyValue.GetValue(x).ToString())).ToList();
        }
    }
}
