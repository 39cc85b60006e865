using System;
using System.Collections.Generic;

namespace SmartView
{
    /// <summary>
    /// An application of a service (by id or URI) with the channel it talks over and the
    /// arguments it is started with.
    /// </summary>
    public class Application : Channel
    {
        private Application(Service service, string appId, string channelId, Dictionary<string, object> startArgs) : base(service, channelId)
        {
            AppId = appId;
            StartArgs = startArgs;
        }

        public string AppId { get; }

        public Dictionary<string, object> StartArgs { get; }

        internal static Application Create(Service service, Uri uri)
        {
            return new Application(service, uri.ToString(), uri.ToString(), null);
        }

        internal static Application Create(Service service, string appId, string channelId, Dictionary<string, object> startArgs)
        {
            return new Application(service, appId, channelId, startArgs);
        }
    }
}
