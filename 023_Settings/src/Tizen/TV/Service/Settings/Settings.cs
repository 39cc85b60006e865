/*
 * Wraps the native settings library in static methods. Every public method first asks
 * SettingsPrivilegeCheckUtil whether the process holds the required privilege and throws
 * UnauthorizedAccessException if not. It then calls the matching Interop entry point. Synchronous
 * queries copy native out values to the caller and return the native success flag. The two async
 * queries park their callbacks in static events until native code answers. The two list getters
 * split a ';'-separated string that native code writes into a StringBuilder. Several methods log
 * arguments and results under one shared tag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using System.Threading;
namespace Tizen.TV.Service.Settings
{


    /// <summary>
    /// Holds no instance state; the only shared state is the two static callback events declared
    /// further down.
    /// </summary>
    public class Settings
    {
        private const String logTag = "dotnet-settings-api";

        /// <summary>
        /// Repeats the same privilege check used throughout the class, so a process without the
        /// privilege never reaches the native call.
        /// </summary>
        public static void DisableItem(string menuID, string appName)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
             Interop.SettingsAPI.CSharpDisableItem(menuID, appName);
        }

        public static void EnableItem(string menuID, string appName)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Interop.SettingsAPI.CSharpEnableItem(menuID, appName);
        }

        /// <summary>
        /// nItemNum is forwarded unchanged as the count that goes with menuIDs.
        /// </summary>
        public static void DisableItemsByList(string[] menuIDs, int nItemNum, string appName)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Interop.SettingsAPI.CSharpDisableItemsByList(menuIDs, nItemNum, appName);
        }

        public static void RemoveDisabledItemsByAppname(string appName)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Interop.SettingsAPI.CSharpRemoveDisabledItemsByAppname(appName);
        }

        public static void GetDisabledItemsList(out List<string> itemsList)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // The 512-character capacity is the buffer size native code receives for writing the
            // list.
            StringBuilder returnedMenuList = new StringBuilder(512); 
            Interop.SettingsAPI.CSharpGetDisabledItemsList(returnedMenuList);

            string testString = returnedMenuList.ToString();
            // Each item in the native list ends with ';'.
            string[] stringSplit = testString.Split(';');

            int returnedLength = stringSplit.Length;
            // Writes the piece count to standard output rather than to the log.
            Console.WriteLine(returnedLength);

            List<string> datalist = new List<string>();
            // Stops one short because the trailing ';' leaves an extra empty last piece. For
            // example, "a;b;" splits to "a", "b", "" and yields a and b. An empty string splits to
            // one empty piece and yields an empty list.
            for (int i = 0; i < returnedLength-1; i++)
            {
                datalist.Add(stringSplit[i]);
            }

            itemsList = datalist;
        }

        /// <summary>
        /// Returns the native answer directly; unlike the Get methods there is no separate success
        /// flag.
        /// </summary>
        public static bool IsItemEnabled(string menuID)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            return Interop.SettingsAPI.CSharpIsItemEnabled(menuID);
        }

        /// <summary>
        /// These statics hold each callback passed in until its answer arrives, so the delegate stays
        /// reachable while native code may still call it; as events, they take answers arriving on
        /// another thread safely.
        /// </summary>
        private static event OnCompleteGetItemVisibleAsync RefOnCompleteGetItemVisibleAsyncCallback;
        private static event OnCompleteGetItemPathEnableAsync RefOnCompleteGetItemPathEnableAsyncCallback;

        /// <summary>
        /// ret reports whether the native call succeeded, while bItemEnable carries the queried
        /// state; callers should read the state only when ret is true.
        /// </summary>
        public static bool GetItemEnable(string menuID, out bool bItemEnable)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool bItemEnable1 = false;
            bool ret = Interop.SettingsAPI.CSharpGetItemEnable(menuID, out bItemEnable1);
            bItemEnable = bItemEnable1;
            return ret;
        }

        public static bool GetItemPathEnable(string menuID, out bool bItemEnable)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool bItemEnable1 = false;
            // The thread ID and a Stopwatch around the native call let the two log lines be
            // matched per thread and show how long the blocking call took.
            int tid = Thread.CurrentThread.ManagedThreadId;
            Log.Info(logTag, "T:"+tid.ToString()+",menuId : " + menuID);
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            bool ret = Interop.SettingsAPI.CSharpGetItemPathEnable(menuID, out bItemEnable1);

            bItemEnable = bItemEnable1;

            stopWatch.Stop();
            // Logs the queried state and elapsed milliseconds, not ret.
            Log.Info(logTag, "T:"+tid.ToString()+"," +menuID+":"+ bItemEnable.ToString()+",ExecutionTime:"+stopWatch.ElapsedMilliseconds.ToString());
        
            return ret;
        }

        public static bool GetItemVisible(string menuID, out bool bItemVisible)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool bItemVisible1 = false;
            bool ret = Interop.SettingsAPI.CSharpGetItemVisible(menuID, out bItemVisible1);
            bItemVisible = bItemVisible1;
            return ret;
        }

        /// <summary>
        /// Same shape as GetItemVisible, but calls the path variant of the native query.
        /// </summary>
        public static bool GetItemPathVisible(string menuID, out bool bItemVisible)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool bItemVisible1 = false;
            bool ret = Interop.SettingsAPI.CSharpGetItemPathVisible(menuID, out bItemVisible1);
            bItemVisible = bItemVisible1;
            return ret;
        }

        /// <summary>
        /// Only the privilege check runs before the native call, and its result is returned
        /// unchanged.
        /// </summary>
        public static bool FlagServiceReady()
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool ret = Interop.SettingsAPI.CSharpFlagServiceReady();
            return ret;
        }

        /// <summary>
        /// Returns as soon as native code has the request, discarding the native call's bool.
        /// onCompleteGetItemVisibleAsync runs later with the result and menu ID, on whatever thread
        /// native code calls back on.
        /// </summary>
        public static void GetItemVisibleAsync(string menuID, OnCompleteGetItemVisibleAsync onCompleteGetItemVisibleAsync)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // The kept callback takes itself out of the list when its answer arrives.
            OnCompleteGetItemVisibleAsync cb = null;
            // cb is declared before it is assigned so the lambda can refer to itself when it
            // unhooks from the event.
            cb = (result, id) => { RefOnCompleteGetItemVisibleAsyncCallback -= cb; onCompleteGetItemVisibleAsync(result, id); };
            // Adding cb to the static event keeps it referenced after this method returns, until
            // the answer arrives.
            RefOnCompleteGetItemVisibleAsyncCallback += cb;
            Interop.SettingsAPI.CSharpGetItemVisibleAsync(menuID, cb, IntPtr.Zero);
        }

        public static void GetItemPathEnableAsync(string menuID, OnCompleteGetItemPathEnableAsync onCompleteGetItemPathEnableAsync)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Same pattern as GetItemVisibleAsync, using its own event so the two kinds of pending
            // request are tracked separately.
            OnCompleteGetItemPathEnableAsync cb = null;
            cb = (result, id) => { RefOnCompleteGetItemPathEnableAsyncCallback -= cb; onCompleteGetItemPathEnableAsync(result, id); };
            RefOnCompleteGetItemPathEnableAsyncCallback += cb;
            Interop.SettingsAPI.CSharpGetItemPathEnableAsync(menuID, cb, IntPtr.Zero);
        }

        /// <summary>
        /// vDataList is built from whatever the builder holds, whatever ret is; ret alone tells
        /// whether the native call succeeded.
        /// </summary>
        public static bool GetItemDataList(string menuID, out List<string> vDataList)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            StringBuilder returnedMenuList = new StringBuilder(512); 
            bool ret = Interop.SettingsAPI.CSharpGetItemDataList(menuID, returnedMenuList);

            string testString = returnedMenuList.ToString();
            string[] stringSplit = testString.Split(';');

            int returnedLength = stringSplit.Length;
            Console.WriteLine(returnedLength);

            List<string> datalist = new List<string>();
            // Skips the trailing empty piece as in GetDisabledItemsList, and logs each kept item.
            for (int i = 0; i < returnedLength-1; i++)
            {
                Log.Info(logTag, "GetItemDataList,item : " + stringSplit[i]);
                datalist.Add(stringSplit[i]);
            }

            vDataList = datalist;
            return ret;
        }

        public static bool GetItemDataListEnable(string menuID, string value, out bool bEnable)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
            	throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool bEnable1 = false;
            bool ret = Interop.SettingsAPI.CSharpGetItemDataListEnable(menuID, value, out bEnable1);            
            // Logs ret, the success flag, not the bEnable answer.
            Log.Info(logTag, "MenuID"+menuID+"value"+value+"GetItemDataListEnable : " + ret.ToString());
            bEnable = bEnable1;
            return ret;   
        }

        public static bool GetItemDataListVisible(string menuID, string value, out bool bVisible)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
            	throw new UnauthorizedAccessException("Required permission was not declared");
            }
            
            bool bVisible1 = false;
            bool ret = Interop.SettingsAPI.CSharpGetItemDataListVisible(menuID,value,out bVisible1);
            // As in GetItemDataListEnable, the log shows ret rather than bVisible.
            Log.Info(logTag, "MenuID"+menuID+"value"+value+"GetItemDataListVisible : " + ret.ToString());
            bVisible = bVisible1;
            return ret; 
        }

        public static bool SetItemValue(string menuID, string value)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
            	throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool ret = Interop.SettingsAPI.CSharpSetItemValue(menuID, value);
            // Written after the native call whatever ret is, and without ret, so the log does not
            // show whether the set took effect.
            Log.Info(logTag, "MenuID"+menuID+"value"+value+"SetItemValue");
            return ret;
        }

        public static bool GetItemValue(string menuID, out string valueName,out string value)
        {
            if(!SettingsPrivilegeCheckUtil.IsAllowedStatic())
            {
            	throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // The native strings go straight into the caller's out parameters and are then logged
            // together with the menu ID.
            bool ret = Interop.SettingsAPI.CSharpGetItemValue(menuID, out valueName ,out value);
            Log.Info(logTag, "MenuID"+menuID + "name: " + valueName +" value:"+  value);
            return ret;
        }
    }
}
