namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Text settings by name: Overflow gives the TextBox OverflowOption numbers (OverFlowOption1:
    /// an ellipsis, OverFlowOption4: scrolled while focused when it doesn't fit).
    /// </summary>
    public static class Text
    {
        public enum Overflow
        {
            Ellipsis = 1,
            AutoScroll = 4,
        }
    }
}
