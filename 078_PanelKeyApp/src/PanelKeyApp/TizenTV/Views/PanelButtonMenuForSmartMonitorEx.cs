/*
 * Smart-monitor panel button menu that collects its five tiles, takes a write-only hint text and
 * links touches on the menu to a duration timer. A touch press stops the timer and any other touch
 * state starts it again, so the countdown pauses while the user holds the menu. ShowHintArea and
 * HideHintArea show and hide the hint frame, and showing also attaches the same touch handling to
 * that frame.
 */
using PanelKeyApp.Core.Infrastructures;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.Five;

namespace PanelKeyApp.TizenTV.Views
{
    using System.Collections.Generic;

    public class PanelButtonMenuForSmartMonitorEx : PanelButtonMenuForSmartMonitor
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Passed in by the caller; this view only stops and starts it and never creates or
        /// disposes it.
        /// </summary>
        private readonly ITimer _durationTimer;

        public new List<ImageTileBottom> ImageTiles => _tiles;

        public string HintText { set => _componentsTextBoxC_TextBoxSingleLine_01_899F2CB7.Text = value; }

        private readonly List<ImageTileBottom> _tiles = new List<ImageTileBottom>();

        public PanelButtonMenuForSmartMonitorEx(ILogger logger, ITimer durationTimer) : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, enableDefaultBackground: false)
        {
            _logger = logger;
            _durationTimer = durationTimer;
        }

        protected override void InitializeAppLogic()
        {
            // Tiles are added in the same fixed order as in the other menu wrappers, so
            // index-based callers behave the same across variants.
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_A2E161A2);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_3DB51422);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_B97D9FB8);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_2541449A);
            _tiles.Add((ImageTileBottom)_componentC_ImageTileBottom_06_80ADE712);

            // Only point 0 is checked, and returning true marks the touch as handled.
            _componentsC_ImageBox_01_09018DBB.TouchEvent += (s, e) =>
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    _logger.Info("Touch on Panel Key OSD");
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

        public void ShowHintArea()
        {
            _layouts1L_Frame_E1319375.Show();

            // Gives the hint frame the same handling as the image box: a press stops the timer and
            // any other state restarts it.
            _layouts1L_Frame_E1319375.TouchEvent += (s, e) =>
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    _logger.Info("Touch on Panel Key OSD");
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

        public void HideHintArea()
        {
            _layouts1L_Frame_E1319375.Hide();
        }
    }
}
