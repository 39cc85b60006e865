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
        // Names the home presentation (072 with 011's src/CoBA) uses.
        FILL_TO_PARENT = FillToParent,
        FIXED = Fixed,
        FitToChild = Wrap,
        HEIGHT_FOLLOW_CONTENTS = Wrap,
        HEIGHT_MATCH_PARENT = MatchParent,
        HEIGHT_USE_PROPORTION = Shared,
        PARENT = MatchParent,
        RESIZING_TO_PARENT = FillToParent,
        RESIZING_WITH_SIBLING = Shared,
        SAME_WITH_CONTENT = Wrap,
        USE_RESOURCE_SIZE = Fixed,
        WIDTH_MATCH_PARENT = MatchParent,
        WIDTH_USE_PROPROTION = Shared,
        // Names the ViewPlugin Home tiles (139) use.
        Custom = Fixed, UseHint = Fixed, DiscardSpace = Wrap, Fit = Wrap, FillToParentWithBorder = FillToParent, ParentMax = MatchParent,
        ParentSize = MatchParent,
        // Names the VRView presentation (142) uses: AUTO fits the content, Default keeps the unit size.
        AUTO = Wrap, Default = Fixed, FillToParentWithMargin = FillToParent,
        // Names the ViewPlugin page (140) uses: a master/slave pair shares the master's size.
        AsChild = Wrap, ResizeToChildren = Wrap, Natural = Fixed, KeepUnitSize = Fixed, Expand = FillToParent, AsContainer = FillToParent,
        MATCH_PARENT = MatchParent, BY_HEIGHT = Shared, SameWithMaster = MatchParent, SameWithSlave = MatchParent,
    }
}
