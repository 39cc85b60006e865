/*
 * Holds a copied list of Tile objects as a single view model of type MultiTileView, on an empty
 * base Tile. Any two multi models count as the same tile. Otherwise only the first Tile in the
 * list is compared. No version match is ever reported.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class MultiTileViewModel : TileViewModel
    {
        /// <summary>
        /// Tile type of templates
        /// </summary>
        public const string MultiTileType = "MultiTileView";
        public List<Tile> Tiles { get; private set; }
        public MultiTileViewModel(List<Tile> tiles):base(new Tile(null))
        {
            Tiles = new List<Tile>(tiles);
            Type = MultiTileType;
        }
        public override string ToString()
        {
            return "<" + string.Join("|", Tiles.Select(t => t?.ID??"null")) + ">";
        }
        /// <summary>
        /// SameTile
        /// Tiles[0] with same objects
        /// </summary>
        public override bool SameTile(TileViewModel that)
        {
            // Another multi model matches whatever its contents are.
            if (that as MultiTileViewModel != null) return true;
            // Compares the first held Tile with the other model's Tile using ==.
            return Tiles[0] == that.Tile;
        }
        /// <summary>
        /// HasSameVersion
        /// </summary>
        public override bool HasSameVersion(TileViewModel that)
        {
            // Always false, so callers never treat two tiles as the same version through this
            // model.
            return false;
        }
        /// <summary>
        /// GetTiles
        /// </summary>
        public override List<Tile> GetTiles()
        {
            return Tiles.ToList();
        }
    }
}
