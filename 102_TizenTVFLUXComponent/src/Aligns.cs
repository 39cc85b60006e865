namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Where a layout puts its children inside its padded area. BottomForward is BottomLeft in
    /// left-to-right and BottomRight in right-to-left.
    /// </summary>
    public enum Aligns
    {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        Center,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        MiddleRight = CenterRight,
        BottomForward = 100,
    }
}
