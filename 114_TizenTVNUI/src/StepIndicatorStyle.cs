/*
 * Produces step indicator styling for the single "C_StepIndicator_White" name. The result holds
 * text styles for normal and focused steps, left and right arrow icons with a label beside each, a
 * 20-entry table of check image paths and a step size. High contrast swaps the arrow and check
 * image sets. Label positions read the arrow sizes back from the attributes, so the arrows must be
 * assigned first. One lazily created instance is reused for every call.
 */
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    internal class StepIndicatorStyle : Style
    {
        static StepIndicatorStyle instance;
        public static StepIndicatorStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StepIndicatorStyle();
                }
                return instance;
            }
        }

        private StepIndicatorStyle()
        {
        }

        /// <summary>
        /// Any name other than "C_StepIndicator_White" returns null, so callers must check the
        /// result.
        /// </summary>
        internal override Control.Attributes GetAttr(string style, Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            StepIndicator.Attributes attrs = new StepIndicator.Attributes();

            switch (style)
            {
                case "C_StepIndicator_White":
                    TextAttributes commonTAttrsN = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", enlargeState, enlargeType, highContrastState);
                    commonTAttrsN.Size = new Tizen.NUI.Size(70.0f, 52.0f, 0.0f);
                    attrs.NormalStepTextAtr = commonTAttrsN;

                    // The focused step text uses the larger TITLE2 font and a taller 72-high box,
                    // but it is still requested with the "Normal" state.
                    TextAttributes commonTAttrsF = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                    commonTAttrsF.Size = new Tizen.NUI.Size(70.0f, 72.0f, 0.0f);
                    attrs.FocusStepTextAttr = commonTAttrsF;

                    ImageAttributes lArrowAttrsN = new ImageAttributes()
                    {
                        ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_left.png")
                    };

                    // High contrast only swaps the image path; the 42x42 size set next applies in
                    // both modes.
                    if (highContrastState)
                        lArrowAttrsN.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_left.png");
                    lArrowAttrsN.Size = new Tizen.NUI.Size(42.0f, 42.0f, 0.0f);
                    attrs.LeftArrowIconAttr = lArrowAttrsN;

                    ImageAttributes rArrowAttrsN = new ImageAttributes()
                    {
                        ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_right.png")
                    };

                    if (highContrastState)
                        rArrowAttrsN.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_right.png");
                    rArrowAttrsN.Size = new Tizen.NUI.Size(42.0f, 42.0f, 0.0f);
                    attrs.RightArrowIconAttr = rArrowAttrsN;

                    TextAttributes lTextAttrsN = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                    lTextAttrsN.Size = new Tizen.NUI.Size(120.0f, 48.0f, 0.0f);
                    lTextAttrsN.Text = "";
                    // The left label is shifted right by the left arrow's width (42), and the
                    // right label is shifted left by the right arrow's width; both read those
                    // widths from attrs, which only works because the arrow attributes are
                    // assigned above.
                    lTextAttrsN.Position = new Tizen.NUI.Position(attrs.LeftArrowIconAttr.Size.Width, 0.0f, 0.0f);
                    attrs.LeftTextAttr = lTextAttrsN;

                    TextAttributes rTextAttrsN = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                    rTextAttrsN.Size = new Tizen.NUI.Size(120.0f, 48.0f, 0.0f);
                    rTextAttrsN.Text = "";
                    rTextAttrsN.Position = new Tizen.NUI.Position(-(attrs.RightArrowIconAttr.Size.Width), 0.0f, 0.0f);
                    attrs.RightTextAttr = rTextAttrsN;

                    // Holds twenty paths, one per check image; the two loops below fill indices
                    // 0–9 and 10–19.
                    attrs.CheckImageArray = new string[20];



                    // Single-digit indices get a literal 0 in front so that every file name has
                    // two digits: i = 3 gives ..._check_03.png, while j = 15 in the next loop
                    // gives ..._check_15.png.
                    for (int i = 0; i < 10; i++)
                    {
                        if (highContrastState)
                        {
                            attrs.CheckImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_stepindicator/highcontrast_check/c_stepindicator_highcontrast_check_0" + i + ".png");
                        }
                        else
                        {
                            attrs.CheckImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_stepindicator/check/c_stepindicator_check_0" + i + ".png");
                        }
                    }
                    // From 10 upward the index already has two digits, so it is appended without a
                    // prefix; the high-contrast set comes from its own folder and file-name
                    // prefix.
                    for (int j = 10; j < 20; j++)
                    {
                        if (highContrastState)
                        {
                            attrs.CheckImageArray[j] = ResourceUtility.GetCommonResourcePath("component/c_stepindicator/highcontrast_check/c_stepindicator_highcontrast_check_" + j + ".png");
                        }
                        else
                        {
                            attrs.CheckImageArray[j] = ResourceUtility.GetCommonResourcePath("component/c_stepindicator/check/c_stepindicator_check_" + j + ".png");
                        }
                    }

                    // Each step slot is 120x101, wider and taller than the 70-wide step text boxes
                    // set above.
                    attrs.StepSize = new Tizen.NUI.Size(120.0f, 101.0f, 0.0f);
                    break;
                default:
                    return null;
            }
            return attrs;
        }
    }
}
