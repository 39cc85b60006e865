namespace Tizen.TV.Service.Adinfo
{

   /// <summary>
   /// Defines Adinfo Error code
   /// </summary>
    public enum AdInfoError
    {
        /// <summary>
       /// Indicates Success.
       /// </summary>
        Success = 0,

        /// <summary>
       /// Indicates that SyncPlus Agreement is required.
       /// </summary>
        NotAgreedSyncPlus = 1,

        /// <summary>
       /// Indicates that invalid state error occurred.
       /// </summary>
        InvalidStateError = 2,

        /// <summary>
       /// Indicates that security error occurred.
       /// </summary>
        SecurityError = 18
    }
}
