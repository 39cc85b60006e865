/*
 * Fetches a launcher app list from a server endpoint, turns it into Data records with local icon
 * paths, and keeps those records both in memory and in a JSON file on disk.
 * RequestMakeYourSmartHub builds the query from config values and starts DoHttpAsync without
 * waiting for it. DoHttpAsync stops early on a 4001–4999 business error code and otherwise hands
 * the response body to ParseJson. ParseJson first reloads the disk file so that
 * GetIconPathFromCache can reuse earlier icon paths, then builds a fresh list through ParseAppData
 * and replaces both copies in SaveCache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.Common.FSWebApp;
using Tizen.TV.Service.CoBA.Common.HttpRequest;
using Newtonsoft.Json;
using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
using Tizen.TV.Network.Curl;
using Tizen.Applications;
using Tizen.System;
using Tizen.TV.System;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
    public class MakeYourSmarthub
    {
#pragma warning disable 1591
        /// <summary>
        /// Receives the result of one request: true only when ParseJson stored a new list. It is
        /// not called when the request fails, the body is empty, or the server reports a client
        /// error.
        /// </summary>
        public interface ISmartHubListener
        {
            void OnComplete(bool success);
        }

        internal string url = "/apps/media/v1/launcher";

        /// <summary>
        /// Stays null until LoadCache reads a valid file or SaveCache stores a list. Every read and
        /// write of this field happens under autolock.
        /// </summary>
        private List<Data> makeYourSmartHubDataCache = null;
        private IconResult iconResult = new IconResult();

        internal static readonly string FROM_SMARTHUB_TO_FS_PATH = "/home/owner/share/voltapps/firstscreen_data/";
        internal static readonly string FROM_SMARTHUB_TO_FS_File = (FROM_SMARTHUB_TO_FS_PATH + "FromSmarthubToFS.txt");
        /// <summary>
        /// The lock is static, so it is shared by all instances even though the cache field it
        /// guards is per instance.
        /// </summary>
        private static readonly object autolock = new object();

        public MakeYourSmarthub()
        {
            FSPrivilegeUtil.PrivilegeChecker();
        }

        public List<Data> GetMakeYourSmartHubCache()
        {
            lock (autolock)
            {
                if (makeYourSmartHubDataCache != null)
                {
                    // Returns a new list so callers can't change the cached one, but the Data
                    // objects inside are still shared with the cache.
                    return new List<Data>(makeYourSmartHubDataCache);
                }
            }
            return null;
        }

        public virtual void RequestMakeYourSmartHub(ISmartHubListener listener)
        {
            if (FSSystemProperty.IsEdenProfile == false)
            {
                FSLogger.DebugC("It is not Eden profile, ignore it");
                return;
            }

            try
            {
                FSLogger.DebugC("");

                RequestDataPackage inputData = new RequestDataPackage();
                inputData.API = this.url;

                string modelId;
                // The out values are sent as query parameters without being checked, so a missing
                // config entry passes through as whatever GetConfigStr leaves in them.
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MODEL_CODE, out modelId);

                string countryCode;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.COUNTRY_CODE, out countryCode);

                StringBuilder outputPlayer;
                StringBuilder outputFirmWareCode;
                CurlManager.GetInfoLinkFirmcodeout(out outputPlayer, out outputFirmWareCode);

                // Milliseconds since the Unix epoch in local-offset time, for example
                // "1700000000000".
                string timestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();

                bool gotValue;
                int resolution;
                gotValue = FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DISPLAY_RESOLUTION, out resolution);
                if (!gotValue)
                {
                    // Falls back to 1080 when the config has no resolution value, so the parameter
                    // is never missing.
                    resolution = 1080;
                }
                string _resolution = resolution.ToString();

                // A SortedDictionary keeps the parameters ordered by key (countrycode, firmcode,
                // modelid, resolution, timestamp) whatever the insertion order.
                inputData.Parameter = new SortedDictionary<string, string>
                {
                    { "modelid", modelId },
                    { "countrycode", countryCode },
                    { "firmcode", outputFirmWareCode.ToString() },
                    { "timestamp", timestamp },
                    { "resolution", _resolution}
                };

                // DoHttpAsync is async void, so this returns before the request finishes, and its
                // exceptions never reach the catch below.
                DoHttpAsync(inputData, listener);
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception occur: %s1", e.Message);
            }
        }

        private async void DoHttpAsync(RequestDataPackage inputData, ISmartHubListener listener)
        {
            bool ret = false;
            string jsonData = "";

            FSLogger.DebugC("DoHttpAsync");

            try
            {
                HttpRequest httpRequest = new HttpRequest();

                // The cache key is the API path with a fixed suffix, passed to RequestData next to
                // the request itself.
                var apiCacheKey = inputData.API + "/firstscreen/cachekey";
                jsonData = await httpRequest.RequestData(inputData, RequestMethodType.GET, apiCacheKey);

                // A false result means the server returned a client error code, so parsing and the
                // listener are both skipped.
                if (!CheckToRequestAgain(jsonData))
                {
                    return;
                }
            }
            catch (WebException webException)
            {
                // If there is an error in HTTP connection, WebException Error is thrown(response is not null only in the ProtocolError.)                
                FSLogger.ErrorC("Status: %s1", FSLogger.GetEnumName(webException.Status));
                FSLogger.ErrorC("Message: %s1", webException.Message);

                // The response object exists only for protocol errors, and closing it releases the
                // underlying connection.
                webException?.Response?.Close();
            }
            catch (UriFormatException e)
            {
                FSLogger.Error(e);
            }
            catch (TaskCanceledException e)
            {
                FSLogger.Error(e);
            }
            catch (OperationCanceledException e)
            {
                FSLogger.Error(e);
            }
            catch (InvalidOperationException e)
            {
                FSLogger.Error(e);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            FSLogger.DebugC("JSON DATA // : %s1", jsonData);

            // Any exception above leaves jsonData as "", so every request failure ends here
            // without notifying the listener.
            if (string.IsNullOrEmpty(jsonData))
            {
                FSLogger.ErrorC("json data is null");
                return;
            }

            try
            {
                ret = ParseJson(jsonData);
                listener?.OnComplete(ret);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

        }

        /// <summary>
        /// Returns true to continue processing and false only for a business error code from 4001
        /// to 4999. An empty body, JSON that won't parse, a missing rsp.err.code, or a code too
        /// short to split all return true.
        /// </summary>
        private bool CheckToRequestAgain(string jsonData)
        {
            if (string.IsNullOrEmpty(jsonData))
            {
                return true;
            }
            try
            {
                JObject jo = JObject.Parse(jsonData);

                if (jo["rsp"] != null)
                    if (jo["rsp"]["err"] != null)
                        if (jo["rsp"]["err"]["code"] != null)
                        {
                            string headCode = jo["rsp"]["err"]["code"].ToString();

                            // The code string holds a three-digit HTTP status followed by a
                            // business code; for example, "4004012" splits into 400 and 4012, and
                            // 4012 stops processing. The HTTP part is parsed only as part of this
                            // split.
                            int httpCode = int.Parse(headCode.Substring(0, 3), NumberStyles.Any, CultureInfo.InvariantCulture);
                            int businessCode = int.Parse(headCode.Substring(3), NumberStyles.Any, CultureInfo.InvariantCulture);

                            if (businessCode >= 4001 && businessCode <= 4999)
                            {
                                FSLogger.DebugC("Don't request again because of client error. error code[%d1]", businessCode);
                                return false;
                            }
                        }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC(jsonData);
                FSLogger.ErrorC(e.Message);
            }

            return true;
        }

        internal virtual bool ParseJson(string rawData)
        {
            bool result = false;
            try
            {
                FSLogger.DebugC("json:%s1", rawData);
                if (string.IsNullOrEmpty(rawData))
                {
                    return false;
                }

                JObject jo = JObject.Parse(rawData);
                // The response must have rsp.launcher; without it, the cache on disk and in memory
                // is left unchanged.
                if (jo["rsp"] == null || jo["rsp"]["launcher"] == null)
                {
                    FSLogger.DebugC("The JSON is different.");
                    return false;
                }
                // Reloads the disk file first so that GetIconPathFromCache can match apps against
                // icons downloaded in an earlier run, even in a fresh instance.
                LoadCache();

                List<Data> newCache = new List<Data>();

                JArray launcher = JArray.Parse(jo["rsp"]["launcher"].ToString());

                foreach (JObject launcherObject in launcher)
                {
                    ParseAppData(newCache, launcherObject.ToString());
                }

                // The new list replaces the old one entirely, so apps no longer in the response
                // drop out of the cache.
                SaveCache(newCache);
                result = true;
            }
            catch (JsonReaderException e)
            {
                FSLogger.DebugC("JsonReaderException : %s1", e.Message);
            }
            catch (IOException e)
            {
                // An IOException, for example from opening the cache file in LoadCache, leaves
                // this method and is caught by DoHttpAsync's handler.
                throw e;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return result;
        }

        /// <summary>
        /// Expands one launcher entry: each element of its apps array becomes one Data record, and
        /// all of them get the entry's contentId.
        /// </summary>
        private void ParseAppData(List<Data> list, string json)
        {
            FSLogger.DebugC("json:%s1", json);
            JObject jo = JObject.Parse(json);
            if (jo["apps"] == null)
            {
                FSLogger.DebugC("null");
                return;
            }

            JArray apps = JArray.Parse(jo["apps"].ToString());
            // contentId must be present once apps exists; without it this line throws and the
            // whole parse ends in ParseJson's handler.
            string contentId = jo["contentId"].ToString();

            foreach (JObject appObject in apps)
            {
                Data data = new Data();

                /* Mandatory Item */
                if (appObject["icon"] == null)
                    FSLogger.Exception(new ArgumentNullException("No icon info"));

                data.icon = appObject["icon"].ToString();

                /* Optional Item */
                data.appId = appObject["appId"]?.ToString();
                data.contentId = contentId;
                data.icon_r = appObject["icon_r"]?.ToString();
                // These two fixed values mark every record as a launcher app, whatever the server
                // sent.
                data.launcherApp = "true";
                data.launcherAppType = "LAUNCHER";
                data.order = appObject["order"]?.ToString();
                data.title = appObject["title"]?.ToString();
                data.titleLang = appObject["titleLang"]?.ToString();

                // Reuses icon paths from the old cache when they still pass validation; otherwise
                // the icons are downloaded again.
                bool result = GetIconPathFromCache(data);
                if (result == false)
                {
                    // All three Icon slots share one IconResult callback object, and only normal
                    // and focused are read back afterwards.
                    Icons icons = new Icons(new Icons.Icon(iconResult), new Icons.Icon(iconResult), new Icons.Icon(iconResult));
                    FSWebApp.RequestIcon(data.appId, data.icon, ref icons);
                    data.normalIcon = icons.normal.icon;
                    data.focusedIcon = icons.focused.icon;
                }

                list.Add(data);
            }
        }

        internal virtual void SaveCache(List<Data> newCache)
        {
            try
            {
                // A failure to create the directory is logged and writing is still tried; the file
                // write then fails and is logged inside the lock.
                global::System.IO.DirectoryInfo dir = new global::System.IO.DirectoryInfo(FROM_SMARTHUB_TO_FS_PATH);
                if (!dir.Exists)
                {
                    dir.Create();
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            lock (autolock)
            {
                try
                {
                    FileInfo file = new FileInfo(FROM_SMARTHUB_TO_FS_File);
                    // FileMode.Create truncates an existing file, so the file always holds just
                    // the newest list.
                    using (FileStream stream = file.Open(FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            string json = JsonConvert.SerializeObject(newCache, Formatting.Indented);
                            sw.Write(json);
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC(e.Message);
                }

                // The in-memory cache is replaced even when the file write failed, so memory and
                // disk can differ until the next save.
                makeYourSmartHubDataCache = newCache;
            }
        }

        /// <summary>
        /// Reads the file outside the lock and takes the lock only to swap in the result. A missing
        /// file, a null deserialization or a parse error leaves the current cache unchanged.
        /// </summary>
        internal virtual void LoadCache()
        {
            bool fileExist = File.Exists(FROM_SMARTHUB_TO_FS_File);
            if (fileExist)
            {
                using (StreamReader sr = new StreamReader(FROM_SMARTHUB_TO_FS_File))
                {
                    try
                    {
                        string data = sr.ReadToEnd();
                        List<Data> loadedCache = JsonConvert.DeserializeObject<List<Data>>(data);

                        if (loadedCache != null)
                        {
                            lock (autolock)
                            {
                                makeYourSmartHubDataCache = loadedCache;
                            }
                        }
                    }
                    catch (JsonSerializationException e)
                    {
                        FSLogger.DebugC("JsonSerializationException: %s1", e.Message);
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first record with the same appId is checked; if its icons fail validation the
        /// loop stops and the method returns false, and later duplicates are not tried. Two null
        /// appIds count as a match.
        /// </summary>
        private bool GetIconPathFromCache(Data appInfo)
        {
            lock (autolock)
            {
                if (makeYourSmartHubDataCache != null)
                {
                    foreach (Data oldCache in makeYourSmartHubDataCache)
                    {
                        if (appInfo.appId == oldCache.appId)
                        {
                            FSLogger.DebugC("%s1 is exist in makeYourSmartHubDataCache", appInfo.appId);

                            if (ImageChecker.CheckImageValidation(oldCache.normalIcon) &&
                                ImageChecker.CheckImageValidation(oldCache.focusedIcon))
                            {
                                FSLogger.InfoC("Icon files of %s1 are exist.", appInfo.appId);
                                appInfo.normalIcon = oldCache.normalIcon;
                                appInfo.focusedIcon = oldCache.focusedIcon;
                                return true;
                            }
                            else
                            {
                                FSLogger.ErrorC("%s1 is not valid", appInfo.appId);
                                break;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Public fields are serialized under their own names by JsonConvert, so renaming one
        /// changes the file format that LoadCache reads back.
        /// </summary>
        public class Data
        {
            public string appId;
            public string contentId;
            public string focusedIcon;
            public string icon_r;
            public string icon;
            public string launcherApp;
            public string launcherAppType;
            public string normalIcon;
            public string order;
            public string title;
            public string titleLang;
            public string url;
        }

        private class IconResult : FSFileDownloader.FSResult
        {
            /// <summary>
            /// Logs the source URL, the target file name and the result, then leaves all handling
            /// to the base class.
            /// </summary>
            public override void OnFSResult(FSDLResult result, FSDownloadManager.FSUrl url)
            {
                FSLogger.DebugC("OnFSResult %s1, %s2, %s3", url.srcUrl, url.fullfilename, FSLogger.GetEnumName(result));
                base.OnFSResult(result, url);
            }
        }
#pragma warning restore 1591
    }
}
