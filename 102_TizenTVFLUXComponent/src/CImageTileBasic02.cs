using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBasic02 represents the ImageTilePreset for C_ImageTile_Basic_02.
    /// </summary>
    public class CImageTileBasic02 : CImageTileBasicBase
    {
        /// <summary>
        /// Initalizes a new instance of the CImageTileBasic02 class.
        /// </summary>
        public CImageTileBasic02()
        {
            // Same slots as Basic01 but without AdditionalInfo4 at "1-3-5".
            AddToElementTree("1-3-1", null, CHECKBOX);
            AddToElementTree("1-3-1", null, "Selection");
            AddToElementTree("1-3-2", null, INFOTRAY);
            AddToElementTree("1-3-2", null, "AdditionalInfo1");
            AddToElementTree("1-3-3", null, "AdditionalInfo2");
            AddToElementTree("1-3-4", null, "AdditionalInfo3");

            // Places AdditionalInfo3 at the bottom centre of the tile.
            AdditionalInfo3ItemAlign = Aligns.BottomCenter;
        }
    }
}
