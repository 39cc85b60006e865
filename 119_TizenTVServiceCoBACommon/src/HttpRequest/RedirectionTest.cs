/*
 * Redirects an outgoing HttpWebRequest to a staging server when a local JSON config file describes
 * a matching test case. CheckRedirectedTestCase reads the file and walks each entry whose property
 * name contains "TC". It matches the entry's url against the requested API, then its optional
 * header and query-parameter inputs through CheckInputs and CompareInput. On the first match it
 * builds a new request at ServerURL plus the redirected path, copying the original query and
 * headers. SetBody then picks GET or POST from an optional body file named in the entry's response
 * field.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Common.HttpRequest
{
    using System = global::System;
    internal static class RedirectionTest
    {
        /// <summary>
        /// The file is read again on every call, so editing it takes effect without a restart; if
        /// it is absent, no request is redirected.
        /// </summary>
        internal static readonly string ConfigrationFilePath = "/etc/test_redirection.conf";
        internal static readonly string ServerURL = "https://redirect-staging.example";
        private static readonly string URL = "url";
        private static readonly string REDIRECTED = "redirected";
        private static readonly string INPUT = "input";
        private static readonly string HEADERS = "headers";
        private static readonly string PARAMS = "params";
        private static readonly string RESPONSE = "response";

        internal static bool CheckRedirectedTestCase(string requestAPI, HttpWebRequest request, out HttpWebRequest redirectedRequest)
        {
            // Cleared before any work, so the early false returns leave the caller with null; only
            // a matching test case assigns a new request.
            redirectedRequest = null;
            try
            {
                JArray testcases = null;
                FileInfo configFile = new FileInfo(ConfigrationFilePath);
                if (!configFile.Exists)
                {
                    FSLogger.DebugC("No config file");
                    return false;
                }

                using (FileStream fs = new FileStream(ConfigrationFilePath, FileMode.Open, FileAccess.Read))
                using (StreamReader sr = new StreamReader(fs))
                {
                    var raw = JObject.Parse(sr.ReadToEnd());
                    // Expects a top-level "testcase" array. If the key is missing, the indexer
                    // yields null and the dereference throws; the general catch below turns that
                    // into a false return.
                    testcases = JArray.Parse(raw["testcase"].ToString());
                }

                if (testcases == null)
                {
                    return false;
                }

                // Entries are scanned in file order and the first full match returns, so an
                // earlier test case shadows later ones with the same url and inputs.
                foreach (JObject testcase in testcases.Children<JObject>())
                {
                    foreach (JProperty item in testcase.Properties())
                    {
                        // Only properties whose names contain "TC" (case-sensitive) count, e.g.
                        // "TC01" is tested while "comment" is skipped.
                        string nameStr = item.Name.Contains("TC") ? item.Name : "";
                        if (string.IsNullOrEmpty(nameStr))
                        {
                            continue;
                        }

                        JToken value = item.Value;
                        if (value[URL] == null)
                        {
                            FSLogger.InfoC("URL is null");
                            continue;
                        }
                        else if (value[URL].ToString() != requestAPI)
                        {
                            FSLogger.InfoC("%s1 is not matched request api (%s2)", value[URL].ToString(), requestAPI);
                            continue;
                        }

                        if (value[REDIRECTED] == null)
                        {
                            FSLogger.InfoC("REDIRECTED is null");
                            continue;
                        }

                        // A test case with no input section matches any request for that url.
                        if (!CheckInputs(value[INPUT], request))
                        {
                            FSLogger.InfoC("INPUT is not matched");
                            continue;
                        }

                        string redirectTarget = value[REDIRECTED].ToString();
                        UriBuilder uriBuilder = null;

                        // Both "/api/x" and "api/x" yield ServerURL + "/api/x", so the config may
                        // write the path with or without a leading slash.
                        if (redirectTarget.StartsWith("/"))
                        {
                            uriBuilder = new UriBuilder(ServerURL + redirectTarget);
                        }
                        else
                        {
                            uriBuilder = new UriBuilder(ServerURL + "/" + redirectTarget);
                        }

                        // The original query string is carried over, so the parameters checked in
                        // CheckInputs also reach the staging server.
                        uriBuilder.Query = request.RequestUri.Query;
                        redirectedRequest = (HttpWebRequest)WebRequest.Create(uriBuilder.Uri.ToString());
                        redirectedRequest.Headers = request.Headers;
                        // The copied headers still hold the original Host, which is overwritten
                        // with the staging server's host.
                        redirectedRequest.Headers[HttpRequestHeader.Host] = redirectedRequest.Host;
                        // The response field is a local file path whose content, if any, becomes a
                        // POST body.
                        SetBody(value[RESPONSE]?.ToString(), ref redirectedRequest);

                        FSLogger.ErrorC("[%s1] test %s2 -> %s3", nameStr, requestAPI, redirectTarget);
                        return true;
                    }
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                FSLogger.ErrorC(ex.Message);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return false;
        }

        /// <summary>
        /// Returns true when the input section is absent. Headers are compared with request.Headers
        /// and params with the parsed query string, and a missing headers or params section passes.
        /// Any parse error counts as a mismatch rather than propagating.
        /// </summary>
        static private bool CheckInputs(JToken inputJson, HttpWebRequest request)
        {
            try
            {
                if (inputJson == null)
                {
                    FSLogger.InfoC("input is null");
                    return true;
                }

                FSLogger.DebugC(inputJson.ToString());
                JObject jsonObj = JObject.Parse(inputJson.ToString());

                if (!CompareInput(jsonObj[HEADERS], request.Headers))
                {
                    FSLogger.InfoC("HEADERS mismatched");
                    return false;
                }

                if (!CompareInput(jsonObj[PARAMS], HttpUtility.ParseQueryString(request.RequestUri.Query)))
                {
                    FSLogger.InfoC("PARAMS mismatched");
                    return false;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every key in the test object must be present in the request with exactly the same text;
        /// extra request keys are ignored. Example: {"lang":"en"} matches ?lang=en, but not
        /// ?lang=EN or a query without lang, where Get returns null.
        /// </summary>
        static private bool CompareInput(JToken testRawData, NameValueCollection requestData)
        {
            if (testRawData == null)
            {
                return true;
            }

            // Both sides are dumped only in develop mode, to help explain why a case did not
            // match.
            if (FSSystemProperty.IsDevelopMode)
            {
                FSLogger.InfoC("------------- TestCase Input --------------");
                FSLogger.InfoC(testRawData.ToString());
                FSLogger.InfoC("-------------------------------------------");

                FSLogger.InfoC("-------------- Request Input ---------------");
                foreach (object key in requestData)
                {
                    FSLogger.InfoC("%s1: %s2", key.ToString(), requestData[key.ToString()]);
                }
                FSLogger.InfoC("-------------------------------------------");
            }

            var Input = JObject.Parse(testRawData.ToString());

            foreach (var input in Input)
            {
                string data = requestData.Get(input.Key);

                if (data != input.Value.ToString())
                {
                    if (FSSystemProperty.IsDevelopMode)
                    {
                        FSLogger.InfoC("%s1 is not matched (%s2 vs %s3)", input.Key, data, input.Value.ToString());
                    }

                    return false;
                }

                if (FSSystemProperty.IsDevelopMode)
                {
                    FSLogger.InfoC("Found %s1:%s2", input.Key, input.Value.ToString());
                }
            }

            return true;
        }
        /// <summary>
        /// A null or empty path, or an empty file, gives GET with a zero Content-Length. Non-empty
        /// file content is sent as a UTF-8 POST body. If reading or writing fails, the error is
        /// only logged and the request keeps whatever method it already had.
        /// </summary>
        static private void SetBody(string responsePath, ref HttpWebRequest redirectedRequest)
        {
            FSLogger.InfoC("response file path : %s1", responsePath);

            if (string.IsNullOrEmpty(responsePath))
            {
                redirectedRequest.Method = "GET";
                redirectedRequest.Headers["Content-Length"] = "0";
            }
            else
            {
                try
                {
                    string responseStr = "";
                    using (FileStream fs = new FileStream(responsePath, FileMode.Open, FileAccess.Read))
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        responseStr = sr.ReadToEnd();
                    }

                    if (!string.IsNullOrEmpty(responseStr))
                    {
                        FSLogger.DebugC("set post body");
                        redirectedRequest.Method = "POST";
                        var data = Encoding.UTF8.GetBytes(responseStr);
                        // ContentLength has to be set before GetRequestStream, and disposing the
                        // stream completes the body write.
                        redirectedRequest.ContentLength = data.Length;
                        using (Stream stream = redirectedRequest.GetRequestStream())
                        {
                            stream.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {
                        redirectedRequest.Method = "GET";
                        redirectedRequest.Headers["Content-Length"] = "0";
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }
    }
}
