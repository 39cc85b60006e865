/*
 * Sends REST calls through HttpWebRequest and returns the response body as a string. It builds the
 * URI, headers, tokens and query parameters from a RequestDataPackage and from system
 * configuration. MakeUri produces the URI that RequestData and CallRestAPI take, and
 * CheckRequestStatus is a separate check that throws when a request must not be sent. GET calls to
 * the same URI are shared: the first caller sends the request through CallRestAPI, while the
 * others wait on a ManualResetEvent held in requestList and then read the stored result. POST, PUT
 * and DELETE go straight to CallRestAPI. Each attempt passes through SetCommonHeader,
 * SetRequestHeader, SendRequest and GetResultFromResponse, which applies ETag caching and reacts
 * to selected error codes.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Security;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Security.Authentication;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Tizen.Applications;
using Tizen.TV.DownloadableApplications.ComSS;
using Tizen.TV.Network.Curl;
using Tizen.TV.System;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Common.HttpRequest
{
    /// <summary>
    /// Holds the shared GET bookkeeping in requestList, guarded by requestLock, so callers only
    /// share in-flight GETs when they use the same instance.
    /// </summary>
    internal class HttpRequestST
    {
        /// <summary>
        /// Maps a full request URI to its in-flight GET entry; an entry lives from the first
        /// caller's GetRequestEvent until the last caller's finally block in RequestData drops
        /// referenceCount to zero.
        /// </summary>
        private Dictionary<string, RequestBlock> requestList = new Dictionary<string, RequestBlock>();
        /// <summary>
        /// Guards requestList and every RequestBlock field that is read or written across threads.
        /// </summary>
        private object requestLock = new object();

        /// <summary>
        /// Maximum attempts per CallRestAPI call; the GET wait in RequestData is sized from the
        /// same per-attempt timeout.
        /// </summary>
        private const int RETRY_COUNT = 3;
        /// <summary>
        /// Fallback reported in the SmartTVClient header when the constructor cannot find the
        /// assembly or read its product version.
        /// </summary>
        private string COBA_VERSION = "1.0.0";
        /// <summary>
        /// Chunk length for logging long URIs; the logging loops print at most two chunks, so for a
        /// 300-character line only characters 0 to 269 appear and the last 30 are not logged.
        /// </summary>
        private const int LOG_URI_SPLIT = 135;

        public HttpRequestST()
        {
            try
            {
                // Searches the loaded assemblies for the common library by its simple name and
                // takes its product version; any exception is logged and the default is kept.
                AppDomain currentDomain = AppDomain.CurrentDomain;
                Assembly[] asm =  currentDomain.GetAssemblies();
                foreach(Assembly tempAsm in asm)
                {
                    if (tempAsm.GetName().Name == "Tizen.TV.Service.CoBA.Common")
                    {
                        // ProductVersion is read from the file version resource at the assembly's
                        // Location on disk.
                        FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(tempAsm.Location);
                        COBA_VERSION = myFileVersionInfo.ProductVersion;
                        break;
                    }
                }
                FSLogger.ErrorC("Tizen.TV.Service.CoBA.Common:%s1", COBA_VERSION);
            }
            catch(Exception e)
            {
                FSLogger.ErrorC("Message : %s1", e.Message);
            }
        }

        ~HttpRequestST()
        {
        }

        // Make Comss API call, and response data as string through here
        // after these call, convert string data to model
        internal String RequestData(string uri, RequestDataPackage data, RequestMethodType method, string cacheKey, CancellationToken cancellation, IHttpRequestResultListener listener = null, object userData = null)
        {
            // GET calls are deduplicated per URI: only the caller for which GetRequestEvent
            // returns true runs CallRestAPI, and every caller, including that one, then waits on
            // the shared event and reads the stored Result. POST, PUT and DELETE run CallRestAPI
            // directly and return the body or an empty string. Only GET notifies the listener.
            FSLogger.DebugC("RequestData");

            // Stays empty when the GET entry has no stored result, or when a non-GET result has no
            // body.
            string responseData = "";
            try
            {
                switch(method)
                {
                    case RequestMethodType.GET:
                        // Registers this caller before the cancellation check, so the finally
                        // block always finds the entry it decrements.
                        bool isActive = GetRequestEvent(uri, out ManualResetEvent block);

                        cancellation.ThrowIfCancellationRequested();

                        // Only the first caller for this URI sends; CallRestAPI sets the event in
                        // its finally block even on failure, which wakes the waiters.
                        if (isActive)
                        {
                            CallRestAPI(uri, data, method, cacheKey, cancellation);
                            cancellation.ThrowIfCancellationRequested();
                        }

                        FSLogger.InfoC("Wait One:: %s1", uri);

                        // Waits TimeOut*3+3000 ms, one TimeOut per attempt plus room for the
                        // one-second retry pauses; with a TimeOut of 5000 that is 18000 ms. The
                        // sending caller's event is already set by now, so it passes straight
                        // through.
                        if (block.WaitOne(data.TimeOut * 3 + 3000))
                        {
                            FSLogger.InfoC("After Wait: %s1", uri);
                            lock (requestLock)
                            {
                                if (requestList.ContainsKey(uri))
                                {
                                    // A null result means the sending caller failed, was canceled
                                    // or stored nothing, so waiters report Error with an empty
                                    // body.
                                    RequestResultType resultType = RequestResultType.Error;
                                    if (requestList[uri].result != null)
                                    {
                                        responseData = requestList[uri].result.ResponseData;
                                        resultType = requestList[uri].result.ResultType;
                                    }
                                    if (listener != null)
                                        SendResponse(listener, data, responseData, resultType, userData);
                                }
                            }
                        }
                        else
                        {
                            // On timeout the listener still hears back once, with Error, before
                            // the exception leaves.
                            FSLogger.ErrorC("Time out: %s1", uri);
                            if (listener != null)
                                SendResponse(listener, data, "", RequestResultType.Error, userData);
                            throw new TaskCanceledException("Failed to get response");
                        }
                        break;
                    case RequestMethodType.POST:
                    case RequestMethodType.PUT:
                    case RequestMethodType.DELETE:
                        // There is no sharing or waiting here: each non-GET call sends its own
                        // request, and exceptions from CallRestAPI reach the caller.
                        Result result = CallRestAPI(uri, data, method, cacheKey, cancellation);

                        if (result != null && !string.IsNullOrEmpty(result.ResponseData))
                            responseData = result.ResponseData;
                        break;
                    default:
                        break;

                }
            }
            finally
            {
                // Releases this caller's reference; the last caller out removes the entry, so a
                // later GET to the same URI starts a fresh request and does not reuse an old
                // result.
                if (method == RequestMethodType.GET)
                {
                    lock(requestLock)
                    {
                        requestList[uri].referenceCount--;
                        if (requestList[uri].referenceCount == 0)
                        {
                            FSLogger.InfoC("Remove block: %s1", uri);
                            requestList.Remove(uri);
                        }
                    }
                }
            }
            return responseData;
        }

        /// <summary>
        /// Makes up to RETRY_COUNT attempts and returns the Result of the first one that completes.
        /// A thrown attempt is logged and retried at once unless the token is canceled or it was
        /// the last try, in which case the exception is rethrown. A null GET result is retried
        /// after a one-second pause. For GET, the result is also copied into requestList, and the
        /// shared event is always set on exit.
        /// </summary>
        private Result CallRestAPI(string uri, RequestDataPackage data, RequestMethodType method, string cacheKey, CancellationToken cancellation)
        {
            FSLogger.InfoC("CallRestAPI: %s1", uri);
            Result result = null;

            try
            {
                for (int tryIndex = 1; tryIndex <= RETRY_COUNT; tryIndex++)
                {
                    try
                    {
                        cancellation.ThrowIfCancellationRequested();

                        string logString = string.Format("Try[{0}/{1}] {2}", tryIndex, RETRY_COUNT, uri);
                        // Logs the line in LOG_URI_SPLIT-sized pieces, at most two; a line of 135
                        // characters or fewer is logged whole.
                        for (int count = 1; count <= 2; count++)
                        {
                            if (logString.Length <= LOG_URI_SPLIT)
                            {
                                FSLogger.ErrorC("%s1", logString);
                                break;
                            }
                            else
                                FSLogger.ErrorC("%s1", logString.Substring(0, LOG_URI_SPLIT));

                            logString = logString.Substring(LOG_URI_SPLIT);
                        }

                        // A new request is built for every attempt because an HttpWebRequest
                        // cannot be sent twice.
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

                        // SetCommonHeader sets the method, body, tokens and cache headers first;
                        // SetRequestHeader then lets the package's own headers override any of
                        // them.
                        SetCommonHeader(ref request, data, method, cacheKey, cancellation);

                        SetRequestHeader(ref request, data);

                        HttpWebRequest redirectRequest;
                        // When the test hook supplies a replacement request for this API, that
                        // request is sent instead and its URI and headers are logged.
                        if(RedirectionTest.CheckRedirectedTestCase(data.API, request, out redirectRequest))
                        {
                            FSLogger.ErrorC("[Test] %s1", redirectRequest.RequestUri.ToString());
                            request = redirectRequest;
                            FSLogger.ErrorC("[Check] %s1", request.RequestUri.ToString());
                            foreach(var value in request.Headers)
                            {
                                FSLogger.ErrorC("[Check] %s1", value.ToString());
                            }
                        }

                        // Set after the possible replacement, so it applies to whichever request
                        // is actually sent.
                        request.KeepAlive = false;

                        result = SendRequest(request, cacheKey, data.TimeOut);

                        // Non-GET calls stop after the first attempt that returns. A canceled GET
                        // stops without storing a result, which leaves the waiters with Error.
                        if (method != RequestMethodType.GET || cancellation.IsCancellationRequested == true)
                        {
                            break;
                        }
                        else
                        {
                            if (result != null)
                            {
                                FSLogger.InfoC("Success! [%s1]", uri);
                                if (method == RequestMethodType.GET)
                                {
                                    lock (requestLock)
                                    {
                                        // Stores a copy for the callers waiting in RequestData
                                        // before the finally block sets the event.
                                        requestList[uri].result = new Result { ResponseData = result.ResponseData, ResultType = result.ResultType };
                                    }
                                }
                                break;
                            }
                            else
                            {
                                // Checks the token before pausing, so a canceled request does not
                                // sleep before the next attempt.
                                cancellation.ThrowIfCancellationRequested();
                                // retry HTTP Request
                                Thread.Sleep(1000);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);

                        // Cancellation and a failure on the last attempt are rethrown; any earlier
                        // failure falls through to the next loop pass without the one-second
                        // pause.
                        if (cancellation.IsCancellationRequested)
                        {
                            FSLogger.ErrorC("Task is canceled");
                            throw e;
                        }

                        if (tryIndex == RETRY_COUNT)
                        {
                            FSLogger.ErrorC("Failed to get response 3 tiems");
                            throw e;
                        }
                    }
                }
            }
            finally
            {
                // Setting the event in finally wakes every waiter on this URI, whether the
                // attempts succeeded, failed or were canceled.
                if (method == RequestMethodType.GET)
                {
                    lock (requestLock)
                    {
                        FSLogger.InfoC("[block.Set] %s1", uri);
                        requestList[uri].block.Set();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a Result for any response the server sent, including error statuses, and throws
        /// only when there is no response or the failure is not a protocol error.
        /// </summary>
        private Result SendRequest(HttpWebRequest request, string cacheKey, int timeout)
        {
            try
            {
                string logString = "SendRequest: [" + request.RequestUri.ToString() + "]";
                for (int count = 1; count <= 2; count++)
                {
                    if (logString.Length <= LOG_URI_SPLIT)
                    {
                        FSLogger.InfoC("%s1", logString);
                        break;
                    }
                    else
                        FSLogger.InfoC("%s1", logString.Substring(0, LOG_URI_SPLIT));

                    logString = logString.Substring(LOG_URI_SPLIT);
                }

                // The using block disposes the response after its body has been read into the
                // Result.
                using (HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse())
                {
                    return GetResultFromResponse(httpResponse, cacheKey, timeout);
                }
            }
            catch (WebException webException)
            {
                // When there is no response, such as after a connection failure or a timeout, the
                // exception is rethrown so that CallRestAPI can retry.
                FSLogger.ErrorC("WebException.Message: %s1", webException.Message);
                FSLogger.ErrorC("WebException.Status: %s1", FSLogger.GetEnumName(webException.Status));

                if (webException.Response == null)
                {
                    FSLogger.ErrorC("WebException.Response is null.");
                    FSLogger.Error(webException);
                    throw webException;
                }

                // Error statuses arrive as a ProtocolError WebException that still carries the
                // response, so they go through the same status handling as a success.
                if (webException.Status == WebExceptionStatus.ProtocolError)
                {
                    using (HttpWebResponse httpResponse = (HttpWebResponse)webException.Response)
                    {
                        return GetResultFromResponse(httpResponse, cacheKey, timeout);
                    }
                }
                else
                {
                    throw webException;
                }
            }
            catch (Exception e)
            {
                // Other exceptions are logged here and rethrown to CallRestAPI's retry loop.
                FSLogger.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Reads the whole body first and starts from Error, so any status not listed below returns
        /// that body marked Error. A 200 is marked Updated, and for a GET with a cache key its ETag
        /// and body are stored. A 304 swaps in the body cached under cacheKey, marked Cached, or
        /// returns an empty Error when nothing is stored.
        /// </summary>
        private Result GetResultFromResponse(HttpWebResponse httpResponse, string cacheKey, int timeout = 0)
        {
            HttpStatusCode statusCode = httpResponse.StatusCode;
            FSLogger.ErrorC("statusCode: %s1", FSLogger.GetEnumName(statusCode));
            string responseData = GetResponseData(httpResponse, timeout);
            Result result = new Result { ResponseData = responseData, ResultType = RequestResultType.Error };

            switch (statusCode)
            {
                case HttpStatusCode.OK:
                    // httpResponse.Method echoes the request method, so POST, PUT and DELETE
                    // responses are never cached.
                    if (httpResponse.Method == "GET" && !string.IsNullOrEmpty(cacheKey))
                    {
                        string eTag = httpResponse.Headers["ETag"];
                        FSLogger.ErrorC("CacheKey: %s1", cacheKey);
                        FSLogger.ErrorC("ETag: %s1", eTag);
                        Singleton<ETagManager>.GetInstance().UpdateResponseCache(cacheKey, eTag, responseData);
                    }
                    result.ResultType = RequestResultType.Updated;
                    break;
                case HttpStatusCode.NotModified:
                    string cachedBody = "";
                    bool storedReponse = false;
                    if (!string.IsNullOrEmpty(cacheKey))
                        storedReponse = Singleton<ETagManager>.GetInstance().GetResponseBody(cacheKey, out cachedBody);

                    result.ResponseData = cachedBody;
                    result.ResultType = storedReponse ? RequestResultType.Cached : RequestResultType.Error;
                    break;
                case HttpStatusCode.Unauthorized:
                    FSLogger.ErrorC("responseData: %s1", responseData);
                    // For the two listed error codes, the token state in configuration is set to
                    // the Unauthorized status name; other codes and unparsable bodies only keep
                    // the Error result.
                    if (ParseErrorCode(responseData, out int serviceCode, out int errorCode))
                    {
                        if (errorCode == 4103 ||
                            errorCode == 4104)
                        {
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.AtokenState, HttpStatusCode.Unauthorized.ToString());
                        }                        
                    }
                    break;
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.InternalServerError:
                    FSLogger.ErrorC("responseData: %s1", responseData);
                    // Resets the SAT manager only when the parsed codes match CheckToAuthReset;
                    // the result stays Error either way.
                    if (ParseErrorCode(responseData, out serviceCode, out errorCode))
                    {
                        if (CheckToAuthReset(serviceCode, errorCode))
                        {
                            Singleton<SATManager>.GetInstance().Reset();
                        }
                    }
                    break;
            }
            return result;
        }

        // Get Response data from HttpWebResponse
        private string GetResponseData(HttpWebResponse httpWebResponse, int timeout = 0)
        {
            // Decompresses according to Content-Encoding, checking gzip before deflate, then reads
            // the whole body. A nonzero timeout bounds the read through FSTimeoutCall, and a read
            // that does not finish in time throws TaskCanceledException.
            string responseData = "";
            Stream responseStream = httpWebResponse.GetResponseStream();
            if (httpWebResponse.ContentEncoding != null)
            {
                FSLogger.DebugC("httpWebResponse.ContentEncoding.ToLower() -> %s1", httpWebResponse.ContentEncoding.ToLowerInvariant());
                if (httpWebResponse.ContentEncoding.ToLowerInvariant().Contains("gzip"))
                    responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
                else if (httpWebResponse.ContentEncoding.ToLowerInvariant().Contains("deflate"))
                    responseStream = new DeflateStream(responseStream, CompressionMode.Decompress);
            }

            // Disposing the reader also disposes the wrapped decompression and response streams.
            using (StreamReader readStream = new StreamReader(responseStream))
            {
                if (timeout != 0)
                {
                    bool ret = FSTimeoutCall.Run<object>(o =>
                     {
                         responseData = readStream.ReadToEnd();
                     }, null, timeout);

                    if (!ret)
                    {
                        FSLogger.InfoC("Timeout to read response [%s1]", httpWebResponse.ResponseUri.ToString());
                        throw new TaskCanceledException("Timeout");
                    }
                }
                else
                {
                    responseData = readStream.ReadToEnd();
                }
            }
            return responseData;
        }

        /// <summary>
        /// Expects a body shaped like {"rsp":{"err":{"code":...}}} whose code text holds a
        /// three-digit service code followed by the error code; for example, "1234567" gives
        /// service 123 and error 4567. Returns false, logging the exception, when the body is not
        /// JSON, the path is missing or the code text cannot be split and parsed; "123" fails
        /// because its error part is empty.
        /// </summary>
        private bool ParseErrorCode(string responseData, out int serviceCode, out int errorCode)
        {
            serviceCode = 0;
            errorCode = 0;
            try
            {
                JObject jobject = JObject.Parse(responseData);
                if (jobject["rsp"] != null && jobject["rsp"]["err"] != null && jobject["rsp"]["err"]["code"] != null)
                {
                    string valueCode = jobject["rsp"]["err"]["code"].ToString();
                    serviceCode = int.Parse(valueCode.Substring(0, 3), NumberStyles.Any, CultureInfo.InvariantCulture);
                    errorCode = int.Parse(valueCode.Substring(3), NumberStyles.Any, CultureInfo.InvariantCulture);
                    FSLogger.DebugC("serviceCode[%d1] errorCode[%d2]", serviceCode, errorCode);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return false;
        }
     
        /// <summary>
        /// True only for the one listed service code paired with one of the five listed error
        /// codes.
        /// </summary>
        private bool CheckToAuthReset(int serviceCode, int errorCode)
        {
            if (serviceCode == 178 &&
               (errorCode == 4011 ||
               errorCode == 4013 ||
               errorCode == 4014 ||
               errorCode == 4015 ||
               errorCode == 5001))
            {                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Under requestLock, either joins an existing entry by raising its count and returns
        /// false, so the caller only waits, or creates an entry with count 1, an unset event and no
        /// result and returns true, so the caller must send.
        /// </summary>
        private Boolean GetRequestEvent(string uri, out ManualResetEvent block)
        {
            block = null;
            Boolean isActive = false;

            lock (requestLock)
            {
                if (requestList.ContainsKey(uri))
                {
                    block = requestList[uri].block;
                    requestList[uri].referenceCount++;
                    isActive = false;
                    FSLogger.DebugC(">>Request same uri [%d1]", requestList[uri].referenceCount);
                }
                else
                {
                    block = new ManualResetEvent(false);
                    requestList.Add(uri, new RequestBlock(block));
                    requestList[uri].result = null;
                    isActive = true;
                    FSLogger.DebugC(">>First Request uri [%d1]", requestList[uri].referenceCount);
                }
            }
            return isActive;
        }

        /// <summary>
        /// Never returns false, because each failing check throws. An empty API gives
        /// ArgumentException; an unagreed disclaimer when tncRequired is set, or the PartnerRelease
        /// flag, gives InvalidOperationException.
        /// </summary>
        internal bool CheckRequestStatus(RequestDataPackage data)
        {
            FSLogger.DebugC("CheckRequestStatus");

            if (String.IsNullOrEmpty(data.API))
            {
                FSLogger.ErrorC("HttpRequest API is Null or Empty");
                throw new ArgumentException("HttpRequest API could not be Null or Empty");
            }

            Int32 isAgree;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DefaultDisclaimerAgree, out isAgree);
            FSLogger.DebugC("isAgree: %d1, tncRequired: %s1", isAgree, data.tncRequired ? "T" : "F");
            if (isAgree == 0 && data.tncRequired == true)
            {
                throw new InvalidOperationException("Disclaimer was not agreed");
            }

            Boolean isForCP;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.PartnerRelease, out isForCP);
            FSLogger.DebugC("isForCP:%s1", isForCP ? "T" : "F");
            if (isForCP)
            {
                throw new InvalidOperationException("PartnerRelease is true");
            }

            return true;
        }

        // Make URI for Rest API
        internal bool MakeUri(RequestDataPackage requestDataPacakge, out UriBuilder baseUri)
        {
            // Joins the domain and the API, inserting a slash only when the API does not start
            // with one and the domain does not end with one; for example, domain D and API svc/x
            // give D/svc/x. It then fills the query. A malformed URI rethrows UriFormatException,
            // and any other failure returns false.
            baseUri = new UriBuilder();
            try
            {
                string domain;
                GetRequestDomain(requestDataPacakge.API, out domain);

                if (requestDataPacakge.API.StartsWith("/") || domain.EndsWith("/"))
                {
                    baseUri = new UriBuilder(domain + requestDataPacakge.API);
                }
                else
                {
                    baseUri = new UriBuilder(domain + "/" + requestDataPacakge.API);
                }
                SetRequestParameter(ref baseUri, requestDataPacakge);
            }
            catch (UriFormatException e)
            {
                FSLogger.InfoC("UriFormatException:%s1", e.Message);
                throw e;
            }
            catch(Exception e)
            {
                FSLogger.Exception(e);
                return false;
            }

            return true;
        }

        // Send Response for HttpRequest
        internal void SendResponse(IHttpRequestResultListener listener, RequestDataPackage requestData, string responseData, RequestResultType resultType, object userData)
        {
            // Passes the listener callback to FSEventManager at low priority instead of calling it
            // directly on this thread.
            FSLogger.DebugC("SendResponse");
            HttpRequestResult response = new HttpRequestResult();
            response.RequestDataPackage = requestData;
            response.ResponseData = responseData;

            FSEventManager.Send((FSEventManager.Object o) =>
            {
                listener.OnRequestComplete(userData, resultType, response);
            }, null, FSEventManager.Priority.Low);
        }

        /// <summary>
        /// Takes the first path segment of the API as the lookup key; both "/svc/list" and
        /// "svc/list" give "svc", which is appended to the vconf key prefix to read the domain.
        /// Exceptions are not caught here, so MakeUri's catch handles them.
        /// </summary>
        private void GetRequestDomain(string api, out string domain)
        {
            string apiStr = api;
            string[] keyArray = apiStr.Split('/');
            foreach (string key in keyArray)
            {
                FSLogger.DebugC("KeyArray :%s1", key);
            }

            string keyValue = "";
            // Splitting on '/' puts an empty segment before a leading slash, which is why index 1
            // is used in that case.
            if (apiStr.StartsWith("/"))
            {
                keyValue = keyArray[1];
            }
            else
            {
                keyValue = keyArray[0];
            }

            FSLogger.InfoC("keyValue: %s1", keyValue);

            domain = Vconf.GetString("rtc/db/comss/gpmurl/" + keyValue);
            FSLogger.InfoC("[REST] Request Domain:%s1", domain);
        }

        /// <summary>
        /// Uses the same first-segment rule as GetRequestDomain and asks ComSSAPI for that
        /// service's tag. Any failure leaves tag empty, so SetRequestParameter adds no
        /// targetgrouptag. ComSS error code -4 is the one failure that is not logged.
        /// </summary>
        private void GetTargetGroupTag(string api, out string tag)
        {
            tag = "";
            try
            {
                string apiStr = api;
                string[] keyArray = apiStr.Split('/');
                foreach (string key in keyArray)
                {
                    FSLogger.DebugC("KeyArray :%s1", key);
                }

                string keyValue = "";
                if (apiStr.StartsWith("/"))
                {
                    keyValue = keyArray[1];
                }
                else
                {
                    keyValue = keyArray[0];
                }
                using (new CheckTime("GetTargetGroupTagbyService [" + keyValue + "]"))
                {
                    ComSSAPI comapi = new ComSSAPI();
                    comapi.GetTargetGroupTagbyService(keyValue, out tag);
                }
            } catch (ComSSAPIException comssException) {
                if (comssException.ErrorCode != -4)
                {
                    FSLogger.ErrorC("[error code: %d1] %s1", comssException.ErrorCode, comssException.ErrorMessage);
                }
            } catch (Exception e) {
                    FSLogger.Error(e);
            }
            
            FSLogger.InfoC("targetgrouptag:%s1", tag);
        }

        /// <summary>
        /// Caller parameters are copied first, so a targetgrouptag, vdvendorcode or vdlangcode
        /// given by the caller wins; each is filled in here only when it is absent. The collection
        /// from ParseQueryString URL-encodes values when turned into a string. Exceptions are
        /// logged and swallowed.
        /// </summary>
        private void SetRequestParameter(ref UriBuilder baseUri, RequestDataPackage data)
        {
            try
            {
                FSLogger.DebugC("SetRequestParameter");

                NameValueCollection parameters = HttpUtility.ParseQueryString(String.Empty);

                if (data.Parameter != null)
                {
                    foreach (KeyValuePair<string, string> item in data.Parameter)
                    {
                        parameters.Add(item.Key, item.Value);
                    }
                }

                if (parameters.Get("targetgrouptag") == null)
                {
                    string targetGroupTag;
                    GetTargetGroupTag(data.API, out targetGroupTag);
                    if (!string.IsNullOrEmpty(targetGroupTag))
                        parameters.Add("targetgrouptag", targetGroupTag);
                }

                if (parameters.Get("vdvendorcode") == null)
                {
                    string manufacturer;
                    if (FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.Manufacturer, out manufacturer))
                    {
                        FSLogger.ErrorC("Manufacturer: %s1", manufacturer);
                        // The vendor code is left out for one manufacturer value, compared
                        // case-insensitively, and also when the config read fails.
                        if (String.Compare(manufacturer, "QUAVILOR", CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
                        {
                            parameters.Add("vdvendorcode", manufacturer);
                        }
                    }
                }
                if (parameters.Get("vdlangcode") == null)
                {
                    // "db/menu_widget/language" returns like "eng.usa".
                    // need to remove ".***" in "eng.***"
                    string language = Vconf.GetString("db/menu_widget/language");
                    language = language?.Split('.')[0];
                    parameters.Add("vdlangcode", language);
                }

                // Replaces any query already present in baseUri with the encoded collection.
                baseUri.Query = parameters.ToString();
                FSLogger.DebugC("uri: %s1", baseUri.Uri?.ToString());

                if (FSSystemProperty.IsDevelopMode)
                {
                    FSLogger.InfoC("--- Reqeust Parameters ---");
                    foreach (object key in parameters)
                    {
                        FSLogger.InfoC("%s1: %s2", key.ToString(), parameters[key.ToString()]);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

        }

        /// <summary>
        /// Writes the body as UTF-8 and sets ContentLength to the byte count, not the character
        /// count, before opening the request stream; "é" is one character but two bytes. A null
        /// body sends nothing, and errors are only logged.
        /// </summary>
        private void SetRequestBody(ref HttpWebRequest request, RequestDataPackage data)
        {
            try
            {
                FSLogger.DebugC("SetRequestBody");
                if (data.Body != null)
                {
                    byte[] byteArray = Encoding.UTF8.GetBytes(data.Body);
                    request.ContentLength = byteArray.Length;

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(byteArray, 0, byteArray.Length);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        // Set commond Header of HttpRequest
        private void SetCommonHeader(ref HttpWebRequest request, RequestDataPackage data, RequestMethodType method, string cacheKey, CancellationToken cancellation)
        {
            // Sets the timeout, method, body, identity and token headers, plus If-None-Match for
            // cached GETs. Only SATException escapes, rewrapped as InvalidOperationException; any
            // other exception is logged and swallowed.
            FSLogger.DebugC("SetCommonHeader");

            try
            {
                request.Timeout = data.TimeOut;
                request.Headers["Accept"] = "application/json";
                request.Headers["Content-Type"] = "application/json; charset=utf-8";

                switch(method)
                {
                    case RequestMethodType.POST:
                        request.Method = "POST";
                        // POST and PUT write their body here, so the request stream is opened
                        // during header setup.
                        SetRequestBody(ref request, data);
                        break;
                    case RequestMethodType.PUT:
                        request.Method = "PUT";
                        SetRequestBody(ref request, data);
                        break;
                    case RequestMethodType.DELETE:
                        request.Method = "DELETE";
                        request.Headers["Content-Length"] = "0";
                        break;
                    case RequestMethodType.GET:
                    default:
                        request.Method = "GET";
                        request.Headers["Content-Length"] = "0";
                        break;
                }
                request.Headers["Cache-control"] = "no-cache";
                request.Headers["Accept-Encoding"] = "gzip, deflate";
                request.Headers["Host"] = request.Host;
                // %K appends the local time zone offset to the timestamp.
                request.Headers["LocalTime"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss%K");
                request.Headers["X-Vd-Caller"] = GetCallerAppID();

                cancellation.ThrowIfCancellationRequested();

                string smartTvClient;
                GetSmartTVClient(out smartTvClient);
                request.Headers["SmartTVClient"] = smartTvClient;

                StringBuilder tizenUIDKey;
                StringBuilder tizenUIDValue;
                // The Curl manager supplies both the header name and the value, so these header
                // keys are not fixed in this code.
                Tizen.TV.Network.Curl.CurlManager.GetUserTokenValue(out tizenUIDKey, out tizenUIDValue);
                request.Headers[tizenUIDKey.ToString()] = tizenUIDValue.ToString();

                // Device ID and access token headers are added only when the call requires the
                // terms agreement.
                if (data.tncRequired)
                {
                    StringBuilder duidKey;
                    StringBuilder duidValue;
                    Tizen.TV.Network.Curl.CurlManager.GetDUIDValue(out duidKey, out duidValue);
                    request.Headers[duidKey.ToString()] = duidValue.ToString();

                    StringBuilder aTokenKey;
                    StringBuilder aTokenValue;
                    CurlManager.GetATokenValue(out aTokenKey, out aTokenValue);
                    request.Headers[aTokenKey.ToString()] = aTokenValue.ToString();
                }

                cancellation.ThrowIfCancellationRequested();

                if (!string.IsNullOrEmpty(data.clientID))
                {
                    // A separate source lets the caller's token cancel the SAT token lookup.
                    // Register runs the callback at once on an already canceled token, which
                    // disposes the source, so the following ThrowIfCancellationRequested exits
                    // before cts.Token is read.
                    CancellationTokenSource cts = new CancellationTokenSource();
                    cancellation.Register(() => {
                        cts?.Cancel();
                        cts?.Dispose();
                    }, false);

                    cancellation.ThrowIfCancellationRequested();

                    CancellationToken ct = cts.Token;
                    ct.ThrowIfCancellationRequested();

                    // A null token info becomes SATException, which the catch below turns into
                    // InvalidOperationException.
                    SATManager.TokenInfo tokenInfo = Singleton<SATManager>.GetInstance().GetSAccessToken(data.clientID, ct);
                    if (tokenInfo == null)
                    {
                        FSLogger.ErrorC("tokenInfo is null");
                        throw new SATManager.SATException("tokenInfo is null");
                    }

                    if (FSSystemProperty.IsDevelopMode)
                    {
                        // Only whether the access token is set is logged, never its value.
                        FSLogger.ErrorC("SAccessToken: %s1", string.IsNullOrEmpty(tokenInfo.SAccessToken) ? "empty" : "set");
                        FSLogger.ErrorC("SClientID: %s1", tokenInfo.SClientID);
                        FSLogger.ErrorC("SApiUrl: %s1", tokenInfo.SApiUrl);
                    }
                    else
                    {
                        FSLogger.ErrorC("Set Header SAccessToken, SClientID, SApiUrl");
                    }

                    request.Headers["SAccessToken"] = tokenInfo.SAccessToken;
                    request.Headers["SClientID"] = tokenInfo.SClientID;
                    request.Headers["SApiUrl"] = tokenInfo.SApiUrl;
                }

                if (method == RequestMethodType.GET)
                {
                    string eTag;
                    // Sends the stored ETag so an unchanged resource can answer 304, which
                    // GetResultFromResponse serves from the same cacheKey.
                    if (!string.IsNullOrEmpty(cacheKey) && Singleton<ETagManager>.GetInstance().GetETag(cacheKey, out eTag))
                    {
                        request.Headers["If-None-Match"] = eTag;
                    }
                }

                // Redirects are not followed, so a redirect status other than 304 comes back from
                // GetResultFromResponse as Error with its body.
                request.AllowAutoRedirect = false;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                if (e is SATManager.SATException)
                {
                    throw new InvalidOperationException(e.Message);
                }
            }
        }

        /// <summary>
        /// Concatenates the labeled firmware version, link version, a fixed version tag, policy
        /// datetime and COBA_VERSION, joined with '+'; a null config value adds only its label.
        /// </summary>
        private void GetSmartTVClient(out string smartTvClientValue)
        {
            smartTvClientValue = "";
            string swVersion;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.SwVersion, out swVersion);
            smartTvClientValue += "OTN-FW/" + swVersion;
            string infoLinkVersion;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.InfoLinkVersion, out infoLinkVersion);
            smartTvClientValue += "+T-INFOLINK/" + infoLinkVersion;
            smartTvClientValue += "+Volt/1.1";
            string commlibPolicyDatetime;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CommlibPolicyDatetime, out commlibPolicyDatetime);
            smartTvClientValue += "+GPMDatetime/" + commlibPolicyDatetime;
            smartTvClientValue += "+CoBA/" + COBA_VERSION;
        }

        /// <summary>
        /// Applies the package's headers last, so they override common headers of the same name. In
        /// develop mode every header is logged, with the value masked as *** when the header name
        /// contains "token" in any case.
        /// </summary>
        private void SetRequestHeader(ref HttpWebRequest request, RequestDataPackage data)
        {
            try
            {
                FSLogger.DebugC("SetRequestHeader");

                if (data.Header != null)
                {
                    foreach (KeyValuePair<string, string> item in data.Header)
                    {
                        request.Headers[item.Key] = item.Value;
                    }
                }

                if (FSSystemProperty.IsDevelopMode)
                {
                    FSLogger.InfoC("--- Reqeust Headers ---");
                    foreach (object key in request.Headers)
                    {
                        string headerKey = key.ToString();
                        string headerValue = headerKey.IndexOf("token", StringComparison.OrdinalIgnoreCase) >= 0 ? "***" : request.Headers[headerKey];
                        FSLogger.InfoC("%s1: %s2", headerKey, headerValue);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Returns a fixed ID on one device profile; otherwise it looks up the app ID registered
        /// for the current process ID through ApplicationManager.
        /// </summary>
        private string GetCallerAppID()
        {
            if (FSSystemProperty.IsEdenProfile)
            {
                return "com.quavilor.tv.csfs";
            }

            using (Process p = Process.GetCurrentProcess())
            {
                int pid = p.Id;
                string callerApp = ApplicationManager.GetAppId(pid);
                FSLogger.DebugC("process Id[%d1], callerApp[%s1]", pid, callerApp);

                return callerApp;
            }
        }

        /// <summary>
        /// Outcome of one attempt: the body text and whether it is fresh, from cache or an error.
        /// </summary>
        private class Result
        {
            public Result() { }
            public string ResponseData { get; set; }
            public RequestResultType ResultType { get; set; }

        }

        /// <summary>
        /// Shared state for one in-flight GET URI: the event waiters block on, the result the
        /// sender stores, and how many RequestData calls still hold the entry.
        /// </summary>
        private class RequestBlock
        {

            public ManualResetEvent block;
            public RequestBlock(ManualResetEvent block)
            {
                this.block = block;
             }

             public Result result { get; set; }
             /// <summary>
             /// Starts at 1 for the caller that creates the entry in GetRequestEvent.
             /// </summary>
             public int referenceCount = 1;
        }
    }
}
