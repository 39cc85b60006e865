/*
 * Builds option list attributes by layering a parent-filling nine-patch background, an optional
 * cover image and inner margins. It then delegates to the shared style lookup for the inner list
 * and its text items. The sizes passed on subtract those margins so the nested parts fit inside
 * the list.
 */
using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// OptionListStyle class
    /// </summary>
    internal class OptionListStyle : Style
    {
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        private static OptionListStyle instance = null;

        /// <summary>
        /// Static instance of OptionListStyle
        /// </summary>
        public static OptionListStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OptionListStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get OptionListStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // create default OptionList attr
            OptionList.Attributes selfAttrs = new OptionList.Attributes();

            // get given style attr
            switch (style)
            {
                case "C_ListOption_White":
                    {
                        ImageAttributes BGImageAttrs = new ImageAttributes();
                        BGImageAttrs.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                        BGImageAttrs.AnchorPoint = Tizen.NUI.PivotPoint.TopLeft;
                        BGImageAttrs.WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent;
                        BGImageAttrs.HeightResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent;
                        // Only the background image file changes with high contrast; anchoring and
                        // fill policy stay the same.
                        if (highContrastState)
                        {
                            BGImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_listdropdown/c_list_dropdown_highcontrast_bg_9patch.png");
                        }
                        else
                        {
                            BGImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_listdropdown/c_list_dropdown_bg_9patch.png");
                        }
                        // Nine-patch border insets for the background, applied whichever image was
                        // chosen.
                        BGImageAttrs.Border = new Rectangle(7, 7, 10, 10);

                        selfAttrs.BGImageAttrs = BGImageAttrs;

                        // The cover image is added only outside high contrast; in high contrast
                        // CoverImageAttrs keeps whatever default the attributes object has.
                        if(!highContrastState)
                        {
                            ImageAttributes coverImageAttrs = new ImageAttributes();
                            coverImageAttrs.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                            coverImageAttrs.AnchorPoint = Tizen.NUI.PivotPoint.TopLeft;
                            // The cover is 8 narrower than the parent and placed 4 to the right,
                            // leaving 4 on each side; it starts 6 down and is fixed at a height of
                            // 173.
                            coverImageAttrs.Size = new Size(newSize.Width - 8, 173);
                            coverImageAttrs.Position = new Position(4, 6, 0);
                            coverImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_listdropdown/c_list_dropdown_bg_cover_9patch.png");
                            coverImageAttrs.Border = new Rectangle(8, 8, 86, 86);

                            selfAttrs.CoverImageAttrs = coverImageAttrs;
                        }

                        // Margins of 15 left and right and 10 top and bottom match the 30 and 20
                        // subtracted from the inner list's size below.
                        selfAttrs.Margin = new Tizen.NUI.Vector4(15, 10, 15, 10);

                        // set base attr
                        selfAttrs.ListAttrs = StyleSet.GetAttribute("C_ListBasic_White", new Size(newSize.Width - 30, newSize.Height - 20), enlargeState, enlargeType, highContrastState) as ListView.Attributes;
                        // Item width is the list width minus the list's left and right margins, or
                        // the list width alone when ListAttrs is null. Example: a 406-wide parent
                        // gives a 376-wide list. If the list margins follow ListViewStyle's
                        // 4%-plus-7 rule, each side is 22.04 and the item width is 331.92, at a
                        // fixed height of 80.
                        selfAttrs.ItemAttrs = StyleSet.GetAttribute("C_TextItem_WhiteSingleline01", new Size(newSize.Width - 30 - ((selfAttrs.ListAttrs?.Margin[0] ?? 0) + (selfAttrs.ListAttrs?.Margin[2] ?? 0)), 80), enlargeState, enlargeType, highContrastState) as TextItem.Attributes;
                    }
                    break;
                default:
                    return null;
            }
            return selfAttrs;
        }
    }
}
