/*
 * Declares the element tree that SideBarItemTileView looks up by name. It has a horizontal root
 * that fills its parent, a vertical column inside it, an image area of folded sidebar width
 * holding a 12x12 image, and a stack area for the title. Element keys are path strings such as
 * 1-1-2. ElementName maps the names the view asks for (RootLayout, titleLayout and others) to
 * those keys.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class SideBarItemTileViewPreset : PresetBase
    {
        public SideBarItemTileViewPreset()
        {
            /* =======================================
             * layout creation
             * =======================================
             */
            ElementName["RootLayout"] = "1";
            Layout rootLayout = CreateLayout("1", LayoutTypes.LAYOUT_TYPE_HORIZONTAL);
            rootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            rootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;

            ElementName["layout"] = "1-1";
            Layout layout = CreateLayout("1-1", LayoutTypes.LAYOUT_TYPE_VERTICAL);
            layout.LayoutParam.ItemGap = 0;
            layout.LayoutParam.Rearrange = RearrangeRules.TOP_TO_BOTTOM;
            layout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            layout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;

            ElementName["imageLayout"] = "1-1-1";
            Layout imageLayout = CreateLayout("1-1-1", LayoutTypes.LAYOUT_TYPE_VERTICAL);
            imageLayout.UnitSizeWidth = GUIDef.SIDEBAR_FOLDED_WIDTH;
            // The height policy is assigned twice, and the second value, FILL_TO_PARENT, is the
            // one that remains. The same holds for titleLayout below.
            imageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.SAME_WITH_CONTENT;
            imageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            imageLayout.LayoutParam.Align = Aligns.TOP;

            ImageBox image = new ImageBox() { UnitSize = new UnitSize(12, 12), Focusable = false };
            AddToElementTree("1-1-1-1", image, "image");

            ElementName["titleLayout"] = "1-1-2";
            Layout titleLayout = CreateLayout("1-1-2", LayoutTypes.LAYOUT_TYPE_STACK);
            // This width is the extra width the extended sidebar adds beyond the folded one. The
            // title's own 18-unit width is set separately below.
            titleLayout.UnitSizeWidth = GUIDef.SIDEBAR_EXTENDED_WIDTH - GUIDef.SIDEBAR_FOLDED_WIDTH;
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.SAME_WITH_CONTENT;
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            titleLayout.LayoutParam.ItemGap = 0;
            titleLayout.LayoutParam.Align = Aligns.CENTER;
            titleLayout.LayoutParam.Padding.Left = 3;

            // The title starts fully transparent; UpdateFocsuedVisual fades it in.
            TextBox title = new TextBox("C_TextBoxSingleLine_01")
            {
                PointSize = Constant.T24,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_500",
                OverflowOption = 4,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                Opacity = 0.0f,
            };

            title.UnitSize = new UnitSize(18, 6);

            title.RaiseToTop();
            AddToElementTree("1-1-2-1", title, "title");
        }

        /// <summary>
        /// Stores the layout in the preset's element table under its path key. A repeated key
        /// overwrites the earlier entry.
        /// </summary>
        private Layout CreateLayout(string name, LayoutTypes type)
        {
            var layout = new Layout(type);
            layout.Name = name;

            elements[name] = layout;
            return layout;
        }
    }
}
