/*
 * Produces the layout and images for a PIN entry field from a style name, the requested size and
 * the contrast and enlarge flags. A single instance is reachable only through Instance. GetAttr
 * first fills the fields shared by both styles: the container, pin height, three 64 by 64
 * background states, two asterisk states, text style and flags. It then adds text areas and pin
 * positions for a one-line or a two-line layout. Background images switch with high contrast,
 * while the asterisk images stay the same. Unknown style names return null after the shared work.
 */
using Tizen.NUI;
using UIConfig = Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// PinFieldStyle is class of PinField style
    /// Parent class is Style
    /// </summary>
    internal class PinFieldStyle : Style
    {
        private static PinFieldStyle instance;
        /// <summary>
        /// The private constructor leaves Instance as the only way to obtain the object.
        /// </summary>
        private PinFieldStyle() { }

        /// <summary>
        /// The background array length and the fixed indices 0 to 2 used below depend on these
        /// counts.
        /// </summary>
        const int pinBgStateCount = 3;                          // 3 background states : Normal, Focus, Seleted.
        const int pinAsteriskStateCount = 2;                    // 2 asterisk states : Normal, Focus.

        /// <summary>
        /// PinField Style Instance
        /// </summary>
        public static PinFieldStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PinFieldStyle();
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
            PinField.Attributes attributes = new PinField.Attributes();

            // newSize must not be null, because its width and height are read here for the debug
            // log.
            float width = (float)newSize.Width;
            float height = (float)newSize.Height;

            TNLog.D("style = " + style + ", width = " + width + ", height = " + height);

            // The container is placed at the origin and gets no size in this style.
            attributes.containViewAttrs = new ViewAttributes()
            {
                Position = new Position(0, 0, 0)
            };

            attributes.pinHeight = 64; //h17,h18

            // Background states are indexed 0 normal, 1 focus and 2 selected. All three are 64 by
            // 64 here, so the focused background does not grow as it does in the PIN popup.
            attributes.PinBgImageAttrs = new ImageAttributes[pinBgStateCount];
            for (int i = 0; i < pinBgStateCount; i++)
            {
                attributes.PinBgImageAttrs[i] = new ImageAttributes();
                attributes.PinBgImageAttrs[i].Size = new Size(64, 64, 0);
            }

            // Only the three background paths change with high contrast. The asterisk images below
            // are the white ones in both modes.
            if (!highContrastState)
            {
                attributes.PinBgImageAttrs[0].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_normal.9.png");
                attributes.PinBgImageAttrs[1].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_focus.9.png");
                attributes.PinBgImageAttrs[2].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_selected.9.png");
            }
            else
            {
                attributes.PinBgImageAttrs[0].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_normal.9.png");
                attributes.PinBgImageAttrs[1].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_focus.9.png");
                attributes.PinBgImageAttrs[2].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_selected.9.png");
            }

            attributes.PinAsteriskImageAttrs = new ImageAttributes[pinAsteriskStateCount];
            // Index 1 is the focus asterisk at 20 by 20; index 0 is the normal one at 18 by 18.
            for (int i = 0; i < pinAsteriskStateCount; i++)
            {
                attributes.PinAsteriskImageAttrs[i] = new ImageAttributes();
                if (i == 1)
                {
                    attributes.PinAsteriskImageAttrs[i].Size = new Size(20, 20, 0);
                    attributes.PinAsteriskImageAttrs[i].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_pin/c_pin_white_asterisk_focus.png");
                }
                else
                {
                    attributes.PinAsteriskImageAttrs[i].Size = new Size(18, 18, 0);
                    attributes.PinAsteriskImageAttrs[i].ResourceURL = UIConfig.ResourceUtility.GetCommonResourcePath("component/c_pin/c_pin_white_asterisk_normal.png");
                }
            }

            // These shared fields are set before the style switch. An unknown name still does all
            // of this work and then returns null.
            attributes.textStyle = "R_BLACKTEXT_BODY1";
            attributes.enlargeState = enlargeState;
            attributes.highContrastState = highContrastState;

            switch (style)
            {
                case "C_PINFIELD1Line_White":
                    attributes.Pin1LineTextAttrs = new TextAttributes()
                    {
                        Size = new Size(842, 0, 0),
                        Position = new Position(0, 30, 0)
                    }; //h17

                    // Four pins sit 72 apart (a 64-wide background plus 8): x = -108, -36, 36,
                    // 108. The positions are symmetric about zero, and all share y = 20.
                    attributes.PinPosition = new Position[4];
                    attributes.PinPosition[0] = new Position(-108, 20, 0);
                    attributes.PinPosition[1] = new Position(-36, 20, 0);
                    attributes.PinPosition[2] = new Position(36, 20, 0);
                    attributes.PinPosition[3] = new Position(108, 20, 0);
                    break;

                case "C_PINFIELD2Line_White":
                    // Only the two-line layout sets the pin area height.
                    attributes.pinAreaHeight = 120; //h18

                    attributes.Pin1LineTextAttrs = new TextAttributes()
                    {
                        Size = new Size(842, 0, 0),
                        Position = new Position(0, 30, 0)
                    }; //h19

                    // The second text block has a width but no position.
                    attributes.Pin2LineTextAttrs = new TextAttributes()
                    {
                        Size = new Size(842, 0, 0)
                    };

                    // Eight entries, where indices 4 to 7 repeat the first row's offsets exactly.
                    // Nothing in this style moves the second group of four pins.
                    attributes.PinPosition = new Position[8];
                    attributes.PinPosition[0] = new Position(-108, 20, 0);
                    attributes.PinPosition[1] = new Position(-36, 20, 0);
                    attributes.PinPosition[2] = new Position(36, 20, 0);
                    attributes.PinPosition[3] = new Position(108, 20, 0);

                    attributes.PinPosition[4] = new Position(-108, 20, 0);
                    attributes.PinPosition[5] = new Position(-36, 20, 0);
                    attributes.PinPosition[6] = new Position(36, 20, 0);
                    attributes.PinPosition[7] = new Position(108, 20, 0);
                    break;

                default:
                    // An unrecognised style returns null, discarding everything built above.
                    return null;
            }

            return attributes;
        }
    }
}
