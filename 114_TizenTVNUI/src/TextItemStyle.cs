using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class TextItem Style <br>
    /// TextItem style generate class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class TextItemStyle : Style
    {
        /// <summary>
        /// MainTextStyle <br>
        /// Main Text Style <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public string MainTextStyle { get; set; }

        /// <summary>
        /// TextItemStyle <br>
        /// TextItemStyle Class Initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public TextItemStyle()
        {
            MainTextStyle = "R_BLACKTEXT_TITLE2";
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            TextItem.Attributes attributes = new TextItem.Attributes();

            float width, height;
            width = newSize.Width;
            height = newSize.Height;

            attributes.BGImageAttrs = new TextItem.BGImageAttributes();
            attributes.BGImageAttrs.Border[0] = new Tizen.NUI.Vector4(0f, 0f, 0f, 0f);
            // Slot 0 has a zero border and slot 1 a border of 7, 12, 7, 12; styles that need slot
            // 2 fill it themselves.
            attributes.BGImageAttrs.Border[1] = new Tizen.NUI.Vector4(7f, 12f, 7f, 12f);
            attributes.BGImageAttrs.URLArray[0] = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_transparentbg.png");
            attributes.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png");

            attributes.ListLineImageAttrs = new ImageAttributes()
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_white_single_line.png"),
                Size = new Tizen.NUI.Size(width, 2f)
            };

            attributes.AnimationAttrs = new TextItem.AnimationAttributes()
            {
                FocusedInScaleDuration = 600u,
                FocusedInOpacityDuration = (uint)Constants.DURATION_20FRAME,
                FocusedOutScaleDuration = 850u,
                FocusedOutOpacityDuration = (uint)Constants.DURATION_20FRAME,
                FocusInScale = 1.08f,
                FocusOutScale = 1.0f,
                FocusInOpacity = 1.0f,
                FocusOutOpacity = 0.0f,
                DimOpacityDuration = (uint)Constants.DURATION_20FRAME,
                DimInOpacity = 0.4f,
                DimOutOpacity = 1.0f
            };

            // Created empty so subclasses can set alignment, size and position on it without
            // allocating it themselves.
            attributes.MainTextAttrs = new TextAttributes();

            attributes.CheckBoxViewAttrs = new TextItem.CheckBoxViewAttributes();
            attributes.CheckBoxViewAttrs.CheckBoxAttrs = StyleSet.GetAttribute("C_Checkbox_White", null, enlargeState, enlargeType, highContrastState) as Tizen.TV.NUI.CheckBox.Attributes;
            attributes.CheckBoxViewAttrs.Size = new Tizen.NUI.Size(38f, 38f);
            // With an item height of 80 the checkbox sits at x 20, y (80 - 38) / 2 = 21, the same
            // spot the subclasses use for a 38-wide main icon.
            attributes.CheckBoxViewAttrs.Position = new Tizen.NUI.Position(20f, (height - 38f) / 2, 0);

            attributes.enlargeState = enlargeState;
            attributes.highContrastState = highContrastState;

            // Read on each call, so changing MainTextStyle after construction affects the next
            // attributes built.
            attributes.mainTextStyle = MainTextStyle;

            return attributes;
        }
    }
}
