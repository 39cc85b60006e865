/*
 * Presents one live TV source (RF, AV, COMP, HDMI, TVKey or TVPlus) as a tile component whose
 * source is parsed from its instance ID into a LiveTVParameter. The constructor calls SetID to
 * build that parameter before the element and the visibility check use it. Run subscribes to the
 * listeners that suit the source, and OnExit removes the same set. Source list, TV Key, EIT
 * signal, config and stored-value callbacks either refresh the element directly or call
 * OnReloadLayers. OnReloadLayers restarts one shared timer on each event, so events arriving
 * within its delay lead to a single OnTimer reload of bind data, elements and item.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompLiveTV : Component, ITimer, ITVKeyStatusListener, ITvsSignalListener, IConfigBoolListener, IChangeValue
    {
        public const string CLASS_ID = "s/livetv";

        /// <summary>
        /// Key of the stored custom value that shows or hides the RF tile; the code acts only on
        /// the strings "show" and "hide".
        /// </summary>
        private const string LIVETV_ENABLE = "livetv_enable";

        /// <summary>
        /// Delay handed to GetTimer when OnReloadLayers first creates the reload timer.
        /// </summary>
        private static readonly uint TimerDelay = 500;
        /// <summary>
        /// Created lazily by OnReloadLayers and reused; OnExit stops it and sets it to null, so a
        /// later reload builds a new one.
        /// </summary>
        private Tizen.TV.Service.CoBA.BPI.Library.CSTimer timer = null;

        /// <summary>
        /// Filled by ParseInstanceID during SetID; stays null until then, and nearly every member
        /// dereferences it.
        /// </summary>
        private LiveTVParameter param = null;
        public LiveTVParameter Param
        {
            get
            {
                return param;
            }
        }
        public string TVKeyOperatorName { get; private set; } = null;
        public string TVKeyOperatorLogo { get; private set; } = null;
        public string TVKeyOperatorSourceLogo { get; private set; } = null;
        public TVKeyManager.TVKeyProfileInfo ProfileInfo { get; private set; } = null;

        /// <summary>
        /// Kept so OnExit can pass the same handler that Run registered to UnregisterEventHandler,
        /// then clear it.
        /// </summary>
        private SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;

        //*****************************************************************//
        // Constructor or Destructor                                       //
        //*****************************************************************//

        public CompLiveTV(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompLiveTV v3.0 Constructor %s1/%s2", 
                CLASS_ID, instanceId);

            // Must run before the element is built and before the RF check below: SetID creates
            // param, and both use it.
            SetID(this.InstanceID);

            this.Elements = new Element[] { new CompLiveTVElement(this, param) };
            this.CurrentElement = this.Elements[0];
            
            this.PriorityLoad = true;

            // Hides an RF tile at construction when the stored value is already "hide", so it
            // starts hidden; any other value, or a missing one, leaves Visible as it is.
            if (param.Source == ParamSource.RF) {
                string s = Singleton<Vdb>.GetInstance().DataCustomKey(LIVETV_ENABLE)?.ToString();
                FSLogger.InfoC("livetv_enable: %s1", s);
                if (s == "hide") {
                    this.Visible = false;
                }
            }
        }

        ~CompLiveTV()
        {
            FSLogger.DebugC("CompLiveTV Destructor %s1", this.ID);
        }

        public override void OnExit()
        {
            base.OnExit();

            // Each branch removes exactly what the matching branch of Run registered; a TVPlus
            // source registers nothing, so nothing is removed for it.
            if (param.Source == ParamSource.AV ||
                param.Source == ParamSource.COMP ||
                param.Source == ParamSource.HDMI)
            {
                SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
                delegateSourceListChangedEvent = null;
            }
            else if (param.Source == ParamSource.RF)
            {
                FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.G_XF_MV1_PROXY_CHANNEL_BLOCK_DISABLE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.EVENT_EIT, this);
                Singleton<TVKeyManager>.GetInstance().UnregisterEventHandler(this);
                Singleton<Vdb>.GetInstance().UnregisterListener(LIVETV_ENABLE, this);
            }
            else if (param.Source == ParamSource.TVKey)
            {
                Singleton<TVKeyManager>.GetInstance().UnregisterEventHandler(this);
            }

            timer?.Stop();
            timer = null;
        }

        /// <summary>
        /// Re-parses the whole parameter on every call, then refreshes the TV Key bind data and
        /// menu option from the new source.
        /// </summary>
        public override void SetID(string instanceID)
        {
            base.SetID(instanceID);

            ParseInstanceID();
            DetectBindService();
            SetMenuOption();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            FSLogger.DebugC("CompLiveTV Run Start");

            if (param.Source == ParamSource.AV || param.Source == ParamSource.COMP || param.Source == ParamSource.HDMI)
            {
                delegateSourceListChangedEvent = OnSourceListChangedEvent;
                SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent);
            }
            else if (param.Source == ParamSource.RF)
            {
                // RF tiles follow four inputs: the proxy channel block config, EIT signals, TV Key
                // status and the livetv_enable stored value. OnExit removes all four.
                FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.G_XF_MV1_PROXY_CHANNEL_BLOCK_DISABLE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.EVENT_EIT, this);
                Singleton<TVKeyManager>.GetInstance().RegisterEventHandler(this);
                Singleton<Vdb>.GetInstance().RegisterListener(LIVETV_ENABLE, this);
                // Checks the stored value again after registering, in case it changed since
                // construction. Only a shown-to-hidden change is applied here, and it refreshes
                // elements and item through an event instead of the reload timer.
                string s = Singleton<Vdb>.GetInstance().DataCustomKey(LIVETV_ENABLE)?.ToString();
                FSLogger.InfoC("livetv_enable: %s1, Visible: %s2", s, (this.Visible ? "T" : "F"));
                if (s == "hide" && this.Visible) {
                    this.Visible = false;
                    FSEventManager.Send<FSEventManager.Object>(o =>
                    {
                        UpdateElements();
                        UpdateItem();
                    });
                }
            }
            else if (param.Source == ParamSource.TVKey)
            {
                Singleton<TVKeyManager>.GetInstance().RegisterEventHandler(this);
            }
        }

        private void ParseInstanceID()
        {
            // A new LiveTVParameter is created each time and filled in place by ResolveSourceValue
            // from InstanceID.
            param = new LiveTVParameter();
            LiveTVParameter.ResolveSourceValue(this.InstanceID, ref param);
            DumpLiveTVParameter();
        }

        private void DumpLiveTVParameter()
        {
            FSLogger.DebugC("[LiveTV Parameter: %s1]", this.ID);

            // HdmiPort and MbrIndex are logged for every source, even where they do not apply.
            FSLogger.DebugC("    - Source (%s1), HdmiPort (%d1/%d2)",
                FSLogger.GetEnumName(param.Source), param.HdmiPort, param.MbrIndex);

            if (param.Source == ParamSource.TVKey)
            {
                FSLogger.DebugC("    - TVKeyID (uuid: %s1)", param.TVKeyID);
            }
        }

        private void SetMenuOption()
        {
            // Only TVKey tiles get INFO_ONLY; for other sources MenuOption is left unchanged.
            if (param.Source == ParamSource.TVKey)
            {
                MenuOption = SubMenu.INFO_ONLY;
            }
        }

        private void DetectBindService()
        {
            if (param.Source == ParamSource.TVKey)
            {
                // The fetched profile is copied into a new TVKeyProfileInfo, and the operator name
                // and logo paths are taken from that copy.
                bool ret = Singleton<TVKeyManager>.GetInstance().GetTVKeyProfileData(param.TVKeyID, out TVKeyManager.TVKeyProfileInfo profileInfo);
                if (ret && profileInfo != null)
                {
                    ProfileInfo = new TVKeyManager.TVKeyProfileInfo(profileInfo);

                    TVKeyOperatorName = ProfileInfo.name;
                    TVKeyOperatorLogo = ProfileInfo.launcherLogoPath;
                    TVKeyOperatorSourceLogo = ProfileInfo.sourceLogoPath;

                    FSLogger.ErrorC("[%s1] TVKeyOperatorName:%s2, TVKeyOperatorLogo:%s3, TVKeyOperatorSourceLogo:%s4",
                        this.InstanceID, TVKeyOperatorName, TVKeyOperatorLogo, TVKeyOperatorSourceLogo);
                    return;
                }
            }

            // Reached for non-TVKey sources, or when the lookup fails or returns null; it clears
            // the profile and the operator name.
            ProfileInfo = null;
            TVKeyOperatorName = null;
        }

        //*****************************************************************//
        // Component Virtual Function Implementation                       //
        //*****************************************************************//

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // Real (non-virtual) tiles stop here when ExceptionCase rejects the action for this
            // parameter. Virtual tiles always go on to switch source.
            if (!IsVirtual && !ExceptionCase.CheckSelectedAction(CLASS_ID, param))
            {
                return;
            }

            switch (param.Source)
            {
            case ParamSource.TVPlus:
                SLiveUtil.TuneToLastTVPlus();
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.G_VISIBLE_POPUP, "eden_launcher_tile");
                break;
            default:
                // Every source except TVPlus switches input with the parsed port, MBR index and TV
                // Key ID.
                LaunchHelper.ChangeSource(param.Source, param.HdmiPort, param.MbrIndex, param.TVKeyID);
                break;
            }
        }

        public override bool WantToFocus(ref int priority)
        {
            // Asks for focus with priority 2 when this tile's source is the current one; otherwise
            // defers to the base rule.
            if (LiveTVUtil.IsCurrentSource(this.InstanceID, param.Source))
            {
                priority = 2;
                return true;
            }

            return base.WantToFocus(ref priority);
        }

        public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
        {
            FSLogger.InfoC("[%s1] %s2, %s3",
                this.ID, FSLogger.GetEnumName(key), (changedValue ? "T" : "F"));
                
            // Reloads only when the proxy channel block key changes to false; a change to true is
            // only logged.
            if (key == FSConfigAdapter.BoolKey.G_XF_MV1_PROXY_CHANNEL_BLOCK_DISABLE && changedValue == false)
            {
                FSEventManager.Send(OnReloadLayers);
            }
        }

        public void OnTvsSignalReceived(Tizen.TV.Broadcast.TVService.Types.SignalType type)
        {
            FSLogger.InfoC("[%s1] [TVS Signal Received] %s2",
                this.ID, FSLogger.GetEnumName(type));

            if (type == Tizen.TV.Broadcast.TVService.Types.SignalType.EVENT_EIT)
            {
                // EIT updates received during a channel search are dropped, not queued; they cause
                // no reload after the search.
                if (!Singleton<TVServiceManager>.GetInstance().IsChannelSearchRunning())
                {
                    FSEventManager.Send(OnReloadLayers);
                }
                else
                {
                    FSLogger.InfoC("channelSearchRunning. Don't update livetv");
                }
            }
        }

        //*****************************************************************//
        // Event Callback Functions                                        //
        //*****************************************************************//

        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            FSLogger.DebugC("[%s1][Event Received]", this.InstanceID);

            // A match in modifiedList or as a key in mbrChangedList refreshes this tile once, then
            // returns, so several matches still cause one update.
            if (e.modifiedList.Contains(this.InstanceID))
            {
                FSLogger.DebugC("%s1 is modified", this.InstanceID);

                UpdateElements();
                UpdateItem();
                return;
            }

            foreach (KeyValuePair<string, string> item in e.mbrChangedList)
            {
                FSLogger.DebugC("%s1 -> %s2", item.Key, item.Value);

                if (item.Key == this.InstanceID)
                {
                    UpdateElements();
                    UpdateItem();
                    return;
                }
            }
        }

        public void OnTVKeyStatusChanged(bool isEnabled)
        {
            FSLogger.DebugC("OnTVKeyStatusChanged %s1", isEnabled ? "T" : "F");

            // TVKey tiles always reload on a status change. RF tiles reload only when the cached
            // LiveTVEnable flag differs from the current visibility.
            if (param.Source == ParamSource.TVKey)
            {
                FSEventManager.Send(OnReloadLayers);
            }
            else if (param.Source == ParamSource.RF)
            {
                TVKeyManager.TVKeyCacheData cacheData;

                TVKeyManager manager = Singleton<TVKeyManager>.GetInstance();
                manager.GetTVKeyProfiles(out cacheData);

                // With no TV Key cache the RF tile defaults to visible.
                bool isVisible = true;
                if (cacheData != null)
                {
                    FSLogger.ErrorC("cacheData.LiveTVEnable -> %s1",
                        (cacheData.LiveTVEnable ? "T" : "F"));
                    isVisible = cacheData.LiveTVEnable;
                }

                if (this.Visible != isVisible)
                {
                    FSLogger.ErrorC("LiveTV tile visible state is updated by TVKEY!!! %s1 -> %s2",
                        (this.Visible ? "T" : "F"),
                        (isVisible ? "T" : "F"));
                    this.Visible = isVisible;
                    FSEventManager.Send(OnReloadLayers);
                }
            }
        }

        //*****************************************************************//
        // Functions for IChangeValue
        //*****************************************************************//
        public void OnChangeValue(Vdb.StringKey key, string value)
        { }

        public void OnChangeValue(Vdb.IntegerKey key, int value)
        { }

        public void OnChangeValue(string key, object value)
        {
            if (key == LIVETV_ENABLE)
            {
                FSLogger.ErrorC("key: %s1, value: %s2, CurVisilbe: %s3",
                    key, ((value != null)? value.ToString() : null), (this.Visible ? "T" : "F"));
                // Toggles only on a real change, for example "hide" while visible leads to hidden
                // and one reload. A repeated value, any other string or null changes nothing.
                if ((value?.ToString() == "show" && this.Visible == false)
                        ||
                    (value?.ToString() == "hide" && this.Visible == true)) {
                    this.Visible = !this.Visible;
                    FSEventManager.Send(OnReloadLayers);
                }
            }
        }

        //*****************************************************************//
        // Private Functions                                               //
        //*****************************************************************//

        private void OnReloadLayers(FSEventManager.Object obj)
        {
            try
            {
                // On repeated events the running timer is stopped and started again, so the reload
                // fires one delay after the last event. A creation failure is logged and no reload
                // happens.
                if (timer == null)
                {
                    timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TimerDelay);
                    timer.SetHandler(this);
                }
                else
                {
                    timer.Stop();
                }
                timer.Start();
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't create timer %s1", e.Message);
            }
        }
        public override string ContentType()
        {
            // ContentType and ContentInfo report analytics values derived only from the parsed
            // source, port and MBR index.
            return LiveTVKPI.ContentType(param.Source);
        }

        public override string ContentInfo()
        {
            return LiveTVKPI.ContentInfo(param.Source, param.HdmiPort, param.MbrIndex);
        }

        public override string VoiceName()
        {
            return LiveTVUtil.GetVoiceName(param.Source, param.HdmiPort, param.MbrIndex);
        }

        /// <summary>
        /// Factory with the shape used to create components from a parent and an instance ID.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompLiveTV(parent, instanceId);
        }

        public bool OnTimer()
        {
            // CheckTime is disposed at the end of the method; each Check call marks the time after
            // a step.
            using var time = new CheckTime("Reload LiveTV:" + this.ID);
            // A component that is no longer valid skips the reload entirely.
            if (!Valid)
            {
                FSLogger.ErrorC("%s1 is not valid component!", this.ID);
                return false;
            }

            // Re-reads the TV Key profile first so UpdateElements and UpdateItem see the current
            // operator data.
            DetectBindService();
            time.Check();

            UpdateElements();
            time.Check();

            UpdateItem();
            time.Check();

            // Returns false on every path, both after a reload and after the invalid-component
            // exit.
            return false;
        }
    }
}
