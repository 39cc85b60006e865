/*
 * Preset that defines one RelativeLayout element, registered under the name "1" and mapped to the
 * logical name "RootLayout", which VendorLogoTileView looks up. The layout fills its parent and is
 * sized as a square of the folded sidebar width, matching the tile.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class VendorLogoTileViewPreset : PresetBase
    {
        public VendorLogoTileViewPreset()
        {
            ElementName["RootLayout"] = "1";
            Layout createdLayout = CreateLayout("1", LayoutTypes.RelativeLayout);
            createdLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            createdLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            createdLayout.UnitSize = new UnitSize(GUIDef.SIDEBAR_FOLDED_WIDTH, GUIDef.SIDEBAR_FOLDED_WIDTH);
        }

        /// <summary>
        /// Stores the layout in elements under its name, so reusing a name replaces the earlier
        /// entry.
        /// </summary>
        private Layout CreateLayout(string name, LayoutTypes type)
        {
            Layout createdLayout = new Layout(type);
            createdLayout.Name = name;
            elements[name] = createdLayout;
            return createdLayout;
        }
    }
}
