namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// <summary>
    /// Enumeration for Device mode status.
    /// </summary>
    public enum DeviceStatus : uint
    {
        /// <summary>
        /// Valid Device does not exist
        /// </summary>
        NoValidDevice = 0,
        /// <summary>
        /// Valid Device exist
        /// </summary>
        ExistDevice = 1,
        /// <summary>
        /// Device exist for recording.
        /// </summary>
        ExistRecordDevice = 2,
    }
}
