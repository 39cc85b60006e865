/*
 * Builds and maintains the child list of a PIG layer component for one source. GetItems collects
 * up to maxDefaultChNum channels, first context-aware ones (most-watched or recent, depending on
 * the viewing disclaimer) and then ordinary TV services, skipping unknown and recent channels, and
 * turns each into a child component ID. The constructor registers for service-list, context-aware
 * and Vdb "RecentSourceInfo" notifications, and Dispose removes them. These callbacks ask the
 * owning CompPIGLayer to reload its layers. Some do so at once; for service-list and recent-source
 * changes it happens only when the current children no longer match the expected count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.Applications;
using Tizen.TV.ContextAware;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{

    public class CompCacheDefaulPIGLayer : ComponentCache, ISLiveEventListener,
        IContextAwareEventListener, IServiceListChangedListener, IChangeValue
    {
        /// <summary>
        /// Parsed from sourceID in the constructor; used to filter context-aware events and to
        /// decide whether TV channels are gathered at all.
        /// </summary>
        private SourceType sourceType = SourceType.Undefined;

        private string sourceID = "";
        /// <summary>
        /// Cap on how many children GetItems produces; also the count CheckToReloadChild expects
        /// the layer to hold.
        /// </summary>
        private int maxDefaultChNum = 0;

        /// <summary>
        /// Null when the wrapped component is not a CompPIGLayer; every reload path then does
        /// nothing.
        /// </summary>
        private CompPIGLayer pigComponent = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public CompCacheDefaulPIGLayer(Component component, string sourceID, string maxChNum) : base(component)
        {
            this.sourceID = sourceID;
            try
            {
                maxDefaultChNum = Int32.Parse(maxChNum, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                // On any parse failure, such as maxChNum "abc", the cap falls back to 3.
                FSLogger.ErrorC("[{0}] Failed to parse max channel number. Use minimum num ({1})",
                    e.Message, 3);
                maxDefaultChNum = 3;
            }

            pigComponent = component as CompPIGLayer;

            // The source type is the part before the first '/', so "TV/1" gives SourceType.TV;
            // without a slash the whole ID is parsed. Enum.Parse throws for a name that is not a
            // SourceType member, so construction fails then.
            if (sourceID.Contains("/"))
            {
                string[] s = sourceID.Split('/');
                sourceType = (SourceType) Enum.Parse(typeof(SourceType), s[0]);
            }
            else
            {
                sourceType = (SourceType) Enum.Parse(typeof(SourceType), sourceID);
            }

            // Listeners are live from construction on; Dispose is the matching call that removes
            // all three.
            RegisterEvent();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CompCacheDefaulPIGLayer()
        {

        }

        /// <summary>
        /// Dispose Cache
        /// </summary>
        public void Dispose()
        {
            UnregisterEvent();
        }

        /// <summary>
        /// Get child items in Cache
        /// </summary>
        /// <param name="items"> child items </param>
        public override bool GetItems(out string[] items)
        {
            Dictionary<string, ParamDefChType> channelList = new Dictionary<string, ParamDefChType>();

            // Context-aware channels are added first so they take the slots before default
            // channels; both helpers stop at maxDefaultChNum, and duplicate keys are skipped.
            AddContextAwareChannles(ref channelList);
            AddDefaultChannelList(ref channelList);

            List<string> ie = new List<string>();
            foreach (KeyValuePair<string, ParamDefChType> kvp in channelList)
            {
                // The child ID joins sourceID, the channel type name and the key, e.g. sourceID
                // "TV", type Default and key "0-0.12" give "TV.Default.0-0.12".
                string id = string.Format("{0}.{1}.{2}", sourceID, kvp.Value, kvp.Key);
                ie.Add(Component.ComponentID("s/livetv.default_pig", id));

                FSLogger.DebugC("[CA Child] {0}", id);
            }

            items = ie.ToArray();
            FSLogger.DebugC("Children [{0}] [Count {1}]", m_component.InstanceID, items.Length);
            foreach (string item in items)
            {
                FSLogger.DebugC("Child: {0}", item);
            }

            // Always reports success; when no channel qualifies, items is an empty array, not
            // null.
            return true;
        }

        /// <summary>
        /// Callback to notify About Vdb kv-pair
        /// </summary>
        /// <param name="key"> Vdb key </param>
        /// <param name="value"> Vdb value </param>
        public void OnChangeValue(Vdb.StringKey key, string value)
        {

        }

        /// <summary>
        /// Callback to notify About Vdb kv-pair
        /// </summary>
        /// <param name="key"> Vdb key </param>
        /// <param name="value"> Vdb value </param>
        public void OnChangeValue(Vdb.IntegerKey key, int value)
        {

        }

        /// <summary>
        /// Callback to notify About Vdb kv-pair
        /// </summary>
        /// <param name="key"> Vdb key </param>
        /// <param name="value"> Vdb value </param>
        public void OnChangeValue(string key, Object value)
        {
            FSLogger.DebugC("OnChangeValue key: {0}", key);
            // Only the recent-source key matters; ReloadChild then decides whether the change
            // affects the children.
            if (key == "RecentSourceInfo")
            {
                ReloadChild();
            }
        }

        public void OnSLiveEvent(SLiveEventArgs eventArgs)
        {
            FSLogger.DebugC("[{0}] EventName {1}", sourceID, FSLogger.GetEnumName(eventArgs.EventName));
            switch (eventArgs.EventName)
            {
                // Desktop app exit reloads layers unconditionally, unlike the service-list and
                // recent-source paths.
                case LiveTVGeneralEvent.MDesktopAppExit:
                    pigComponent?.OnReloadLayers(new FSEventManager.Object());
                    break;
            }
        }

        public void OnContextAwareEvent(ContextAwareEventType eventType, SourceType source)
        {
            FSLogger.DebugC("[{0}][Event Received] {1}/{2}", pigComponent?.ID, FSLogger.GetEnumName
                (eventType), FSLogger.GetEnumName(source));

            // Events for other sources are ignored; the ContextAwareChManager registration is also
            // made per sourceType.
            if (source != sourceType)
                return;

            pigComponent?.OnReloadLayers(new FSEventManager.Object());
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs eventArgs)
        {
            FSLogger.DebugC("[{0}] LiveTVServiceCount: {1}", pigComponent?.ID, eventArgs.LiveTVServiceCount);

            ReloadChild();
        }

        private void ReloadChild()
        {
            // Reload only when the current children no longer form a full set of valid default
            // channels.
            if (CheckToReloadChild())
            {
                FSLogger.InfoC("Reload children for updating channel list");
                pigComponent?.OnReloadLayers(new FSEventManager.Object());
            }
        }

        private bool CheckToReloadChild()
        {
            if (pigComponent == null)
            {
                return false;
            }

            int validDefCh = 0;

            // Counts the leading children that are CompPIGDefault items with action data, have an
            // entry in the TV service cache and are not the recent channel; the first child
            // failing any test ends the count.
            foreach (Component component in pigComponent.m_control.listComponent)
            {
                string dispID = (component as CompPIGDefault)?.GetActionData();

                if (dispID == null)
                {
                    break;
                }

                var serviceData = Singleton<TVServiceManager>.GetInstance().GetServiceData(dispID);
                if (serviceData == null)
                {
                    FSLogger.InfoC("{0} no service data", component.ID);
                    break;
                }
                FSLogger.InfoC("{0} is exist in tvservice cache", component.ID);

                if (LiveTVUtil.IsRecentChannel(SourceType.TV, dispID))
                {
                    FSLogger.InfoC("{0} recent channel", component.ID);
                    break;
                }

                validDefCh++;
                FSLogger.InfoC("{0} is valid child", component.ID);
            }

            // Example: with a cap of 3, two valid children followed by one that is now the recent
            // channel count 2, so the layer reloads; three valid children count 3 and nothing
            // happens.
            return validDefCh != maxDefaultChNum;
        }

        private void RegisterEvent()
        {
            Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);
            Singleton<ContextAwareChManager>.GetInstance().RegisterEventHandler(this, sourceType);
            Singleton<Vdb>.GetInstance().RegisterListener("RecentSourceInfo", this);
        }

        private void UnregisterEvent()
        {
            Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);
            Singleton<ContextAwareChManager>.GetInstance().UnregisterEventHandler(this, sourceType);
            Singleton<Vdb>.GetInstance().UnregisterListener("RecentSourceInfo", this);
        }

        private void AddContextAwareChannles(ref Dictionary<string, ParamDefChType> channelList)
        {
            ParamDefChType chType = ParamDefChType.Recent;
            // Agreement to the viewing disclaimer switches the label to MostWatched; otherwise the
            // entries are tagged Recent.
            if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeViewing() == true)
            {
                chType = ParamDefChType.MostWatched;
            }
            else
            {
                chType = ParamDefChType.Recent;
            }

            List<ContextAwareChannel> list = Singleton<ContextAwareChManager>.GetInstance()
                .GetContextAwareChannelList(sourceType);

            // A null list adds nothing and leaves all slots to AddDefaultChannelList.
            if (list != null)
            {
                foreach (ContextAwareChannel data in list)
                {
                    if (channelList.Count >= maxDefaultChNum)
                        break;

                    // Only the TV source contributes context-aware channels; for other sources
                    // this loop adds nothing.
                    if (sourceType == SourceType.TV)
                    {
                        if (Singleton<TVServiceManager>.GetInstance().GetServiceData(data.ServiceID) == null)
                        {
                            FSLogger.ErrorC("Skip {0} - {1} becase of NOT exist service ID",
                                FSLogger.GetEnumName(chType), data.ServiceID);
                            continue;
                        }

                        // The recent channel is excluded here and in the other helpers, so it
                        // never becomes a default child.
                        if (LiveTVUtil.IsRecentChannel(SourceType.TV, data.ServiceID))
                        {
                            FSLogger.ErrorC("Skip {0} - {1} becase it is recent channel",
                                FSLogger.GetEnumName(chType), data.ServiceID);
                            continue;
                        }

                        AddToChannelList(ref channelList, chType, data.ChMajor, data.ChMinor, data.ServiceID);
                    }
                }
            }
        }

        private void AddDefaultChannelList(ref Dictionary<string, ParamDefChType> channelList)
        {
            // Together with the TV check in AddContextAwareChannles, a non-TV source produces no
            // children at all.
            if (sourceType == SourceType.TV)
            {
                FSLogger.DebugC("Add default channel by TVService");
                List<Tizen.TV.Broadcast.TVService.Types.ServiceData> list = Singleton<TVServiceManager>.GetInstance()
                    .GetAllServiceData();

                foreach (Tizen.TV.Broadcast.TVService.Types.ServiceData data in list)
                {
                    if (channelList.Count >= maxDefaultChNum)
                        break;

                    // Digital radio services are never used as default PIG channels.
                    if (data.GetChannelType() == Tizen.TV.Broadcast.TVService.Types.ChannelType.RadioDigital)
                        continue;

                    string serviceID = data.GetServiceId().ToString();

                    if (LiveTVUtil.IsRecentChannel(SourceType.TV, serviceID))
                    {
                        FSLogger.ErrorC("Skip {0} - becase it is recent channel", serviceID);
                        continue;
                    }

                    // Services are taken in the order GetAllServiceData returns them until the cap
                    // is reached.
                    AddToChannelList(ref channelList, ParamDefChType.Default, data.GetMajor(),
                        data.GetMinor(), serviceID);
                }
            }
        }

        private int AddToChannelList(ref Dictionary<string, ParamDefChType> channelList, ParamDefChType chType,
            int major, int minor, string serviceID)
        {
            bool addChild = true;
            string key = null;

            // With a non-empty service ID the key is "0-0.<serviceID>", so the same service
            // offered by both helpers is added once and keeps the first type; with an empty ID the
            // key is "<major>-<minor>.", e.g. "7-1.".
            if (string.IsNullOrEmpty(serviceID))
            {
                key = string.Format("{0}-{1}.{2}", major, minor, serviceID);
            }
            else
            {
                key = "0-0" + "." + serviceID;
            }

            if (channelList.ContainsKey(key))
                addChild = false;

            if (addChild)
            {
                channelList.Add(key, chType);
                FSLogger.InfoC("    [Add Child]  {0}.{1}", FSLogger.GetEnumName(chType), key);
            }
            else
            {
                FSLogger.InfoC("    [Skip Child]  {0}.{1}", FSLogger.GetEnumName(chType), key);
            }

            // Returns the new count; the callers ignore it and re-check Count themselves.
            return channelList.Count;
        }
    }

}
