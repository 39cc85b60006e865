/*
 * Configures an overlay-style image tile with a single-line text tile at "1-3-4", after the slots
 * CImageTileOverlayBase reserves at "1-3-1" to "1-3-3". The main text and SubText1 get the same
 * size and colour. The main text layout is 5 units high, and the tile sits on a CC_BG260 plane
 * aligned bottom-centre.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileOverlay02 represents the root ImageTile preset for C_ImageTile_Overlay.
    /// </summary>
    public class CImageTileOverlay02 : CImageTileOverlayBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileOverlay02 class.
        /// </summary>
        public CImageTileOverlay02()
        {
            CreateMainInfo("1-3-4", "C_TextTileSingleLine_02", 9);

            AddToElementTree("1-3-4", MainInfo, "TextTile");
            AddToElementTree("1-3-4", MainInfo, "MainInfo");

            MainInfo.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG260";

            // Each as-cast lookup returns null for a missing or differently typed element, and
            // that element's styling is then skipped.
            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.PointSize = Constant.T24;
                mainText.ThemeTextColorPreset = "CP_Info1100A";
            }

            TextBox subText = (MainInfo.GetElement("SubText1") as TextBox);
            if (subText != null)
            {
                subText.PointSize = Constant.T24;
                subText.ThemeTextColorPreset = "CP_Info1100A";
            }

            Layout mainTextLayout = (MainInfo.GetElement("MainTextLayout") as Layout);
            if (mainTextLayout != null)
                mainTextLayout.UnitSizeHeight = 5;

            MainInfo.LayoutParam.ItemAlign = Aligns.BottomCenter;
        }
    }
}
