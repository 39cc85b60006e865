/*
 * Extension methods that set up an HttpWebRequest, send it, and turn the reply into a string or a
 * typed exception. Callers apply the timeout, decompression and common headers with
 * ApplyCLSettings, add access-token headers with ApplySAccessHeaders, may attach a JSON body or a
 * JPEG file, and then await GetResponseStringAsync. That method makes the request conditional on a
 * cached ETag from ETagManager and stores any new ETag with the body. On a NotModified reply it
 * returns the cached body instead. Server error bodies are mapped by error code to typed
 * exceptions, and TokenInvalidException is what makes CommonHttpJob.Do reset the token before its
 * next try.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Collections.Generic;
using Tizen.Applications;


namespace Tizen.TV.Service.Ambient.Util
{
    /// <summary>
    /// HTTP Request, Response 대응 클래스
    /// </summary>
    internal static class HttpRequestExtension
    {
        /// <summary>
        /// 응답을 Task로
        /// </summary>
        public static async Task<string> GetResponseStringAsync(this HttpWebRequest req)
        {
            Log.Error(DEFINE.COMMON.LOG_TAG, "[START] GetResponseStringAsync");

            var result = "";

            try
            {
                // With no stored tag the request is sent without If-None-Match, and the server
                // returns a full body.
                var etag = ETagManager.Instance.GetETag(req.RequestUri.ToString());

                if (!string.IsNullOrEmpty(etag))
                {
                    req.Headers["If-None-Match"] = etag;
                }
                
                Log.Error(DEFINE.COMMON.LOG_TAG, "wait for webresponse");

                using (var wrx = await req.GetResponseAsync().ConfigureAwait(false))
                {
                    var headers = wrx.Headers;
                    foreach (var keys in headers.AllKeys)
                    {
                        Log.Info(DEFINE.COMMON.LOG_TAG, "rh : " + keys + " / " + headers[keys].ToString());
                    }

                    using (var x = wrx.GetResponseStream())
                    using (var srx = new StreamReader(x))
                    {
                        result = srx.ReadToEnd().ToString();

                        // WebHeaderCollection lookups ignore case, so this finds an "ETag" header
                        // as the server sent it. The body is cached only when the reply carries a
                        // tag, and each such reply overwrites the earlier entry for the same path.
                        string newEtag = headers["ETAG"];
                        if (!string.IsNullOrEmpty(newEtag))
                        {
                            Log.Error(DEFINE.COMMON.LOG_TAG, " has e tag " + newEtag);

                            ETagManager.Instance.SaveContent(req.RequestUri.ToString(), newEtag, result);
                        }
                    }
                }
            }
            catch (WebException exc)
            {
                InternalLog.Error(DEFINE.COMMON.LOG_TAG, "status : " + exc.Status.ToString());

                if (exc.Response != null)
                {
                    InternalLog.Error(DEFINE.COMMON.LOG_TAG, "code : " + ((HttpWebResponse)exc.Response).StatusCode);

                    // A NotModified reply arrives in this catch, not in the try body, and the
                    // cached body is returned for the tag that was sent. If LoadContent finds the
                    // cache unusable, it deletes it and throws. A retry through CommonHttpJob.Do
                    // then goes out without If-None-Match and fetches the full body.
                    if(((HttpWebResponse)exc.Response).StatusCode == HttpStatusCode.NotModified)
                    {
                        var cachedContent = ETagManager.Instance.LoadContent(req.RequestUri.ToString(), req.Headers["If-None-Match"].ToString());
                        return cachedContent;
                    }

                    var resp = exc.Response;
                    var x = resp.GetResponseStream();
                    var srx = new StreamReader(x);

                    var res = srx.ReadToEnd().ToString();
                    InternalLog.Error(DEFINE.COMMON.LOG_TAG, "ERROR : " + res);

                    try
                    {
                        // Expects a body shaped like {"rsp":{"err":{"code":...}}}. A missing code
                        // comes out as null and falls to the default branch, which gives
                        // ErrorCodeException.
                        var jo = JObject.Parse(res);
                        string code = jo?["rsp"]?["err"]?["code"]?.ToString();

                        // Each exception thrown here is caught by the matching clause below,
                        // logged and rethrown, so the caller sees it in place of the WebException.
                        switch (code)
                        {
                            case "1674006":
                            case "1674513":
                                throw new UnSupportedCountryException();
                            case "1784011":
                            case "1784015":
                            case "1784014":
                            case "1785001":
                            case "1674011":
                            case "1675001":
                                throw new TokenInvalidException();
                            default:
                                throw new ErrorCodeException(res);
                        }

                    }
                    catch (UnSupportedCountryException)
                    {
                        Log.Error(DEFINE.COMMON.LOG_TAG, "errorcode 1674513: unSupportedCountryException");
                        throw;
                    }
                    catch (TokenInvalidException)
                    {
                        Log.Error(DEFINE.COMMON.LOG_TAG, "errorcode 1675001: tokenInvalidException");
                        throw;
                    }
                    catch (ErrorCodeException errorException)
                    {
                        Log.Error(DEFINE.COMMON.LOG_TAG, "errorcode" + errorException);
                        throw;
                    }                        
                    catch (Exception ex1)
                    {
                        // A body that is not a JSON object ends up here and is only logged, so the
                        // outer throw rethrows the original WebException.
                        Log.Info(DEFINE.COMMON.LOG_TAG, "failed to parse" + ex1);
                    }
                }
                // Also reached when the WebException has no response at all, such as a timeout or
                // a connection failure.
                throw;  // 일단 throw
            }

            Log.Info(DEFINE.COMMON.LOG_TAG, "[End] result : " + result);
            return result;
        }

        public static void ApplyCLSettings(this HttpWebRequest req)
        {
            // Accepting gzip and deflate means the request decompresses the body itself before
            // GetResponseStringAsync reads it as text.
            req.AutomaticDecompression =  DecompressionMethods.Deflate | DecompressionMethods.GZip;

            req.Timeout = DEFINE.COMMON.TIMEOUT;

            req.ApplyCommonHeaders();
        }

        public static void ApplyCommonHeaders(this HttpWebRequest req)
        {
            req.Headers["Host"] = req.Host; 

            req.Headers["Accept"] = "application/json";
            req.Headers["Cache-Control"] = "no-cache";
            req.Headers["Accept-Encoding"] = "gzip,deflate";

            //PUT과 POST의 경우 쿼리 스트링으로 할수 없기 때문에 바디에 넣어야하고 그렇게 하면 에러날 수 있다. 따라서 usertoken request 제외시에는 헤더에서 제외시켜준다.
            if (req.Method != "POST" && req.Method != "PUT")
            {
                // These two headers depend on req.Method at the moment of the call. A request
                // still on its default GET when this runs gets them even if SetBody later switches
                // it to POST.
                req.Headers["Content-Type"] = "application/json";
                req.Headers["Content-Length"] = "0";
            }

            req.Headers["LocalTime"] = GetLocalTime();

            // Each CurlManager call returns a header name and value through two StringBuilders.
            // The names come from that library, not from this code.
            Tizen.TV.Network.Curl.CurlManager.GetATokenValue(out StringBuilder aKey, out StringBuilder aValue);

            req.Headers[aKey.ToString()] = aValue.ToString();

            Tizen.TV.Network.Curl.CurlManager.GetDUIDValue(out StringBuilder key, out StringBuilder value);

            req.Headers[key.ToString()] = value.ToString();


            Tizen.TV.Network.Curl.CurlManager.GetSmartTVClient(out StringBuilder keySmart, out StringBuilder valueSmart);


            req.Headers[keySmart.ToString()] = valueSmart.ToString();


            Tizen.TV.Network.Curl.CurlManager.GetUserTokenValue(out StringBuilder keyUserToken, out StringBuilder valueUserToken);

            req.Headers[keyUserToken.ToString()] = valueUserToken.ToString();


            if (Application.Current != null)
            {
                // Identifies the calling application by its id. The header is left out when there
                // is no current application.
                req.Headers["X-Vd-Caller"] = Application.Current.ApplicationInfo?.ApplicationId;
            }
            else
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, "Application.Current return null");
            }
        }
        
        public static void ApplySAccessHeaders(this HttpWebRequest req, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            using (new PerformanceTimer("ApplySAccessHeadersAsync"))
            {
                // Each key/value pair returned by SATManager becomes a header, overwriting any
                // earlier header with the same name.
                var tokens = SATManager.Inst.GetSAccessToken(ct);

                foreach (var item in tokens)
                {
                    req.Headers[item.Key] = item.Value;
                }
            }
        }

        public static void SetBody(this HttpWebRequest req, string body)
        {
            Log.Info(DEFINE.COMMON.LOG_TAG, "body : " + body);

            var bodyBytes = Encoding.UTF8.GetBytes(body);
            req.Method = "POST";
            req.ContentType = "application/json";
            // The length and content type are set before the request stream is opened, because
            // opening it starts sending the request.
            req.ContentLength = bodyBytes.Length;
            using (var stream = req.GetRequestStream())
                stream.Write(bodyBytes, 0, bodyBytes.Length);
        }

        public static void SetFile(this HttpWebRequest req, string filePath)
        {
            Log.Error(DEFINE.COMMON.LOG_TAG, "set file ");

            // Sends the file as a PUT with an image/jpeg content type whatever the file holds.
            // ContentLength is taken from the file size.
            req.Method = "PUT";
            req.ContentType = "image/jpeg";
            using (var stream = req.GetRequestStream())
            using (var fs = File.OpenRead(filePath))
            {
                req.ContentLength = fs.Length;
                Log.Error(DEFINE.COMMON.LOG_TAG, "length : " + req.ContentLength);
                fs.CopyTo(stream);
            }
        }

        static string GetLocalTime()
        {
            // The K specifier appends the local UTC offset, such as "+09:00", giving local time to
            // the whole second with its offset.
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss%K"); // 로컬 타임 지정 (timezone, timeoffset)
        }
    }

}
