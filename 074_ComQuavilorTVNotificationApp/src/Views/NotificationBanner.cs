/*
 * Shows a single notification banner in the top-right corner of the screen and controls its life
 * from appearing until it is hidden. New, updated and deleted notifications come in through the
 * On… overrides, and each one ends in DestroyOrHideBanner. That call either builds the view at
 * once or asks the current view to hide. Hiding is asynchronous: the view raises HideReady, then
 * PopupEvent with PopupHiddenFinished. Only then is the view disposed, any waiting notification
 * swapped into info, and the stored ActionAfterPopupHidden applied (show the next banner, open the
 * notification center, or destroy and try to exit). The fields closeType, afterHiddenAction and
 * newInfo carry state across that gap.
 */
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX.Component;
using Tizen.Applications.NotificationEventListener;
using Com.Quavilor.TV.NotificationApp.Models;
using Com.Quavilor.TV.NotificationApp.UI;
using Com.Quavilor.TV.NotificationApp.Voice;
using NotificationAppTextResources;
namespace Com.Quavilor.TV.NotificationApp.Views
{
    class NotificationBanner : NotificationView
    {
        public enum AfterHiddenAction // description about after hidden action have done
        {
            CreateNewBanner,
            Close,
            EnterNotiCenter,
        }

        // view
        public NotificationBannerView bannerView = null;
        // data
        public NotificationInfo info = null;
        /// <summary>
        /// Set only while a view exists and is asked to hide. PopupHiddenFinished moves it into
        /// info before it acts, so the banner that is hiding keeps reporting the notification it
        /// showed.
        /// </summary>
        private NotificationInfo newInfo; // notify new banner has arrived while currentBanner is disappearing
        private Layout topRightLayout = new Layout(LayoutTypes.BoxLayout);
        /// <summary>
        /// Decides what PopupHiddenFinished does once the hide animation ends. Setting the same
        /// value again returns early and is not logged, and a later DestroyOrHideBanner call during
        /// a running hide overwrites the earlier choice.
        /// </summary>
        internal AfterHiddenAction ActionAfterPopupHidden
        {
            get { return afterHiddenAction; }
            set
            {
                if (value == afterHiddenAction) return;
                NotiLogger.Debug($"After Hidden has been changed to {value} from {afterHiddenAction}");
                afterHiddenAction = value;
            }
        }
        private AfterHiddenAction afterHiddenAction = AfterHiddenAction.Close;
        /// <summary>
        /// Stored by DestroyOrHideBanner and read later by OnBannerViewHideReady for the KPI close
        /// type and by PopupHiddenFinished, which sends UserTimeout only when it is Timeout.
        /// </summary>
        protected KPILogger.CloseType closeType = KPILogger.CloseType.Etc;
        /// <summary>
        /// Index of the button focused on focus gain, also used for the button part of the voice
        /// guide text.
        /// </summary>
        private int defaultBtn = 0;
        /// <summary>
        /// Shown notifications flagged IsDisabledShowInCenter; DestroyNoDisplayInCenterNoti deletes
        /// them when the banner is paused or destroyed.
        /// </summary>
        private List<NotificationInfo> noShowInCenterNotifications = null;

        /// <summary>
        /// The hide time passed to the base is the notification's BannerHideTimeOut times 1000, so
        /// a value of 5 becomes 5000. The constructor reads info.BannerHideTimeOut, so a null info
        /// throws here.
        /// </summary>
        public NotificationBanner(NotificationInfo info)
            : base("Banner", info.BannerHideTimeOut * 1000, true)
        {
            this.info = info;
        }
        public override View GetUIView()
        {
            return bannerView;
        }

        /// <summary>
        /// When the notification may not be shown, the current banner only refreshes its view-all
        /// count and is left as it is.
        /// </summary>
        public override void OnNotificationAdded(NotificationInfo info)
        {
            if (!CanShow(info))
            {
                bannerView?.CreateOrUpdateViewAllButton(NotificationDataProvider.GetNotificationCount());
                return;
            }

            if (this.info != null && bannerView != null)
            {
                // The previous notification counts as hidden by the user unless it is already
                // hiding and the same notification arrives again, which avoids reporting it twice.
                if (!bannerView.IsDisappearAniPlaying || info.UniqueId != this.info.UniqueId)
                {
                    // we consider that the notification is hidden without opened action
                    NotificationDataController.Instance.SendEvent(this.info, UserEventType.UserHide);
                }
            }

            // newInfo is held until PopupHiddenFinished and then swapped into info. A banner that
            // is still hiding keeps working with the notification it showed until then.
            // When no view exists, DestroyOrHideBanner builds the banner at once, so info is set
            // to the new notification before that call.
            if (bannerView == null)
            {
                this.info = info;
            }
            else
            {
                newInfo = info;
            }
            // With no view this creates the banner at once. While a hide is running it only
            // records CreateNewBanner. Otherwise it starts a hide, and the new banner is built
            // after PopupHiddenFinished.
            DestroyOrHideBanner(KPILogger.CloseType.Etc, AfterHiddenAction.CreateNewBanner);
        }

        public override void OnNotificationUpdated(NotificationInfo info)
        {
            if (info == null)
            {
                NotiLogger.Error("info is null");
                return;
            }
            // An in-place update is only possible for the same notification, with the same button
            // count, on a view that is not hiding.
            bool shouldBeRedrawn =
               this.info == null ||
               bannerView == null ||
               this.info.UniqueId != info.UniqueId ||
               info.ButtonNum != this.info.ButtonNum ||
               bannerView.IsDisappearAniPlaying;

            // Any item other than OngoingProgress is always redrawn through OnNotificationAdded,
            // so in practice only progress updates take the in-place path below.
            if(info.ItemType != NotificationInfo.ItemTypeEnum.OngoingProgress)
            {
                shouldBeRedrawn = true;
            }

            if (shouldBeRedrawn)
            {
                NotiLogger.Error("re-draw banner");
                OnNotificationAdded(info);
                return;
            }

            // In-place path: the view keeps its animation state and only gets the new data, full
            // opacity, a fresh view-all count and a relayout.
            NotiLogger.Info("updateInfo");
            this.info = info;
            bannerView.Notification = info;
            bannerView.Opacity = 1;
            bannerView.CreateOrUpdateViewAllButton(NotificationDataProvider.GetNotificationCount());
            bannerView.UpdateLayout();
            // Focus is restored only when nothing holds focus and this banner is the view the
            // ViewManager shows now.
            if (FocusManager.Instance.GetCurrentFocusView() == null)
            {
                if (ViewManager.Instance.Current?.Name == this.Name)
                {
                    SetFocus();
                }
            }
            // Restarts the hide countdown length from the updated notification, for example 10
            // becomes 10000.
            HideTime = info.BannerHideTimeOut * 1000;
        }

        public override void OnNotificationDeleted(int uid)
        {
            if (bannerView == null || info == null) return;

            // Deleting the shown notification hides the banner with close type Etc and the default
            // Close action. Any other deletion only changes the count on the view-all button.
            if (uid == info.UniqueId)
            {
                NotiLogger.Info("CurrentBanner is going to be deleted");
                DestroyOrHideBanner(KPILogger.CloseType.Etc);
            }
            else
                bannerView.CreateOrUpdateViewAllButton(NotificationDataProvider.GetNotificationCount());
        }

        /// <summary>
        /// Timeout is stored as closeType so that PopupHiddenFinished sends UserTimeout for the
        /// shown notification.
        /// </summary>
        public override void OnTimeOut()
        {
            DestroyOrHideBanner(KPILogger.CloseType.Timeout);
        }

        protected override void OnCreate()
        {
            AppStatus.CurrentStatus = AppStatus.StatusValue.Banner;
            // Records the creation time of the first banner only while the value is still -1, so
            // later banners do not overwrite it.
            if (AppStatus.firstShownNotificationTime == -1)
            {
                AppStatus.firstShownNotificationTime = info.CreateTime;
            }
            NotiLogger.Debug("OnCreate");
            topRightLayout.Name = "topRightLayout";
            topRightLayout.LayoutParam.Align = Aligns.RightTop;
            topRightLayout.LayoutParam.EnableRTL = false;
            // The layout is aligned right-top with RTL mirroring off, so it stays on the right in
            // every language, with a 5 pixel gap from the top and right edges.
            topRightLayout.LayoutParam.Padding = new Padding() { Top = 5, Right = 5 }; ;
            topRightLayout.LayoutParam.ExpandWidthToUIArea = true;
            NotificationApp.Instance.RootView.Add(topRightLayout);
            // The layout must be attached to RootView before CreateBannerView, because the banner
            // view's size follows the layout.
            CreateBannerView();
        }

        /// <summary>
        /// Sends AutoDelete and deletes every collected notification, then drops the list. A second
        /// call does nothing because the list is null.
        /// </summary>
        private void DestroyNoDisplayInCenterNoti()
        {
            if (noShowInCenterNotifications != null)
            {
                foreach (var element in noShowInCenterNotifications)
                {
                    NotiLogger.Error($"Destroy the noti disabled in center : {element.UniqueId}");
                    NotificationDataController.Instance.SendEvent(element, UserEventType.AutoDelete);
                    NotificationDataController.Instance.Delete(element.AppID, element.UniqueId);
                }
                noShowInCenterNotifications.Clear();
                noShowInCenterNotifications = null;
            }
        }

        protected override void OnDestroy(object hint)
        {
            NotiLogger.Info("OnDestory");
            DestroyNoDisplayInCenterNoti();
            AppStatus.CurrentStatus = AppStatus.StatusValue.None;
            AppStatus.IsNewNotification = false;
            if (bannerView != null)
            {
                // A view that is still playing its hide animation is not disposed here. It is left
                // for the PopupHiddenFinished handler, which disposes any view still set.
                if (bannerView.IsDisappearAniPlaying)
                {
                    NotiLogger.Info("wait hide ani");
                }
                else
                {
                    NotiLogger.Info("Remove bannerView");
                    bannerView.UnparentAndDispose();
                    bannerView = null;
                }
            }
            // info and topRightLayout are cleared after the view step. A later OnCreate on this
            // instance would use a null info and layout.
            info = null;
            topRightLayout.UnparentAndDispose();
            topRightLayout = null;
        }

        /// <summary>
        /// Re-applies the current notification to an existing view, making it fully visible and
        /// focused again; it does nothing if either is missing.
        /// </summary>
        protected override void OnUpdate()
        {
            if (info != null && bannerView != null)
            {
                bannerView.Notification = info;
                bannerView.CreateOrUpdateViewAllButton(NotificationDataProvider.GetNotificationCount());
                bannerView.Opacity = 1;
                SetFocus();
            }
        }

        protected override void OnFocusGained()
        {
            NotiLogger.Debug("OnFocusGained");
            defaultBtn = 0;
            if (info.ActiveStyleArgs != null)
            {
                defaultBtn = (int)info.ActiveStyleArgs.DefaultButton;
                // An out-of-range default falls back to the first button. For example, with
                // ButtonNum 2 and DefaultButton 3, index 0 is focused.
                if (defaultBtn >= info.ButtonNum || defaultBtn < 0)
                {
                    defaultBtn = 0;
                }
            }
            NotiLogger.Info($"Set focus to button{defaultBtn}");
            FocusManager.Instance.SetCurrentFocusView(bannerView.contents?.Buttons[defaultBtn]);
            AppStatus.CurrentStatus = AppStatus.StatusValue.Banner;
        }

        protected override void OnPause()
        {
            NotiLogger.Info("OnPause called");
            DestroyNoDisplayInCenterNoti();
            // The notification is reported as UserHide only if the banner was not already hiding,
            // since a running hide has already been accounted for.
            if (bannerView != null && bannerView.Notification != null && !bannerView.IsDisappearAniPlaying)
            {
                // we consider that the notification is hidden without opened action
                NotificationDataController.Instance.SendEvent(bannerView.Notification, UserEventType.UserHide);
            }
            // Forces Close so that no queued CreateNewBanner or EnterNotiCenter runs if a hide
            // finishes after the pause.
            ActionAfterPopupHidden = AfterHiddenAction.Close;
            this.Destroy();
        }

        /// <summary>
        /// Logs the view-all selection with the time since creationTime, then hides the banner and
        /// opens the notification center once the hide animation ends.
        /// </summary>
        private void OnViewAllButtonClicked()
        {
            var data = new Dictionary<string, string>
            {
                ["du"] = KPILogger.Util.GetDurationSec(creationTime).ToString(),
                ["noti_cnt"] = KPILogger.Util.TryGetNotificationCount(),
                ["bg"] = KPILogger.Util.GetBackgroundSource(),
            };
            KPILogger.SendKPILog(KPILogger.CategoryType.VIEW_ALL_SEL, data);
            DestroyOrHideBanner(KPILogger.CloseType.Etc, AfterHiddenAction.EnterNotiCenter);
        }

        private void CreateBannerView()
        {
            // A banner that is already shown is never replaced in place. It is reported as
            // UserHide and hidden, and the queued CreateNewBanner builds the new view after
            // PopupHiddenFinished.
            if (bannerView != null)
            {
                if (bannerView.Notification != null)
                {
                    NotificationDataController.Instance.SendEvent(bannerView.Notification, UserEventType.UserHide);
                }
                DestroyOrHideBanner(KPILogger.CloseType.Etc, AfterHiddenAction.CreateNewBanner);
                return;
            }
            // PopupEvent and HideReady drive the whole hide sequence. PopupHiddenFinished
            // unsubscribes both before disposing the view, so a disposed view cannot call back.
            bannerView = new NotificationBannerView(info);
            bannerView.PopupEvent += OnNotificationPopupEvent;
            bannerView.ViewAllButtonClick += OnViewAllButtonClicked;
            bannerView.HideReady += OnBannerViewHideReady;
            topRightLayout.Add(bannerView); // the size of bannerview will depend on layout size
            bannerView.UpdateLayout();
            bannerView.Appear();

            // A fresh banner defaults to Close, so a timeout or dismiss ends the app flow unless a
            // later call sets another action.
            ActionAfterPopupHidden = AfterHiddenAction.Close;
            NotiLogger.Info("END OF BANNERVIWE CREATION");
            NotificationApp.Instance.RootView.UpdateLayout(); // need to update positon of topRightLayout
            Tizen.TV.Application.Window.Screensaver.Reset(); // reset screen saver relatedd to CTXS-6840
            // The list is created on first use and kept across banners, so several
            // no-show-in-center notifications can gather before one cleanup.
            if (noShowInCenterNotifications == null)
            {
                noShowInCenterNotifications = new List<NotificationInfo>();
            }
            if (info.IsDisabledShowInCenter)
            {
                NotiLogger.Error($"add noShowCenterNotification : {info.UniqueId}");
                noShowInCenterNotifications.Add(info);
            }
        }

        /// <summary>
        /// Runs when the view asks to hide. It starts the disappear animation, stops the shared
        /// hide timer so OnTimeOut cannot fire mid-hide, and logs the close type stored by
        /// DestroyOrHideBanner.
        /// </summary>
        private void OnBannerViewHideReady()
        {
            if (bannerView == null || bannerView.Notification == null)
            {
                return;
            }
            bannerView.Disappear();
            ViewManager.Instance.HideTimer.Stop();
            SendKpiPG001(closeType);

        }

        /// <summary>
        ///  Hides the banner and stores the action to perform after hiding it
        /// </summary>
        /// <param name="closeType"></param>
        /// <param name="action"></param>
        private void DestroyOrHideBanner(KPILogger.CloseType closeType, AfterHiddenAction action = AfterHiddenAction.Close)
        {
            // The action and close type are stored before any branch, so they apply even when a
            // hide animation is already running and this call only logs.
            ActionAfterPopupHidden = action;
            this.closeType = closeType;
            // With no view, only CreateNewBanner does anything: it builds the banner from info at
            // once. Close and EnterNotiCenter are only logged.
            if (bannerView == null)
            {
                if (action == AfterHiddenAction.CreateNewBanner)
                {
                    CreateBannerView();
                }
                else
                {
                    NotiLogger.Error("BannerView is null");
                }
            }
            else if (bannerView.IsDisappearAniPlaying)
            {
                NotiLogger.Error("HideAni is playing.. AfterAction is " + ActionAfterPopupHidden.ToString());
            }
            else
                bannerView.RequestHide();
        }

        /// <summary>
        /// Button presses, show and hide events all arrive here from the banner view. Inside this
        /// handler, info is still the shown notification until the hidden-finished swap.
        /// </summary>
        private void OnNotificationPopupEvent(object sender, PopupEventArgs e)
        {
            NotiLogger.Info(e.type.ToString());
            switch (e.type)
            {
                case PopupEventArgs.EventType.ButtonPressed:
                    NotificationApp.Instance.PerformNotificationButtonPressedAction(info, (int)e.data, "banner");
                    DestroyOrHideBanner(KPILogger.CloseType.ClickButton);

                    // A button whose action extra data has the remind key keeps its notification.
                    // Any other button press sends AutoDelete and deletes the notification after
                    // the hide has started.
                    if (info?.GetBtnAction((int)e.data)?.ExtraData?.TryGet("KEY_NOTIFICATION_REMIND_REQUESTED", out string _) == true)
                    {
                        NotiLogger.Info("HiddenByUser, DisableAutoDelete");
                    }
                    else if (info != null)
                    {
                        NotificationDataController.Instance.SendEvent(info, UserEventType.AutoDelete);
                        NotificationDataController.Instance.Delete(info.AppID, info.UniqueId);
                    }
                    break;
                case PopupEventArgs.EventType.PopupShow:

                    OnAfterBannerShow();
                    break;
                case PopupEventArgs.EventType.PopupHiddenStarted:
                    break;
                case PopupEventArgs.EventType.PopupHiddenFinished:
                    NotiLogger.Info("AfterHiddenAction : " + ActionAfterPopupHidden.ToString());
                    // closeType here is the value stored by the last DestroyOrHideBanner call, so
                    // a later call during the hide can change whether UserTimeout is sent.
                    if (info != null && closeType == KPILogger.CloseType.Timeout)
                    {
                        NotiLogger.Info("try send timeout event!");
                        NotificationDataController.Instance.SendEvent(info, UserEventType.UserTimeout);
                    }
                    // The view is disposed before the next action, so CreateBannerView below sees
                    // a null bannerView and builds a new one instead of starting another hide.
                    if (bannerView != null)
                    {
                        bannerView.HideReady -= OnBannerViewHideReady;
                        bannerView.PopupEvent -= OnNotificationPopupEvent;
                        bannerView.UnparentAndDispose();
                        bannerView = null;
                    }
                    if (info != null && ActionAfterPopupHidden == AfterHiddenAction.EnterNotiCenter)
                    {
                        NotificationDataController.Instance.SendEvent(info, UserEventType.UserOpen);
                    }

                    // UserOpen above is sent for the old notification before the swap. The new
                    // banner is created from the waiting notification.
                    if (newInfo != null)
                    {
                        info = newInfo;
                        newInfo = null;
                    }

                    switch (ActionAfterPopupHidden)
                    {
                        case AfterHiddenAction.CreateNewBanner:
                            CreateBannerView();
                            SetFocus();
                            break;
                        case AfterHiddenAction.EnterNotiCenter:
                            NotificationApp.Instance.ShowNotificationCenter();
                            break;
                        case AfterHiddenAction.Close:
                        default:
                            this.Destroy();
                            // Destroy runs first, then TryExitAfter is given 3.
                            AppStatus.TryExitAfter(3);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs once the view reports PopupShow. It plays the sound, updates the view-all count,
        /// finishes content setup, lets the window take focus, registers keys and focuses the
        /// default button.
        /// </summary>
        private void OnAfterBannerShow()
        {
            if (bannerView == null || info == null) return;
            NotificationApp.Instance.PlayNotiSound();
            var notiCount = NotificationDataProvider.GetNotificationCount();
            bannerView.CreateOrUpdateViewAllButton(notiCount);
            bannerView.contents?.ProcessContentPostShow();
            // some codes are added to bannerview which contents are createed after body postshow
            NotiLogger.Info($"Window.Instance.IsFocusAcceptable():{Tizen.NUI.Window.Instance.IsFocusAcceptable()}, Window.Instance.SetAcceptFocus(true)");
            Tizen.NUI.Window.Instance.SetAcceptFocus(true);
            ViewManager.Instance.RegisterUsedKeys();
            SetFocus(); // CTXS-2341

            if (SystemConfig.IsTTSON)
            {
                // The voice text is built before IsNewNotification is set below. The first banner
                // after OnDestroy reset the flag therefore uses the general notification phrase
                // and may add the view-all summary.
                TtsHelper.Instance.PlayVoiceGuide(GetVoiceGuideMessage(notiCount));
            }
            // Stays true until OnDestroy, so every later banner in the same session is announced
            // as new.
            if (AppStatus.IsNewNotification == false) AppStatus.IsNewNotification = true;

            if (bannerView.isFirstEntered) bannerView.isFirstEntered = false;

            var layout = new Dictionary<string, string>
            {
                ["caller"] = info.AppID,
                ["svc_id"] = info.Details?.serviceid,
                ["account"] = info.Details?.ssoId,
                ["layout"] = info.BannerType.ToString(),
                ["noti_cnt"] = KPILogger.Util.TryGetNotificationCount(),
                ["bg"] = KPILogger.Util.GetBackgroundSource(),
                ["sl"] = "banner",
            };

            KPILogger.SendKPILog(KPILogger.CategoryType.NOTI_SHOW, layout);
            // Restarts the hide time from this notification once it is visible, for example 8
            // becomes 8000.
            HideTime = info.BannerHideTimeOut * 1000;
        }

        private string GetVoiceGuideMessage(int notificationCount)
        {
            string voiceGuideMessage, voiceSummaryGuideMessage = null;
            string voiceButtonText = TtsHelper.BuildVoiceText(info, defaultBtn);
            voiceGuideMessage = AppStatus.IsNewNotification ? Resources.TV_SID_NOTIFI_NEW_NOTI : Resources.COM_SID_VOICE_NOTIFICATION;
            // The view-all summary is spoken only on the first showing of a view that has the
            // view-all button, and only while no new-notification banner has been announced.
            bool showViewAllGuide = bannerView.HasViewAllButton && !AppStatus.IsNewNotification && bannerView.isFirstEntered;
            if (showViewAllGuide)
            {
                voiceSummaryGuideMessage = string.Format(Resources.COM_SID_POPUP_WIDGET_SHOW_GUIDE, notificationCount);
            }

            // A null summary concatenates as empty, giving text such as "A,,B", so the output
            // always has three comma-separated parts.
            return voiceGuideMessage + "," + voiceSummaryGuideMessage + "," + voiceButtonText;
        }

        public override void OnExitKeyReceived(string key)
        {
            // Exit and back keys are ignored during the hide animation so that no second hide or
            // delete starts for the same banner.
            if (bannerView != null && bannerView.IsDisappearAniPlaying)
            {
                NotiLogger.Warn("restricted");
                return;
            }

            // Exit maps to Exit, Back maps to Return, and any other key keeps Etc.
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
            // The shown notification is reported as opened, then auto-deleted and removed before
            // the banner hides.
            if (info != null)
            {
                NotificationDataController.Instance.SendEvent(info, UserEventType.UserOpen);
                NotificationDataController.Instance.SendEvent(info, UserEventType.AutoDelete);
                NotificationDataController.Instance.Delete(info.AppID, info.UniqueId);
            }
            DestroyOrHideBanner(closeType);
        }

        protected void SendKpiPG001(KPILogger.CloseType closeType)
        {
            if (info == null)
            {
                NotiLogger.Error("param ItemInfo is null !!");
                return;
            }
            // Any exception while building or sending the log is caught and logged, so a failure
            // cannot interrupt OnBannerViewHideReady after Disappear has started.
            try
            {
                var pg001_d = new Dictionary<string, string>
                {
                    ["caller"] = info.AppID,
                    ["svc_id"] = info.Details?.serviceid,
                    ["title"] = info.TitleText,
                    ["msg"] = info.DescriptionText,
                    ["msg_sid"] = string.Empty,
                    ["btn_cnt"] = info.ButtonNum.ToString(),
                    ["account"] = info.Details?.ssoId,
                    ["layout"] = info.BannerType.ToString(),
                    ["noti_cnt"] = KPILogger.Util.TryGetNotificationCount(),
                    ["du"] = KPILogger.Util.GetDurationSec(info.CreateTime).ToString(),
                    ["ct"] = closeType.ToString(),
                    ["bg"] = KPILogger.Util.GetBackgroundSource(),
                };
                KPILogger.SendKPILog(KPILogger.CategoryType.NOTI_BANNER, pg001_d);
            }
            catch (System.Exception e)
            {
                NotiLogger.Error("Failed to send data. Skipped");
                NotiLogger.Error(e.Message);
            }
        }

        public bool CanShow() { return CanShow(info); }
		/// <summary>
		/// Checks run in order and the first failing one returns false: null notification, art app
		/// running for this caller, frame TV art mode with a caller not on the allowlist,
		/// update-without-showing, and tlog mode.
		/// </summary>
		public bool CanShow(NotificationInfo notification)
        {
            if (notification == null)
            {
                NotiLogger.Error("notification is null");
                return false;
            }
            string appid = notification.AppID;
            if (SystemConfig.IsArtAppRunning(appid))
            {
                NotiLogger.Info("can't be displayed. IsArtAppRunning is true");
                return false;
            }

            if (SystemConfig.IsArtModeInFrameTV && !IsDisplayableNotificationInFrameTV(appid))
            {
                NotiLogger.Info($"can't be displayed. {appid} is not an allowed caller in frameTV mode");
                return false;
            }

            if (HasUpdateWithoutShowing(notification))
            {
                NotiLogger.Info($"can't be displayed. {notification.UniqueId} has UpdateWithoutShowing");
                return false;
            }

            if (SystemConfig.IsTlogMode)
            {
                NotiLogger.Info($"can't be displayed. IsTlogMode is true");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the three app ids listed pass. All other callers are blocked while frame TV art
        /// mode is on.
        /// </summary>
        private static bool IsDisplayableNotificationInFrameTV(string appid)
        {
            switch (appid)
            {
                case "org.tizen.register-device-ux":
                case "org.tizen.btappui":
                case "org.tizen.easysetup-daemon":
                    NotiLogger.Info("allowed");
                    return true;
                default:
                    NotiLogger.Info("not allowed");
                    return false;
            }
        }

        /// <summary>
        /// A notification without Details is treated as showable.
        /// </summary>
        private static bool HasUpdateWithoutShowing(NotificationInfo notification)
        {
            return notification.Details != null ? notification.Details.updateWithOutShowing : false;
        }
    }
}
