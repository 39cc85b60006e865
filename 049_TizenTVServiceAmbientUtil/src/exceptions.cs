using System;

namespace Tizen.TV.Service.Ambient.Util
{
    /// <summary>
    /// 로그인 이전 작업 시도시
    /// </summary>
    internal class NotLoggedInException : Exception
    {
        /// <summary>
        /// Thrown when an operation is attempted before login.
        /// </summary>
        public NotLoggedInException() : base() { }
    }

    /// <summary>
    /// usertoken 등을 요청할 때 해당 토큰이 만료되어 있는 경우 세션 토큰 가지고 갱신 하면 됨.
    /// </summary>
    internal class TokenInvalidException : Exception
    {
        /// <summary>
        /// CommonHttpJob catches this, resets the SATManager token, and then retries.
        /// </summary>
        public TokenInvalidException() : base() { }
    }

    /// <summary>
    /// Thrown for server codes 1674006 and 1674513. CommonHttpJob does not catch it by type, so it
    /// is retried like any other error.
    /// </summary>
    internal class UnSupportedCountryException: Exception
    {
        public UnSupportedCountryException() : base() { }
    }

    internal class ErrorCodeException : Exception
    {
        public ErrorCodeException(string message) : base(message) { }
    }
}
