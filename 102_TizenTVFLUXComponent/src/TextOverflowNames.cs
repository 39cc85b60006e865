namespace Tizen.TV.FLUX.Component
{
    // Names of TextBox overflow options and colour chips that the ViewPlugin Home tiles (139) use.

    /// <summary>
    /// Overflow options: Ellipsis ends a long text with "...", None shows the whole text.
    /// </summary>
    public static class FSLText
    {
        public const int Ellipsis = TextBox.OverFlowOption1;
        public const int None = TextBox.OverFlowOption3;
    }

    /// <summary>
    /// Overflow options as an enum: Ellipsis ends a long text with "...", Clip shows the whole text.
    /// </summary>
    public enum TextOverflow
    {
        Ellipsis = TextBox.OverFlowOption1,
        Clip = TextBox.OverFlowOption3,
    }

    /// <summary>
    /// Overflow option: Marquee scrolls the text that doesn't fit while focused.
    /// </summary>
    public static class OverflowOption
    {
        public const int Marquee = TextBox.OverFlowOption4;
    }

    /// <summary>
    /// Colour chip names.
    /// </summary>
    public static class ColorChip
    {
        public const string Basic190 = "CC_Basic190";
        public const string Basic2100 = "CC_Basic2100";
    }
}
