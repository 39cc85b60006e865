/*
 * Displays a count in a small round badge and marks increases with an updated state. Setting Count
 * refreshes the text and raises CountChanged. On an increase it swaps to the updated plate and
 * restarts a 3000 ms timer. When the timer fires, OnDefault restores the normal plate and stops
 * the timer. Both plates and the centered text share a 7 by 7 unit absolute frame.
 */
using System;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    class CountBadge : Tizen.TV.FLUX.Component.Component
    {
        private Layout frameLayout;
        private UIPlate normalBadge;

        private UIPlate updatedBadge;
        private Layout textBoxLayout;
        private TextBox countText;

        public event EventHandler CountChanged;

        public CountBadge()
        {
            // The timer is hooked up and stopped first, so it stays idle until the first increase.
            stateHoldTimer.Tick += OnStateHolderTimeOut;
            stateHoldTimer.Stop();

            frameLayout = new Layout(LayoutTypes.LAYOUT_ABSOLUTE);
            frameLayout.UnitSize = new UnitSize(7, 7);
            frameLayout.LayoutParam.ItemGap = 0;
            Add(frameLayout);

            normalBadge = new UIPlate();
            normalBadge.ThemeBackgroundPlaneColorPreset = "CP_Plane220";
            normalBadge.PlateType = "Round";
            frameLayout.Add(normalBadge);

            updatedBadge = new UIPlate();
            updatedBadge.ThemeBackgroundPlaneColorPreset = "CP_Plane220";
            updatedBadge.PlateType = "Round";
            frameLayout.Add(updatedBadge);

            // The badge starts in the normal state; only OnUpdated shows the updated plate.
            updatedBadge.Hide();

            countText = new TextBox("C_TextBoxSingleLine_01");
            countText.Name = "c";
            countText.PointSize = Constant.T28;
            countText.UnitSize = new UnitSize(7, 7);
            countText.ThemeTextColorPreset = "CP_Info1100";
            countText.TextWeight = "QuavilorOneUI_600";
            countText.VerticalAlign = VerticalAlignment.Center;
            countText.HorizontalAlign = HorizontalAlignment.Center;
            // A single space gives the text box non-empty text before the first Count assignment.
            countText.Text = " ";

            textBoxLayout = new Layout(LayoutTypes.LAYOUT_INDICATIVE);
            textBoxLayout.LayoutParam.ItemGap = 0;
            textBoxLayout.LayoutParam.Align = Aligns.MID_CENTER;
            frameLayout.Add(textBoxLayout);

            textBoxLayout.Add(countText);
        }

        private int count = 0;
        public int Count
        {
            get
            {
                return count;
            }

            set
            {
                // The new value is compared with the old one before it is overwritten: going from
                // 2 to 3 triggers the updated state, while 3 to 1 or 3 to 3 only refreshes the
                // text.
                bool show = (value > count);
                count = value;
                countText.Text = value.ToString();

                if (show)
                {
                    OnUpdated();
                }

                // Raised on every assignment, including unchanged values, with null event args.
                CountChanged?.Invoke(this, null);
                UpdateLayout();
            }
        }

        private bool isUpdatedState = false;
        /// <summary>
        /// The field initializer can use INTERVAL even though it is declared later, because it is a
        /// constant.
        /// </summary>
        private Timer stateHoldTimer = new Timer(INTERVAL);
        private const int INTERVAL = 3000;

        protected override void Dispose(DisposeTypes type)
        {
            if (stateHoldTimer != null)
            {
                stateHoldTimer?.Stop();
                stateHoldTimer?.Dispose();
                stateHoldTimer = null;
            }
            base.Dispose(type);
        }

        private void OnUpdated()
        {
            if (!isUpdatedState)
            {
                normalBadge.Hide();
                updatedBadge.Show();
            }
            if (stateHoldTimer != null)
            {
                // Stop then Start restarts the full 3000 ms hold, so a burst of increases keeps
                // the updated state until 3 s after the last one.
                stateHoldTimer.Stop();
                stateHoldTimer.Start();
            }
        }

        private void OnDefault()
        {
            isUpdatedState = false;
            stateHoldTimer?.Stop();

            normalBadge.Show();
            updatedBadge.Hide();
        }

        private bool OnStateHolderTimeOut(object source, Timer.TickEventArgs e)
        {
            OnDefault();
            // Returning false ends the timer after this tick instead of repeating.
            return false;
        }

        public void ShowWithAni()
        {
            NotiLogger.Info("Show");
            Show();
        }

        public void HideWithAni()
        {
            NotiLogger.Info("Hide");
            Hide();
        }

        public override void UpdateLayout()
        {
            // The inner text layout is updated first, then the frame, then the component, so each
            // level measures children that are already laid out.
            textBoxLayout.UpdateLayout();
            frameLayout.UpdateLayout();
            base.UpdateLayout();
        }
    }
}
