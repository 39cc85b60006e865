/*
 * Builds the element tree shared by the bottom-style image tiles. It creates a frame root at "1"
 * and a vertical content area at "1-2" with no gap. Under that sits an image area at "1-2-1"
 * holding MainImage and the AdditionalArea, leaving room for a text tile at "1-2-2". Subclasses
 * call the protected Create helpers to reserve slot names at "1-2-1-2-1" to "1-2-1-2-5" without
 * creating elements, then add MainInfo. EnableBottomLine defaults to true, and CImageTileBottom06
 * clears it.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CImageTileBottomBase represents the root ImageTile preset for C_ImageTile_Bottom and I_ImageTile_Bottom.
    /// </summary>
    public class CImageTileBottomBase : ImageTilePreset
    {
        internal bool EnableBottomLine { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the CImageTileBottomBase class.
        /// </summary>
        public CImageTileBottomBase()
        {
            RootLayout = new Layout(LayoutTypes.Frame);
            AddToElementTree("1", RootLayout, "RootLayout");

            Layout contentArea = new Layout(LayoutTypes.FlexV);
            if (contentArea != null)
            {
                contentArea.LayoutParam.ItemGap = 0;
            }
            // The same content area is registered twice at "1-2", first without a name and then as
            // ContentArea.
            AddToElementTree("1-2", contentArea, null);
            AddToElementTree("1-2", contentArea, "ContentArea");

            Layout imageArea = new Layout(LayoutTypes.Frame);
            imageArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // The image area spans the tile width and takes a Shared height policy inside the
            // vertical content area.
            imageArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-2-1", imageArea, null);

            MainImage = new ImageBox()
            {
                PressedStateEnabled = true,
            };
            if (MainImage != null)
            {
                StateUtility.UpdateDisabledOpacityValue(MainImage, Constant.OPACITY_DIM);
            }
            AddToElementTree("1-2-1-1", MainImage, "MainImage");

            AdditionalArea = new Layout(LayoutTypes.Box);
            // Padding of 1 on every side. RTL is off, so the bottom-left and bottom-right slots
            // keep their sides in right-to-left layouts.
            AdditionalArea.LayoutParam.Padding = new Padding(1, 1, 1, 1);
            AdditionalArea.LayoutParam.EnableRTL = false;
            AddToElementTree("1-2-1-2", AdditionalArea, ADDITIONALAREA);
        }

        protected void CreateCheckBox()
        {
            // Passes no element: only the CHECKBOX name is tied to this key here.
            AddToElementTree("1-2-1-2-1", null, CHECKBOX);
        }

        protected void CreateAdditionalInfo1()
        {
            AddToElementTree("1-2-1-2-2", null, INFOTRAY); // Deprecated element name. Apply backward compatibility in AddToElementTree().
            AddToElementTree("1-2-1-2-2", null, "AdditionalInfo1");
        }

        protected void CreateAdditionalInfo2()
        {
            AddToElementTree("1-2-1-2-3", null, "AdditionalInfo2");
        }

        protected void CreateAdditionalInfo3(bool isAlignedBottomCenter = false) // Deprecated
        {
            // AdditionalInfo3 is aligned to the bottom-left of the additional area, and
            // AdditionalInfo4 to the bottom-right.
            AdditionalInfo3ItemAlign = Aligns.BottomLeft;
            AddToElementTree("1-2-1-2-4", null, "AdditionalInfo3");
        }

        protected void CreateAdditionalInfo4()
        {
            AdditionalInfo4ItemAlign = Aligns.BottomRight;
            AddToElementTree("1-2-1-2-5", null, "AdditionalInfo4");
        }
    }
}
