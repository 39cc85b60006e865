/*
 * Chooses a list's scroll orientation from the component's unit size and keeps the inner list's
 * LinearLayoutManager set to it. UpdateLayout works out the orientation and
 * ResolveLayoutOrientation pushes it to the preset's List only when it differs from the cached
 * value. The base layout then runs.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ListAuto
    /// </summary>
    internal class ListAuto : ListBase
    {
        private int orientation = -1;

        ///<summary>
        /// ListAuto
        ///</summary>
        public ListAuto(string preset = "P_ListAuto_01")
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

            // Equal width and height count as horizontal; only height greater than width, such as
            // 2 wide by 3 tall, gives vertical.
            if (UnitSizeHeight > UnitSizeWidth) orientation = LinearLayoutManager.VERTICAL;

            ResolveLayoutOrientation(orientation);

            base.UpdateLayout();
            ExpandClippingArea(false);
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
                // A LinearLayoutManager already on the List is reused; otherwise a new one
                // replaces whatever manager was there.
                LinearLayoutManager linearManager = listBasePreset.List.GetLayoutManager() as LinearLayoutManager;
                if (linearManager != null)
                {
                    linearManager.SetOrientation(orientation);
                }
                else
                {
                    listBasePreset.List.SetLayoutManager(new LinearLayoutManager(orientation));
                }

                UpdateOrientation(orientation);
            }
        }
    }
}
