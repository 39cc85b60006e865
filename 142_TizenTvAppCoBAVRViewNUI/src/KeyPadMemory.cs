/*
 * Remembers, only for the apps listed in focusApps, that the option keypad was last in use,
 * storing "OPTION:" plus a value under one preference key. Get splits that entry back into its
 * type and name. CheckTransferOption uses it to switch a number or setting view over to the option
 * view when such a memory exists. Each method scans focusApps for the current app id and stops at
 * the first match.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class KeyPadMemory
    {
        private static string key = "keypad.memory";
        private static string[] focusApps = { "org.tizen.epg" };

        public static void Remember(string value)
        {
            for (int i = 0; i < focusApps.Length; i++)
            {
                if (CheckApi.CurrentFullAppId == focusApps[i])
                {
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                    {
                        // Clears the old entry before writing, and only in the option view; in any
                        // other view the stored entry is left unchanged.
                        Foget();
                        PreferenceLoc.Set(key, "OPTION:" + value);
                        CommLogger.Error("Remember: OPTION:" + value);
                    }
                    break;
                }
            }
        }
        public static void Foget()
        {
            if (PreferenceLoc.Contains(key))
            {
                PreferenceLoc.Remove(key);
            }
        }
        /// <summary>
        /// Returns the part before the first ':' and puts the part after it in name; for
        /// "OPTION:abc" it returns "OPTION" with name "abc". Returns null if the app is not listed
        /// or no entry contains ':'.
        /// </summary>
        public static string Get(out string name)
        {
            name = null;
            for (int i = 0; i < focusApps.Length; i++)
            {
                if (CheckApi.CurrentFullAppId == focusApps[i])
                {
                    if (PreferenceLoc.Contains(key))
                    {
                        string v = PreferenceLoc.GetString(key);
                        if (v != null && v.Contains(":"))
                        {
                            string[] values = v.Split(':');
                            name = values[1];
                            CommLogger.Error("Get: " + v + ", " + name + ", " + values[0]);
                            return values[0];
                        }
                    }
                    break;
                }
            }
            return null;
        }
        public static bool CheckTransferOption(string realPadType, ViewTypes.ViewType viewType)
        {
            string text;
            
            for (int i = 0; i < focusApps.Length; i++)
            {
                if (CheckApi.CurrentFullAppId == focusApps[i])
                {
                    if ((viewType == ViewTypes.ViewType.E_VIEW_NUMBER || viewType == ViewTypes.ViewType.E_VIEW_SETTING ) &&
                        Get(out text) == "OPTION" && text != null)
                    {
                        // Raises the Number2Option view change with the key name "XF86More"; true
                        // tells the caller the transfer was started.
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Number2Option, "XF86More");
                        return true;
                    }
                    break;
                }
            }
            return false;
        }
        /// <summary>
        /// True only when the current app is listed and the current view is the option view.
        /// </summary>
        public static bool CheckMemoryOption()
        {
            for (int i = 0; i < focusApps.Length; i++)
            {
                if (CheckApi.CurrentFullAppId == focusApps[i])
                {
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                    {
                        return true;
                    }
                    break;
                }
            }
            return false;
        }
    }
    
}
