namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Speaker values the broadcasting receiver device can refer to.\n
    /// </summary>
    public enum Speaker
    {
        /// <summary>
        /// Invalid is -1, so zero is Main.
        /// </summary>
        Invalid = -1,
        Main = 0,
        SCART, /**< SCART Speaker. */
        Dual, /**< Dual Speaker. */
        Bt1, /**< Bt Speaker 1. */
        Bt2, /**< Bt Speaker 2. */
        Bt3, /**< Bt Speaker 3. */
        Bt4, /**< Bt Speaker 4. */
        Ruis, /**< Ruis Speaker. */
        /// <summary>
        /// Max is 8, the count of real speakers from Main to Ruis. It is a bound, not a speaker.
        /// </summary>
        Max
    }
}
