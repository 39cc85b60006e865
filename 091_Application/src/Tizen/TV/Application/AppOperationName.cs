namespace Tizen.TV.Application
{
        /// <summary>
        /// Operation name list
        /// </summary>
        public static class AppOperationName
        {
                /// <summary>
                /// Operation EPG
                /// </summary>
                public const string EPG = "http://quavilor.com/tv/appcontrol/operation/epg";
                /// <summary>
                /// Operation ChannelList
                /// </summary>
                public const string ChannelList = "http://quavilor.com/tv/appcontrol/operation/channel-list";
                /// <summary>
                /// Operation MultiView
                /// </summary>
                public const string MultiView = "http://quavilor.com/tv/appcontrol/operation/multiview";
        }
} 
