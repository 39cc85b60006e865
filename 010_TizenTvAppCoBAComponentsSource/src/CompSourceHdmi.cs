/*
 * Implements the HDMI source component: it builds its display element, reports sub-items for app
 * layers, keeps receiver and sound-bar flags in step with HDMI-CEC and MBR state, and performs the
 * source change. Run registers a second-depth callback and a listener on the CEC on/off config
 * key, and OnExit removes both, so the two must stay paired. Source-info updates and second-depth
 * events both lead to UpdateReceiverState, which recomputes the flags on a worker task and, only
 * if one changed, sends an element, menu and visibility update through FSEventManager.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;

using Tizen.TV.System.Mbr;
using Tizen.TV.System.Hdmicec;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public partial class CompSourceHdmi : CompSourceBase
    {
        /// <summary>
        /// Class identifier passed to the base constructor for every instance of this component.
        /// </summary>
        public static readonly string CLASS_ID = "s/source.layer.hdmi";
        /// <summary>
        /// Prefixed to the class part of the game-console component ID built in
        /// GetGameConsoleItems.
        /// </summary>
        private static readonly string PREFIX_ADDITIONAL_SECTION = "extrasection&";
        /// <summary>
        /// GetItems compares MbrActivityIndex against this value to skip the function-layer item;
        /// DoSourceChange separately tests for an index of zero or more before calling Powersync.
        /// </summary>
        private const int MBR_INDEX_INVALID = -2;
    }

    public partial class CompSourceHdmi : CompSourceBase
    {
        private partial class CompSourceHdmiList : ComponentCache
        {
            /// <summary>
            /// The owning HDMI component. GetItems reads its layer type, ID and SourceInfo at call
            /// time, so the list reflects current state.
            /// </summary>
            private CompSourceHdmi hdmiComponent;

            public CompSourceHdmiList(CompSourceHdmi component)
            {
                hdmiComponent = component;
            }

            /// <summary>
            /// Fills items from the owner's app-layer type. It returns false only when a disc,
            /// home-theater or set-top layer has an invalid MBR activity index; every other path
            /// returns true, including the default with no items. For example, AppLayerForSetupTV
            /// yields one setup-layer item, while an unlisted layer type yields an empty array.
            /// </summary>
            public override bool GetItems(out string[] items)
            {
                var ret = false;

                var items_list = new List<string>();

                var layerType = hdmiComponent.GetLayerType();
                FSLogger.Info($"[{FSLogger.GetEnumName(layerType)}]");
                switch (layerType)
                {
                    case Globals.SourceLocation.AppLayerForSetupTV:
                        {
                            FSLogger.Info($"[{hdmiComponent.ID}] has SetupTV Layer.");
                            items_list.Add(ComponentID(Globals.SETUP_LAYER_CLASS_ID, "SetupTV"));
                            ret = true;
                            break;
                        }
                    case Globals.SourceLocation.AppLayerForUHDBD:
                    case Globals.SourceLocation.AppLayerForBD:
                    case Globals.SourceLocation.AppLayerForHTS:
                    case Globals.SourceLocation.AppLayerForSTB:
                        {
                            // The index is cast to int so it can be compared with the constant; in
                            // this case items stays empty and ret stays false.
                            if ((int)hdmiComponent.SourceInfo.MbrActivityIndex == MBR_INDEX_INVALID)
                            {
                                FSLogger.Info($"[{hdmiComponent.ID}] has invalid mbrActivityIndex...");
                            }
                            else
                            {
                                // The instance part is the function-layer type converted from the
                                // source location, so each of the four layer types maps to its own
                                // function-layer item.
                                items_list.Add(ComponentID(CompSourceFuncLayer.CLASS_ID, CompSourceFuncLayer.ConvertSourceLocationToFunctionLayerType(layerType).ToString()));
                                ret = true;
                            }
                            break;
                        }
                    case Globals.SourceLocation.AppLayerForGameConsole:
                        {
                            // Replaces the empty list with the one GetGameConsoleItems creates.
                            // ret is true even when that list comes back empty because the source
                            // is not a game console.
                            GetGameConsoleItems(out items_list);
                            ret = true;
                            break;
                        }
                    default:
                        ret = true;
                        break;
                }
                items = items_list.ToArray();

                foreach (var item in items)
                {
                    FSLogger.Info($"[{hdmiComponent.ID}] : {item}");
                }

                return ret;
            }
        }
    }

    public partial class CompSourceHdmi : CompSourceBase
    {
        /// <summary>
        /// Config key watched for HDMI-CEC on/off; OnChange and IsAnynetPlusMenuSupported treat 1
        /// as on, and OnChange treats 0 as off.
        /// </summary>
        private const string VCONF_CEC_ONOFF = "db/menu/system/hdmicec/on_off";

        /// <summary>
        /// Held so OnExit can unregister the same delegate instance that Run registered; null means
        /// nothing is registered.
        /// </summary>
        private SourceSoundBarManager.SecondDepthChanged delegateSecondDepthChangedEvent = null;


        /// <summary>
        /// Set in Run from the user-data tag; stays false when no string tag is present.
        /// </summary>
        private bool fromHotplug = false;
        public bool FromHotplug
        {
            get { return fromHotplug; }
        }

        /// <summary>
        /// Set by SetAnynetPlusMenuSupportedFlag. It is one half of IsAnynetPlusMenuSupported; the
        /// other half is the CEC config value.
        /// </summary>
        private bool isShowAnynetPlusrMenu = false;

        /// <summary>
        /// Changed only by SetSoundbarVisibleFlag, so it keeps its last value whenever MBR is
        /// unsupported or the receiver state is receiver-only.
        /// </summary>
        internal bool IsShowReceiverTitle
        {
            get; set;
        } = false;


        /// <summary>
        /// Ensures an element exists before anything else. A control backed by CompSourceHdmiList
        /// is attached only to duplicated instances that are not the original, so only those expose
        /// sub-items.
        /// </summary>
        public CompSourceHdmi(Component parent, string instanceId, SourceInfo sourceInfo)
            : base(parent, CLASS_ID, instanceId, sourceInfo)
        {
            CreateNewElement();

            if (IsDuplicated() && !IsOriginalComponent())
            {
                m_control = new ComponentControl(this, new CompSourceHdmiList(this) as ComponentCache);
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return CreateSourceInstance(typeof(CompSourceHdmi), parent, instanceId);
        }

        /*----------------------------------------------------------------------------*/
        /*       Methods & Variables                                                  */
        /*----------------------------------------------------------------------------*/

        public override void Run(int syncCount = 0)
        {
            // The element is re-created if lost, the hotplug flag is derived from user data, and
            // both change subscriptions are made before base.Run is called last.
            FSLogger.InfoD($"Run:[{ID}]");

            CreateNewElement();

            var hotplugTag = UserData() as string;
            if (hotplugTag != null)
            {
                FSLogger.InfoD($"  my user data : [{hotplugTag}]");
                // Only an exact match with HOTPLUG_POSTFIX marks the component as added from
                // hotplug; any other string sets the flag to false.
                fromHotplug = hotplugTag == Tizen.TV.Service.CoBA.Core.Manager.Globals.HOTPLUG_POSTFIX;
                if (fromHotplug)
                {
                    FSLogger.ErrorD($"  AddToHome from Hotplug : [{ID}]   fromHotplug:[{FSLogger.Boolean2String(fromHotplug)} | {FSLogger.Boolean2String(FromHotplug)}]");
                }
            }

            // Stored in a field so OnExit can pass the same delegate to
            // UnregisterSecondDepthChanged.
            delegateSecondDepthChangedEvent = new SourceSoundBarManager.SecondDepthChanged(OnSecondDepthChanged);
            SourceSoundBarManager.GetInstance().RegisterSecondDepthChanged(delegateSecondDepthChangedEvent);

            // Registers this instance as the listener, so OnChange receives changes to the CEC
            // on/off key until OnExit unregisters it.
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(VCONF_CEC_ONOFF, this);

            base.Run(syncCount);
        }

        /// <summary>
        /// Removes both subscriptions made in Run before calling base.OnExit. The null check stops
        /// a repeated OnExit from unregistering the second-depth delegate twice.
        /// </summary>
        public override void OnExit()
        {
            if (delegateSecondDepthChangedEvent != null)
            {
                SourceSoundBarManager.GetInstance().UnregisterSecondDepthChanged(delegateSecondDepthChangedEvent);
                delegateSecondDepthChangedEvent = null;
            }

            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(VCONF_CEC_ONOFF, this);

            base.OnExit();
        }

        /// <summary>
        /// Second-depth changes from the sound-bar manager trigger the same asynchronous flag
        /// refresh as a source-info update.
        /// </summary>
        private void OnSecondDepthChanged()
        {
            FSLogger.InfoD($"[{ID}] OnSecondDepthChanged");

            UpdateReceiverState();
        }

        /// <summary>
        /// Creates a single CompSourceHdmiElement and makes it current when either the element
        /// array or the current element is missing. An existing element is left untouched, so the
        /// second call from Run does nothing when the constructor already made one.
        /// </summary>
        private void CreateNewElement()
        {
            if (Elements == null || CurrentElement == null)
            {
                FSLogger.Error($"No Elements:[{ID}] => Create New Element");
                Elements = new Element[] { new CompSourceHdmiElement(this) };
                CurrentElement = Elements[0];
            }
        }
    }

    /*----------------------------------------------------------------------------*/
    /*       Component ReceiverTitle (for Detail Title)                           */
    /*----------------------------------------------------------------------------*/

    public partial class CompSourceHdmi : CompSourceBase
    {
        /// <summary>
        /// The base applies the new source info first, so UpdateReceiverState reads the updated
        /// SourceInfo.
        /// </summary>
        public override void UpdateSourceInfo(SourceInfo sourceInfo, bool updateElement = false)
        {
            base.UpdateSourceInfo(sourceInfo, updateElement);

            UpdateReceiverState();
        }

        /// <summary>
        /// Queues the CEC and MBR queries on FSParallelThread so their timeout-guarded calls do not
        /// block the caller. It snapshots the three flags, recomputes them, and sends an update
        /// through FSEventManager only when at least one changed.
        /// </summary>
        private void UpdateReceiverState()
        {
            var job = new WorkerTask((o) =>
            {
                var oldReceiverTitleFlag = IsShowReceiverTitle;
                var oldIsShowAnynetPlusrMenu = isShowAnynetPlusrMenu;
                var oldIsSoundBarVisible = SoundBarVisible;

                UpdateReceiverFlags(SourceInfo);

                var receiverTitleFlagChanged = oldReceiverTitleFlag != IsShowReceiverTitle;
                var isShowAnynetPlusrMenuChanged = oldIsShowAnynetPlusrMenu != isShowAnynetPlusrMenu;
                var soundbarVisibleChanged = oldIsSoundBarVisible != SoundBarVisible;

                FSLogger.DebugD($"[{ID}] IsShowReceiverTitle [{FSLogger.Boolean2String(oldReceiverTitleFlag)} -> {FSLogger.Boolean2String(IsShowReceiverTitle)}]");
                FSLogger.DebugD($"[{ID}] isShowAnynetPlusrMenu [{FSLogger.Boolean2String(oldIsShowAnynetPlusrMenu)} -> {FSLogger.Boolean2String(isShowAnynetPlusrMenu)}]");
                FSLogger.DebugD($"[{ID}] SoundBarVisible [{FSLogger.Boolean2String(oldIsSoundBarVisible)} -> {FSLogger.Boolean2String(SoundBarVisible)}]");

                // The three change results are captured by the event lambda, so it acts on what
                // changed in this run rather than on later state.
                if (receiverTitleFlagChanged || isShowAnynetPlusrMenuChanged || soundbarVisibleChanged)
                {
                    FSEventManager.Send((_) =>
                    {
                        // Nothing is updated if the current element is not a
                        // CompSourceElementBase.
                        var element = CurrentElement as CompSourceElementBase;
                        if (element != null)
                        {
                            FSLogger.InfoU($"[{ID}] Update (Visible Changed| {FSLogger.Boolean2String(soundbarVisibleChanged)}, Menu Changed|{FSLogger.Boolean2String(isShowAnynetPlusrMenuChanged)}, Title Changed|{FSLogger.Boolean2String(receiverTitleFlagChanged)})");
                            if (isShowAnynetPlusrMenuChanged)
                            {
                                element.UpdateMenu();
                            }
                            if (receiverTitleFlagChanged)
                            {
                                element.Update();
                            }
                            // Visible requires both a connected source and a visible sound bar. It
                            // is assigned only when different; for example, connected but
                            // SoundBarVisible false gives Visible false.
                            if(Visible != (SourceInfo.ConnectionState && SoundBarVisible))
                            {
                                Visible = (SourceInfo.ConnectionState && SoundBarVisible);
                            }
                            // UpdateItem runs whenever any flag changed, even if only the menu
                            // flag did.
                            UpdateItem();
                        }
                    }, new FSEventManager.Object(null));
                }


                return null;
            });

            FSParallelThread.Task(job);
        }

        /// <summary>
        /// The menu flag is always recomputed from the CEC state. The sound-bar and receiver-title
        /// flags are recomputed only when MBR is supported; otherwise they keep their previous
        /// values.
        /// </summary>
        private void UpdateReceiverFlags(SourceInfo sourceInfo)
        {
            var connectionState = GetCecIsOnlyReceiverConnected(sourceInfo.SourceType);

            FSLogger.ErrorU($"GetCecIsOnlyReceiverConnected : SourceType [{FSLogger.GetEnumName(sourceInfo.SourceType)}], [{FSLogger.GetEnumName(connectionState)}]");

            SetAnynetPlusMenuSupportedFlag(connectionState);

            if (SourceManager.GetInstance().IsMbrSupported())
            {
                SetSoundbarVisibleFlag(sourceInfo.SourceType, connectionState);
            }
        }

        /// <summary>
        /// Maps the source type to an HDMI port and asks HDMI-CEC whether only a receiver is
        /// connected there. A timeout or an exception leaves -1, which Enum.ToObject converts
        /// without a range check. Callers therefore receive that raw value whenever the query
        /// fails.
        /// </summary>
        private ReceiverConnectionState GetCecIsOnlyReceiverConnected(SourceType sourceType)
        {
            var connectionStateValue = -1;
            try
            {
                var hdmiPort = SourceTypeConverter.GetHdmiPortIndex(sourceType);
                var isOk = FSTimeoutCall.Run((_) =>
                {
                    connectionStateValue = HdmiCec.CecIsOnlyReceiverConnected(hdmiPort);
                });
                if (!isOk)
                {
                    FSLogger.Error("Timeout - HdmiCec.CecIsOnlyReceiverConnected");
                    connectionStateValue = -1;
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            var connectionState = (ReceiverConnectionState)Enum.ToObject(typeof(ReceiverConnectionState), connectionStateValue);
            return connectionState;
        }

        /// <summary>
        /// Connected and unknown receiver states enable the menu; every other value, including the
        /// result of a failed query, disables it.
        /// </summary>
        private void SetAnynetPlusMenuSupportedFlag(ReceiverConnectionState connectionState)
        {
            if (connectionState == ReceiverConnectionState.CEC_RECEIVER_CONNECTED ||
                connectionState == ReceiverConnectionState.CEC_RECEIVER_UNKNOWN)
            {
                isShowAnynetPlusrMenu = true;
            }
            else
            {
                isShowAnynetPlusrMenu = false;
            }
        }

        /// <summary>
        /// States above CEC_RECEIVER_UNKNOWN are first narrowed by the second-depth check: a result
        /// of 1 becomes CEC_RECEIVER_CONNECTED, and anything else becomes CEC_RECEIVER_ONLY. The
        /// switch then sets SoundBarVisible and IsShowReceiverTitle. An exception is logged and
        /// leaves the flags as they were.
        /// </summary>
        private void SetSoundbarVisibleFlag(SourceType sourceType, ReceiverConnectionState connectionState)
        {
            try
            {
                // This relies on the enum's numeric order; only values greater than
                // CEC_RECEIVER_UNKNOWN are re-resolved here.
                if (connectionState > ReceiverConnectionState.CEC_RECEIVER_UNKNOWN)
                {
                    var hasCecDepth2 = HdmiCec.CecCheckIsSecondDepthAvailable();
                    if (hasCecDepth2 == 1)
                    {
                        FSLogger.ErrorD($"{FSLogger.GetEnumName(sourceType)} update connectionState {FSLogger.GetEnumName(connectionState)} -> Detected2nd, (CecCheckIsSecondDepthAvailable: {hasCecDepth2})");
                        connectionState = ReceiverConnectionState.CEC_RECEIVER_CONNECTED;
                    }
                    else
                    {
                        FSLogger.ErrorD($"{FSLogger.GetEnumName(sourceType)} update connectionState {FSLogger.GetEnumName(connectionState)} -> Receiver, (CecCheckIsSecondDepthAvailable: {hasCecDepth2})");
                        connectionState = ReceiverConnectionState.CEC_RECEIVER_ONLY;
                    }
                }
                FSLogger.ErrorD($"SourceType [{FSLogger.GetEnumName(sourceType)}], connectionState [{FSLogger.GetEnumName(connectionState)}]");

                switch (connectionState)
                {
                    // Receiver only: the sound bar is hidden and IsShowReceiverTitle is left
                    // unchanged.
                    case ReceiverConnectionState.CEC_RECEIVER_ONLY:
                        {
                            SoundBarVisible = false;
                        }
                        break;
                    case ReceiverConnectionState.CEC_RECEIVER_UNKNOWN:
                    case ReceiverConnectionState.CEC_RECEIVER_CONNECTED:
                        {
                            SoundBarVisible = true;
                            // The receiver title is shown only when the source has none of the MBR
                            // activity modes listed in IsMbrSetted. For example, a source in
                            // MBR_MODE_AMP_ONLY gets false.
                            IsShowReceiverTitle = IsMbrSetted(sourceType) ? false : true;
                            break;
                        }
                    // Any remaining value must be below CEC_RECEIVER_UNKNOWN after the narrowing
                    // above; it shows the sound bar without the receiver title.
                    default:
                        {
                            SoundBarVisible = true;
                            IsShowReceiverTitle = false;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Returns true only when MBR is supported and the activity info for the source reports one
        /// of the listed modes. Unsupported MBR, a timeout, null info, an unlisted mode or a
        /// NullReferenceException all give false.
        /// </summary>
        private bool IsMbrSetted(SourceType sourceType)
        {
            var ret = false;

            if (!SourceManager.GetInstance().IsMbrSupported())
            {
                ret = false;
            }
            else
            {
                try
                {
                    ActivityInfoUnit activityInfoUnit = null;
                    var isOk = FSTimeoutCall.Run((_) =>
                    {
                        // The source type's integer value is passed as the MBR source identifier.
                        Mbr.GetActivityInfoBySource(Convert.ToInt32(sourceType), out activityInfoUnit);
                    });
                    if (!isOk || activityInfoUnit == null)
                    {
                        FSLogger.Error($"Failed to get activityInfoUnit from GetActivityInfoBySource => source: {FSLogger.GetEnumName(sourceType)}");
                        ret = false;
                    }
                    else
                    {
                        switch (activityInfoUnit.activityMode)
                        {
                            case MbrActivityMode.MBR_MODE_NTV_PASS:
                            case MbrActivityMode.MBR_MODE_ONLY_MBR:
                            case MbrActivityMode.MBR_MODE_AMP_ONLY:
                            case MbrActivityMode.MBR_MODE_AMP_ONLY_HE:
                            case MbrActivityMode.MBR_MODE_AMP_PASS:
                            case MbrActivityMode.MBR_MODE_AMP_PASS_HE:
                            case MbrActivityMode.MBR_MODE_THEATER_ONLY:
                            case MbrActivityMode.MBR_MODE_MOONLIGHT:
                                ret = true;
                                break;
                        }
                    }
                }
                catch (NullReferenceException e)
                {
                    FSLogger.DebugD($"Mbr return null: {e.Message}");
                    ret = false;
                }
            }
            return ret;
        }
    }

    /*This is in charge of [DetailTitle], [Focus Manage], [Change Source], [+key allowance]*/
    public partial class CompSourceHdmi : CompSourceBase
    {
        /*Changing Focus and component text(ex>detail title) and display source*/
        public override void DoSourceChange()
        {
            // A missing SourceInfo is thrown as an error rather than logged, so nothing below
            // runs.
            if (SourceInfo == null)
            {
                throw new Exception("Invalid Source Info : [" + ID + "]");
            }

            /* MBR ON */
            if (SourceInfo.MbrActivityIndex >= 0)
            {
                var isOk = FSTimeoutCall.Run((_) =>
                {
                    Mbr.Powersync(Convert.ToInt32(SourceInfo.SourceType));
                });
                // A Powersync timeout is only logged; the source change continues.
                if (!isOk)
                {
                    FSLogger.Error("Timeout - Mbr.Powersync");
                }
            }

            var element = CurrentElement as CompSourceHdmiElement;

            // Tunnelled connections use the resource key "HDBT" instead of the source type name.
            var detectName = SourceInfo.SourceType.ToString();
            if (SourceInfo.Conditions.HasFlag(SourceCondition.CONN_IN_TUNNELLED))
            {
                detectName = "HDBT";
            }

            /* Fetch Description by detectname */
            ResourceSource.GetResourceInfoWithFullPath(ResourceSource.ComponentType.Type2, detectName, out var str);

            // The element's own icon path takes precedence; the resource icon is the fallback when
            // the element or its path is null.
            var iconPath = element?.sourceIconPath ?? str.Item2;

            // The resource description is used as the title only when DetectedName is null;
            // otherwise the detected device name is shown.
            CompSourceCommon.ChangeSource(InstanceID, new Tuple<string, string>
                ((SourceInfo.DetectedName == null) ? str.Item1 : SourceInfo.DetectedName, iconPath),
                element?.prefixTitle, IsSupportMSLayer);
        }
        /// <summary>
        /// Returns false when MBR is unsupported, when the detection state cannot be read, or on an
        /// exception. Otherwise it returns true only for the states "unknown" and "no_need".
        /// </summary>
        public override bool HasMbrAbility()
        {
            var ret = false;
            if (!SourceManager.GetInstance().IsMbrSupported())
            {
                ret = false;
            }
            else
            {
                try
                {
                    if (SourceManager.GetInstance().GetHdmiDetectionState(SourceInfo.SourceType, out var result))
                    {
                        FSLogger.Info($"HDMI Detection State : {result}");
                        ret = result == "unknown" || result == "no_need";
                    }
                    else
                    {
                        ret = false;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    ret = false;
                }
            }

            return ret;
        }

        public override bool IsEditable()
        {
            return true;
        }

        /// <summary>
        /// Both the CEC config value 1 and the receiver-derived flag are required; with CEC off the
        /// menu is unsupported whatever the flag holds.
        /// </summary>
        public override bool IsAnynetPlusMenuSupported()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(VCONF_CEC_ONOFF, out var hdmiCecConfValue);

            var useAnynetPlusFunc = hdmiCecConfValue == 1;
            return useAnynetPlusFunc && isShowAnynetPlusrMenu;
        }

        /// <summary>
        /// The four manager checks must all pass first. After that, only the listed tuner and
        /// set-top source types qualify, and only when they differ from the provider's source type.
        /// For example, current STB_HDMI1 with provider STB_HDMI2 returns true, while provider
        /// STB_HDMI1 returns false.
        /// </summary>
        public override bool IsSetUpTVAvailable()
        {
            if (SourceManager.GetInstance().IsMbrSupported() == false)
            {
                return false;
            }

            if (!SourceManager.GetInstance().IsCableBox(SourceInfo))
            {
                return false;
            }

            if (!SourceManager.GetInstance().HasProviderSetting())
            {
                return false;
            }

            if (!SourceData.GetInstance().IsServiceProviderOn)
            {
                return false;
            }

            SourceManager.GetInstance().GetProviderSourceType(out var providerType);
            FSLogger.Info($"Provider SourceType : {FSLogger.GetEnumName(providerType)}");
            FSLogger.Info($"Current SourceType : {FSLogger.GetEnumName(SourceInfo.SourceType)}");
            switch (SourceInfo.SourceType)
            {
                case SourceType.TV:
                case SourceType.STB:
                case SourceType.SAT:
                case SourceType.STB_HDMI1:
                case SourceType.STB_HDMI2:
                    return (providerType != SourceInfo.SourceType);
                default:
                    return false;
            }
        }
    }

    public partial class CompSourceHdmi : CompSourceBase
    {
        /// <summary>
        /// Returns null when the current element is not a CompSourceHdmiElement.
        /// </summary>
        public string Title()
        {
            var element = CurrentElement as CompSourceHdmiElement;
            return element?.title;
        }
    }

    public partial class CompSourceHdmi : CompSourceBase, IAdditionalConfigIntListener
    {
        /// <summary>
        /// Handles only the CEC on/off key. Turning CEC on re-queries the receiver state and
        /// refreshes the menu. Turning it off refreshes the menu only if the flag had it showing,
        /// and leaves the flag set because IsAnynetPlusMenuSupported already checks the config
        /// value. Other values are ignored.
        /// </summary>
        public void OnChange(string key, int changedValue)
        {
            FSLogger.InfoU($"{key} -> {changedValue}");
            if (key == VCONF_CEC_ONOFF)
            {
                if (changedValue == 1)
                {
                    // Runs on the caller's thread, unlike UpdateReceiverState's worker task, and
                    // updates only the menu flag, not the sound-bar or title flags.
                    var connectionState = GetCecIsOnlyReceiverConnected(SourceInfo.SourceType);
                    FSLogger.ErrorU($"GetCecIsOnlyReceiverConnected : SourceType [{FSLogger.GetEnumName(SourceInfo.SourceType)}], [{FSLogger.GetEnumName(connectionState)}]");

                    SetAnynetPlusMenuSupportedFlag(connectionState);
                    UpdateMenu();
                }
                else if (changedValue == 0)
                {
                    if(isShowAnynetPlusrMenu)
                    {
                        UpdateMenu();
                    }
                }
            }
        }
    }
}
