/*
 * Registers a single root layout under RootLayout, sized as a square of the folded sidebar width.
 * It fills its parent while keeping its aspect ratio. VendorLogoTileView creates its view plugin
 * inside this root. CreateLayout stores each layout in the inherited elements table under its ID.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using Tizen.TV.FLUX;
    using Tizen.TV.FLUX.Component;

    internal class VendorLogoTileViewPreset : PresetBase
    {
        public VendorLogoTileViewPreset()
        {
            ElementName["RootLayout"] = "1";
            Layout root = CreateLayout("1", LayoutTypes.LAYOUT_NONE);
            root.LayoutParam.WidthResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT_KEEP_ASPECT_RATIO;
            root.LayoutParam.HeightResizePolicy = ResizePolicyTypes.RESIZE_POLICY_FILL_TO_PARENT_KEEP_ASPECT_RATIO;
            root.UnitSize = new UnitSize(GUIDef.SIDEBAR_FOLDED_WIDTH, GUIDef.SIDEBAR_FOLDED_WIDTH);
        }

        private Layout CreateLayout(string name, LayoutTypes type)
        {
            var node = new Layout(type);
            node.Name = name;

            elements[name] = node;
            return node;
        }
    }
}
