namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// What laying one item (or title, or divider) of a list did: the space it took (Consumed,
    /// unless IgnoreConsumed), whether the items ran out (Finished) and whether it can take the
    /// focus.
    /// </summary>
    internal class LayoutChunkResult
    {
        internal float Consumed { get; set; }

        internal bool Finished { get; set; }

        internal bool IgnoreConsumed { get; set; }

        internal bool Focusable { get; set; }

        internal void ResetInternal()
        {
            Consumed = 0;
            Finished = false;
            IgnoreConsumed = false;
            Focusable = false;
        }
    }
}
