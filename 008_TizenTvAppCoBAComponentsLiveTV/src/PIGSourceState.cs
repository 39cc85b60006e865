/*
 * Declares five named states for a PIG source.
 */
namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public enum PIGSourceState
    {
        /// <summary>
        /// None is zero, the default for unset fields.
        /// </summary>
        None,
        SignalOk,
        NoSignal,
        AudioChannel,
        NotSupport
    }
}
