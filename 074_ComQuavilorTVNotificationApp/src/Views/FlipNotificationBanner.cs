/*
 * Shows one notification at a time as a bottom popup inside a full-window layout added to the
 * app's root view. Add, update, timeout, exit-key and button events all lead to
 * DestroyOrHideBanner. That method records the follow-up action and close type and sends close
 * logging. For a replacement it then hides the popup at once; otherwise it starts a focus timer,
 * which starts a hide timer and plays the disappear animation, and the hide timer then calls
 * Destroy. CreateBannerView builds the popup from the current info, wires its button events and
 * sets the follow-up action back to Close. The lifecycle overrides set AppStatus.CurrentStatus and
 * dispose the popup, the layout and the timers.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Com.Quavilor.TV.NotificationApp.Models;
using Tizen.Applications.NotificationEventListener;

namespace Com.Quavilor.TV.NotificationApp.Views
{
    /// <summary>
    /// A class representing Notification Banner
    /// </summary>
    internal class FlipNotificationBanner : NotificationBanner
    {
        /// <summary>
        /// Public so callers can reach the live popup; it is null before OnCreate, after OnPause,
        /// after OnDestroy and between replacing one popup and building the next.
        /// </summary>
        public PopupBottom notificationPopup = null; //!< Notification popup object

        /// <summary>
        /// Created once per banner instance: OnCreate adds it to the root view, CreateBannerView
        /// adds each popup to it, and OnDestroy disposes it.
        /// </summary>
        private readonly Layout fullsizeLayout = new Layout(LayoutTypes.None); //! Full size layout that contains notification popup
        /// <summary>
        /// Created lazily on the first non-replacement close and reused after that;
        /// CreateBannerView stops it so an older close sequence cannot act on a newly built popup.
        /// </summary>
        private Timer popupFocusTimer = null; //! Popup focus timer
        private Timer popupHideTimer = null; //! Popup hide timer

        /// <summary>
        /// Set after a click is handled so later clicks on the same popup are ignored; only
        /// CreateBannerView clears it, when a fresh popup is built.
        /// </summary>
        private bool ignoreNextButtonClickEventUntilNewNotificationComes = false; //! Flag to ignore next click event until new notification comes
        /// <summary>
        /// Delay in milliseconds before the disappear animation starts; the next value is the time
        /// given to that animation before Destroy runs.
        /// </summary>
        private readonly uint waitTimeforFocusMotion = 200; //! Time for popup focus motion
        private readonly uint waitTimeforHideMotion = 200; //! Time for popup hide motion

        /// <summary>
        /// Create flip notification banner
        /// </summary>
        /// <param name="info">notificationInfo</param>
        public FlipNotificationBanner(NotificationInfo info) : base(info) { }

        /// <summary>
        /// Gets ui view of notification banner
        /// </summary>
        public override View GetUIView()
        {
            return notificationPopup;
        }

        #region NotificationView Event

        public override void OnNotificationAdded(NotificationInfo info)
        {
            AppStatus.IsNewNotification = true;

            // A replaced banner is reported as hidden externally only when the incoming
            // notification has a different UniqueId; a re-post of the same notification sends no
            // event.
            if (this.info != null && notificationPopup != null)
            {
                if (info.UniqueId != this.info.UniqueId)
                {
                    NotificationDataController.Instance.SendEvent(this.info, UserEventType.HiddenByExternal);
                }
            }

            // With CreateNewBanner this only hides the current popup and records the follow-up
            // action; when no popup exists it only records the follow-up action.
            if (notificationPopup != null)
            {
                // This path also resets the hide timer and sends the close log with the Etc type;
                // Etc does not delete the notification from the data controller.
                DestroyOrHideBanner(KPILogger.CloseType.Etc, AfterHiddenAction.CreateNewBanner);
            }
            else
            {
                ActionAfterPopupHidden = AfterHiddenAction.CreateNewBanner;
            }

            // The new info must be stored before CreateBannerView runs, because that method reads
            // the title, message and buttons from this.info.
            this.info = info;

            NotiLogger.Info("AfterHiddenAction : " + ActionAfterPopupHidden.ToString());

            // The popup that was just hidden is disposed here, so CreateBannerView sees a null
            // popup and builds a new one instead of calling back into DestroyOrHideBanner.
            notificationPopup?.UnparentAndDispose();
            notificationPopup = null;

            if (ActionAfterPopupHidden == AfterHiddenAction.Close)
            {
                Destroy();
            }
            else if (ActionAfterPopupHidden == AfterHiddenAction.CreateNewBanner)
            {
                CreateBannerView();
            }
        }

        public override void OnNotificationUpdated(NotificationInfo info)
        {
            // Falls back to the full add routine when no banner is showing, when the notification
            // differs, or when the button count differs, because buttons are only set when the
            // popup is built.
            if (this.info == null || notificationPopup == null ||
                this.info.UniqueId != info.UniqueId || //Different noti
                info.ButtonNum != notificationPopup.ButtonCount) //Can't update because the number of buttons is different
            {
                OnNotificationAdded(info); //if so, just run add routine!
            }
            else // Update
            {
                // Multiplies the banner timeout by 1000; for example, a timeout of 10 is passed as
                // 10000.
                ViewManager.Instance.ChangeHideTime(info.BannerHideTimeOut * 1000);

                // Only the title and message are refreshed in place; button texts keep the values
                // set at creation.
                this.info = info;
                notificationPopup.TitleText = info.TitleText;
                notificationPopup.MessageText = info.DescriptionText;
            }
        }

        public override void OnNotificationDeleted(int uid)
        {
            if (null == notificationPopup || null == info)
                return;

            // Deleting the current notification only logs; the banner stays until it times out or
            // the user closes it.
            if (uid == info.UniqueId) // Current Noti
            {
                NotiLogger.Info("CurrentBanner is going to be deleted");
            }
        }

        public override void OnTimeOut()
        {
            if (info != null)
            {
                NotificationDataController.Instance.SendEvent(info, UserEventType.HiddenByTimeout);
            }
            // The Close action sends this close through the two-timer sequence, which ends in
            // Destroy.
            DestroyOrHideBanner(KPILogger.CloseType.Timeout, AfterHiddenAction.Close);
        }
        #endregion

        /// <summary>
        /// Stores the action and close type first, because the later steps and OnDestroy's log read
        /// them. With no popup it either builds a banner or destroys at once.
        /// </summary>
        private void DestroyOrHideBanner(KPILogger.CloseType closeType, AfterHiddenAction action = AfterHiddenAction.Close)
        {
            ActionAfterPopupHidden = action;
            this.closeType = closeType;

            if (notificationPopup == null)
            {
                if (action == AfterHiddenAction.CreateNewBanner)
                {
                    CreateBannerView();
                }
                else
                {
                    Destroy();
                }
                return;
            }

            ViewManager.Instance.ResetHideTimer();

            // Only user-initiated close types, such as Exit, Return or ClickButton, delete the
            // notification; Timeout and Etc leave it in the data controller.
            if (closeType != KPILogger.CloseType.Timeout &&
                closeType != KPILogger.CloseType.Etc)
            {
                if (info != null)
                {
                    NotificationDataController.Instance.SendEvent(info, UserEventType.DeleteNotification);
                    NotificationDataController.Instance.Delete(info.AppID, info.UniqueId);
                }
            }
            SendKpiPG001(closeType);

            // A replacement hides the popup with no animation delay, so the caller can dispose it
            // and build the next one right away.
            if (ActionAfterPopupHidden == AfterHiddenAction.CreateNewBanner)
            {
                NotiLogger.Info("Hide banner");
                notificationPopup.Hide();
            }
            else
            {
                if (popupFocusTimer == null)
                {
                    popupFocusTimer = new Timer(waitTimeforFocusMotion);
                    popupFocusTimer.Tick += PopupFocusTimerTick;
                }
                // Start re-arms the reused timer on each close.
                popupFocusTimer.Start();
            }
        }

        /// <summary>
        /// Returning false stops the timer after this tick, so each Start gives exactly one tick.
        /// </summary>
        private bool PopupFocusTimerTick(object source, Timer.TickEventArgs e)
        {
            NotiLogger.Error("PopupFocusTimerTick");

            if (popupHideTimer == null)
            {
                popupHideTimer = new Timer(waitTimeforHideMotion);
                popupHideTimer.Tick += PopupHideTimerTick;
            }
            popupHideTimer.Start();
            // The null check covers a popup that OnPause disposed while the timer was running.
            notificationPopup?.HideWithDisappearAnimation();

            return false;
        }

        private bool PopupHideTimerTick(object source, Timer.TickEventArgs e)
        {
            NotiLogger.Error("PopupHideTimerTick");

            // Destroy leads to OnDestroy, which disposes the popup, the layout and both timers.
            Destroy();

            return false;
        }

        protected override void OnCreate()
        {
            AppStatus.CurrentStatus = 1;

            // The value -1 marks that no time has been recorded yet, so only the first banner's
            // CreateTime is kept.
            if (AppStatus.firstShownNotificationTime == -1)
            {
                AppStatus.firstShownNotificationTime = info.CreateTime;
            }

            NotiLogger.Info("OnCreate");

            fullsizeLayout.Name = "fullWindowLayout";
            fullsizeLayout.LayoutParam.Align = Aligns.MiddleCenter;
            fullsizeLayout.LayoutParam.EnableRTL = false;

            // The layout must be on the root view before CreateBannerView adds the popup to it.
            NotificationApp.Instance.RootView.Add(fullsizeLayout);

            CreateBannerView();
        }

        protected override void OnDestroy(object hint)
        {
            NotiLogger.Info("OnDestory");

            AppStatus.CurrentStatus = 0;

            if (notificationPopup != null)
            {
                NotiLogger.Info("Remove bannerView");

                notificationPopup.UnparentAndDispose();
                notificationPopup = null;

                // Logs the close with the type last stored by DestroyOrHideBanner.
                SendKpiPG001(closeType);
            }

            info = null;
            fullsizeLayout?.UnparentAndDispose();
            AppStatus.TryExitAfter(3);

            // Each handler is detached before stopping and disposing so that no pending tick
            // reaches this banner; nulling the field lets a later close create a fresh timer.
            if (popupFocusTimer != null)
            {
                popupFocusTimer.Tick -= PopupFocusTimerTick;
                popupFocusTimer.Stop();
                popupFocusTimer.Dispose();
                popupFocusTimer = null;
            }

            if (popupHideTimer != null)
            {
                popupHideTimer.Tick -= PopupHideTimerTick;
                popupHideTimer.Stop();
                popupHideTimer.Dispose();
                popupHideTimer = null;
            }
        }

        protected override void OnUpdate()
        {
            // Resets the view manager's hide timer, then refreshes the popup layout if one exists.
            ViewManager.Instance.ResetHideTimer();
            notificationPopup?.UpdateLayout();
        }

        protected override void OnFocusGained()
        {
            NotiLogger.Info("OnFocusGained");
            if (notificationPopup != null)
            {
                // Only moves focus when a popup exists; the status is set to 1 either way.
                FocusManager.Instance.SetCurrentFocusView(notificationPopup);
            }
            AppStatus.CurrentStatus = 1;
        }

        /// <summary>
        /// Pausing disposes the popup view and clears the field, so GetUIView returns null.
        /// </summary>
        protected override void OnPause()
        {
            NotiLogger.Info("OnPause called");

            if (info != null)
            {
                NotificationDataController.Instance.SendEvent(info, UserEventType.HiddenByExternal);
            }
            // Sets -1 here, in contrast to the 1 set on create and focus and the 0 set on destroy.
            AppStatus.CurrentStatus = -1;
            SendKpiPG001(KPILogger.CloseType.Etc);

            notificationPopup?.UnparentAndDispose();
            notificationPopup = null;
        }

        private void CreateBannerView()
        {
            // If a popup still exists, it is only hidden here; a new one is built only when the
            // field is null.
            if (notificationPopup != null)
            {
                DestroyOrHideBanner(KPILogger.CloseType.Etc, AfterHiddenAction.CreateNewBanner);
            }
            else
            {
                // Stops any pending close timers so a previous close sequence cannot hide or
                // destroy the popup built below.
                popupFocusTimer?.Stop();
                popupHideTimer?.Stop();
                notificationPopup = new PopupBottom("P_PopupBasicBottom_01")
                {
                    Name = "Flip_Noti_Popup",
                    UnitSize = new UnitSize(121, 55),
                    TitleText = info.TitleText,
                    MessageText = info.DescriptionText,
                    ButtonCount = info.ButtonNum,
                };

                // Button texts come from info by index, from 0 to ButtonNum - 1.
                for (int i = 0; i < info.ButtonNum; i++)
                {
                    notificationPopup.SetButtonText(i, info.GetButtonText(i));
                }

                notificationPopup.ButtonEvent += PopupButtonEvent;

                fullsizeLayout.Add(notificationPopup);
                notificationPopup.ShowWithAppearAnimation();
                // Close becomes the default follow-up for this popup until a replacement changes
                // it.
                ActionAfterPopupHidden = AfterHiddenAction.Close;

                NotificationApp.Instance.RootView.UpdateLayout();
                ViewManager.Instance.ChangeHideTime(info.BannerHideTimeOut * 1000);

                // The service and account values are null when info.Details is null.
                var sendData = new Dictionary<string, string>
                {
                    { "caller", info.AppID },
                    { "svc_id", info.Details?.serviceid },
                    { "account", info.Details?.ssoId },
                    { "layout", info.BannerType.ToString() },
                    { "noti_cnt", KPILogger.Util.TryGetNotificationCount() },
                    { "bg", KPILogger.Util.GetBackgroundSource() },
                    { "sl", "banner" }
                };

                KPILogger.SendKPILog(KPILogger.CategoryType.NOTI_SHOW, sendData);

                NotiLogger.Info("END OF BANNERVIWE CREATION");

                // Re-enables click handling for the new popup.
                ignoreNextButtonClickEventUntilNewNotificationComes = false;
                notificationPopup.FocusedButtonIndex = 0; // Set focus on the first button
            }
        }

        #region Event
        private void PopupButtonEvent(object sender, PopupBase.ButtonEventArgs e)
        {
            string message = $"[Popup Button Event] Type : {e.EventType} Data : {e.ButtonIndex}";
            NotiLogger.Info(message);

            switch (e.EventType)
            {
                case PopupBase.EventTypes.ButtonClick:
                    {
                        ViewManager.Instance.ResetHideTimer();

                        // The finally block closes the banner with ClickButton in every case: when
                        // the click is ignored (the return still runs it), when it is handled, and
                        // when ButtonPressed throws.
                        try
                        {
                            if (ignoreNextButtonClickEventUntilNewNotificationComes)
                            {
                                NotiLogger.Info("could not perform");
                                return;
                            }
                            ButtonPressed(e.ButtonIndex);
                            // Set only after ButtonPressed returns normally.
                            ignoreNextButtonClickEventUntilNewNotificationComes = true;
                        }
                        finally
                        {
                            DestroyOrHideBanner(KPILogger.CloseType.ClickButton, AfterHiddenAction.Close);
                        }
                        break;
                    }
                default:
                    NotiLogger.Info("No handling of such event!");
                    break;
            }
        }

        private void ButtonPressed(int buttonIndex)
        {
            NotiLogger.Info("ClickedButtonIdx : " + buttonIndex);

            // The button index is cast directly to UserEventType, so index 0 is sent as the enum
            // member whose value is 0.
            NotificationDataController.Instance.SendEvent(info, (UserEventType)buttonIndex);

            // With a default button, this closes with Etc. The finally block in PopupButtonEvent
            // then calls DestroyOrHideBanner again with ClickButton, which overwrites the stored
            // close type.
            if (info.HasDefaultButton)
            {
                NotificationDataController.Instance.SendEvent(info, UserEventType.HiddenByUser);
                DestroyOrHideBanner(KPILogger.CloseType.Etc);
            }
            else
            {
                // Without a default button, this launches the app control attached to the pressed
                // button; a failed launch is only logged, and the banner still closes through the
                // caller's finally.
                AppControl bundle = info.GetBtnAction(buttonIndex);
                if (bundle != null)
                {
                    NotiLogger.Debug("SendEventLaunchRequest");
                    try
                    {
                        AppControl.SendLaunchRequest(bundle);
                    }
                    catch (Exception ex)
                    {
                        NotiLogger.Warn("SendLaunchRequest Failed " + ex);
                    }
                }
            }
        }

        public override void OnExitKeyReceived(string key)
        {
            // "XF86Exit" maps to Exit and "XF86Back" maps to Return, and both delete the
            // notification when the banner closes; any other key keeps Etc, which does not delete
            // it.
            var closeType = KPILogger.CloseType.Etc;
            switch (key)
            {
                case "XF86Exit":
                    closeType = KPILogger.CloseType.Exit;
                    break;
                case "XF86Back":
                    closeType = KPILogger.CloseType.Return;
                    break;
            }

            if (info != null)
            {
                NotificationDataController.Instance.SendEvent(info, UserEventType.HiddenByUser);
            }
            DestroyOrHideBanner(closeType);
        }
        #endregion
    }
}
