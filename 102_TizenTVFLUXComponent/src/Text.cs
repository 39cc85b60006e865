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
            // OverFlowOption3: a multi-line box grows with its text between its minimum and maximum height.
            EllipsisSlow = 3,
            AutoScroll = 4,
        }
    }
}
