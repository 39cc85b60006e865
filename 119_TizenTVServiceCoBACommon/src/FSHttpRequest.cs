using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// HTTP web request utility of FOS
    /// </summary>
    /// <remarks>
    /// This class is depricated. Use Tizen.TV.Service.CoBA.Common.HttpRequest class instead.
    /// </remarks>
    [System.Obsolete("FSHttpRequest is deprecated, please use HttpRequest (Tizen.TV.Service.CoBA.Common.HttpRequest) instead.")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class FSHttpRequest
    {
        /// <summary>
        /// Success, frame response data.
        /// </summary>
        public class RequestData
        {
            /// <summary>
            /// Web URI
            /// </summary>
            public Dictionary<string, string> Parameter { get; set; } = null;

            /// <summary>
            /// Web header field
            /// </summary>
            public Dictionary<string, string> Header { get; set; } = null;

            /// <summary>
            /// In POST method, post data
            /// </summary>
            public string Body { get; set; } = null;
        }

        /// <summary>
        ///     Represents general HTTP status codes for errors in the range of 400 to 599.    
        ///     These codes are defined in Tizen.TV.Service.CoBA.Common.FSHttpRequest class.
        /// </summary>
        public enum CoBAHttpStatusCode
        {
            /// <summary>
            /// This error result means that the request could not be understood by the server due to malformed syntax. 
            /// The client SHOULD NOT repeat the request without modifications.
            /// </summary>
            BadRequest,
        }

        /// <summary>
        /// FSHttpRequest constructor
        /// </summary>
        public FSHttpRequest()
        {
            FSPrivilegeUtil.PrivilegeChecker();
        }

        /// <summary>
        /// Initializes FSHttpRequest class with dataPath.
        /// </summary>
        /// <remarks>
        /// This function is deprecated.
        /// </remarks>
        /// <param name="dataPath">Data storage path</param>
        public static void Initialize(string dataPath)
        {
            FSLogger.Debug("dataPath: {0}", dataPath);
        }

        /// <summary>
        /// Gets data from REST API server.
        /// </summary>
        /// <remarks>
        /// This funcion is depricated. Use Tizen.TV.Service.CoBA.Common.HttpRequest.RequestData function instead.
        /// </remarks>
        /// <param name="api">url of REST API SERVER</param>
        /// <param name="data">body data and header</param>
        /// <returns>response data or error status</returns>
        [Obsolete("GetHttpWebRequestData is deprecated, please use RequestData API of HttpRequest (Tizen.TV.Service.CoBA.Common.HttpRequest) instead.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public async Task<string> GetHttpWebRequestData(string api, RequestData data = null)
        {
            // An empty string is the result for every failure except 400 to 409, so callers cannot
            // tell a failure from an empty body.
            string responseData = "";

            try
            {
                HttpRequest.RequestDataPackage inputData = new HttpRequest.RequestDataPackage();
                inputData.API = api;
                HttpRequest.RequestMethodType type = HttpRequest.RequestMethodType.GET;
                if (data != null)
                {
                    if (data.Parameter != null)
                    {
                        // Entries are copied into SortedDictionary, so parameters and headers are
                        // kept in key order.
                        inputData.Parameter = new SortedDictionary<string, string>();
                        foreach (KeyValuePair<string, string> param in data.Parameter)
                        {
                            inputData.Parameter.Add(param.Key, param.Value);
                        }
                    }

                    if (data.Header != null)
                    {
                        inputData.Header = new SortedDictionary<string, string>();
                        foreach (KeyValuePair<string, string> header in data.Header)
                        {
                            inputData.Header.Add(header.Key, header.Value);
                        }
                    }

                    // POST METHOD
                    if (!String.IsNullOrEmpty(data.Body))
                    {
                        inputData.Body = data.Body;
                        type = HttpRequest.RequestMethodType.POST;
                    }
                }

                HttpRequest.HttpRequest httpRequest = new HttpRequest.HttpRequest();
                responseData = await httpRequest.RequestData(inputData, type);
            }
            catch (WebException webException)
            {
                FSLogger.Debug("Message: {0}", webException.Message);
                FSLogger.Debug("Status: {0}", FSLogger.GetEnumName(webException.Status));

                if (webException.Data.Contains("uri"))
                {
                    FSLogger.Error("Uri: {0}", webException.Data["uri"].ToString());
                }

                // Without a response, such as a DNS or connection failure, the empty string is
                // returned at once.
                if (webException.Response == null)
                {
                    FSLogger.Debug("Response is null.");
                    FSLogger.Error(webException);
                    return responseData;
                }

                if (webException.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpStatusCode statusCode = ((HttpWebResponse)webException.Response).StatusCode;
                    FSLogger.Debug("{0}", FSLogger.GetEnumName(((HttpWebResponse)webException.Response).StatusCode));
                    // Only status 400 through 409 map to "BadRequest". Example: 404 returns
                    // "BadRequest", while 500 returns "".
                    if ((int)statusCode >= (int)HttpStatusCode.BadRequest
                        && (int)statusCode <= (int)HttpStatusCode.Conflict)
                        responseData = FSHttpRequest.CoBAHttpStatusCode.BadRequest.ToString();
                }

                FSLogger.Debug("HttpWebResponse -> Close()");
                // The error response is closed so its connection is released.
                webException.Response.Close();
            }
            catch (InvalidOperationException e)
            {
                FSLogger.Error("InvalidOperationException MESSAGE : {0}", e.Message);
            }
            catch (UriFormatException e)
            {
                FSLogger.Error("UriFormatException MESSAGE : {0}", e.Message);
            }
            catch (System.Threading.Tasks.TaskCanceledException e)
            {
                FSLogger.Debug("TaskCanceledException MESSAGE : {0}", e.Message);
            }
            catch (System.OperationCanceledException e)
            {
                FSLogger.Debug("OperationCanceledException MESSAGE : {0}", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return responseData;
        }
    }

}
