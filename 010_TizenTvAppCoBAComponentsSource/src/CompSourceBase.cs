/*
 * Base component for one input source entry in a source list. It keeps a SourceInfo fetched from
 * SourceManager and derives its own visibility from it. Run registers for source-list change
 * events and re-syncs a stale SourceInfo; OnExit unregisters the handler and drops the app-list
 * helper. Selecting the entry changes the source unless a disclaimer, an earlier multiscreen
 * selection or a multiscreen launch stops it. Menu enabler and delegator queries fall back to
 * virtual defaults. A static "added to home" ID is shared across all instances under a lock, and
 * the SourceData flag IsSelectedMSLayer is read on select and cleared on unfocus and exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.ScreenOnScreen.MVPreviewData;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceBase : Component, IMenuEnabler, IMenuDelegator
    {
        /// <summary>
        /// Lock shared by every instance, guarding only addedToHomeSourceID.
        /// </summary>
        private static object lockForAddToHome = new object();
        /// <summary>
        /// Holds the component ID from the last successful AddToHome. It is reset to null at the
        /// start of each attempt, so a failed attempt leaves null.
        /// </summary>
        private static string addedToHomeSourceID = null;

        public static string AddedToHomeSourceID { get { lock (lockForAddToHome) return addedToHomeSourceID; } set { lock (lockForAddToHome) addedToHomeSourceID = value; } }
        public SourceInfo SourceInfo { get; private set; } = null;
        /// <summary>
        /// The delegate is kept in a field so OnExit can unregister the same instance that Run
        /// registered.
        /// </summary>
        protected SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;
        /// <summary>
        /// When true, DoSourceChange runs before base.OnSelected; when false, it runs after it.
        /// </summary>
        protected bool SourceChangeFirstMode { get; set; } = true;
        /// <summary>
        /// Set only by InitializeMSLayer during Run. It switches WantToFocus to the multiscreen
        /// rule and makes DoSourceChange go via multiscreen.
        /// </summary>
        protected bool IsSupportMSLayer { get; set; } = false;
        /// <summary>
        /// Combined with the connection state in UpdateSourceInfo, so false hides the entry
        /// whatever its connection state.
        /// </summary>
        protected bool SoundBarVisible { get; set; } = true;
        /// <summary>
        /// Created only by the four-argument constructor and set to null in OnExit. While it is
        /// null, AddToHome returns false and IsDuplicatedChild skips the app-list check.
        /// </summary>
        protected AppListManager alm = null;

        /// <summary>
        /// alm must exist before UpdateSourceInfo, because the IsDuplicated check below reaches
        /// IsDuplicatedChild, which uses it. A duplicate that is not the original is only logged,
        /// not rejected.
        /// </summary>
        public CompSourceBase(Component parent, string classId, string instanceId, SourceInfo sourceInfo)
            :base(parent, classId, instanceId)
        {
            alm = new AppListManager(null);
            UpdateSourceInfo(sourceInfo);

            if (IsDuplicated())
            {
                if (!IsOriginalComponent())
                    FSLogger.InfoC("Duplicated : [%s1]", ID);

            }
        }
        /// <summary>
        /// This constructor leaves SourceInfo and alm null until UpdateSourceInfo is called.
        /// DoSourceChange throws while SourceInfo is null.
        /// </summary>
        public CompSourceBase(Component parent, string classId, string instanceId)
            : base(parent, classId, instanceId) {  }

        /// <summary>
        /// The element exits before the base component, and the source-list handler is removed
        /// afterwards. The selection flag is cleared first so a later selection is not blocked.
        /// </summary>
        public override void OnExit()
        {
            SourceData.GetInstance().IsSelectedMSLayer = false;
            (CurrentElement as CompSourceElementBase)?.OnExit();
            base.OnExit();

            FSLogger.InfoC($"[{ID} (parent: {Parent?.ID})]");

            FinalizeMSLayer();

            if (delegateSourceListChangedEvent != null)
            {
                SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
                delegateSourceListChangedEvent = null;
            }

            alm = null;
        }
        /// <summary>
        /// Looks up SourceInfo by instanceId; if none exists, it logs and returns null without
        /// constructing anything. Otherwise it builds sourceType by reflection with (parent,
        /// instanceId, sourceInfo), so that type needs a public constructor taking exactly these
        /// three arguments in this order.
        /// </summary>
        public static Component CreateSourceInstance(Type sourceType, Component parent, string instanceId)
        {
            SourceInfo sourceInfo;
            SourceManager.GetInstance().GetSourceInfo(instanceId, out sourceInfo);

            if (sourceInfo == null)
            {
                FSLogger.ErrorC("Unavailable Instance ID : [%s1]", instanceId);
                return null;
            }
            return global::System.Activator.CreateInstance(sourceType, new object[] { parent, instanceId, sourceInfo }) as Component;
        }

        /// <summary>
        /// Order matters: base.Run, then the multiscreen flag, then event registration, then the
        /// SourceInfo re-check, and finally element event registration, so the element sees the
        /// refreshed info.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            InitializeMSLayer();

            delegateSourceListChangedEvent = OnSourceListChangedEvent;
            SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent, false);   // do not notify in this section

            // SourceInfo may have changed between construction and Run. It is fetched again and,
            // if Equals says it differs, the element and item are refreshed.
            if (SourceInfo != null && SourceInfo.SourceType != SourceType.Undefined)
            {
                SourceInfo sourceInfo;
                SourceManager.GetInstance().GetSourceInfo(InstanceID, out sourceInfo);

                if (sourceInfo != null && !SourceInfo.Equals(sourceInfo))
                {
                    FSLogger.ErrorC("Update SourceInfo (%s1)", ID);
                    UpdateSourceInfo(sourceInfo, true);
                    UpdateItem();
                }
            }

            CompSourceElementBase sourceElement = CurrentElement as CompSourceElementBase;
            if (sourceElement != null)
            {
                sourceElement.RegisterEvent();
            }
        }

        /// <summary>
        /// With the multiscreen layer, priority 0 is used and the preview manager decides.
        /// Otherwise this entry claims focus with priority 10 when it is the current source and
        /// either the status is SourceChanged or the instance is "TV" with MbrDone. For example,
        /// "TV" with MbrDone returns true, while "HDMI1" with MbrDone falls through to the base
        /// rule.
        /// </summary>
        public override bool WantToFocus(ref int priority)
        {
            if (IsSupportMSLayer)
            {
                priority = 0;
                return MVPreviewWantToFocusManager.GetValue(PreviewLayerType.MultiScreen);
            }
            else
            {
                string currentSourceInstanceId;
                CurrentSourceInfo.Status currentSourceStatus;
                CurrentSourceInfo.GetCurrentSource(out currentSourceInstanceId, out currentSourceStatus);

                if ((!string.IsNullOrEmpty(currentSourceInstanceId)) && currentSourceInstanceId.Equals(InstanceID))
                {
                    if ((currentSourceStatus == CurrentSourceInfo.Status.SourceChanged)
                        || (currentSourceInstanceId.Equals("TV") && (currentSourceStatus == CurrentSourceInfo.Status.MbrDone)))
                    {
                        priority = 10;
                        return true;
                    }
                }
                return base.WantToFocus(ref priority);
            }
        }

        public override void OnSelected(Element element)
        {
            FSLogger.InfoC($"[{ID}] OnSelected!!!");

            // Selection stops here when this class needs a disclaimer and Message.Show reports
            // that the warning was shown.
            if (Globals.needToCheckDisclaimerSourceList.Any(id => id == ClassID)
                && Message.Show(Message.Type.DisclaimerWarning))
            {
                FSLogger.ErrorC($"[{ID}] Show DisclaimerWarning");
                return;
            }
            else if (SourceData.GetInstance().IsSelectedMSLayer)
            {
                FSLogger.ErrorC($"[{ID}] is already selected once. Return");
                return;
            }
            else
            {
                // Sources not in the default list, in operation mode 0 and with multiscreen
                // support, first try a multiscreen launch. If it succeeds, there is no source
                // change, no base selection and no KPI report.
                if (!Globals.defaultSourceList.Any(id => id == ID))
                {
                    int opModeType;
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.OPERATION_MODE, out opModeType);
                    if ((opModeType == 0) && IsSupportMSLayer && CompSourceMultiviewCommon.LaunchMultiScreenForSero(InstanceID))
                    {
                        return;
                    }
                }

                if (SourceChangeFirstMode)
                {
                    FSLogger.DebugC($"SourceChangeFirstMode:{(SourceChangeFirstMode ? "T" : "F")}");
                    DoSourceChange();
                }

                base.OnSelected(element);

                if (!SourceChangeFirstMode)
                {
                    FSLogger.DebugC($"SourceChangeFirstMode:{(SourceChangeFirstMode ? "T" : "F")}");
                    DoSourceChange();
                }
                // The KPI is sent only on the path that actually selected the source.
                KPIManager.SendSelect(this);
            }
        }

        public override void OnFocused(Element element)
        {
            base.OnFocused(element);
            // The menu is refreshed after base focus handling so menu enablers see the focused
            // state.
            UpdateMenu();
        }

        public override void OnUnfocused(Element element)
        {
            // Clears the multiscreen selection guard checked in OnSelected.
            SourceData.GetInstance().IsSelectedMSLayer = false;
            base.OnUnfocused(element);
        }

        /// <summary>
        /// Original components report the fixed "SOURCE". Copies report the element title, falling
        /// back to the source type name when no source element is attached.
        /// </summary>
        public override string ContentInfo()
        {
            if (IsOriginalComponent())
            {
                return "SOURCE";
            }
            else
            {
                CompSourceElementBase sourceElement = CurrentElement as CompSourceElementBase;
                return (sourceElement != null) ? sourceElement.title : SourceInfo.SourceType.ToString();
            }
        }
        public override string ContentType()
        {
            return "source";
        }
        /// <summary>
        /// Uses the grandparent's title when the grandparent is a CompSource, and "Sources"
        /// otherwise.
        /// </summary>
        public override string AcceleratorSectionInfo()
        {
            if (Parent == null || Parent.Parent == null)
                return "Sources";
            CompSource comp = Parent.Parent as CompSource;
            return (comp != null) ? comp.Title() : "Sources";
        }
        public override string AcceleratorInfo()
        {
            CompSourceElementBase sourceElement = CurrentElement as CompSourceElementBase;
            return (sourceElement != null) ? sourceElement.title : SourceInfo.SourceType.ToString();
        }
        public override string AcceleratorType()
        {
            return "source";
        }
        /// <summary>
        /// Uses rawTitle rather than title, unlike AcceleratorInfo.
        /// </summary>
        public override string VoiceName()
        {
            CompSourceElementBase sourceElement = CurrentElement as CompSourceElementBase;
            return (sourceElement != null) ? sourceElement.rawTitle : SourceInfo.SourceType.ToString();
        }

        #region MenuEnabler (can be overrided by derived classes)
        /// <summary>
        /// Maps each enabler type to a virtual predicate. NotDuplicated is forced false under AoT
        /// or signage, and Editable is forced false while any multiview, multiview setup or
        /// multi-HDMI mode is on. Unlisted types return false.
        /// </summary>
        public virtual bool CheckMenuEnabler(MenuEnablerType type)
        {
            switch (type)
            {
                case MenuEnablerType.MbrAbility:
                    return HasMbrAbility();
                case MenuEnablerType.NotDuplicated:
                    if (CompSourceCommon.IsSupportAoT || FSSystemProperty.IsSignage)
                        return false;
                    return !IsDuplicated();
                case MenuEnablerType.Editable:
                    if ((CompSourceMultiviewCommon.IsMultiViewOn
                         || CompSourceMultiviewCommon.IsMultiViewSetupOn)
                        || CompSourceMultiviewCommon.IsMultiHdmiOn)
                        return false;
                    return IsEditable();
                case MenuEnablerType.OriginalComponent:
                    return IsOriginalComponent();
                case MenuEnablerType.AnynetPlus:
                    return IsAnynetPlusMenuSupported();
                case MenuEnablerType.Usb:
                    return IsUsb();
                case MenuEnablerType.SetUpTVAvailable:
                    return IsSetUpTVAvailable();
                default:
                    break;
            }
            return false;
        }

        public virtual bool HasMbrAbility()
        {
            return false;
        }

        /// <summary>
        /// An original entry counts as duplicated if its own ID or the LiveTV-class ID for the same
        /// instance is already added or is used by another app. Every non-original copy counts as
        /// duplicated.
        /// </summary>
        public virtual bool IsDuplicated()
        {
            if (IsOriginalComponent())
            {
                var LiveTvcomponentID = Component.ComponentID(Globals.LIVETV_CLASSID, InstanceID);
                return IsDuplicatedChild(ID) || IsDuplicatedChild(LiveTvcomponentID);
            }
            else
                return true;
        }

        public virtual bool IsEditable()
        {
            return false;
        }

        /// <summary>
        /// Without a parent, the sidebar-mode flag decides. Otherwise the entry is original only
        /// when its parent is the source layer or the featured layer.
        /// </summary>
        public virtual bool IsOriginalComponent()
        {
            if (Parent == null)
            {
                // it is workaround for sidebar mode...

                return CompSourceCommon.IsSidebarMode;
            }

            return Parent.ClassID == Globals.CLASS_ID_SOURCE_LAYER || Parent.ClassID == CompSourceFeaturedLayer.CLASS_ID;
        }

        public virtual bool IsAnynetPlusMenuSupported()
        {
            return false;
        }

        public virtual bool IsUsb()
        {
            return false;
        }

        public virtual bool IsSetUpTVAvailable()
        {
            return false;
        }

        #endregion

        #region MenuDelegator (can be overrided by derived classes)

        /// <summary>
        /// Only original entries can be added. For a LiveTV-supported source type that
        /// SourceManager reports as a cable box, the LiveTV-class ID is added instead of this ID.
        /// The result of AddToHome is not used.
        /// </summary>
        public virtual void DelegateAddToHome()
        {
            FSLogger.InfoC($"[{ID}] DelegateAddToHome() called!!!");

            if (IsOriginalComponent())
            {
                var componentID = ID;

                if (Globals.liveTVSupportSourceTypes.Any(type => type == SourceInfo.SourceType) && SourceManager.GetInstance().IsLiveTVCableBox(SourceInfo))
                {
                    componentID = Component.ComponentID(Globals.LIVETV_CLASSID, InstanceID);
                }

                AddToHome(componentID);
            }
        }

        /// <summary>
        /// Tries the AddToHomeManager page-switch path first and falls back to alm.AddComponent.
        /// Any exception is logged and reported as false.
        /// </summary>
        protected bool AddToHome(string componentID)
        {
            AddedToHomeSourceID = null;

            if (alm == null)
            {
                FSLogger.ErrorC($"[{componentID}] ==> alm is null!!!");
                return false;
            }

            try
            {
                if (Singleton<AddToHomeManager>.GetInstance().MakeAddInfo(componentID, AddToHomeManager.AddType.SwitchToPageAndAdd, AddToHomeManager.AddToHomeFrom.SourceList))
                {
                    Singleton<AddToHomeManager>.GetInstance().SwitchPageAndAddComponent(AddToHomeManager.AddType.SwitchToPageAndAdd);
                    AddedToHomeSourceID = componentID;
                    return true;
                }

                if (alm.AddComponent(componentID, true))
                {
                    FSLogger.InfoC($"[{componentID}] ==> AddToHome requested");
                    AddedToHomeSourceID = componentID;
                    return true;
                }
                else
                {
                    FSLogger.InfoC($"[{componentID}] ==> AddToHome Failed");
                    return false;
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC($"[{componentID}] ==> Exception: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// The base has no detail information and throws unless a derived class overrides this.
        /// </summary>
        public virtual void DelegateGetDetailInformation(out UsbDetailInfo viewInfo)
        {
            throw new NotImplementedException($"[{ID}]");
        }

        public virtual void DelegateGetPayloadForEditMenu(out Dictionary<string, string> payload)
        {
            CompSourceCommon.GetPayloadForEditMenu(InstanceID, out payload);
        }

        /// <summary>
        /// With no SourceInfo, the problem is reported through the logger without throwing and
        /// payload comes back null, so callers must handle null. Otherwise the brand-name config is
        /// written before the PROVIDER_SETUP payload is returned.
        /// </summary>
        public virtual void DelegateGetPayloadForSetUpTVMenu(out Dictionary<string, string> payload)
        {
            if (SourceInfo == null)
            {
                FSLogger.Exception(new InvalidOperationException($"[{ID}] SourceInfo is NULL!"));
                payload = null;
                return;
            }

            SetBrandName(SourceInfo.SourceType);
            payload = new Dictionary<string, string> { { "type", "PROVIDER_SETUP" } };
        }

        /// <summary>
        /// Stores the source type as an integer config value, then the first non-null of the first
        /// two brand names. For example, ["A","B"] stores A, [null,"B"] stores B, and an empty list
        /// stores no name. Failures are logged and not rethrown.
        /// </summary>
        protected void SetBrandName(SourceType sourceType)
        {
            try
            {
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.IPTV_TV_CONNECTION, Convert.ToInt32(sourceType));
                List<string> brandNameList;
                SourceManager.GetInstance().GetBrandNameForSTB(sourceType, out brandNameList);
                if (brandNameList != null)
                {
                    if ((brandNameList.Count > 0) && (brandNameList[0] != null))
                    {
                        FSLogger.InfoC($"[{ID}] Set 1st BrandName : {brandNameList[0]}");
                        FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.IPTV_BRAND_NAME, brandNameList[0]);
                    }
                    else if ((brandNameList.Count > 1) && (brandNameList[1] != null))
                    {
                        FSLogger.InfoC($"[{ID}] Set 2nd BrandName : {brandNameList[1]}");
                        FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.IPTV_BRAND_NAME, brandNameList[1]);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// A fixed private wrapper, so derived classes can override HandleSourceListChangedEvent
        /// while the registered delegate stays the same.
        /// </summary>
        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            HandleSourceListChangedEvent(sender, e);
        }

        /// <summary>
        /// Computes independent flags from one event and then applies them in order: element
        /// update, DLNA update, power update, reload. One event can trigger several of them.
        /// </summary>
        public virtual void HandleSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            string updatedInstanceID = InstanceID;
            SourceInfo sourceInfo;
            SourceManager.GetInstance().GetSourceInfo(InstanceID, out sourceInfo);

            bool needToUpdateElement = e.modifiedList.Contains(InstanceID);

            bool needToReload = false;
            bool dlnaChanged = e.addedList.Contains(InstanceID) && InstanceID.StartsWith("DLNA");
            // Here updatedInstanceID still equals InstanceID, so e.sourceInfoList must hold an
            // entry for this instance whenever it is modified, or the indexer throws.
            bool needToUpdatePowerDisplayElement = CompSourceCommon.IsNoHdmiIdent && e.modifiedList.Contains(InstanceID)
                && !(SourceInfo.PowerState == e.sourceInfoList[updatedInstanceID].PowerState);

            // An MBR change maps this instance to a new ID. The original entry changes its
            // InstanceID in place and replaces its cache entry. oldId is captured first because ID
            // is read again afterwards for the new key. A copy is renamed in the app list and
            // reloaded.
            if (e.mbrChangedList.Keys.Contains(InstanceID))
            {
                needToUpdateElement = true;
                updatedInstanceID = e.mbrChangedList[InstanceID];
                FSLogger.InfoC($"[{ID}] MBR Changed Source - Old:[{InstanceID}] -> New:[{updatedInstanceID}]");
                if (IsOriginalComponent())
                {
                    string oldId = ID;
                    InstanceID = updatedInstanceID;
                    SourceData.GetInstance().ReplaceSourceCacheItem(oldId, new KeyValuePair<string, Tuple<string, bool>>(ID, new Tuple<string, bool>(ID, e.sourceInfoList[updatedInstanceID].ConnectionState)));
                }
                else
                {
                    new AppListManager(null).RenameComponent(ID, CompSourceCommon.GenerateComponentID(SourceInfo.SourceType, updatedInstanceID));
                    needToReload = true;
                }
            }

            // PC sources always refresh their element and take the update path, even when they are
            // not in the modified list.
            if ((sourceInfo != null) && (sourceInfo.SourceCategory == SourceCategory.PC))
            {
                FSLogger.DebugC($"PC element Update");
                needToUpdateElement = true;
                this.CurrentElement.Update();
            }

            if (needToUpdateElement)
            {
                FSLogger.InfoC($"[{ID}] Modified Source : {updatedInstanceID}");
                UpdateCurrentSourceMonitor(updatedInstanceID);
                // Tuner, ATV, DTV and HDMI1 to HDMI3 take SourceManager's current info and are
                // hidden if it is missing. Every other type takes the event's entry for the
                // possibly remapped ID.
                switch (SourceInfo.SourceType)
                {
                    case SourceType.Tuner:
                    case SourceType.Atv:
                    case SourceType.Dtv:
                    case SourceType.HDMI1:
                    case SourceType.HDMI2:
                    case SourceType.HDMI3:
                        if (sourceInfo != null)
                        {
                            UpdateSourceInfo(sourceInfo, true);
                        }
                        else
                        {
                            FSLogger.ErrorC($"[{ID}] Cannot find [{InstanceID}] from SourceManager!!! ---> make it invisible!!!");
                            Visible = false;
                        }
                        break;
                    default:
                        UpdateSourceInfo(e.sourceInfoList[updatedInstanceID], true);
                        break;
                }

                UpdateItem();
                // A copy is reloaded when having a SetupTV child no longer matches being an STB.
                // For example, an STB without the child reloads, and a non-STB with the child
                // reloads too.
                if ((this.m_control != null) && (IsOriginalComponent() != true))
                {
                    if ((Child(Component.ComponentID(Globals.SETUP_LAYER_CLASS_ID, "SetupTV")) != null && SourceInfo.SourceCategory != SourceCategory.Stb) ||
                        (Child(Component.ComponentID(Globals.SETUP_LAYER_CLASS_ID, "SetupTV")) == null && SourceInfo.SourceCategory == SourceCategory.Stb))
                    {
                        needToReload = true;
                    }
                }
            }

            if (dlnaChanged)
            {
                FSLogger.ErrorC($"update DLNA : {InstanceID}");
                UpdateSourceInfo(e.sourceInfoList[updatedInstanceID], true);
                UpdateItem();
            }

            if (needToUpdatePowerDisplayElement)
            {
                FSLogger.ErrorC($"update Power State : {InstanceID}");
                UpdateSourceInfo(e.sourceInfoList[updatedInstanceID], true);
                UpdateMenu();
            }

            if (needToReload)
            {
                FSLogger.InfoC($"[{ID}] >>>>> Reload");
                // The reload is posted at high priority instead of being run inline. OnReload then
                // reloads m_control if it exists.
                FSEventManager.Send(OnReload, new FSEventManager.Object(null), priority: FSEventManager.Priority.High);
            }
        }

        protected void OnReload(FSEventManager.Object context)
        {
            FSLogger.InfoC($"[{ID}]");
            m_control?.Load();
        }

        /// <summary>
        /// A null sourceInfo is ignored entirely. Visibility is SoundBarVisible when unplugged
        /// sources are displayed, and ConnectionState &amp;&amp; SoundBarVisible otherwise; for
        /// example, a disconnected source with unplugged display off is hidden. The element is
        /// refreshed only when updateElement is true.
        /// </summary>
        public virtual void UpdateSourceInfo(SourceInfo sourceInfo, bool updateElement = false)
        {
            if (sourceInfo != null)
            {
                SourceInfo = sourceInfo;

                bool visible = FSSystemProperty.IsUnpluggedSourceDisplayed ? SoundBarVisible : (SourceInfo.ConnectionState && SoundBarVisible);

                if (Visible != visible)
                {
                    Visible = visible;
                    FSLogger.InfoC($"Visible changed : {(Visible ? "T" : "F")}");
                }

                if (updateElement != true)
                    return;

                CompSourceElementBase sourceElement = CurrentElement as CompSourceElementBase;
                if (sourceElement != null)
                {
                    sourceElement.UpdateMenu();
                    sourceElement.Update();
                }
            }
        }

        /// <summary>
        /// Throws when SourceInfo is null. Otherwise it changes the source through multiscreen when
        /// the multiscreen layer is supported.
        /// </summary>
        public virtual void DoSourceChange()
        {
            if (SourceInfo == null)
                throw new Exception($"[{ID}] Invalid Source Info");

            CompSourceCommon.ChangeSource(InstanceID, viaMultiScreen: IsSupportMSLayer);
        }

        #endregion

        protected virtual bool IsGameConsole()
        {
            return false;
        }
        /// <summary>
        /// Checks run in precedence order: MBR-supported non-original STB, then the UHD flag, then
        /// the MBR activity mode, then game console, and finally Unknown. For example, a UHD source
        /// with mode MbrSTB gets the UHD BD layer, because the UHD flag is checked first.
        /// </summary>
        protected Globals.SourceLocation GetLayerType()
        {
            if (SourceManager.GetInstance().IsMbrSupported() && IsOriginalComponent() != true && SourceInfo.SourceCategory == SourceCategory.Stb)
                return Globals.SourceLocation.AppLayerForSetupTV;

            if ((SourceInfo.Conditions & SourceCondition.UHD) == SourceCondition.UHD)
                return Globals.SourceLocation.AppLayerForUHDBD;

            switch (SourceInfo.MbrActivityMode)
            {
                case SourceMbrActivityMode.MbrSTB:
                case SourceMbrActivityMode.HardwareSTB:
                    return Globals.SourceLocation.AppLayerForSTB;
                case SourceMbrActivityMode.MbrBD:
                case SourceMbrActivityMode.HardwareBD:
                    return Globals.SourceLocation.AppLayerForBD;
                case SourceMbrActivityMode.MbrHTS:
                    return Globals.SourceLocation.AppLayerForHTS;
                default:
                    if (IsGameConsole())
                        return Globals.SourceLocation.AppLayerForGameConsole;
                    break;
            }
            return Globals.SourceLocation.Unknown;
        }

        /// <summary>
        /// Outside sidebar mode the app list is checked first. In every mode, the component part of
        /// childID is then compared case-sensitively against each ID from other apps.
        /// </summary>
        protected bool IsDuplicatedChild(string childID)
        {
            if (!CompSourceCommon.IsSidebarMode)
            {
                if ((alm != null) && alm.CheckComponent(childID))
                {
                    return true;
                }
            }

            string pkgID;
            string compID;
            Component.SeperateComponentID(childID, out pkgID, out compID);
            List<string> otherAppList = CompSourceCommon.GetOtherAppList();
            foreach (var appID in otherAppList)
            {
                if (string.Equals(appID, compID))
                {
                    FSLogger.ErrorC($"{childID} is in other app");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// UpdateItem runs only when the element reports that its menu changed.
        /// </summary>
        public void UpdateMenu()
        {
            FSLogger.InfoC($"[{ID}] Update Menu");
            CompSourceElementBase sourceElement = CurrentElement as CompSourceElementBase;
            if (sourceElement != null)
            {
                if (sourceElement.UpdateMenu() == true)
                {
                    UpdateItem();
                }
            }
        }

        /// <summary>
        /// Forwards the possibly remapped source ID to the element; without an element this does
        /// nothing.
        /// </summary>
        protected virtual void UpdateCurrentSourceMonitor(string sourceID)
        {
            CompSourceElementBase sourceElement = CurrentElement as CompSourceElementBase;
            if (sourceElement != null)
            {
                sourceElement.UpdateCurrentSourceMonitorSourceID(sourceID);
            }
        }

        /// <summary>
        /// A virtual instance without a parent skips setup, so IsSupportMSLayer stays false.
        /// Otherwise support is looked up on the parent's instance ID, and a supported entry is
        /// hidden unless the running package is the multiscreen app.
        /// </summary>
        private void InitializeMSLayer()
        {
            if (IsVirtual && Parent == null)
            {
                FSLogger.ErrorC($"Intance created by NotFoundEntityHandler. {ID}");
                return;
            }

            IsSupportMSLayer = CompSourceMultiviewCommon.HasSupportFeature(Parent?.InstanceID, Globals.SUPPORT_FEATURE_MULTISCREEN_LAYER);
            if (IsSupportMSLayer && DB.PACKAGE_NAME != Globals.APP_ID_MULTISCREEN)
            {
                Visible = false;
            }
        }

        private void FinalizeMSLayer()
        {
        }
    }
}
