/*
 * Wraps a PreviewManagerDBCache and adds a per-id listener registry. Most calls pass straight
 * through to the cache. Only the whole-record Set and Update call Notify, so listeners registered
 * under that id get OnUpdate. Create must run before the other members, because only Finish and
 * Clear check for a missing cache. The listener dictionary is guarded by its own lock, so callers
 * on different threads can register, unregister and notify.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// The store behind PreviewManager: entries are kept in PreviewManagerDBCache, and the content
    /// status listeners registered for an id are told (OnUpdate) when that id is updated or
    /// notified.
    /// </summary>
    internal class PreviewManagerDBST
    {
        /// <summary>
        /// Set by PreviewManager.EnableSync / DisableSync.
        /// </summary>
        public static bool ContentDBSync = false;

        private PreviewManagerDBCache cache = null;
        private readonly Dictionary<string, List<IContentStatusListener>> listeners = new Dictionary<string, List<IContentStatusListener>>();

        public void Create()
        {
            cache = new PreviewManagerDBCache();
        }

        public void Destroy()
        {
            cache = null;
        }

        public void Finish()
        {
            cache?.Save(true);
        }

        public void Set(string id, string values, bool save)
        {
            cache.Set(id, values, save);
            // Only this whole-record overload notifies; the single-key Set overload below writes
            // without telling listeners.
            Notify(id);
        }

        public void Set(string id, string key, string value, bool save)
        {
            cache.Set(id, key, value, save);
        }

        public bool SetChilds(string id, List<string> childs, bool save)
        {
            return cache.SetChilds(id, childs, save);
        }

        public bool Get(string id, string key, ref string value)
        {
            return cache.Get(id, key, ref value);
        }

        public string Data(string id)
        {
            return cache.Data(id);
        }

        public string[] Childs(string id)
        {
            // Copies the cache's child list into a new array, or returns null when the cache gives
            // none for the id.
            return cache.Childs(id)?.ToArray();
        }

        public void SaveForce()
        {
            cache.Save(true);
        }

        public void Remove(string id, bool save)
        {
            cache.Remove(id, save);
        }

        public void Update(string id)
        {
            Notify(id);
        }

        public List<string> Keys()
        {
            return cache.Keys();
        }

        public void ClearMemory()
        {
            cache.ClearMemory();
        }

        /// <summary>
        /// Empties the preview table (memory and storage).
        /// </summary>
        public void Clear()
        {
            cache?.ClearDB();
        }

        /// <summary>
        /// True between StartListen and StopListen: content DB changes are being followed.
        /// </summary>
        public bool Listening { get; private set; } = false;

        public void StartListen()
        {
            Listening = true;
        }

        public void StopListen()
        {
            Listening = false;
        }

        public void RemoveFromMemory(string id)
        {
            cache.RemoveFromMemroy(id);
        }

        public void RegisterContentStatusListener(IContentStatusListener handler, string monitor)
        {
            lock (listeners)
            {
                if (!listeners.ContainsKey(monitor))
                {
                    listeners.Add(monitor, new List<IContentStatusListener>());
                }
                // Nothing prevents adding the same handler twice under one id, and it is then
                // called twice per Notify.
                listeners[monitor].Add(handler);
            }
        }

        public void UnregisterContentStatusListener(IContentStatusListener handler, string monitor)
        {
            lock (listeners)
            {
                if (listeners.ContainsKey(monitor))
                {
                    // List.Remove drops only the first matching entry, and an emptied list stays
                    // in the dictionary under its id.
                    listeners[monitor].Remove(handler);
                }
            }
        }

        public void Notify(string id)
        {
            List<IContentStatusListener> list = null;
            lock (listeners)
            {
                if (listeners.ContainsKey(id))
                {
                    // The list is copied under the lock so callbacks run outside it. A listener
                    // can then register or unregister during OnUpdate without changing the list
                    // being walked.
                    list = new List<IContentStatusListener>(listeners[id]);
                }
            }
            list?.ForEach(l => l.OnUpdate(id));
        }

        public void PrintTree()
        {
            // Guards against a null key list and a null child array, so every id is printed even
            // when it has no children.
            foreach (var key in Keys() ?? new List<string>())
            {
                FSLogger.DebugC("{0} : {1}", key, string.Join(",", Childs(key) ?? new string[0]));
            }
        }
    }
}
