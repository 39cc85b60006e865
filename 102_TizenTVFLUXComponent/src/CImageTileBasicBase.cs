using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBasicBase represents the root ImageTile preset for C_ImageTile_Basic and I_ImageTile_Basic.
    /// </summary>
    public class CImageTileBasicBase : ImageTilePreset
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileBasicBase class.
        /// </summary>
        public CImageTileBasicBase()
        {
            // Frame root: the image at "1-2" and the additional area at "1-3" overlap in the same
            // space.
            RootLayout = new Layout(LayoutTypes.Frame);
            AddToElementTree("1", RootLayout, "RootLayout");

            MainImage = new ImageBox()
            {
                PressedStateEnabled = true,
            };
            AddToElementTree("1-2", MainImage, "MainImage");

            // Sets how transparent the image becomes when the tile is disabled.
            StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);

            // A box with one unit of padding on every side holds the corner items. RTL is off, so
            // corner positions never mirror.
            AdditionalArea = new Layout(LayoutTypes.Box);
            AdditionalArea.LayoutParam.Padding = new Padding(1, 1, 1, 1);
            AdditionalArea.LayoutParam.EnableRTL = false;
            AddToElementTree("1-3", AdditionalArea, ADDITIONALAREA);
        }
    }
}
