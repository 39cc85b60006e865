namespace Tizen.TV.Service.CoBA.Core
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Web;
    using Tizen.TV.Logger;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.System;

    /// <summary>
    /// KPI Manager which manges send content group & content informations,
    /// which includes content group GMA,
    /// content PMA, content title extensions
    /// </summary>
    public sealed class ContentKPIManager : Singleton<ContentKPIManager>
    {
        private List<string> groupList = new List<string>();
        private Dictionary<string, ContentData> contentList = new Dictionary<string, ContentData>();
        private object autolock = new object();

        /// <summary>
        /// Changes to this key fire OnSSOChanged, which drops the pending content impressions.
        /// </summary>
        private string ssoStatus = "db/sso/login_status";

        private ContentKPIManager()
        {
            // When UG KPI is supported no SSO listener is registered, and the other public entry
            // points also return early.
            if (IsUGSupported())
            {
                return;
            }
            Vconf.NotifyKeyChanged(this.ssoStatus, this.OnSSOChanged, IntPtr.Zero);
        }

        /// <summary>
        /// Clear when user logged out
        /// </summary>
        public void OnSSOChanged(IntPtr node, IntPtr userData)
        {
            FSLogger.ErrorC("OnSSOChanged");

            // Only content entries are dropped on an SSO change; collected group IDs stay until
            // the next GetImpressionData.
            lock (this.autolock)
            {
                this.contentList.Clear();
            }
        }

        /// <summary>
        /// Public interface of setting group infomation,
        /// But SetGroup exported instead in COBA 3.0 which android control is unseperable
        /// </summary>
        /// <param name="id"></param>
        public void SetGroup(string id)
        {
            if (IsUGSupported())
            {
                return;
            }
            FSLogger.DebugC(id);

            lock (this.autolock)
            {
                // Groups are kept unique, so showing the same group twice reports it once per
                // impression batch.
                if (!this.groupList.Contains(id))
                {
                    this.groupList.Add(id);
                }
            }
        }

        /// <summary>
        /// Public interface of setting content information.
        /// This interface will be call by Cell under Preview,
        /// which requires ID, ParentID, GrandID and Title information.
        /// </summary>
        /// <param name="id">content id</param>
        /// <param name="parentId">content prarent id</param>
        /// <param name="grandId">content grand parent id</param>
        /// <param name="title">content title</param>
        public void SetContent(string id, string parentId, string grandId, string title = null)
        {
                // Content without both a parent and a grandparent ID is ignored, since GetData
                // keys its output by the grandparent group.
                if (IsUGSupported() || string.IsNullOrEmpty(parentId) || string.IsNullOrEmpty(grandId))
                {
                    return;
                }

                FSLogger.DebugC("%s1, %s2, %s3", id, parentId, grandId);

                lock (this.autolock)
                {
                    // The first entry for an ID wins; later calls with a different parent or title
                    // are ignored until the list is cleared.
                    if (!this.contentList.ContainsKey(id))
                    {
                        this.contentList.Add(id, new ContentData(parentId, grandId, title));
                    }
                }
        }

        /// <summary>
        /// Public interface of sending content clicks,
        /// Will send GMA and PMA at the same time
        /// </summary>
        /// <param name="comp">content comp pointer</param>
        /// <param name="pig">pig info item, if CoBA 2.0 does not need</param>
        public void SendClickContent(Component comp, KPIManager.PIGInfo pig = null)
        {
            /// To make default content clicks come earlier than pig clicks
            /// add thread by pig(async send) or by default(sync send), 100 ms buffer to make it chrorously
            FSParallelThread.Task(
                new WorkerTask((object o) =>
                {
                    try
                    {
                        // Clicks are only reported for components that sit two levels deep,
                        // content under a group under a grandparent group.
                        if (IsUGSupported() || comp.Parent == null || (comp.Parent.Parent == null))
                        {
                            return null;
                        }
                        FSLogger.DebugC("%s1, %s2, %s3", comp.ID, comp.Parent.ID, comp.Parent.Parent.ID);

                        // The click builds its own one-group, one-content batch and never touches
                        // the shared impression lists.
                        List<string> groups = new List<string>() { comp.Parent.Parent.ID };
                        //// use component id - > parent id -> grandparent id map.
                        ContentData data = new ContentData(comp.Parent?.ID, comp.Parent?.Parent?.ID, pig?.Title);
                        Dictionary<string, ContentData> contents = new Dictionary<string, ContentData>()
                                { { comp.ID, data } };
                        Dictionary<string, SendData> sendMap = this.GetData(groups, contents);
                        // An empty map means the group had no resolvable title or the content had
                        // no position, so nothing is sent.
                        if (sendMap.Count == 0)
                        {
                            return null;
                        }

                        bool isPigOncomp = pig != null;

                        if (isPigOncomp)
                        {
                            FSLogger.DebugC("%s1, %s2", pig.ChInfo, pig.ClickType);
                        }

                        /// 2.0
                        KPIData d = new KPIData();
                        d.TcName = KPIData.TcNameType.CONTENT_CLICK_HOME;
                        d.GroupPos = sendMap[comp.Parent.Parent.ID].groupPos;
                        d.GroupTitle = sendMap[comp.Parent.Parent.ID].groupTitle;
                        d.ContentPos = sendMap[comp.Parent.Parent.ID].contentPos;
                        // GetData appends a trailing '|' to every position, so for a single click
                        // "2/7|" becomes "2/7".
                        int index = d.ContentPos.LastIndexOf('|');
                        if (index != -1)
                        {
                            d.ContentPos = d.ContentPos.Substring(0, index);
                        }

                        // Without PIG info the literal string "null" is sent, not a null
                        // reference.
                        d.ClickType = isPigOncomp ? pig.ClickType : "null";

                        if (d.ClickType == "autotune")
                        {
                            Singleton<KPILogger>.GetInstance().SetHideReason("External", comp);
                        }

                        d.ActionInfo = isPigOncomp ? pig.ActionInfo : "deeplink:" + sendMap[comp.Parent.Parent.ID].groupTitle + "," + comp.Parent.Parent.InstanceID;
                        d.TimeFocus = isPigOncomp ? pig.TimeFocus : 0;
                        // The same KPIData object is sent twice; only TcName and ContentTitles
                        // change for the second send, so every other field repeats.
                        Singleton<KPILogger>.GetInstance().Send(d);

                        //// vw
                        d.TcName = KPIData.TcNameType.VW_CONTENT_CLICK_HOME;
                        d.ContentTitles = isPigOncomp ? pig.Title : "null";
                        Singleton<KPILogger>.GetInstance().Send(d);
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }

                    return null;
                }),
                null, false, 5000);
        }

        /// <summary>
        /// Is CoBA service Support UG KPI feature,
        /// which UG is portal of launcher should use UG KPI methods.
        /// </summary>
        /// <returns></returns>
        internal bool IsUGSupported()
        {
            string data = string.Empty;
            FSConfigAdapter.GetInstance().GetConfigStr("db/eden/homeRecommendation", out data);
            // Only the exact string "true" enables UG mode; a missing or different value leaves
            // this manager active.
            return data == "true" ? true : false;
        }

        /// <summary>
        /// Internal interface of consolidate SendData messages which key is group id
        /// Differece between GetImpressionData form GetClicksData, impression data
        /// Will be send just one for content group, and clicks contents will be sent
        /// everytime.
        /// </summary>
        /// <returns>collection of SendData object</returns>
        internal Dictionary<string, SendData> GetImpressionData()
        {
            lock (this.autolock)
            {
                // This early check only avoids a copy; the lists are read and cleared again under
                // a second lock, so entries added in between are still picked up.
                if (this.groupList.Count == 0 && this.contentList.Count == 0)
                {
                    return null;
                }
            }

            List<string> impressionGroups = null;
            Dictionary<string, ContentData> impressionContents = null;

            /// Create then clear local group list
            lock (this.autolock)
            {
                // The lists are copied and then cleared inside one lock, so each shown group or
                // content is reported in at most one batch.
                impressionGroups = new List<string>(this.groupList);
                impressionContents = new Dictionary<string, ContentData>(this.contentList);
                this.groupList.Clear();
                this.contentList.Clear();
            }

            return this.GetData(impressionGroups, impressionContents);
        }

        /// <summary>
        /// Real implementation of data mapping, after impression / clicks local list
        /// has clean up locally.
        /// The consolidates SendData within the group lists and contents lists.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, SendData> GetData(List<string> groups, Dictionary<string, ContentData> contents)
        {
            Dictionary<string, SendData> retDict = new Dictionary<string, SendData>();

            try
            {
                /** If has media group, get group count from media group
                 * Actually 'd/media' is wrong , because medias child is servcies not groups
                 * The trick is because UG cell pins medias, and d/media.category is what we expected group
                 * But cobaservice is provide in web launcher, so this is what happens. */
                List<Component> visibleChilds = new List<Component>();
                AppListManager.GetInstance().GetComponents("d/media.category", ref visibleChilds);
                // A value of -1 marks that the media category gave no group count, which triggers
                // the launcher list fallback below.
                int groupCount = -1;
                List<string> appList = new List<string>();
                bool useLauncherListManager = false;

                if (visibleChilds.Count != 0)
                {
                    Component component = visibleChilds[0];
                    List<Component> media = component.m_control?.listComponent.Where(item => item.Visible).ToList();

                    // Only visible media entries that have at least one child count as groups, and
                    // their IDs define the group order.
                    foreach (Component item in media ?? new List<Component>())
                    {
                        List<Component> childs = item.ChildAll();

                        if (childs?.Count() > 0)
                        {
                            appList.Add(item.ID);
                        }
                    }

                    groupCount = media == null ? -1 : appList.Count;
                    FSLogger.DebugC("groupCount(from media child): %d1", groupCount);
                }
                
                /// In 4.0, maybe can not get media context,
                /// As a solution, fallback use current app list of LauncherListManager
                if (groupCount < 0)
                {
                    useLauncherListManager = true;
                    FSLogger.DebugC("Use LauncherListManager");
                    List<string> filterlist = new List<string>(Singleton<LauncherListManager>.GetInstance().GetCurrentList("Media"));

                    filterlist.RemoveAll(delegate (string item)
                    {
                        return !item.Contains("d/webapp");
                    });

                    // The fallback count adds 3 slots in front of the web apps, and the positions
                    // below start at 4 to match. For example, 5 web apps give a count of 8 and
                    // place the first app at "4/8".
                    groupCount = filterlist.Count + 3;
                    appList = filterlist;
                    FSLogger.DebugC("groupCount(from launcher child): %d1", groupCount);
                }

                /// Firstly foreach all group ID, set up groupPos for not repeatly select
                /// the same group datas
                foreach (string id in groups)
                {
                    if (retDict.ContainsKey(id))
                    {
                        continue;
                    }

                    SendData data = new SendData();
                    // The live TV group always takes position 3 with the title "OnNow", whatever
                    // its place in the app list.
                    if (id.Contains("s/livetv"))
                    {
                        /// special handling on OnNow
                        data.groupPos = "3/" + groupCount.ToString();
                        data.groupTitle = "OnNow";
                    }
                    else
                    {
                        string info;
                        Component.SeperateComponentID(id, out _, out info);
                        string appName = string.Empty;

                        PreviewManager.GetInstance().Get(info, "appName", ref appName);

                        // A group whose app name cannot be found is left out, and any content
                        // under it is skipped later.
                        if (string.IsNullOrEmpty(appName))
                        {
                            continue;
                        }

                        appName = HttpUtility.UrlEncode(appName);

                        data.groupTitle = appName;
                        // If the app is not found, FindIndex gives -1, so the position becomes 0/N
                        // or 3/N depending on the source.
                        data.groupPos = (appList.FindIndex(item => item.Contains(info)) + (useLauncherListManager ? 4 : 1))
                                + "/" + groupCount.ToString();
                    }

                    retDict.Add(id, data);
                }

                /// Foreach all content IDs, set up contentTitles and contentPos string literals
                Dictionary<string, List<string>> dicApps = new Dictionary<string, List<string>>();
                foreach (KeyValuePair<string, ContentData> data in contents)
                {
                    // Content is only reported when its grandparent group produced an entry above.
                    if (!retDict.ContainsKey(data.Value.grandId))
                    {
                        continue;
                    }

                    string contentPos = string.Empty;

                    // group
                    Component.SeperateComponentID(data.Value.parentId, out string prefix, out string parentId);

                    /// Special handling on OnNow
                    if (prefix.Contains("s/livetv"))
                    {
                        int pos = parentId.IndexOf('.');
                        if (pos != -1)
                        {
                            parentId = parentId.Substring(pos + 1);
                        }
                        else
                        {
                            // A live TV parent ID with no '.' gets the fixed position "1/1" and
                            // skips the child-list lookup.
                            contentPos = "1/1";
                        }
                    }

                    // all group list
                    // in 4.0 store id changed with web app id
                    Component.SeperateComponentID(data.Value.grandId, out _, out string grandId);
                    
                    // content item
                    Component.SeperateComponentID(data.Key, out _, out string contentId);

                    if (string.IsNullOrEmpty(contentPos))
                    {
                        // The child list is built once per grandparent group and shared by every
                        // content item in that group.
                        if (!dicApps.ContainsKey(grandId))
                        {
                            string pkg = string.Empty;
                            Singleton<WebAppCommon>.GetInstance().GetPackageName2(grandId, ref pkg);
                            if (!string.IsNullOrEmpty(pkg))
                            {
                                dicApps.Add(grandId, new List<string>());

                                // Firstly get dashboard child then each child of child
                                List<string> apps = new List<string>(PreviewManager.GetInstance().Childs(pkg)); // dashboards
                                if (apps != null)
                                {
                                    foreach (string item in apps) // each web app child comp
                                    {
                                        List<string> mediaApps = new List<string>(PreviewManager.GetInstance().Childs(item));
                                        dicApps[grandId].AddRange(mediaApps);
                                    }
                                }
                            }
                            else
                            {
                                if (!dicApps.ContainsKey(parentId))
                                {
                                    List<string> value = new List<string>(PreviewManager.GetInstance().Childs(parentId));
                                    // This fallback list is stored under the grandparent ID, even
                                    // though it holds the children of the parent.
                                    dicApps.Add(grandId, value);
                                }
                            }

                        }

                        FSLogger.DebugC("%s1 %s2 %s3 %s4", data.Key, contentPos, parentId, contentId);
                        int pos = dicApps[grandId].FindIndex(item => item == contentId);
                        if (pos == -1)
                        {
                            continue;
                        }

                        // Positions are 1-based. Content at index 2 of 10 children becomes "3/10".
                        contentPos = (pos + 1) + "/" + dicApps[grandId].Count;
                    }

                    FSLogger.DebugC("%s1 %s2 %s3 %s4", data.Key, contentPos, parentId, contentId);

                    // format titles
                    string title = string.Empty;
                    if (string.IsNullOrEmpty(data.Value.title))
                    {
                        PreviewManager.GetInstance().Get(contentId, "title", ref title);
                    }
                    else
                    {
                        title = data.Value.title;
                    }

                    // Each content item adds "pos|" and "title|" to its group, so a group with
                    // several items gives values like "1/5|3/5|".
                    retDict[data.Value.grandId].contentPos += contentPos + "|";
                    retDict[data.Value.grandId].contentTitles += HttpUtility.UrlEncode(title) + "|";
                }

                /// Remove unneccessaries in retDict
                List<string> garbage = new List<string>();
                foreach (KeyValuePair<string, SendData> item in retDict)
                {
                    // Groups that ended with no placed content are removed, so callers only get
                    // groups with at least one position.
                    if (string.IsNullOrEmpty(item.Value.contentPos))
                    {
                        garbage.Add(item.Key);
                    }
                }

                foreach (string item in garbage)
                {
                    retDict.Remove(item);
                }
            }
            catch (Exception e)
            {
                // An exception returns whatever groups were built up to that point, which can
                // include groups with no content yet.
                FSLogger.Error(e);
            }

            return retDict;
        }

        /** @cond EXCLUDE */
        /**
         * @brief KPI data format for sending
         * @internal
         */
        internal class SendData
        {
            /** @brief groups current position */
            public string groupPos = string.Empty;

            /** @brief title of groups */
            public string groupTitle = "null";

            /** @brief titles of contents */
            public string contentTitles = string.Empty;

            /** @brief position of contents */
            public string contentPos = string.Empty;
        }

        internal class ContentData
        {
            public string parentId;
            public string grandId;
            public string title;

            public ContentData(string parentId, string grandId, string title)
            {
                this.parentId = parentId;
                this.grandId = grandId;
                this.title = title;
            }
        }
        /** @endcond */
    }
}
