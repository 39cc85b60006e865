/*
 * Builds toggle button attributes: a tooltip set up through TooltipStyle, and one background image
 * per button state. The Focused state is swapped for a larger highlight, and in high contrast the
 * Normal state gets its own image. The style name is checked only at the end, so an unknown name
 * returns null after all of this has been built.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    internal class ToggleButtonStyle : Style
    {
        private static ToggleButtonStyle instance;

        public static ToggleButtonStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ToggleButtonStyle();
                }
                return instance;
            }
        }
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // The default button box is 82 by 84. With it, the normal backgrounds become 90 by 94
            // and the focus highlight 110 by 124.
            if (newSize == null)
                newSize = new Size(82, 84, 0);

            ToggleButton.Attributes attributes = new ToggleButton.Attributes()
            {
                TooltipGapToButton = 4
            };

            TooltipStyle tooltipStyle = TooltipStyle.Instance;
            // The tooltip takes the button width and a fixed height of 82 + 34 = 116. If
            // TooltipStyle returns null, an empty Tooltip.Attributes takes its place, so
            // TooltipAttrs is never null after this step.
            attributes.TooltipAttrs = tooltipStyle.GetAttr("C_Tooltip_White", new Size(newSize.Width, 82 + 34, 0), enlargeState, enlargeType, highContrastState) as Tooltip.Attributes;
            if (attributes.TooltipAttrs == null)
                attributes.TooltipAttrs = new Tooltip.Attributes();

            for (int i = 0; i < (int)ToggleButton.States.StateAll; i++)
            {
                ImageAttributes attribute = new ImageAttributes()
                {
                    ParentOrigin = ParentOrigin.Center,
                    AnchorPoint = PivotPoint.Center,
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_white_bg_normal.9.png"),
                    Size = new Size(newSize.Width + 8, newSize.Height + 10, 0)
                };

                attributes.BackgroundAttrsArry[i] = attribute;
            }
            // The Focused entry is overwritten after the loop. In high contrast only the Normal
            // entry changes image, and Focused keeps the highlight.
            attributes.BackgroundAttrsArry[(int)ToggleButton.States.Focused].ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png");
            attributes.BackgroundAttrsArry[(int)ToggleButton.States.Focused].Size = new Size(newSize.Width + 28, newSize.Height + 40, 0);

            if (highContrastState == true)
            {
                attributes.BackgroundAttrsArry[(int)ToggleButton.States.Normal].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_highcontrast_bg_normal.9.png");
            }

            switch (style)
            {
                case "C_ButtonToggle_White":
                    break;
                default:
                    return null;
            }

            return attributes;
        }

        private ToggleButtonStyle()
        {
        }
    }
}
