/*
 * Serializable payload for a content provider event: an ID, the event type, string parameters and
 * optional error details, passed to the listener's OnContentProviderChanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.ContentSharing.Resolver
{
    [global::System.Serializable]
    public sealed class ContentProviderEventArgs
    {
        public string ID { get; set; }
        public ContentProviderEventType EventType { get; set; }
        public Dictionary<string, string> Params { get; set; }
		public ResponseInfo ErrorInfo { get; set; }
    }
}
