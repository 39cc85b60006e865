/*
 * Configures an overlay-style image tile with a two-line text tile at "1-3-4", on a CC_BG260 plane
 * aligned bottom-centre. The main line is larger and brighter than the sub line. It uses T24 with
 * CP_Info1100A at 5 units high, against T20 with CP_Info180A in a 4-unit sub-text layout.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileOverlay03 represents the root ImageTile preset for C_ImageTile_Overlay.
    /// </summary>
    public class CImageTileOverlay03 : CImageTileOverlayBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileOverlay03 class.
        /// </summary>
        public CImageTileOverlay03()
        {
            CreateMainInfo("1-3-4", "C_TextTileDoubleLine_01", 12);

            AddToElementTree("1-3-4", MainInfo, "TextTile");
            AddToElementTree("1-3-4", MainInfo, "MainInfo");

            MainInfo.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG260";

            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.PointSize = Constant.T24;
                mainText.ThemeTextColorPreset = "CP_Info1100A";
                mainText.UnitSizeHeight = 5;
            }

            TextBox subText = (MainInfo.GetElement("SubText1") as TextBox);
            if (subText != null)
            {
                subText.PointSize = Constant.T20;
                subText.ThemeTextColorPreset = "CP_Info180A";
            }

            // Despite the variable name, this fetches SubTextLayout, the layout of the second
            // line.
            Layout mainTextLayout = (MainInfo.GetElement("SubTextLayout") as Layout);
            if (mainTextLayout != null)
                mainTextLayout.UnitSizeHeight = 4;

            MainInfo.LayoutParam.ItemAlign = Aligns.BottomCenter;
        }
    }
}
