namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// <summary>
    /// Enumeration for PVR service command list.
    /// </summary>
    public enum PsCMD : uint
    {
        /// <summary>
        /// For starting pvr recording, this type also include RECORD_START(primary)
        /// </summary>
        PS_COMMAND_START = 0,
        /// <summary>
        /// For stopping pvr recording.
        /// </summary>
        PS_COMMAND_STOP = 1,
        /// <summary>
        /// For checking whether the software device(composition or solo) is busy or not
        /// </summary>
        PS_COMMAND_PRE_START = 2,
        // The name the Live TV component (008) gives a recording's start.
        StateChanged = PS_COMMAND_START,
        // Name the ViewPlugin Home tiles (139) use.
        Start = PS_COMMAND_START,
    }
}
