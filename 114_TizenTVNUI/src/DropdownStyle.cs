/*
 * Builds the attributes for a dropdown control by combining two other styles. The option list
 * style supplies the popup list, sized slightly wider than the parent. The dropdown button style
 * supplies an 84-high button whose variant is picked from the requested dropdown style name. That
 * same name also decides whether the list opens below or above the button. Unknown style names
 * yield null.
 */
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// DropdownStyle class
    /// </summary>
    internal class DropdownStyle : Style
    {
        /// <summary>
        /// Lazily created shared instance; it stays null until Instance is first read and is reused
        /// afterwards.
        /// </summary>
        private static DropdownStyle instance = null;

        /// <summary>
        /// Private so that the style can only be obtained through Instance.
        /// </summary>
        private DropdownStyle()
        {
        }

        /// <summary>
        /// Static instance of DropdownStyle
        /// </summary>
        public static DropdownStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DropdownStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get DropdownStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // create default Dropdown attr
            Dropdown.Attributes selfAttrs = new Dropdown.Attributes();
            DropdownButtonStyle dropdownButtonStyleInst = DropdownButtonStyle.Instance;
            OptionListStyle optionListStyleInst = OptionListStyle.Instance;

            // The option list gets 6 more width than the parent and the same height, so a 400x600
            // parent gives 406x600. This runs before the style name is checked, so it happens even
            // when the method ends up returning null.
            selfAttrs.OptionlistAttrs = optionListStyleInst.GetAttr("C_ListOption_White", new Size(newSize.Width + 6, newSize.Height), enlargeState, enlargeType, highContrastState) as OptionList.Attributes;

            // The "as" cast yields null if the lookup returns nothing or another attribute type. A
            // default OptionList.Attributes then stands in, so the result never carries a null
            // list.
            if (selfAttrs.OptionlistAttrs == null)
            {
                selfAttrs.OptionlistAttrs = new OptionList.Attributes();
            }

            switch (style)
            {
                // Each case maps the dropdown style to the button style with the same suffix,
                // always at the parent width and a fixed height of 84.
                case "C_Dropdown_WhiteDown":
                    // get given style attr
                    selfAttrs.DropdownButtonAttrs = dropdownButtonStyleInst.GetAttr("C_ButtonDropdown_WhiteDown", new Size(newSize.Width, 84), enlargeState, enlargeType, highContrastState) as DropdownButton.Attributes;
                    selfAttrs.ListPosition = Dropdown.ListPosition.Down;
                    break;
                case "C_Dropdown_WhiteUp":
                    selfAttrs.DropdownButtonAttrs = dropdownButtonStyleInst.GetAttr("C_ButtonDropdown_WhiteUp", new Size(newSize.Width, 84), enlargeState, enlargeType, highContrastState) as DropdownButton.Attributes;
                    selfAttrs.ListPosition = Dropdown.ListPosition.Up;
                    break;
                case "C_Dropdown_WhiteDown_Expand":
                    selfAttrs.DropdownButtonAttrs = dropdownButtonStyleInst.GetAttr("C_ButtonDropdown_WhiteDown_Expand", new Size(newSize.Width, 84), enlargeState, enlargeType, highContrastState) as DropdownButton.Attributes;
                    selfAttrs.ListPosition = Dropdown.ListPosition.Down;
                    break;
                case "C_Dropdown_WhiteUp_Expand":
                    selfAttrs.DropdownButtonAttrs = dropdownButtonStyleInst.GetAttr("C_ButtonDropdown_WhiteUp_Expand", new Size(newSize.Width, 84), enlargeState, enlargeType, highContrastState) as DropdownButton.Attributes;
                    selfAttrs.ListPosition = Dropdown.ListPosition.Up;
                    break;
                // The icon variant opens its list downward, like WhiteDown.
                case "C_Dropdown_WhiteIcon":
                    selfAttrs.DropdownButtonAttrs = dropdownButtonStyleInst.GetAttr("C_ButtonDropdown_WhiteIcon", new Size(newSize.Width, 84), enlargeState, enlargeType, highContrastState) as DropdownButton.Attributes;
                    selfAttrs.ListPosition = Dropdown.ListPosition.Down;
                    break;
                // Unrecognized names discard the option list attributes already built.
                default:
                    return null;
            }

            return selfAttrs;
        }
    }
}
