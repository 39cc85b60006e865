/*
 * Reuses the CTextItemWhiteSingleline01 layout unchanged and only adjusts it: the result gets the
 * expand type, a zero border at index 2 of the background image, and a black colour at 0.08 alpha
 * for bgColorForSelectedOptional.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class of CTextItemWhiteSingleline01Expand <br>
    /// TextItem style class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class CTextItemWhiteSingleline01Expand : CTextItemWhiteSingleline01
    {
        /// <summary>
        /// CTextItemWhiteSingleline01Expand <br>
        /// CTextItemWhiteSingleline01Expand Class initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public CTextItemWhiteSingleline01Expand() : base()
        {
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // The parent call returns the complete single-line layout, so the three lines below
            // only overwrite fields on that object.
            TextItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            attributes.typeState = TextItem.TypeState.WhiteSingleline01_Expand;
            attributes.BGImageAttrs.Border[2] = new Tizen.NUI.Vector4(0f, 0f, 0f, 0f);
            attributes.bgColorForSelectedOptional = new Tizen.NUI.Color(0.0f, 0.0f, 0.0f, 0.08f);

            return attributes;
        }
    }
}
