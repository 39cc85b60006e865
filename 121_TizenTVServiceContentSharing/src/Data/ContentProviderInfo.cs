namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// A content provider's description: Shareable providers serve several sessions with one
    /// instance, Sequential ones run their requests one after another.
    /// </summary>
    public class ContentProviderInfo
    {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string BasePath { get; set; }

        public bool Shareable { get; set; }

        public bool Sequential { get; set; }
    }
}
