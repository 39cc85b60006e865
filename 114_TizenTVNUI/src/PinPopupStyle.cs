/*
 * Produces the attributes of a PIN popup. Its content area is sized from the popup size minus
 * fixed title and button heights. GetAttr, on a single instance reachable through Instance, fills
 * the pin backgrounds and asterisks, scale-and-duration animation settings, text widths derived
 * from the popup width, and flags. It then adds a one-line or two-line layout of four or eight pin
 * positions. Background images switch with high contrast, while the asterisk images do not.
 * Unknown style names return null.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// PinPopupStyle is class of PinPopup style
    /// Parent class is Style
    /// </summary>
    internal class PinPopupStyle : Style
    {
        private static PinPopupStyle instance;
        /// <summary>
        /// The private constructor leaves Instance as the only way to obtain the object.
        /// </summary>
        private PinPopupStyle() { }

        const int pinBgStateCount = 3;                          // 3 background states : Normal, Focus, Seleted.
        const int pinAsteriskStateCount = 2;                    // 2 asterisk states : Normal, Focus.

        /// <summary>
        /// Both heights are subtracted from the requested popup height to get the content view
        /// height.
        /// </summary>
        private readonly float popupTitleAreaHeight = 136;      // PinPopup title area height in design resolution.
        private readonly float popupButtonAreaHeight = 160;     // PinPopup button area height in design resolution.

        /// <summary>
        /// PinPopup Style Instance
        /// </summary>
        public static PinPopupStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PinPopupStyle();
                }

                return instance;
            }
        }

        /// <summary>
        /// GetAttr
        /// </summary>
        /// <param name="style"></param>
        /// <param name="enlargeState"></param>
        /// <param name="newSize"></param>
        /// <param name="enlargeType"></param>
        /// <param name="highContrastState"></param>
        /// <returns></returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            PinPopup.Attributes attributes = new PinPopup.Attributes();

            // newSize must not be null. Its width and height are read here and feed the content
            // view and text widths below.
            float width = (float)newSize.Width;
            float height = (float)newSize.Height;

            TNLog.D("style = " + style + ", width = " + width + ", height = " + height);

            // The content area is whatever lies between the title and button areas. For example,
            // 704 - 136 - 160 = 408. Any height below 296 gives a negative value.
            float containViewHeight = height - popupTitleAreaHeight - popupButtonAreaHeight;
            // The content view starts at y = 136, the same value as the title-area height but
            // written as a literal.
            attributes.containViewAttrs = new ViewAttributes()
            {
                Size = new Size(width, containViewHeight, 0),
                Position = new Position(0, 136, 0) // h11
            };

            attributes.pinHeight = 64; //h12,h13

            attributes.PinBgImageAttrs = new ImageAttributes[pinBgStateCount];
            for (int i = 0; i < pinBgStateCount; i++)
            {
                attributes.PinBgImageAttrs[i] = new ImageAttributes();
                // The focused background (index 1) is 80 by 80, while normal and selected are 64
                // by 64.
                if (i == 1)
                {
                    attributes.PinBgImageAttrs[i].Size = new Size(80, 80, 0);
                }
                else
                {
                    attributes.PinBgImageAttrs[i].Size = new Size(64, 64, 0);
                }
            }

            // Only the three background paths depend on the contrast flag.
            if (!highContrastState)
            {
                attributes.PinBgImageAttrs[0].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_normal.9.png");
                attributes.PinBgImageAttrs[1].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_focus.9.png");
                attributes.PinBgImageAttrs[2].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_selected.9.png");
            }
            else
            {
                attributes.PinBgImageAttrs[0].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_normal.9.png");
                attributes.PinBgImageAttrs[1].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_focus.9.png");
                attributes.PinBgImageAttrs[2].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_selected.9.png");
            }

            attributes.PinAsteriskImageAttrs = new ImageAttributes[pinAsteriskStateCount];
            // Index 1 is the focus asterisk at 20 by 20; index 0 is the normal one at 18 by 18.
            // Both use the white images in either mode.
            for (int i = 0; i < pinAsteriskStateCount; i++)
            {
                attributes.PinAsteriskImageAttrs[i] = new ImageAttributes();
                if (i == 1)
                {
                    attributes.PinAsteriskImageAttrs[i].Size = new Size(20, 20, 0);
                    attributes.PinAsteriskImageAttrs[i].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_pin/c_pin_white_asterisk_focus.png");
                }
                else
                {
                    attributes.PinAsteriskImageAttrs[i].Size = new Size(18, 18, 0);
                    attributes.PinAsteriskImageAttrs[i].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_pin/c_pin_white_asterisk_normal.png");
                }
            }

            // All five animations share the 20-frame duration constant. Scale is 1.0 for normal,
            // 1.05 for focused and 1.1 for selected. The asterisk scales to 1.0 when shown and to
            // 0.0 when hidden.
            attributes.AnimationAttrs = new PinPopup.AnimationAttributes()
            {
                NormalAniDuration = (uint)Constants.DURATION_20FRAME,
                NormalAniScaleRatio = 1.0f,
                FocusedAniDuration = (uint)Constants.DURATION_20FRAME,
                FocusedAniScaleRatio = 1.05f,
                SelectedAniDuration = (uint)Constants.DURATION_20FRAME,
                SelectedAniScaleRatio = 1.1f,
                ShowAsteriskAniDuration = (uint)Constants.DURATION_20FRAME,
                ShowAsteriskAniScaleRatio = 1.0f,
                HideAsteriskAniDuration = (uint)Constants.DURATION_20FRAME,
                HideAsteriskAniScaleRatio = 0.0f,
            };

            attributes.textStyle = "R_BLACKTEXT_BODY1";
            attributes.enlargeState = enlargeState;
            attributes.highContrastState = highContrastState;

            // The contents text is 180 narrower than the popup, so a 968-wide popup gives 788.
            attributes.ContentsTextAttrs = new TextAttributes()
            {
                Size = new Size(width - 180, 0, 0),
            };

            switch (style)
            {
                case "C_PIN1Line_White":
                    // The one-line layout uses the body text block, 96 narrower than the popup:
                    // 968 gives 872.
                    attributes.BodyTextAttrs = new TextAttributes()
                    {
                        Size = new Size(width - 96, 0, 0),
                        Position = new Position(0, 0, 0)
                    }; //h12

                    // Four pins 72 apart, symmetric about zero, as in the pin field but at y = 28.
                    attributes.PinPosition = new Position[4];
                    attributes.PinPosition[0] = new Position(-108, 28, 0);
                    attributes.PinPosition[1] = new Position(-36, 28, 0);
                    attributes.PinPosition[2] = new Position(36, 28, 0);
                    attributes.PinPosition[3] = new Position(108, 28, 0);
                    break;

                case "C_PIN2Line_White":
                    // The two-line layout sets a pin area height and two line texts instead of the
                    // body text.
                    attributes.pinAreaHeight = 120; //h13

                    attributes.Pin1LineTextAttrs = new TextAttributes()
                    {
                        Size = new Size(width - 96, 0, 0)
                    };

                    attributes.Pin2LineTextAttrs = new TextAttributes()
                    {
                        Size = new Size(width - 96, 0, 0)
                    }; //h13

                    // Indices 4 to 7 repeat the first row's offsets, so the second group of four
                    // pins gets the same positions.
                    attributes.PinPosition = new Position[8];
                    attributes.PinPosition[0] = new Position(-108, 28, 0);
                    attributes.PinPosition[1] = new Position(-36, 28, 0);
                    attributes.PinPosition[2] = new Position(36, 28, 0);
                    attributes.PinPosition[3] = new Position(108, 28, 0);

                    attributes.PinPosition[4] = new Position(-108, 28, 0);
                    attributes.PinPosition[5] = new Position(-36, 28, 0);
                    attributes.PinPosition[6] = new Position(36, 28, 0);
                    attributes.PinPosition[7] = new Position(108, 28, 0);
                    break;

                default:
                    // An unrecognised style returns null after all the shared setup.
                    return null;
            }

            return attributes;
        }
    }
}
