using System.Collections.Generic;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// The framework's version and every content provider it has.
    /// </summary>
    public class ContentSharingFrameworkInfo
    {
        public string Version { get; set; }

        public List<ContentProviderInfo> AllContentProviders { get; set; }
    }
}
