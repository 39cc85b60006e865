/*
 * Binds TileViewModel items to TileView items, timing each bind, deriving the view type from the
 * model and giving every item the same unit size.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    public abstract class FluxTileViewBridge : FluxBindBridge<TileViewModel, TileView>
    {
        protected TileViewAttribute tileViewAttribute = null;

        public FluxTileViewBridge(IReadOnlyList<IReadOnlyList<TileViewModel>> objects, IReadOnlyList<TileViewModel> groups = null) : base(objects, groups) { }

        protected override void BindData(TileView view, TileViewModel data)
        {
            // The timing label includes the tile ID when the model has a tile.
            using (CheckTime ct = new CheckTime("CT:BindData " + data.Tile?.ID))
            {
                if (view != null)
                {
                    // The view is made focusable before binding so that the focus handlers wired
                    // in OnCreateItemView can fire.
                    view.Focusable = true;
                    view.BindData(data);
                }
                else
                {
                    throw new Exception("Trying to update tile data in null view");
                }
            }
        }

        protected sealed override string GetItemType(TileViewModel data)
        {
            // A null model or a null Type both map to "Undefined".
            return data?.Type ?? "Undefined";
        }

        override public UnitSize GetItemSize(int groupIndex, int itemIndex, string state)
        {
            // Every item gets a size of 50 by 36 units, whatever its group, index or state.
            return new UnitSize(50, 36);
        }

        public override void DisposeItem(TileView view)
        {
            FSLogger.ErrorC("[Dispose] view : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, view.Name);
            view.DisposeItem();
        }
    }
}
