/*
 * Builds and sends one HTTP request from the API path, optional headers, query parameters, body
 * and DELETE flag set on the object. GetResponseAsync hands its work to CommonHttpJob.Do together
 * with the cancellation token and API. Inside that work, GenerateURL first adds device-derived
 * entries to Parameter, then joins all entries into a query string and resolves the final URI
 * through CurlManager.GetUri. Cancellation aborts the underlying HttpWebRequest through a
 * registered callback, and explicit checks between setup steps stop work early.
 * AleadyWorkingException is a plain exception type with the three usual constructors.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Network.Curl;
using Tizen.TV.System;

namespace Tizen.TV.Service.Ambient.Util
{
    public class AleadyWorkingException : Exception
    {
        public AleadyWorkingException()
        {

        }
        public AleadyWorkingException(string message)
            : base(message)
        {
        }

        public AleadyWorkingException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
    /// <summary>
    /// CLI HttpRequest Class
    /// </summary>
    public class CLHttpRequest
    {
        /// <summary>
        /// Request API
        /// </summary>
        public string API { get; set; } = null;

        /// <summary>
        /// Header 
        /// </summary>
        public Dictionary<string, string> Header { get; set; } = null;

        /// <summary>
        /// Parameter
        /// </summary>
        public Dictionary<string, string> Parameter { get; set; } = null;

        /// <summary>
        /// Body
        /// </summary>
        public string Body { get; set; } = null;

        /// <summary>
        /// Set this value true if send http request with "DELETE" method.
        /// false is default
        /// </summary>
        public bool Delete { get; set; } = false;

        /// <summary>
        /// Set this value true if you need quavilor access token
        /// </summary>
        public bool ApplyQuavilorAccessToken { get; set; } = false;

        /// <summary>
        /// CLI Cancellation Token
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Vconf key whose value SetTargetGroupTag parses into the targetgrouptag query parameter.
        /// </summary>
        private readonly string VCONF_TARGET_GROUP_TAG = "db/comss/targetgrouptag";
        
        /// <summary>
        /// CLIHttpRequest constructor that takes an API address
        /// </summary>
        /// <param name="API">API</param>
        public CLHttpRequest(string API)
        {
            // Both null and empty strings are rejected, and both are reported as
            // ArgumentNullException.
            if (string.IsNullOrEmpty(API))
            {
                throw new ArgumentNullException(nameof(API));
            }

            this.API = API;
        }

        /// <summary>
        /// Asynchronous method to get response
        /// </summary>
        /// <returns>Http result</returns>
        public async Task<string> GetResponseAsync()
        {
            Log.Error(DEFINE.COMMON.LOG_TAG, "[Start] GetResponseAsync");

            return await CommonHttpJob.Do(CancellationToken, API, async () =>
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, "prepare url");
                // GenerateURL adds entries to Parameter itself. A second call on the same instance
                // makes Dictionary.Add throw on the existing keys; the setters catch and log that,
                // so the earlier values stay in the query.
                string url = GenerateURL();
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

                // Cancelling the token at any later point, including while awaiting the response,
                // aborts this request.
                CancellationToken.Register(() =>
                {
                    req.Abort();
                });

                if (Header != null)
                {
                    foreach (var head in Header)
                    {
                        // Indexer assignment replaces any existing value, so each header name
                        // carries exactly one value.
                        req.Headers[head.Key] = head.Value;
                    }
                }

                if (Body != null)
                {
                    req.SetBody(Body);
                }

                // Without this flag the method stays at the request's own default.
                if (Delete)
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, "DELETE");
                    req.Method = "DELETE";
                }


                CancellationToken.ThrowIfCancellationRequested();
                req.ApplyCLSettings();
                if (ApplyQuavilorAccessToken)
                {
                    CancellationToken.ThrowIfCancellationRequested();
                    // This step receives the token itself, so it can be cancelled while it runs,
                    // not only before it.
                    req.ApplySAccessHeaders(CancellationToken);
                }

                // print url and header
                Log.Info(DEFINE.COMMON.LOG_TAG, "url : " + url);
                foreach (var x in req.Headers.AllKeys)
                {
                    // Only header names are logged, not their values.
                    Log.Info(DEFINE.COMMON.LOG_TAG, $"header {x}");
                }

                CancellationToken.ThrowIfCancellationRequested();

                // wait
                Log.Error(DEFINE.COMMON.LOG_TAG, "wait for response");
                string result = await req.GetResponseStringAsync();
                Log.Info(DEFINE.COMMON.LOG_TAG, "[End] result : " + result);
                return result;
            });
        }

        private string GenerateURL()
        {
            // Both setters run before the query is assembled, so their entries become part of it;
            // when Parameter is null they add nothing.
            SetVdVandorCode();
            SetTargetGroupTag();

            string parameter = string.Empty;
            string raw = "?";
            if (Parameter != null)
            {
                foreach (var x in Parameter)
                {
                    raw += x.Key + "=" + x.Value + "&";
                }

                // Every entry is followed by "&", and the last character is cut off. For example,
                // {a:1, b:2} gives "?a=1&b=2&", which becomes "?a=1&b=2". An empty dictionary
                // turns "?" into an empty string.
                parameter = raw.Substring(0, raw.Length - 1);
            }
            else
            {
                // A null Parameter yields just "?", unlike an empty dictionary.
                parameter = "?";
            }
            CurlManager.GetUri(API, parameter, out StringBuilder url);
            return url.ToString();
        }

        private void SetVdVandorCode()
        {
            try
            {
                string vdvandorCode = Tizen.TV.System.Config.system_info.GetCustomString("com.quavilor/featureconf/product.manufacturer");
                // When the manufacturer string equals the fixed value compared here, nothing is
                // added. Any other result, including null, is added as vdvandorcode.
                if (string.Equals(vdvandorCode, "Quavilor"))
                {
                    Log.Info(DEFINE.COMMON.LOG_TAG, "Don't need to add vdvandorcode");
                    return;
                }

                Log.Info(DEFINE.COMMON.LOG_TAG, "manufacturer : " + vdvandorCode);
                Parameter?.Add("vdvandorcode", vdvandorCode);
            }
            catch (Exception e)
            {
                // Failures from reading the config or from a duplicate key are logged and
                // swallowed, so the URL is still built without this parameter.
                Log.Error(DEFINE.COMMON.LOG_TAG, e.ToString());
            }
        }

        private void SetTargetGroupTag()
        {

            try
            {
                string vconfTargetGroupTag = Vconf.GetString(VCONF_TARGET_GROUP_TAG);
                if (string.IsNullOrEmpty(vconfTargetGroupTag))
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, VCONF_TARGET_GROUP_TAG + " is null or empty");
                    return;
                }

                Log.Info(DEFINE.COMMON.LOG_TAG, VCONF_TARGET_GROUP_TAG + " : " + vconfTargetGroupTag);

                string findStr = "ciel";
                string value = string.Empty;
                char listDelimiter = ';';
                char keyValueDelimiter = ':';

                // The tag is read as a ';'-separated list of "key:value" entries. The first entry
                // containing "ciel" anywhere supplies the text after its first ':'. For example,
                // "x:1;ciel:42" yields "42".
                string[] oemList = vconfTargetGroupTag.Split(listDelimiter);
                foreach (string oem in oemList)
                {
                    if (oem.Contains(findStr))
                    {
                        string[] temp = oem.Split(keyValueDelimiter);
                        // An entry with no ':' makes temp[1] throw IndexOutOfRangeException; the
                        // catch below logs it and no parameter is added.
                        value = temp[1];
                        break;
                    }
                }
                // No matching entry, or an empty text after the ':', leaves the parameter out.
                if (string.IsNullOrEmpty(value))
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, "Can't find " + findStr + " tag");
                    return;
                }

                Log.Info(DEFINE.COMMON.LOG_TAG, "targetgrouptag : " + value);
                Parameter?.Add("targetgrouptag", value);
            }
            catch (Exception e)
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, e.ToString());
            }

        }
    }
}
