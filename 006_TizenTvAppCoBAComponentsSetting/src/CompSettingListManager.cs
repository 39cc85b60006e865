/*
 * Keeps the user's order of quick-setting components in step with the string stored under the
 * vconf key VCONF_SETTING_LIST. The first GetCurrentList call subscribes to changes of that key
 * and parses the stored comma-separated string into currentList. UpdateCurrentList moves one
 * entry, writes the list back through SaveCurrentList and reloads the layer's children.
 * OnVconfChanged reparses changes made from outside. SetLayerComponent and SetDefaultList must run
 * before UpdateCurrentList or a change notification, because layer and defaultList are
 * dereferenced there without checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public class CompSettingListManager : Singleton<CompSettingListManager>
    {
        public static readonly string  VCONF_SETTING_LIST = "db/quicksetting/list";
        /// <summary>
        /// Written as the first comma field of every saved string; a stored string with a different
        /// first field takes the version-mismatch path in ParseVconf.
        /// </summary>
        public static string VERSION = "0";	
        /// <summary>
        /// A notification with this value clears the list, and ParseVconf ignores this value.
        /// </summary>
        public static readonly string VCONF_VALUE_DEFAULT = "none";

        private Component layer = null;
        private bool init = true;
        private List<string> currentList = new List<string>();
        private List<string> defaultList = null;
        /// <summary>
        /// Last string read or written; used to skip rewriting identical text and to ignore
        /// notifications that echo this manager's own write.
        /// </summary>
        private string currentVconf = "";

        public void SetLayerComponent(Component comp)
        {
            layer = comp;
        }

        public List<string> GetCurrentList() 
        {
            bool settedVal = false;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.MS_GO_TO_SETTING_SUPPORT, out settedVal);
            // When MS_GO_TO_SETTING_SUPPORT is set, callers get null instead of a list and must
            // handle it.
            if(settedVal)
            {
                return null;
            }

            try
            {
                if(init)
                {
                    Vconf.NotifyKeyChanged(VCONF_SETTING_LIST, OnVconfChanged, IntPtr.Zero);
                    // Cleared right after subscribing, so later calls only copy the list; if
                    // GetString or parsing then throws, the error is logged and loading is not
                    // retried.
                    init = false;
                    currentVconf = Vconf.GetString(VCONF_SETTING_LIST);
                    ParseVconf(currentVconf);
                }	
            }
            catch (Exception eException)
            {
                FSLogger.Error(eException);
            }
            // A copy is returned, so callers cannot change the internal list.
            return new List<string>(currentList);
        }

        public void SaveCurrentList()
        {
            // Example: VERSION "0" and currentList ["a","b"] give "0,a,b".
            string list = VERSION;
            foreach(var id in currentList)
            {
                list += ","+id;
            }

            FSLogger.DebugC("currentVconf %s1", currentVconf);
            FSLogger.DebugC("list %s1", list);

            // currentVconf is updated before SetString, so the change notification caused by this
            // write hits the "SAME" check in OnVconfChanged.
            if(currentVconf.Equals(list))
            {
                return;
            }
            currentVconf = list;

            try
            {
                Vconf.SetString(VCONF_SETTING_LIST, list);
            }
            catch (Exception eException)
            {
                FSLogger.Error(eException);
            }
        }

        public void SetDefaultList(List<string> IDs)
        {
           defaultList = new List<string>(IDs); 
        }

        public void UpdateCurrentList(int from, int to)
        {
            if(currentList.Count <= 0)
            {
                // An empty list, either never loaded or cleared by a "none" notification, starts
                // again from a copy of defaultList.
                currentList = new List<string>(defaultList);
            }

            string id = null;

            try
            {
                if(from >= currentList.Count)
                {
                    return;
                }
                id = currentList[from];
                FSLogger.DebugC("MoveComponent from:%d1, to:%d2, id:%s1", from, to, id);
                // to indexes the list after removal. Example: ["a","b","c"] with from 0 and to 2
                // gives ["b","c","a"].
                currentList.RemoveAt(from);
                currentList.Insert(to, id);

                SaveCurrentList();
                layer.ReloadChild();
                // This loop only logs the IDs of the reloaded children.
                List<Component> comps = new List<Component>(layer.ChildAll());
                foreach (var item in comps)
                {
                    FSLogger.DebugC("%s1", item?.ID);
                }
            }
            catch (Exception eException)
            {
                FSLogger.Exception(eException);
            }
        }

        private void OnVconfChanged(IntPtr node, IntPtr userData)
        {
            // The native key node is copied into VconfKeyNode so that its key name and string
            // value can be read as ANSI strings.
            var keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);

            string key = Marshal.PtrToStringAnsi(keyNode.keyname);
            string value = Marshal.PtrToStringAnsi(keyNode.strValue);

            FSLogger.DebugC("%s1", value);
            if (value.Equals(VCONF_VALUE_DEFAULT))
            {
                currentList.Clear();
                layer.ReloadChild();
                return;
            }

            if(currentVconf.Equals(value))
            {
                FSLogger.DebugC("SAME");
                return;
            }
            ParseVconf(value);
            layer.ReloadChild();
        }

        private void ParseVconf(string value)
        {
            // A "none" or empty value leaves both currentList and currentVconf as they were.
            if(value.Equals(VCONF_VALUE_DEFAULT))
            {
                return;
            }

            if(string.IsNullOrEmpty(value))
            {
                return;
            }
            currentList.Clear();
            currentVconf = value;
            string[] stArray =  value.Split(',');
            foreach (string item in stArray)
            {
                currentList.Add(item);
            }

            // Drops the version field. Example: "0,a,b" gives ["a","b"]. A first field that
            // contains CompSettingLayer.CLASS_ID is kept as an entry.
            if(!currentList[0].Contains(CompSettingLayer.CLASS_ID))
            {
                currentList.RemoveAt(0);
            }

            // On a mismatch, any IDs from GetNewList that are not already present are appended,
            // and the list is saved again with the current VERSION as its first field.
            if(!VERSION.Equals(stArray[0]))
            {
                FSLogger.ErrorC("Version mismatch " + VERSION + " vs " + stArray[0]);
                List<string> list = GetNewList();
                foreach (string item in list)
                {
                	FSLogger.DebugC(item??"");
                    if(!currentList.Contains(item))
                    {
                        currentList.Add(item);
                    }
                }
                SaveCurrentList();
            }
        }
        private List<string> GetNewList()
        {
            return new List<string>();
        }
    }
}
