/*
 * Obtains and caches per-client access tokens for the logged-in account, refreshes them over HTTP
 * in the background, and keeps them in a JSON file named after the account guid. GetSAccessToken
 * makes sure the client has a ManualResetEvent, calls Update, then blocks on that event or its
 * cancellation token for up to TIMEOUT milliseconds before it reads the in-memory dictionary.
 * Update runs at most one background task per client at a time. That task applies pending Reset
 * requests and account changes, keeps a token that is still valid, and otherwise tries the refresh
 * token before falling back to a new auth code. Changes to the dictionary are written back to the
 * file through SaveSAccessToken.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Tizen.Applications;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.System.Config;
using Tizen.TV.Service.Sso;
using System.Globalization;
using Tizen.Network.Connection;

namespace Tizen.TV.Service.CoBA.Common.HttpRequest
{
    using Application = global::Tizen.Applications.Application;
    internal class SATManager : Singleton<SATManager>
    {
        /// <summary>
        /// Thrown by GetSAccessToken when no token exists for the client after the wait, or when
        /// the wait times out.
        /// </summary>
        internal class SATException : Exception
        {
            public SATException() : base()
            {
            }

            public SATException(string message) : base(message)
            {
            }

            public SATException(string message, Exception inner) : base(message, inner)
            {
            }
        }

        /// <summary>
        /// Upper bound, in milliseconds, that GetSAccessToken waits for a background update before
        /// it throws a time-out SATException.
        /// </summary>
        private const int TIMEOUT = 30000;
        private const string FILE_NAME = ".TokenCache.";

        /// <summary>
        /// There is one cache file per account, built from the data directory, the fixed prefix and
        /// the current guid, so guid "abc" gives "&lt;dir&gt;.TokenCache.abc"; because it reads
        /// guid, the path changes as soon as Update assigns a new guid.
        /// </summary>
        private string TokenPath
        {
            get
            {
                return tokenPathPre + FILE_NAME + guid;
            }
        }

        /// <summary>
        /// Per-client gate: it is signaled while no update runs for that client and reset while a
        /// background update is in flight, and waiters block on it.
        /// </summary>
        private Dictionary<string, ManualResetEvent> working = new Dictionary<string, ManualResetEvent>();
        /// <summary>
        /// Maps client ID to token and is mirrored to the file at TokenPath; LoadSAccessToken can
        /// replace the whole dictionary object.
        /// </summary>
        private Dictionary<string, TokenInfo> tokenInfo = new Dictionary<string, TokenInfo>();
        /// <summary>
        /// Guid of the account whose tokens are cached now; each update compares it with
        /// Sso.Sso.GetGuid().
        /// </summary>
        private string guid = "";
        /// <summary>
        /// Set by Reset and consumed by the next background update, which then discards the cache
        /// and its file.
        /// </summary>
        private bool resetFlag = false;
        /// <summary>
        /// Serializes the reset and account-change checks across update tasks running at the same
        /// time for different clients.
        /// </summary>
        private readonly object accountLock = new object();
        private string tokenPathPre = null;

        /// <summary>
        /// Picks the token directory: the application's data directory when an Application exists,
        /// and a fixed shared temporary directory when none exists or reading it throws.
        /// </summary>
        private SATManager()
        {
            try
            {
                if (Application.Current != null)
                {
                    tokenPathPre = Application.Current.DirectoryInfo.Data;
                }
                else
                {
                    tokenPathPre = "/home/owner/share/tmp/";
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                tokenPathPre = "/home/owner/share/tmp/";
            }
        }

        /// <summary>
        /// One cached token set. The expiry times are absolute, computed as the clock value plus
        /// the server's expires-in values, and Json.NET serializes the fields by name into the
        /// cache file.
        /// </summary>
        internal class TokenInfo
        {
            public string SAccessToken;
            public string SClientID;
            public string SApiUrl;
            public long ExpiredTime;
            public string RefreshToken;
            public long RefreshTokenExpiredTime;
            public string AuthServerUrl;
        }

        /// <summary>
        /// Only raises the flag; the cache and file are dropped later, inside the locked section of
        /// the next update.
        /// </summary>
        public void Reset()
        {
            resetFlag = true;
        }

        // for synchronous
        public TokenInfo GetSAccessToken(string clientID, CancellationToken ct)
        {
            // Returns null rather than throwing when no account is logged in, so callers must
            // handle both outcomes.
            if (!SsoUtil.IsLogin())
            {
                FSLogger.InfoC("IsLogin is false");
                return null;
            }

            ct.ThrowIfCancellationRequested();
            // Creates the client's gate in the signaled state on first use, so the Update call
            // below is free to start a task.
            lock (working)
            {
                if (!working.ContainsKey(clientID))
                {
                    working.Add(clientID, new ManualResetEvent(true));
                }
            }
            // WaitAny returns 0 when the update finishes and 1 when the token is cancelled; in the
            // cancelled case the check below throws OperationCanceledException.
            WaitHandle[] handles = new WaitHandle[] { working[clientID], ct.WaitHandle };

            // Starts a background update, or returns at once if one is already running for this
            // client, so this call simply joins the wait.
            Update(clientID, ct);
            if (WaitHandle.WaitAny(handles, TIMEOUT) != WaitHandle.WaitTimeout)
            {
                ct.ThrowIfCancellationRequested();
                TokenInfo result;
                // An update that adds no entry for the client surfaces here as a SATException.
                if (tokenInfo == null || !tokenInfo.ContainsKey(clientID) || !tokenInfo.TryGetValue(clientID, out result))
                {
                    throw new SATException("failed to get sat");
                }
                FSLogger.ErrorC("got sat");
                return result;
            }
            else
            {
                throw new SATException("sat time out");
            }
        }

        // for asynchronous
        private void Update(string clientID, CancellationToken ct)
        {
            FSLogger.InfoC("Update");
            // WaitOne(0) polls without blocking; false means another task has reset the gate and
            // is still working.
            if (!working[clientID].WaitOne(0))
            {
                FSLogger.InfoC("already working. skip");
                return;
            }
            ct.ThrowIfCancellationRequested();
            FSLogger.InfoC("start update sat");
            // The gate is reset before Task.Run so that a second caller arriving now sees the
            // update as running; the finally block sets it again whatever the outcome.
            working[clientID].Reset();
            // The task is not awaited, so Update returns as soon as the task is queued and the
            // caller waits on the gate instead.
            Task.Run(async () =>
            {
                try
                {
                    ct.ThrowIfCancellationRequested();
                    lock (accountLock)
                    {
                        // A pending Reset deletes the current guid's cache file and memory before
                        // the account check below.
                        if (resetFlag)
                        {
                            RemoveSAccessToken();
                            resetFlag = false;
                        }

                        string currentGuid = Sso.Sso.GetGuid();
                        // On an account change the previous guid's data is removed while TokenPath
                        // still names its file, then the guid is switched and the new account's
                        // file is loaded; reversing these steps would delete the new account's
                        // cache.
                        if (!String.Equals(guid, currentGuid))
                        {
                            RemoveSAccessToken();
                            guid = currentGuid;
                            LoadSAccessToken();
                        }
                    }

                    string refreshToken = "";
                    if (tokenInfo.ContainsKey(clientID))
                    {
                        long currentUTC = FSLogger.CurrentUTCLong();
                        FSLogger.InfoC("CurrentUTC: %d1, tokenInfo[%s1].ExpiredTime: %d2, tokenInfo[%s2].RefreshTokenExpiredTime: %d3", d1: currentUTC, s1: clientID, d2: tokenInfo[clientID].ExpiredTime, s2: clientID, d3: tokenInfo[clientID].RefreshTokenExpiredTime);

                        // Example with currentUTC 1000: ExpiredTime 1500 keeps the token;
                        // ExpiredTime 900 with RefreshTokenExpiredTime 2000 uses the refresh
                        // token; both below 1000 drops the entry and leaves refreshToken empty, so
                        // the auth-code path runs.
                        if(tokenInfo[clientID].ExpiredTime > currentUTC)
                        {
                            FSLogger.InfoC("no need to update for %s1.", s1: clientID);
                            // Returning here still runs the finally block, which signals the gate
                            // for waiters.
                            return;
                        }
                        else if (tokenInfo[clientID].RefreshTokenExpiredTime > currentUTC)
                        {
                            FSLogger.ErrorC("Token is expired. need to update for %s1 by RefreshToken", s1: clientID);
                            refreshToken = tokenInfo[clientID].RefreshToken;
                        }
                        else
                        {
                            FSLogger.ErrorC("Token is expired. need to update for %s1 by AuthCode", s1: clientID);
                            lock (tokenInfo)
                            {
                                tokenInfo.Remove(clientID);
                            }
                            SaveSAccessToken();
                        }
                    }
                    ct.ThrowIfCancellationRequested();

                    await UpdateSAccessTokenAsync(clientID, refreshToken, ct);
                }
                catch (WebException webException)
                {
                    FSLogger.Error(webException);
                    // Exceptions end the update here, and GetSAccessToken returns whatever entry
                    // the dictionary holds for the client at that point.
                    webException?.Response?.Close();
                }
                catch (Exception e)
                {
                    // Cancellation and JSON parse errors also land here and are only logged.
                    FSLogger.Error(e);
                }
                finally
                {
                    // Always signals the gate, so no waiter stays blocked until the time-out.
                    working[clientID].Set();
                    FSLogger.ErrorC("end update sat");
                }
            }).ConfigureAwait(false);
        }

        private async Task UpdateSAccessTokenAsync(string clientID, string savedRefreshToken, CancellationToken ct)
        {
            // The refresh path needs a cached entry, a non-empty refresh token, and the auth
            // server URL stored by the earlier auth-code exchange.
            if (tokenInfo.ContainsKey(clientID) && !String.IsNullOrEmpty(savedRefreshToken) && !String.IsNullOrEmpty(tokenInfo[clientID].AuthServerUrl))
            {
                bool ret = await UpdateSAcessTokenByRefreshToken(clientID, savedRefreshToken, ct);
                if (ret == true)
                {
                    FSLogger.InfoC("success update sat by refresh token");
                    return;
                }
            }

            // This is reached when refresh was not possible or returned false. The entry is
            // removed and saved before the auth-code exchange, which depends on the key being
            // absent because it uses Dictionary.Add.
            lock (tokenInfo)
            {
                tokenInfo.Remove(clientID);
            }
            SaveSAccessToken();

            await UpdateSAcessTokenByAuthCode(clientID, ct);
            return;
        }

        private async Task<bool> UpdateSAcessTokenByRefreshToken(string clientID, string savedRefreshToken, CancellationToken ct)
        {
            // Indexes the client's entry directly; UpdateSAccessTokenAsync confirms the entry
            // exists before it calls here.
            string result = await GetSAccessTokenAsyncByRefreshToken(savedRefreshToken, tokenInfo[clientID].AuthServerUrl, clientID, ct);
            if (FSSystemProperty.IsDevelopMode)
            {
                FSLogger.InfoC("SAccessToken result length : %d1", d1: result?.Length ?? 0);
            }

            // Expects rsp.stat and rsp.result fields; only stat "ok" counts as success, and a
            // missing key throws and ends the update.
            JObject tokenJson = JObject.Parse(result);
            string stat = tokenJson["rsp"]["stat"].ToString();
            if (String.Equals(stat, "ok"))
            {
                // Expiry is measured from when the response arrives: with currentUTC 1000 and
                // access_token_expires_in "3600", ExpiredTime becomes 4600.
                long currentUTC = FSLogger.CurrentUTCLong();

                string accessToken = tokenJson["rsp"]["result"]["access_token"].ToString();
                string expiresIn = tokenJson["rsp"]["result"]["access_token_expires_in"].ToString();
                string refreshToken = tokenJson["rsp"]["result"]["refresh_token"].ToString();
                string refreshTokenExpiresIn = tokenJson["rsp"]["result"]["refresh_token_expires_in"].ToString();

                // Updates the existing entry in place and keeps its client ID, API URL and auth
                // server URL.
                lock (tokenInfo)
                {
                    tokenInfo[clientID].SAccessToken = accessToken;
                    // Invariant culture with NumberStyles.Any keeps the parse independent of the
                    // device locale.
                    tokenInfo[clientID].ExpiredTime = currentUTC + long.Parse(expiresIn, NumberStyles.Any, CultureInfo.InvariantCulture);
                    tokenInfo[clientID].RefreshToken = refreshToken;
                    tokenInfo[clientID].RefreshTokenExpiredTime = currentUTC + long.Parse(refreshTokenExpiresIn, NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                SaveSAccessToken();

                return true;
            }
            else
            {
                FSLogger.ErrorC("Failed to get SAccessToken by refresh token");
                if (FSSystemProperty.IsDevelopMode)
                {
                    FSLogger.ErrorC(result);
                }
            }

            return false;
        }

        private async Task UpdateSAcessTokenByAuthCode(string clientID, CancellationToken ct)
        {
            // The SSO auth-code JSON supplies the code, its code verifier and the two domains used
            // below.
            string json = await SsoUtil.GetAuthCodeAsync(clientID, ct).ConfigureAwait(false);

            JObject jo = JObject.Parse(json);
            string code = jo["code"].ToString();
            string apiDomain = jo["ssp_api_domain"].ToString();
            string sspDomain = jo["ssp_domain"].ToString();
            string code_verifyer = jo["code_verifier"].ToString();
            if (FSSystemProperty.IsDevelopMode)
            {
                FSLogger.DebugC("ssp_domain : %s1, ssp_api_domain : %s2", s1: sspDomain, s2: apiDomain);
            }

            ct.ThrowIfCancellationRequested();
            // The ssp_domain value is sent as the auth server URL and is later reused by refresh
            // requests.
            string result = await GetSAccessTokenAsync(code, code_verifyer, sspDomain, clientID, ct);

            if (FSSystemProperty.IsDevelopMode)
            {
                FSLogger.InfoC("SAccessToken result length : %d1", d1: result?.Length ?? 0);
            }

            JObject tokenJson = JObject.Parse(result);
            string stat = tokenJson["rsp"]["stat"].ToString();
            if (String.Equals(stat, "ok"))
            {
                long currentUTC = FSLogger.CurrentUTCLong();

                string accessToken = tokenJson["rsp"]["result"]["access_token"].ToString();
                string expiresIn = tokenJson["rsp"]["result"]["access_token_expires_in"].ToString();
                string refreshToken = tokenJson["rsp"]["result"]["refresh_token"].ToString();
                string refreshTokenExpiresIn = tokenJson["rsp"]["result"]["refresh_token_expires_in"].ToString();

                // The new entry records ssp_api_domain as SApiUrl and ssp_domain as AuthServerUrl,
                // and both are needed by later calls.
                TokenInfo token = new TokenInfo();
                token.SAccessToken = accessToken;
                token.SClientID = clientID;
                token.SApiUrl = apiDomain;
                token.ExpiredTime = currentUTC + long.Parse(expiresIn, NumberStyles.Any, CultureInfo.InvariantCulture);
                token.RefreshToken = refreshToken;
                token.RefreshTokenExpiredTime = currentUTC + long.Parse(refreshTokenExpiresIn, NumberStyles.Any, CultureInfo.InvariantCulture);
                token.AuthServerUrl = sspDomain;

                lock (tokenInfo)
                {
                    tokenInfo.Add(clientID, token);
                }
                SaveSAccessToken();
            }
            else
            {
                // No entry is added, so GetSAccessToken throws "failed to get sat" for this
                // client.
                FSLogger.ErrorC("Failed to get SAccessToken");
                if (FSSystemProperty.IsDevelopMode)
                {
                    FSLogger.ErrorC(result);
                }
            }
        }

        private async Task<string> GetSAccessTokenAsync(string authCode, string codeVerifyer, string authServerUrl, string clientID, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            RequestDataPackage inputData = new RequestDataPackage();
            inputData.API = "/auth/openapi/v1/oauth2/accesstoken";
            // Form-encoded body that matches the Content-Type set in SetHeader.
            inputData.Body = "code=" + authCode + "&client_id=" + clientID + "&code_verifier=" + codeVerifyer + "&auth_server_url=" + authServerUrl;
            SetHeader(ref inputData);

            HttpRequest httpRequest = new HttpRequest();

            return await httpRequest.RequestData(inputData, RequestMethodType.POST, null).ConfigureAwait(false);
        }

        private async Task<string> GetSAccessTokenAsyncByRefreshToken(string refreshToken, string authServerUrl, string clientID, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            RequestDataPackage inputData = new RequestDataPackage();
            inputData.API = "/auth/openapi/v1/oauth2/refreshtoken";
            inputData.Body = "refresh_token=" + refreshToken + "&client_id=" + clientID + "&auth_server_url=" + authServerUrl;
            SetHeader(ref inputData);

            HttpRequest httpRequest = new HttpRequest();

            return await httpRequest.RequestData(inputData, RequestMethodType.POST, null).ConfigureAwait(false);
        }

        private void SetHeader(ref RequestDataPackage inputData)
        {
            // Reads the model ID from the device config for the Client-Model header.
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ModelId, out var deviceModel);

            // A SortedDictionary keeps the headers ordered by name; Package-Name is null when
            // there is no current Application.
            inputData.Header = new SortedDictionary<string, string>
            {
                ["Package-Name"] = Application.Current?.ApplicationInfo.ApplicationId,
                ["Package-Version"] = PackageManager.GetPackage(Application.Current?.ApplicationInfo.ApplicationId)?.Version,
                ["Client-OS-Version"] = system_info.GetString(SystemInfoKeye.BUILD_XML_PLATFORM_VERSION),
                ["Client-Model"] = deviceModel,
                ["Content-Type"] = "application/x-www-form-urlencoded",
            };

            foreach (KeyValuePair<string, string> entry in inputData.Header)
            {
                FSLogger.DebugC("%s1 : %s2", s1: entry.Key, s2: entry.Value);
            }
        }

        /// <summary>
        /// Clears memory first and then deletes the current guid's file; File.Delete does not throw
        /// for a missing file, and other errors are only logged.
        /// </summary>
        private void RemoveSAccessToken()
        {
            FSLogger.DebugC("RemoveSAccessToken");
            try
            {
                tokenInfo.Clear();
                File.Delete(TokenPath);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("failed to remove token info : %s1", s1: e.Message);
            }
        }

        private void LoadSAccessToken()
        {
            try
            {
                FSLogger.DebugC("LoadSAccessToken");
                Dictionary<string, TokenInfo> deserializedTokenInfo = new Dictionary<string, TokenInfo>();
                // A missing file throws FileNotFoundException and leaves the dictionary as it was,
                // which is normally empty after RemoveSAccessToken.
                using (FileStream fs = File.Open(TokenPath, FileMode.Open))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        deserializedTokenInfo = JsonConvert.DeserializeObject<Dictionary<string, TokenInfo>>(sr.ReadToEnd());
                        // A file holding JSON null deserializes to null, and in that case the
                        // current dictionary is kept.
                        if (deserializedTokenInfo != null)
                        {
                            lock (tokenInfo)
                            {
                                // Replaces the dictionary object instead of copying entries into
                                // it.
                                tokenInfo = deserializedTokenInfo;
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException e)
            {
                FSLogger.ErrorC("FileNotFoundException: %s1", s1: e.Message);
            }
            catch (JsonException e)
            {
                FSLogger.ErrorC("JsonException: %s1", s1: e.Message);
                // An unparsable cache file is deleted, so later loads for this guid start from an
                // empty cache.
                File.Delete(TokenPath);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("failed to load token info : %s1", s1: e.Message);
                // Other failures, such as I/O errors, keep the file but empty the in-memory cache.
                tokenInfo.Clear();
            }
        }

        private void SaveSAccessToken()
        {
            try
            {
                FSLogger.DebugC("SaveSAccessToken");
                // The whole dictionary is written each time, and FileMode.Create truncates any
                // existing file.
                string serializedTokenInfo = JsonConvert.SerializeObject(tokenInfo);
                using (FileStream fs = File.Open(TokenPath, FileMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        sw.WriteLine(serializedTokenInfo);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("failed to save sac : %s1", s1: e.Message);
                // On a write failure the file is deleted instead of being left partly written.
                File.Delete(TokenPath);
            }
        }
    }
}
