namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// The error response of a request: what went wrong (ErrorType), the provider's code and a message.
    /// </summary>
    public class ResponseInfo
    {
        public string RequestID { get; set; }

        public ErrorType ErrorType { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
