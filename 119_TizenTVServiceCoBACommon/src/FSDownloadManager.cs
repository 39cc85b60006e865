/*
 * Gives callers a per-instance front end to one shared FSDownloadManagerST engine. Every instance
 * forwards its calls to the static singleton. The first instance creates it, and finalizers
 * release it when the count of live instances drops to zero. The static Initialize overloads fold
 * their arguments into an FSInit and store it through FSDownloadManagerST.SetInitValue,
 * re-initializing a singleton that already exists. FSUrl describes one download request, and
 * FSListener wraps either a completion delegate or an IFSDownloadManagerListener, so results are
 * reported through a single Invoke.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Security.Cryptography;

using static Tizen.TV.Service.CoBA.Common.FSDownloadManager;
using static Tizen.TV.Service.CoBA.Common.FSListener;
using Tizen.Network.Connection;

namespace Tizen.TV.Service.CoBA.Common
{
    public sealed class FSDownloadManager
    {
        /// <summary>
        /// Carries one request's source URL and options. filename, fullfilename and filesize start
        /// empty or 0, and the shown code never sets them.
        /// </summary>
        public class FSUrl
        {
            public String packageName;
            public String key;
            public String srcUrl;
            public String filename = "";
            public String fullfilename = "";
            public long filesize = 0;

            public FSProgressCallback callback = null;
            /// <summary>
            /// Defaults to USEINITSIZE (-1) unless the third constructor passes an explicit limit.
            /// </summary>
            public int maxFileSize = USEINITSIZE;

            public string category = FSDownloadManagerST.IMAGE_PATH;
            public Priority priority = Priority.Low;
            public bool newUrl = false;

            public FSUrl(String packageName, String key, String url)
            {
                this.packageName = packageName;
                this.key = key;
                srcUrl = url;
            }

            public FSUrl(String packageName, String key, String url, FSProgressCallback callback)
            {
                this.packageName = packageName;
                this.key = key;
                srcUrl = url;
                // A null callback leaves the field at its default of null.
                if (callback != null) this.callback = callback;
            }

            public FSUrl(String packageName, String key, String url, int maxFileSize, FSProgressCallback callback = null)
            {
                this.packageName = packageName;
                this.key = key;
                srcUrl = url;
                this.maxFileSize = maxFileSize;
                if (callback != null) this.callback = callback;
            }
        }
        /// <summary>
        /// Defaults: up to 16 downloads, MaxSize 10 * 1024 * 1024 = 10,485,760 bytes and
        /// MaxFileSize 360 * 1024 = 368,640 bytes. The two short Initialize overloads use the same
        /// numbers.
        /// </summary>
        public class FSInit
        {
            public String IndexPath = null;
            public String ImagePath = null;
            public int DownloadableMax = 16;
            public int MaxSize = 10 * 1024 * 1024;
            public int MaxFileSize = 360 * 1024;
            public bool UpdateCheck = true;
            public bool CheckValidation = false;
            public bool UseEnhance = false;
            public Dictionary<string, int> CategoryList = null;
            public int PreserveSize = 0;
        }

        public static readonly int UNLIMITED = 0;
        private static readonly int USEINITSIZE = -1;

        static private FSDownloadManagerST singleton = null;
        static private int referenceCount = 0;
        static private readonly Object singletonLock = new Object();
        /// <summary>
        /// A constructor that throws before counting still gets finalized; this flag keeps that
        /// finalizer from decrementing a count it never added to.
        /// </summary>
        private bool counted = false;
        public delegate void FSProgressCallback(long totalSize, long currentSize);

        public enum Priority { Low, High }

        public FSDownloadManager()
        {
            lock (singletonLock)
            {
                // The first instance runs the privilege check and creates the engine; later
                // instances call Start on the existing one. After the count has fallen back to 0,
                // the next instance creates a fresh engine.
                if (referenceCount == 0)
                {
                    FSPrivilegeUtil.PrivilegeChecker();
                    singleton = new FSDownloadManagerST();
                }
                else
                    singleton.Start();
                referenceCount++;
                counted = true;
            }
        }

        /// <summary>
        /// Runs on the garbage collector's schedule, so release time is not deterministic. For
        /// example, with two instances the count is 2, and only when both have been finalized does
        /// it reach 0, triggering Finish and dropping the engine.
        /// </summary>
        ~FSDownloadManager()
        {
            if (!counted) return;
            lock (singletonLock)
            {
                referenceCount--;
                if (referenceCount == 0)
                {
                    Finish();
                    singleton = null;
                }
            }
        }

        /// <summary>
        /// The settings are stored statically even when no engine exists yet, and a live engine
        /// re-runs Init under the same lock that guards its creation.
        /// </summary>
        public static void Initialize(FSInit data)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            lock (singletonLock)
            {
                FSDownloadManagerST.SetInitValue(data);
                if (singleton != null)
                {
                    singleton.Init();
                }
            }
        }

        /// <summary>
        /// Always passes updateCheck as true.
        /// </summary>
        public static void Initialize(string indexPath, string downloadPath, int downloadableMax = 16, int maxSize = 10 * 1024 * 1024, int maxFileSize = 360 * 1024)
        {
            Initialize(indexPath, downloadPath, true, downloadableMax, maxSize, maxFileSize);
        }

        public static void Initialize(string indexPath, string downloadPath, bool updateCheck, int downloadableMax = 16, int maxSize = 10 * 1024 * 1024, int maxFileSize = 360 * 1024)
        {
            FSInit data = new FSInit();
            data.IndexPath = indexPath;
            data.ImagePath = downloadPath;
            data.DownloadableMax = downloadableMax;
            data.MaxSize = maxSize;
            data.MaxFileSize = maxFileSize;
            data.UpdateCheck = updateCheck;

            Initialize(data);
        }

        /// <summary>
        /// Does not touch referenceCount or singleton, so it finishes the engine even while
        /// instances still forward calls to it.
        /// </summary>
        public static void Finish()
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSDownloadManagerST.Finish();
        }

        public string GetPath(string url, bool requestNotify)
        {
            // Like the other forwarding methods, this reads singleton without taking the lock.
            return singleton.GetPath(url, requestNotify);
        }

        public bool RequestDownloadImage(FSUrl url, IFSDownloadManagerListener listener, string autofilename = null)
        {
            // Wraps the interface-based listener, so the engine only ever deals with FSListener.
            FSListener _listener = new FSListener(listener);
            return singleton.RequestDownloadImage(url, _listener, autofilename);
        }

        public bool RequestDownloadImage(FSUrl url, FSListener listener, string autofilename = null)
        {
            return singleton.RequestDownloadImage(url, listener, autofilename);
        }

        public bool Cancel(string srcUrl)
        {
            return singleton.Cancel(srcUrl);
        }

        public void Clear()
        {
            singleton.Clear();
        }

        public void SubscribeHandler(IFSGlobalHandler handler)
        {
            singleton.SubscribeHandler(handler);
        }

        public void UnsubscribeHandler(IFSGlobalHandler handler)
        {
            singleton.UnsubscribeHandler(handler);
        }

        public bool RemoveImage(string srcUrl, string category = null)
        {
            return singleton.RemoveImage(srcUrl, category);
        }
        public List<string> GetDownloadedUrl(string category = null)
        {
            return singleton.GetDownloadedUrl(category);
        }
    }

    public class FSListener
    {
        public delegate void OnFSDownloadComplete(FSDLResult result, FSDownloadManager.FSUrl url);

        internal OnFSDownloadComplete listenerDownloadComplete = null;
        internal IFSDownloadManagerListener listenerDownloadManagerOld = null;

        public FSListener(OnFSDownloadComplete listener)
        {
            this.listenerDownloadComplete = listener;
        }
        internal FSListener(IFSDownloadManagerListener listener)
        {
            this.listenerDownloadManagerOld = listener;
        }
        internal void Invoke(FSDLResult result, FSDownloadManager.FSUrl url)
        {
            // The interface listener receives only a bool: true for Success or Equal, false for
            // any other result. Both listeners are called when both fields are set.
            if (listenerDownloadManagerOld != null) listenerDownloadManagerOld.OnDownloadComplete((result == FSDLResult.Success || result == FSDLResult.Equal), url);
            listenerDownloadComplete?.Invoke(result, url);
        }

    }
}
