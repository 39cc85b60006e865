using System;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Tiles view model from the SmartHome.
    /// </summary>
    internal class EmptyTileViewModel : TileViewModel
    {
        /// <summary>
        /// Tile type of templates
        /// </summary>
        public const string EmptyTileType = "Replace";
        /// <summary>
        /// A placeholder entry with a Tile built from null and type "Replace"; it has no content of
        /// its own.
        /// </summary>
        public EmptyTileViewModel() : base(new Tile(null))
        {
            Type = EmptyTileType;
        }
    }
}
