using Tizen.TV.Broadcast.Hybridcast.Utility;

namespace Tizen.TV.Broadcast.Hybridcast
{
    using TVPlus;
    using Live;
    using Thumbnail;

    /// <summary>
    /// Entry point for apps; each getter returns that API's single shared instance.
    /// </summary>
    public class HybridcastAPIFactory
    {
        /// <returns> The instance of TVPlus API. </returns>
        public static ITVPlus GetTVPlusAPI()
        {
            return FCTVPlus.Instance();
        }
        /// <returns> The instance of ServiceFinder API. </returns>
        public static Live.IServiceFinder GetServiceFinderAPI()
        {
            return FCServiceFinder.Instance();
        }
        /// <returns> The instance of Live API. </returns>
        public static Live.ILive GetLiveAPI()
        {
            return FCLive.Instance();
        }
        /// <returns> The instance of EventListeners API. </returns>
        public static IEventSubscriber GetEventSubscriber()
        {
            // The first call runs the platform privilege check and throws when the caller lacks
            // the privilege.
            return EventSubscriber.Instance();
        }
        /// <returns> The instance of Thumbnail API. </returns>
        public static IThumbnail GetThumbnailAPI()
        {
            return FCThumbnail.Instance();
        }
    }
}
