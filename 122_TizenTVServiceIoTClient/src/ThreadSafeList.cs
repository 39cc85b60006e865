using System;
using System.Collections;
using System.Collections.Generic;

namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Thread safe list
    /// </summary>
    /// <typeparam name="T"> list type</typeparam>
    internal class ThreadSafeList<T> : IEnumerable<T>
    {
        /// <summary>
        /// Internal list
        /// </summary>
        private List<T> InternalList = new List<T>();

        /// <summary>
        /// Sync object
        /// </summary>
        private readonly object Sync = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        internal ThreadSafeList()
        {
        }

        ~ThreadSafeList()
        {
        }

        /// <summary>
        /// Walks a copy taken under the lock, as the generic enumerator does.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Enumerator class of T type
        /// </summary>
        /// <returns></returns>
        public IEnumerator<T> GetEnumerator()
        {
            // The lock covers copying the list; the later MoveNext calls walk that copy.
            lock (Sync)
            {
                return new List<T>(InternalList).GetEnumerator();
            }
        }

        /// <summary>
        /// Count of list
        /// </summary>
        public int Count
        {
            // Count is read under the lock, but it can change as soon as the lock is released. Do
            // not use it to guard a later call without holding the lock.
            get
            {
                lock (Sync)
                {
                    return InternalList.Count;
                }
            }
        }

        /// <summary>
        /// Return true if list contains item of T type
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(T item)
        {
            lock (Sync)
            {
                return InternalList.Contains(item);
            }
        }

        /// <summary>
        /// Add item of T type to list
        /// </summary>
        /// <param name="item"></param>
        public void Add(T item)
        {
            lock (Sync)
            {
                InternalList.Add(item);
            }
        }

        /// <summary>
        /// Add multiple items of T type list to current list
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(IEnumerable<T> items)
        {
            // All items are added under one lock, so other callers never see a partly added range.
            lock (Sync)
            {
                InternalList.AddRange(items);
            }
        }

        /// <summary>
        /// Insert item of T type in provided index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert(int index, T item)
        {
            // A negative index appends to the end instead of throwing. An index above Count still
            // throws from List.Insert.
            lock (Sync)
            {
                // For example, Insert(-1, x) on a list of 3 places x at position 3.
                if (index < 0)
                {
                    InternalList.Add(item);
                }
                else
                {
                    InternalList.Insert(index, item);
                }
            }
        }

        /// <summary>
        /// Finds the index of item of T which satifies the predicate
        /// </summary>
        /// <param name="pred"></param>
        /// <returns></returns>
        public int FindIndex(Predicate<T> pred)
        {
            // Returns -1 when no item matches.
            lock (Sync)
            {
                return InternalList.FindIndex(pred);
            }
        }

        /// <summary>
        /// Clear all the elements from the list
        /// </summary>
        public void Clear()
        {
            lock (Sync)
            {
                InternalList.Clear();
            }
        }

        /// <summary>
        /// Remove the item of T type from current list
        /// </summary>
        /// <param name="item"></param>
        public void Remove(T item)
        {
            // Removes only the first equal item. Nothing happens if the item is absent.
            lock (Sync)
            {
                InternalList.Remove(item);
            }
        }

        /// <summary>
        /// Finds first item which satifies the predicate and return the same
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public T Find(Predicate<T> match)
        {
            // Returns default(T), which is null for reference types, when nothing matches.
            lock (Sync)
            {
                return InternalList.Find(match);
            }
        }
    }
}
