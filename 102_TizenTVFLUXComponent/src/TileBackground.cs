using Tizen.NUI.BaseComponents;


namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This class is used for creating the TileBackground.
    /// </summary>
    public class TileBackground : FluxBackground
    {
        /// <summary>
        /// Constructs a new TileBackground instance.
        /// </summary>
        /// <param name="tileImageURL">The URL of the tile image to be cropped.</param>
        public TileBackground(string tileImageURL) : base(tileImageURL)
        {
        }

        /// <summary>
        /// Draw clipped image.
        /// </summary>
        internal override void DrawImage()
        {
            // All tiling is done by the base DrawTile; unlike CropBackground, this override sets
            // no size or pixel area itself.
            DrawTile();
        }
    }
}
