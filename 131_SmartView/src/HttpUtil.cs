/*
 * Runs one HTTP request on a background task and always calls the callback on that task. The
 * callback receives either the body parsed as a JSON object or the exception that ended the
 * request.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace SmartView
{
    /// <summary>
    /// Requests a JSON object over HTTP in the background and hands it, or the exception that
    /// ended the request, to the callback.
    /// </summary>
    internal static class HttpUtil
    {
        /// <summary>
        /// Default timeout in milliseconds, i.e. 30 seconds.
        /// </summary>
        private const int DefaultTimeout = 30000;

        internal static void ExecuteJSONRequest(Uri uri, string method, HttpCallbackEventHandler callback)
        {
            ExecuteJSONRequest(uri, method, DefaultTimeout, callback);
        }

        internal static void ExecuteJSONRequest(Uri uri, string method, int timeout, HttpCallbackEventHandler callback)
        {
            Task.Run(async () =>
            {
                Dictionary<string, object> response = null;
                Exception error = null;
                try
                {
                    // A new HttpClient is created per request and disposed with it; the timeout
                    // bounds the request.
                    using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeout) })
                    using (var reply = await client.SendAsync(new HttpRequestMessage(new HttpMethod(method), uri)))
                    {
                        // A non-2xx status throws here and reaches the callback as the error, with
                        // a null response.
                        reply.EnsureSuccessStatusCode();
                        // Values come back as JsonElement objects because the target type is
                        // Dictionary<string, object>. A body that is not a JSON object throws and
                        // becomes the error.
                        response = JsonSerializer.Deserialize<Dictionary<string, object>>(await reply.Content.ReadAsStringAsync());
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                // Called outside the try, so an exception thrown by the callback itself is not
                // caught here.
                callback(response, error);
            });
        }
    }
}
