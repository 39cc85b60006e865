/*
 * Configures a bottom-style image tile whose text area is a three-line text tile created at
 * "1-2-2". It reserves the same checkbox and additional-info slots as the other bottom presets,
 * stretches MainInfo to the tile width, and retunes the main text size and height. Unlike
 * CImageTileBottom02 and CImageTileBottom05, it does not override SetComponentProperty, so it
 * keeps the base pointing behaviour.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBottom04 represents the root ImageTile preset for C_ImageTile_Basic and I_ImageTile_Basic.
    /// </summary>
    public class CImageTileBottom04 : CImageTileBottomBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileBottom04 class.
        /// </summary>
        public CImageTileBottom04()
        {
            CreateCheckBox();
            CreateAdditionalInfo1();
            CreateAdditionalInfo2();
            CreateAdditionalInfo3();
            CreateAdditionalInfo4();
            CreateMainInfo("1-2-2", "C_TextTileTripleLine_01", 16);
            AddToElementTree("1-2-2", MainInfo, "TextTile");
            AddToElementTree("1-2-2", MainInfo, "MainInfo");
            MainInfo.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;

            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.PointSize = Constant.T24;
                mainText.UnitSizeHeight = 5;
            }

            // Only the SubText2-1 line is recoloured; a missing or non-TextBox element leaves it
            // unchanged.
            TextBox subText2_1 = (MainInfo.GetElement("SubText2-1") as TextBox);
            if (subText2_1 != null)
                subText2_1.ThemeTextColorPreset = "CP_Info160";
        }
    }
}
