/*
 * Bridges managed callers to the native reminder library, with each method forwarding its
 * arguments to one imported export and returning the result. Exports that answer with text return
 * a pointer to a native zero-terminated string. The wrapper copies that string into a managed
 * string and then releases the pointer through the library's own free function, so no native
 * buffer outlives the call. Exports that answer with a bool or an int return directly and allocate
 * nothing to free. The class keeps no state, and ReminderAPI turns the returned strings into
 * CRemindInfo objects.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Broadcast.Reminder
{
    internal class ReminderAPIConnection
    {
        /// <summary>
        /// Without a MarshalAs attribute, each bool parameter and return value here is marshalled
        /// as a 4-byte integer, where nonzero means true.
        /// </summary>
        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CAddRemindItem")]
        static extern private bool CAddRemindItem(string reminderInfo, bool bSkipFirstSchedule, bool bNotify);

        /// <summary>
        /// Returns a native string pointer, and the wrapper releases it with CMemoryFree after
        /// reading it. Every IntPtr-returning import below is handled the same way.
        /// </summary>
        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetRemindItemsByType")]
        static extern private IntPtr CGetRemindItemsByType(int type);

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CExistConflicts")]
        static extern private IntPtr CExistConflicts(string info);

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetRemindItemByUid")]
        static extern private IntPtr CGetRemindItemByUid(ulong nUid);

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetRemindItemsByChannelName")]
        static extern private IntPtr CGetRemindItemsByChannelName(string serviceName, bool fullMatch, bool caseSensitive);

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetRemindItemsForMHEG")]
        static extern private IntPtr CGetRemindItemsForMHEG();

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetRemindItemsForCrid")]
        static extern private IntPtr CGetRemindItemsForCrid(string sCrid);

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetRecordReadyRemindItem")]
        static extern private IntPtr CGetRecordReadyRemindItem();

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetCurrentRecordingItems")]
        static extern private IntPtr CGetCurrentRecordingItems();

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CDeleteRemindItemByUid")]
        static extern private bool CDeleteRemindItemByUid(ulong nUid, bool bNotify);

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CDeleteAllRemindItem")]
        static extern private bool CDeleteAllRemindItem();

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CDeleteRecordingItem")]
        static extern private bool CDeleteRecordingItem();
        
        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CIsProgramScheduled")]
        static extern private IntPtr CIsProgramScheduled(string sProgramCrid);
        
        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetReminderListSize")]
        static extern private int CGetReminderListSize();

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CGetOverlappingRemindItems")]
        static extern private IntPtr CGetOverlappingRemindItems(string info, bool bDeleteMargin);

        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CSet")]
        static extern private IntPtr CSet(ulong nServiceId);

        /// <summary>
        /// Release function for the pointers returned by the imports above; every string wrapper
        /// discards its bool result.
        /// </summary>
        [DllImport(Reminder.Library.Library.ReminderLibFile, EntryPoint = "CMemoryFree")]
        static extern private bool CMemoryFree(IntPtr ptr);

        /// <summary>
        /// Holds nothing: every call goes to static imports, so any instance behaves the same.
        /// </summary>
        public ReminderAPIConnection()
        {
        }

        public bool AddRemindItem(string reminderInfo, bool bSkipFirstSchedule, bool bNotify)
        {
            // A null or empty string is rejected before any native call, so the caller gets false
            // and an error log entry instead of a native failure.
            if (string.IsNullOrEmpty(reminderInfo))
            {
                Interop.Logger.Error("reminderInfo json is empty");
                return false;
            }

            return CAddRemindItem(reminderInfo, bSkipFirstSchedule, bNotify);
        }

        public string GetRemindItemsByType(int type)
        {
            Interop.Logger.Debug("GetRemindItemsByType called");
            IntPtr p = CGetRemindItemsByType(type);
            // Copies bytes up to the first zero byte into a managed string; a zero pointer gives
            // null here instead of throwing.
            string s = Marshal.PtrToStringAnsi(p);
            // The free must come after the copy. The managed string no longer depends on the
            // buffer, so releasing it leaves s valid, whereas freeing first would make the copy
            // read released memory.
            CMemoryFree(p);
            return s;
        }

        public string ExistConflicts(string info)
        {
            Interop.Logger.Debug("ExistConflicts called");
            // Same copy-then-free order as above; unlike AddRemindItem, info is passed on without
            // an empty check.
            IntPtr p = CExistConflicts(info);
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public string GetRemindItemByUid(ulong nUid)
        {
            Interop.Logger.Debug("GetRemindItemByUid called");
            IntPtr p = CGetRemindItemByUid(nUid);
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public string GetRemindItemsByChannelName(string serviceName, bool fullMatch, bool caseSensitive)
        {
            Interop.Logger.Debug("GetRemindItemsByChannelName called");
            // Both flags go through unchanged, and the wrapper does no matching of its own.
            IntPtr p = CGetRemindItemsByChannelName(serviceName, fullMatch, caseSensitive);
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public string GetRemindItemsForMHEG()
        {
            Interop.Logger.Debug("GetRemindItemsForMHEG called");
            IntPtr p = CGetRemindItemsForMHEG();
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public string GetRemindItemsForCrid(string sCrid)
        {
            Interop.Logger.Debug("GetRemindItemsForCrid called");
            IntPtr p = CGetRemindItemsForCrid(sCrid);
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public string GetRecordReadyRemindItem()
        {
            Interop.Logger.Debug("GetRecordReadyRemindItem called");
            // Yields the text of a single item rather than a list, which the caller turns into one
            // CRemindInfo.
            IntPtr p = CGetRecordReadyRemindItem();
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public string GetCurrentRecordingItems()
        {
            Interop.Logger.Debug("GetCurrentRecordingItems called");
            IntPtr p = CGetCurrentRecordingItems();
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public bool DeleteRemindItemByUid(ulong nUid, bool bNotify)
        {
            Interop.Logger.Debug("DeleteRemindItemByUid called");
            // The native result is returned directly, and no buffer is allocated, so nothing is
            // freed.
            return CDeleteRemindItemByUid(nUid, bNotify);
        }

        public bool DeleteAllRemindItem()
        {
            Interop.Logger.Debug("DeleteAllRemindItem called");
            return CDeleteAllRemindItem();
        }

        public bool DeleteRecordingItem()
        {
            Interop.Logger.Debug("DeleteRecordingItem called");
            return CDeleteRecordingItem();
        }

        public string IsProgramScheduled(string sProgramCrid)
        {
            Interop.Logger.Debug("IsProgramScheduled called");
            IntPtr p = CIsProgramScheduled(sProgramCrid);
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        public int GetReminderListSize()
        {
            Interop.Logger.Debug("GetReminderListSize called");
            // The native count is passed through unchanged, including any negative value.
            return CGetReminderListSize();
        }

        public string GetOverlappingRemindItems(string info, bool bDeleteMargin)
        {
            Interop.Logger.Debug("GetOverlappingRemindItems called");
            IntPtr p = CGetOverlappingRemindItems(info, bDeleteMargin);
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        /// <summary>
        /// Follows the same copy-then-free order, keyed by a service id.
        /// </summary>
        public string Set(ulong nServiceId)
        {
            Interop.Logger.Debug("set called");
            IntPtr p = CSet(nServiceId);
            string s = Marshal.PtrToStringAnsi(p);
            CMemoryFree(p);
            return s;
        }

        /// <summary>
        /// Exposes the native free directly and returns its result, unlike the string wrappers,
        /// which ignore it.
        /// </summary>
        public bool MemoryFree(IntPtr ptr)
        {
            return CMemoryFree(ptr);
        }
    }
}
