/*
 * Configures an overlay-style image tile whose single-line text tile is created at "1-3-4". That
 * is the next key after the checkbox and additional-info slots reserved by CImageTileOverlayBase
 * at "1-3-1" to "1-3-3". The text tile gets a CC_BG260 background and bottom-centre alignment, and
 * its main text is restyled when present.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileOverlay01 represents the root ImageTile preset for C_ImageTile_Overlay.
    /// </summary>
    public class CImageTileOverlay01 : CImageTileOverlayBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileOverlay01 class.
        /// </summary>
        public CImageTileOverlay01()
        {
            CreateMainInfo("1-3-4", "C_TextTileSingleLine_01", 8);

            AddToElementTree("1-3-4", MainInfo, "TextTile");
            AddToElementTree("1-3-4", MainInfo, "MainInfo");

            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.ThemeTextColorPreset = "CP_Info1100A";
                mainText.PointSize = Constant.T24;
            }

            // The main line's layout is 5 units high; the step is skipped if MainInfo has no such
            // layout.
            Layout mainTextLayout = (MainInfo.GetElement("MainTextLayout") as Layout);
            if (mainTextLayout != null)
                mainTextLayout.UnitSizeHeight = 5;

            MainInfo.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG260";
            // Keeps the text tile at the bottom centre of the additional area.
            MainInfo.LayoutParam.ItemAlign = Aligns.BottomCenter;
        }
    }
}
