/*
 * Keeps the source layer's child tiles loaded through a ComponentControl and reloads them when the
 * source list, TV or TV Plus availability, launcher settings or added-to-home apps change. The
 * constructor reads the feature flags, builds the optional key and TV Plus handlers, and starts
 * loading SourceData on a background thread. Run then registers the source list handler, the menu
 * visibility command, and the focus and launcher listeners, and does the first load. OnExit clears
 * the activated flag, undoes those registrations and drops the references; callbacks check the
 * flag so late events are ignored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Broadcast.Hybridcast.TVPlus;
using Tizen.TV.Broadcast.Hybridcast;
using System.Threading;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceLayer : Component, IChangeApp, IHandleService, IComponentListener, LauncherVconfManager.ILauncherVconfChanged
    {
        /// <summary>
        /// Passed to the base constructor as this component's class id.
        /// </summary>
        public static readonly string CLASS_ID = "s/source.layer";
        /// <summary>
        /// Static, so it is shared by every instance: only the first instance built with TV Plus
        /// tile support initializes the TV service list cache.
        /// </summary>
        private static bool initialized = false;
        private AppListManager alm = null;
        public SourceKeyEventHandler keyEventHandler = null;
        /// <summary>
        /// Set true at the end of construction and false in OnExit; OnExternalLayerStateChanged,
        /// UpdateChildItems and OnMoveApp log and return when it is false.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// These three defaults are replaced by UpdateSupportFeature in the constructor before any
        /// of them is read.
        /// </summary>
        private bool IsSupportAppTileForExternalLayer { get; set; } = true;
        private bool IsSupportTVPlusTileForExternalLayer { get; set; } = false;
        private bool IsSupportMSLayer { get; set; } = false;
        /// <summary>
        /// The same mask is used to subscribe in Run and to unsubscribe in OnExit, so only Focused
        /// and Unfocused notifications reach OnCompPostCondition.
        /// </summary>
        private readonly uint mask = (Mask.EventType.Focused | Mask.EventType.Unfocused);

        private static readonly string SERVICE_CMD_MENU = "change_source_menu_visibility";
        private static readonly string SERVICE_CMD_MENU_ON = "On";
        private static readonly string SERVICE_CMD_MENU_OFF = "Off";
        /// <summary>
        /// Description text registered with the command; its keys are menu item names that
        /// OnCommand parses into SourceMenuCreator.MenuItemType flags.
        /// </summary>
        private static readonly string SERVICE_CMD_DOXYGEN = "Key:[AddToHome|AnynetPlus|Edit|SetUpTV|UniversalRemote|ViewInformation], Value:["
                                                                        + SERVICE_CMD_MENU_ON + "|" + SERVICE_CMD_MENU_OFF + "]";

        /// <summary>
        /// Kept so OnExit can unregister the same delegate instance that Run registered.
        /// </summary>
        Tizen.TV.Service.CoBA.Core.Manager.SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;
        TVPlusSupportedExternalLayerHandler tvplusSupportedExternalLayerHandler = null;
        DelegateExternalLayerStateChanged delegateExternalLayerStateChanged = null;
        /// <summary>
        /// Handle returned by RegisterCommand in Run; OnExit unregisters it only when it is
        /// non-null.
        /// </summary>
        object serviceCommand = null;

        /// <summary>
        /// Feature flags are looked up per InstanceID, so two layers can differ; app tiles are
        /// supported unless the NOAPP feature is present.
        /// </summary>
        private void UpdateSupportFeature()
        {
            this.IsSupportAppTileForExternalLayer = !CompSourceMultiviewCommon.HasSupportFeature(InstanceID, Globals.SUPPORT_FEATURE_NOAPP);
            this.IsSupportTVPlusTileForExternalLayer = CompSourceMultiviewCommon.HasSupportFeature(InstanceID, Globals.SUPPORT_FEATURE_TVPLUS);
            this.IsSupportMSLayer = CompSourceMultiviewCommon.HasSupportFeature(InstanceID, Globals.SUPPORT_FEATURE_MULTISCREEN_LAYER);
        }

        public CompSourceLayer(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            
            using (new CheckTime("CompSourceLayer:Constructor"))
            {
                UpdateSupportFeature();
                // The layer has exactly one element, which also becomes the current element.
                Elements = new Element[] { new CompSourceLayerElement(this) };
                CurrentElement = Elements[0];
                m_control = null;

                alm = new AppListManager(this);

                // With the multiscreen layer feature no key handler is created, so keyEventHandler
                // stays null and every user reaches it through a null check.
                if (IsSupportMSLayer == false)
                {
                    // The handler gets GetSortedVisibleChildList as a delegate, so it reads the
                    // visible child order whenever it needs it.
                    keyEventHandler = new SourceKeyEventHandler(this, new DelegateGetSortedVisibleChildList(GetSortedVisibleChildList), IsSupportTVPlusTileForExternalLayer);
                }
                if (IsSupportTVPlusTileForExternalLayer == true )
                {
                    // The delegate is stored in a field so it can be cleared together with the
                    // handler in OnExit.
                    delegateExternalLayerStateChanged = new DelegateExternalLayerStateChanged(OnExternalLayerStateChanged);
                    tvplusSupportedExternalLayerHandler = new TVPlusSupportedExternalLayerHandler(delegateExternalLayerStateChanged);
                }

                activated = true;
                PriorityLoad = true;

                // Because initialized is static, later instances skip the cache initialization
                // even if they also support TV Plus.
                if (IsSupportTVPlusTileForExternalLayer == true && initialized==false )
                {
                    initialized = true;
                    using (new CheckTime("Call TVServiceManager.InitializeServiceListCache!!!"))
                    {
                        Singleton<TVServiceManager>.GetInstance().InitializeServiceListCache();
                    }
                }

                // Called with null key and value at construction; OnLauncherVconfChanged later
                // passes the real key and value.
                CompSourceCommon.SetOtherAppList(null, null);

                // The thread is started and never joined, so the constructor returns while
                // SourceData is still loading.
                Thread loadAppData = new Thread(() => { SourceData.GetInstance().Load(); });
                loadAppData.Start();
            }
        }

        ~CompSourceLayer()
        {
            FSLogger.DebugC("");
        }

        public override void OnExit()
        {
            base.OnExit();
            FSLogger.InfoC("");

            // Cleared before the handlers are torn down, so any callback still arriving returns
            // early instead of reloading children.
            activated = false;

            if (IsSupportTVPlusTileForExternalLayer == true)
            {
                tvplusSupportedExternalLayerHandler?.Dispose();
                delegateExternalLayerStateChanged = null;
                tvplusSupportedExternalLayerHandler = null;
            }

            if (serviceCommand != null)
                Singleton<ServiceManager>.GetInstance().UnregisterCommand(serviceCommand);

            // Removes the focus listener, the source list handler and the launcher listener that
            // Run registered.
            Singleton<ComponentObserver>.GetInstance().UnsubscribeListener(this, mask);
            SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
            delegateSourceListChangedEvent = null;
            Singleton<LauncherVconfManager>.GetInstance().UnregisterListener(this);

            // Nulling these makes IsDuplicatedChild return false and the auto source change calls
            // do nothing after exit.
            keyEventHandler = null;
            alm = null;
            m_control = null;
            CurrentElement = null;
            Elements = null;
        }

        /// <summary>
        /// Updates the other app list from the changed key and value, then asks every
        /// CompSourceBase child to rebuild its menu.
        /// </summary>
        public void OnLauncherVconfChanged(string key, string value)
        {  
            CompSourceCommon.SetOtherAppList(key, value);
            UpdateSourceMenuByOtherApp();
        }

        public void OnEosCategory(string category, string value)
        {
            //Note : Not Used
        }

        static public Component Alloc(Component parent, string instanceId)
        {
            return new CompSourceLayer(parent, instanceId);
        }

        /// <summary>
        /// Reloads the children only when the available sources disagree with the tiles shown. For
        /// RF or TV key changes: no TV tile but a TV source exists means reload, and a TV-type tile
        /// with no TV source also means reload. For TV Plus count changes the rule in the inline
        /// comment below applies; with a TV Plus tile shown and changedValue 0, the tile is
        /// reloaded away.
        /// </summary>
        private void OnExternalLayerStateChanged(TVPlusSupportedExternalLayerHandler.ChangedType type, int changedValue)
        {
            FSLogger.InfoC("%s1 (%s2: %d1)", changedValue, ID, FSLogger.GetEnumName(type));

            if (activated == false)
            {
                FSLogger.ErrorC("%s1 is not activated!!!", ID);
                return;
            }

            if (type == TVPlusSupportedExternalLayerHandler.ChangedType.RFCountChanged
                || type == TVPlusSupportedExternalLayerHandler.ChangedType.TVKeyStateChanged) 
            {
                bool hasTVSource = CompSourceCommon.IsTVTileAvailableForExternalLayer();
                Component tvComponent = Child(Component.ComponentID(Globals.CLASS_ID_TV, Globals.TV_TV));
                if (tvComponent == null)
                {
                    if (hasTVSource == true)
                    {
                        FSLogger.InfoC("No TV tile. Realod child %s1", ID);
                        UpdateChildItems(null);                        
                    }
                }
                else
                {
                    // A tile whose type is not TV (for example TV Plus) is left alone here even
                    // when no TV source remains.
                    if (CompSourceCommon.GetTVTypeFromComponent(tvComponent).Equals(Globals.TVType.TV))
                    {
                        if (hasTVSource == false)
                        {
                            FSLogger.InfoC("Remove TV tile in %s1", ID);
                            UpdateChildItems(null);
                        }
                    }
                }
            }
            else if (type == TVPlusSupportedExternalLayerHandler.ChangedType.TVPlusCountChanged)
            {
                Component tvPlusComponent = Child(Component.ComponentID(Globals.CLASS_ID_TV, Globals.TV_TVPLUS));

                // -. TV Plus tile is hidden
                //      1. Reload child when TV Plus services appear
                // -. TV Plus tile is visible
                //      1. Reload child when no TV Plus service is left
                if ((tvPlusComponent == null && changedValue > 0) ||
                    (tvPlusComponent != null && changedValue == 0))
                {
                    FSLogger.InfoC("Reload %s1 (tvplus count: %d1)", changedValue, ID);
                    UpdateChildItems(null);
                }
            }
        }
        
        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            FSLogger.InfoC("CompSourceLayer - SourceListChanged");
            UpdateChildItems(e);
        }

        /// <summary>
        /// Lazily creates the ComponentControl on first use, resets auto source change for removed
        /// children, then loads. A virtual layer loads only for real source list events (args
        /// non-null), so the call from Run with null args only creates the control. The load
        /// argument is 1 only in sidebar mode for a non-virtual, non-multiscreen layer, otherwise
        /// 0, the same rule Run uses for syncCount.
        /// </summary>
        private void UpdateChildItems(SourceListChangedEventArgs args)
        {
            if (activated == false)
            {
                FSLogger.ErrorC("%s1 is not activated!!!", ID);
                return;
            }

            if (args != null)
            {
                FSLogger.InfoC("Modified : %d1  Removed : %d2  Added : %d3  MbrChanged : %d4", args.modifiedList.Count, args.removedList.Count, args.addedList.Count, args.mbrChangedList.Count);
                // The modified-member changes are handed to the shared SourceData instance before
                // the load.
                SourceData.GetInstance().MbrChangedList = args.mbrChangedList;
            }

            if (m_control == null)
            {
                m_control = new ComponentControl(this, new CompSourceLayerCache(this));
            }

            // Runs before Load, so the removed items are looked up in the child list as it was
            // before reloading.
            ProcessRemovedList(args);     
            
            if (args != null || IsVirtual == false)
            {
                m_control.Load(CompSourceCommon.IsSidebarMode && IsVirtual == false && IsSupportMSLayer == false ? 1 : 0);
            }
        }

        /// <summary>
        /// Removed entries are matched against each child's InstanceID, but the reset uses the
        /// matching child's ID; entries with no matching child are logged and skipped.
        /// </summary>
        private void ProcessRemovedList(SourceListChangedEventArgs args)
        {
            if (args == null)
                return;

            foreach (string removedItemID in args.removedList)
            {
                Component removedComp = m_control?.listComponent?.Find(item => item.InstanceID.Equals(removedItemID));
                if (removedComp == null)
                {
                    FSLogger.InfoC("removed item is not exitst : %s1", removedItemID);
                    continue;
                }

                keyEventHandler?.ResetAutoSourceChange(removedComp.ID);
            }
        }

        /// <summary>
        /// Returns false once alm is null after OnExit; otherwise asks the app list manager whether
        /// childID is already present.
        /// </summary>
        public bool IsDuplicatedChild(string childID)
        {
            return alm == null ? false : alm.CheckComponent(childID);
        }

        /// <summary>
        /// Appends, without clearing the list first, the IDs of visible children in their list
        /// order; leaves the list unchanged when no control or child list exists yet.
        /// </summary>
        public void GetSortedVisibleChildList(ref List<string> sortedChildList)
        {
            if (m_control?.listComponent == null)
                return;

            foreach (Component comp in m_control.listComponent)
            {
                if (comp.Visible == true)
                {
                    sortedChildList.Add(comp.ID);
                    FSLogger.InfoC("   sorted child list : %s1", comp.ID);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no key handler, for example on a multiscreen layer.
        /// </summary>
        public bool SetAutoSourceChange(string ID)
        {
            return ( keyEventHandler != null && keyEventHandler.SetAutoSourceChange(ID) );
        }

        public void ResetAutoSourceChange(string ID)
        {
            keyEventHandler?.ResetAutoSourceChange(ID);
        }

        /// <summary>
        /// Both add and remove only refresh the menu of the matching source tile; the child list
        /// itself is not reloaded here.
        /// </summary>
        public void OnAddApp(string id)
        {
           FSLogger.DebugC("OnAddApp called!!!");
            UpdateSourceMenu(id);
        }

        public void OnRemoveApp(string id)
        {
            FSLogger.InfoC("OnRemoveApp called!!!");
            UpdateSourceMenu(id);
        }

        /// <summary>
        /// Forces syncCount to 1 in sidebar mode for a non-virtual, non-multiscreen layer;
        /// otherwise the caller's value is passed on.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            syncCount = CompSourceCommon.IsSidebarMode && IsVirtual == false && IsSupportMSLayer == false ? 1 : syncCount;
            FSLogger.DebugC("[%s1 (Virtual:%s2)] syncCount: %d1", ID, (IsVirtual ? "T" : "F"), syncCount);
            base.Run(syncCount);

            //set SourceList Event Handler
            delegateSourceListChangedEvent = new SourceManager.SourceListChangedEvent(OnSourceListChangedEvent);
            // Registrations happen after base.Run and before the first UpdateChildItems, so
            // changes during the first load reach the handlers.
            SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent, false);

            serviceCommand = Singleton<ServiceManager>.GetInstance().RegisterCommand(
                             SERVICE_CMD_MENU, SERVICE_CMD_DOXYGEN, this);

            Singleton<ComponentObserver>.GetInstance().SubscribeListener(this, mask);
            Singleton<LauncherVconfManager>.GetInstance().RegisterListener(this);

            if (IsSupportTVPlusTileForExternalLayer == true)
            {
                // The TV Plus handler is only initialized here, so state change callbacks can
                // start only after Run.
                tvplusSupportedExternalLayerHandler?.Initialize();
            }

            UpdateChildItems(null);
        }

        /// <summary>
        /// Acts only when id starts with the static AddedToHomeSourceID. When the TV tile was moved
        /// and a visible TV Plus tile is not already shown, it inserts the TV Plus app right after
        /// the entry before the TV tile. Example: components [A, TV, B] with id = TV gives index 1,
        /// then 0, so prevID is A; if id is first or missing, the index drops below 0 and prevID is
        /// null.
        /// </summary>
        public void OnMoveApp(string id)
        {
            if (activated == false)
            {
                FSLogger.ErrorC("%s1(%s2) is not activated!!!", ID, IsVirtual ? "Virtual" : "Normal");
                return;
            }

            FSLogger.InfoC("OnMoveApp - ID:[%s1]", id);
            if (CompSourceBase.AddedToHomeSourceID != null && id.StartsWith(CompSourceBase.AddedToHomeSourceID))
            {
                if (id == Globals.LIVETV_TV_ID)
                {
                    // Without TV Plus tile support this stays true; with support it becomes false
                    // only when a TV Plus child exists and is visible.
                    bool isNeedToAddTVPlus = true;
                    if (IsSupportTVPlusTileForExternalLayer == true)
                    {
                        var tvplusComponentID = Component.ComponentID(Globals.CLASS_ID_TV, Globals.TV_TVPLUS);
                        Component tvplus = m_control.listComponent.Find(item => item.ID == tvplusComponentID);
                        if (tvplus != null)
                        {
                            isNeedToAddTVPlus = !tvplus.Visible;
                        }
                    }

                    if (isNeedToAddTVPlus == true)
                    {
                        try
                        {
                            Component tvCom = m_control.listComponent.Find(item => item.ClassID == Globals.CLASS_ID_TV);
                            if (tvCom == null)
                            {
                                // Thrown only to reach the catch below, which logs the message and
                                // skips the insertion.
                                throw new Exception("TV is not created yet!!! Cannot find TV Source on CompSourceLayer");
                            }

                            Globals.TVType tvType = CompSourceCommon.GetTVTypeFromComponent(tvCom);
                            // The insertion happens only when the TV tile's real type is TV Plus
                            // and the TV Plus app is not already in the list.
                            if (CompSourceCommon.RealTVType(tvType) == Globals.TVType.TVPlus)
                            {
                                if (IsDuplicatedChild(Globals.LIVETV_TVPLUS_ID) == false)
                                {
                                    List<string> compList = alm.Components();
                                    if (compList != null)
                                    {
                                        int index = compList.IndexOf(id);
                                        index--;
                                        string prevID = (index >= 0) ? compList[index] : null;
                                        alm.InsertComponent(prevID, Globals.LIVETV_TVPLUS_ID, false, null);
                                        // After inserting the TV Plus app, the TV Plus setting may
                                        // be switched on by SetTVPlusOnOff.
                                        SetTVPlusOnOff();
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.InfoC("Exception: %s1", e.Message);
                        }
                    }
                }
                else if (id == Globals.LIVETV_TVPLUS_ID)
                {
                    SetTVPlusOnOff();
                }

                // Cleared so later move events no longer match this added-to-home source.
                CompSourceBase.AddedToHomeSourceID = null;
                UpdateSourceMenu(id);
            }
        }

        /// <summary>
        /// Maps the external id to a source component id and refreshes that child's menu; an
        /// unmapped id, a missing control or a child that is not a CompSourceBase leads to no
        /// update.
        /// </summary>
        private void UpdateSourceMenu(string id)
        {
            string sourceID = CompSourceCommon.CompSourceIDFromExtID(id);

            if (sourceID != null)
            {
                FSLogger.InfoC("Update Source Menu : [%s1|%s2]", id, sourceID);

                /* Find AddToHome source among the children */
                CompSourceBase addToHomeSource = m_control?.listComponent.Find(item => item.ID.Equals(sourceID))
                                                as CompSourceBase;
                if (addToHomeSource != null)
                {
                    addToHomeSource.UpdateMenu();
                }
            }
        }

        /// <summary>
        /// Refreshes the menu of every CompSourceBase child; children of other types are skipped.
        /// </summary>
        private void UpdateSourceMenuByOtherApp()
        {
            FSLogger.DebugC("");

            if (m_control == null)
                return;

            foreach (Component comp in m_control.listComponent)
            {
                CompSourceBase source = comp as CompSourceBase;
                if (source != null)
                {
                    source.UpdateMenu();
                }
            }
        }

        /// <summary>
        /// Turns TV Plus on through the Hybridcast TV Plus API only when the TV Plus config value
        /// is 0 and at least one virtual service exists; a missing API or a failed call is only
        /// logged.
        /// </summary>
        private void SetTVPlusOnOff()
        {
            int tvplusOnOff;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TVPLUS, out tvplusOnOff);

            int serviceCount = 0;
            Singleton<TVServiceManager>.GetInstance().GetVirtualServiceCount(ref serviceCount);
            FSLogger.InfoC("virtual service count [vconf: %d1] [DB: %d2]", tvplusOnOff, serviceCount);

            if (tvplusOnOff == 0 && serviceCount > 0)
            {
                ITVPlus tvplus = HybridcastAPIFactory.GetTVPlusAPI();
                if (tvplus == null)
                {
                    FSLogger.ErrorC("HybridcastAPIFactory.GetTVPlusAPI() returned NULL");
                }
                else
                {
                    if (!tvplus.SetTVPlusOnOff(true))
                    {
                        FSLogger.ErrorC("Failed to SetTVPlusOnOff");
                    }
                }
            }
        }

        public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            // The command name is matched case-insensitively with the invariant culture.
            if (String.Compare(command, SERVICE_CMD_MENU, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
            {
                FSLogger.ErrorC("Invalid Command:[%s1]", command);
            }
            else if (values == null || values.Count == 0)
            {
                FSLogger.ErrorC("Wrong KVP!!!");
            }
            else
            {
                // Works on a copy of the current flags so the children are updated only when the
                // final value differs.
                SourceMenuCreator.MenuItemType visibleOffFlag = SourceMenuCreator.VisibleOffFlag;

                // Each key names a MenuItemType (case ignored): "Off" sets its bit and "On" clears
                // it, and any other value is ignored. Example: with Edit set and values {edit:
                // On}, the Edit bit is cleared. A key that does not parse throws, which is logged,
                // and the remaining pairs are still processed.
                foreach (KeyValuePair<string, string> pair in values)
                {
                    try
                    {
                        if (0 == String.Compare(pair.Value, SERVICE_CMD_MENU_OFF, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase))
                        {
                            visibleOffFlag |= (SourceMenuCreator.MenuItemType)Enum.Parse(typeof(SourceMenuCreator.MenuItemType), pair.Key, true);
                            FSLogger.InfoC("OFF Menu Flag: %s1", FSLogger.GetEnumName(visibleOffFlag));
                        }
                        else if (0 == String.Compare(pair.Value, SERVICE_CMD_MENU_ON, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase))
                        {
                            visibleOffFlag &= ~((SourceMenuCreator.MenuItemType)Enum.Parse(typeof(SourceMenuCreator.MenuItemType), pair.Key, true));
                            FSLogger.InfoC("ON Menu Flag: %s1", FSLogger.GetEnumName(visibleOffFlag));
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception: %s1", e.Message);
                    }
                }

                // When the flags change, the new value is stored in the static
                // SourceMenuCreator.VisibleOffFlag, and each CompSourceBase child updates its menu
                // and its item.
                if (SourceMenuCreator.VisibleOffFlag != visibleOffFlag)
                {
                    FSLogger.InfoC("VisibleOffFlag Changed : [%s1] -> [%s2]", 
                        SourceMenuCreator.VisibleOffFlag.ToString(), visibleOffFlag.ToString());
                    SourceMenuCreator.VisibleOffFlag = visibleOffFlag;

                    if (m_control?.listComponent != null)
                    {
                        foreach (var com in m_control.listComponent)
                        {
                            CompSourceBase child = com as CompSourceBase;
                            child?.UpdateMenu();
                            child?.UpdateItem();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for every event type, so the observer's default handling is kept.
        /// </summary>
        public bool OnCompPreCondition(CompEventType eventType, object obj)
        {
            /* Do NOT override Focuse/Unfocused event */
            return false;
        }

        /// <summary>
        /// Handles only elements whose owning component's parent ID equals the source layer class
        /// id. Focus sets auto source change for that child and unfocus resets it; other event
        /// types are ignored.
        /// </summary>
        public void OnCompPostCondition(CompEventType eventType, object obj)
        {
            Element element = obj as Element;
            Component component = element?.Parent as Component;
            /* Do NOT override Focuse/Unfocused event */
            if (component != null && (component.Parent?.ID ?? "").Equals(Globals.CLASS_ID_SOURCE_LAYER))
            {
                switch (eventType)
                {
                    case CompEventType.Focused:
                        FSLogger.InfoC("OnFocused : %s1", component.ID);
                        SetAutoSourceChange(component.ID);
                        break;
                    case CompEventType.Unfocused:
                        FSLogger.InfoC("OnUnfocused : %s1", component.ID);
                        ResetAutoSourceChange(component.ID);
                        break;
                }
            }
        }
        /// <summary>
        /// Notifications are not handled by this layer.
        /// </summary>
        public void OnCompNotify(CompNotifyType notiType, object obj)
        {
        }
    }
}
