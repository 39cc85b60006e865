/*
 * Holds focus state that a scrollable keeps between calls: whether a focus loss is pending, and
 * the last key direction. Reset clears only the pending flag.
 */
namespace Tizen.TV.FLUX.Component.ScrollableBaseInternal
{
    internal class FocusInfo
    {
        public bool FocusPendingLost = false;
        public int KeyDirection;

        internal FocusInfo() { }

        internal void Reset()
        {
            FocusPendingLost = false;
        }

        public void UpdateFocusInfo(bool focusPendingLost, int keyDirection)
        {
            this.FocusPendingLost = focusPendingLost;
            this.KeyDirection = keyDirection;
        }
    };
}
