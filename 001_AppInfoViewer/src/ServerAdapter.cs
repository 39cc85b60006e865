/*
 * Fetches the list of built-in apps and the supported versions of one app from a store server
 * whose domain is read from vconf, and exposes the parsed results as lists. LoadAppListAsync
 * drives the app-list fetch with retries and records the outcome in Response. GetAppListAsync
 * builds the query and headers, sends a conditional GET with a cached ETag, and on 304 reuses the
 * body cached in Preference or else parses and caches a fresh one. ParseAppList and
 * ParseAppVersions deserialize with Newtonsoft.Json and throw on empty, null or "fail" responses,
 * which the retry loop catches. One shared instance holds the cached domain and both result lists.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;
using Tizen;
using Tizen.Applications;
using Tizen.TV.DownloadableApplications.ComSS;
using Tizen.TV.System;

namespace AppInfoViewer
{
    /// <summary>
    /// Holds one app entry copied out of the server response by ParseAppList.
    /// </summary>
    internal class ServerData
    {
        public string PackageId { get; set; }
        public string Version { get; set; }
        public string TargetGroupTag { get; set; }
        public string BgUpdateMode { get; set; }
    }

    /// <summary>
    /// LoadAppListAsync waits ten seconds before retrying when this is thrown.
    /// </summary>
    internal class InvalidATokenException : Exception
    {
        public InvalidATokenException(string message) : base(message)
        {

        }
    }

    /// <summary>
    /// Raised by both parsers when the server body reports status "fail", carrying its error code
    /// and message.
    /// </summary>
    internal class FailedResponseException : Exception
    {
        public FailedResponseException(string message) : base(message)
        {

        }
    }

    internal class ServerAdapter
    {
        private readonly string VCONF_URL_STORE = @"rtc/db/comss/gpmurl/store";
        private readonly string API_GET_BUILTIN_APPS = @"/store/conf/builtin/v1/checkversion?";
        private readonly string API_GET_APP_VERSIONS = @"/internal/{AppId}/support/versions";

        /// <summary>
        /// Cached by GetServerDomain after the first non-null vconf read.
        /// </summary>
        private string serverDomain = null;

        /// <summary>
        /// ParseAppList clears and refills this same list, so callers holding a reference see each
        /// update.
        /// </summary>
        public List<ServerData> AppInfoList { get; private set; } = new List<ServerData>();
        /// <summary>
        /// ParseAppVersions replaces this list rather than refilling it, so a reference taken
        /// before a call keeps the old, cleared list.
        /// </summary>
        public List<string> AppVersionList { get; private set; } = new List<string>();

        /// <summary>
        /// Number of attempts LoadAppListAsync makes.
        /// </summary>
        private readonly int MAX_TRY = 2;

        private static volatile ServerAdapter instance;
        private static object syncRoot = new Object();

        /// <summary>
        /// Set to Failed at the start of each LoadAppListAsync call and to Ok only after a full
        /// fetch and parse succeed.
        /// </summary>
        public ResponseStatus Response { get; private set; }

        public enum ResponseStatus
        {
            NetworkNotConnected,
            Ok,
            Failed,
        }

        /// <summary>
        /// Double-checked locking: the volatile field and the second null check under the lock
        /// ensure only one instance is created even if several threads race on first access.
        /// </summary>
        internal static ServerAdapter Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new ServerAdapter();
                        }
                    }
                }

                return instance;
            }
        }

        private ServerAdapter()
        {
        }

        ~ServerAdapter()
        {
        }

        /// <summary>
        /// Reads the store URL from vconf once and reuses it; if vconf yields null, the read is
        /// repeated on the next call.
        /// </summary>
        private string GetServerDomain()
        {
            if (serverDomain == null)
            {
                serverDomain = Vconf.GetString(VCONF_URL_STORE);
            }
            Log.Info(ComDef.LOG_TAG, "server domain: " + serverDomain);

            return serverDomain;
        }

        /// <summary>
        /// The loop runs at most MAX_TRY (2) times because i is incremented in the condition, so
        /// the body sees i = 1 and then i = 2. Exceptions are logged and swallowed, so callers
        /// learn the outcome only through Response.
        /// </summary>
        internal async Task LoadAppListAsync()
        {
            Response = ResponseStatus.Failed;

            for (int i = 0; i++ < MAX_TRY; )
            {
                try
                {
                    await GetAppListAsync();
                    Response = ResponseStatus.Ok;
                    break;
                }
                catch (InvalidATokenException e)
                {
                    Log.Error(ComDef.LOG_TAG, e.Message);

                    // On the last attempt the loop stops instead of sleeping; Thread.Sleep blocks
                    // the current thread for the wait.
                    if (i == MAX_TRY)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(10000);
                    }
                }
                catch (Exception e) when (e is Newtonsoft.Json.JsonReaderException || e is Newtonsoft.Json.JsonSerializationException)
                {
                    Log.Error(ComDef.LOG_TAG, e.Message);
                    Log.Info(ComDef.LOG_TAG, "Failed to parse app list. Load app list from server again");
                    if (Preference.Contains(ComDef.AppListResponseKey))
                    {
                        Preference.Remove(ComDef.AppListResponseKey);
                    }
                    continue;
                }
                catch (Exception e)
                {
                    Log.Error(ComDef.LOG_TAG, e.Message);

                    if (i == MAX_TRY)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
        }

        /// <summary>
        /// The ETag is returned only while a cached body also exists, since a 304 answer is usable
        /// only when there is a stored body to parse.
        /// </summary>
        private string GetETag()
        {
            string etag = null;

            if (Preference.Contains(ComDef.ETagKey) && Preference.Contains(ComDef.AppListResponseKey))
            {
                etag = Preference.Get<string>(ComDef.ETagKey);
            }

            Log.Info(ComDef.LOG_TAG, "ETag: " + etag);
            return etag;
        }

        /// <summary>
        /// Every header value is computed fresh for each request; the AToken and DUID are read from
        /// ComUtils at the moment of the call.
        /// </summary>
        private void AddCommonHeaders(HttpRequestMessage request)
        {
            request.Headers.Add("Cache-Control", "no-cache");
            request.Headers.Add("Accept", "application/json");
            // Client identifier: the software version and the info link joined with '+' between a
            // fixed prefix and a fixed suffix.
            request.Headers.Add("SmartTVClient", @"OTN-FW/" + ComUtils.GetSwVersion() + @"+" + ComUtils.GetInfoLink() + @"+Volt/1.1");
            request.Headers.Add("AToken", ComUtils.GetAToken());
            request.Headers.Add("DUID", ComUtils.GetDUID());
            request.Headers.Add("X-Vd-Caller", ComDef.APPLICATION_ID);
            request.Headers.Add("LocalTime", DateTime.Now.ToLocalTime().ToString(ComDef.DATE_TIME_FORMAT));
            // TryAddWithoutValidation adds the stored ETag without header-format validation.
            request.Headers.TryAddWithoutValidation("If-None-Match", GetETag());
        }

        /// <summary>
        /// Builds the check-version query, sends a conditional GET and passes the body to
        /// ParseAppList; network and parse errors propagate to LoadAppListAsync.
        /// </summary>
        private async Task GetAppListAsync()
        {
            string requestUri = GetServerDomain();
            requestUri += API_GET_BUILTIN_APPS;
            // Each parameter ends with '&', so the query reads like
            // modelid=M&firmcode=F&countrycode=C&vdlangcode=L&, and timestamp is appended last
            // without one.
            requestUri += "modelid=" + ComUtils.GetModelID() + "&";
            requestUri += "firmcode=" + ComUtils.GetInfoLink() + "&";
            requestUri += "countrycode=" + ComUtils.GetCountryCode() + "&";
            requestUri += "vdlangcode=" + ComUtils.GetLanguageCode() + "&";

            // The target group tag is sent only when it is non-empty.
            string targetGroupTag = ComUtils.GetTargetGroupTag();
            if (!string.IsNullOrEmpty(targetGroupTag))
            {
                requestUri += "targetgrouptag=" + targetGroupTag + "&";
            }

            string manufacturer = ComUtils.GetManufacturer();
            // The vendor code is sent only for manufacturers other than QUAVILOR, compared
            // case-insensitively.
            if (string.Compare(manufacturer, "QUAVILOR", StringComparison.OrdinalIgnoreCase) != 0)
            {
                requestUri += "vdvendorcode=" + manufacturer + "&";
            }

            // Milliseconds since the Unix epoch; for example, 1.5 seconds after the epoch gives
            // 1500, with any fraction truncated by the cast.
            requestUri += "timestamp=" + ((Int64)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();
            Log.Info(ComDef.LOG_TAG, "Request Uri : " + requestUri);

            using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri))
            {
                AddCommonHeaders(httpRequestMessage);

                // Bodies compressed with gzip or deflate are decompressed before they are read.
                HttpClientHandler httpClientHandler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                };

                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {
                    using (HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequestMessage))
                    {
                        if (httpResponseMessage == null)
                        {
                            Log.Info(ComDef.LOG_TAG, "GetAppList response is null");
                            httpClient.Dispose();
                            return;
                        }

                        Log.Info(ComDef.LOG_TAG, httpResponseMessage.StatusCode.ToString());
                        // On 304 the previously cached body is parsed instead of the response; if
                        // none is cached, ParseAppList receives null and throws, which leads to a
                        // retry.
                        if (httpResponseMessage.StatusCode == HttpStatusCode.NotModified)
                        {
                            string response = null;

                            if (Preference.Contains(ComDef.AppListResponseKey))
                            {
                                response = Preference.Get<string>(ComDef.AppListResponseKey);
                            }

                            ParseAppList(response);
                        }
                        else
                        {
                            // Any status other than 304 is treated as a fresh body. Only the first
                            // ETag value is kept; HttpHeaders.GetValues throws when the header is
                            // absent, which ends this attempt.
                            string etag = null;

                            foreach (var value in httpResponseMessage.Headers.GetValues(ComDef.ETagKey))
                            {
                                etag = value;
                                break;
                            }

                            using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                            {
                                using (StreamReader streamReader = new StreamReader(stream))
                                {
                                    string response = await streamReader.ReadToEndAsync();
                                    ParseAppList(response);

                                    // The body and its ETag are cached only after ParseAppList
                                    // succeeds, so a body that fails to parse never becomes the
                                    // cached copy.
                                    Preference.Set(ComDef.AppListResponseKey, response);
                                    Preference.Set(ComDef.ETagKey, etag);
                                }
                            }

                            etag = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Throws on an empty body, a null deserialization or a status of "fail". AppInfoList is
        /// cleared before the new entries are added, so repeated loads add no duplicates.
        /// </summary>
        private void ParseAppList(string jsonString)
        {
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                throw new ArgumentNullException("appList");
            }

            Log.Info(ComDef.LOG_TAG, "AppList result: " + jsonString);
            AppDataResponse response = JsonConvert.DeserializeObject<AppDataResponse>(jsonString);
            if (response == null)
            {
                throw new Exception("Failed to deserialize server response");
            }
            else if (response.Response.Status.Equals("fail"))
            {
                throw new FailedResponseException("Response status is 'fail'. " + "code: " + response.Response.ErrorData.Code + ", message: " + response.Response.ErrorData.Message);
            }

            AppInfoList.Clear();
            foreach (AppData appData in response.Response.AppList)
            {
                // bgUpdateMode is copied from the lower-case member of AppData into BgUpdateMode.
                ServerData serverData = new ServerData
                {
                    PackageId = appData.PackageId,
                    Version = appData.Version,
                    TargetGroupTag = appData.TargetGroupTag,
                    BgUpdateMode = appData.bgUpdateMode,
                };

                AppInfoList.Add(serverData);
            }
        }

        /// <summary>
        /// Fetches the supported versions of one app. Unlike the app list, this uses no ETag, no
        /// caching and no retry, so exceptions reach the caller.
        /// </summary>
        internal async Task GetAppVersionsAsync(string strAppId)
        {
            string requestUri = GetServerDomain();
            // strAppId is inserted into the path as given, without escaping.
            requestUri += "/apps/internal/" + strAppId + "/support/versions";
            Log.Info(ComDef.LOG_TAG, "Request Uri : " + requestUri);

            using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri))
            {
                httpRequestMessage.Headers.Add("Cache-Control", "no-cache");
                httpRequestMessage.Headers.Add("Accept", "application/json");
                httpRequestMessage.Headers.Add("SmartTVClient", "OTN-FW/" + ComUtils.GetSwVersion() + "+" + ComUtils.GetInfoLink() + "+Volt/1.1");
                httpRequestMessage.Headers.Add("AToken", ComUtils.GetAToken());
                httpRequestMessage.Headers.Add("DUID", ComUtils.GetDUID());
                httpRequestMessage.Headers.Add("X-Vd-Caller", ComDef.APPLICATION_ID);
                httpRequestMessage.Headers.Add("LocalTime", DateTime.Now.ToLocalTime().ToString(ComDef.DATE_TIME_FORMAT));

                HttpClientHandler httpClientHandler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                };
                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {
                    using (HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(httpRequestMessage))
                    {
                        if (httpResponseMessage == null)
                        {
                            Log.Info(ComDef.LOG_TAG, "GetAppVersionsAsync response is null");
                            httpClient.Dispose();
                            return;
                        }
                        Log.Info(ComDef.LOG_TAG, httpResponseMessage.StatusCode.ToString());
                        // The body is read and parsed whatever the status code.
                        using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                        {
                            using (StreamReader streamReader = new StreamReader(stream))
                            {
                                string result = await streamReader.ReadToEndAsync();
                                Log.Info(ComDef.LOG_TAG, "result: " + result);
                                ParseAppVersions(result);
                            }
                        }
                    }
                }
            }
        }

        private void ParseAppVersions(string jsonString)
        {
            // The list is cleared before validation, so a call that throws leaves AppVersionList
            // empty.
            AppVersionList.Clear();
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                throw new ArgumentNullException("appVersions");
            }

            Log.Info(ComDef.LOG_TAG, "appVersions result: " + jsonString);
            AppVersionsResponse response = JsonConvert.DeserializeObject<AppVersionsResponse>(jsonString);
            if (response == null)
            {
                throw new Exception("Failed to deserialize server response");
            }
            else if (response.Response.Status.Equals("fail"))
            {
                throw new FailedResponseException("Response status is 'fail'. " + "code: " + response.Response.ErrorData.Code + ", message: " + response.Response.ErrorData.Message);
            }

            // Assigns the deserialized list itself rather than copying it into the existing one.
            AppVersionList = response.Response.AppVersions;

            // After a successful parse, creates the file or truncates it to zero length and closes
            // it at once, writing no data.
            FileStream fs = new FileStream("/tmp/appinfoviewer_appversions", FileMode.Create, FileAccess.Write);
            fs.Close();
        }
    }
}
