/*
 * Configures a bottom-style image tile with a two-line text tile at "1-2-2", after first reserving
 * the checkbox and four additional-info slots. It differs from CImageTileBottom02 in the text tile
 * preset and in giving the main text a height of 6 units instead of 5. Like CImageTileBottom02, it
 * switches components to ExecuteIsFocus pointing.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBottom05 represents the root ImageTile preset for C_ImageTile_Basic and I_ImageTile_Basic.
    /// </summary>
    public class CImageTileBottom05 : CImageTileBottomBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileBottom05 class.
        /// </summary>
        public CImageTileBottom05()
        {
            CreateCheckBox();
            CreateAdditionalInfo1();
            CreateAdditionalInfo2();
            CreateAdditionalInfo3();
            CreateAdditionalInfo4();
            CreateMainInfo("1-2-2", "C_TextTileDoubleLine_01", 12);
            AddToElementTree("1-2-2", MainInfo, "TextTile");
            AddToElementTree("1-2-2", MainInfo, "MainInfo");
            MainInfo.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;

            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.PointSize = Constant.T24;
                // 6 units here, one more than the 5 units used by the other bottom presets.
                mainText.UnitSizeHeight = 6;
            }
        }

        /// <summary>
        /// Base settings run first, so the pointing behaviour below is the final value.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.PointingBehavior = PointingBehaviorMode.ExecuteIsFocus;
        }
    }
}
