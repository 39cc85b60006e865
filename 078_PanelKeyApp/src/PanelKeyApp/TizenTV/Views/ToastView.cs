/*
 * Centered linear-layout root that owns one popup toast and the timer that hides it. ShowToast
 * sets the text, shows the toast and starts a new timer. When that timer ticks, HideToast runs,
 * which destroys the timer and hides the toast. At most one timer exists, because showing, hiding
 * and disposing each stop and release the current timer first.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;

namespace PanelKeyApp.TizenTV.Views
{
    using Tizen.NUI.BaseComponents;

    public class ToastView : RootLayout
    {
        private PopupToast _popupToast;
        private Timer _popupToastTimer;

        public ToastView(Layer layer) : base(layer, LayoutTypes.FluxLinearLayout)
        {
            Name = "popupLayout";

            ((LayoutItemParam)LayoutParam).ExpandWidthToUIArea = true;
            ((FluxLayoutParam)LayoutParam).Align = Aligns.Center;

            // Created hidden, so nothing appears until ShowToast is called.
            _popupToast = new PopupToast("P_PopupToast_03");
            Add(_popupToast);
            _popupToast.Hide();
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
                return;

            StopAndDestroyPopupToastTimer();

            base.Dispose(type);
        }

        public void ShowToast(string text, uint durationInSeconds)
        {
            // Dropping the old timer first means a new message restarts the countdown instead of
            // inheriting the previous toast's remaining time.
            StopAndDestroyPopupToastTimer();

            _popupToast.MessageText = text;
            _popupToast.Show();

            UpdateLayout();
            CreateAndStartPopupToastTimer(durationInSeconds);
        }

        public void HideToast()
        {
            StopAndDestroyPopupToastTimer();

            _popupToast.Hide();
        }

        private void CreateAndStartPopupToastTimer(uint durationInSeconds)
        {
            if (_popupToastTimer == null)
            {
                // The Timer takes milliseconds, so a duration of 3 seconds becomes 3000.
                _popupToastTimer = new Timer(1000 * durationInSeconds);
                _popupToastTimer.Tick += _popupToastTimer_Tick;
                _popupToastTimer.Start();
            }
        }

        /// <summary>
        /// Detaches the tick handler, disposes the timer and clears the field, so the next show
        /// creates a new one.
        /// </summary>
        private void StopAndDestroyPopupToastTimer()
        {
            if (_popupToastTimer != null)
            {
                _popupToastTimer.Stop();
                _popupToastTimer.Tick -= _popupToastTimer_Tick;
                _popupToastTimer.Dispose();
                _popupToastTimer = null;
            }
        }

        private bool _popupToastTimer_Tick(object source, Timer.TickEventArgs e)
        {
            // HideToast stops and destroys this same timer from inside its own tick.
            HideToast();
            return true;
        }
    }
}
