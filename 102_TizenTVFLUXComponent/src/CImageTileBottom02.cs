/*
 * Configures a bottom-style image tile whose text area is a two-line text tile. The base
 * constructor has already built the image and the additional area. This constructor reserves the
 * checkbox and four additional-info slots, then creates MainInfo at "1-2-2" below the image area
 * and adjusts its inner text elements.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBotom02 represents the root ImageTile preset for C_ImageTile_Basic and I_ImageTile_Basic.
    /// </summary>
    public class CImageTileBottom02 : CImageTileBottomBase
    {
        /// <summary>
        /// Initializes a new instance of the CImageTileBottom02 class.
        /// </summary>
        public CImageTileBottom02()
        {
            CreateCheckBox();
            CreateAdditionalInfo1();
            CreateAdditionalInfo2();
            CreateAdditionalInfo3();
            CreateAdditionalInfo4();
            CreateMainInfo("1-2-2", "C_TextTileDoubleLine_02", 12);
            AddToElementTree("1-2-2", MainInfo, "TextTile");
            AddToElementTree("1-2-2", MainInfo, "MainInfo");
            MainInfo.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;

            // GetElement with an as-cast yields null when the element is missing or of another
            // type, so each adjustment is skipped rather than throwing.
            TextBox mainText = (MainInfo.GetElement("MainText") as TextBox);
            if (mainText != null)
            {
                mainText.PointSize = Constant.T24;
                mainText.UnitSizeHeight = 5;
            }

            Layout subTextLayout = (MainInfo.GetElement("SubTextLayout") as Layout);
            if (subTextLayout != null)
                subTextLayout.UnitSizeHeight = 4;
        }

        /// <summary>
        /// Base settings apply first, so the ExecuteIsFocus pointing behaviour set here overrides
        /// any value the base assigns.
        /// </summary>
        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.PointingBehavior = PointingBehaviorMode.ExecuteIsFocus;
        }
    }
}
