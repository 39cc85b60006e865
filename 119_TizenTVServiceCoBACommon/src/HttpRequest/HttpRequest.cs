using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Threading;

namespace Tizen.TV.Service.CoBA.Common.HttpRequest
{
    public class HttpRequestResult
    {
        /// <summary>
        /// Gets or sets the package
        /// </summary>
        public RequestDataPackage RequestDataPackage { get; set; }
        /// <summary>
        /// Gets or sets the response data
        /// </summary>
        public string ResponseData { get; set; }
    }

    public class RequestDataPackage
    {
        /// <summary>
        /// Gets or sets the server api
        /// </summary>
        public string API { get; set; } = null;
        /// <summary>
        /// Gets or sets the server parameter
        /// </summary>
        public SortedDictionary<string, string> Parameter { get; set; } = null;
        /// <summary>
        /// Gets or sets the server header
        /// </summary>
        public SortedDictionary<string, string> Header { get; set; } = null;
        /// <summary>
        /// Gets or sets the server body
        /// </summary>
        public string Body { get; set; } = null;
        /// <summary>
        /// Gets or sets the request timeout in milliseconds
        /// </summary>
        public int TimeOut = 10000; //default as 10s

        /// <summary>
        /// Filled from the owning HttpRequest just before sending; values set by callers are
        /// overwritten.
        /// </summary>
        internal string clientID = "";
        internal bool tncRequired = false;
    }

    /// <summary>
    /// HTTP request.
    /// </summary>
    public class HttpRequest
    {
        /// <summary>
        /// Share Handler
        /// </summary>
        private static HttpRequestST singleton = null;
        private static readonly object singletonLock = new object();
        private static int referenceCount = 0;

        public bool TermsAgreementRequired = true;

        /// <summary>
        /// Static and shared by every instance. After Finish cancels and disposes it, later
        /// requests fail at the token check.
        /// </summary>
        private static CancellationTokenSource cancellation = new CancellationTokenSource();
        public string ClientIDForSAccessToken = "";

        // Share when this class reference count is zero.
        public HttpRequest()
        {
            lock (singletonLock)
            {
                // The first live instance creates the shared handler, and the privilege check runs
                // only then.
                if (referenceCount == 0)
                {
                    FSPrivilegeUtil.PrivilegeChecker();
                    singleton = new HttpRequestST();
                }

                // reference inc
                referenceCount++;
            }
        }

        // Unshare when this class reference count is zero.
        ~HttpRequest()
        {
            // Runs on the finalizer thread. The handler is released only when the last instance is
            // collected.
            lock (singletonLock)
            {
                // reference dec
                referenceCount--;

                // Delete Singleton instance
                if (referenceCount == 0)
                {
                    // Calls made after this point would use a null handler.
                    singleton = null;
                }
            }
        }

        // cancel pending requests
        internal static void Finish()
        {
            FSLogger.DebugC("Finish");
            cancellation.Cancel();
            // Disposed and never replaced, so accessing Token afterwards throws
            // ObjectDisposedException, which IsHandledException rethrows.
            cancellation.Dispose();
        }

        /// <summary>
        /// Request Data from server
        /// </summary>
        /// <returns>The data.</returns>
        /// <param name="requestDataPackage">Request data package.</param>
        /// <param name="method">Http request method type. default is 'RequestMethodType.GET'.</param>
        /// <param name="cacheKey">cacheKey including version, MID(v2, device_id(before v2)).</param>
        public async Task<string> RequestData(
            RequestDataPackage requestDataPackage,
            RequestMethodType method = RequestMethodType.GET,
            string cacheKey = null)
        {
            string responseData = "";

            UriBuilder uri = null;

            try
            {
                cancellation.Token.ThrowIfCancellationRequested();

                string result = await Task.Run(() =>
                {
                    singleton.CheckRequestStatus(requestDataPackage);

                    // An empty string is returned instead of an exception when the URI cannot be
                    // built.
                    if (!singleton.MakeUri(requestDataPackage, out uri))
                    {
                        FSLogger.ErrorC("Failed to Make Uri");
                        return responseData;
                    }

                    requestDataPackage.clientID = this.ClientIDForSAccessToken;
                    requestDataPackage.tncRequired = this.TermsAgreementRequired;

                    cancellation.Token.ThrowIfCancellationRequested();

                    // The null listener and user data make this a synchronous request whose result
                    // is returned directly.
                    return singleton.RequestData(uri.Uri.ToString(), requestDataPackage, method, cacheKey, cancellation.Token, null, null);
                }).ConfigureAwait(false);

                responseData = result;
            }
            catch (Exception ex)
            {
                if (IsHandledException(ex, uri))
                {
                    // Exceptions of known types are rethrown to the caller with the URI attached.
                    // Others are only logged, and an empty string is returned.
                    throw;
                }
                else FSLogger.Exception(ex);
            }

            return responseData;
        }

        /// <summary>
        /// Request Cache Data And Request Data.
        /// Call this method to get cached data and new data from a web server.
        /// This method returns cached data, and the listener is called later with the newer data.
        /// </summary>
        /// <returns>Cached data.</returns>
        /// <param name="requestDataPackage">Request data package.</param>
        /// <param name="cacheKey">cacheKey including version, MID(v2, device_id(before v2)).</param>
        public string RequestCacheAndData(
            RequestDataPackage requestDataPackage,
            IHttpRequestResultListener listener,
            object userData = null,
            string cacheKey = null)
        {
            string result = "";

            UriBuilder uri = null;

            try
            {
                singleton.CheckRequestStatus(requestDataPackage);
                // Caching requires a key. A null or empty key takes the error path even if the URI
                // is valid.
                if (singleton.MakeUri(requestDataPackage, out uri) && !string.IsNullOrEmpty(cacheKey))
                {
                    // Get cachedData
                    Singleton<ETagManager>.GetInstance().GetResponseBody(cacheKey, out result);
                }
                else
                {
                    // Request Data was not sent yet, but return empty string as Cache data.
                    FSLogger.ErrorC("Failed to make uri. Return empty string as cache data");
                    // The listener is told about the failure before returning, because no request
                    // follows.
                    singleton.SendResponse(
                        listener,
                        requestDataPackage,
                        "",
                        RequestResultType.Error,
                        userData);

                    return result;
                }

                requestDataPackage.clientID = this.ClientIDForSAccessToken;
                requestDataPackage.tncRequired = this.TermsAgreementRequired;

                cancellation.Token.ThrowIfCancellationRequested();
                // Runs without being awaited. The fresh result reaches the listener, while the
                // cached body is returned now.
                Task.Run(() =>
                    singleton.RequestData(
                        uri.Uri.ToString(),
                        requestDataPackage,
                        RequestMethodType.GET,
                        cacheKey,
                        cancellation.Token,
                        listener,
                        userData
                        ));
            }
            catch (Exception ex)
            {
                if (IsHandledException(ex, uri))
                {
                    throw;
                }
                else FSLogger.Exception(ex);
            }

            return result;
        }

        private bool IsHandledException(Exception ex, UriBuilder uri)
        {
            FSLogger.ErrorC("uri: %s1",uri?.Uri?.ToString());

            if (ex is WebException || ex is InvalidOperationException || ex is ArgumentException || ex is TaskCanceledException ||
                ex is OperationCanceledException || ex is UriFormatException || ex is IOException || ex is ObjectDisposedException ||
                ex is InvalidDataException)
            {
                FSLogger.Error(ex);
                // Data.Add throws if the key already exists, so an exception passed through here
                // twice fails on the second pass.
                ex.Data.Add("uri", uri?.Uri?.ToString() ?? "");
                return true;
            }

            return false;
        }
    }
}
