/*
 * Connects BPI image requests to a download manager: Create builds the manager on a parallel task
 * and installs GetPath as the BPIFactory URL handler, and Destroy removes both. GetPath returns
 * the cached local path. When the caller wants a notification and the file is missing, it requests
 * the download again and remembers the URL. The download callback then tells BPIFactory the image
 * is ready for each remembered URL. Begin and End bracket a pass that collects focused icon URLs
 * from the preview tree into hashUrl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    class BPIImageManager : IFSGlobalHandler
    {
        FSDownloadManager dm = null;
        /// <summary>
        /// URLs whose callers asked to be told when the download finishes; GetPath fills it, and
        /// OnDownloadComponet and OnRemove drain it.
        /// </summary>
        List<string> reqDownloadNotify = new List<string>();
        Dictionary<string, string> hashUrl = null;


        static readonly int CHECK_REFCOUNT_THREAD_SLEEP = 1000;
        static readonly int MAX_WAITING_TIME = 10000;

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

        public void Create()
        {
            // The manager is built off the calling thread, so dm stays null, and GetPath returns
            // null, until this task has run.
            FSParallelThread.Task((object o)=> {
                dm = new FSDownloadManager();
                dm.SubscribeHandler(this);
                return null;
            }, null, false, 5000);

            BPIFactory.GetInstance().SetGetURLHandler(GetPath);
        }

        public void Destroy()
        {
            BPIFactory.GetInstance().SetGetURLHandler(null);
            dm.UnsubscribeHandler(this);
            dm = null;
        }

        string GetPath(string srcUrl, bool requestNotify)
        {
            if (dm == null)
            {
                FSLogger.ErrorC("FSDownloadManager is not ready");
                return null;
            }
            string local_url = dm.GetPath(srcUrl, requestNotify);
            FSLogger.DebugC("GetPath: srcUrl:%s1, localUrl:%s2, requestNotify:%s3", srcUrl, local_url, requestNotify ? "T" : "F");
            // An empty path or a missing file counts as not downloaded; without requestNotify the
            // path is returned as is and nothing is requested again.
            if ((local_url == "" || !File.Exists(local_url)) && requestNotify)
            {
                FSLogger.DebugC("Request Again");
                dm.RequestDownloadImage(new FSDownloadManager.FSUrl(DB.PACKAGE_NAME, "", srcUrl), (FSListener)null, null);
                reqDownloadNotify.Add(srcUrl);
            }
            return local_url;
        }

        public void OnDownloadComponet(FSDownloadManager.FSUrl url, FSDLResult result)
        {
            // A failed download leaves the URL pending, so a later successful download can still
            // send the notification.
            if (result != FSDLResult.Success)
            {
                return;
            }

            if (reqDownloadNotify.Contains(url.srcUrl))
            {
                reqDownloadNotify.Remove(url.srcUrl);
                BPIFactory.GetInstance().NotifyDownloadDone(url.srcUrl);
            }
        }

        public void OnRemove(string url)
        {
            if (reqDownloadNotify.Contains(url))
            {
                reqDownloadNotify.Remove(url);
            }
        }

        /// <summary>
        /// Walks the preview tree level by level. Each pass reads the data of the current keys,
        /// records any focused_icon, and gathers their children as the next level, stopping when a
        /// level is null or empty. Example: roots A and B with one child C take two passes.
        /// </summary>
        public void Begin()
        {
            hashUrl = new Dictionary<string, string>();
            PreviewManager p = new PreviewManager();
            List<string> keys = p.Keys();
            using (new CheckTime("Check Preview"))
            {
                while (keys != null)
                {
                    if (keys.Count == 0)
                    {
                        break;
                    }

                    List<string> childid = new List<string>();
                    foreach (string key in keys)
                    {
                        string data = p.Data(key);

                        try
                        {
                            JsonData jsonData = JsonConvert.DeserializeObject<JsonData>(data);
                            if (jsonData != null && !string.IsNullOrEmpty(jsonData.focused_icon))
                            {
                                // A repeated icon URL makes Add throw; the catch logs it and the
                                // walk still collects this key's children.
                                hashUrl.Add(jsonData.focused_icon, null);
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.DebugC("MESSAGE : %s1", e.Message);
                        }

                        string[] childs = p.Childs(key);
                        if (childs != null && childs.Length > 0)
                        {
                            foreach (string child in childs)
                            {
                                childid.Add(child);
                            }
                        }
                    }
                    keys = childid;
                }
            }
        }

        public void End()
        {
            hashUrl = null;
        }

        private class JsonData
        {
            public string focused_icon = null;
        }
    }
}
