/*
 * Posts, updates and removes TV notifications through the Tizen notification API, and keeps a
 * record of the shared-resource image files tied to each notification tag. PostNotifcation asks
 * LoadNotification for any notification already under the request's tag, fills it in, then posts
 * or updates it and records its images through SetResourceInfo. DeleteNotification removes one
 * notification by tag, and DeleteNotificationByServiceId removes every listed notification whose
 * "vd_details" bundle has a matching service_id. CheckExpiredResource deletes the stored image
 * files and records of tags whose notification can no longer be loaded.
 */
using System;
using System.Collections.Generic;
using Tizen;
using Tizen.Applications;
using Tizen.Applications.Notifications;
using Tizen.TV.Application.Utility;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    internal class NotificationController
    {
        /// <summary>
        /// Builds a notification from notiInfo and either posts it or updates the one already
        /// stored under the same tag. When the post path finds notiInfo.Tag empty, it fills the tag
        /// with the same generated key LoadNotification looks up: the prefix, '&gt;', Title,
        /// '&gt;', ContentText. A later request with Title "A" and ContentText "B" therefore finds
        /// this notification and updates it instead of posting a second one.
        /// </summary>
        static public void PostNotifcation(NotificationInfo notiInfo)
        {
            ComUtil.LOGI();

            // The null test must run first because the second test reads notiInfo's properties. A
            // request that has only one of title or content text is still accepted.
            if (notiInfo == null || (string.IsNullOrEmpty(notiInfo.Title) && string.IsNullOrEmpty(notiInfo.ContentText)))
            {
                ComUtil.LOGE("notiInfo is null");
            }
            else
            {
                bool post; // post or update
                // post comes back true when nothing is stored under the tag and a new object was
                // created. It comes back false when an existing notification was loaded.
                Notification notification = LoadNotification(notiInfo, out post);

                notification.Title = notiInfo.Title;
                notification.Content = notiInfo.ContentText;
                notification.Icon = notiInfo.IconPath;
                notification.SubIcon = notiInfo.ThumbnailPath;
                notification.IsOngoing = false;
                // The timestamp is set on both paths, so an update also refreshes the shown time.
                SetNotificationTimeTag(notification);

                // Use GetActiveStyle & GetExtraData

                notification.AddStyle(GetActiveStyle(notiInfo));
                // This bundle carries the service_id that DeleteNotificationByServiceId later
                // matches, along with noti_type and the update_without_showing flag.
                notification.SetExtraData("vd_details", GetExtraData(notiInfo));

                if (post)
                {
                    // The generated tag must match the one LoadNotification builds, or the next
                    // identical request would not find this notification.
                    if (string.IsNullOrEmpty(notiInfo.Tag))
                    {
                        notiInfo.Tag = "com.quavilor.tv.notification-serviceapp>" + notiInfo.Title + ">" + notiInfo.ContentText;
                    }

                    notification.Tag = notiInfo.Tag;

                    ComUtil.LOGI("Post : notification.Tag:" + notification.Tag + ", notiInfo.ContentText : " + notiInfo.ContentText);

                    // Called after the tag is filled in, because SetResourceInfo records images
                    // only for a non-empty Tag.
                    SetResourceInfo(notiInfo);
                    NotificationManager.Post(notification);
                }
                else
                {
                    // notiInfo.Tag is not filled in on this path, so if the caller gave no tag,
                    // SetResourceInfo records nothing.
                    SetResourceInfo(notiInfo);
                    NotificationManager.Update(notification);

                    ComUtil.LOGI("Update : notification.Tag:" + notification.Tag + ", notiInfo.ContentText : " + notiInfo.ContentText);
                }

                // Disposed only after Post or Update has used the object.
                notification.Dispose();
            }
        }

        /// <summary>
        /// Removes the notification stored under tag and ignores a null tag. Failures from Load or
        /// Delete are logged and swallowed; an ArgumentException is logged as the notification not
        /// existing.
        /// </summary>
        static public void DeleteNotification(string tag)
        {
            if (tag == null)
                return;

            ComUtil.LOGI("tag:" + tag);
            try
            {
                Notification noti = NotificationManager.Load(tag);
                if (noti != null)
                {
                    NotificationManager.Delete(noti);
                    noti.Dispose();
                }
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE("noti not exist:" + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (InvalidOperationException e)
            {
                ComUtil.LOGE(e.Message);
            } 
        }

        /// <summary>
        /// Deletes each listed notification whose vd_details bundle holds a service_id equal to
        /// serviceId, and ignores a null serviceId. Each item has its own try block, so a
        /// notification without vd_details, or a failed delete, is logged and the loop goes on to
        /// the next one.
        /// </summary>
        static public void DeleteNotificationByServiceId(string serviceId)
        {
            if (serviceId == null)
                return;

            // This removal uses the listener API, which identifies a notification by app id and
            // UniqueNumber rather than by tag. Matching notifications are therefore found whatever
            // their tags are.
            IList<Tizen.Applications.NotificationEventListener.NotificationEventArgs> list = Tizen.Applications.NotificationEventListener.NotificationListenerManager.GetList();
            if (list != null)
            {
                foreach (var noti in list)
                {
                    try
                    {
                        Bundle ExtraData = noti.GetExtraData("vd_details");
                        // The double GetItem null check keeps Equals from being called on a
                        // missing item. A match needs the stored object to equal serviceId.
                        if (ExtraData != null && ExtraData.GetItem("service_id") != null && ExtraData.GetItem("service_id").Equals(serviceId))
                        {
                            Tizen.Applications.NotificationEventListener.NotificationListenerManager.Delete("com.quavilor.tv.notification-serviceapp", noti.UniqueNumber);
                            ComUtil.LOGI("delete noti:" + noti.Tag);
                        }
                    }
                    catch (ArgumentException e)
                    {
                        ComUtil.LOGI("vd_details not exist:" + e.Message);
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        ComUtil.LOGE(e.Message);
                    }
                    catch (InvalidOperationException e)
                    {
                        ComUtil.LOGE(e.Message);
                    }
                }

                list.Clear();
            }
        }

        /// <summary>
        /// Cleans up image files for notifications that are gone. Each tag stored in ResourceDB is
        /// probed with NotificationManager.Load: a successful load leaves the tag alone, and an
        /// ArgumentException makes DeleteResource remove its files and record. Only
        /// ArgumentException is caught here, so any other exception from Load leaves the loop and
        /// reaches the caller.
        /// </summary>
        static public void CheckExpiredResource()
        {
            IList<string> resourceList = ResourceDB.Instance.GetResourceList();

            if (resourceList != null)
            {
                foreach (var tag in resourceList)
                {
                    try
                    {
                        // The loaded object is disposed at once, because it is needed only to
                        // prove the tag still exists.
                        Notification noti = NotificationManager.Load(tag);
                        if (noti != null)
                        {
                            ComUtil.LOGI("exist tag:" + tag);
                            noti.Dispose();
                        }
                    }
                    catch (ArgumentException arge)
                    {
                        ComUtil.LOGI("expired tag:" + arge.Message);
                        DeleteResource(tag);
                    }
                }

                resourceList.Clear();
            }
        }

        /// <summary>
        /// Deletes the icon and thumbnail files recorded for tag, skipping empty paths and files
        /// that are already missing, then removes the tag's record. The files go first so their
        /// paths are still known when they are deleted.
        /// </summary>
        static private void DeleteResource(string tag)
        {
            ResourceDB.Instance.GetResource(tag, out var icon, out var thumbnail);

            if (!string.IsNullOrEmpty(icon) && System.IO.File.Exists(icon))
            {
                System.IO.File.Delete(icon);
            }

            if (!string.IsNullOrEmpty(thumbnail) && System.IO.File.Exists(thumbnail))
            {
                System.IO.File.Delete(thumbnail);
            }

            ResourceDB.Instance.DeleteResource(tag);

            ComUtil.LOGI("delete resource:" + tag);
        }

        /// <summary>
        /// Looks up an existing notification by tag, using the same generated default tag as
        /// PostNotifcation when notiInfo.Tag is empty, and sets post to false if one is found. A
        /// null result or any of the three caught exceptions falls through to a fresh Notification
        /// with post set to true. The caller always gets an object, and post is always assigned.
        /// </summary>
        static private Notification LoadNotification(NotificationInfo notiInfo, out bool post)
        {
            Notification notification;
            string tag = notiInfo.Tag;
            if (string.IsNullOrEmpty(tag))
            {
                tag = "com.quavilor.tv.notification-serviceapp>" + notiInfo.Title + ">" + notiInfo.ContentText;
            }

            ComUtil.LOGI("tag: " + tag);

            try
            {
                notification = NotificationManager.Load(tag);
                if (notification != null)
                {
                    ComUtil.LOGI("Loaded from NotificationManger");
                    // A flag left on the loaded notification by an earlier hidden update is
                    // cleared here. GetExtraData adds it again only if this request is also not
                    // visible.
                    RemoveInvalidKeyInExtraData(notification);
                    post = false;
                    return notification;
                }
            }
            catch (ArgumentException arge)
            {
                ComUtil.LOGE("error:" + arge.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (InvalidOperationException e)
            {
                ComUtil.LOGE(e.Message);
            }

            ComUtil.LOGI("Create new Notification");
            post = true;
            return new Notification();
        }

        /// <summary>
        /// Removes update_without_showing from the notification's vd_details bundle when it is
        /// present. Any exception from GetExtraData is swallowed and treated like a missing bundle,
        /// which leaves the notification unchanged.
        /// </summary>
        static private void RemoveInvalidKeyInExtraData(Notification noti)
        {
            Bundle vdDetails = null;
            try
            {
                vdDetails = noti.GetExtraData("vd_details");
            }
            catch
            {
            }

            if (vdDetails == null)
                return;

            if (vdDetails.TryGetItem("update_without_showing", out string value))
            {
                ComUtil.LOGI("Remove update_without_showing from ExtraData");

                vdDetails.RemoveItem("update_without_showing");
            }
        }

        /// <summary>
        /// Builds the active style. Auto-remove and the hide and delete timeouts come from
        /// notiInfo, 10 and 10 by default, and the first button is the default one. Each ButtonInfo
        /// becomes a ButtonAction whose index is its list position cast to ButtonIndex.
        /// </summary>
        static private Notification.ActiveStyle GetActiveStyle(NotificationInfo notiInfo)
        {
            if (notiInfo == null)
            {
                throw new ArgumentNullException();
            }

            Notification.ActiveStyle activeStyle = new Notification.ActiveStyle();
            activeStyle.IsAutoRemove = notiInfo.AutoRemove;
            activeStyle.DefaultButton = ButtonIndex.First;

            activeStyle.SetRemoveTime(notiInfo.HideTimeOut, notiInfo.DeleteTimeOut);

            IList<NotificationInfo.ButtonInfo> list = notiInfo.GetButtonList();
            if (list != null)
            {
                // The array is sized by ButtonCount, which equals the list's Count whenever the
                // list is non-null, so list[i] stays in range. For example, two buttons get
                // positions 0 and 1.
                Notification.ButtonAction[] buttonActions = new Notification.ButtonAction[notiInfo.ButtonCount];
                for (int i = 0; i < notiInfo.ButtonCount; i++)
                {
                    buttonActions[i] = new Notification.ButtonAction();
                    buttonActions[i].Index = (ButtonIndex)i;
                    buttonActions[i].Text = list[i].name;
                    // A button without an AppControl keeps the ButtonAction's own default Action.
                    if (list[i].appControl != null)
                    {
                        buttonActions[i].Action = list[i].appControl;
                    }
                    ComUtil.LOGI("Add Button: " + buttonActions[i].Text);
                    activeStyle.AddButtonAction(buttonActions[i]);
                }
            }

            return activeStyle;
        }

        /// <summary>
        /// Builds a new vd_details bundle on each call. It adds service_id only when the service
        /// info has a non-empty id, noti_type when one is set, and update_without_showing = "1"
        /// only when VisibleState is false. If none of these apply, the bundle comes back empty.
        /// </summary>
        static private Bundle GetExtraData(NotificationInfo notiInfo)
        {
            Bundle ExtraData = new Bundle();
            if (notiInfo.ServiceInfo != null && !string.IsNullOrEmpty(notiInfo.ServiceInfo.service_id))
            {
                ExtraData.AddItem("service_id", notiInfo.ServiceInfo.service_id);
                ComUtil.LOGI("ExtraData: service_id: " + notiInfo.ServiceInfo.service_id);
            }

            if (!string.IsNullOrEmpty(notiInfo.NotiType))
            {
                ExtraData.AddItem("noti_type", notiInfo.NotiType);
                ComUtil.LOGI("ExtraData: noti_type: " + notiInfo.NotiType);
            }

            if (!notiInfo.VisibleState)
            {
                ExtraData.AddItem("update_without_showing", "1");
            }

            return ExtraData;
        }

        /// <summary>
        /// Records icon and thumbnail paths under notiInfo.Tag, but only paths that contain the
        /// shared-resource path. Nothing is written when the tag is empty or neither path
        /// qualifies. An existing record is updated, otherwise a new one is inserted. For example,
        /// a shared-resource icon with a thumbnail elsewhere is stored as icon plus null thumbnail.
        /// </summary>
        static void SetResourceInfo(NotificationInfo notiInfo)
        {
            string icon = null;
            string thumbnail = null;

            if (!string.IsNullOrEmpty(notiInfo.IconPath) && notiInfo.IconPath.Contains(Resource.Path.SharedRes))
            {
                ComUtil.LOGI("icon:" + notiInfo.IconPath);
                icon = notiInfo.IconPath;
            }
            if (!string.IsNullOrEmpty(notiInfo.ThumbnailPath) && notiInfo.ThumbnailPath.Contains(Resource.Path.SharedRes))
            {
                ComUtil.LOGI("thumbnail:" + notiInfo.ThumbnailPath);
                thumbnail = notiInfo.ThumbnailPath;
            }

            if (!string.IsNullOrEmpty(notiInfo.Tag))
            {
                if (!string.IsNullOrEmpty(icon) || !string.IsNullOrEmpty(thumbnail))
                {
                    if (ResourceDB.Instance.IsExistResource(notiInfo.Tag))
                    {
                        ResourceDB.Instance.UpdateResource(notiInfo.Tag, icon, thumbnail);
                    }
                    else
                    {
                        ResourceDB.Instance.InsertResource(notiInfo.Tag, icon, thumbnail);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the timestamp from TimeUtil.CurrentTime. If reading or assigning that value throws
        /// any exception, DateTime.Now is used instead.
        /// </summary>
        public static void SetNotificationTimeTag(Notification notification)
        {
            try
            {
                ComUtil.LOGI($"Set the timestamp of {notification.Tag}, TimeUtil.CurrentTime:{TimeUtil.CurrentTime}");
                notification.TimeStamp = TimeUtil.CurrentTime;
            }
            catch (Exception e)
            {
                ComUtil.LOGI($"Exception occur: {e}, Set the timestamp of {notification.Tag}, DateTime.Now:{DateTime.Now}");
                notification.TimeStamp = DateTime.Now;
            }
        }
    }
}
