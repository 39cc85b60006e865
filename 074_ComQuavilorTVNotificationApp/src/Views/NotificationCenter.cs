/*
 * Shows the notification center: OnCreate adds a row layout holding a NotificationCenterView to
 * the app's root view. It then starts an 800 ms timer, and only when that timer ticks are the
 * button handlers attached and the stored notification list loaded. Until then IsListLoaded stays
 * false, so added, updated and deleted notifications are ignored and focus restore is skipped.
 * After loading, live changes are mirrored into the view, each one restarting the ViewManager hide
 * timer. Closing goes through Destroy with a KPILogger.CloseType, which OnDestroy reads as its
 * hint to send the PG002 record before the view disappears and OnHide releases it.
 */
using System.Collections.Generic;

using Tizen.Applications.NotificationEventListener;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using Com.Quavilor.TV.NotificationApp.UI;
using Com.Quavilor.TV.NotificationApp.Models;

namespace Com.Quavilor.TV.NotificationApp.Views
{
    /// <summary>
    /// <para>This class shows a notification center.</para>
    /// </summary>
    /// <description>Although this NotiCenterHome(PG013) supports region view, this does not support rendering of other boundaries
    /// of the screen because this is not a growing screen.
    /// </description>
    class NotificationCenter : NotificationView
    {
        /// <summary>
        /// Container for the center view; it is added to the root view in OnCreate and released
        /// together with the view in OnPause or OnHide.
        /// </summary>
        Layout centerRightLayout;
        NotificationCenterView view;

        /// <summary>
        /// Set only by OnDelayTimerTick after the list is loaded and cleared in OnDestroy; every
        /// notification callback and OnFocusGained checks it first, so the view is never changed
        /// before its initial list is in place.
        /// </summary>
        bool IsListLoaded { get; set; } = false;

        public NotificationCenter() : base("NotiCenterHome", 60000)
        {
        }

        public override View GetUIView()
        {
            return view;
        }

        /// <summary>
        /// Items flagged IsDisabledShowInCenter are not shown; they are reported as a Deleted user
        /// event and removed through the listener manager. Any other item is added, the hide timer
        /// restarts, a NOTI_SHOW record is logged and the sound plays.
        /// </summary>
        public override void OnNotificationAdded(NotificationInfo info)
        {
            if (!IsListLoaded)
            {
                return;
            }

            if (info.IsDisabledShowInCenter)
            {
                NotiLogger.Info("video notification not stored in center!");

                NotificationDataController.Instance.SendEvent(info, UserEventType.Deleted);
                NotificationListenerManager.Delete(info.AppID, info.UniqueId);
                return;
            }

            AppStatus.IsNewNotification = true;

            view.AddItem(info);
            ViewManager.Instance.ResetHideTimer();

            // noti_cnt is read after AddItem, so it includes the new item; a null Details puts
            // null into svc_id and account.
            KPILogger.SendKPILog(KPILogger.CategoryType.NOTI_SHOW, new Dictionary<string, string>() {
                    { "caller", info.AppID },
                    { "svc_id", info.Details?.serviceid},
                    { "account", info.Details?.ssoId},
                    { "layout", info.BannerType.ToString()},
                    { "noti_cnt", view.ItemCount.ToString()},
                    { "bg", KPILogger.Util.GetBackgroundSource() },
                    { "sl", "center" }
                });

            NotificationApp.Instance.PlayNotiSound();
        }

        /// <summary>
        /// Same filter as OnNotificationAdded, but an accepted update only refreshes the existing
        /// item, with no KPI record and no sound.
        /// </summary>
        public override void OnNotificationUpdated(NotificationInfo info)
        {
            if (!IsListLoaded)
            {
                return;
            }

            if (info.IsDisabledShowInCenter)
            {
                NotiLogger.Info("video notification not stored in center!");

                NotificationDataController.Instance.SendEvent(info, UserEventType.Deleted);
                NotificationListenerManager.Delete(info.AppID, info.UniqueId);
                return;
            }

            AppStatus.IsNewNotification = true;

            view.UpdateItem(info);
            ViewManager.Instance.ResetHideTimer();
        }

        /// <summary>
        /// Removal by unique id needs no filter, only a loaded list.
        /// </summary>
        public override void OnNotificationDeleted(int uniqueID)
        {
            if (!IsListLoaded)
            {
                return;
            }

            view.DeleteItem(uniqueID);
            ViewManager.Instance.ResetHideTimer();
        }

        /// <summary>
        /// Timeout becomes the ct field of the PG002 record sent from OnDestroy.
        /// </summary>
        public override void OnTimeOut()
        {
            Destroy(KPILogger.CloseType.Timeout);
        }

        /// <summary>
        /// Pending one-shot load timer; null when none is running.
        /// </summary>
        private Timer delayTimer = null;

        /// <summary>
        /// The view appears at once but stays empty and without button handlers until the delayed
        /// tick loads it.
        /// </summary>
        protected override void OnCreate()
        {
            AppStatus.CurrentStatus = AppStatus.StatusValue.Center;
            AppStatus.IsFirstEnterIntoNotificationCenter = true;

            SetDelayTimer();

            // set layout info
            centerRightLayout = new Layout(LayoutTypes.RowFillAscending);
            centerRightLayout.LayoutParam.Align = Aligns.AlignCenterVertical;
            centerRightLayout.LayoutParam.Padding = new Padding
                                                    {
                                                        Top = 12,
                                                        Right = 5
                                                    };
            centerRightLayout.LayoutParam.EnableRTL = false;
            centerRightLayout.LayoutParam.ExpandWidthToUIArea = true;

            view = new NotificationCenterView();

            centerRightLayout.Add(view);
            NotificationApp.Instance.RootView.Add(centerRightLayout);

            NotificationApp.Instance.RootView.UpdateLayout();

            view.Appear();
        }

        /// <summary>
        /// The view and layout are disposed before Destroy, so OnDestroy finds view null and calls
        /// TryExitAfter directly instead of waiting for a disappear callback.
        /// </summary>
        protected override void OnPause()
        {
            NotiLogger.Info("Hidden by OnPause");

            view?.UnparentAndDispose();
            view = null;

            centerRightLayout?.UnparentAndDispose();
            centerRightLayout = null;

            Destroy(KPILogger.CloseType.Etc);
            base.OnPause();
        }

        /// <summary>
        /// Any earlier timer is stopped and disposed first, so at most one delayed load is pending.
        /// </summary>
        private void SetDelayTimer()
        {
            if (delayTimer != null)
            {
                UnsetDelayTimer();
            }

            delayTimer = new Timer(800);
            delayTimer.Tick += OnDelayTimerTick;
            delayTimer.Start();
        }

        private void UnsetDelayTimer()
        {
            if(delayTimer == null)
            {
                return;
            }

            delayTimer.Stop();
            delayTimer.Dispose();
            delayTimer = null;
        }

        /// <summary>
        /// If the view was already released, for example by OnPause or the Exit key, nothing is
        /// loaded and IsListLoaded stays false. Handlers are attached here once per creation
        /// because the timer fires only once. Returning false tells the NUI timer to stop, and
        /// UnsetDelayTimer disposes it.
        /// </summary>
        private bool OnDelayTimerTick(object source, Timer.TickEventArgs e)
        {
            if (view != null)
            {
                NotiLogger.Info("start drawing");
                view.OnDeleteAllButtonClick += OnDeleteAllButtonClicked;
                view.OnSettingButtonClick += OnSettingButtonClicked;
                view.OnReturnButtonClick += OnReturnButtonClicked;

                view.SetNotificationList(NotificationDataController.Instance.GetNotificationList());
                IsListLoaded = true;
            }

            UnsetDelayTimer();
            return false;
        }

        /// <summary>
        /// A hint that is not a CloseType is logged as Etc. IsListLoaded is cleared before
        /// Disappear, so notifications arriving while the view disappears are ignored.
        /// </summary>
        protected override void OnDestroy(object hint)
        {
            NotiLogger.Info("OnDestory");
            UnsetDelayTimer();

            KPILogger.CloseType closeType = KPILogger.CloseType.Etc;
            if (hint is KPILogger.CloseType)
                closeType = (KPILogger.CloseType)hint;
            SendKpiPG002(closeType);

            AppStatus.CurrentStatus = AppStatus.StatusValue.None;
            IsListLoaded = false;

            // With no view there is nothing to wait for, so exit is attempted straight away.
            if (view == null)
            {
                AppStatus.TryExitAfter();
            }
            else
            {
                view.Disappear(OnHide);
            }

            AppStatus.IsFirstEnterIntoNotificationCenter = true;
        }

        /// <summary>
        /// Disappear callback: releases the view and layout that OnDestroy left in place, and only
        /// then tries to exit.
        /// </summary>
        private void OnHide()
        {
            if (view != null)
            {
                view.UnparentAndDispose();
                view = null;
            }
            if (centerRightLayout != null)
            {
                centerRightLayout?.UnparentAndDispose();
                centerRightLayout = null;
            }

            AppStatus.TryExitAfter();
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// Status and key registration happen even before the list loads. Focus then goes back to
        /// the last focused view if it is still focusable and visible, otherwise to the center
        /// view.
        /// </summary>
        protected override void OnFocusGained()
        {
            NotiLogger.Info("OnFocusGained");
            AppStatus.CurrentStatus = AppStatus.StatusValue.Center;
            ViewManager.Instance.RegisterUsedKeys();

            if (!IsListLoaded)
            {
                NotiLogger.Warn("Not in a proper state to perform this method");
                return;
            }

            if ((LastFocused != null) && LastFocused.Focusable && LastFocused.Visibility)
            {
                FocusManager.Instance.SetCurrentFocusView(LastFocused);
            }
            else if (view != null)
            {
                NotiLogger.Info("SetFocus to the view");

                view.SetFocus();
            }
            else
            {
                NotiLogger.Error("nothing to be focused");
            }
        }

        /// <summary>
        /// du is the number of seconds since this view was created.
        /// </summary>
        private void OnSettingButtonClicked()
        {
            NotificationApp.Instance.ShowSettingPopup();

            KPILogger.SendKPILog(KPILogger.CategoryType.SETTING_SEL, new Dictionary<string, string>() {
                    { "du", KPILogger.Util.GetDurationSec(creationTime).ToString()},
                    { "noti_cnt", KPILogger.Util.TryGetNotificationCount()},
                    { "bg", KPILogger.Util.GetBackgroundSource() }
                });
        }

        /// <summary>
        /// With no items, the popup offers only an OK button with no action; otherwise Delete runs
        /// DeleteAll and Cancel does nothing.
        /// </summary>
        private void OnDeleteAllButtonClicked()
        {
            var popupInfo = new PopupViewModel()
            {
                Title = NotificationAppTextResources.Resources.COM_SID_DELETE_ALL
            };
            if (view.ItemCount == 0)
            {
                popupInfo.Message = NotificationAppTextResources.Resources.TV_SID_THERE_NO_NOTIFICATIONS;
                popupInfo.AddButton(NotificationAppTextResources.Resources.COM_SID_OK, null);
            }
            else
            {
                popupInfo.Message = NotificationAppTextResources.Resources.TV_SID_NOTIFI_DO_U_WANT_DEL_ALL_NOTI;
                popupInfo.AddButton(NotificationAppTextResources.Resources.COM_SID_DELETE, DeleteAll);
                popupInfo.AddButton(NotificationAppTextResources.Resources.COM_SID_CANCEL, null);
            }
            ViewManager.Instance.Add(new InfomationPopup(popupInfo));

            KPILogger.SendKPILog(KPILogger.CategoryType.DELETE_SEL, new Dictionary<string, string>() {
                    { "du", KPILogger.Util.GetDurationSec(creationTime).ToString()},
                    { "noti_cnt", KPILogger.Util.TryGetNotificationCount()},
                    { "bg", KPILogger.Util.GetBackgroundSource() }
                });
        }

        /// <summary>
        /// Each item still in the view is reported as a Deleted user event before the view and data
        /// controller are cleared. Clearing first would leave no list to report from.
        /// </summary>
        public void DeleteAll()
        {
            var notificationListFromView = view.GetNotificationList();
            if (notificationListFromView != null)
            {
                foreach (var notificationInfoFromView in notificationListFromView)
                {
                    NotificationDataController.Instance.SendEvent(notificationInfoFromView, UserEventType.Deleted);
                }
            };

            view.DeleteAll();
            NotificationDataController.Instance.DeleteAll();
        }

        /// <summary>
        /// Exit disposes the view before Destroy, so OnDestroy takes the null-view path and exits
        /// without a disappear step. Back gives Return, and any other key gives Etc, both keeping
        /// the view until OnHide.
        /// </summary>
        public override void OnExitKeyReceived(string key)
        {
            KPILogger.CloseType closeType = KPILogger.CloseType.Etc;
            switch (key)
            {
                case "XF86Exit":
                    {
                        closeType = KPILogger.CloseType.Exit;

                        // deliberately called before Destroy() to make it dimmed as soon as possible
                        if (view != null)
                        {
                            view.UnparentAndDispose();
                            view = null;
                        }
                        break;
                    }
                case "XF86Back":
                    {
                        closeType = KPILogger.CloseType.Return;
                        break;
                    }
                default:
                {
                    break;
                }
            }

            AppStatus.CurrentStatus = AppStatus.StatusValue.Exit;
            Destroy(closeType);
        }

        private void OnReturnButtonClicked()
        {
            Destroy(KPILogger.CloseType.ClickButton);
        }

        /// <summary>
        /// Any exception while collecting or sending is caught and logged, so OnDestroy goes on to
        /// reset status and hide the view.
        /// </summary>
        private void SendKpiPG002(KPILogger.CloseType closeType)
        {
            try
            {
                Dictionary<string, string> kpiData = new Dictionary<string, string>
                {
                    {"noti_cnt", KPILogger.Util.TryGetNotificationCount()},
                    {"du", KPILogger.Util.GetDurationSec(creationTime).ToString()},
                    {"ct", closeType.ToString()},
                    {"bg", KPILogger.Util.GetBackgroundSource()}
                };
                KPILogger.SendKPILog(KPILogger.CategoryType.NOTI_CENTER, kpiData);
            }
            catch (System.Exception ex)
            {
                NotiLogger.Error("Failed to send data. Skipped");
                NotiLogger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Dim changes need no handling in the center.
        /// </summary>
        protected override void OnDimmed()
        {
        }

        protected override void OnDimRemoved()
        {
        }
    }
}
