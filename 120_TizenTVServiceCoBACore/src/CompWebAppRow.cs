/*
 * Builds a content row for one store id, given as the instance id, whose children are tiles
 * fetched through PreviewManager for that app's package. SetID resolves the package name, creates
 * a fresh cache and control, and registers this row for content-status, store-id and app-sync
 * callbacks. The nested cache orders the children by a JSON "position" field and can splice in the
 * cached children of another component named by an additional section id. OnUpdate posts a reload
 * and redraw to the event thread, or defers it until a PUSH_INSTALL event while the front status
 * is shown and the row has grandchildren. OnExit removes the registrations that the constructor
 * and SetID made.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
internal class CompWebAppRow : Component, IContentStatusListener, IAppSync, IChangedWebAppListener, OnBPIListener, ITimer
{
    public static readonly string CLASS_ID = "d/webapp.row";
    /// <summary>
    /// This flag belongs to each web app row. Once a row sets it, NeedToDelayUpdate returns true
    /// for that row until a PUSH_INSTALL event or the row's OnExit clears it.
    /// </summary>
    private bool delayedUpdate = false;

    /// <summary>
    /// Listener registration and preview refreshes go through this row's own PreviewManager
    /// instance, while the cache reads children through PreviewManager.GetInstance().
    /// </summary>
    private PreviewManager pm = new PreviewManager();

    /// <summary>
    /// Copied from InstanceID at the end of SetID, and used by OnInstallcomplete to look up the
    /// package name again.
    /// </summary>
    private string storeId = null;
    private bool flagSetup = false;
    private bool showState = false;

    private CSTimer usbAppCheckTimer = null;

    public class ComponentCacheWebApp : ComponentCache
    {
        /// <summary>
        /// Stays empty until GetPackageName2 fills it by ref, and is empty for a new cache after
        /// each SetID.
        /// </summary>
        public string packageName = "";

        public ComponentCacheWebApp() {}
        public ComponentCacheWebApp(CompWebAppRow comp, string instanceId) : base(comp)
        {
            InstanceID = instanceId;
        }

        public string InstanceID { get; set; }

        /// <summary>
        /// Holds an item id together with its parsed position and raw section data, so that sorting
        /// keeps them together.
        /// </summary>
        private class ItemPosition
        {
            public ItemPosition(int pos, string item, string sectionData)
            {
                Position = pos;
                Item = item;
                SectionData = sectionData;
            }

            internal int Position;
            internal string Item;
            internal string SectionData;
        }

        /// <summary>
        /// Returns false only when Childs gives null, and items is then null too. Example: A with
        /// position 2, B with position 1 and C with empty data give C skipped, then B and A, each
        /// wrapped by ComponentID with the layer class id.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            FSLogger.DebugC(" instanceID:%s, %s", InstanceID, packageName);
            items = PreviewManager.GetInstance().Childs(packageName);

            if (items == null)
            {
                return false;
            }

            var tempList = new List<string>();
            var lstPosition = new List<ItemPosition>();
            FSLogger.DebugC("Count : %d", items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                var sectionData = PreviewManager.GetInstance().DataWithPreloading(items[i]);
                if (string.IsNullOrEmpty(sectionData))
                {
                    FSLogger.ErrorC("sectionData cannot be null. item:%s", items[i]);
                    continue;
                }

                JObject value = null;
                int pos = 0;
                try
                {
                    value = JObject.Parse(sectionData);
                    // A missing or unparsable position leaves pos at 0. If the JSON itself fails
                    // to parse, pos is also 0 and the item is still kept, so such items sort
                    // first.
                    int.TryParse(value["position"]?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out pos);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                lstPosition.Add(new ItemPosition(pos, items[i], sectionData));
            }
            // OrderBy is a stable sort, so items with equal positions keep the order that Childs
            // returned.
            lstPosition = lstPosition.OrderBy(x => x.Position).ToList();

            foreach (ItemPosition row in lstPosition)
            {
                // This is a substring test on the raw JSON text, so the key anywhere in it selects
                // the additional-section path. The item itself is then not added.
                if (row.SectionData.Contains("additional_section_id"))
                {
                    // Additional Section process
                    AddAdditionalSectionList(row.SectionData, ref tempList);
                    continue;
                }
                string item = Component.ComponentID(CompWebAppLayer.CLASS_ID, row.Item);
                tempList.Add(item);
                FSLogger.DebugC("item: %s", item);
            }
            items = tempList.ToArray();
            return true;
        }

        /// <summary>
        /// Deserializes only extra.additional_section_id, finds or obtains the component for that
        /// id, and appends each entry of its CacheList. Any exception, such as a missing extra
        /// object, is logged and swallowed, so entries appended before the failure stay in the
        /// list.
        /// </summary>
        private void AddAdditionalSectionList(string section, ref List<string> itemList)
        {
            try
            {
                var sectionData = JsonConvert.DeserializeObject<SectionData>(section);
                var additionalSectionId = sectionData.extra.additional_section_id;

                Component target = null;
                var lstAdditionalComp = new List<Component>();
                // An existing component from AppListManager is preferred.
                // ComponentManager.Instance, with this row's parent, is used only when the list
                // comes back empty.
                AppListManager.GetInstance().GetComponents(additionalSectionId, ref lstAdditionalComp);
                target = lstAdditionalComp.FirstOrDefault();
                if (target == null)
                {
                    target = ComponentManager.GetInstance().Instance(additionalSectionId, m_component.Parent);
                }

                FSLogger.DebugC("---Target---- [%s]", target?.ID);

                if (target.CacheList() != null)
                {
                    foreach (string child in target.CacheList())
                    {
                        itemList.Add(child);
                        FSLogger.DebugC("  Additional Section : [%s] ==>> [%s]", additionalSectionId, child);
                    }
                }
                return;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Json.NET ignores the other fields of the section JSON, because this class models only
        /// the one id.
        /// </summary>
        private class SectionData
        {
            public Extra extra;
            public class Extra
            {
                public string additional_section_id = null;
            }
        }
    };

    /// <summary>
    /// SetID runs here with the constructor's instance id, so listeners and the cache are set up
    /// before the BPI event registration.
    /// </summary>
    public CompWebAppRow(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
    {
        using (new CheckTime("CompWebApp:" + this.ID))
        {
            this.SetID(instanceId);
            BPIFactory.GetInstance().RegisterEvent(this);
        }
    }

    public override void OnExit()
    {
        FSLogger.DebugC("OnExit:%s", InstanceID);
        base.OnExit();

        // The delay flag is cleared on exit as well, so this row's pending deferred reload is
        // dropped.
        pm.UnregisterContentStatusListener(this, cache.packageName);
        Singleton<AppSyncManager>.GetInstance().UnregisterAppSyncListener(InstanceID, this);
        Singleton<WebAppCommon>.GetInstance().UnregisterListenerByStoreId(InstanceID, this);
        delayedUpdate = false;
        BPIFactory.GetInstance().UnregisterEvent(this);
    }

    /// <summary>
    /// Only logs. The unregistration is done in OnExit.
    /// </summary>
    ~CompWebAppRow()
    {
        FSLogger.DebugC("Destructor CompWebApp:%s", ID);
    }

    public override void SetID(string instanceID)
    {
        // When the row is re-pointed at a different store id, the listeners for the old id are
        // removed on the event thread. The old id is captured here, before base.SetID below
        // changes it.
        if (!string.IsNullOrEmpty(this.InstanceID) && this.InstanceID != instanceID)
        {
            var oldId = this.InstanceID;
            FSEventManager.Send<FSEventManager.Object>(
                (o) => {
                    Singleton<WebAppCommon>.GetInstance().UnregisterListenerByStoreId(oldId, this);

                    Singleton<AppSyncManager>.GetInstance().UnregisterAppSyncListener(oldId, this);
                }
            );
        }

        base.SetID(instanceID);

        // Replacing the cache and control on each SetID drops the previous id's cached children
        // and package name.
        this.cache = new ComponentCacheWebApp(this, instanceID);

        this.m_control = new ComponentControl(this, this.cache);

        // The content-status listener is registered only when a package name resolves. The
        // store-id and app-sync listeners below are registered in either case.
        if (Singleton<WebAppCommon>.GetInstance().GetPackageName2(instanceID, ref this.cache.packageName))
        {
            pm.RegisterContentStatusListener(this, this.cache.packageName);
        }
        Singleton<WebAppCommon>.GetInstance().RegisterListenerByStoreId(instanceID, this);
        Singleton<AppSyncManager>.GetInstance().RegisterAppSyncListener(instanceID, this);

        FSLogger.DebugC("ID:%s", this.ID);
        storeId = this.InstanceID;

        // This row has a single element built from storeId. ContentInfo and VoiceName cast
        // CurrentElement to WebAppRowElement and rely on that.
        this.Elements = new Element[] { new WebAppRowElement(this, storeId, null) };
        this.CurrentElement = this.Elements[0];
    }

    /// <summary>
    /// Accepts an update keyed either by the store id or by the resolved package name. Any other id
    /// is ignored.
    /// </summary>
    public void OnUpdate(string id)
    {
        FSLogger.DebugC("OnUpdate %s vs %s / %s", id, InstanceID, cache?.packageName);

        if (id != InstanceID && id != cache.packageName)
        {
            return;
        }

        // A deferred update is dropped here. The reload happens only later, in OnBPIEvent, when
        // PUSH_INSTALL arrives and the flag is still set.
        if (NeedToDelayUpdate())
        {
            return;
        }

        using (var checkTime = new CheckTime("OnUpdate : " + id + ", InstanceID:" + this.InstanceID))
        {
            checkTime.Check();

            // The reload runs on the event thread: Load refreshes the cached children first, so
            // UpdateAll then draws the new list.
            FSEventManager.Send(
                (FSEventManager.Object obj) =>
                {
                    m_control.Load();
                    UpdateAll();
                    return;
                },
                new FSEventManager.Object(null)
            );
        }

    }

    public static Component Alloc(Component parent, string instanceId)
    {
        return new CompWebAppRow(parent, instanceId);
    }

    public override string ContentInfo()
    {
        return ((WebAppRowElement)CurrentElement).WebAppTitle();
    }

    public override string ContentType()
    {
        return "content";
    }

    /// <summary>
    /// After the base run, a preview refresh for the package is posted to the event thread.
    /// </summary>
    public override void Run(int syncCount=0)
    {
        base.Run(syncCount);

        FSEventManager.Send<FSEventManager.Object>(OnUpdatePreview, new FSEventManager.Object(null));
    }

    public void OnUpdatePreview(FSEventManager.Object obj)
    {
        FSLogger.DebugC("CompWebApp::OnUpdatePreview : %s", InstanceID);
        // Skipped when no package name has been resolved, since there is nothing to ask
        // PreviewManager for.
        if (!string.IsNullOrEmpty(this.cache.packageName))
        {
            pm.Update(this.cache.packageName);
        }
    }

    public override string VoiceName()
    {
        return ((WebAppRowElement)CurrentElement).WebAppTitle();
    }

    public override void OnShow()
    {
        base.OnShow();

        Singleton<ContentKPIManager>.GetInstance().SetGroup(this.ID);
    }

    public void OnProgress(bool dim, int percent, string progress_img)
    {
        return;
    }

    /// <summary>
    /// The listener is removed under the old package name before GetPackageName2 overwrites it by
    /// ref. Only when the lookup succeeds is it registered again and a preview refresh posted.
    /// </summary>
    public void OnInstallcomplete()
    {
        FSLogger.DebugC("Install Complete:%s", storeId);
        pm.UnregisterContentStatusListener(this, cache.packageName);

        if (Singleton<WebAppCommon>.GetInstance().GetPackageName2(storeId, ref this.cache.packageName))
        {
            FSLogger.DebugC(".");
            pm.RegisterContentStatusListener(this, cache.packageName);
            FSEventManager.Send<FSEventManager.Object>(OnUpdatePreview, new FSEventManager.Object(null));
        }
        FSLogger.DebugC(".");
    }

    public void OnChangedUSBApp(string storedId, bool isExist)
    {
        return;
    }
    public void OnChangedLockApp(string storedId, bool islocked)
    {
        return;
    }
    /// <summary>
    /// Unlike OnUpdate, this redraws on the calling thread, skips the delay check, and does not
    /// call Load.
    /// </summary>
    public void OnChangedSetupPreview(string storeId)
    {
        FSLogger.DebugC("InstanceID:%s / storeId:%s", InstanceID, storeId);

        if(this.InstanceID != storeId)
        {
            return;
        }
        
        FSLogger.DebugC("OnChangedSetupPreview : %s", storeId);

        UpdateAll();
    }

    public void OnWASIconUpdated()
    {
        return;
    }

    /// <summary>
    /// Null until the first SetID, which runs in the constructor.
    /// </summary>
    private ComponentCacheWebApp cache = null;

    /// <summary>
    /// Only PUSH_INSTALL is handled, and only while the flag is set. Clearing the flag before
    /// posting means a repeated event does not reload again.
    /// </summary>
    public void OnBPIEvent(BPIEvent e)
    {
        switch (e)
        {
            case BPIEvent.PUSH_INSTALL:
                if (delayedUpdate)
                {
                    delayedUpdate = false;
                    FSLogger.DebugC("[%s] Delayed update", ID);
                    FSEventManager.Send(
                        (FSEventManager.Object obj) =>
                        {
                            m_control.Load();
                            this.UpdateAll();
                            return;
                        },
                        new FSEventManager.Object(null)
                    );
                }
                break;
        }
        return;
    }

    /// <summary>
    /// This check has a side effect: the first time it finds show status and grandchildren, it sets
    /// the flag. Example: the front status is 1 and one child has two children, so the flag is set
    /// and true is returned; every later call returns true at once until the flag is cleared.
    /// </summary>
    private bool NeedToDelayUpdate()
    {
        if (delayedUpdate == true)
        {
            FSLogger.InfoC("[%s] will update child tiles on hide. Already set flag.", ID);
            return true;
        }
        if (IsShowStatus() && HasChildren())
        {
            FSLogger.InfoC("[%s] has visible children and home is show status. Delay reload child", ID);
            delayedUpdate = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only a config value of 1 counts as shown. Any other value counts as hidden.
    /// </summary>
    private bool IsShowStatus()
    {
        int configInt = 0;
        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.IS_FRONT_STATUS, out configInt);
        if (configInt == 1)
        {
            FSLogger.DebugC("show status");
            return true;
        }
        else
        {
            FSLogger.DebugC("hide status");
            return false;
        }
    }

    /// <summary>
    /// Looks two levels down: the result is true only if some direct child has at least one child
    /// of its own, so children with no children of their own give false.
    /// </summary>
    private bool HasChildren()
    {
        var childs = this.ChildAll();
        if ((childs == null) || (childs.Count == 0))
        {
            return false;
        }
        foreach (var item in childs)
        {
            var childsOfChild = item.ChildAll();
            if (childsOfChild != null && childsOfChild.Count > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Redraws without Load, so the cached child list is not refreshed here.
    /// </summary>
    public bool OnTimer()
    {
        FSLogger.DebugC("");
        this.UpdateAll();
        return false; // false for oneshot timer
    }
}
}
