using System;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Service.Sso;

namespace Tizen.TV.Service.CoBA.Common
{
  class SsoUtil
  {
    private const int TIMEOUT = 30000;

    /// <summary>
    /// Bridges the callback-based SSO request to a Task. It completes on the callback, on
    /// cancellation, or after a 30 s timeout. The wait blocks the calling thread, because nothing
    /// is awaited before it.
    /// </summary>
    public static async Task<string> GetAuthCodeAsync(string clientID, CancellationToken ct)
    {
      string authCode = "";
      using (ManualResetEvent timeout = new ManualResetEvent(false))
      {
        int res = -1;

        // The callback stores the result before setting the event, so the values are visible once
        // the wait returns.
        Sso.Sso.RequestAuthcodeCallback cb = new Sso.Sso.RequestAuthcodeCallback((userData, result, responseData) =>
        {
          if (FSSystemProperty.IsDevelopMode)
            FSLogger.ErrorC("cb %d1 %s1", result, responseData);
          res = result;
          authCode = responseData;
          // An answer after the timeout or a cancel finds the event disposed; nobody waits for it.
          try { timeout.Set(); } catch (ObjectDisposedException) { }
        });
        ct.ThrowIfCancellationRequested();
        // Cancellation only wakes the wait; the check after the wait turns it into an exception.
        // The registration is dropped when the request ends, before the event is disposed.
        using CancellationTokenRegistration registration = ct.Register(() => {
          timeout.Set();
        });
        Sso.Sso.RequestAuthcode(clientID, "", cb, IntPtr.Zero);
        if (!timeout.WaitOne(TIMEOUT))
        {
          throw new TimeoutException("auth code timeout");
        }

        ct.ThrowIfCancellationRequested();

        // A zero result with an empty code is still treated as a failure.
        if (res != 0 || authCode == "")
        {
          throw new Exception("failed to get auth code");
        }
        return authCode;
      }
    }

    /// <summary>
    /// Only a status of exactly 1 counts as logged in.
    /// </summary>
    public static bool IsLogin()
    {
      using (new CheckTime("GetLoginStatus"))
      {
        var result = Sso.Sso.GetLoginStatus();
        FSLogger.DebugC("FlagSsoLogin: %d1", result);
        if (result != 1)
        {
          return false;
        }
        return true;
      }
    }
  }
}
