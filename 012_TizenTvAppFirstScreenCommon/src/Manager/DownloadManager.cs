/*
 * Gives wrapper objects shared access to one DownloadManagerST. Each DownloadManager constructor
 * raises a static reference count, and the first one creates the shared instance. The finalizer
 * drops the instance when the count returns to zero. Static methods set DownloadManagerST's paths
 * and limits or reset it, and every instance method forwards to the shared object. Initialize
 * should run before any Url is built, because Url reads the image path when it is constructed.
 */
using System;
using System.Collections.Generic;
using Tizen.Tv.App.FirstScreen.Common.Wrapper.Config;
using Tizen.Tv.App.FirstScreen.Common.Util;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public class WebFile
    {
        public string url;
        public string magickey;

        /// <summary>
        /// The magic key defaults to an empty string, but the string overload of GetPath passes
        /// null explicitly.
        /// </summary>
        public WebFile(string _url, string _magickey = "")
        {
            url = _url;
            magickey = _magickey;
        }
    }

	public class DownloadManager
	{
        static DownloadManagerST singleton = null;
        static int referenceCount = 0;
        private static readonly object singletonLock = new object();

        public class Url
        {
            public string magicKey = "";
            public string packageName;
            public string key;
            public string srcUrl;
            /// <summary>
            /// This initializer runs at each Url construction, so it uses whatever path Initialize
            /// last stored; a non-null filepath argument replaces it.
            /// </summary>
            public string filepath = DownloadManagerST.IMAGE_PATH;
            public string filename = null;
            public string fullfilename = "";
            public long filesize = 0;

            public bool checksize = true;
            public Url(string packageName, string key, string url, string filename = null, string filepath = null)
            {
                this.packageName = packageName;
                this.key = key;
                this.srcUrl = url;
                if (filepath != null)
                    this.filepath = filepath;
                if (filename != null)
                    this.filename = filename;
            }
        }



		/// <summary>
		/// Under singletonLock, the first wrapper (count zero) creates the shared instance; later
		/// wrappers only raise the count.
		/// </summary>
		public DownloadManager()
		{
			lock (singletonLock) 
			{
				if (referenceCount == 0)
				{
					singleton = new DownloadManagerST();
				}
				referenceCount++;
			}
		}

		/// <summary>
		/// This runs only when the garbage collector finalizes a wrapper. The shared instance is
		/// therefore released after every counted wrapper has been collected, not when callers stop
		/// using them.
		/// </summary>
		~DownloadManager()
		{
			lock (singletonLock)
			{
				referenceCount--;
				
				if (referenceCount == 0)
				{
					singleton = null;
				}
			}
		}
		
		public static void Initialize(string indexPath, string downloadPath, int downloadableMax = 50, int maxSize = 31457280)
		{
			DownloadManagerST.INDEX_PATH = indexPath;
			DownloadManagerST.IMAGE_PATH = downloadPath;
			DownloadManagerST.MAX_DOWNLOADABLE = downloadableMax;
			DownloadManagerST.MAX_SIZE = maxSize;
		}

        public static void SetEssentialStorageSpace(List<string> listFolders)
        {
            DownloadManagerST.SetEssentialStorageSpace(listFolders);
        }

		/// <summary>
		/// With a live shared instance, the reference is dropped and a collection is forced before
		/// DownloadManagerST.Clear runs. A fresh instance then replaces it so existing wrappers
		/// keep forwarding; without one, only the static state is cleared.
		/// </summary>
		public static void Clear()
		{
            Logger.Debug("API Clear");
			if (singleton != null)
			{
				singleton = null;
                System.GC.Collect();
				DownloadManagerST.Clear();
				singleton = new DownloadManagerST();
			}
			else
			{
				DownloadManagerST.Clear();
            }
		}


		public string GetPath(string file, bool requestNotify)
		{
            // Instance methods assume singleton is non-null, which holds while a constructed
            // wrapper has not yet been finalized.
            return singleton.GetPath(new WebFile(file, null), requestNotify);
		}

        public string GetPath(WebFile file, bool requestNotify)
        {
            return singleton.GetPath(file, requestNotify);
        }

        public bool RequestDownloadImage(Url url, IDownloadManagerListener listener, string autofilename = null)
		{
            return singleton.RequestDownloadImage(url, listener, autofilename);
		}
		
		public void RemoveImage(string srcUrl)
		{
			singleton.RemoveImage(srcUrl);
		}

		public bool IncReferenceCount(string srcUrl)
		{
			return singleton.IncReferenceCount(srcUrl);
		}

        public bool DecReferenceCount(string srcUrl, bool cache = false)
		{
            return singleton.DecReferenceCount(srcUrl, cache);
		}

		public void RemoveUnnecessaryImage()
		{
			singleton.RemoveUnnecessaryImage();
		}

		public void SubscribeHandler(IGlobalHandler handler)
		{
            singleton.SubscribeHandler(handler);
		}
		
		public void UnsubscribeHandler(IGlobalHandler handler)
		{
            singleton.UnsubscribeHandler(handler);
		}


        public void SubscribeHandler(ICheckRemoveHandler handler)
        {
            singleton.SubscribeHandler(handler);
        }

        public void UnsubscribeHandler(ICheckRemoveHandler handler)
        {
            singleton.UnsubscribeHandler(handler);
        }

        public bool CheckFileValidation()
        {
            return singleton.CheckFileValidation();
        }
    }
}
