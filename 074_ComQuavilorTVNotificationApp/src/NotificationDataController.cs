/*
 * Turns records from the platform notification listener into NotificationInfo objects and carries
 * out user and lifecycle actions on them through a lazily created singleton. Deletion touches two
 * stores that are kept in step: the listener service and NotificationDataProvider's cached list.
 * SendEvent reports what happened to the owning app, first by launching the matching AppControl
 * from the notification's active style and then, when the notification asks for it, by a listener
 * user event. NotificationApp's pre-exit handler calls DeleteExpiredNotifications, or
 * SendDeleteEventToAll and DeleteAll on flip devices.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.Applications.NotificationEventListener;
using Tizen.TV.Application;
using Com.Quavilor.TV.NotificationApp.Models;

namespace Com.Quavilor.TV.NotificationApp
{

    class NotificationDataController
    {
        /// <summary>
        /// Created on first read of Instance; the getter takes no lock.
        /// </summary>
        private static NotificationDataController instance;

        private NotificationDataController()
        {
        }

        public static NotificationDataController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new NotificationDataController();
                }
                return instance;
            }
        }

        /// <summary>
        /// Builds a new list in the provider's order on each call, so changing the returned list
        /// does not change the provider's list.
        /// </summary>
        public List<NotificationInfo> GetNotificationList()
        {
            var notificationList = NotificationDataProvider.GetNotificationEventArgsList();
            List<NotificationInfo> newNotificationList = new List<NotificationInfo>();

            foreach (NotificationEventArgs arg in notificationList)
            {
                newNotificationList.Add(new NotificationInfo(arg));
            }

            NotiLogger.Debug("done");

            return newNotificationList;
        }
        #region Delete and Close
        /// <summary>
        /// Called when a notification needs to be removed on the screen.
        /// Do not remove the notification data itself.
        /// </summary>
        public void SendDeleteEventToUid(int uniqueId)
        {
            try
            {
                // A missing uid is logged and ignored, as is any exception from the lookup or from
                // sending the event.
                var noti = NotificationListenerManager.GetNotificationEventArgs(uniqueId);
                if (noti == null)
                {
                    NotiLogger.Error("notification " + uniqueId + " not found.");
                    return;
                }
                NotificationInfo info = new NotificationInfo(noti);
                if (info != null)
                {
                    SendEvent(info, UserEventType.DeleteNotification);
                }
            }catch(Exception e)
            {
                NotiLogger.Error("Failed to GetNotificationEventArgs :" + e.Message);
            }
        }

        /// <summary>
        /// Called when a notification needs to be deleted.
        /// It is raised when user touches a Notification on Notification Center or Setting Popup
        /// </summary>
        public void Delete(string appID, int uniqueId)
        {
            try
            {
                // The listener record is deleted before the provider's list is synchronized; an
                // InvalidOperationException skips the sync and is only logged, and other exception
                // types propagate.
                NotificationListenerManager.Delete(appID, uniqueId);
                NotificationDataProvider.SyncronizeNotificationList(uniqueId, null, NotificationDataProvider.EventType.Deleted);
            }
            catch(InvalidOperationException)
            {
                NotiLogger.Error($"Failed to Delete a notification ({uniqueId} {appID})");
            }
        }

        /// <summary>
        /// Sends the delete event of every notification to its target application.
        /// </summary>
        public void SendDeleteEventToAll()
        {
            // Only sends DeleteNotification events; the data stays until Delete or DeleteAll
            // removes it.
            var notificationList = NotificationDataProvider.GetNotificationEventArgsList();

            foreach (var noti in notificationList)
            {
                NotificationInfo info = new NotificationInfo(noti);
                if (info != null)
                {
                    SendEvent(info, UserEventType.DeleteNotification);
                }
            }

        }

        /// <summary>
        /// Called when user touch 'clear all' button
        /// </summary>
        public void DeleteAll()
        {
            // The provider's list is cleared first, using uid -1 with the DeleteAll event type,
            // then the listener removes every record.
            NotificationDataProvider.SyncronizeNotificationList(-1, null, NotificationDataProvider.EventType.DeleteAll);
            NotificationListenerManager.DeleteAll();
        }
        /// <summary>
        /// Called when the notification has been expired.
        /// </summary>
        public void DeleteExpiredNotifications()
        {
            IList<NotificationEventArgs> notificationList = null;
            try
            {
                // Any failure reading the list ends the pass without deleting anything.
                notificationList = NotificationDataProvider.GetNotificationEventArgsList();
            }
            catch (Exception)
            {
                NotiLogger.Debug($"canceled");
                return;
            }

            if (notificationList.Count == 0)
            {
                // don't call NotificationApp.Instance.ShowNotificationCenter()  
                return;
            }

            var logBuilder = new System.Text.StringBuilder();
            List<NotificationInfo> delList = null;
            // Expired entries are collected during the scan and deleted afterwards, so the list is
            // not changed while it is walked; the reverse scan makes deletions run from the last
            // entry to the first.
            for (int i = notificationList.Count-1; i >= 0; i--)
            {
                NotificationInfo info = new NotificationInfo(notificationList[i]);

                // Notifications without auto-remove never expire here, whatever their age.
                if (info.IsAutoRemove)
                {
                    // CreateTime is in ticks, so the difference is divided by TicksPerSecond and
                    // truncated: a gap of 905,000,000 ticks is 90 s, which counts as expired
                    // against a DataRemoveTimeOut of 90 or less.
                    long elapsedTime = (DateTime.Now.Ticks - info.CreateTime) / TimeSpan.TicksPerSecond;
                    var isExpired = elapsedTime >= info.DataRemoveTimeOut;
                    logBuilder.Append("uid : ").Append(info.UniqueId)
                         .Append(" elapseTime : ").Append(elapsedTime)
                         .Append(" DeleteTimeout : ").Append(info.DataRemoveTimeOut)
                         .Append(" IsExpired : ").Append(isExpired);
                    NotiLogger.Info(logBuilder.ToString());
                    logBuilder.Clear();

                    if (isExpired)
                    {
                        if (delList == null)
                        {
                            delList = new List<NotificationInfo>();
                        }
                        delList.Add(info);
                    }
                }
            }
            logBuilder = null;
            if (delList != null)
            {
                foreach (NotificationInfo info in delList)
                {
                    // Each expired notification gets a delete event, then removal from the
                    // listener and the provider; exceptions from these calls are not caught here.
                    SendEvent(info, UserEventType.DeleteNotification);
                    NotificationListenerManager.Delete(info.AppID, info.UniqueId);
                    NotificationDataProvider.SyncronizeNotificationList(info.UniqueId, null, NotificationDataProvider.EventType.Deleted);
                }
            }
        }
        #endregion
        /// <summary>
        /// A null info is logged and ignored; otherwise the AppControl response always comes before
        /// the optional listener user event.
        /// </summary>
        public void SendEvent(NotificationInfo info, UserEventType eventType)
        {
            if (info == null)
            {
                NotiLogger.Info("info is null !!");
                return;
            }

            // Send a response message like screen on/off to target appcontrol.
            // refer to https://developer.tizen.org/development/guides/native-application/content/notification#user-event-setting-table
            SendAppControlByEventType(info, eventType);

            if (info.HasEventFlag)
            {
                // Send a notification listener user event. refer to https://developer.tizen.org/development/guides/native-application/content/notification#user-interaction-event-listener
                SendEventInternal(info.UniqueId, eventType);
            }
            else
            {
                NotiLogger.Info($"HasEventFlag false");
            }
        }

        /// <summary>
        /// Listener failures are logged as warnings and not rethrown, so callers of SendEvent carry
        /// on.
        /// </summary>
        private void SendEventInternal(int uniqueNumber, UserEventType eventType)
        {
            try
            {
                NotiLogger.Info($"uid : {uniqueNumber} eventType : {eventType}");
                NotificationListenerManager.SendEvent(uniqueNumber, eventType);
            }
            catch (Exception e)
            {
                NotiLogger.Warn("SendEvent Failed " + e.Message);
            }
        }

        /// <summary>
        /// Returns quietly when the notification has no active style or the event type maps to no
        /// action.
        /// </summary>
        public void SendAppControlByEventType(NotificationInfo info, UserEventType eventType)
        {

            if (info == null || info.ActiveStyleArgs == null)
            {
                return;
            }

            AppControl appControl = null;
            // HiddenByUser, a click on the notification and all three button clicks share
            // HiddenByUserAction; any other type, such as DeleteNotification, leaves appControl
            // null so nothing is launched.
            switch (eventType)
            {
                case UserEventType.HiddenByTimeout:
                    appControl = info.ActiveStyleArgs.HiddenByTimeoutAction;
                    break;
                case UserEventType.HiddenByExternal:
                    appControl = info.ActiveStyleArgs.HiddenByExternalAction;
                    break;
                case UserEventType.HiddenByUser:
                case UserEventType.ClickOnNotification:
                case UserEventType.ButtonClicked01:
                case UserEventType.ButtonClicked02:
                case UserEventType.ButtonClicked03:
                    appControl = info.ActiveStyleArgs.HiddenByUserAction;
                    break;
            }

            if (appControl == null)
            {
                return;
            }

            try
            {
                // Launch failures are logged and swallowed.
                AppControl.SendLaunchRequest(appControl);
            }
            catch(Exception e)
            {
                NotiLogger.Error(e.ToString());
            }
        }
   }
}
