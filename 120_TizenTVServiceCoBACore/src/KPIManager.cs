/*
 * Builds KPI records from UI components and passes them to the shared KPILogger singleton. Most
 * senders start from AllocDefaultData, which copies the tile count, content type and info, tile ID
 * and remote type. They then set a TcName and event fields such as positions. Positions come from
 * Component.PositionIndex through the PositionIndex wrapper, and most callers add one before
 * sending. The media and side bar hide events add '|'-joined summaries built by GetLauncherInfo,
 * GetRowInfo and GetSideBarInfo. Most senders wrap their work in try blocks that log and swallow
 * exceptions, so a failed KPI send does not reach the caller.
 */
using System.Linq;
using System.Collections.Generic;

using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.CoBA.Core
{
    public sealed class KPIManager
    {
        /// <summary>
        /// KPI for Ap. Selected event occurred.
        /// </summary>
        /// <param name="comp"></param>
        public static void SendSelectLauncher(Component comp)
        {
            // The privilege check sits outside the try block, so anything it throws reaches the
            // caller instead of being logged here.
            Common.FSPrivilegeUtil.PrivilegeChecker();
            try {
                FSLogger.DebugC(comp.ID);

                /// AppListImplement.ChildBase and ControledComponent.ChildBase is not same.
                /// return if not launcher.
                if (comp.Parent == null || comp.Parent.Parent == null || comp.Parent.Parent.ID != "d/launcher")
                    return;

                // Reached only when the grandparent is "d/launcher"; any other placement returns
                // without sending.
                KPIData data = AllocDefaultData(comp);
                data.TcName = KPIData.TcNameType.SELECT_LAUNCHER;
                int index, count;
                string positionId;
                PositionIndex(comp, out index, out positionId, out count);
                // PositionIndex's value is sent plus one, so a returned 0 is reported as 1.
                data.PositionIndex = index + 1;

                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        /// <summary>
        /// KPI for Ap. Selected AddToHome
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="indexOnLauncher"></param>
        public static void SendAddToHome(Component comp, int indexOnLauncher)
        {
            Common.FSPrivilegeUtil.PrivilegeChecker();
            try {
                KPIData data = AllocDefaultData(comp);
                data.TcName = KPIData.TcNameType.SELECT_ADDTOHOME;
                // The caller's index is stored unchanged, unlike SendSelectLauncher and
                // SendMoveLauncher, which add one.
                data.PositionIndex = indexOnLauncher;

                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        /// <summary>
        /// KPI for Ap. Selected Move
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="fromPositionIndex"></param>
        public static void SendMoveLauncher(Component comp, int fromPositionIndex)
        {
            Common.FSPrivilegeUtil.PrivilegeChecker();
            try {
                KPIData data = AllocDefaultData(comp);
                data.TcName = KPIData.TcNameType.SELECT_MOVE;
                // Both ends are shifted by one. A move from index 2 whose component now reads
                // index 5 is sent as 3 to 6. The destination is the component's position at the
                // time of this call.
                data.OrigianlPositionIndex = fromPositionIndex + 1;

                int to;
                string receiveId;
                int count;
                PositionIndex(comp, out to, out receiveId, out count);
                data.PositionIndex = to + 1;

                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        /// <summary>
        /// Carries the fields for the two PIG records. Title and ChInfo default to the literal text
        /// "null", so the second record holds that text when they are not set.
        /// </summary>
        public class PIGInfo
        {
            public string SourceType { get; set; }
            public string SourceInfo { get; set; }
            public string ClickType { get; set; }
            public int TimeFocus { get; set; }
            public string Title { get; set; } = "null";
            public string ChInfo { get; set; } = "null";
            public string ActionInfo { get; set; }
        };

        public static void SendSelectPIG(PIGInfo info)
        {
            Common.FSPrivilegeUtil.PrivilegeChecker();
            try {
                // One KPIData object is sent, then its TcName and content fields are changed and
                // it is sent again. The second record still has the click, source and focus-time
                // fields set for the first.
                KPIData data = new KPIData();
                data.TcName = KPIData.TcNameType.SELECT_PIG;
                data.ClickType = info.ClickType;
                data.SourceType = info.SourceType;
                data.SourceInfo = info.SourceInfo;
                data.TimeFocus = info.TimeFocus;
                Common.Singleton<KPILogger>.GetInstance().Send(data);
                data.TcName = KPIData.TcNameType.VW_SELECT_PIG;
                data.ContentType = info.Title;
                data.ContentInfo = info.ChInfo;
                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        /// <summary>
        /// SendSelect notify select the entry.
        /// ex: tile(applist or launcher), shortcut and topmenu.
        /// </summary>
        /// <param name="comp"></param>
        public static void SendSelect(Component comp)
        {
            Common.FSPrivilegeUtil.PrivilegeChecker();
            // The ?. chain lets a missing parent or ancestor log as null instead of throwing
            // before the Parent check below.
            FSLogger.ErrorC("SendSelect %s1 %s2 %s3", comp.ID, comp.Parent?.ID, comp.Parent?.Parent?.Parent?.ClassID);
            // The using block disposes the CheckTime on every return path.
            using (Common.CheckTime ckTime = new Common.CheckTime("SendSelect:"+comp.ID)) {
                if (comp.Parent == null) {
                    FSLogger.ErrorC("Parent == null");
                    return;
                }
                ckTime.Check();

                // Direct children of a menu category or top menu layer count as icons. The
                // MenuKPIManager call is handed to FSEventManager.Send as a lambda instead of
                // being called here.
                if (comp.Parent.ClassID == "d/menu.category"
                    || comp.Parent.ClassID == "d/topmenu.layer") {
                    Common.FSEventManager.Send<Common.FSEventManager.Object>(o => Common.Singleton<MenuKPIManager>.GetInstance().SendSelectIcon(comp), null);
                    return;
                }

                // A great-grandparent is needed for the shortcut test; shallower components send
                // nothing.
                if (comp.Parent.Parent == null || comp.Parent.Parent.Parent == null)
                    return;
                ckTime.Check();
                // Components three levels below a menu category are reported as shortcuts. Any
                // other selection ends the method without a KPI record.
                if (comp.Parent.Parent.Parent.ClassID == "d/menu.category") {
                    // for KPI
                    Common.FSEventManager.Send<Common.FSEventManager.Object>(o => Common.Singleton<MenuKPIManager>.GetInstance().SendSelectShortcut(comp), null);

                    return;
                }
            }
        }

        public static void SendMaxPopup()
        {
            try {
                // Sends a record that has only the SELECT_MAXPOP name set.
                KPIData data = new KPIData();
                data.TcName = KPIData.TcNameType.SELECT_MAXPOP;
                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        static void PositionIndex(Component comp, out int positionIndex, out string positionId, out int count)
        {
            // The outputs are set before the by-ref call, so any value Component.PositionIndex
            // leaves alone comes back as 0, an empty string and 0.
            positionIndex = 0;
            positionId = "";
            count = 0;

            comp.PositionIndex(ref positionIndex, ref positionId, ref count);
        }

        internal static void SendDeleteLauncher(Component comp)
        {
            try {
                // Works like SendSelectLauncher but has no launcher-parent test and no privilege
                // check.
                KPIData data = AllocDefaultData(comp);
                data.TcName = KPIData.TcNameType.DEL_LAUNCHER;
                int index, count;
                string positionId;
                PositionIndex(comp, out index, out positionId, out count);
                data.PositionIndex = index + 1;

                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        internal static void SendShowMedia()
        {
            // There is no try block here, so an exception from KPILogger reaches the caller.
            KPIData data = new KPIData();
            data.TcName = KPIData.TcNameType.IMPRESSION_MEDIA;
            Common.Singleton<KPILogger>.GetInstance().Send(data);
        }

        internal static void SendHideMedia(int duration, string hideReason, Component selectedComp)
        {
            try {
                KPIData data = null;
                /// It's not selected but hide activities by timeout.
                if (selectedComp != null) {
                    // With a selected component the record starts from its default fields.
                    // Otherwise it starts empty.
                    data = AllocDefaultData(selectedComp);
                } else {
                    data = new KPIData();
                }
                string cTypeList;
                string cInfoList;
                string cIDList;
                GetLauncherInfo(out cTypeList, out cInfoList, out cIDList);
                data.TcName = KPIData.TcNameType.LANDING_MEDIA;
                data.Duration = duration;
                // AutoStart and AppBooting are written directly by the config reads through their
                // out parameters.
                Common.FSConfigAdapter.GetInstance().GetConfigInt(Common.FSConfigAdapter.IntKey.AUTO_RUN, out data.AutoStart);
                Common.FSConfigAdapter.GetInstance().GetConfigInt(Common.FSConfigAdapter.IntKey.RUN_APP_ON_BOOTING, out data.AppBooting);
                data.HideReason = hideReason;
                data.TypeList = cTypeList;
                data.InfoList = cInfoList;
                data.IDList = cIDList;
                // GetRowInfo fills the row titles and IDs and returns the total row count.
                data.RowNum = GetRowInfo(out data.RowTitles, out data.RowIDs);

                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        internal static void SendDisableTVPlus(Component comp)
        {
            try {
                // Only the position is filled here. AllocDefaultData is not used, so tile and
                // content fields stay at their KPIData defaults.
                KPIData data = new KPIData();
                data.TcName = KPIData.TcNameType.DISABLE_TVPLUS;
                int index, count;
                string positionId;
                PositionIndex(comp, out index, out positionId, out count);
                data.PositionIndex = index + 1;

                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                // Logs the whole exception instead of only its message, unlike the other senders.
                FSLogger.Error(e);
            }
        }

        internal static void SendHideSideBar(string barReference, string barHideReason, Component selectedComp)
        {
            KPIData data = null;
            string id = "";
            try {
                /// It's not selected but hide activities by timeout.
                int index;
                // With no selection, the caller's barHideReason is replaced: standby power gives
                // "Instant off", and any other state gives "return". The id stays empty, so
                // GetSideBarInfo matches nothing and the position becomes 0.
                if (selectedComp == null) {
                    var power = new Common.FSPowerManager();
                    if (power.PowerState() == Common.FSPowerManager.State.STANDBY)
                        barHideReason = "Instant off";
                    else
                        barHideReason = "return";
                    data = new KPIData();
                    data.TileID = "null";
                }
                else {
                    id = selectedComp.ID;
                    data = AllocDefaultData(selectedComp);
                    data.TileID = selectedComp.ID;
                }

                data.TcName = KPIData.TcNameType.LANDING_SIDEBAR;
                data.BarReference = barReference;
                data.BarHideReason = barHideReason;
                // GetSideBarInfo already returns a one-based position, so no one is added here.
                data.TileCount = GetSideBarInfo(id, out data.IDList, out index);
                data.PositionIndex = index;

                Common.Singleton<KPILogger>.GetInstance().Send(data);
            }
            catch (global::System.Exception e) {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        static KPIData AllocDefaultData(Component comp)
        {
            KPIData data = new KPIData();

            // TileCount is the number of visible children across every app list type, not just the
            // component's own container.
            data.TileCount = AppListManager.GetInstance().VisibleChildCount(AppListManager.Type.All);
            data.ContentType = comp.ContentType();
            data.ContentInfo = comp.ContentInfo();
            data.TileID = comp.ID;
            data.CurrentRemoteType = BPI.BPIFactory.GetInstance().RemoteType();

            return data;
        }

        static void GetLauncherInfo(out string cTypeList, out string cInfoList, out string cIDList)
        {
            // All three lists start empty, and that is what is returned when no launcher layer is
            // found.
            cTypeList = "";
            cInfoList = "";
            cIDList = "";
            string[] compID = {
                "d/launcher.layer"
            };
            // A new AppListManager instance is used here, while the other helpers use the shared
            // GetInstance.
            AppListManager appListManager = new AppListManager(null);
            foreach (var id in compID) {
                List<Component> listComp = new List<Component>();
                appListManager.GetComponents(id, ref listComp);
                // An empty search returns at once, so the three debug logs below are skipped.
                if (listComp.Count == 0) {
                    return; // search fail (should not be)
                }
                foreach (var comp in listComp) {
                    foreach (var item in comp.ChildAll()) {
                        // A separator is added before every item after the first, keeping the
                        // three lists in step. For example, children with types app and tv give
                        // "app|tv".
                        if (cTypeList.Length != 0) {
                            cTypeList += "|";
                            cInfoList += "|";
                            cIDList += "|";
                        }
                        cTypeList += item.ContentType();
                        cInfoList += item.ContentInfo();
                        cIDList += item.ID;
                    }
                }
            }
            Common.FSLogger.DebugC("ContentTypeList %s1", cTypeList);
            Common.FSLogger.DebugC("ContentInfoList %s1", cInfoList);
            Common.FSLogger.DebugC("ContentIDList %s1", cIDList);
        }

        /// <summary>
        /// Reads only the first matching media category. Visible rows add their title and row
        /// identifier, and empty values are skipped, so the two lists can differ in length.
        /// </summary>
        static int GetRowInfo(out string titleList, out string rowIds)
        {
            int rowCount = 0;
            titleList = "";
            rowIds = "";
            List<Component> listComp = new List<Component>();
            AppListManager.GetInstance().GetComponents("d/media.category", ref listComp);
            if (listComp.Count != 0) {
                foreach (var item in listComp[0].m_control.listComponent) {
                    if (item.Visible) {
                        string title = "";
                        string rowId = "";
                        PreviewManager.GetInstance().Get(item.InstanceID, "title", ref title);
                        PreviewManager.GetInstance().Get(item.InstanceID, "row_identifier", ref rowId);
                        if (!string.IsNullOrEmpty(title)) {
                            titleList += title + "|";
                        }
                        if (!string.IsNullOrEmpty(rowId)) {
                            rowIds += rowId + "|";
                        }
                    }
                }
                // The returned count covers every row in the list, hidden rows included, while the
                // titles come only from visible ones.
                rowCount = listComp[0].m_control.listComponent.Count;
            }
            if (!string.IsNullOrEmpty(titleList)) {
                // Each value was appended with a trailing '|', so cutting at the last '|' removes
                // it. For example, "News|Sports|" becomes "News|Sports".
                titleList = titleList.Substring(0, titleList.LastIndexOf('|'));
            }
            if (!string.IsNullOrEmpty(rowIds)) {
                rowIds = rowIds.Substring(0, rowIds.LastIndexOf('|'));
            }

            return rowCount;
        }

        /// <summary>
        /// Counts the visible items of the first "s/firstscreen" component, joins their non-empty
        /// IDs with '|' and finds the one-based position of id among those IDs.
        /// </summary>
        static int GetSideBarInfo(string id, out string list, out int index)
        {
            int count = 0;
            index = 0;
            var indexUpdated = false;
            list = "";
            /// PB workaround
            /// topmenu.layer brings down error. it changed to menu.category layer.
            if (id == "s/source" || id == "s/setting") {
                // After this mapping, the ID "d/menu.category" is what gets matched against the
                // side bar items.
                id = "d/menu.category";
            }
            List<Component> listComp = new List<Component>();
            AppListManager.GetInstance().GetComponents("s/firstscreen", ref listComp);
            if (listComp.Count != 0) {
                foreach (var item in listComp[0].m_control.listComponent) {
                    if (item.Visible) {
                        // The count includes visible items with an empty ID, but only items with
                        // an ID move the index or join the list.
                        count++;
                        if (!string.IsNullOrEmpty(item.ID)) {
                            list += item.ID + "|";
                            if (!indexUpdated) {
                                if (string.Equals(item.ID, id)) {
                                    indexUpdated = true;
                                }
                                // The index grows up to and including the match, then stops. With
                                // visible IDs x, y, z and id y it ends at 2, and the list is
                                // "x|y|z".
                                ++index;
                            }
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(list)) {
                list = list.Substring(0, list.LastIndexOf('|'));
            }
            if (!indexUpdated) {
                // When no item matched, the partial count is thrown away and 0 is reported.
                index = 0;
            }
            FSLogger.DebugC("%s1 %d1 %d2", count, index, list);
            return count;
        }

        [global::System.Obsolete("SendMenuSelect is deprecated")]
        public static void SendMenuSelect(BPI.MenuItem menu, BPI.Element element)
        {
            // Only logs the menu ID; no KPI record is built or sent.
            FSLogger.ErrorC("SendMenuSelect is deprecated %s1", menu.ID);
        }
    }
}
