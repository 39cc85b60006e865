using Tizen.TV.FLUX;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Class for saving banner tile view and view model
    /// ensure not loading the same banner tile views and tile view models multiple times
    /// due to cleaning cache when changing tiles
    /// </summary>
    internal class BannerTileViewData
    {
        /// <summary>
        /// Group and item indexes locate the cached view so it can be reused rather than loaded
        /// again.
        /// </summary>
        public int GroupIndex { get; set; }
        public int ItemIndex { get; set; }
        public TileView TileView { get; set; }
        public TileViewModel TileViewModel { get; set; }

        public BannerTileViewData(int group, int item, TileView tileView, TileViewModel tileViewModel)
        {
            GroupIndex = group;
            ItemIndex = item;
            TileView = tileView;
            TileViewModel = tileViewModel;
        }
    }
}
