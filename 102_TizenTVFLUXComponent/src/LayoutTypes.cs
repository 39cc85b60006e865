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
        // Names the home presentation (072 with 011's src/CoBA) uses.
        Default = Frame,
        FLEX_LAYOUT = FlexH,
        Free = Frame,
        LAYOUT_LAYER = Frame,
        LAYOUT_TYPE_HORIZONTAL = FlexH,
        LAYOUT_TYPE_STACK = Frame,
        LAYOUT_TYPE_VERTICAL = FlexV,
        Page = Frame,
        RelativeLayout = Frame,
        Table = FlexV,
        // Names the ViewPlugin Home tiles (139) use.
        LAYOUT_VERTICAL = FlexV, LayoutFrame = Frame, LayoutLinearHorizontal = FlexH, LinearX = FlexH, LinearY = FlexV, Normal = Frame,
        Stack = Frame, StackLayout = Frame,
        // Names the VRView presentation (142) uses.
        LayoutAbsolute = Frame, VboxLayout = FlexV, VBox = FlexV, HBox = FlexH, LinearHorizontal = FlexH,
        // Names the ViewPlugin page (140) uses.
        Basic = Frame, LAYOUT_ALIGN = Frame, FLUX_LAYOUT_LINEAR = Linear, FLUX_LAYOUT_FLEX = FlexH, FlexLayout = FlexH, LAYOUT_HORIZONTAL = FlexH,
        LINEAR_HORIZONTAL = FlexH, LINEAR_VERTICAL = FlexV, Grid = FlexH, LAYOUT_GRID = FlexH, LAYOUT_TABLE = FlexV,
    }
}
