using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileOverlayBase represents the root ImageTile preset for C_ImageTile_Overlay.
    /// </summary>
    public class CImageTileOverlayBase : ImageTilePreset
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileOverlayBase class.
        /// </summary>
        public CImageTileOverlayBase()
        {
            // Frame root: the overlay box at "1-3" is drawn over the image at "1-2".
            RootLayout = new Layout(LayoutTypes.Frame);
            AddToElementTree("1", RootLayout, "RootLayout");

            MainImage = new ImageBox()
            {
                PressedStateEnabled = true,
            };

            // Sets how transparent the image becomes when the tile is disabled.
            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);

            AddToElementTree("1-2", MainImage, "MainImage");

            AdditionalArea = new Layout(LayoutTypes.Box);
            // Bottom padding is zero, so the caption reaches the tile's bottom edge.
            AdditionalArea.LayoutParam.Padding = new Padding(1, 1, 1, 0);
            AdditionalArea.LayoutParam.EnableRTL = false;
            AddToElementTree("1-3", AdditionalArea, ADDITIONALAREA);

            // The corner slots get ids 1 to 3. Id "1-3-4" is left for each derived preset's
            // caption.
            AddToElementTree("1-3-1", null, CHECKBOX);
            AddToElementTree("1-3-2", null, INFOTRAY); // Deprecated element name. Apply backward compatibility in AddToElementTree().
            AddToElementTree("1-3-2", null, "AdditionalInfo1");
            AddToElementTree("1-3-3", null, "AdditionalInfo2");
        }
    }
}
