/*
 * Queues apps and sources for the home first screen, picks a category component for each, and adds
 * them once that category's page has loaded. MakeAddInfo asks each child of the "s/firstscreen"
 * root whether it wants the item and at what priority, falls back to the "d/media.category" child,
 * and stores the result in a pending list. SwitchPageAndAddComponent picks one category from the
 * pending entries of a type, may launch the first-screen app, registers for BPI events and
 * requests that page. When PageLoadingCompleted arrives, OnBPIEvent adds the pending entries, with
 * addType carrying the requested type between the two calls. AddSourceBackground skips the list
 * entirely.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.Core.Util;
    using Tizen.TV.Service.CoBA.BPI;

    public class AddToHomeManager : Singleton<AddToHomeManager>, OnBPIListener
    {
        /// <summary>
        /// Values are None=0, App=1, Source=2 and SwitchToPageAndAdd=10; ADD_TO_HOME and Tile equal
        /// App (1), so they match App everywhere. Only App and Source are acted on by CheckCategory
        /// and AddToHome.
        /// </summary>
        public enum AddType
        {
            None,
            App,
            Source,
            // Names the Source component (010) uses.
            SwitchToPageAndAdd = 10,
            // Names the home Sidebar service (070) uses for an app waiting to be added.
            ADD_TO_HOME = App, Tile = App,
        }

        /// <summary>
        /// Setup through AppInstall take 0 to 7; SourceList is 20, so INTERNAL, APPS and SOURCE
        /// become 21, 22 and 23. The origin is stored and passed to the source-adding calls but
        /// plays no part in choosing a category.
        /// </summary>
        public enum AddToHomeFrom
        {
            Setup,
            Hotplug,
            ManualSetup,
            User,
            Factory,
            ChannelScan,
            AudioOn,
            AppInstall,
            // Names the Source component (010) uses.
            SourceList = 20,
            // Names the home Media service (069) is sent (as text) and passes on.
            INTERNAL, APPS, SOURCE,
        }

        /// <summary>
        /// One pending request: the item id, its type and origin, the category chosen by
        /// CheckCategory, and the priority that category reported.
        /// </summary>
        internal class AddInfo
        {
            public AddType type;
            public AddToHomeFrom from;
            public string id;
            public Component category;
            public int priority;

            public AddInfo(AddType type, AddToHomeFrom from, string id, Component category, int priority)
            {
                this.type = type;
                this.from = from;
                this.id = id;
                this.category = category;
                this.priority = priority;
            }

            public void Print()
            {
                FSLogger.InfoC(" Add Component Information");
                FSLogger.InfoC("    type: %s1", FSLogger.GetEnumName(type));
                FSLogger.InfoC("    id: %s1", id);
                FSLogger.InfoC("    category: %s1", category?.ID);
                FSLogger.InfoC("    priority: %d1", priority);
            }
        }

        /// <summary>
        /// Type from the last SwitchPageAndAddComponent call, read when the page-load event arrives
        /// and then reset to None.
        /// </summary>
        private AddType addType = AddType.None;
        /// <summary>
        /// MakeAddInfo does not check for an existing id, so the same id can be queued more than
        /// once; entries leave through AddToHome or RemoveFromAddList.
        /// </summary>
        private List<AddInfo> addInfoList = new List<AddInfo>();

        private AddToHomeManager() { }

        /// <summary>
        /// Make Add To Home Info
        /// </summary>
        /// <param name="id">unique id (package name or contents id)</param>
        /// <param name="type">content type</param>
        /// <param name="from">request from (setup wizard, hotplug)</param>
        public bool MakeAddInfo(string id, AddType type, AddToHomeFrom from = AddToHomeFrom.User)
        {
            FSLogger.DebugC("Request to make addinfo [%s1|%s2|%s3]", id, FSLogger.GetEnumName(type), FSLogger.GetEnumName(from));

            Component category = null;
            // Starting at -1 lets a category that reports priority 0 still beat the initial value
            // in CheckCategory.
            int priority = -1;
            bool ret = CheckCategory(id, type, ref category, ref priority);
            if (!ret)
            {
                return false;
            }

            AddInfo addInfo = new AddInfo(type, from, id, category, priority);
            addInfo.Print();
            addInfoList.Add(addInfo);

            return true;
        }

        /// <summary>
        /// Writes the winning child and its priority into the ref arguments and returns false only
        /// when neither a wanting child nor the media category is found. Any type other than App or
        /// Source leaves every child unsuitable, so it can only get the media fallback.
        /// </summary>
        internal bool CheckCategory(string id, AddType type, ref Component category, ref int priority)
        {
            List<Component> outRoot = new List<Component>();
            AppListManager.GetInstance().GetComponents("s/firstscreen", ref outRoot, 1, 1);

            Component root = outRoot[0];

            foreach (Component comp in root.m_control.listComponent)
            {
                bool suitable = false;
                int categoryPriority = 0;
                switch (type)
                {
                    case AddType.App:
                        suitable = comp.WantToAddApp(ref categoryPriority, id);
                        break;
                    case AddType.Source:
                        suitable = comp.WantToAddSource(ref categoryPriority, id);
                        break;
                }

                if (suitable)
                {
                    FSLogger.DebugC("%d1, %s1", categoryPriority, comp.ID);
                    // The comparison is strict, so among equal priorities the earlier child is
                    // kept. Example: children reporting 2, 5, 5 give the second child with
                    // priority 5.
                    if (categoryPriority > priority)
                    {
                        priority = categoryPriority;
                        category = comp;
                    }
                }
            }

            // No child wanted the item, so the media category is used and priority stays at the
            // caller's value, -1 from both callers here.
            if (category == null)
            {
                List<Component> outRoot1 = new List<Component>();
                AppListManager.GetInstance().GetComponents("s/firstscreen", ref outRoot1, 1, 1);

                Component root1 = outRoot1[0];

                foreach (Component comp in root1.m_control.listComponent)
                {
                    if (comp.ID == "d/media.category")
                    {
                        category = comp;
                        break;
                    }
                }
            }

            if (category == null)
            {
                FSLogger.ErrorC("category is null. %s1/%s2", FSLogger.GetEnumName(type), id);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switch page and make component to be added
        /// </summary>
        public bool SwitchPageAndAddComponent(AddType type)
        {
            // find target category component
            List<AddInfo> addInfoList = this.addInfoList.Where(item => item.type == type).ToList();
            // The local list shadows the field; only the field is changed later, by AddToHome.
            if (addInfoList.Count == 0)
            {
                FSLogger.ErrorC("There is no %s1 add info", FSLogger.GetEnumName(type));
                return false;
            }

            // Only one page is loaded, even when entries of this type point at different
            // categories. AddToHome later processes every pending entry of the type, not only
            // those in this category.
            Component targetCategory = FindHighPriorityCategory(addInfoList);
            if (targetCategory == null)
            {
                FSLogger.ErrorC("Failed to get target category component!");
                return false;
            }

            // change page
            int firstScreenState;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FIRST_SCREEN_STATE, out firstScreenState);

            FSLogger.DebugC("RequestLoad: %s1, FirstScreenState(show: 1, hide: 0): %d1", targetCategory.ID, firstScreenState);
            // A state of 0 (hidden, per the log text) launches the first-screen app with a
            // "switch_page" extra naming the target category ID.
            if (firstScreenState == 0)
            {
                Dictionary<string, string> extraData = new Dictionary<string, string>();
                extraData.Add("switch_page", targetCategory.ID);
                String firstScreenAppControl;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.FIRST_SCREEN_APP_CONTROL, out firstScreenAppControl);
                AppLauncher.LaunchApp(firstScreenAppControl, extraData, false);
            }

            // add component to high priority category
            BPIFactory.GetInstance().RegisterEvent(this);
            // Set after registering and before the page request, so OnBPIEvent sees the right type
            // when loading completes.
            addType = type;
            // With no extension instance the null-conditional skips the request, and the method
            // still returns true.
            BPIFactory.GetExtInstance()?.RequestLoadPage(targetCategory.Node);

            return true;
        }

        /// <summary>
        /// Finds a category exactly as MakeAddInfo does, but calls AddSourceBG on it at once
        /// without queuing, even when it is the media category.
        /// </summary>
        public void AddSourceBackground(string id, AddToHomeFrom from)
        {
            Component category = null;
            int priority = -1;
            bool ret = CheckCategory(id, AddType.Source, ref category, ref priority);
            if (!ret)
            {
                FSLogger.ErrorC("fail to find category");
                return;
            }

            FSLogger.ErrorC("%s1, %s2", id, category.ID);
            category.AddSourceBG(id, from);
        }

        /// <summary>
        /// Only PageLoadingCompleted is handled. Unregistering first means one registration in
        /// SwitchPageAndAddComponent leads to one AddToHome run.
        /// </summary>
        public void OnBPIEvent(BPIEvent e)
        {
            switch (e)
            {
                case BPIEvent.PageLoadingCompleted:
                    BPIFactory.GetInstance().UnregisterEvent(this);
                    AddToHome(addType);
                    addType = AddType.None;
                    break;
            }
        }

        public bool HasAddInfo(AddType type)
        {
            // Besides answering whether any entry of the type is pending, a match tags the KPI
            // logger's extra reference as "auto".
            bool isAutoAdd = this.addInfoList.Where(item => item.type == type).FirstOrDefault() != null;
            if (isAutoAdd)
            {
                Singleton<KPILogger>.GetInstance().SetExtraReference("auto");
            }
            return isAutoAdd;
        }

        /// <summary>
        /// Always queues with origin User. A true result means the page was requested, and the app
        /// is only added later when loading completes.
        /// </summary>
        public bool CheckAddApp(string id)
        {
            bool ret = MakeAddInfo(id, AddType.App, AddToHomeFrom.User);
            if (!ret)
            {
                return false;
            }

            return SwitchPageAndAddComponent(AddType.App);
        }

        public void RemoveFromAddList(string id)
        {
            // Removes entries with this id whatever their type; res is the number removed, 0 when
            // none matched.
            int res = this.addInfoList.RemoveAll(item => item.id == id);
            FSLogger.ErrorC("%s1, %d1", id, res);
        }


        /// <summary>
        ///  Find the higher priority category in query list.
        /// </summary>
        private Component FindHighPriorityCategory(List<AddInfo> addInfoList)
        {
            Component category = null;
            if (addInfoList != null && addInfoList.Count > 0)
            {
                // Unlike CheckCategory, the lowest CompPriority wins here, and the strict
                // comparison keeps the first among equals. Example: categories with CompPriority
                // 3, 1, 1 give the second entry's category.
                int priority = addInfoList[0].category.CompPriority; // initial value
                category = addInfoList[0].category;
                foreach (var item in addInfoList)
                {
                    if (priority > item.category.CompPriority)
                    {
                        priority = item.category.CompPriority;
                        category = item.category;
                    }
                }
            }
            
            // MakeAddInfo stores only entries whose category was found, so this fallback serves a
            // null or empty list.
            if (category == null)
            {
                FSLogger.DebugC("Category is null. Find Media category component.");
                List<Component> outRoot1 = new List<Component>();
                AppListManager.GetInstance().GetComponents("s/firstscreen", ref outRoot1, 1, 1);

                Component root1 = outRoot1[0];

                foreach (Component comp in root1.m_control.listComponent)
                {
                    if (comp.ID == "d/media.category")
                    {
                        category = comp;
                        break;
                    }
                }
            }

            FSLogger.DebugC("High Priority Category: %s1", category?.ID);
            return category;
        }

        private void AddToHome(AddType type)
        {
            List<AddInfo> addInfoList = this.addInfoList.Where(item => item.type == type).ToList();
            if (addInfoList.Count == 0)
            {
                FSLogger.ErrorC("There is no %s1 add info", FSLogger.GetEnumName(type));
                return;
            }


            string mediaCat;
            // Category ID compared against each entry's category to decide how the item is added.
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.LIFESTORE_MEDIA_CATEGORY, out mediaCat);
            foreach (AddInfo info in addInfoList)
            {
                FSLogger.DebugC("------------- AddToHome -------------");
                info.Print();
                FSLogger.DebugC("-------------------------------------");
                switch (type)
                {
                    case AddType.App:
                        // App entries outside the configured media category hit continue, which
                        // skips the removal below, so they stay pending.
                        if (info.category.ID == mediaCat)
                        {
                            info.category.AddApp(info.id);
                        }
                        else
                        {
                            continue;
                        }
                        break;

                    case AddType.Source:
                        // Sources in the media category go through AddSource and all others
                        // through AddSourceBG; both cases are then removed.
                        if (info.category.ID == mediaCat)
                        {
                            info.category.AddSource(info.id, info.from);
                        }
                        else
                        {
                            info.category.AddSourceBG(info.id, info.from);
                        }
                        break;

                    default:
                        break;
                }

                // Removing from the field inside the loop is allowed because the foreach
                // enumerates the filtered copy.
                this.addInfoList.Remove(info);
            }
        }
    }
}
