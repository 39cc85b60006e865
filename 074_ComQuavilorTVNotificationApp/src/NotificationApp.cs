/*
 * Sets up the app's top-level UI through a lazily created singleton. Init builds a transparent
 * root layout on the window's default layer, picks feature flags by product type and hooks the
 * pre-exit and touch handlers; the Show methods and button handling then consult those flags.
 * Views are created and tracked through ViewManager, while events and deletions go to
 * NotificationDataController, which OnPreExit also uses to clear data before exit. Init should run
 * before the Show methods, since the Support flags keep their true defaults until then.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using NUIColor = Tizen.NUI.Color;
using Tizen.NUI;
using Tizen.Uix.Tts;
using Tizen.TV.System;
using Tizen.TV.System.Manager;
using Tizen.Bixby;
using System.Collections.Generic;
using Tizen.Applications.NotificationEventListener;
using Com.Quavilor.TV.NotificationApp.Common;
using Com.Quavilor.TV.NotificationApp.Models;
using Com.Quavilor.TV.NotificationApp.Views;
using Tizen.TV.UIFW.UIConfig;
using TextID = NotificationAppTextResources.Resources;
using Tizen.Applications;

namespace Com.Quavilor.TV.NotificationApp
{
    public class NotificationApp
    {
        /// <summary>
        /// Created on first read of Instance and shared afterwards; the getter takes no lock.
        /// </summary>
        private static NotificationApp instance;

        /// <summary>
        /// Captured in Init only for a partial window; SetWindowSize uses them as the full-screen
        /// size and the right-edge anchor.
        /// </summary>
        private int initialResoultionW;
        private int initialResoultionH;
        private readonly EventHandler<RotateManager.RotationChangedEventArgs> rotationChangedCallback;

        #region Default Values
        /// <summary>
        /// Backing fields for the Support properties; each starts true and Init overwrites it by
        /// product type.
        /// </summary>
        private bool supportViewAllButtonDefault = true;

        private bool supportSettingIconDefault = true;

        private bool supportSettingPopupDefault = true;

        private bool supportNotificationSoundDefault = true;
        #endregion

        #region private default constructor
        private NotificationApp()
        {
        }
        #endregion

        public static NotificationApp Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new NotificationApp();
                }

                return instance;
            }
        }

        /// <summary>
        /// True while ViewManager holds a settings popup or a dialog popup; a notification center
        /// or banner alone does not count.
        /// </summary>
        public bool IsPopupOn
        {
            get
            {
                return (ViewManager.Instance.SettingPopup != null) || (ViewManager.Instance.DialogPopup != null);
            }
        }

        public RootLayout RootView { get; private set;  }

        public bool SupportViewAllButton
        {
            get
            {
                return supportViewAllButtonDefault;
            }

            private set
            {
                supportViewAllButtonDefault = value;
            }
        }

        /// <summary>
        /// Playback depends on NotificationSetting.AllowSound; SupportNotificationSound is not
        /// consulted here.
        /// </summary>
        public void PlayNotiSound()
        {
            if (NotificationSetting.AllowSound)
            {
                NotiLogger.Debug("Play Sound");
                Feedback.FeedbackPlay(FeedbackPattern.Notification);
            }
        }
        public bool SupportSettingIcon
        {
            get
            {
                return supportSettingIconDefault;
            }

            private set
            {
                supportSettingIconDefault = value;
            }
        }

        public bool SupportSettingPopup
        {
            get
            {
                return supportSettingPopupDefault;
            }

            private set
            {
                supportSettingPopupDefault = value;
            }
        }

        public bool SupportNotificationSound
        {
            get
            {
                return supportNotificationSoundDefault;
            }

            private set
            {
                supportNotificationSoundDefault = value;
            }
        }

        public bool IsPartialWindow { get; private set; }

        /// <summary>
        /// Initializes the NotificationApp Component.
        /// This should be called once for initializations.
        /// </summary>
        public void Init()
        {
            ComponentEntry.Initialize();
            RootView = new RootLayout(Window.Instance.GetDefaultLayer(), LayoutTypes.Linear | LayoutTypes.Absolute)
            {
                Name = "rootLayout",
                BackgroundColor = NUIColor.Transparent
            };
            // All touch event will trigger the Exit of this app
            RootView.TouchEvent += OnRootViewTouched;
            Window.Instance.GetDefaultLayer().Add(RootView);
           
            // Initialize model-specific settings
            switch (SystemConfig.CurrentProductType)
            {
                // The default label shares this branch, so every product type other than LFD gets
                // these settings; on B2B products the setting icon follows AppsDownloadable,
                // otherwise it is shown.
                case SystemConfig.ProductType.TV:
                default:
                    IsPartialWindow = false;

                    SupportViewAllButton = true;

                    SupportSettingIcon = SystemConfig.IsB2BProduct ? SystemConfig.AppsDownloadable : true;
                    SupportSettingPopup = true;
                    SupportNotificationSound = true;
                    break;

                // LFD turns off the view-all button, setting icon and settings popup, keeps sound,
                // and stops the data provider from managing the notification count.
                case SystemConfig.ProductType.LFD:
                    IsPartialWindow = false;

                    SupportViewAllButton = false;

                    SupportSettingIcon = false;
                    SupportSettingPopup = false;
                    SupportNotificationSound = true;

                    NotificationDataProvider.ManageNotificationCount = false;

                    break;
            }
            if (IsPartialWindow)
            {
                initialResoultionW = Window.Instance.WindowSize.Width;
                initialResoultionH = Window.Instance.WindowSize.Height;
            }
            AppStatus.PreExit += OnPreExit;
            NotiLogger.Info("Enable button touch execute” point ”");
            UIConfig.SupportPointingMode = UIConfig.PointingMode.AOP;
        }

        /// <summary>
        /// Create NotificationCenter
        /// </summary>
        public void ShowNotificationCenter()
        {
            if (SystemConfig.CurrentProductType == SystemConfig.ProductType.LFD)
            {
                return;
            }
            // An existing center is left in place and only focus is re-enabled; otherwise focus
            // acceptance is off while popups close and the new center is added, then turned back
            // on below, so for non-LFD products the window accepts focus on return.
            if (ViewManager.Instance.NotiCenter == null)
            {
                NotiLogger.Info("Window.Instance.SetAcceptFocus(false)");
                Window.Instance.SetAcceptFocus(false);

                NotiLogger.Info("Show NotificationCenter");
                ViewManager.Instance.CloseAllPopup();
                ViewManager.Instance.Add(new NotificationCenter());
            }
            NotiLogger.Info("Window.Instance.SetAcceptFocus(true)");
            Window.Instance.SetAcceptFocus(true);
        }

        public void ShowSettingPopup(string serviceNameToFocusFirst = null)
        {
            if (!SupportSettingPopup)
            {
                return;
            }

            // Any banner is destroyed before the settings popup is shown or refocused.
            ViewManager.Instance.Banner?.Destroy();

            // An existing popup is reused; a null or empty service name leaves its current focus
            // target unchanged.
            if (ViewManager.Instance.SettingPopup != null)
            {
                NotiLogger.Info($"SettingPopup exists");

                if (!string.IsNullOrEmpty(serviceNameToFocusFirst))
                {
                    ViewManager.Instance.SettingPopup.ServiceNameToFocus = serviceNameToFocusFirst;
                }
            }
            else
            {
                var settingPopup = new NotificationSettingPopup()
                {
                    ServiceNameToFocus = serviceNameToFocusFirst,
                };
                // Apply dim
                if (ViewManager.Instance.NotiCenter != null)
                {
                    // With a notification center open, other popups close first and the center is
                    // dimmed behind the new settings popup; without a center the popup is simply
                    // added.
                    ViewManager.Instance.CloseAllPopup();
                    ViewManager.Instance.NotiCenter.ApplyDim();
                }

                ViewManager.Instance.Add(settingPopup);
            }
            if (!Window.Instance.IsFocusAcceptable())
            {
                NotiLogger.Info($"Window.Instance.SetAcceptFocus(true)");
                Window.Instance.SetAcceptFocus(true);
            }
        }


        /// <summary>
        /// For a partial window, full screen uses the recorded initial width, otherwise the width
        /// is UnitToPixel(88); the height is always the initial height.
        /// </summary>
        internal void SetWindowSize(bool fullscreen)
        {
            if (!IsPartialWindow)
            {
                return;
            }

            int width = fullscreen ? initialResoultionW : DisplayMetrics.Instance.UnitToPixel(88);

            int height = initialResoultionH;

            // Returns without touching the window when it already has the target size, which also
            // skips the layout update.
            if ((Window.Instance.WindowSize.Width == width)&& (Window.Instance.WindowSize.Height == height))
            {
                return;
            }
            // The window stays anchored to the right edge: with an initial width of 1920 and a
            // collapsed width of 200 pixels, x is 1920 - 200 = 1720; at full screen x is 0.
            Window.Instance.WindowPositionSize = new Rectangle(initialResoultionW - width, 0, width, height);
            if (instance.RootView != null)
            {
                instance.RootView.UpdateLayout();
            }
            NotiLogger.Info($"WindowSizeChanged : { width} {height}");
        }


        internal void PerformNotificationButtonPressedAction(NotificationInfo notification, int pressedButtonIndex, string location)
        {
            // Accepted indexes run from -1 to ButtonNum inclusive; the index is cast straight to
            // UserEventType, so it is sent as the enum member with that numeric value.
            if (notification == null || pressedButtonIndex < -1 || pressedButtonIndex > notification.ButtonNum)
            {
                return;
            }

            NotiLogger.Info("SendEvent");
            // This call sits outside the try, so an exception from it is not caught by the warning
            // handler below.
            NotificationDataController.Instance.SendEvent(notification, (UserEventType)pressedButtonIndex);

            try
            {
                // A null Details leaves svc_id and account null; btn_sid is COM_SID_OK only for
                // notifications with a default button.
                KPILogger.SendKPILog(KPILogger.CategoryType.BTN_SEL, new Dictionary<string, string>()
                {
                    { "caller", notification.AppID },
                    { "svc_id", notification.Details?.serviceid },
                    { "account", notification.Details?.ssoId },
                    { "title", notification.TitleText },
                    { "msg", notification.DescriptionText },
                    { "msg_sid", string.Empty},
                    { "btn_cnt", notification.ButtonNum.ToString()},
                    { "layout", notification.BannerType.ToString()},
                    { "noti_cnt" , KPILogger.Util.TryGetNotificationCount()},
                    { "et" , KPILogger.Util.GetCurrentTime("yyyy-MM-ddTHH:mm:ssK")},
                    { "du" , KPILogger.Util.GetDurationSec(notification.CreateTime).ToString()},
                    { "btn_txt", notification.GetButtonText(pressedButtonIndex)},
                    { "btn_sid", notification.HasDefaultButton ? "COM_SID_OK" : string.Empty  },
                    { "bg", KPILogger.Util.GetBackgroundSource()},
                    { "sl", location }
                });

                // Notifications with a default button stop after the KPI log; only the others
                // launch the pressed button's AppControl.
                if (notification.HasDefaultButton)
                {
                    return;
                }
                // Send PopupTimeoutReceived(or ButtonClicked) to target application
                AppControl targetAppControl = notification.GetBtnAction(pressedButtonIndex);
                if (targetAppControl != null)
                {
                    NotiLogger.Info("SendEventLaunchRequest");
                    AppControl.SendLaunchRequest(targetAppControl);
                }
            }
            catch (Exception e)
            {
                NotiLogger.Warn($"exception occured while processing ButtonClickedEvent.{e}");
            }
        }

        /// <summary>
        /// Flip devices send a delete event for every notification and then clear all data; other
        /// devices only remove notifications whose auto-remove timeout has passed.
        /// </summary>
        private void OnPreExit()
        {
            // Process delete data
            if (SystemConfig.IsFlip)
            {
                NotificationDataController.Instance.SendDeleteEventToAll();
                NotificationDataController.Instance.DeleteAll();
            }
            else
            {
                NotificationDataController.Instance.DeleteExpiredNotifications();
            }
        }
        
        /// <summary>
        /// All touch events received in the window touch invoked in here.
        /// The App will exit when touched.
        /// </summary>
        private bool OnRootViewTouched(object source, Tizen.NUI.BaseComponents.View.TouchEventArgs e)
        {
            // Only a press of the first touch point is handled and consumed; other states return
            // false, leaving the event unconsumed.
            if (e.Touch.GetState(0) == PointStateType.Down)
            {
                NotiLogger.Info("OnRootViewTouched");
                // The current view, if any, handles the touch as if the Return key were pressed.
                ViewManager.Instance.Current?.OnExitKeyReceived("XF86Return");
                return true;
            }
            return false;
        }
    }

}
