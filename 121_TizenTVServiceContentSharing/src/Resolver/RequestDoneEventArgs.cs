/*
 * Completion report for an asynchronous request. It is deserialized from the service's Request
 * message and passed to OnRequestDone, and when Result is false its ResponseInfo is also stored in
 * the ResponsePool.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.ContentSharing.Resolver
{
    [global::System.Serializable]
    public sealed class RequestDoneEventArgs
    {
        public string RequestID { get; set; }
        public bool Result { get; set; }
        public RequestType EventType { get; set; }
        // optional
        public List<string> ContentInfoKeyList { get; set; }
        // optional
        public Dictionary<string, List<string>> ContentInfoList { get; set; }
        // optional
        public ResponseInfo ResponseInfo { get; set; }
        // optional
        public int SubRequestID { get; set; } = 0;
        // optional
        public int TotalSubRequests { get; set; } = 0;
        [NonSerialized]
        public object InternalParam = null;
    }
}
