namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Source state value the broadcasting receiver device can refer to.\n
    /// </summary>
    public enum SourceState
    {
        /// <summary>
        /// None is -1 and the defined states are 0 through 4. A zero-initialised value reads as
        /// Setting.
        /// </summary>
        None = -1, /**< Undefined source state */
        Setting = 0, /**< Setting */
        SignalOk = 1, /**< Signal ok */
        NoSignal  = 2, /**< No signal */
        NotSupport = 3, /**< Not support */
        NoUHDrSource = 4, /**< Source state No UHD-r source*/
        // Named by the ViewPlugin Home tiles (139): a source that is stopped after the states above.
        CheckSignal = NoSignal,
        Scanning = Setting,
        SignalLocked = SignalOk,
        SourceStopped = 5,
        SourceStateMax = 6
    }
}
