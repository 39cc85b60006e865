/*
 * Looks up local files for image URLs through FSDownloadManager. When a file is missing, it asks
 * for a download and, once that download succeeds, reports the URL through the callback given to
 * Create. Create must run before GetPath or NewGetPath, since both call into the manager it
 * builds; Destroy unsubscribes and drops that manager. OnDownloadComponet and OnRemove are the
 * IFSGlobalHandler callbacks that settle the pending URL list. Begin and End separately build and
 * drop a set of focused icon URLs gathered from PreviewManager data.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class ImageDownloadManager : IFSGlobalHandler
    {
        private static readonly int CHECK_REFCOUNT_THREAD_SLEEP = 1000;
        private static readonly int MAX_WAITING_TIME = 10000;

        private FSDownloadManager dm = null;

        /// <summary>
        /// URLs awaiting a download callback. A URL is added once per failed lookup, and each
        /// success or removal takes out only one copy.
        /// </summary>
        private List<string> reqDownloadNotify = new List<string>();
        private event Action<string> notifyDownloadDone = null;

        class GetPathCallInfo
        {
            public string srcUrl;
            public long timeStamp;
            public int refCount;
            public int callTimes;
            public int callbackTimes;
            public bool flag;

            public GetPathCallInfo(string srcUrl, long timeStamp)
            {
                this.srcUrl = srcUrl;
                this.timeStamp = timeStamp;
                this.refCount = 1;
                this.callTimes = 1;
                this.callbackTimes = 0;
                this.flag = false;
            }
        }

        public void
        Create(Action<string> notifyDownloadDone)
        {
            dm = new FSDownloadManager();

            dm.SubscribeHandler(this);

            this.notifyDownloadDone = notifyDownloadDone;
        }

        public void
        Destroy()
        {
            dm.UnsubscribeHandler(this);
            dm = null;
        }

        public string
        GetPath(string srcUrl, bool requestNotify)
        {
            string result = "";
            result = dm.GetPath(srcUrl, requestNotify);
            FSLogger.DebugC( "requestNotify:%s1, Url(%s2 <- %s3)", requestNotify?"T":"F", result, srcUrl);
            // An empty result, or a path whose file no longer exists, counts as missing. Without
            // requestNotify the caller just gets that result and no download is asked for.
            if ((result == "" || !File.Exists(result)) && requestNotify == true)
            {
                FSLogger.DebugC("Request Again");
                var o = new FSDownloadManager.FSUrl(DB.PACKAGE_NAME, "", srcUrl);
                dm.RequestDownloadImage(o, (FSListener)null);
                reqDownloadNotify.Add(srcUrl);
            }
            return result;
        }

        public string
        NewGetPath(string srcUrl, bool requestNotify, bool isLarge)
        {
            string result = "";
            result = dm.GetPath(srcUrl, requestNotify);
            FSLogger.DebugC("requestNotify:%s1, isLarge:%s2, Url(%s3 <- %s4)", requestNotify ? "T" : "F", isLarge ? "T" : "F", result, srcUrl);
            if ((result == "" || !File.Exists(result)) && requestNotify == true)
            {
                FSLogger.DebugC("Request Again");
                // isLarge selects the FSUrl constructor with the extra 1048576 argument; otherwise
                // the request is the same as in GetPath.
                var o = isLarge ? new FSDownloadManager.FSUrl(DB.PACKAGE_NAME, "", srcUrl, 1048576) : new FSDownloadManager.FSUrl(DB.PACKAGE_NAME, "", srcUrl);
                dm.RequestDownloadImage(o, (FSListener)null);
                reqDownloadNotify.Add(srcUrl);
            }
            return result;
        }
        
        public void
        OnDownloadComponet(FSDownloadManager.FSUrl url, FSDLResult result)
        {
            // A failed download leaves the URL pending, so the callback fires only after a later
            // success.
            if (result != FSDLResult.Success)
            {
                return;
            }

            // Only URLs asked for through GetPath or NewGetPath reach the callback; downloads
            // started elsewhere are ignored.
            if (reqDownloadNotify.Contains(url.srcUrl))
            {
                reqDownloadNotify.Remove(url.srcUrl);
                notifyDownloadDone?.Invoke(url.srcUrl);
            }
        }

        public void
        OnRemove(string url)
        {
            if (reqDownloadNotify.Contains(url))
            {
                reqDownloadNotify.Remove(url);
            }
        }

        Dictionary<string, string> hashUrl = null;

        private class JsonData
        {
            public string focused_icon = null;
        }

        /// <summary>
        /// Walks the preview tree level by level. keys starts as the top-level keys, and each pass
        /// reads every key's JSON, records its focused_icon and gathers its children into the next
        /// level. The loop ends when a level is empty or Keys returned null.
        /// </summary>
        public void Begin()
        {
            hashUrl = new Dictionary<string, string>();

            PreviewManager pm = new PreviewManager();
            List<string> keys = pm.Keys();

            using (new CheckTime("Check Preview"))
            {
                while (keys != null)
                {
                    if (keys.Count == 0)
                    {
                        break;
                    }

                    List<string> childsList = new List<string>();

                    foreach (var key in keys)
                    {
                        string json = pm.Data(key);
                        try
                        {
                            JsonData parser = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonData>(json);
                            if (!string.IsNullOrEmpty(parser?.focused_icon))
                            {
                                // A focused_icon already in the dictionary makes Add throw, which
                                // the catch below logs, so each URL is kept once; the values are
                                // always null.
                                hashUrl.Add(parser.focused_icon, null);
                            }
                        }
                        catch (Exception e)
                        {
                            // Bad JSON for one key is logged and skipped, and that key's children
                            // are still visited.
                            FSLogger.DebugC("MESSAGE : %s1", e.Message);
                        }

                        string[] childs = pm.Childs(key);
                        if (childs != null && childs.Length != 0)
                        {
                            foreach (var child in childs)
                            {
                                childsList.Add(child);
                            }
                        }
                    }

                    keys = childsList;
                }
            }
        }

        public void End()
        {
            hashUrl = null;
        }
    }
}
