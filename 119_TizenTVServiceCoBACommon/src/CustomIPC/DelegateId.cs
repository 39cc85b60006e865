namespace Tizen.TV.Service.CoBA.Common.CustomIPC
{
    /// <summary>
    /// An enumeration of delegateIds
    /// </summary>
    internal enum DelegateId
    {
        /// <summary>
        /// Sent as the int delegate id in event parcels, so the stub must use the same number.
        /// </summary>
        Listener = 1,
    }
}
