/*
 * Builds the layout of a spin control from a requested size: a background, up and down arrow
 * images and value text for each control state, plus one mask text line. GetAttr first fills every
 * state with the normal look, then overwrites the Focused entry and the Verify arrow images with
 * focus resources and a larger background, so the loop must run before those overrides. Widths are
 * newSize.Width minus fixed margins, and the same margins are stored on the attributes so the two
 * stay in step. One lazily created instance serves every call.
 */
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class SpinControlStyle : Style
    {
        static SpinControlStyle instance;
        public static SpinControlStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SpinControlStyle();
                }
                return instance;
            }
        }

        private SpinControlStyle()
        {
        }

        /// <summary>
        /// Only "C_SpinControl_White" fills anything; any other name returns the freshly
        /// constructed attributes rather than null, unlike the scroll bar and step indicator
        /// styles.
        /// </summary>
        internal override Control.Attributes GetAttr(string style, Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            TNLog.D("C_SpinControl  ++++++++++++++++++++++++");
            SpinControl.Attributes attrs = new SpinControl.Attributes();

            // A null size falls back to 140x64; reassigning the parameter affects only this call,
            // not the caller's variable.
            if (newSize == null)
            {
                newSize = new Tizen.NUI.Size(140, 64, 0);
            }
            switch (style)
            {
                case "C_SpinControl_White":
                    // Visits indices 0 through StateType.Max - 1, so each per-state array on the
                    // attributes must hold at least that many entries.
                    for (int stateIdx = 0; stateIdx < (int)StateType.Max; stateIdx++)
                    {
                        // The background fills newSize exactly and is centered on the parent; a
                        // new Size is built for each state, so the later Focused resize does not
                        // alter the other states or newSize.
                        ImageAttributes bgAttrs = new ImageAttributes()
                        {
                            Size = new Tizen.NUI.Size(newSize.Width, newSize.Height, 0),
                            ParentOrigin = ParentOrigin.Center,
                            AnchorPoint = PivotPoint.Center,
                            PositionUsesAnchorPoint = true

                        };
                        // High contrast swaps the nine-patch for all states, but the Focused entry
                        // is replaced below by the highlight image in both modes.
                        if (highContrastState)
                        {
                            bgAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_highcontrast_bg_normal.9.png");
                        }
                        else
                        {
                            bgAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_white_bg_normal.9.png");

                            TNLog.I("devuser   ++++++++++++++++++++++++" + bgAttrs.ResourceURL);
                        }
                        attrs.BGAttrsArry[stateIdx] = bgAttrs;

                        // The up arrow's bottom-right corner is pinned to the parent's
                        // right-center, shifted 14 left and 4 up, so it sits just above the middle
                        // line; the down arrow mirrors it 4 below, which leaves an 8-pixel gap
                        // between them.
                        ImageAttributes upArrowAttrs = new ImageAttributes()
                        {
                            Size = new Tizen.NUI.Size(14, 14, 0),
                            Position = new Tizen.NUI.Position(-14, -4, 0),
                            ParentOrigin = ParentOrigin.CenterRight,
                            AnchorPoint = PivotPoint.BottomRight,
                            PositionUsesAnchorPoint = true,
                            ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_spincontrol/c_spincontrol_white_arrow_up_normal.png")
                        };
                        attrs.UpImageAttrs[stateIdx] = upArrowAttrs;

                        ImageAttributes downArrowAttrs = new ImageAttributes()
                        {
                            Size = new Tizen.NUI.Size(14, 14, 0),
                            Position = new Tizen.NUI.Position(-14, 4, 0),
                            ParentOrigin = ParentOrigin.CenterRight,
                            AnchorPoint = PivotPoint.TopRight,
                            PositionUsesAnchorPoint = true,
                            ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_spincontrol/c_spincontrol_white_arrow_down_normal.png")
                        };
                        attrs.DownImageAttrs[stateIdx] = downArrowAttrs;

                        // The text width is newSize.Width minus 42 and 26, which leaves room for
                        // the arrows on the right: with the default width of 140 it is 72. The
                        // height stays 48 whatever newSize.Height is.
                        TextAttributes tfAttrs = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                        tfAttrs.Size = new Tizen.NUI.Size(newSize.Width - 42 - 26, 48, 0);
                        tfAttrs.Position = new Tizen.NUI.Position(10, 0, 0);
                        tfAttrs.ParentOrigin = ParentOrigin.CenterLeft;
                        tfAttrs.AnchorPoint = PivotPoint.CenterLeft;
                        tfAttrs.PositionUsesAnchorPoint = true;
                        tfAttrs.VerticalAlignment = VerticalAlignment.Center;
                        tfAttrs.HorizontalAlignment = HorizontalAlignment.Begin;
                        attrs.TextAttrs[stateIdx] = tfAttrs;

                    }
                    // The Focused background grows by 14 in width and by 24 (14 + 10) in height
                    // around the same center; for the default 140x64 it becomes 154x88.
                    attrs.BGAttrsArry[(int)StateType.Focused].Size = new Tizen.NUI.Size(newSize.Width + 14, newSize.Height + 14 + 10, 0);
                    attrs.BGAttrsArry[(int)StateType.Focused].ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png");

                    // Verify keeps the normal background and text but shares the focus-state arrow
                    // images.
                    attrs.UpImageAttrs[(int)StateType.Focused].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_spincontrol/c_spincontrol_white_arrow_up_focus.png");
                    attrs.UpImageAttrs[(int)StateType.Verify].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_spincontrol/c_spincontrol_white_arrow_up_focus.png");
                    attrs.DownImageAttrs[(int)StateType.Focused].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_spincontrol/c_spincontrol_white_arrow_down_focus.png");
                    attrs.DownImageAttrs[(int)StateType.Verify].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_spincontrol/c_spincontrol_white_arrow_down_focus.png");

                    // The Focused text is fetched again from FontStyle with the same arguments and
                    // given the same geometry as in the loop, replacing the object stored there.
                    attrs.TextAttrs[(int)StateType.Focused] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                    attrs.TextAttrs[(int)StateType.Focused].Size = new Tizen.NUI.Size(newSize.Width - 42 - 26, 48, 0);
                    attrs.TextAttrs[(int)StateType.Focused].Position = new Tizen.NUI.Position(10, 0, 0);
                    attrs.TextAttrs[(int)StateType.Focused].ParentOrigin = ParentOrigin.CenterLeft;
                    attrs.TextAttrs[(int)StateType.Focused].AnchorPoint = PivotPoint.CenterLeft;
                    attrs.TextAttrs[(int)StateType.Focused].PositionUsesAnchorPoint = true;
                    attrs.TextAttrs[(int)StateType.Focused].VerticalAlignment = VerticalAlignment.Center;
                    attrs.TextAttrs[(int)StateType.Focused].HorizontalAlignment = HorizontalAlignment.Begin;
                    // The mask text is one shared entry, not one per state: it is newSize.Width -
                    // 43 wide (97 at the default 140), 47 high and placed 12 from the left edge.
                    TextAttributes maskTBAttrs = new TextAttributes()
                    {
                        Size = new Tizen.NUI.Size(newSize.Width - 15 - 28, 47, 0),
                        Position = new Tizen.NUI.Position(12, 0, 0),
                        ParentOrigin = ParentOrigin.CenterLeft,
                        AnchorPoint = PivotPoint.CenterLeft,
                        PositionUsesAnchorPoint = true
                    };
                    attrs.MaskTextAttrs = maskTBAttrs;

                    // These margins equal the amounts subtracted from newSize.Width above (68 for
                    // the text, 43 for the mask); change them together with those widths.
                    attrs.TextMargin = 42 + 26;
                    attrs.MaskTextMargin = 15 + 28;
                    attrs.DefaultNumberValue = "-";
                    attrs.DefaultTextValue = "----";
                    break;
                default:
                    break;
            }
            return attrs;
        }
    }
}
