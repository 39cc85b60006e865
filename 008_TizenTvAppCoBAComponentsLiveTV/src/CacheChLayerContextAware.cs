/*
 * Builds the child tile list for a context-aware channel layer. It first takes the channels the
 * context-aware channel manager holds for the layer's source type and tags them most-watched or
 * recent, depending on which viewing disclaimer the user agreed to. If the default disclaimer is
 * agreed, it then adds default channels, from TV service for RF sources or from the provider's MSO
 * list. AddToChannelList keeps the entries unique in a dictionary keyed by channel identity. Each
 * entry then becomes a "s/livetv.default_ch" child component ID.
 */
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService;
using TVServiceTypes = Tizen.TV.Broadcast.TVService.Types;
using BRowService = Tizen.TV.Broadcast.TVService;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Component cache that works only for a CompChLayerContextAware parent; GetItems returns the
    /// child component IDs shown under that layer.
    /// </summary>
    public class CacheChLayerContextAware : ComponentCache
    {
        public CacheChLayerContextAware(CompChLayerContextAware component) : base(component)
        {

        }

        public override bool GetItems(out string[] items)
        {
            // The cache only knows how to read a context-aware layer's parameters, so any other
            // component yields null items and false.
            CompChLayerContextAware parent = m_component as CompChLayerContextAware;
            if (parent == null)
            {
                items = null;
                return false;
            }

            // Keyed by the channel key built in AddToChannelList; the value records which group
            // (recent, most watched or default) first added that channel.
            Dictionary<string, ParamDefChType> channelList = new Dictionary<string, ParamDefChType>();
            // Every channel from the context-aware list gets the same type, chosen once here from
            // the disclaimer state.
            ParamDefChType chType = ParamDefChType.Recent;
            //CheckChannelList
            if (Disclaimer.GetInstance().IsDisclaimerAgreeViewing())
            {
                chType = ParamDefChType.MostWatched;
            }
            else
            {
                chType = ParamDefChType.Recent;
            }
            // A null list skips straight to the default-channel step, so the layer can still show
            // default tiles.
            List<ContextAwareChannel> receList = ContextAwareChManager.GetInstance().GetContextAwareChannelList(parent.Param.SourceType);
            if (receList != null)
            {
                foreach (ContextAwareChannel item in receList)
                {
                    // For tuner sources a remembered service may no longer exist after a rescan,
                    // so entries TV service can't resolve are logged and skipped.
                    if (parent.Param.SourceType == SourceType.TUNER)
                    {
                        //rf channel must check serviceId is EXIST or not
                        BRowService.Types.ServiceData serviceData =
                        Singleton<TVServiceManager>.GetInstance().GetServiceData(item.ServiceID);

                        if (serviceData == null)
                        {
                            FSLogger.Error(string.Format("Skip {0} - {1} becase of NOT exist service ID", chType, item.ServiceID));
                            continue;
                        }
                    }

                    // Context-aware channels are added with no count limit, so the 13-entry cap
                    // below only limits how many default channels follow.
                    AddToChannelList(ref channelList, chType, item.ChMajor, item.ChMinor, item.ServiceID);
                }
            }

            if (Disclaimer.GetInstance().IsDisclaimerAgreeDefault())
            {
                if (parent.Param.Source == ParamSource.RF)
                {
                    FSLogger.Debug("Add default channel by TVService");

                    IList<TVServiceTypes.ServiceData> serviceList = TVServiceManager.GetInstance().GetAllServiceData();
                    foreach(var serviceData in serviceList)
                    {
                        // The cap is checked before each default channel, e.g. 10 context-aware
                        // entries leave room for 3 defaults. Duplicates that are skipped don't
                        // count, and if 13 or more entries already exist, no defaults are added.
                        if (channelList.Count >= 13)
                            break;

                        //DTV ONLY
                        if (serviceData.GetChannelType() != TVServiceTypes.ChannelType.TVPlusTuner)
                        {
                            // TVPlus tuner services are left out, and the service ID is passed, so
                            // a default channel that repeats a recent one by service ID is
                            // skipped.
                            AddToChannelList(ref channelList, ParamDefChType.Default, serviceData.GetMajor(), serviceData.GetMinor(), serviceData.GetServiceId().ToString());
                        }
                    }
                }
                else
                {

                    SourceType srcType;
                    SourceManager.GetInstance().GetProviderSourceType(out srcType);

                    FSLogger.Debug(string.Format("Check this source ({0}) is MSO Source ({1})", srcType, parent.Param.SourceType));

                    // MSO default channels are only added when the provider's source type equals
                    // this layer's source type; otherwise no defaults are added for non-RF
                    // sources.
                    if (srcType == parent.Param.SourceType)
                    {
                        FSLogger.Debug("Add default channel by SLive-Provider");
                        List<string> msoChannelList = SLiveManager.GetInstance().GetMsoChannelList(parent.Param.SourceType);
                        if (msoChannelList != null)
                        {
                            foreach (string item in msoChannelList)
                            {
                                if (channelList.Count >= 13)
                                    break;

                                int major, minor;
                                LiveTVUtil.DecodeChToMajorMinor(item, out major, out minor);
                                // Only channel numbers are known here, so a null service ID makes
                                // the key "major-minor.", e.g. "7-1.".
                                AddToChannelList(ref channelList, ParamDefChType.Default, major, minor, null);
                            }
                        }
                    }
                }
            }
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, ParamDefChType> ch in channelList)
            {
                //value is default. don't use the master Value
                string childInstId = string.Format("{0}.{1}.{2}", parent.InstanceID, ch.Value, ch.Key);
                list.Add(Tizen.TV.Service.CoBA.Core.Component.ComponentID("s/livetv.default_ch", childInstId));
                FSLogger.Debug("[CA Child] " + childInstId);
            }
            items = list.ToArray();

            FSLogger.Debug(string.Format("Children [{0}] [Count {1}]", m_component.InstanceID, items.Length));

            foreach (string child in items)
            {
                FSLogger.Debug("Child: " + child);
            }

            return true;
        }

        /// <summary>
        /// With a null or empty service ID the key is "major-minor." (major 5, minor 2 gives
        /// "5-2."). Otherwise it is "0-0." plus the service ID, which ignores the channel numbers.
        /// The first add of a key wins and later adds are skipped. The method returns the new entry
        /// count.
        /// </summary>
        private int AddToChannelList(ref Dictionary<string, ParamDefChType> channelList, ParamDefChType chType, int major, int minor, string serviceID)
        {
            bool needAdd = true;
            string key = null;
            if (string.IsNullOrEmpty(serviceID))
            {
                key = string.Format("{0}-{1}.{2}", major, minor, serviceID);
            }
            else
            {
                key = "0-0." + serviceID;
            }
            FSLogger.Debug("    [ID] " + key);

            if (channelList.ContainsKey(key))
            {
                needAdd = false;
            }

            if (needAdd)
            {
                channelList.Add(key, chType);
                FSLogger.Info(string.Format("    [Add Child]  {0}.{1}", chType, key));
            }
            else
            {
                FSLogger.Info(string.Format("    [Skip Child] {0}.{1}", chType, key));
            }

            return channelList.Count;
        }
    }
}
