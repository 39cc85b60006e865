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
        MiddleLeft = CenterLeft,
        MiddleCenter = Center,
        VCenter = CenterLeft,
        BOTTOM_LEFT = BottomLeft,
        BottomForward = 100,
        MID_CENTER = Center,
        AlignCenter = Center,
        TOP_CENTER = TopCenter,
        Top = TopCenter,
        TOP_LEFT = TopLeft,
        CenterVertical = CenterLeft,
        VerticalCenter = CenterLeft,
        AlignCenterVertical = CenterLeft,
        RightTop = TopRight,
        BottomEnd = BottomRight,
        Left = TopLeft,
        Middle = Center,
        Up = TopCenter,
        UpLeft = TopLeft,
        FROM_END = BottomCenter,
        CENTER = Center,
        // Names the virtual remote (141) uses: the layout's own default.
        Default = TopLeft,
        NONE = TopLeft,
        Bottom = BottomCenter,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        BOTTOM_CENTER = BottomCenter,
        BOTTOM_RIGHT = BottomRight,
        CenterTop = TopCenter,
        TOP = TopCenter,
        // Names the ViewPlugin Home tiles (139) use.
        AlignBottom = BottomCenter, AlignLeft = CenterLeft, AlignVCenter = CenterLeft, BOTTOM = BottomCenter, BelowLeft = BottomLeft,
        BottomBody = BottomCenter, CenterBody = Center, CenterBottom = BottomCenter, HorizontalVerticalCenter = Center, Right = CenterRight,
        RightBottom = BottomRight, TOP_RIGHT = TopRight,
        // Names the VRView presentation (142) uses.
        HCenter = TopCenter, HorizontalCenter = TopCenter, CenterHorizontal = TopCenter, CenterCenter = Center, End = BottomRight,
        // Names the ViewPlugin page (140) uses (LEFT | VCENTER gives CenterLeft).
        LEFT = TopLeft, VCENTER = CenterLeft, CENTER_BOTTOM = BottomCenter, CENTER_HORIZONTAL = TopCenter,
    }
}
