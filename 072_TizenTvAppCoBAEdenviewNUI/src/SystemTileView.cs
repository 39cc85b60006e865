/*
 * Sidebar tile for system entries that restyles its title and icon when focus changes. Focus turns
 * the title to CC_Basic2100 with a heavier weight, and unfocus restores CC_Basic170 with a lighter
 * weight. The icon overlay chip changes only when PageChanged has not applied an overlay preset,
 * so a preset takes precedence over the focus colors.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class SystemTileView : SideBarItemTileView
    {
        public SystemTileView(string presetName = "SideBarItemTileViewPreset") : base(presetName)
        {
            image.UnitSize = new UnitSize(4, 4);
            title.PointSize = Constant.T20;
            title.ThemeTextColorChip = "CC_Basic170";
        }

        public override void PageChanged(string selectedIcon = null, string systemColorPreset = null)
        {
            if (image != null && !string.IsNullOrEmpty(systemColorPreset))
            {
                // Clears the chip so that the preset alone sets the overlay color.
                image.ThemeOverlayColorChip = null;
                image.ThemeOverlayColorPreset = systemColorPreset;
            }
        }

        public override void OnFocused(TileViewModel tile, string tts = null)
        {
            FSLogger.Debug(Name);
            title.ThemeTextColorChip = "CC_Basic2100";
            title.TextWeight = "QuavilorOneUI_700";
            if (image != null && string.IsNullOrEmpty(image.ThemeOverlayColorPreset))
        {
                image.ThemeOverlayColorChip = "CC_Basic2100";
            }
            base.OnFocused(tile, tts);
        }

        public override void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            FSLogger.Debug(Name);
            title.ThemeTextColorChip = "CC_Basic170";
            title.TextWeight = "QuavilorOneUI_500";
            if (image != null && string.IsNullOrEmpty(image.ThemeOverlayColorPreset))
            {
                image.ThemeOverlayColorChip = "CC_Basic1100";
            }
            // Always passes false for selected, whatever value the caller gave.
            base.OnUnfocused(tile, false);
        }

        public override void BindData(TileViewModel data)
        {
            // Width is set before base binding so that the base logic sees the extended sidebar
            // size.
            UnitSize = new UnitSize(GUIDef.SIDEBAR_EXTENDED_WIDTH, 8);
            base.BindData(data);
        }
    }
}
