/*
 * Turns the callback-based SSO auth code request into a blocking wait, and reports whether the SSO
 * login status is Succeeded. GetAuthCodeAsync waits on an event that either the callback or
 * cancellation sets. It then turns a timeout, a cancellation, a nonzero result or an empty
 * response into exceptions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Service.Sso;

namespace Tizen.TV.Service.Ambient.Util
{
    internal class SSOUtil
    {
        public static async Task<string> GetAuthCodeAsync(string clientID, CancellationToken ct)
        {
            string authCode = "";

            ManualResetEvent timeout = new ManualResetEvent(false);
            int res = -1;
            // The callback stores the result and the data before setting the event, so both are in
            // place once WaitOne returns.
            Tizen.TV.Service.Sso.Sso.RequestAuthcodeCallback cb = (IntPtr userData, int result, string responseData) =>
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, "cb " + result);
                res = result;
                authCode = responseData;
                timeout.Set();
            };

            ct.ThrowIfCancellationRequested();

            ct.Register(() =>
            {
                timeout.Set();
            });

            Tizen.TV.Service.Sso.Sso.RequestAuthcode(clientID, "", cb, IntPtr.Zero);
            // The method contains no await, so despite its async signature it blocks the calling
            // thread for up to DEFINE.COMMON.TIMEOUT.
            if (!timeout.WaitOne(DEFINE.COMMON.TIMEOUT))
            {
                throw new TimeoutException("auth code timeout");
            }

            // Cancellation also sets the event early; this check tells that case apart from a real
            // callback.
            ct.ThrowIfCancellationRequested();

            // res stays -1 if no callback arrived, so this catches both failed and missing
            // results.
            if (res != 0 || authCode == "")
            {
                throw new Exception("failed to get auth code");
            }

            return authCode;
        }

        public static bool IsSSOLoggedIn()
        {
            int auth = Tizen.TV.Service.Sso.Sso.GetLoginStatus();
            Log.Error(DEFINE.COMMON.LOG_TAG, auth.ToString());
            if (auth != (int)(Tizen.TV.Service.Sso.Sso.LoginStatus.Succeeded))
            {
                return false;
            }

            return true;
        }
    }
}
