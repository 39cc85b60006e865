/*
 * Builds a banner preset as a vertical flex root that holds a banner view, a sponsored-mark area
 * with end-aligned single-line text, and a pagination row. Each element is created through
 * base-class helpers under a dash-separated id. It is then recorded under a readable key, either
 * in ElementName or through the name passed to AddToElementTree. The braces only scope the locals
 * and add nothing to the element tree.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using FluxBase = Tizen.TV.FLUX;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Banner
    /// </summary>
    public class PBanner : PresetBase
    {
        /// <summary>
        /// Banner Construct
        /// </summary>
        public PBanner()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Each ElementName entry is written just before its element is created, mapping the
            // readable key to the id used for creation.
            ElementName["RootLayout"] = "1";
            Layout RootLayout = CreateLayout("1", LayoutTypes.FlexV);
            {
                RootLayout.LayoutParam.Align = Aligns.TopCenter;
                RootLayout.LayoutParam.ItemGap = 1;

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

                        // The arguments are a style name, a color name, a text size constant and
                        // end alignment, which keep the sponsored text at the trailing edge.
                        TextBox AdText = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic180", Constant.T20, Tizen.NUI.HorizontalAlignment.End);
                        {
                            AdText.UnitSizeWidth = 1;
                            AdText.UnitSizeHeight = 4;
                            AdText.OverflowOption = 3;

                            AddToElementTree("1-2-1", AdText, "ADText");
                            // The same text box is registered twice under id "1-2-1", so ADText
                            // and SponsoredText both resolve to one element.
                            AddToElementTree("1-2-1", AdText, "SponsoredText");
                        }

                        ElementName["Pagination"] = "1-3";
                        Pagination Pagination = CreatePagination("1-3");
                        {
                            Pagination.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                            Pagination.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                            AddToElementTree("1-3", Pagination, "PaginationArea");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the dot indicator with style "C_Pagination_01", a height of 2 units and 2x2 dots,
        /// and stores it in elements keyed by its id. The indexer replaces any element already
        /// stored under that id.
        /// </summary>
        private Pagination CreatePagination(string name)
        {
            Pagination Pagination = new Pagination("C_Pagination_01")
            {
                Name = name,
                UnitSizeHeight = 2,
                DotSize = new UnitSize(2, 2),
            };
            elements[name] = Pagination;
            return Pagination;
        }
    }
}
