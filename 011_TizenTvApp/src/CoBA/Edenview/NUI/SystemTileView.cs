/*
 * Fits the sidebar tile to one of two sizes chosen by the type string. "SystemTileView" gets
 * height 9, a 5x5 icon and a T24 title; any other type gets height 8, a 4x4 icon and a T20 title.
 * On focus changes it swaps the title's colour chip and weight. It tints the icon overlay only
 * while no colour preset is set, and once PageChanged sets one, focus stops changing the icon
 * tint. BindData runs the base binding, then the optional SetPosition callback, then records the
 * tile ID.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using Tizen.TV.FLUX;
    using Tizen.TV.FLUX.Component;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.ViewPlugin.Page;

    /// <summary>
    /// Side Bar Item
    /// </summary>
    internal class SystemTileView : SideBarItemTileView
    {
        /// <summary>
        /// User Tile ID
        /// </summary>
        public string TileID { get; set; } = null;

        /// <summary>
        /// Optional callback, invoked after each base binding.
        /// </summary>
        public global::System.Action SetPosition = null;

        /// <summary>
        /// SystemTileView Constructure
        /// </summary>
        public SystemTileView(string type, string presetName = "SideBarItemTileViewPreset"): base(presetName)
        {
            // type must be non-null, since Equals is called on it.
            if (type.Equals("SystemTileView"))
            {
                UnitSize = new UnitSize(GUIDef.SIDEBAR_EXTENDED_WIDTH, 9);
                image.UnitSize = new UnitSize(5, 5);
                // A later base BindData that meets a subtitle overrides this title size and point
                // size.
                title.PointSize = Constant.T24;
                title.UnitSize = new UnitSize(25, 5);
            }
            else
            {
                UnitSize = new UnitSize(GUIDef.SIDEBAR_EXTENDED_WIDTH, 8);
                image.UnitSize = new UnitSize(4, 4);
                title.PointSize = Constant.T20;
                title.UnitSize = new UnitSize(25, 4);
            }
            title.ThemeColor["TextColor"].ColorChip = "CC_Basic170";
        }

        /// <summary>
        /// update page changed activity
        /// </summary>
        /// <param name="selectedIcon">icon path to update</param>
        /// <param name="systemColorPreset">color to update</param>
        public override void PageChanged(string selectedIcon = null, string systemColorPreset = null)
        {
            if (image != null && !string.IsNullOrEmpty(systemColorPreset))
            {
                // The chip is cleared and the preset is set. A non-empty preset also stops
                // OnFocused and OnUnfocused from writing overlay chips.
                image.ThemeColor["OverlayColor"].ColorChip = null;
                image.ThemeColor["OverlayColor"].ColorPreset = systemColorPreset;
            }
        }

        /// <summary>
        /// update the data when Subbar get focused
        /// </summary>
        /// <param name="tile">subbar data</param>
        public override void OnFocused(TileViewModel tile,  string tts = null)
        {
            FSLogger.DebugC(Name);
            title.ThemeColor["TextColor"].ColorChip = "CC_Basic2100";
            title.TextWeight = "QuavilorOneUI_700";

            // Only tints the overlay while no colour preset is assigned, so a preset from
            // PageChanged survives focus changes.
            if (image != null && string.IsNullOrEmpty(image.ThemeColor["OverlayColor"].ColorPreset))
            {
                image.ThemeColor["OverlayColor"].ColorChip = "CC_Basic2100";
            }
            base.OnFocused(tile, tts);
        }

        /// <summary>
        /// update the data when Subbar get focus out
        /// </summary>
        /// <param name="tile">subbar data</param>
        public override void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            FSLogger.DebugC(Name);

            title.ThemeColor["TextColor"].ColorChip = "CC_Basic170";
            title.TextWeight = "QuavilorOneUI_500";

            if (image != null && string.IsNullOrEmpty(image.ThemeColor["OverlayColor"].ColorPreset))
            {
                image.ThemeColor["OverlayColor"].ColorChip = "CC_Basic1100";
            }

            base.OnUnfocused(tile,false);
        }

        public override void BindData(TileViewModel data)
        {
            base.BindData(data);
            // Runs after the base binding has set the icon, texts and layout, so the callback sees
            // the newly bound tile.
            SetPosition?.Invoke();
            TileID = data?.Tile?.ID;
        }
    }
}
