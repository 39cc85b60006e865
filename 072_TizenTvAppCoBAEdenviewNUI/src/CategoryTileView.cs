/*
 * Specialises the sidebar tile for ordinary (non-system) entries. It enlarges the title font,
 * widens the tile to the extended sidebar width before binding, and chooses between the selected
 * icon and the focused icon when the page changes. Focus and unfocus switch the title, the
 * subtitle and, in one case, the icon overlay between two theme color chips and text weights, then
 * hand over to the base tile.
 */
using System.Runtime.CompilerServices;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class CategoryTileView : SideBarItemTileView
    {
        public CategoryTileView(string presetName = "SideBarItemTileViewPreset") : base(presetName)
        {
            title.PointSize = Constant.T28;
        }

        public override void PageChanged(string selectedIcon = null, string systemColorPreset = null)
        {
            if (image == null)
            {
                return;
            }

            //set image
            if (!string.IsNullOrEmpty(tileID) && tileID.Equals(CurrentStateManager.SelectedPageTile?.ID) && !string.IsNullOrEmpty(selectedIcon))
            {
                // This branch needs three things: this tile's ID matches the selected page tile,
                // and a non-empty selectedIcon argument is passed. The URL shown is the
                // selectedIconURL captured in BindData; the argument only decides which branch
                // runs.
                ImageResourceUrl = selectedIconURL;
                image.ThemeOverlayColorChip = "CC_Basic1100";
            }
            else
            {
                ImageResourceUrl = focusedIconURL;
            }
        }
        public override void OnFocused(TileViewModel tile, string tts = null)
        {
            FSLogger.Debug(Name);
            title.ThemeTextColorChip = "CC_Basic2100";
            title.TextWeight = "QuavilorOneUI_700";

            if (subTitle != null)
            {
                subTitle.ThemeTextColorChip = "CC_Basic2100";
            }

            if (image != null)
            {
                // The overlay is retinted only while the focused icon is displayed and the tile's
                // UI extension enables overlay. A selected icon keeps the chip that PageChanged
                // gave it.
                if(ImageResourceUrl == focusedIconURL && isIconOverlay == true)
                {
                    image.ThemeOverlayColorChip = "CC_Basic2100";
                }
            }

            base.OnFocused(tile, tts);
        }

        public override void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            FSLogger.Debug(Name);
            title.ThemeTextColorChip = "CC_Basic1100";
            title.TextWeight = "QuavilorOneUI_500";

            if (subTitle != null)
            {
                subTitle.ThemeTextColorChip = "CC_Basic1100";
            }

            if (image != null)
            {
                if (ImageResourceUrl == focusedIconURL && isIconOverlay == true)
                {
                    image.ThemeOverlayColorChip = "CC_Basic1100";
                }
            }

            // The base always receives false for selected, whatever the caller passed.
            base.OnUnfocused(tile, false);
        }

        public override void BindData(TileViewModel data)
        {
            // The width is set before base.BindData runs. The height of 12 units equals the 12x12
            // image box in the preset.
            UnitSize = new UnitSize(GUIDef.SIDEBAR_EXTENDED_WIDTH, 12);
            base.BindData(data);
        }

    }
}
