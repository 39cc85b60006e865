// Stand-in for the TV's sign-in service (Tizen.TV.Service.Sso.Sso): no account is signed in, so the
// login status is 0, there is no account id, and an auth code request is answered with a failure.
using System;

namespace Tizen.TV.Service.Sso
{
    public static class Sso
    {
        public delegate void RequestAuthcodeCallback(IntPtr userData, int result, string responseData);

        public enum ApiError
        {
            Sso_API_ERROR_None = 0,
            Sso_API_ERROR_NotLoggedIn = -1,
        }

        public enum LoginStatus
        {
            NotLoggedIn = 0,
            Succeeded = 1,
        }

        public struct LoginInfo
        {
            public string LoginId;
            public string UserIcon;
        }

        /// <summary>
        /// The signed-in account: none, as no one is signed in (NotLoggedIn).
        /// </summary>
        public static int GetLoginInfo(out LoginInfo loginInfo)
        {
            loginInfo = default;
            return (int)ApiError.Sso_API_ERROR_NotLoggedIn;
        }

        /// <summary>
        /// 1 when signed in; 0 here.
        /// </summary>
        public static int GetLoginStatus()
        {
            return 0;
        }

        public static string GetGuid()
        {
            return "";
        }

        /// <summary>
        /// The signed-in account's login id: none, as no one is signed in.
        /// </summary>
        public static string GetLoginUid()
        {
            return "";
        }

        /// <summary>
        /// Answers the callback at once with a failed result (-1) and no code, and returns -1.
        /// </summary>
        public static int RequestAuthcode(string clientId, string option, RequestAuthcodeCallback callback, IntPtr userData)
        {
            callback?.Invoke(userData, -1, "");
            return -1;
        }
    }
}
