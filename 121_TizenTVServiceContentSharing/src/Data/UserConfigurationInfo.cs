namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// The caller's configuration of a session: the content provider it talks to, the request
    /// timeout in milliseconds (-1: the default) and the cache to use.
    /// </summary>
    public class UserConfigurationInfo
    {
        public string ContentProviderID { get; set; }

        public long RequestTimeout { get; set; } = -1;

        public CacheMode CacheMode { get; set; } = CacheMode.Share;

        public int CacheSize { get; set; }

        public string CachePath { get; set; }

        public bool UseDefaultCachePath { get; set; } = true;
    }
}
