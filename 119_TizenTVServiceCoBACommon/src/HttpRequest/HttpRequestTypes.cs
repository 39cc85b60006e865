using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;

namespace Tizen.TV.Service.CoBA.Common.HttpRequest
{
    /// <summary>
    /// An enumeration of RequestResultType.
    /// </summary>
    public enum RequestResultType
    {
        /// <summary>
        /// NotUpdated is 0, so a default-initialized value reads as NotUpdated, not Error.
        /// </summary>
        NotUpdated = 0,
        Updated = 1,
        /// <summary>
        /// Not modified on the server: the response body is the cached one.
        /// </summary>
        Cached = 2,
        /// <summary>
        /// Error is 99, so it stays apart from the status values however many are added.
        /// </summary>
        Error = 99,
    }

    /// <summary>
    /// An enumeration of RequestMethodType.
    /// </summary>
    public enum RequestMethodType
    {
        /// <summary>
        /// GET is 0, the default value of this enum.
        /// </summary>
        GET = 0,
        POST = 1,
        DELETE = 2,
        PUT = 3,
    }

    public interface IHttpRequestResultListener
    {
        void OnRequestComplete(object userdata, RequestResultType resultType, HttpRequestResult result);
    }

    /// <summary>
    /// InvalidSAccessToken and InvalidToken share the value 4011. A received 4011 equals both
    /// names, and ToString may give either one.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Required Headers are missing. OR Conditional or Optional headers are missing.
        /// </summary>
        MissingRequiredHeader = 4001,
        /// <summary>
        /// Invalid or Expired Access Token.
        /// </summary>
        InvalidSAccessToken = 4011,
        /// <summary>
        /// Not Found.
        /// </summary>
        InvalidAToken = 4103,
        /// <summary>
        /// Expired Access Token.
        /// </summary>
        ATokenExpired = 4104,
        /// <summary>
        /// Internal Server Error.
        /// </summary>
        InternalServerError = 5001,
        /// <summary>
        /// Invalid or Expired Refresh Token.
        /// </summary>
        InvalidToken = 4011,
        /// <summary>
        /// IDs & Secrets required. (Client_ID and Client_Secret are required.) // OR //
        /// Only 1 of Auth Code & Refresh Token required. // OR //
        /// Both Auth Code & Refresh Token were provided.
        /// </summary>
        InvalidClientID = 4012,
        /// <summary>
        /// OR Invalid value was entered in one or more headers, OR invalid or expired Authorization Code
        /// </summary>
        InvalidCodeVerification = 4013,
        /// <summary>
        /// You are trying to use an unregistered Client_ID.
        /// </summary>
        UnregisteredClientID = 4014,
        /// <summary>
        /// Bad Request Invalid Code.
        /// </summary>
        InvalidCode = 4015,
        /// <summary>
        /// Unauthorized URL.
        /// </summary>
        InvalidURL = 4016,
    }

    /// <summary>
    /// The values are fixed, non-sequential numbers, so changing one changes what is sent or
    /// matched.
    /// </summary>
    public enum ServiceCode
    {
        /// <summary>
        /// The app store.
        /// </summary>
        Apps = 114,
        /// <summary>
        /// The content store. e.g. Music Store, Video Store, etc.
        /// </summary>
        Store = 154,
        /// <summary>
        /// The account service.
        /// </summary>
        Auth = 178,
        /// <summary>
        /// The health service.
        /// </summary>
        Health = 232,
    }
}
