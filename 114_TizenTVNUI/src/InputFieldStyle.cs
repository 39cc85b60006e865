/*
 * Builds input field background attributes: one centred, fixed-size image entry per background
 * state. Every entry is sized to the parent except the focused one, which is enlarged. Image files
 * come from either a high-contrast set or a white set. The style name is checked only at the end,
 * where both recognized names share identical attributes and any other name returns null.
 */
using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// InputFieldStyle class
    /// </summary>
    internal class InputFieldStyle : Style
    {
        /// <summary>
        /// Created lazily by Instance and reused for every call.
        /// </summary>
        private static InputFieldStyle instance = null;

        /// <summary>
        /// Private so the class is reached only through Instance.
        /// </summary>
        private InputFieldStyle()
        {
        }

        /// <summary>
        /// Static instance of InputFieldStyle
        /// </summary>
        public static InputFieldStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InputFieldStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get InputFieldStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // create default InputField attr
            InputField.Attributes selfAttrs = new InputField.Attributes();

            // Fills every slot from 0 up to, but not including, BackgroundIndex.NUM, so
            // BackgroundAttrsArry must hold at least that many entries. Width and Height are read
            // from newSize, so a non-null size is expected.
            for (int i = 0; i < (int)InputField.BackgroundIndex.NUM; i++)
            {
                ImageAttributes imageAttrs = new ImageAttributes();
                imageAttrs.ParentOrigin = Tizen.NUI.ParentOrigin.Center;
                imageAttrs.AnchorPoint = Tizen.NUI.PivotPoint.Center;
                imageAttrs.WidthResizePolicy = Tizen.NUI.ResizePolicyType.Fixed;
                imageAttrs.HeightResizePolicy = Tizen.NUI.ResizePolicyType.Fixed;
                // A new Size is created per entry, so resizing the focused entry below does not
                // change the others.
                imageAttrs.Size = new Size(newSize.Width, newSize.Height);

                selfAttrs.BackgroundAttrsArry[i] = imageAttrs;
            }
            // The focused background is 16 wider and 24 taller than the other states: a 600x80
            // field gives 616x104. Because the entry is centred on the parent, the extra is split
            // evenly, 8 on each side horizontally and 12 above and below.
            selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.FOCUSED_IMAGE].Size =
                new Size(
                    newSize.Width + 16,
                    newSize.Height + 24);

            // add common attrs about image URL
            if (highContrastState)
            {
                // The high-contrast set is selected for every state.
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.NORMAL_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_normal.9.png");
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.FOCUSED_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_focus.9.png");
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.SELECTED_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_selected.9.png");
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.DISABLED_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_disable.9.png");
                // The overlay state reuses the normal image rather than having its own.
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.OVERLAY_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_highcontrast_bg_normal.9.png");
            }
            else
            {
                // The white set; the overlay again reuses the normal image.
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.NORMAL_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_normal.9.png");
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.FOCUSED_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_focus.9.png");
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.SELECTED_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_selected.9.png");
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.DISABLED_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_disable.9.png");
                selfAttrs.BackgroundAttrsArry[(int)InputField.BackgroundIndex.OVERLAY_IMAGE].ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_inputfield/c_inputfield_white_bg_normal.9.png");
            }

            // get given style attr
            switch (style)
            {
                // The single-line and multiline names fall through to the same result. All the
                // work above is done before this check and is thrown away for unknown names.
                case "C_InputField_White":
                case "C_InputField_WhiteMultiline":
                    break;
                default:
                    return null;
            }
            return selfAttrs;
        }
    }


}
