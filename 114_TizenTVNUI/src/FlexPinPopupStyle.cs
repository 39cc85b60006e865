using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// FlexPinPopupStyle class
    /// </summary>
    internal class FlexPinPopupStyle : Style
    {
        /// <summary>
        /// Created on first access through Instance.
        /// </summary>
        private static FlexPinPopupStyle instance = null;

        /// <summary>
        /// Static instance of FlexPinPopupStyle
        /// </summary>
        public static FlexPinPopupStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FlexPinPopupStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get FlexPinPopupStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // The style name and newSize are not used; every call gets the same attributes.
            TNLog.D("GetAttr   ++++++++++++++++++++++++");

            // create default FlexPinPopup attr
            FlexPinPopup.Attributes selfAttrs = new FlexPinPopup.Attributes();
            // Body text style is given as a font style name and is resolved elsewhere.
            selfAttrs.textStyle = "R_BLACKTEXT_BODY1";

            selfAttrs.BodyAttributes = new TextAttributes();

            // Zoom and contrast state are copied onto the attributes and not applied to sizes
            // here.
            selfAttrs.enlargeState = enlargeState;
            selfAttrs.highContrastState = highContrastState;

            return selfAttrs;
        }
    }
}
