using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBasic01 represents the ImageTilePreset for C_ImageTile_Basic_01.
    /// </summary>
    public class CImageTileBasic01 : CImageTileBasicBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileBasic01 class.
        /// </summary>
        public CImageTileBasic01()
        {
            // Null elements only reserve names and ids that are filled in when used. Old and new
            // names share the same id.
            AddToElementTree("1-3-1", null, CHECKBOX);
            AddToElementTree("1-3-1", null, "Selection");
            AddToElementTree("1-3-2", null, INFOTRAY);
            AddToElementTree("1-3-2", null, "AdditionalInfo1");
            AddToElementTree("1-3-3", null, "AdditionalInfo2");
            AddToElementTree("1-3-4", null, "AdditionalInfo3");
            AddToElementTree("1-3-5", null, "AdditionalInfo4");
        }
    }
}
