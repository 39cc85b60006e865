/*
 * Panel button menu on the default layer as an overlap layout. It exposes its five image tiles as
 * a list, which is filled from the base view's components when app logic initializes.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.Five;

namespace PanelKeyApp.TizenTV.Views
{
    using System.Collections.Generic;
    using Tizen.NUI.BaseComponents;

    public class PanelButtonMenuEx : PanelButtonMenu
    {
        /// <summary>
        /// Hides the base ImageTiles member. This list stays empty until InitializeAppLogic has
        /// run.
        /// </summary>
        public new List<ImageTileBottom> ImageTiles => _tiles;

        private readonly List<ImageTileBottom> _tiles = new List<ImageTileBottom>();

        public PanelButtonMenuEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, enableDefaultBackground: false)
        {

        }

        /// <summary>
        /// Adds the tiles in a fixed order, so indexes 0 to 4 always refer to the same components.
        /// Each cast throws if that component is not an ImageTileBottom.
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
