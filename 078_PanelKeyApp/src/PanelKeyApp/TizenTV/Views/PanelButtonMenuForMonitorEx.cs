/*
 * Monitor variant of the panel button menu. It has the same five-tile list, filled in the same
 * fixed order during app-logic initialization.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.Five;

namespace PanelKeyApp.TizenTV.Views
{
    using System.Collections.Generic;
    using Tizen.NUI.BaseComponents;

    public class PanelButtonMenuForMonitorEx : PanelButtonMenuForMonitor
    {
        /// <summary>
        /// Hides the base member, so callers see an empty list until InitializeAppLogic has run.
        /// </summary>
        public new List<ImageTileBottom> ImageTiles => _tiles;

        private readonly List<ImageTileBottom> _tiles = new List<ImageTileBottom>();

        public PanelButtonMenuForMonitorEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, enableDefaultBackground: false)
        {

        }

        /// <summary>
        /// Callers that use indexes depend on this fixed tile order. A component that is not an
        /// ImageTileBottom makes its cast throw.
        /// </summary>
        protected override void InitializeAppLogic()
        {
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_A2E161A2);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_3DB51422);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_B97D9FB8);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_2541449A);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_80ADE712);
        }
    }
}
