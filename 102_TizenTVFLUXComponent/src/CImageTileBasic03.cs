using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBasic03 represents the ImageTile preset for C_ImageTile_Basic_03.
    /// </summary>
    public class CImageTileBasic03 : CImageTileBasicBase
    {
        /// <summary>
        /// Rounded plate registered at "1-1", below the main image at "1-2", so it draws behind the
        /// image.
        /// </summary>
        internal UIPlate Background = null;
      
        /// <summary>
        /// Initializes a new instance of the CImageTileBasic03 class.
        /// </summary>
        public CImageTileBasic03()
        {
            // Override the ThemeBackgroundColorPreset to CP_Plane220
            ThemeBackgroundColorPreset = "CP_Plane220";
            Background = CreateUIPlate("Round", false);
            AddToElementTree("1-1", Background, "UIPlate");
            AddToElementTree("1-1", Background, "Background");

            // The plate's own colour preset is cleared, so its colour comes from the tile
            // background preset set above.
            Background.ThemeColor["PlaneColorInternal"].ColorPreset = null;

            // Clearing the image background lets the plate show through.
            if (MainImage != null)
            {
                MainImage.ClearBackground();
            }

            // Deprecated elements.
            AddToElementTree("1-3-3", null, "AdditionalInfo2");
        }

        internal override void Destroy()
        {
            base.Destroy();

            Background = null;
        }
    }
}
