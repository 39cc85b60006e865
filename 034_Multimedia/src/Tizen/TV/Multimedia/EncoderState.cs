namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration for state of encoder
    /// </summary>
    public enum EncoderState
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Idle and Ready carry no documentation; values follow None as 1 and 2.
        /// </summary>
        Idle,
        Ready,
    }
}
