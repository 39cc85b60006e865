/*
 * Obtains an access token for the ambient client and caches it as JSON under a vconf key, shared
 * through the single Inst instance. GetSAccessToken checks the SSO login, starts Update, then
 * blocks on the working event until the background refresh ends, the token is cancelled or the
 * timeout elapses. Afterwards it reads the cached JSON back. Update runs at most one refresh at a
 * time: it resets the event while a refresh runs, and the refresh sets it again in its finally
 * block. A refresh keeps the cached entry when its guid matches the current account; otherwise it
 * gets an auth code from SSOUtil and exchanges it in GetSAccessTokenAsync.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using Newtonsoft.Json.Linq;

using Tizen.TV.Service.Sso;
using Tizen.TV.Network.Curl;

using Tizen.TV.System;
using Tizen.Applications;
using Tizen.System;
namespace Tizen.TV.Service.Ambient.Util
{
    internal sealed class SATManager
    {
        public static SATManager Inst { get; } = new SATManager();
        /// <summary>
        /// Signalled means idle. It starts signalled so the first Update can proceed.
        /// </summary>
        private ManualResetEvent working = new ManualResetEvent(true);
        private SATManager()
        {
            Log.Error(DEFINE.COMMON.LOG_TAG, "constructor");
        }

        public void Reset()
        {
            Log.Error(DEFINE.COMMON.LOG_TAG, "reset sat!");
            // An empty string makes GetSAccessToken throw until a refresh saves a new entry, and
            // it makes the next refresh skip the guid check and fetch anew.
            Vconf.SetString(DEFINE.COMMON.VCONF_KEY_SAT, "");
        }

        public Dictionary<string, string> GetSAccessToken(CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            if (!SSOUtil.IsSSOLoggedIn())
            {
                throw new NotLoggedInException();
            }

            // Cancellation sets the event so the wait below returns at once; the check right after
            // WaitOne then turns it into OperationCanceledException.
            ct.Register(() =>
            {
                working.Set();
            });

            // If a refresh is already running, Update returns immediately and this call waits for
            // that refresh instead.
            Update(ct);

            // A set event does not mean success, because a failed refresh also sets it in finally.
            // That is why the cached value is checked for emptiness below.
            if (working.WaitOne(DEFINE.COMMON.TIMEOUT))
            {
                ct.ThrowIfCancellationRequested();

                string ret = Vconf.GetString(DEFINE.COMMON.VCONF_KEY_SAT);
                if (string.IsNullOrEmpty(ret))
                {
                    throw new Exception("failed to get sat");
                }
                else
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, "got sat");
                    // On a fresh save the dictionary holds SAccessToken, SClientID, SApiUrl and
                    // guid.
                    return JsonConvert.DeserializeObject<Dictionary<string,string>>(ret);
                }

            }

            throw new TimeoutException("sat time out");
        }

        private void Update(CancellationToken ct)
        {
            Log.Error(DEFINE.COMMON.LOG_TAG, "Update!");
            // WaitOne(0) tests the event without blocking: unsignalled means a refresh is in
            // progress.
            if (!working.WaitOne(0))
            {
                Log.Info(DEFINE.COMMON.LOG_TAG, "already working. skip");
                return;
            }

            ct.ThrowIfCancellationRequested();

            Log.Error(DEFINE.COMMON.LOG_TAG, "start update sat");

            // The event is reset before the task is queued, so a caller waiting on it cannot see
            // the idle state before the refresh has begun.
            working.Reset();
            // The task is not awaited. Its outcome reaches callers only through the vconf value
            // and the event, and every exception is logged inside it.
            _ = Task.Run(async () =>
            {
                try
                {
                    ct.ThrowIfCancellationRequested();

                    // check old key
                    string ret = Vconf.GetString(DEFINE.COMMON.VCONF_KEY_SAT);
                    if(!string.IsNullOrEmpty(ret))
                    {
                        Dictionary<string,string> tokenInfo = JsonConvert.DeserializeObject<Dictionary<string,string>>(ret);
                        if(tokenInfo != null)
                        {
                            // A cached token is kept only when its guid equals the current SSO
                            // guid. A missing or different guid clears the cache and a new token
                            // is fetched.
                            if(tokenInfo.ContainsKey("guid") && tokenInfo["guid"] != null && tokenInfo["guid"] == Tizen.TV.Service.Sso.Sso.GetGuid())
                            {
                                Log.Info(DEFINE.COMMON.LOG_TAG, "no need to update!");
                                return;
                            }
                            else
                            {
                                Log.Error(DEFINE.COMMON.LOG_TAG, "diff guid reset!");
                                Vconf.SetString(DEFINE.COMMON.VCONF_KEY_SAT, "");
                            }
                        }
                    }

                    ct.ThrowIfCancellationRequested();

                    // get auth code
                    string json = await SSOUtil.GetAuthCodeAsync(DEFINE.COMMON.AMBIENT_CLIENT_ID, ct).ConfigureAwait(false);
                    // The response must contain code, ssp_api_domain, ssp_domain and
                    // code_verifier. A missing key makes the indexer return null, ToString throws
                    // NullReferenceException, and the catch logs it.
                    JObject jo = JObject.Parse(json);
                    string code = jo["code"].ToString();
                    string apiDomain = jo["ssp_api_domain"].ToString();
                    string sspDomain = jo["ssp_domain"].ToString();
                    string code_verifyer = jo["code_verifier"].ToString();

                    ct.ThrowIfCancellationRequested();
                    // get token
                    string result = await GetSAccessTokenAsync(code, code_verifyer, sspDomain, ct);
                    Log.Info(DEFINE.COMMON.LOG_TAG, "SAccessToken result received");

                    JObject tokenJson = JObject.Parse(result);
                    // Expects the token response in the shape rsp.result.access_token; any other
                    // shape throws and is logged.
                    string token = tokenJson["rsp"]["result"]["access_token"].ToString();

                    // save
                    Dictionary<string, string> save = new Dictionary<string, string>
                    {
                        { "SAccessToken", token },
                        { "SClientID", DEFINE.COMMON.AMBIENT_CLIENT_ID},
                        { "SApiUrl", apiDomain},
                        { "guid", Tizen.TV.Service.Sso.Sso.GetGuid()}
                    };

                    string seried = JsonConvert.SerializeObject(save);
                    // Written only after every earlier step succeeded. A failure leaves the key as
                    // it stood after the guid check.
                    Vconf.SetString(DEFINE.COMMON.VCONF_KEY_SAT, seried);
                }
                catch (Exception e)
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, e.ToString());
                }
                finally
                {
                    // Runs on success, early return and failure alike, so callers waiting on the
                    // event are always released.
                    working.Set();
                    Log.Error(DEFINE.COMMON.LOG_TAG, "end update sat");
                }

            }).ConfigureAwait(false);

        }

        private async Task<string> GetSAccessTokenAsync(string code, string code_verifyer, string sspDomain, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            using (new PerformanceTimer("GetSAccessTokenAsync"))
            {
                string api = "/auth/openapi/v1/oauth2/accesstoken";
                // Form body built by plain concatenation, sent below with the
                // x-www-form-urlencoded content type.
                string queryString = "code=" +  code + "&client_id=" + DEFINE.COMMON.AMBIENT_CLIENT_ID + "&code_verifier=" + code_verifyer + "&auth_server_url=" + sspDomain;

                CurlManager.GetUri(api, "", out StringBuilder url);

                string urlx = url.ToString();
                // Everything from the first '?' onward is dropped, keeping only the base URI.
                urlx = urlx.Split('?')[0];

                HttpWebRequest reqx = (HttpWebRequest)WebRequest.Create(urlx);
                ct.Register(() =>
                {
                    reqx.Abort();
                });
                reqx.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
                reqx.ApplyCommonHeaders();

                // Package headers are added only when the process has a current application;
                // otherwise the request is sent without them.
                if(Application.Current != null)
                {
                    reqx.Headers["Package-Name"] = Application.Current.ApplicationInfo?.ApplicationId;
                    reqx.Headers["Package-Version"] = Tizen.Applications.PackageManager.GetPackage(Application.Current.ApplicationInfo?.ApplicationId)?.Version;
                }
                else
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, "Application.Current return null");
                }

                reqx.Headers["Client-OS-Version"] = Tizen.TV.System.Config.system_info.GetString(Tizen.TV.System.Config.SystemInfoKeye.OSVersion);
                reqx.Headers["Client-Model"] = Vconf.GetString("db/comss/modelid");
                reqx.SetBody(queryString);
                reqx.ContentType = "application/x-www-form-urlencoded";
                Log.Info(DEFINE.COMMON.LOG_TAG, " url : " + urlx);
                foreach (var x in reqx.Headers.AllKeys)
                {
                    Log.Info(DEFINE.COMMON.LOG_TAG, $"header {x} : {reqx.Headers[x]}");
                }

                // The using block disposes the PerformanceTimer only after the response has been
                // awaited.
                return await reqx.GetResponseStringAsync().ConfigureAwait(false);
            }
        }

    }
}
