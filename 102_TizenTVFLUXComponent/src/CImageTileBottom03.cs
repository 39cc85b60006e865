using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBottom03 represents the root ImageTile preset for C_ImageTile_Basic and I_ImageTile_Basic.
    /// </summary>
    public class CImageTileBottom03 : CImageTileBottomBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileBottom03 class.
        /// </summary>
        public CImageTileBottom03()
        {
            // Double-line caption of 12 units. Unlike Bottom02, the pointing behaviour is not
            // changed here.
            CreateCheckBox();
            CreateAdditionalInfo1();
            CreateAdditionalInfo2();
            CreateAdditionalInfo3();
            CreateAdditionalInfo4();
            CreateMainInfo("1-2-2", "C_TextTileDoubleLine_03", 12);
            AddToElementTree("1-2-2", MainInfo, "TextTile");
            AddToElementTree("1-2-2", MainInfo, "MainInfo");
            MainInfo.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;

            // A missing "MainText" leaves the template's defaults in place.
            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.PointSize = Constant.T24;
                mainText.UnitSizeHeight = 5;
            }
        }
    }
}
