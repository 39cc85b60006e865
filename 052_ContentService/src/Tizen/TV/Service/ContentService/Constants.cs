namespace Tizen.TV.Service.ContentService
{
    /// <summary>
    /// Provides the constants for Content Service API.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Log tag for Content Service API
        /// </summary>
        public static readonly string LOGTAG = "csapi-contentservice";
    }
}
