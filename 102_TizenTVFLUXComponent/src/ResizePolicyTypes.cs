namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// How a child's width or height is decided by its layout: Fixed and Reserved keep the unit
    /// size (Reserved bounded by the minimum and maximum unit size), MatchParent and FillToParent
    /// take the parent's padded size, Shared takes a weighted share of the space the others leave
    /// along the row or column, Wrap takes its children's extent, SameWithWidth (a height) takes the
    /// child's width.
    /// </summary>
    public enum ResizePolicyTypes
    {
        Fixed,
        MatchParent,
        FillToParent,
        Shared,
        Wrap,
        Reserved,
        UseNaturalSize = Fixed,
        Receded = Reserved,
        FitToChildren = Wrap,
        SameWithWidth = 6,
        Fill = FillToParent,
        WRAP_CONTENT = Wrap,
        FIT_TO_CHILDREN = Wrap,
        FitToParent = FillToParent,
        FitToLayout = FillToParent,
        FillToParentMinIgnored = FillToParent,
        UseNatural = Fixed,
        USE_NATURAL_SIZE = Fixed,
        FitToItemParam = Fixed,
        WrapContent = Wrap,
        FitWithChildren = Wrap,
        FillParent = FillToParent,
        FixedSize = Fixed,
        USE_CONTENT_SIZE = Wrap,
        USE_UI_AREA_SIZE = FillToParent,
        USE_WEIGHT = Shared,
        // Names the virtual remote (141) uses: the unit size is the fixed size.
        UseUnitSize = Fixed,
        UnitSizeSet = Fixed,
        FillParentUnitSize = FillToParent,
    }
}
