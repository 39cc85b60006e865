/*
 * Wraps one shared PreviewManagerDBST store in a reference-counted front. Constructing the first
 * PreviewManager creates the store, and finalizing the last one destroys it. Instance methods log
 * and forward each call to that store, while static methods clear it or toggle content-database
 * sync without needing an object. A separate static list of media child ids, guarded by its own
 * lock, answers whether a store id belongs to the media row.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    public sealed class PreviewManager
    {
        public PreviewManager()
        {
            // The count and the store change together under autolock, so concurrent construction
            // and finalization see a consistent pair; C# locks are reentrant, so the nested
            // construction through GetInstance below does not deadlock.
            lock(autolock)
            {
                referenceCount++;
                // Only the first reference creates and initializes the store. GetInstance then
                // builds the static instance, whose nested constructor sees a count of 2 and skips
                // this branch.
                if(referenceCount == 1)
                {
                    singleton = new PreviewManagerDBST();
                    singleton.Create();
                    GetInstance();
                }
                FSLogger.DebugC("PreviewManager Constructor Ref:%d1", referenceCount);
            }
        }

        ~PreviewManager()
        {
            // Runs on the finalizer thread when an object is collected; the object held in
            // instance stays reachable, so its reference keeps the count above zero while that
            // field is set.
            lock(autolock)
            {
                referenceCount--;
                FSLogger.DebugC("PreviewManager Destructor Ref:%d1", referenceCount);
                // The last release destroys the store and nulls it, so the static helpers do
                // nothing and instance methods would dereference null until a new object is built.
                if(referenceCount == 0)
                {
                    singleton.Destroy();
                    singleton = null;
                }
            }
        }

        /// <summary>
        /// Lazy creation with no lock of its own; the first call also creates the store through the
        /// constructor.
        /// </summary>
        public static PreviewManager GetInstance()
        {
            if(instance == null)
            {
                instance = new PreviewManager();
            }
            return instance;
        }
        public static void Clear()
        {
            FSLogger.DebugC("Clear");
            // The null-conditional call makes Clear, EnableSync and DisableSync do nothing while
            // no store exists.
            singleton?.Clear();
        }
        public static void EnableSync()
        {
            FSLogger.DebugC("EnableSync");
            // The flag is set before listening starts, and DisableSync clears it only after
            // listening stops, so listening started through these methods runs with the flag true.
            PreviewManagerDBST.ContentDBSync = true;
            singleton?.StartListen();
        }
        public static void DisableSync()
        {
            FSLogger.DebugC("DisableSync");
            singleton?.StopListen();
            PreviewManagerDBST.ContentDBSync = false;
        }
        /// <summary>
        /// Instance methods forward to the store without a null check, so they need at least one
        /// live reference to have created it.
        /// </summary>
        public void Set(string id, string values, bool save)
        {
            FSLogger.DebugC("id:%s1, values:%s2", id, values);
            singleton.Set(id, values, save);
        }
        public void Set(string id, string key, string value, bool save = false)
        {
            FSLogger.DebugC("id:%s1, key:%s2, value:%s3", id, key, value);
            singleton.Set(id, key, value, save);
        }
        public bool SetChilds(string id, List<string> childs, bool save)
        {
            FSLogger.DebugC("SetChlids:%s1", id);
            return singleton.SetChilds(id, childs, save);
        }
        public bool Get(string id, string key, ref string value)
        {
            return singleton.Get(id, key, ref value);
        }
        public string Data(string id)
        {
            FSLogger.DebugC("Data:%s1", id);
            return singleton.Data(id);
        }
        /// <summary>
        /// Uses the same store call as Data; this method does no preloading of its own.
        /// </summary>
        public string DataWithPreloading(string id)
        {
            FSLogger.DebugC("DataWithPreloading:%s1",id);
            return singleton.Data(id);
        }
        public string[] Childs(string id)
        {
            FSLogger.DebugC("Childs:%s1", id);
            return singleton.Childs(id);
        }
        public void Save()
        {
            FSLogger.DebugC("Save");
            singleton.SaveForce();
        }
        public void Remove(string id, bool save)
        {
            singleton.Remove(id, save);
        }
        public void Update(string id)
        {
            FSLogger.DebugC("API Update%s1", id);
            singleton.Update(id);
        }
        public void RegisterContentStatusListener(IContentStatusListener handler, string monitor)
        {
            singleton.RegisterContentStatusListener(handler, monitor);
        }
        public void UnregisterContentStatusListener(IContentStatusListener handler, string monitor)
        {
            singleton.UnregisterContentStatusListener(handler, monitor);
        }
        public void Notify(string id)
        {
            singleton.Notify(id);
        }
        public void PrintTree()
        {
            singleton.PrintTree();
        }
        public List<string> Keys()
        {
            return singleton.Keys();
        }
        public void Finish()
        {
            singleton.Finish();
        }
        public void ClearMemory()
        {
            singleton.ClearMemory();
        }
        public void RemoveFromMemroy(string id)
        {
            singleton.RemoveFromMemory(id);
        }
        internal static void UpdateMediaList(string id, bool add)
        {
            FSLogger.DebugC("%s1, %s2", id, add?"T":"F");
            // List.Add keeps duplicates and Remove drops only the first match, so an id added
            // twice stays listed after one removal.
            lock(mediaChildList)
            {
                if(add)
                {
                    mediaChildList.Add(id);
                }
                else
                {
                    mediaChildList.Remove(id);
                }
            }
        }
        internal static bool CheckInMedia(string storeId)
        {
            // The list holds full component ids, so the store id is combined with the webapp row
            // id before the lookup.
            string id = Component.ComponentID("d/webapp.row", storeId);
            FSLogger.DebugC(id);
            lock(mediaChildList)
            {
                if(mediaChildList.Contains(id))
                {
                    FSLogger.DebugC("%s1 is in media", storeId);
                    return true;
                }
                FSLogger.DebugC("%s1 is not in media", storeId);
                return false;
            }
        }
        /// <summary>
        /// Shared store, created and destroyed only inside autolock by the constructor and
        /// finalizer.
        /// </summary>
        static PreviewManagerDBST singleton = null;
        static int referenceCount = 0;
        static readonly Object autolock = new Object();
        /// <summary>
        /// Guarded by locking on the list itself, not on autolock.
        /// </summary>
        static List<string> mediaChildList = new List<string>();
        public static bool UseCache = true;
        static PreviewManager instance = null;
    }
}
