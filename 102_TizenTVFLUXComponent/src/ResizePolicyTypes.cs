namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// How a child's width or height is decided by its layout: Fixed and Reserved keep the unit
    /// size (Reserved bounded by the minimum and maximum unit size), MatchParent and FillToParent
    /// take the parent's padded size, Shared takes a weighted share of the space the others leave
    /// along the row or column, Wrap takes its children's extent.
    /// </summary>
    public enum ResizePolicyTypes
    {
        Fixed,
        MatchParent,
        FillToParent,
        Shared,
        Wrap,
        Reserved,
    }
}
