/*
 * Records menu usage KPIs and sends them through KPILogger under a service name built from the
 * Tizen year. Icon and shortcut selections are sent at once. A menu-hide record is queued when the
 * SETAS_MODE config moves from "partial" to "full", or when a home event arrives while it is
 * "partial". On the Eden profile the manager subscribes to BPI events and SETAS_MODE changes: key
 * events set the hide reason, a full-to-partial change stamps the show time, and SetCurFocusedComp
 * supplies the launcher component whose tiles the hide record lists.
 */
using System.Collections.Generic;
using System;
using System.Web;
using System.Globalization;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal sealed class MenuKPIManager : Singleton<MenuKPIManager>, OnBPIListener, IConfigStrListener
    {
        private static string serviceName = FSSystemProperty.TizenYear + "_menu";
        /// <summary>
        /// One less than the product year. For example, a TizenYear of "24" gives 2000 + 24 - 1 =
        /// 2023. HideMenu treats a show time from an earlier year as unset and reports a duration
        /// of 0.
        /// </summary>
        private static readonly int productYear = 2000 + int.Parse(FSSystemProperty.TizenYear, global::System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture) - 1;
        /// <summary>
        /// Holds the last SETAS_MODE value. It starts empty, so the first config change matches
        /// neither transition in OnChange and is only stored.
        /// </summary>
        private string currentState = "";
        private Component lastFocusedLauncherComp = null;
        /// <summary>
        /// Hide reason carried by the next hide record. Selections set it to "click", BPI key
        /// events change it, and a partial-to-full hide resets it to "hotkey".
        /// </summary>
        private string reason = "hotkey";
        private global::System.DateTime lastShowTime = global::System.DateTime.Now;

        /// <summary>
        /// Subscribes only on the Eden profile. On other profiles no BPI or config events arrive,
        /// so no hide record is ever sent, but the selection methods still send.
        /// </summary>
        private MenuKPIManager()
        {
            if (FSSystemProperty.IsEdenProfile)
            {
                BPIFactory.GetInstance().RegisterEvent(this);
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.SETAS_MODE, this);
            }
        }

        /// <summary>
        /// Unregisters under the same profile condition used for registering.
        /// </summary>
        ~MenuKPIManager()
        {
            if (!FSSystemProperty.IsEdenProfile) return;
            BPIFactory.GetInstance().UnregisterEvent(this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.SETAS_MODE, this);
        }

        /// <summary>
        /// Sets the reason to "click" so a hide that follows is credited to the selection. Any
        /// exception, such as a null comp, is logged and swallowed, and nothing is sent.
        /// </summary>
        public void SendSelectIcon(Component comp)
        {
            try
            {
                FSLogger.DebugC(comp.ID);
                reason = "click";

                KPIData data = new KPIData();
                data.ContentInfo = comp.ContentInfo();
                data.CurrentRemoteType = BPIFactory.GetInstance().RemoteType();
                data.TcName = KPIData.TcNameType.SELECT_ICON;
                Singleton<KPILogger>.GetInstance().Send(data, serviceName);
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        public void SendSelectShortcut(Component comp)
        {
            try
            {
                FSLogger.DebugC(comp.ID);
                reason = "click";

                KPIData data = new KPIData();
                data.ContentInfo = comp.ContentInfo();
                // Tile count comes from the grandparent, the component that holds the accelerator
                // sections.
                comp.Parent.Parent.AcceleratorTileCount(out data.AccCount);

                int tmp;
                comp.GetAcceleratorTilePositionIndex(out tmp);
                // The position sent is the index plus one, so index 0 is reported as 1.
                data.AccPos = tmp + 1;
                data.AccSecInfo = comp.AcceleratorSectionInfo();
                data.AccType = comp.AcceleratorType();
                data.AccInfo = HttpUtility.UrlEncode(comp.AcceleratorInfo());
                data.CurrentRemoteType = BPIFactory.GetInstance().RemoteType();

                // The same data object is sent twice. Only TcName changes between the two sends.
                data.TcName = KPIData.TcNameType.SELECT_SHORTCUT;
                Singleton<KPILogger>.GetInstance().Send(data, serviceName);

                data.TcName = KPIData.TcNameType.VW_SELECT_SHORTCUT;
                Singleton<KPILogger>.GetInstance().Send(data, serviceName);
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception:%s1", e.Message);
            }
        }

        /// <summary>
        /// Remembers only components whose parent is the menu category or the top menu layer. Other
        /// components, or a null component or parent, leave the previously remembered one in place.
        /// </summary>
        internal void SetCurFocusedComp(Component comp)
        {
            if (comp == null || comp.Parent == null)
            {
                FSLogger.ErrorC("Parent == null");
                return;
            }
            if (comp.Parent.ClassID != "d/menu.category" && comp.Parent.ClassID != "d/topmenu.layer")
                return;
            FSLogger.DebugC("Set current Component: %s1", comp.ID);
            lastFocusedLauncherComp = comp;
        }

        /// <summary>
        /// With no remembered component, nothing is sent. Otherwise the record combines every
        /// visible menu tile, the accelerator tiles under comp, the current reason and the time
        /// since the last show.
        /// </summary>
        private void HideMenu(Component comp)
        {
            if (comp == null)
            {
                FSLogger.DebugC("lastFocusedLauncherComp is not valid");
                return;
            }

            FSLogger.DebugC(comp.ID);
            try
            {
                KPIData data = new KPIData();
                data.TileCount = GetMenuIconInfo(out data.TypeList, out data.InfoList);
                data.ContentInfo = comp.ContentInfo();
                data.CurrentRemoteType = BPIFactory.GetInstance().RemoteType();
                GetAcceInfo(comp, out data.AccTypeList, out data.AccInfoList);
                data.HideReason = reason;
                // The cast truncates the duration, so a menu shown 12.7 s earlier reports 12.
                // Before any full-to-partial change, lastShowTime is the construction time.
                double gap = (lastShowTime.Year >= productYear) ? (global::System.DateTime.Now.Subtract(lastShowTime).TotalSeconds) : 0;
                data.Duration = (int)gap;

                data.TcName = KPIData.TcNameType.MENU;
                Singleton<KPILogger>.GetInstance().SendMenuHide(data, serviceName);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return;
        }

        void OnBPIListener.OnBPIEvent(BPIEvent e)
        {
            switch (e)
            {
                case BPIEvent.EVT_KEY_MENU:
                    // The menu key resets the reason to "hotkey" only while the menu is partial.
                    if (currentState == "partial")
                    {
                        reason = "hotkey";
                    }
                    break;
                case BPIEvent.EVT_KEY_BACK:
                    reason = "return";
                    break;
                case BPIEvent.EVT_EXIT:
                    reason = "exit";
                    break;
                case BPIEvent.EVT_HOME:
                    if (currentState == "partial")
                    {
                        // The hide is queued on the event manager at normal priority rather than
                        // run inline. It uses whatever reason was last set.
                        Send<FSEventManager.Object>(o => { HideMenu(lastFocusedLauncherComp); }, null, Priority.Normal);
                    }
                    break;
                case BPIEvent.Hide:
                    if (currentState == "partial")
                    {
                        // Also hands "External" to KPILogger directly, in addition to the local
                        // reason.
                        reason = "External";
                        Singleton<KPILogger>.GetInstance().SetHideReason("External");
                    }
                    break;
            }
        }

        void IConfigStrListener.OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.SETAS_MODE:
                    FSLogger.DebugC("%s1, %s2", currentState, changedValue);

                    if (currentState == "partial" && changedValue == "full")
                    {
                        // After the queued hide runs, the reason is reset to "hotkey" so the next
                        // cycle does not inherit it.
                        Send<FSEventManager.Object>(o => { HideMenu(lastFocusedLauncherComp); reason = "hotkey"; }, null, Priority.Normal);
                    }
                    else if (currentState == "full" && changedValue == "partial")
                    {
                        lastShowTime = global::System.DateTime.Now;
                    }
                    // Stored after the comparisons so each change is judged against the previous
                    // value.
                    currentState = changedValue;
                    break;
            }
            return;
        }

        /// <summary>
        /// Returns the number of visible siblings placed before comp, plus 2 under the menu
        /// category or plus 1 otherwise. For example, two visible earlier siblings in the menu
        /// category give 4. The result is -1 when the parent has no component list.
        /// </summary>
        private int launcherPos(Component comp)
        {
            FSLogger.DebugC("%s1, %s2", comp.ID, comp.Parent.ID);
            if (comp.Parent.m_control?.listComponent == null) return -1;

            int check = 0;
            int visibleComp = 0;
            int topValue = 1;

            foreach (Component item in comp.Parent.m_control.listComponent)
            {
                // The flag is set before the visibility check, so comp itself and every item after
                // it are not counted.
                if (item == comp)
                {
                    check = 1;
                }
                if (item.Visible && check == 0)
                {
                    visibleComp++;
                }
            }

            if (comp.Parent.ClassID == "d/menu.category")
            {
                topValue = 2;
            }

            return visibleComp + topValue;
        }

        /// <summary>
        /// Lists every visible child of the top menu layer and menu category components, skipping
        /// "d/topmenu". Types and URL-encoded infos are joined with "|" in matching order.
        /// </summary>
        private int GetMenuIconInfo(out string cTypeList, out string cInfoList)
        {
            int tileCount = 0;
            cTypeList = "";
            cInfoList = "";

            string[] strArray = new string[] { "d/topmenu.layer", "d/menu.category" };
            AppListManager appListManager = new AppListManager(null);

            foreach (string item in strArray)
            {
                List<Component> comps = new List<Component>();
                appListManager.GetComponents(item, ref comps);

                foreach (Component parentComp in comps)
                {
                    foreach (Component comp in parentComp.ChildAll())
                    {
                        if (!comp.Visible || comp.ID == "d/topmenu")
                            continue;

                        if (cTypeList.Length != 0)
                        {
                            cTypeList += "|";
                            cInfoList += "|";
                        }

                        cTypeList += comp.ContentType();
                        cInfoList += HttpUtility.UrlEncode(comp.ContentInfo());
                        tileCount++;
                    }
                }
            }
            // Returns one less than the tiles listed, so 5 tiles give 4 and none gives -1.
            return tileCount - 1;
        }

        /// <summary>
        /// Walks two levels, sections and then their tiles, keeping only visible tiles. A null
        /// child list at either level is skipped.
        /// </summary>
        private void GetAcceInfo(Component parent, out string aTypeList, out string aInfoList)
        {
            aTypeList = "";
            aInfoList = "";

            List<Component> accSections = parent.ChildAll();
            if (accSections == null) return;
            foreach (Component accSection in accSections)
            {
                List<Component> accTiles = accSection.ChildAll();
                if (accTiles == null) continue;
                foreach (Component accTile in accTiles)
                {
                    if (accTile.Visible)
                    {
                        if (aTypeList.Length != 0)
                        {
                            aTypeList += "|";
                            aInfoList += "|";
                        }
                        aTypeList += accTile.AcceleratorType();
                        aInfoList += HttpUtility.UrlEncode(accTile.AcceleratorInfo());
                    }
                }
            }

            FSLogger.DebugC("AcceleratorTypeList %s1", aTypeList);
            FSLogger.DebugC("AcceleratorInfoList %s1", aInfoList);
        }
    }
}
