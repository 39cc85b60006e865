namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// RunTitle of System Application of Tizen.TV
    /// </summary>
    public class RunTitle
    {
        /// <summary>
        /// Launch Netflix Application
        /// </summary>
        public const string NETFLIX = "Netflix";

        /// <summary>
        /// Launch YouTube Application
        /// </summary>
        public const string YOUTUBE = "YouTube";
    }
}
