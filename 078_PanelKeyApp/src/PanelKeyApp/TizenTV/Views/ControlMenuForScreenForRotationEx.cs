/*
 * Places ControlMenuForScreenForRotation on the default layer and exposes its bottom image tiles
 * and two hint-text setters.
 */
using System.Collections.Generic;

using Tizen.NUI;
using PanelKeyApp.TizenTV.Utils;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.One;


namespace PanelKeyApp.TizenTV.Views
{
    public class ControlMenuForScreenForRotationEx : ControlMenuForScreenForRotation
    {
        public List<ImageTileBottom> ImageTiles => _tiles;
        public string Hint1Text { set => _componentC_TextBoxSingleLine_01_C1C8E01A.Text = value; }
        public string Hint2Text { set => _componentC_TextBoxSingleLine_01_A8BA1057.Text = value; }
        
        private List<ImageTileBottom> _tiles = new List<ImageTileBottom>();

        public ControlMenuForScreenForRotationEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.Manual, false)
        {
        }

        /// <summary>
        /// Seven tiles are added here, one more than in ControlMenuForScreenEx, and ImageTiles
        /// holds them in this order. A repeated call would duplicate them.
        /// </summary>
        protected override void InitializeAppLogic()
        {
            // Initializes person action handler here...
            _tiles.Add(_componentC_ImageTileBottom_06_ACD32CF8);
            _tiles.Add(_componentC_ImageTileBottom_06_CCA53A0B);
            _tiles.Add(_componentC_ImageTileBottom_06_602A36F9);
            _tiles.Add(_componentC_ImageTileBottom_06_BC0E7F9A);
            _tiles.Add(_componentC_ImageTileBottom_06_EE6B918C);
            _tiles.Add(_componentC_ImageTileBottom_06_E5C7D590);
            _tiles.Add(_componentC_ImageTileBottom_06_01F813AC);
        }
    }
}
