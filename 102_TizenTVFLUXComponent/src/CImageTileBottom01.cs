using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBottom01 represents the root ImageTile preset for C_ImageTile_Basic and I_ImageTile_Basic.
    /// </summary>
    public class CImageTileBottom01 : CImageTileBottomBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileBottom01 class.
        /// </summary>
        public CImageTileBottom01()
        {
            // Slots are named first, then the caption at "1-2-2" sits below the image area at
            // "1-2-1".
            CreateCheckBox();
            CreateAdditionalInfo1();
            CreateAdditionalInfo2();
            CreateAdditionalInfo3();
            CreateAdditionalInfo4();
            CreateMainInfo("1-2-2", "C_TextTileSingleLine_01", 8);
            // The same MainInfo is registered under the old "TextTile" name and the new "MainInfo"
            // name.
            AddToElementTree("1-2-2", MainInfo, "TextTile"); // Deprecated element name. Apply backward compatibility in AddToElementTree().
            AddToElementTree("1-2-2", MainInfo, "MainInfo");
            MainInfo.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;

            // The caption parts are looked up by name; if a part is missing it is simply skipped.
            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
                mainText.PointSize = Constant.T24;

            Layout mainTextLayout = (MainInfo.GetElement("MainTextLayout") as Layout);
            if (mainTextLayout != null)
                mainTextLayout.UnitSizeHeight = 5;
        }

        /// <summary>
        /// Pointing at the tile gives it focus when executed.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.PointingBehavior = PointingBehaviorMode.ExecuteIsFocus;
        }
    }
}
