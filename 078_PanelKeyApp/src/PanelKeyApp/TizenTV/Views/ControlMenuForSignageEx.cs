/*
 * Places ControlMenuForSignage on the default layer and exposes its bottom image tiles and two
 * hint-text setters.
 */
using System.Collections.Generic;

using Tizen.NUI;
using PanelKeyApp.TizenTV.Utils;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.One;


namespace PanelKeyApp.TizenTV.Views
{
    public class ControlMenuForSignageEx : ControlMenuForSignage
    {
        public List<ImageTileBottom> ImageTiles => _tiles;
        public string Hint1Text { set => _componentC_TextBoxSingleLine_01_71EE2342.Text = value; }
        public string Hint2Text { set => _componentC_TextBoxSingleLine_01_F570DC22.Text = value; }


        private List<ImageTileBottom> _tiles = new List<ImageTileBottom>();

        public ControlMenuForSignageEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.Manual, false)
        {
        }


        /// <summary>
        /// Only two tiles are listed for this menu, so ImageTiles has a count of 2 after this runs.
        /// </summary>
        protected override void InitializeAppLogic()
        {
            // Initializes person action handler here...
            _tiles.Add(_componentC_ImageTileBottom_06_C9EAE359);
            _tiles.Add(_componentC_ImageTileBottom_06_0515B16B);
        }
    }
}
