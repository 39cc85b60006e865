/*
 * Shows the notification settings popup: OnCreate places a SettingPopup in a centered column
 * layout and fills its content later. While the static isFirstCreation flag is set, a 500 ms timer
 * does the filling; after that it happens on the next NUI idle callback. The fill step loads the
 * sound, select-all and per-service settings and the service list into the popup, then focuses it.
 * User changes come back through ServiceOptionChange and ConfigChange and are written to
 * Common.NotificationSetting, each with a KPI record. Closing goes through Destroy with a close
 * type, which OnDestroy logs as PG003 before releasing the popup and layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using Com.Quavilor.TV.NotificationApp.UI;
using Com.Quavilor.TV.NotificationApp.Models;

namespace Com.Quavilor.TV.NotificationApp.Views
{
    /// <summary>
    /// <para>This class shows a setting popup.</para>
    /// </summary>
    /// <description>
    /// Although this NotiCenterSetting(PG014) supports region view, this does not support rendering of other boundaries
    /// of the screen because this is not a growing region.
    /// </description>
    class NotificationSettingPopup : NotificationView
    {
        private SettingPopup popup;
        private Layout centerLayout;
        private string serviceNameToFocus = null;
        /// <summary>
        /// Shared by all instances and cleared only when the lazy timer ticks, so a popup destroyed
        /// before that tick leaves the next one on the timer path as well.
        /// </summary>
        private static bool isFirstCreation = true;
        /// <summary>
        /// One-shot first-draw timer; disposed on its tick or in OnDestroy, whichever comes first.
        /// </summary>
        private Timer lazyLoadTimer;
        /// <summary>
        /// Holds the idle delegate until it has run; LazyDrawPopupContent sets it back to null.
        /// </summary>
        private LazyDrawEvent lazyDrawer = null;

        private delegate void LazyDrawEvent();

        /// <summary>
        /// Before the popup exists, setting this only stores the name, and OnFocusGained applies it
        /// later.
        /// </summary>
        public string ServiceNameToFocus
        {
            get => serviceNameToFocus;
            set
            {
                serviceNameToFocus = value;
                popup?.SetFocusTo(value);
            }
        }

        public NotificationSettingPopup()
            : base("NotiCenterSetting", 60000)
        {
        }

        public override View GetUIView()
        {
            return popup;
        }

        /// <summary>
        /// Notification events do not affect the settings popup.
        /// </summary>
        public override void OnNotificationAdded(NotificationInfo info)
        {
        }

        public override void OnNotificationUpdated(NotificationInfo info)
        {
        }

        public override void OnNotificationDeleted(int uniqueID)
        {
        }

        public override void OnTimeOut()
        {
            Destroy(KPILogger.CloseType.Timeout);
        }

        /// <summary>
        /// The base handler runs first. Exit and Back map to Exit and Return; any other key closes
        /// with Etc.
        /// </summary>
        public override void OnExitKeyReceived(string key)
        {
            base.OnExitKeyReceived(key);

            KPILogger.CloseType closeType = KPILogger.CloseType.Etc;
            switch (key)
            {
                case "XF86Exit":
                    closeType = KPILogger.CloseType.Exit;
                    break;
                case "XF86Back":
                    closeType = KPILogger.CloseType.Return;
                    break;
            }
            Destroy(closeType);
        }

        /// <summary>
        /// Button1 is wired both for a raw Return key press and for its Execute event, and both
        /// close with ClickButton. Focus is cleared on both paths while the popup is still empty.
        /// </summary>
        protected override void OnCreate()
        {
            AppStatus.CurrentStatus = AppStatus.StatusValue.Setting;

            centerLayout = new Layout(LayoutTypes.ColumnFixedAscending) { Name = "centerLayout" };
            centerLayout.LayoutParam.Align = Aligns.AlignCenter;

            popup = new SettingPopup();
            popup.ServiceOptionChange += OnServiceCheckBoxClicked;
            popup.ConfigChange += OnPopupItemChanged;
            popup.GetElement("Button1").KeyEvent += OnButtonKeyPressed;

            if (popup.GetElement("Button1") is ButtonBasicText backButton)
            {
                backButton.Execute += OnButtonKeyExecute;
            }
            centerLayout.Add(popup);
            if (isFirstCreation)
            {
                // showing the popup may be delayed a bit to get response from DALicensor
                FocusManager.Instance.ClearFocus();

                lazyLoadTimer = new Timer(500);
                lazyLoadTimer.Tick += OnLazyDrawTimerTick;
                lazyLoadTimer.Start();
            }
            else
            {
                FocusManager.Instance.ClearFocus();

                // When the current application is not an NUIApplication, no idle callback is
                // queued and this path draws no content.
                if (Tizen.Applications.Application.Current is NUIApplication nuiApplication)
                {
                    lazyDrawer = new LazyDrawEvent(LazyDrawPopupContent);
                    nuiApplication.AddIdle(lazyDrawer);
                }
            }

            NotificationApp.Instance.RootView.Add(centerLayout);
            NotificationApp.Instance.RootView.UpdateLayout();
        }

        /// <summary>
        /// Draws the content from the idle queue, then drops the stored delegate.
        /// </summary>
        private void LazyDrawPopupContent()
        {
            DrawPopupContent();
            lazyDrawer = null;
        }

        /// <summary>
        /// The KPI record is sent while the popup still exists, because SendKpiPG003 reads its
        /// loaded service list and returns early on null. Status goes back to None only if no
        /// notification center is open.
        /// </summary>
        protected override void OnDestroy(object hint)
        {
            KPILogger.CloseType closeType = KPILogger.CloseType.Etc;

            if (hint is KPILogger.CloseType)
            {
                closeType = (KPILogger.CloseType)hint;
            }
            else
            {
                NotiLogger.Error("unknown hint");
            }

            SendKpiPG003(closeType);

            // if there is no notification center now
            if (ViewManager.Instance.NotiCenter == null)
            {
                AppStatus.CurrentStatus = AppStatus.StatusValue.None;
            }

            // A pending first-draw timer is stopped so it cannot draw into the released popup.
            if (lazyLoadTimer != null)
            {
                lazyLoadTimer.Stop();
                lazyLoadTimer.Dispose();
                lazyLoadTimer = null;
            }

            if (popup != null)
            {
                // Button1 handlers are detached before disposal, matching the two added in
                // OnCreate.
                popup.GetElement("Button1").KeyEvent -= OnButtonKeyPressed;
                if (popup.GetElement("Button1") is ButtonBasicText backButton)
                {
                    backButton.Execute -= OnButtonKeyExecute;
                }
                popup.UnparentAndDispose();
                popup = null;

                AppStatus.TryExitAfter(2);
            }
            else
            {
                AppStatus.TryExitAfter(2);
            }

            centerLayout?.UnparentAndDispose();
            centerLayout = null;
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// Pausing closes the popup with Etc as the close type.
        /// </summary>
        protected override void OnPause()
        {
            NotiLogger.Info("Hidden by OnPause");

            Destroy(KPILogger.CloseType.Etc);
            base.OnPause();
        }

        // This will trigger just after base class's OnFocusGained() and before the dim is removed from the view
        protected override void OnFocusGained()
        {
            popup.SetFocusTo(serviceNameToFocus);
            AppStatus.CurrentStatus = AppStatus.StatusValue.Setting;
        }

        /// <summary>
        /// Clears the static flag so later popups use the idle path, draws the content and disposes
        /// the timer; returning false also stops the NUI timer.
        /// </summary>
        private bool OnLazyDrawTimerTick(object source, Timer.TickEventArgs e)
        {
            isFirstCreation = false; // reset
            DrawPopupContent();

            lazyLoadTimer.Stop();
            lazyLoadTimer.Dispose();
            lazyLoadTimer = null;

            return false;
        }

        /// <summary>
        /// The sound tile is created before AllowSound is set. Services are added before
        /// AddToCustomAfterAddingContent and UpdateLayout, and focus is set last, once the content
        /// exists.
        /// </summary>
        private void DrawPopupContent()
        {
            popup.CreateAllowSoundTile();
            popup.AllowSound = Common.NotificationSetting.AllowSound;
            popup.SelectAllNotifications = Common.NotificationSetting.AllowAllNotifications;

            popup.AddServices(ServiceManager.GetServicesList());
            popup.AddToCustomAfterAddingContent();
            popup.UpdateLayout();
            SetFocus();
        }

        /// <summary>
        /// Only the key-down of Return is handled and consumed by returning true; key-up and other
        /// keys pass on.
        /// </summary>
        private bool OnButtonKeyPressed(object source, View.KeyEventArgs e)
        {
            if(e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "Return")
            {
                Destroy(KPILogger.CloseType.ClickButton);
                return true;
            }

            return false;
        }

        private void OnButtonKeyExecute(object sender, Component.ExecuteEventArgs e)
        {
            Destroy(KPILogger.CloseType.ClickButton);
        }

        /// <summary>
        /// Every change is stored, but the notice popup, select-all check and KPI record follow
        /// only user changes. When a service with service_show_popup is turned off, the notice is
        /// shown. When one is turned on while select-all is off, all loaded services are checked:
        /// for example, with A on, B off and C on, turning B on leaves none off, so select-all is
        /// set both in the popup and in the setting.
        /// </summary>
        private void OnServiceCheckBoxClicked(object sender, SettingPopup.ServiceOptionChangedEventArgs e)
        {
            Common.NotificationSetting.UpdateServiceInfo(e.Service.service_id, e.Service.service_onoff_option);

            if (e.IsChangedByUser)
            {
                if (e.Service.service_show_popup &&
                    !e.Service.service_onoff_option)
                {
                    ShowAdditionalServicePopup(e.Service.service_popup_name);
                }

                // Although a service information has already been updated, it should be maintained because popup will be dismissed if this allowAll option is turned on
                if (e.Service.service_onoff_option && !popup.SelectAllNotifications)
                {
                    bool allEnabled = true;
                    foreach (var service in popup.GetLoadedServiceList())
                    {
                        if (!service.service_onoff_option)
                        {
                            allEnabled = false;
                            break;
                        }
                    }
                    if (allEnabled)
                    {
                        Common.NotificationSetting.AllowAllNotifications = popup.SelectAllNotifications = true;
                    }
                }

                KPILogger.SendKPILog(KPILogger.CategoryType.ON_OFF_SETTING, new Dictionary<string, string>(){
                    { "svc_id", e.Service.service_id},
                    { "on_off", e.Service.service_onoff_option?"On":"Off"},
                    { "du", KPILogger.Util.GetDurationSec(creationTime).ToString()},
                    { "bg", KPILogger.Util.GetBackgroundSource() }
                });
            }
        }

        /// <summary>
        /// A null or empty name is logged and nothing is shown. Otherwise the name is formatted
        /// into the message, and the popup gets one OK button with no action.
        /// </summary>
        private void ShowAdditionalServicePopup(string popupName)
        {
            if (string.IsNullOrEmpty(popupName))
            {
                NotiLogger.Error("service_popup_name was not defined");
                return;
            }

            var infoPopup = new PopupViewModel() {
                Title = NotificationAppTextResources.Resources.COM_SID_INFORMATION_KR_AENNAE,
                Message = System.String.Format(NotificationAppTextResources.Resources.COM_SID_MIX_WANT_TO_DELETE_APP_MOBILE, popupName)
            };
            infoPopup.AddButton(NotificationAppTextResources.Resources.COM_SID_OK, null);

            ViewManager.Instance.Add(new InfomationPopup(infoPopup));
        }

        /// <summary>
        /// Item types other than these two are ignored.
        /// </summary>
        private void OnPopupItemChanged(object sender, SettingPopup.PopupEventArgs e)
        {
            switch (e.Type)
            {
                case SettingPopup.PopupEventArgs.PopupItem.AllowSoundButton:
                    OnAllowSoundButtonClicked(e.Option);
                    break;
                case SettingPopup.PopupEventArgs.PopupItem.SelectAllCheckBox:
                    OnSelectAllButtonClicked(e.Option);
                    break;
            }
        }

        private void OnAllowSoundButtonClicked(bool isEnabled)
        {
            Common.NotificationSetting.AllowSound = isEnabled;

            KPILogger.SendKPILog(KPILogger.CategoryType.ALLOW_SOUND, CreateOnOffKPIData(isEnabled));
        }

        private void OnSelectAllButtonClicked(bool isCheckBoxChecked)
        {
            Common.NotificationSetting.AllowAllNotifications = isCheckBoxChecked;

            KPILogger.SendKPILog(KPILogger.CategoryType.SELECT_ALL, CreateOnOffKPIData(isCheckBoxChecked));
        }

        /// <summary>
        /// Fields shared by the ALLOW_SOUND and SELECT_ALL records: On or Off, seconds since
        /// creation, and background source.
        /// </summary>
        private Dictionary<string, string> CreateOnOffKPIData(bool isOn)
        {
            var infoDic = new Dictionary<string, string>() {
                { "on_off", isOn?"On":"Off"},
                { "du", KPILogger.Util.GetDurationSec(creationTime).ToString()},
                { "bg", KPILogger.Util.GetBackgroundSource() }
            };
            return infoDic;
        }

        /// <summary>
        /// Without a popup no record is sent. Errors while building or sending are logged and
        /// swallowed, so OnDestroy still releases everything.
        /// </summary>
        private void SendKpiPG003(KPILogger.CloseType closeType)
        {
            if (popup == null)
            {
                NotiLogger.Error("popup is null");
                return;
            }

            try
            {
                var loadedServices = popup.GetLoadedServiceList();
                Dictionary<string, string> kpiData = new Dictionary<string, string>
                {
                    { "svc_cnt", loadedServices.Count.ToString() },
                    { "svc_list", KPILogger.Util.GetDelimitedStringFromList(loadedServices) },
                    { "du", KPILogger.Util.GetDurationSec(creationTime).ToString() },
                    { "ct", closeType.ToString()},
                    { "bg", KPILogger.Util.GetBackgroundSource() }
                };
                KPILogger.SendKPILog(KPILogger.CategoryType.NOTI_SETTING, kpiData);
            }
            catch (System.Exception ex)
            {
                NotiLogger.Error("Failed to send data. Skipped");
                NotiLogger.Error(ex.Message);
            }
        }
    }
}
