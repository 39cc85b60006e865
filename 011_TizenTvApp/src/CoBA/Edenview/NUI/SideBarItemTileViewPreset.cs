/*
 * Builds the element tree for the sidebar tile. An absolute root fills the parent and holds a
 * horizontal row, also filling the parent, split into two columns. The image column is the folded
 * sidebar width wide and holds a 12x12 image centred in it. The title column takes the rest of the
 * extended width and holds the title TextBox. ElementName maps the names SideBarItemTileView looks
 * up to these element IDs. The title starts at opacity 0, so it stays hidden until
 * UpdateFocusedVisual fades it in.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using Tizen.TV.FLUX;
    using Tizen.TV.FLUX.Component;

    /// <summary>
    /// Item TileView Layout(it's own).
    /// </summary>
    internal class SideBarItemTileViewPreset : PresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SideBarItemTileViewPreset()
        {
            ThemeBackgroundColorPreset = "CP_Plane200";

            ElementName["RootLayout"] = "1";
            Layout root = CreateLayout("1", LayoutTypes.LAYOUT_ABSOLUTE);
            root.LayoutParam.WidthResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT;
            root.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT;

            ElementName["layout"] = "1-1";
            Layout layout = CreateLayout("1-1", LayoutTypes.LAYOUT_HORIZONTAL);
            layout.LayoutParam.ItemGap = 0;
            layout.LayoutParam.Rearrange = RearrangeRules.Free;
            layout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT;
            layout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT;

            ElementName["imageLayout"] = "1-1-1";
            Layout imageLayout = CreateLayout("1-1-1", LayoutTypes.LAYOUT_VERTICAL);
            imageLayout.UnitSizeWidth = GUIDef.SIDEBAR_FOLDED_WIDTH;
            imageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FIT_TO_CHILDREN;
            imageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT;
            imageLayout.LayoutParam.Align = Aligns.Center;

            ImageBox image = new ImageBox
            {
                UnitSize = new UnitSize(12, 12),
                Focusable = false
            };

            AddToElementTree("1-1-1-1", image, "image");

            ElementName["titleLayout"] = "1-1-2";
            Layout titleLayout = CreateLayout("1-1-2", LayoutTypes.LAYOUT_NONE);
            // Together with the image column's folded width, this makes the row exactly as wide as
            // the extended sidebar.
            titleLayout.UnitSizeWidth = GUIDef.SIDEBAR_EXTENDED_WIDTH - GUIDef.SIDEBAR_FOLDED_WIDTH;
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FIT_TO_CHILDREN;
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT;
            titleLayout.LayoutParam.ItemGap = 0;
            titleLayout.LayoutParam.Align = Aligns.Left;
            titleLayout.LayoutParam.Padding.Left = 3;

            // ID        : title
            // This component indicates label(title) of SideBarItem.
            TextBox title = new TextBox("C_TextBoxSingleLine_01")
            {
                PointSize = Constant.T24,
                TextWeight = "QuavilorOneUI_500",
                OverflowOption = 4,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                Opacity = 0.0f
            };
            title.ThemeColor["TextColor"].ColorChip = "CC_Basic1100";
            // Size
            // Unit of width is 18.75px
            // Unit of height is 16px
            title.UnitSize = new UnitSize(18, 6);
            // RaiseToTop for HighLightCorner
            title.RaiseToTop();


            // Registered under "title", the name SideBarItemTileView passes to GetElement.
            AddToElementTree("1-1-2-1", title, "title");
        }

        /// <summary>
        /// Creates a layout, names it with its ID and stores it in the inherited elements table
        /// under that ID, so ElementName entries can refer to it.
        /// </summary>
        private Layout CreateLayout(string name, LayoutTypes type)
        {
            var node = new Layout(type);
            node.Name = name;

            elements[name] = node;
            return node;
        }
    }
}
