/*
 * Chooses a grid's scroll orientation from the component's unit size and keeps the inner list's
 * GridLayoutManager set to it. UpdateLayout works out the orientation and ResolveLayoutOrientation
 * applies it to the preset's List only when it changed. The base layout and clipping updates run
 * afterwards, and the cached orientation field is the state the two methods share.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// GridAuto
    /// </summary>
    internal class GridAuto : ListBase
    {
        /// <summary>
        /// Holds the last orientation applied; -1 matches neither layout constant, so the first
        /// UpdateLayout always applies one.
        /// </summary>
        private int orientation = -1;

        ///<summary>
        /// GridAuto
        ///</summary>
        public GridAuto(string preset = "P_GridAuto_01")
            : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Apply the preset layout to List.
        /// </summary>
        public override void UpdateLayout()
        {
            int orientation = LinearLayoutManager.HORIZONTAL;

            // Only a strictly taller unit goes vertical: width 11 and height 1 stays horizontal,
            // and a square unit also stays horizontal.
            if (UnitSizeHeight > UnitSizeWidth) orientation = LinearLayoutManager.VERTICAL;

            ResolveLayoutOrientation(orientation);

            base.UpdateLayout();
            ExpandClippingArea(false);
        }

        ///<summary>
        /// Gets the current Span count.
        ///</summary>
        public int SpanCount
        {
            // Returns 0 when there is no List or when its manager is not a GridLayoutManager.
            get => listBasePreset.List?.GetLayoutManager() is GridLayoutManager gridLayoutManager ? gridLayoutManager.SpanCount : 0;
        }

        private void Initialize()
        {
            ClippingMode = Tizen.NUI.ClippingModeType.Disabled;
        }

        void ResolveLayoutOrientation(int orientation)
        {
            if (orientation == this.orientation)
                return;

            this.orientation = orientation;

            if (listBasePreset.List != null)
            {
                // An existing grid manager is reused and only turned; a missing or different
                // manager is replaced by a new GridLayoutManager.
                GridLayoutManager gridLayoutManager = listBasePreset.List.GetLayoutManager() as GridLayoutManager;
                if (gridLayoutManager != null)
                {
                    gridLayoutManager.SetOrientation(orientation);
                }
                else
                {
                    listBasePreset.List.SetLayoutManager(new GridLayoutManager(orientation: orientation));
                }

                UpdateOrientation(orientation);
            }
        }
    }
}
