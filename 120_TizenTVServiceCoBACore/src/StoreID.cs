namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Store ID of Tizen.TV application
    /// </summary>
    public class StoreID
    {
        /// <summary>
        /// Netflix Store ID
        /// </summary>
        public const string NETFLIX = "3201907018807";

        /// <summary>
        /// YouTube Store ID
        /// </summary>
        public const string YOUTUBE = "111299001912";
    }
}
