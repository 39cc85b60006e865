/*
 * Builds the banner view, sponsored-mark area, sponsored text and pagination of a banner preset on
 * top of PBannerBase, using the same ids and names as PBanner. Unlike PBanner, it creates no root
 * layout "1" here. It also pins the text to its parent's top-right corner and takes its pagination
 * from CreateBannerPagination.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using FluxBase = Tizen.TV.FLUX;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ButtonBanner01
    /// </summary>
    public class PButtonBanner01 : PBannerBase
    {
        /// <summary>
        /// ButtonBanner01 Construct
        /// </summary>
        public PButtonBanner01()
        {
            Initialize();
        }

        // Initialize UI Layout
        private void Initialize()
        {
            ElementName["BannerView"] = "1-1";
            Layout BannerView = CreateLayout("1-1", LayoutTypes.FlexV);
            {
                BannerView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                BannerView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;

                ElementName["ADLayout"] = "1-2";
                Component ADLayout = CreateComponentArea("1-2");
                {
                    ADLayout.UnitSizeWidth = 1;
                    ADLayout.UnitSizeHeight = 4;
                    ADLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                    ADLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;

                    AddToElementTree("1-2", ADLayout, "SponsoredMarkArea");

                    TextBox AdText = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic180", Constant.T20, Tizen.NUI.HorizontalAlignment.End);
                    {
                        // With PositionUsesPivotPoint on, setting both ParentOrigin and PivotPoint
                        // to TopRight places the text box's top-right corner on its parent's
                        // top-right corner, so it extends leftward from the right edge.
                        AdText.PositionUsesPivotPoint = true;
                        ((View)AdText).ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                        AdText.PivotPoint = Tizen.NUI.ParentOrigin.TopRight;

                        AdText.UnitSizeWidth = 1;
                        AdText.UnitSizeHeight = 4;
                        AdText.OverflowOption = 3;

                        AddToElementTree("1-2-1", AdText, "ADText");
                        // As in PBanner, both names point at the one text box with id "1-2-1".
                        AddToElementTree("1-2-1", AdText, "SponsoredText");
                    }

                    ElementName["Pagination"] = "1-3";
                    // CreateBannerPagination comes from PBannerBase, not from the private
                    // CreatePagination in PBanner.
                    Pagination Pagination = CreateBannerPagination("1-3");
                    {
                        Pagination.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                        Pagination.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                        AddToElementTree("1-3", Pagination, "PaginationArea");
                    }
                }
            }
        }
    }
}
