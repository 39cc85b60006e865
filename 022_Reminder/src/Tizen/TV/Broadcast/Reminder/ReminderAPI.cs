using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Security.Privilege;


namespace Tizen.TV.Broadcast.Reminder
{
    /// <summary>
    /// Public entry point for reminder operations; each method converts between CRemindInfo and the
    /// JSON text used by the native layer.
    /// </summary>
    public class ReminderAPI
    {
        private ReminderAPIConnection connection;
        /// <summary>
        /// Creating this field initialises Cynara, and it throws if that fails, so construction can
        /// fail before the constructor body runs.
        /// </summary>
        private Privilege privilege = new Privilege();

        /// <summary>
        /// Create the instance of this class.
        ///
        /// </summary>
        public ReminderAPI()
        {
            // The connection is created before the privilege check, so a caller without the
            // platform privilege gets MethodAccessException from the constructor.
            connection = new ReminderAPIConnection();
            privilege.Check();
        }

        /// <summary>
        /// Schedule Tune/Watch/Record Reminder
        /// The following event will be notified, if the time comes.
        /// The conditions are as following for notification for this scheduling.
        /// - when Tune/Watch/Record : MESSAGE_REMIND_ALARM
        /// - when PVR Record : MESSAGE_RECORD_DUE
        /// MessageId : Please refer to ReminderNotification.h
        ///
        /// </summary>
        ///
        /// <returns>
        /// <ul>
        ///     <li>true  : Success </li>
        ///     <li>false : Failure </li>
        /// </ul>
        /// </returns>
        ///
        /// <param name="reminderInfo">reminder information to register</param>
        /// <param name="skipFirstSchedule">remind first schedule item for channel tuning reminder</param>
        /// <param name="notify">broadcast notification message or not</param>
        public bool AddRemindItem(CRemindInfo reminderInfo, bool skipFirstSchedule, bool notify)
        {
            // A null reminder returns false without touching the native library.
            if (reminderInfo == null) {
                return false;
            }

            // The payload is whatever CRemindInfo.ToJson produces; the native call makes the final
            // decision.
            return connection.AddRemindItem(reminderInfo.ToJson(), skipFirstSchedule, notify);
        }

        /// <summary>
        /// Get the Reminder List which has requested type.
        /// e.g. GetRemindItemsByType(REMINDER_REPEAT_ONCE)
        ///
        /// </summary>
        ///
        /// <returns>
        /// the reminder list which has requested type
        /// </returns>
        ///
        /// <param name="type">requested type : the value of enum EReminderRepeatType (e.g. REMINDER_REPEAT_ONCE)</param>
        public List<CRemindInfo> GetRemindItemsByType(int type)
        {
            // The int is passed unchecked; values are expected to come from EReminderRepeatType.
            string cRemindInfolist = connection.GetRemindItemsByType(type);
            // List results are all built by CRemindInfo.VectorFromJson, so they share its parsing
            // behaviour.
            return CRemindInfo.VectorFromJson(cRemindInfolist);
        }

        /// <summary>
        /// Check if the OTL(pvr) is conflict-able if something is scheduled.
        ///
        /// </summary>
        ///
        /// <returns>
        /// return list which is conflict schedule(s) if type is PVR record
        /// </returns>
        ///
        /// <param name="info">Reminder Information to compare</param>
        public List<CRemindInfo> ExistConflicts(string info)
        {
            // The info string is passed through as given, unlike the overload-style methods that
            // take a CRemindInfo.
            string cReminderInfoList = connection.ExistConflicts(info);
            return CRemindInfo.VectorFromJson(cReminderInfoList);
        }

        /// <summary>
        /// Get the Reminder's info which has requested uid.
        ///
        /// </summary>
        ///
        /// <returns>
        /// the Reminder's info which has requested uid
        /// </returns>
        ///
        /// <param name="uid">unique id of reminder item</param>
        public CRemindInfo GetRemindItemByUid(ulong uid)
        {
            // A single result is always wrapped in a new CRemindInfo, never null, so callers must
            // inspect its fields to see whether it matched.
            string cReminderInfo = connection.GetRemindItemByUid(uid);
            return new CRemindInfo(cReminderInfo);
        }

        /// <summary>
        /// Get the Reminder List which has requested channel.
        ///
        /// </summary>
        ///
        /// <returns>
        /// the Reminder List which has requested channel
        /// </returns>
        ///
        /// <param name="serviceName">channel (service) name to find</param>
        /// <param name="fullMatch">full sentence or partial string match</param>
        /// <param name="caseSensitive">match case sensitively or not</param>
        public List<CRemindInfo> GetRemindItemsByChannelName(string serviceName, bool fullMatch, bool caseSensitive)
        {
            // Matching by full or partial name and by case is done natively; this layer only
            // forwards the flags.
            string reminderInfoList = connection.GetRemindItemsByChannelName(serviceName, fullMatch, caseSensitive);
            return CRemindInfo.VectorFromJson(reminderInfoList);
        }

        /// <summary>
        /// Get the Reminder List for MHEG applications on TV.
        ///
        /// </summary>
        ///
        /// <returns>
        /// the Reminder List for MHEG applications on TV
        /// </returns>
        public List<CRemindInfo> GetRemindItemsForMHEG()
        {
            string reminderInfoList = connection.GetRemindItemsForMHEG();
            return CRemindInfo.VectorFromJson(reminderInfoList);
        }

        /// <summary>
        /// Get the reminder List which has requested crid.
        ///
        /// </summary>
        ///
        /// <returns>
        /// the reminder List which has requested crid
        /// </returns>
        ///
        /// <param name="crid">CRID</param>
        public List<CRemindInfo> GetRemindItemsForCrid(string crid)
        {
            string reminderInfoList = connection.GetRemindItemsForCrid(crid);
            return CRemindInfo.VectorFromJson(reminderInfoList);
        }

        /// <summary>
        /// Get Record Ready Reminder Item.
        ///
        /// </summary>
        ///
        /// <returns>
        /// Record ready reminder item (if invalid, return CReminderInfo with parameter do not have values)
        /// </returns>
        public CRemindInfo GetRecordReadyRemindItem()
        {
            string recRedyInfo = connection.GetRecordReadyRemindItem();
            // As with GetRemindItemByUid, an absent item still yields an object rather than null.
            return new CRemindInfo(recRedyInfo);
        }

        /// <summary>
        /// Get the OTLs which are on the PVR recording.
        ///
        /// </summary>
        ///
        /// <returns>
        /// the OTLs which are on the PVR recording
        /// </returns>
        public List<CRemindInfo> GetCurrentRecordingItems()
        {
            string recordingItemInfolist = connection.GetCurrentRecordingItems();
            return CRemindInfo.VectorFromJson(recordingItemInfolist);
        }

        /// <summary>
        /// Delete the Reminder item which has requested uid.
        ///
        /// </summary>
        ///
        /// <returns>
        /// <ul>
        ///     <li>true  : Success</li>
        ///     <li>false : Failure</li>
        /// </ul>
        /// </returns>
        ///
        /// <param name="uid">unique id of reminder item to delete</param>
        /// <param name="notify">broadcast notification message or not</param>
        public bool DeleteRemindItemByUid(ulong uid, bool notify)
        {
            // The notify flag is forwarded so the native side can decide whether to broadcast the
            // deletion.
            return connection.DeleteRemindItemByUid(uid, notify);
        }

        /// <summary>
        /// Deletes all Reminder items.
        ///
        /// </summary>
        ///
        /// <returns>
        /// <ul>
        ///     <li>true  : Success</li>
        ///     <li>false : Failure</li>
        /// </ul>
        /// </returns>
        public bool DeleteAllRemindItem()
        {
            return connection.DeleteAllRemindItem();
        }

        /// <summary>
        /// Delete recording item when recording failed.
        ///
        /// </summary>
        ///
        /// <returns>
        /// <ul>
        ///     <li>true  : Success</li>
        ///     <li>false : Failure</li>
        /// </ul>
        /// </returns>
        public bool DeleteRecordingItem()
        {
            return connection.DeleteRecordingItem();
        }

        /// <summary>
        /// Used by EPG for an indication of scheduled program changed to REMINDER_REPEAT_MANUAL.
        ///
        /// </summary>
        ///
        /// <returns>
        /// The reminder info item of the scheduled program.
        /// </returns>
        ///
        /// <param name="programCrid">crid of program item</param>
        public CRemindInfo IsProgramScheduled(string programCrid)
        {
            // Despite the name this returns the matching reminder, not a bool.
            string reminderInfo = connection.IsProgramScheduled(programCrid);
            return new CRemindInfo(reminderInfo);
        }

        /// <summary>
        ///  Get the size of registered reminder list
        ///
        /// </summary>
        ///
        /// <returns>
        /// It returns the size of reminder list. If error, it returns -1
        /// </returns>
        public int GetReminderListSize()
        {
            // -1 signals an error, so do not treat the result as a count without checking it.
            return connection.GetReminderListSize();
        }

        /// <summary>
        /// Get matching but borderline reminders to merge-able
        ///
        /// </summary>
        ///
        /// <returns>
        ///  vector of overlapped remind items
        /// </returns>
        ///
        /// <param name="reminderInfo">remind item to compare</param>
        /// <param name="deleteMargin">When comparing, ignore time margin or not</param>
        public List<CRemindInfo> GetOverlappingRemindItems(CRemindInfo reminderInfo, bool deleteMargin)
        {
            // A null reminder yields an empty list instead of a native call, so callers can
            // iterate the result without a null check.
            if (reminderInfo == null) {
                return new List<CRemindInfo>();
            }

            string reminderInfolist = connection.GetOverlappingRemindItems(reminderInfo.ToJson(), deleteMargin);
            return CRemindInfo.VectorFromJson(reminderInfolist);
        }
    } // end of class ReminderAPI
} // end of namespace Reminder
