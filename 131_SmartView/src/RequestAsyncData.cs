/*
 * Bundles a request type, its body stream, a ProxyCallback and caller data into one object for an
 * asynchronous call; the constructor only copies its arguments.
 */
using System.IO;

namespace SmartView
{
    internal class RequestAsyncData
    {
        public string RequestType { get; set; }
        public MemoryStream Request { get; set; }
        public ProxyCallback Callback { get; set; }
        public object UserData { get; set; }

        public RequestAsyncData(string requestType, MemoryStream request, ProxyCallback callback, object data)
        {
            RequestType = requestType;
            Request = request;
            Callback = callback;
            UserData = data;
        }
    }
}
