/*
 * Turns a posted notification into a reminder: it looks the notification up by tag, schedules a
 * Tizen alarm carrying it 30 minutes later, and removes it from the tray. The nested
 * AlarmManagerEx keeps one record per tag, holding the alarm id and the notification's original
 * timestamp. Each record lives both in a static dictionary and as a small file under /tmp/, so it
 * survives a restart of the service. The dictionary is rebuilt from those files the first time
 * AlarmManagerEx is used. Adds and removals write the dictionary and the files together, and a
 * record whose alarm is no longer scheduled is dropped when it is looked up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tizen.Applications;
using Notification = Tizen.Applications.Notifications.Notification;
using NotificationManager = Tizen.Applications.Notifications.NotificationManager;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    public static class NotificationRemindController
    {
        /// <summary>
        /// Delay handed to AlarmManager.CreateAlarm, in seconds: 30 * 60 = 1800.
        /// </summary>
        private const int SECONDS_IN_30MIN = 30 * 60;
        public const string KEY_NOTIFICATION_REMIND_REQUESTED = "KEY_NOTIFICATION_REMIND_REQUESTED";

        #region Alarm

        /// <summary>
        /// Does nothing when the tag is null, empty or matches no posted notification, since
        /// LoadNotification returns null then. The alarm is created from the notification before
        /// the notification is deleted and disposed, so it is scheduled while the object still
        /// holds its data. A failed delete is only logged, and the object is still disposed.
        /// </summary>
        public static void SetRemind(string notificationTag)
        {
            var notification = LoadNotification(notificationTag);
            if (notification == null)
            {
                return;
            }

            AlarmManagerEx.SetAlarm(SECONDS_IN_30MIN, notification);
            try
            {
                NotificationManager.Delete(notification);
            }
            catch (InvalidOperationException)
            {
                ComUtil.LOGE("Failed to delete a notifciation");
            }
            notification.Dispose();
        }

        /// <summary>
        /// Cancels the scheduled alarm recorded for this tag, if any, and drops its record; a null
        /// tag is ignored.
        /// </summary>
        public static void CancelRemind(string notificationTag)
        {
            AlarmManagerEx.Cancel(notificationTag);
        }
        /// <summary>
        /// Cancels alarms through AlarmManager.CancelAll and wipes every stored reminder record,
        /// not only the record of one tag.
        /// </summary>
        public static void CancelAllReminds()
        {
            ComUtil.LOGI("CancelAll");
            AlarmManagerEx.CancelAllAlarms();
        }

        /// <summary>
        /// Returns null instead of throwing, both for a null or empty tag and for any exception
        /// from NotificationManager.Load, so callers need only a null check.
        /// </summary>
        private static Notification LoadNotification(string notificationTag)
        {
            if (string.IsNullOrEmpty(notificationTag))
            {
                ComUtil.LOGE("Failed to load notification. argument is null");
                return null;
            }

            try
            {
                return NotificationManager.Load(notificationTag);
            }
            catch
            {
                ComUtil.LOGE("Failed to load a notification. matched notification("
                    + notificationTag + ") not found");
                return null;
            }
        }


        #region AlarmManagerEx
        /// <summary>
        /// Keeps a tag-to-alarm record in step with the alarms registered in AlarmManager. The
        /// in-memory dictionary and the /tmp/ files are changed together by WriteAlarmInfo,
        /// DeleteAlarmInfo and CancelAllAlarms.
        /// </summary>
        private static class AlarmManagerEx
        {
            #region DataStructures

            /// <summary>
            /// Read-only record of one scheduled reminder: the notification tag, the alarm id and
            /// the notification's TimeStamp stored as DateTime ticks. Storing ticks lets it be
            /// written as text and rebuilt with new DateTime(ticks).
            /// </summary>
            private class AlarmInfo
            {
                /// <summary>
                /// Builds the record from a freshly created alarm and the notification it carries.
                /// </summary>
                public AlarmInfo(Alarm alarm, Notification notification) :
                    this(notification.Tag, alarm.AlarmId, notification.TimeStamp.Ticks)
                {
                }

                public AlarmInfo(string notificationTag, int alarmID, long notificationTimeStamp)
                {
                    NotificationTag = notificationTag;
                    AlarmID = alarmID;
                    NotificationTimeStamp = notificationTimeStamp;
                }

                public int AlarmID
                {
                    get;
                }

                public long NotificationTimeStamp
                {
                    get;
                }

                public string NotificationTag
                {
                    get;
                }
            }
            #endregion

            #region public methods
            /// <summary>
            /// delay is in seconds. When a still-scheduled alarm exists for this tag, the
            /// notification's TimeStamp is reset to the stored ticks, so reminding the same
            /// notification again keeps the time of its first reminder; stored ticks of 5000 become
            /// new DateTime(5000). SetNotificationTimeTag is called only when there is no such
            /// record.
            /// </summary>
            public static void SetAlarm(int delay, Notification notification)
            {
                ComUtil.LOGI("CreateAlarm " + notification.Tag
                    + ", " + notification.Title
                    + ", " + notification.TimeStamp.ToString());

                // If the notification already has an alarm, keep the timeStamp of the earlier one.
                var prevScheduledAlarmInfo = GetAlarm(notification.Tag);
                if (prevScheduledAlarmInfo != null)
                {
                    ComUtil.LOGI(string.Format("Update the timestamp of {0}, prevScheduledAlarmInfo.NotificationTimeStamp:{1}",
                        notification.Tag, prevScheduledAlarmInfo.NotificationTimeStamp));
                    notification.TimeStamp = new DateTime(prevScheduledAlarmInfo.NotificationTimeStamp);
                }
                else
                {
                    NotificationController.SetNotificationTimeTag(notification);
                }

                try
                {
                    // The record is written only after CreateAlarm succeeds, because it needs the
                    // new alarm's id. If CreateAlarm throws InvalidOperationException, any earlier
                    // record stays as it was.
                    var alarm = AlarmManager.CreateAlarm(delay, notification);
                    WriteAlarmInfo(alarm, notification);
                }
                catch (InvalidOperationException e)
                {
                    ComUtil.LOGE("Failed to register a notification to remind. " + e);
                }
            }

            public static void Cancel(string notificationTag)
            {
                if (notificationTag == null)
                {
                    return;
                }

                // Looks up the scheduled alarm by the id saved for this tag and cancels the first
                // match. An exception here is logged, and execution then falls through to delete
                // the record.
                if (alarmHistory.ContainsKey(notificationTag))
                {
                    var alarmId = alarmHistory[notificationTag].AlarmID;
                    try
                    {
                        var allAlarm = AlarmManager.GetAllScheduledAlarms();
                        if (allAlarm == null)
                        {
                            return;
                        }

                        var specificAlarms = allAlarm.Where(a => a.AlarmId == alarmId);
                        if (specificAlarms == null)
                        {
                            return;
                        }

                        specificAlarms.FirstOrDefault()?.Cancel();
                    }
                    catch (Exception e)
                    {
                        ComUtil.LOGE("Exception occurred " + e);
                    }
                }

                // Also reached when no record exists; DeleteAlarmInfo tolerates both a missing
                // file and a missing key.
                DeleteAlarmInfo(notificationTag);
            }

            /// <summary>
            /// Returns the record only while AlarmManager still lists a scheduled alarm with its
            /// id. If no such alarm is listed any more, the stale file and dictionary entry are
            /// removed and null is returned, as for an unknown or null tag.
            /// </summary>
            private static AlarmInfo GetAlarm(string notificationTag)
            {
                if (notificationTag == null)
                {
                    ComUtil.LOGE("Failed to get alarm. notificationTag is null!!");
                    return null;
                }


                if (alarmHistory.ContainsKey(notificationTag))
                {
                    var alarmInfo = alarmHistory[notificationTag];

                    // for consistency of single AlarmInfo history
                    var allAlarm = AlarmManager.GetAllScheduledAlarms();
                    // The null-conditional operators turn a null alarm list into a null result,
                    // which is handled like a missing alarm.
                    var alarm = allAlarm?.Where(a => a.AlarmId == alarmInfo.AlarmID)?.FirstOrDefault();
                    if (alarm == null)
                    {
                        DeleteAlarmInfo(notificationTag);
                    }
                    else
                    {
                        return alarmInfo;
                    }
                }

                return null;
            }


            /// <summary>
            /// Each step has its own try, so a failure to cancel alarms does not stop the files and
            /// the dictionary from being cleared. The pattern is the file-name prefix plus '*',
            /// which matches every per-tag file under /tmp/.
            /// </summary>
            public static void CancelAllAlarms()
            {
                try
                {
                    AlarmManager.CancelAll();
                }
                catch (InvalidOperationException e)
                {
                    ComUtil.LOGE(e.ToString());
                }

                try
                {
                    var alarmInfoList = Directory.EnumerateFiles(TempDir, AlarmHistoryFileMainName + "*");
                    if (alarmInfoList != null)
                    {
                        foreach (var alarm in alarmInfoList)
                            File.Delete(alarm);
                    }
                }
                catch (IOException e)
                {
                    ComUtil.LOGE(e.ToString());
                }

                alarmHistory.Clear();
            }

            /// <summary>
            /// Rebuilds the dictionary from the /tmp/ files when the static field is initialised.
            /// Files that fail to parse are logged and skipped. An IOException,
            /// UnauthorizedAccessException, FormatException or ArgumentException (the last also
            /// raised by Add) ends the loop; it is logged through LoadAlarmHistoriesException, and
            /// whatever was collected so far is returned.
            /// </summary>
            private static Dictionary<string, AlarmInfo> LoadAlarmHistories()
            {
                var result = new Dictionary<string, AlarmInfo>();

                try
                {
                    var alarmInfoList = Directory.GetFiles(TempDir, AlarmHistoryFileMainName + "*");
                    if (alarmInfoList != null)
                    {
                        foreach (var file in alarmInfoList)
                        {
                            ComUtil.LOGD("AlarmHistory Found : " + file);

                            string notificationTag;
                            int alarmId;
                            long notificationTimeStamp;

                            if (ParseFile(file, out notificationTag, out alarmId, out notificationTimeStamp))
                            {
                                ComUtil.LOGD($"- {notificationTag}/{alarmId}/{notificationTimeStamp}");
                                result.Add(notificationTag, new AlarmInfo(notificationTag, alarmId, notificationTimeStamp));
                            }
                            else
                            {
                                ComUtil.LOGD("- Failed to parse the name of file : " + file);
                            }
                        }
                    }
                }
                catch (IOException ie)
                {
                    LoadAlarmHistoriesException(ie.Message);
                }
                catch (UnauthorizedAccessException ue)
                {
                    LoadAlarmHistoriesException(ue.Message);
                }
                catch (FormatException fe)
                {
                    LoadAlarmHistoriesException(fe.Message);
                }
                catch (ArgumentException ae)
                {
                    LoadAlarmHistoriesException(ae.Message);
                }

                return result;
            }

            /// <summary>
            /// Replaces any earlier record for the tag. DeleteAlarmInfo first removes the old file
            /// and dictionary entry, which also keeps the later Add from throwing on a duplicate
            /// key. For tag "abc", alarm id 7 and ticks 5000, the file
            /// /tmp/notiservice_scheduled_alarmInfo@abc holds "7@5000".
            /// </summary>
            private static void WriteAlarmInfo(Alarm alarm, Notification notification)
            {
                if (alarm == null || notification == null)
                {
                    ComUtil.LOGE("InvalidArgument");
                    return;
                }

                var alarmInfo = new AlarmInfo(alarm, notification);
                try
                {
                    DeleteAlarmInfo(alarmInfo.NotificationTag);

                    var fileName = CreateAlarmHistoryFilePath(alarmInfo.NotificationTag);
                    File.WriteAllText(
                        fileName,
                        $"{alarmInfo.AlarmID}@{alarmInfo.NotificationTimeStamp}"
                    );
                }
                catch (IOException e)
                {
                    ComUtil.LOGE("failed to create an alarm history." + e);
                }

                // The entry is added even when writing the file failed, so the dictionary can hold
                // a record that will not be reloaded after a restart.
                alarmHistory.Add(alarmInfo.NotificationTag, alarmInfo);
            }

            /// <summary>
            /// Removes the file and the dictionary entry for the tag; either may be absent, and
            /// Dictionary.Remove on a missing key simply returns false.
            /// </summary>
            private static void DeleteAlarmInfo(string notificationTag)
            {
                if (notificationTag == null)
                {
                    ComUtil.LOGE("Failed to delete an alarmInfo. notificationTag is null!!");
                    return;
                }

                try
                {
                    var filePath = CreateAlarmHistoryFilePath(notificationTag);
                    if (File.Exists(filePath))
                    {
                        ComUtil.LOGD("delete an alarm history. " + notificationTag);
                        File.Delete(filePath);
                    }
                }
                catch (IOException e)
                {
                    ComUtil.LOGE("failed to delete an alarmInfo. " + e);
                }

                alarmHistory.Remove(notificationTag);
            }
            #endregion

            #region private methods

            /// <summary>
            /// Recovers a record from a file. The full path
            /// "/tmp/notiservice_scheduled_alarmInfo@abc" splits into two parts, giving tag "abc",
            /// and content "7@5000" gives id 7 and ticks 5000. Returns false, with outputs null, -1
            /// and -1, when the path does not split into exactly two parts (a tag containing '@'
            /// gives three), the file is empty, the content does not split into two, or reading or
            /// converting throws.
            /// </summary>
            private static bool ParseFile(string fileName, out string notificationTag, out int alarmId, out long notificationTimeStamp)
            {
                try
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // FORMAT AlarmHistoryFileNameFormat = "@notificationTag";
                        var fileSplit = fileName.Split('@');
                        if (fileSplit.Length == 2)
                        {
                            var fileContext = File.ReadAllText(fileName);
                            if (!string.IsNullOrEmpty(fileContext))
                            {
                                // FORMAT = "@alarmId@timestamp";
                                var fileContextSplit = fileContext.Split("@");
                                notificationTag = fileSplit[1];
                                if (fileContextSplit.Length == 2)
                                {
                                    alarmId = Convert.ToInt32(fileContextSplit[0]);
                                    notificationTimeStamp = Convert.ToInt64(fileContextSplit[1]);
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ComUtil.LOGI("Exception occurred  : " + e);
                }

                ComUtil.LOGD("Failed to parse !!");
                notificationTag = null;
                alarmId = -1;
                notificationTimeStamp = -1;
                return false;
            }


            /// <summary>
            /// Tag "abc" gives "/tmp/notiservice_scheduled_alarmInfo@abc"; the tag is inserted as
            /// it stands.
            /// </summary>
            private static string CreateAlarmHistoryFilePath(string notificationTag)
            {
                return TempDir
                    + string.Format(AlarmHistoryFileNameFormat, notificationTag);
            }
            #endregion

            #region fields and constants
            private const string TempDir = "/tmp/";
            private const string AlarmHistoryFileNameFormat = "notiservice_scheduled_alarmInfo@{0}";
            private const string AlarmHistoryFileMainName = "notiservice_scheduled_alarmInfo";
            /// <summary>
            /// Filled by LoadAlarmHistories when AlarmManagerEx is first used. The names it reads
            /// are compile-time constants, so their declaration order relative to this field does
            /// not matter.
            /// </summary>
            private static readonly Dictionary<string, AlarmInfo> alarmHistory = LoadAlarmHistories();
            /// <summary>
            /// Shared logging for the exceptions caught in LoadAlarmHistories.
            /// </summary>
            internal static void LoadAlarmHistoriesException(string message)
            {
                ComUtil.LOGE("an exception occurred while loading alarm histories : " + message);
            }
            #endregion
        }
        #endregion

        #endregion
    }
}
