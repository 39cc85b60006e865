namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// How a Layout arranges its children: Frame and Box stack them on each other, Linear and
    /// FlexH put them in a row, FlexV in a column.
    /// </summary>
    public enum LayoutTypes
    {
        Frame,
        Linear,
        FlexH,
        FlexV,
        Box,
        FlexHorizontal = FlexH,
        FlexVertical = FlexV,
        FluxLinearLayout = Linear,
        FluxOverlapLayout = Frame,
        Manual = Frame,
        Horizon = FlexH,
        Horizontal = FlexH,
        HorizontalBox = FlexH,
        Vertical = FlexV,
        VerticalBox = FlexV,
        HORIZONTAL = FlexH,
        Overlap = Frame,
        NonLayout = Frame,
        Tableh = FlexH,
        Absolute = Frame,
        LAYOUT_ABSOLUTE = Frame,
        LayoutNone = Frame,
        None = Frame,
        Relative = Frame,
        ShortcutPrev = Frame,
        BoxLayout = Box,
        LAYOUT_LINEAR = Linear,
        LayoutLinear = Linear,
        FlexLinear = Linear,
        LayoutHorizontal = FlexH,
        RowFillAscending = FlexH,
        Flex = FlexV,
        FlexColumn = FlexV,
        LAYOUT_INDICATIVE = FlexV,
        ColumnFixedAscending = FlexV,
        VERTICAL = FlexV,
        LinearVertical = FlexV,
        FRAME = Frame,
        FULL = Frame,
        Source_Grid_1x3x1_Btm = FlexV,
        FrameLayout = Frame,
        // Names the virtual remote (141) uses; a Layout without a type is a Frame.
        LAYOUT_TYPE_UNKNOWN = Frame,
        LinearLayout = Linear,
        AbsoluteLayout = Frame,
    }
}
