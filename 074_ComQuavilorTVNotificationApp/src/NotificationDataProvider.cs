/*
 * Keeps a cached list of platform notifications in step with the notification listener, screens
 * each incoming notification and passes the accepted ones to the view layer. Init subscribes to
 * the listener's Added, Updated and Deleted events, and if that throws InvalidOperationException
 * it starts a 2000 ms retry timer. Added and updated notifications go through the nested verifier;
 * denied ones are reported to NotificationDataController as Denied and deleted from the platform,
 * and allowed ones reach ViewManager. The list is fetched lazily by LoadNotificationList, capped
 * at 99 entries and its size written to a system setting, after which events edit it in place
 * through SyncronizeNotificationList. All state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications.NotificationEventListener;

using Tizen.TV.System.Information;
using Tizen.NUI;

namespace Com.Quavilor.TV.NotificationApp
{
    public static class NotificationDataProvider
    {
        /// <summary>
        /// -99 marks that no add event has been seen yet. The first added notification's unique
        /// number is stored here, and OnNotificationAdded then drops any later add event carrying
        /// that same number.
        /// </summary>
        public static int initialUniqueNumber = -99;
#pragma warning disable CS0414 // The field 'NotificationDataProvider.isAddEventHandleWorking' is assigned but its value is never used
        public static bool isAddEventHandleWorking = false;
#pragma warning restore CS0414 // The field 'NotificationDataProvider.isAddEventHandleWorking' is assigned but its value is never used

        //UX perference : counting app noti list from NotiApp instead of AceMaster
        public static bool ManageNotificationCount = true;

        /// <summary>
        /// Decides whether a notification may be shown, from its icon paths, the optional VD
        /// details bundle, the owning service's on/off option and the signed-in account.
        /// </summary>
        private class NotificationVerifier
        {
            public enum VerificationResult
            {
                Allowed,
                Denied
            }

            /// <summary>
            /// Checks run in order: icon paths first, then the bundle. A failed bundle lookup or a
            /// bundle without service_id is treated as a system notification and is allowed.
            /// Otherwise IsAllowedNotification decides. details is null when the icon check denies,
            /// and also in the system case when there is no bundle.
            /// </summary>
            public static VerificationResult VerifyNotification(NotificationEventArgs e, out Models.NotificationInfo.VdDetails details)
            {
                if (!CheckSmackSecurity(e))
                {
                    details = null;
                    return VerificationResult.Denied;
                }
                Tizen.Applications.Bundle extraData = null;
                string serviceid;
                bool ret = e.TryGetVDDetails(out extraData);
                // The short-circuit keeps TryGetItem from running when TryGetVDDetails fails.
                // Either way, this branch never denies.
                if (!ret || !extraData.TryGetItem("service_id", out serviceid))
                {
                    bool hasBundle = extraData != null;
                    NotiLogger.Info("system notification hasBundle ? " + hasBundle);

                    if (hasBundle)
                        details = new Models.NotificationInfo.VdDetails(extraData);
                    else
                        details = null;

                    return VerificationResult.Allowed;
                }

                NotiLogger.Info("service notification");

                details = new Models.NotificationInfo.VdDetails(extraData);

                return (IsAllowedNotification(details) ? VerificationResult.Allowed : VerificationResult.Denied);
            }

            /// <summary>
            /// A null details is allowed. Otherwise the service id must resolve through
            /// ServiceManager to a service whose on/off option is true, so a null id is denied. A
            /// non-null ssoId must also equal the current login id. When that id cannot be read it
            /// comes back null, so any non-null ssoId is then denied.
            /// </summary>
            public static bool IsAllowedNotification(Models.NotificationInfo.VdDetails details)
            {
                if (details == null)
                {
                    return true;
                }

                NotiLogger.Info("ServiceId : " + details.serviceid);

                Models.ServiceInfo service = (details.serviceid == null) ? null : ServiceManager.GetService(details.serviceid);
                if (service == null || !service.service_onoff_option)
                {
                    NotiLogger.Error("this notification is not allowed.");
                    return false;
                }

                if(details.ssoId != null)
                {
                    string ssoId = GetCurrentSsoId();
                    NotiLogger.Info("data.ssoId : " + details.ssoId);
                    if (details.ssoId != ssoId)
                    {
                        NotiLogger.Error("the accout(" + details.ssoId + ") doesn't match the current account(" + ssoId + ").");
                        return false;
                    }
                }
                return true;
            }
            
            /// <summary>
            /// Returns the login id only when GetLoginInfo reports the no-error code. Other codes
            /// and the two caught exception types give null.
            /// </summary>
            private static string GetCurrentSsoId()
            {
                try {
                    Tizen.TV.Service.Sso.Sso.LoginInfo loginInfo;

                    if (Tizen.TV.Service.Sso.Sso.GetLoginInfo(out loginInfo) == (int)Tizen.TV.Service.Sso.Sso.ApiError.Sso_API_ERROR_None)
                    {
                        return loginInfo.LoginId;
                    }
                } catch (System.InvalidOperationException e)
                {
                    NotiLogger.Error("Failed to get sso id : InvaildOperationException - " + e.Message);
                }
                catch (System.PlatformNotSupportedException e)
                {
                    NotiLogger.Error("Failed to get sso id : PlatformNotSupportedException - " + e.Message);
                }
                return null;
            }
            /// <summary>
            /// Denies a notification when its Icon or SubIcon contains the secure-data path as a
            /// substring. A null icon counts as not containing it.
            /// </summary>
            private static bool CheckSmackSecurity(NotificationEventArgs e)
            {
                string securePath = "zone/template/securedata";

                if ((e.Icon?.Contains(securePath) ?? false) ||
                    (e.SubIcon?.Contains(securePath) ?? false))
                {
                    NotiLogger.Error(e.AppID + " request wrong icon path : " + e.Icon + " / " + e.SubIcon);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Set only after all three listener handlers have been attached. Init and the retry timer
        /// use it to stop retrying.
        /// </summary>
        internal static bool IsInitialized { get; set; } = false;

        /// <summary>
        /// Only Loaded makes LoadNotificationList return early. After Failed, the next call tries
        /// GetList again.
        /// </summary>
        internal enum NotificationListLoadState
        {
            UnLoaded,
            Loaded,
            Failed,
        }

        internal static NotificationListLoadState ListState { get; private set; } = NotificationListLoadState.UnLoaded;
        private static IList<NotificationEventArgs> notificationList;
        /// <summary>
        /// Starting with an empty list lets Count and FindIndex work before the first load, and
        /// after a failed one.
        /// </summary>
        static NotificationDataProvider()
        {
            notificationList = new List<NotificationEventArgs> { };
        }


        /// <summary>
        /// Holds at most one retry timer. CreateRetryTimer does nothing while this is set.
        /// </summary>
        private static Timer uiThreadTimer;

        internal enum EventType
        {
            Added,
            Updated,
            Deleted,
            DeleteAll
        };

        /// <summary>
        /// Calling this again once registered does nothing. If registration throws
        /// InvalidOperationException, the retry timer calls TryRegisterNotificationEvents every
        /// 2000 ms until this succeeds.
        /// </summary>
        public static void Init()
        {
            if(IsInitialized)
                return;

            NotiLogger.Info("register NotificationListenerManager events ...");
            try
            {
                NotificationListenerManager.Added += OnNotificationAdded;
                NotificationListenerManager.Updated += OnNotificationUpdated;
                NotificationListenerManager.Deleted += OnNotificationDeleted;
                IsInitialized = true;
            }
            catch (InvalidOperationException e)
            {
                NotiLogger.Error("DataProviderMaster is not ready " + e.Message);
                CreateRetryTimer(TryRegisterNotificationEvents);
            }
        }

        /// <summary>
        /// Returns the cached list instance itself. Later events change it in place, but a fresh
        /// GetList in LoadNotificationList replaces the field with a new instance.
        /// </summary>
        public static IList<NotificationEventArgs> GetNotificationEventArgsList()
        {
            NotiLogger.Info("GetList");
            LoadNotificationList();
            return notificationList;
        }

        /// <summary>
        /// If loading failed, this counts whatever the list held before, which is empty if nothing
        /// was ever loaded.
        /// </summary>
        public static int GetNotificationCount()
        {
            LoadNotificationList();
            return notificationList.Count;
        }

        /// <summary>
        /// Applies one listener event to the cached list. It returns early on flip devices, when
        /// ManageNotificationCount is off, or when the list could not be loaded. The count setting
        /// is written only when the list length may have changed.
        /// </summary>
        internal static void SyncronizeNotificationList(int uniqueNumber, EventArgs e, EventType eventType)
        {
            if (SystemConfig.IsFlip)
            {
                return;
            }

            if (!ManageNotificationCount)
            {
                return;
            }
            LoadNotificationList();

            if (ListState != NotificationListLoadState.Loaded)
            {
                return;
            }

            NotiLogger.Info("ProcessEvent");

            bool isChanged = true;
            int index;
            switch (eventType)
            {
                case EventType.Added:
                case EventType.Updated:
                    index = FindIndex(uniqueNumber);
                    // Added and Updated need full NotificationEventArgs. Any other argument type
                    // leaves the list untouched.
                    if (!(e is NotificationEventArgs args))
                    {
                        return;
                    }

                    if (index == -1)
                    {
                        if (eventType == EventType.Added)
                        {
                            // New entries go to the front, so the list runs from newest to oldest.
                            // For example, a 99-entry list grows to 100 here, and
                            // CheckNotificationLimit then trims index 99 back off.
                            notificationList.Insert(0, args);
                            CheckNotificationLimit(ref notificationList);
                        }
                        else
                        {
                            NotiLogger.Error($"notification not found. ({uniqueNumber})");
                            isChanged = false;
                        }
                    }
                    else
                    {
                        // An update replaces the entry at the same position. The length is
                        // unchanged, so the count setting is not rewritten.
                        notificationList.RemoveAt(index);
                        notificationList.Insert(index, args);
                        isChanged = false;
                    }
                    break;
                case EventType.Deleted:
                    index = FindIndex(uniqueNumber);
                    if (index == -1)
                    {
                        NotiLogger.Debug($"notification not found. ({uniqueNumber})");
                        isChanged = false;
                    }
                    else
                        notificationList.RemoveAt(index);
                    break;
                case EventType.DeleteAll:
                    // Clearing always changes the stored count, so isChanged stays true.
                    notificationList.Clear();
                    break;
            }

            if (isChanged)
            {
                SetNotificationCount(notificationList.Count);
            }

        }

        /// <summary>
        /// Adds an Item received from the repository and Inserts it at the top of the Notification List.
        /// Notifies the View Manager that a change has taken place to show an alert, and 
        /// Notification List is updated with the added Item at the top.
        /// </summary>
        /// <param name="e">the added notification event args</param>
        internal static void ProcessNotificationAddEvent(NotificationEventArgs e)
        {
            NotiLogger.Error("Added Noti Info : Caller : " + e.AppID + " Title : " + e.Title + " Message : " + e.Content
                + " / Tag : " + e.Tag + " / UniqueNumber :" + e.UniqueNumber);
            NotiLogger.Error("    Icon: " + e.Icon + " SubIcon: " + e.SubIcon);

            // Data flow:  NotificationDataControllr (Master) <-> NotificationDataProvider (UI App) <-> ViewManager

            Models.NotificationInfo.VdDetails details;
            // Runs the same verification as OnNotificationUpdated.
            NotificationVerifier.VerificationResult verificationResult = NotificationVerifier.VerifyNotification(e, out details);

            // A denied notification is never added to the list or shown. It is reported as Denied
            // and removed from the platform.
            if (verificationResult == NotificationVerifier.VerificationResult.Denied)
            {
                Models.NotificationInfo info = new Models.NotificationInfo(e) { Details = details };
                NotificationDataController.Instance.SendEvent(info, UserEventType.Denied);
                NotificationListenerManager.Delete(e.AppID, e.UniqueNumber);
                return;
            }

            var newNotiInfo = new Models.NotificationInfo(e) { Details = details };

            // This guard keeps the add path from loading the whole list itself. Syncing happens
            // only once a list is already cached.
            if (ListState == NotificationListLoadState.Loaded)
            {
                // Update notification list
                SyncronizeNotificationList(e.UniqueNumber, e, EventType.Added);
            }

            // Inform the ViewManager
            ViewManager.Instance.OnNotificationAdded(newNotiInfo);
        }

        /// <summary>
        /// When ManageNotificationCount is off, or on flip devices, the state is marked Loaded
        /// without fetching. The list then stays as it was, which is empty at start.
        /// </summary>
        internal static void LoadNotificationList()
        {
            if (ListState == NotificationListLoadState.Loaded)
                return;

            if (!ManageNotificationCount)
            {
                if (ListState != NotificationListLoadState.Loaded)
                {
                    ListState = NotificationListLoadState.Loaded;
                }

                NotiLogger.Warn("ManageNotificationCount Option is false");
                return;
            }

            if (SystemConfig.IsFlip)
            {
                NotiLogger.Warn("NotificationList is not provided in case of Flip");

                ListState = NotificationListLoadState.Loaded;
                return;
            }

            try
            {
                // This replaces the list reference, so a list returned earlier by
                // GetNotificationEventArgsList no longer receives updates.
                notificationList = NotificationListenerManager.GetList();
            }
            catch (Exception)
            {
                Tizen.InternalLog.Error("NOTIFICATION_UI_APP", "Failed to get notification list.");
                ListState = NotificationListLoadState.Failed;
                return;
            }
            
            // Capping before counting keeps the value written to the setting at 99 or below.
            CheckNotificationLimit(ref notificationList);
            SetNotificationCount(notificationList.Count);
            ListState = NotificationListLoadState.Loaded;
            NotiLogger.Info("Done");
        }

        /// <summary>
        /// Called when a notification is Added.
        /// </summary>
        /// <param name="sender">Sender of the event (NotificationListenerManager)</param>
        /// <param name="e">Event arguments</param>
        internal static void OnNotificationAdded(object sender, NotificationEventArgs e)
        {
            NotiLogger.Error($"Added Noti Info : Caller : {e.AppID}, Title : {e.Title}, Message : {e.Content}, / Tag : {e.Tag}, / UniqueNumber : {e.UniqueNumber}");

            isAddEventHandleWorking = true;
            // For example, if the first add event carries number 5, it is stored and processed,
            // and any later add event with number 5 returns here without processing.
            if (initialUniqueNumber == e.UniqueNumber) {
	            return;
	        }
	        if (initialUniqueNumber == -99) {
	            initialUniqueNumber = e.UniqueNumber;
	        }
	        ProcessNotificationAddEvent(e);
        }

        /// <summary>
        /// Re-verifies an updated notification, because its bundle may have changed. The view is
        /// told before the cached list is synced.
        /// </summary>
        private static void OnNotificationUpdated(object sender, NotificationEventArgs e)
        {
            NotiLogger.Info("OnNotificationUpdated");
            Models.NotificationInfo.VdDetails details;
            NotificationVerifier.VerificationResult verified = NotificationVerifier.VerifyNotification(e, out details);

            if (verified == NotificationVerifier.VerificationResult.Denied)
            {
                Models.NotificationInfo info = new Models.NotificationInfo(e) { Details = details };
                NotificationDataController.Instance.SendEvent(info, UserEventType.Denied);
                NotificationListenerManager.Delete(e.AppID, e.UniqueNumber);
                return;
            }

            var newNotiInfo = new Models.NotificationInfo(e) { Details = details };
            ViewManager.Instance.OnNotificationUpdate(newNotiInfo);

            SyncronizeNotificationList(e.UniqueNumber, e, EventType.Updated);
        }


        /// <summary>
        /// Deletions are not verified. The cached list is synced first, then the view is told which
        /// unique number went away.
        /// </summary>
        private static void OnNotificationDeleted(object sender, NotificationDeleteEventArgs e)
        {
            SyncronizeNotificationList(e.UniqueNumber, e, EventType.Deleted);
            ViewManager.Instance.OnNotificationDeleted(e.UniqueNumber);
        }

        /// <summary>
        /// Reads the current setting first and writes only when the value differs, so unchanged
        /// counts cause no setting write.
        /// </summary>
        private static void SetNotificationCount(int count)
        {
            int currentCount;
            SystemSettings.GetValueInt(SystemSettingsKey.InternalNotificationCount, out currentCount);
            if (count == currentCount)
                return;
            SystemSettings.SetValueInt(SystemSettingsKey.InternalNotificationCount, count);
            NotiLogger.Info(count.ToString());
        }

        /// <summary>
        /// Trims the list to 99 entries by repeatedly removing index 99, the 100th and oldest
        /// entry. Each removed notification is reported as Denied and deleted from the platform
        /// before it is dropped locally. For example, 101 entries lead to two passes. The ref
        /// parameter shadows the field, and the list is changed in place.
        /// </summary>
        private static void CheckNotificationLimit(ref IList<NotificationEventArgs> notificationList)
        {
            if (notificationList == null)
                return;

            NotiLogger.Info("Check maximum number of notifications");

            while (notificationList.Count > 99)
            {
                NotificationEventArgs staleNoti = notificationList[99];
                NotiLogger.Info($"maximum count of notifications has been reached. " +
                                   $"deletes oldest noti. UniqueNumber({staleNoti.UniqueNumber}) " +
                                   $"AppID({staleNoti.AppID}) Message({staleNoti.Content})");

                Models.NotificationInfo staleNotiInfo = new Models.NotificationInfo(staleNoti);

                // request to delete the noti in different components
                NotificationDataController.Instance.SendEvent(staleNotiInfo, UserEventType.Denied);
                NotificationListenerManager.Delete(staleNoti.AppID, staleNoti.UniqueNumber);

                // must be handling only noti in the list.
                notificationList.RemoveAt(99);
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry with a matching unique number, or -1 when there
        /// is none.
        /// </summary>
        private static int FindIndex(int uniqueNumber)
        {
            for (int i = 0; i < notificationList.Count; i++)
            {
                if (notificationList[i].UniqueNumber == uniqueNumber)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returning true from the tick handler keeps the NUI timer running, and returning false
        /// stops it.
        /// </summary>
        private static void CreateRetryTimer(EventHandlerWithReturnType<object, Timer.TickEventArgs, bool> callback)
        {
            if (uiThreadTimer == null)
            {
                uiThreadTimer = new Timer(2000);
                uiThreadTimer.Tick += callback;
                uiThreadTimer.Start();
            }
        }

        /// <summary>
        /// Clearing the field lets a later CreateRetryTimer create a new timer.
        /// </summary>
        internal static void RemoveRetryTimer()
        {
            if (uiThreadTimer != null)
            {
                uiThreadTimer.Stop();
                uiThreadTimer.Dispose();
                uiThreadTimer = null;
            }
        }

        /// <summary>
        /// While registration keeps failing, this calls Init and returns true to keep ticking. Init
        /// will not start a second timer because one already exists. Success is noticed on the
        /// following tick, which removes the timer and returns false.
        /// </summary>
        private static bool TryRegisterNotificationEvents(object source, Timer.TickEventArgs e)
        {
            if (!IsInitialized)
            {
                Init();
                return true;
            }
            else
            {
                NotiLogger.Error("DataProviderMaster is now available");
                RemoveRetryTimer();
                return false;
            }
        }
    }
}
