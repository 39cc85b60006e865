namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Configuration value indicating current tuner source state \n
    /// </summary>
    public enum SourceStatus
    {
        /// <summary>
        /// Unknown is -1, so a zero-initialised value reads as Available.
        /// </summary>
        Unknown = -1, /**< Undefined Source status*/
        Available, /**< Source can be tuned by tuner.  */
        /// <summary>
        /// NotAvailable can change at run time, for example with a subscription. NotSupported is
        /// fixed for the model.
        /// </summary>
        NotAvailable, /**< tunder source is not available. There may be a reason, but can't be tuned. for instance, not paid cable, unable cable moudle. */
        NotSupported /**<Source can't be tuned in the model. Totally it's NOT supported.  */
    }
}
