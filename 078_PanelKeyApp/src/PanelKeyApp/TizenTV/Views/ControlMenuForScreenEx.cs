/*
 * Places ControlMenuForScreen on the default layer and exposes its six bottom image tiles as a
 * list, along with two hint-text setters. Touches on one image box drive a timer supplied by the
 * caller: a press stops it and any other touch state starts it again.
 */
using System.Collections.Generic;

using Tizen.NUI;
using PanelKeyApp.TizenTV.Utils;
using PanelKeyApp.Core.Infrastructures;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.One;

namespace PanelKeyApp.TizenTV.Views
{
    public class ControlMenuForScreenEx : ControlMenuForScreen
    {
        public List<ImageTileBottom> ImageTiles => _tiles;
        public string Hint1Text { set => _componentC_TextBoxSingleLine_01_3BF6676F.Text = value; }
        public string Hint2Text { set => _componentC_TextBoxSingleLine_01_E7ED61C4.Text = value; }

        private readonly List<ImageTileBottom> _tiles = new List<ImageTileBottom>();

        ILogger _logger;
        ITimer _durationTimer;

        public ControlMenuForScreenEx(ILogger logger, ITimer durationTimer) : base(Window.Instance.GetDefaultLayer(), LayoutTypes.Manual, false)
        {
            _logger = logger;
            _durationTimer = durationTimer;
        }

        /// <summary>
        /// The tiles are appended in a fixed order and ImageTiles returns this same list, so a
        /// second call would add the six tiles twice.
        /// </summary>
        protected override void InitializeAppLogic()
        {
            // Initializes person action handler here...
            _tiles.Add(_componentC_ImageTileBottom_06_F0D3E74E);
            _tiles.Add(_componentC_ImageTileBottom_06_CD9B4814);
            _tiles.Add(_componentC_ImageTileBottom_06_AFC7BFD9);
            _tiles.Add(_componentC_ImageTileBottom_06_1C29F7A0);
            _tiles.Add(_componentC_ImageTileBottom_06_C0BA7D0C);
            _tiles.Add(_componentC_ImageTileBottom_06_3A0D1E08);

            // The lambda reads _logger and _durationTimer when a touch occurs, not when it is
            // subscribed. Returning true marks every touch as consumed.
            _componentsC_ImageBox_01_0B481CD8.TouchEvent += (s, e) =>
            {
                // Only the first touch point is checked. Up, Motion and every other non-Down state
                // restart the timer, so a drag restarts it on each event.
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    _logger.Info("Touch on Panel Key OSD");
                    // Pause timer when human action start
                    _durationTimer.Stop();
                }
                else
                {
                    _logger.Info("Restart timer");
                    _durationTimer.Start();
                }

                    return true;
            };
        }
    }
}
