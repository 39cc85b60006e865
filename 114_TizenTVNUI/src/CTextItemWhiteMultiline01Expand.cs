/*
 * Takes the full multiline-01 layout and replaces only its type state and background settings. It
 * adds a normal-state optional background image with a nine-patch border of 4, 4, 5, 5, a zero
 * border at slot 2 of the background image borders, and a black selected colour at 8 percent
 * alpha.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TextItemWhiteMultiline01Expand class is defined as sub-class of TextItemWhiteMultiline01.
    /// </summary>
    public class CTextItemWhiteMultiline01Expand : CTextItemWhiteMultiline01
    {
        public CTextItemWhiteMultiline01Expand() : base() { }
        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            TextItem.Attributes textItemAttributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;
            textItemAttributes.typeState = TextItem.TypeState.WhiteMultiline01_Expand;
            textItemAttributes.normalOptionalBorder = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
            textItemAttributes.normalOptionalBorderFor9Patch = new Vector4(4.0f, 4.0f, 5.0f, 5.0f);
            textItemAttributes.normalOptionalURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_whitebg.png");
            // This indexes BGImageAttrs.Border, which the base chain must already have filled with
            // at least three entries.
            textItemAttributes.BGImageAttrs.Border[2] = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
            textItemAttributes.bgColorForSelectedOptional = new Color(0.0f, 0.0f, 0.0f, 8.0f / 100.0f);
            return textItemAttributes;
        }
    }
}
