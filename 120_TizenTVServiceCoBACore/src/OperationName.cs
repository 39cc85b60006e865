namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Operation Name of Tizen.TV
    /// </summary>
    public class OperationName
    {
        /// <summary>
        /// Execute EPG Application
        /// </summary>
        public const string EPG = "http://quavilor.com/tv/appcontrol/operation/epg";

        /// <summary>
        /// Execute ChannelList Application
        /// </summary>
        public const string CHANNEL_LIST = "http://quavilor.com/tv/appcontrol/operation/channel-list";
    }
}
