/*
 * Publishes the sidebar's first-screen state to other processes through marker files and a vconf
 * key. SidebarCompFirstScreenCache builds the ordered list of child component IDs from device
 * properties, disclaimer state and test marker files, and remembers which of them are categories.
 * As each category child is added, OnAddChildComponent crosses it off, and when none remain
 * HomeSidebarReady rewrites the socket marker from "0" to "1". SidebarFirstScreenElement
 * serializes the runtime and default focus into UIJson and accepts a focus change only with a
 * timestamp no older than the last accepted one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;


namespace Com.Quavilor.TV.Home.Sidebar
{
    public static class HomeSidebarReady
    {
        /// <summary>
        /// Socket category marker: CreateSocketReadyFile resets it to "0", and
        /// SetSidebarCategoryReady writes "1" once every pending category child has been added.
        /// </summary>
        private static readonly String socketCategoryReady = "/tmp/home_socket_category";
        /// <summary>
        /// The existence of this file is the signal; CreateDBReadyFile creates it empty.
        /// </summary>
        internal static readonly String dbReady = "/home/owner/apps_rw/com.quavilor.tv.home.sidebar/shared/trusted/db_ready";

        public static void CreateDBReadyFile()
        {
            CreateFile(dbReady);
        }

        public static void CreateSocketReadyFile()
        {
            // Deleting first lets CreateFile's exists-check pass, so a marker left from an earlier
            // run is replaced by a fresh "0" instead of being kept as it was.
            DeleteSocketReadyFile();
            CreateFile(socketCategoryReady, "0");
        }

        /// <summary>
        /// File errors here are not caught and reach the caller, which is OnAddChildComponent while
        /// it holds its lock; the other helpers log and swallow them.
        /// </summary>
        public static void SetSidebarCategoryReady()
        {
            FSLogger.CheckTimeC(socketCategoryReady);

            String content = "1";
            if (File.Exists(socketCategoryReady) == false)
            {
                CreateFile(socketCategoryReady, content);
            }
            else
            {
                // OpenOrCreate overwrites from the start without truncating, and BinaryWriter
                // writes a one-byte length prefix followed by the character, so "1" lands exactly
                // over the "0" written by CreateSocketReadyFile.
                Stream file = File.Open(socketCategoryReady, FileMode.OpenOrCreate);
                using (BinaryWriter writer = new BinaryWriter(file))
                {
                    writer.Write(content);
                }
                FSLogger.InfoC("%s1. Write to %s2", socketCategoryReady, content);
            }
        }

        /// <summary>
        /// Errors are logged and swallowed, so callers go on even if the marker cannot be removed.
        /// </summary>
        public static void DeleteSocketReadyFile()
        {
            try
            {
                FSLogger.CheckTimeC(socketCategoryReady);
                if (File.Exists(socketCategoryReady))
                {
                    File.Delete(socketCategoryReady);
                    FSLogger.InfoC("%s1 is removed", socketCategoryReady);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Does nothing if the file already exists, so existing content is kept; with null or empty
        /// content the file is created empty. Exceptions are logged and swallowed.
        /// </summary>
        private static void CreateFile(String filename, String content = null)
        {
            try
            {
                FSLogger.CheckTimeC(filename);
                if (File.Exists(filename) == false)
                {
                    Stream file = File.Open(filename, FileMode.Create);
                    using (BinaryWriter writer = new BinaryWriter(file))
                    {
                        if (string.IsNullOrEmpty(content) == false)
                        {
                            writer.Write(content);
                        }
                    }
                    FSLogger.InfoC("%s1 is generated", filename);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }

    public class SidebarCompFirstScreenCache : ComponentCache
    {
        /// <summary>
        /// Pending category IDs from the latest GetItems call; it also serves as the lock object
        /// shared with OnAddChildComponent.
        /// </summary>
        private List<string> categoryList = new List<string>();
        public SidebarCompFirstScreenCache(Tizen.TV.Service.CoBA.Core.Component component) : base(component) { }

        public override bool GetItems(out string[] items)
        {
            List<string> firstList = new List<string>();

            if (FSSystemProperty.IsBizTV == false)
            {
                firstList.Add("s/privacy_app");
            }
            firstList.Add("s/searchtab");

            // This local shadows the field of the same name; the field is reached only through
            // this.
            List<string> categoryList;
            // With the default disclaimer agreement the categories come from CategoryListManager,
            // and a null or empty result falls back to art (non-Biz only) and media. Otherwise a
            // fixed set is used, with work placed first on smart monitors.
            if (Singleton<Tizen.TV.Service.CoBA.Core.Util.Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                categoryList = Singleton<CategoryListManager>.GetInstance().GetCategories();
                if (categoryList == null || categoryList.Count == 0)
                {
                    FSLogger.DebugC("List has no item");
                    if (FSSystemProperty.IsBizTV == false)
                    {
                        firstList.Add("d/art.category");
                    }
                    firstList.Add("d/media.category");
                }
                else
                {
                    firstList.AddRange(categoryList);
                }
            }
            else
            {
                if (FSSystemProperty.IsSmartMonitor)
                {
                    firstList.Add("d/work.category");
                }
                if (FSSystemProperty.IsBizTV == false)
                {
                    firstList.Add("d/art.category");
                }
                firstList.Add("d/media.category");
            }

            if (FSSystemProperty.IsAndroidTV == true)
            {
                firstList.Add("s/cnapps");
                firstList.Add("s/cniot");
            }
            firstList.Add("d/menu.category");
            firstList.Add("d/multiscreenlauncher");
            firstList.Add("d/mobilebff");
            firstList.Add("s/home.account.nudge");

            if (FSSystemProperty.IsEdenForB2BTV == true)
            {
                firstList.Add("s/htv.sidebar.service");
            }

            // Test marker files insert a work or game category just before media if it is not
            // already present; work is handled first, so with both markers the order becomes work,
            // game, media.
            if (System.IO.File.Exists("/home/owner/share/workhome_test") == true)
            {
                FSLogger.ErrorC("Workhome Test Mode. Please Change the FMS Key.[com.quavilor/featureconf/workmode.support = true]");
                if (!firstList.Contains("d/work.category"))
                {
                    int insertIndex = firstList.FindIndex(item => item == "d/media.category");
                    // with test code
                    firstList.Insert(insertIndex, "d/work.category");
                }
            }

            if (System.IO.File.Exists("/home/owner/share/gamehome_test") == true)
            {
                FSLogger.ErrorC("GameHome Test Mode");
                if (!firstList.Contains("d/game.category"))
                {
                    int insertIndex = firstList.FindIndex(item => item == "d/media.category");
                    // with test code
                    firstList.Insert(insertIndex, "d/game.category");
                }
            }

            if (FSSystemProperty.IsAndroidTV == false)
            {
                firstList.Add("d/logo");
            }

            // Rebuilds the pending set from scratch on each call from every entry containing
            // ".category" except the menu. Example: a non-Biz, non-Android TV without default
            // agreement that is not a smart monitor yields art and media as pending, while items
            // also hold privacy_app, searchtab, menu, multiscreenlauncher, mobilebff,
            // home.account.nudge and logo.
            lock (this.categoryList)
            {
                this.categoryList.Clear();
                foreach (string str in firstList)
                {
                    FSLogger.DebugC(str);
                    if (str.Contains(".category") && str != "d/menu.category")
                    {
                        this.categoryList.Add(str);
                    }
                }
            }

            items = firstList.ToArray();
            return true;
        }

        /// <summary>
        /// IDs that are not pending are ignored, including repeats and anything added before
        /// GetItems fills the set. Removing the last pending ID triggers SetSidebarCategoryReady
        /// once per pending set, inside the lock.
        /// </summary>
        public void OnAddChildComponent(string compID)
        {
            FSLogger.DebugC("Add Component %s1", compID);

            lock (this.categoryList)
            {
                if (this.categoryList.Contains(compID) == false)
                {
                    return;
                }
                this.categoryList.Remove(compID);
                if (this.categoryList.Count == 0)
                {
                    FSLogger.InfoC("All child category components are added");
                    HomeSidebarReady.SetSidebarCategoryReady();
                }
            }
        }
    }

    public class SidebarFirstScreenElement : Element
    {
        private string defaultFocusID = "d/media.category";
        private string runtimeFocusID = "d/media.category";
        /// <summary>
        /// Stays -1 until the first Update; after that, focus requests stamped earlier than the
        /// stored Unix seconds are rejected.
        /// </summary>
        private long lastTimeToSetRuntimeFocus = -1;
        private object timelock = new object();

        private static readonly String VCONF_RUNTIME_CATEGORY_ID = "memory/eden/runtime_category_id";

        public SidebarFirstScreenElement(Entity parent, string json = null) : base(parent, json)
        {
            // Publishes the initial runtime focus to vconf so the value is visible before any
            // change is made.
            Tizen.TV.System.Vconf.SetString(VCONF_RUNTIME_CATEGORY_ID, runtimeFocusID);
        }

        public override void Update()
        {
            // The resulting UIJson holds title, type and hide_priority plus an extension object
            // carrying runtime_focus and default_focus.
            JObject json = new JObject()
            {
                {"title",  "Smart Hub"},
                {"type",  "Config" },
                {"hide_priority", "window" },
            };

            var categoryInfo = new JObject()
            {
                { "runtime_focus",   runtimeFocusID},
                {"default_focus",  defaultFocusID}
            };
            json.Add("extension", categoryInfo);

            lock(timelock)
            {
                // Only the first Update stamps the current time; SetRuntimeFocus advances it from
                // then on.
                if (lastTimeToSetRuntimeFocus == -1)
                {
                    lastTimeToSetRuntimeFocus = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                }
            }


            FSLogger.InfoC("runtime_focus: %s1, default_focus: %s2", runtimeFocusID, defaultFocusID);
            this.UIJson = json.ToString();
            FSLogger.DebugC(this.UIJson);
        }

        public string GetRuntimeFocus()
        {
            return runtimeFocusID;
        }

        /// <summary>
        /// Returns true only when a request no older than the last accepted time changes the focus;
        /// the stored time advances even if the ID is unchanged. Example: with 100 stored, a
        /// request at 99 is rejected, one at 100 with the same ID returns false, and one at 105
        /// with a new ID updates vconf and returns true.
        /// </summary>
        internal bool SetRuntimeFocus(string newFocusID, long time)
        {
            FSLogger.DebugC("runtimeFocusID: %s1 vs %s2", runtimeFocusID, newFocusID);
            lock (timelock)
            {
                if (time < lastTimeToSetRuntimeFocus)
                {
                    FSLogger.InfoC("Expired checking [Requested|%s1] [Saved|%s2]", time.ToString(), lastTimeToSetRuntimeFocus.ToString());
                    return false;
                }
                else
                {
                    lastTimeToSetRuntimeFocus = time;
                    if (runtimeFocusID != newFocusID)
                    {
                        FSLogger.InfoC("[%s1] %s2 -> %s3", lastTimeToSetRuntimeFocus.ToString(), runtimeFocusID, newFocusID);
                        runtimeFocusID = newFocusID;
                        Tizen.TV.System.Vconf.SetString(VCONF_RUNTIME_CATEGORY_ID, runtimeFocusID);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }
}
