/*
 * Keeps the app's window-visibility flags in static state. OnAppHide hides and lowers the window,
 * sets IconifyFlag and IsHideSelf, stores the pad as hidden and sends a KPI removal event.
 * OnAppShow activates and shows the window again only when a hide has set IconifyFlag and
 * launch_mode is not "init". In every case, OnAppShow then clears IsHideSelf.
 */
using Tizen.NUI;
using Tizen.TV.System;
using ResourceDef = Tizen.Tv.App.CoBA.VRView.NUI.ResourceDef;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class AppStates
    {
        public enum APPSTATE
        {
            NONE,
            INIT,
            FIRST_LAUNCH,
            NORMAL,
            SWITCH_VIEW
        };

        public static bool IsHideSelf { get; set; }
        public static bool IconifyFlag { get; set; }
        public static APPSTATE AppState { get; set; }

        public static void OnAppShow()
        {
            CommLogger.Error($"{IconifyFlag}");

            if (IconifyFlag
                && EntryParameters.launch_mode != "init")
            {
                CommLogger.Error("OnAppShow");
                Window.Instance.Activate();
                Window.Instance.Show();
            }
            IsHideSelf = false;
        }

        public static void OnAppHide(NUIApp App)
        {
            CommLogger.Error($"{IconifyFlag}");

            IconifyFlag = true;
            IsHideSelf = true;
            Window.Instance.Hide();
            Window.Instance.Lower();

            PreferenceLoc.Set("pad.show.state", false);
            EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.REMOVE, "");
        }
    }
}
