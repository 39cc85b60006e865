/*
 * Presents a list of child tile view models as one tile of type CompositeTileView, built on an
 * empty base Tile. SameTile and HasSameVersion accept only another composite with the same number
 * of children, then compare the children pair by pair in order. Setting FocusedIndex stores the
 * value and raises FocusChanged unless the value is -1. Each instance takes a sequential tag from
 * a static counter, and the tag appears only in log messages.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Tiles view model from the SmartHome.
    /// </summary>
    internal class CompositeTileViewModel : TileViewModel
    {
        /// <summary>
        /// Tile type of templates
        /// </summary>
        internal const string CompositeTileType = "CompositeTileView";

        /// <summary>
        /// Shared by all instances and incremented in each constructor, so tags run 0, 1, 2 in
        /// creation order.
        /// </summary>
        static int staticTag = 0;

        private int tag = -1;
        private int focusedIndex = -1;
        /// <summary>
        /// Set true by every add and false by every remove, so after two handlers are added and one
        /// is removed it reads false while one handler is still attached.
        /// </summary>
        internal bool registerFocusChanged { get; private set; } = false;

        internal List<TileViewModel> Tiles { get; private set; }

        internal TileViewModel FocusedTile { get; set; }
        internal int FocusedIndex
        {
            get
            {
                return focusedIndex;
            }
            set
            {
                FSLogger.DebugC("[%d1]registered : %s1, cur=%d2, new=%d3", tag, focusedIndex, value, 9999999L, 9999999L, registerFocusChanged ? "TRUE" : "FALSE");
                focusedIndex = value;
                // -1 means no focused child: it is stored, but no handler is called.
                if (focusedIndex != -1) focuseChanged?.Invoke(focusedIndex);
            }
        }

        private event Action<int> focuseChanged;

        public event Action<int> FocusChanged
        {
            add
            {
                FSLogger.DebugC("[%d1] call back is registered", tag);
                this.focuseChanged += value;
                registerFocusChanged = true;
            }

            remove
            {
                FSLogger.DebugC("[%d1] call back is released", tag);
                this.focuseChanged -= value;
                registerFocusChanged = false;
            }
        }

        internal CompositeTileViewModel(List<TileViewModel> tiles):base(new Tile(null))
        {
            tag = staticTag;
            staticTag++;
            FSLogger.DebugC("CompositeTileViewModel created[%d1]", tag);
            Type = CompositeTileType;
            // Copies the caller's list, so later adds or removes on that list leave Tiles
            // unchanged; the child objects themselves are shared.
            Tiles = new List<TileViewModel>(tiles);
        }

        public override bool SameTile(TileViewModel that)
        {
            if (that.Type != CompositeTileType)
            {
                return false;
            }

            CompositeTileViewModel thatTile = that as CompositeTileViewModel;
            if (thatTile == null)
            {
                return false;
            }

            // Equal counts keep the loop below within range for both lists.
            if (!Tiles.Count.Equals(thatTile.Tiles.Count))
            {
                return false;
            }

            // 자식 tile의 다른 것이 하나라도 있으면 false
            for (int i = 0; i < Tiles.Count; i++)
            {
                // Children are matched by position, so the same children in a different order are
                // not the same tile.
                if (!Tiles[i].SameTile(thatTile.Tiles[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public override string ToString()
        {
            // Children with IDs a and b plus a null child give "<a|b|null>".
            return "<" + string.Join("|", Tiles.Select(t => t?.Tile?.ID??"null")) + ">";
        }

        public override bool HasSameVersion(TileViewModel that)
        {
            if (that.Type != CompositeTileType)
            {
                return false;
            }

            CompositeTileViewModel thatTile = that as CompositeTileViewModel;
            if (thatTile == null)
            {
                return false;
            }

            if (!Tiles.Count.Equals(thatTile.Tiles.Count))
            {
                return false;
            }

            // 자식 tile의 다른 것이 하나라도 있으면 false
            for (int i=0; i<Tiles.Count; i++)
            {
                if (!Tiles[i].HasSameVersion(thatTile.Tiles[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override List<Tile> GetTiles()
        {
            // Returns each child's Tile in child order, as a new list.
            return Tiles.Select(tvm => tvm.Tile).ToList();
        }

    }
}
