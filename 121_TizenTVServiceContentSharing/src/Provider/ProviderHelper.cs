/*
 * Defines plain holders for provider plumbing: ContentProviderAgent pairs a fork delegate with a
 * version and provider info, and ProviderHelper groups delegates into basic, event, request and
 * cache sections. All fields are public and stay null until assigned from outside; only
 * RuntimeMode is computed.
 */
using Tizen.TV.Service.ContentSharing.Cache;
using Tizen.TV.Service.ContentSharing.Common;

namespace Tizen.TV.Service.ContentSharing.Provider
{
    public class ContentProviderAgent
    {
        /// <summary>
        /// Not set by the constructor; stays null unless assigned directly.
        /// </summary>
        public string packageId = null;
        public DelegateFork function = null;
        public int version;
        public ContentProviderInfo info = null;

        public ContentProviderAgent(DelegateFork function, int version, ContentProviderInfo info)
        {
            this.function = function;
            this.version = version;
            this.info = info;
        }
    }

    public class ProviderHelper
    {
        public BasicHelper Basic;
        public EventHelper Event;
        public RequestHelper Request;
        public CacheHelper Cache;

        public class BasicHelper
        {
            public RuntimeMode RuntimeMode
            {
                // Reads the value from PackageInfo on each access rather than storing it.
                get { return PackageInfo.RuntimeMode; }
            }

            public DelegateGetDataPath GetDataPath;
            public DelegateGetLocalCacheInfo GetLocalCacheInfo;
        }

        public class EventHelper
        {
            public DelegateRegisterEvent Register;
            public DelegateUnregisterEvent Unregister;
        }

        public class RequestHelper
        {
            public DelegateRequestID RequestID;
        }

        public class CacheHelper
        {
            public DelegateGetCache Get;
            public DelegateSetCache Set;
        }
    }
}
