/*
 * Keeps the home launcher's front tiles in line with the TV's state: the live TV (RF) tile, the
 * TVPlus tile, the TV key profile tiles and the cable box sources. The constructor subscribes the
 * singleton to service list, TV key, config, reset and service command notifications, and the
 * finalizer unsubscribes from them. Each callback either adds or removes a tile through the shared
 * AppListManager or updates the RemovedByUserCache and VirtualServiceCache. The removed-by-user
 * flag stops the RF tile from being added again automatically, and several user actions clear that
 * flag. On a launcher reset, MakeAddToHomeList builds the ordered list of front tile IDs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using SourceType = Tizen.TV.Service.CoBA.Core.Manager.SourceType;

namespace Com.Quavilor.TV.Home.Media
{
  /// <summary>
  /// Private constructor plus Singleton base, so the one instance comes from
  /// Singleton&lt;LauncherAddToHomeHandler&gt;.GetInstance().
  /// </summary>
  internal class LauncherAddToHomeHandler : Singleton<LauncherAddToHomeHandler>, IConfigBoolListener, IConfigIntListener,
                                            IServiceListChangedListener, IHandleService, ITVKeyStatusListener, IChangeApp, IReset
  {
    #region LiveTV ID check
    /// <summary>
    /// Component IDs under the "s/livetv" service; the RF and TVPlus IDs are compared with launcher
    /// component IDs and used as cache keys.
    /// </summary>
    public static readonly string LIVETV_TV_ID = Component.ComponentID("s/livetv", "RF");
    public static readonly string LIVETV_TVPLUS_ID = Component.ComponentID("s/livetv", "TVPLUS");
    /// <summary>
    /// TV key tiles use this prefix followed by a profile uuid, so the uuid is recovered by cutting
    /// off the prefix's length.
    /// </summary>
    public static readonly string LIVETV_TVKEY_ID_PREFIX = Component.ComponentID("s/livetv", "TVKEY/");
    #endregion
    #region Cache & DND
    /// <summary>
    /// Handle returned when the command is registered, kept so the finalizer can unregister exactly
    /// that registration.
    /// </summary>
    private object serviceCommand = null;
    private static readonly string SERVICE_CMD_REMOVED_BY_USER = "removed_by_user";
    /// <summary>
    /// Description text passed along with the command registration; it is not used in command
    /// matching.
    /// </summary>
    private static readonly string SERVICE_CMD_DOXYGEN = "key: ComponentID, value:[" + LIVETV_TV_ID + "]";
    #endregion

    /// <summary>
    /// Launcher list shared by every callback below; all tile checks, inserts and removals go
    /// through it.
    /// </summary>
    private AppListManager alm = null;

    private LauncherAddToHomeHandler()
    {
      HandlerManager.GetInstance().AddResetListener(this);
      TVServiceManager tvSvcMgr = Singleton<TVServiceManager>.GetInstance();
      tvSvcMgr.RegisterServiceListChangedHandler(this);

      alm = new AppListManager(this);

      Singleton<TVKeyManager>.GetInstance().RegisterEventHandler(this);
      FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.LIVETV_USAGE_STATE, this);

      FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.NUMBER_OF_VIRTUAL_SERVICE, this);
      // Compares the current virtual service count with the last cached count, so a change made
      // while this handler was not running still raises the TVPlus add or remove event.
      int cnt;
      if (FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NUMBER_OF_VIRTUAL_SERVICE, out cnt))
      {
        int lastcnt = Singleton<VirtualServiceCache>.GetInstance().GetLastCount();
        if (lastcnt != cnt)
        {
          FSEventManager.Send(OnVirtualServiceEvent, new FSEventManager.Object(this, cnt));
        }
      }

      // Registers the "removed_by_user" command, which OnCommand handles.
      serviceCommand =
          Singleton<ServiceManager>.GetInstance().RegisterCommand(SERVICE_CMD_REMOVED_BY_USER,
                                                                  SERVICE_CMD_DOXYGEN, this);
    }

    /// <summary>
    /// Finalizer undoes each registration made in the constructor; the command is unregistered only
    /// if registration returned a handle.
    /// </summary>
    ~LauncherAddToHomeHandler()
    {
      if (serviceCommand != null)
      {
        Singleton<ServiceManager>.GetInstance().UnregisterCommand(serviceCommand);
      }

      TVServiceManager tvSvcMgr = Singleton<TVServiceManager>.GetInstance();
      tvSvcMgr.UnregisterServiceListChangedHandler(this);

      Singleton<TVKeyManager>.GetInstance().UnregisterEventHandler(this);
      FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.LIVETV_USAGE_STATE, this);
      FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.NUMBER_OF_VIRTUAL_SERVICE, this);

      HandlerManager.GetInstance().RemoveResetListener(this);
    }

    //----
    #region IServiceListChangedListener
    public void OnServiceListChanged(ServiceListChangedEventArgs e)
    {
      FSLogger.InfoC("AddToHomeHandler - OnServiceListChangedEvent");

      // A positive RF channel count means the RF tile should exist; zero or fewer leads to
      // possible removal in the else branch.
      int count = e.LiveTVServiceCount;
      FSLogger.DebugC("LiveTV(RF) Channel Count is %d1", count);
      if (count > 0)
      {
        // Nothing to do if the tile is already on the launcher.
        if (alm.CheckComponent(LIVETV_TV_ID))
        {
          return;
        }

        // A user who removed the RF tile keeps it removed until the flag is cleared by OnAddApp,
        // the usage config or a reset.
        if (Singleton<RemovedByUserCache>.GetInstance().CheckRemovedByUser(LIVETV_TV_ID))
        {
          return;
        }

        FSLogger.DebugC("Add LiveTV (%s1)", s1: LIVETV_TV_ID);

        List<string> comps = alm.Components();
        if (comps == null)
        {
          return;
        }

        // FindIndex returns -1 when TVPlus or the provider (meta) source tile is absent; the
        // placement logic below depends on that -1.
        int indexTVPlus = comps.FindIndex((comp) => comp == LIVETV_TVPLUS_ID);
        int indexMeta = -1;

        // Find Source Index
        SourceType msoSource;
        SourceManager.GetInstance().GetProviderSourceType(out msoSource);
        FSLogger.DebugC("msoSource[%s1]", s1: FSLogger.GetEnumName(msoSource));

        string metaComp = null;
        // A provider source is looked up only when it is neither plain TV nor undefined; the match
        // is by substring of the enum name in the component ID.
        if (msoSource != SourceType.TV && msoSource != SourceType.Undefined)
        {
          indexMeta = comps.FindIndex((comp) => comp.Contains(msoSource.ToString()));
          metaComp = comps.Find((comp) => comp.Contains(msoSource.ToString()));
        }

        FSLogger.DebugC("indexTVPlus[%d1], indexMeta[%d2], metaComp[%s1]", indexTVPlus, indexMeta, s1: metaComp);

        // Find Previous ID
        int previousIndex = -1;

        // previousIndex is the slot just before whichever of TVPlus and meta comes first. With
        // both absent it is -2, so the check below is skipped.
        if (indexTVPlus < 0)
          previousIndex = indexMeta - 1;
        else if (indexMeta < 0)
          previousIndex = indexTVPlus - 1;
        else
          previousIndex = (indexTVPlus < indexMeta ? indexTVPlus : indexMeta) - 1;

        // Modify PreviousIndex for SS1
        if (previousIndex >= 0)
        {
          // The service id part of the preceding component ID is used as the preview key for its
          // content id.
          string previousID = comps[previousIndex];
          string service, serviceid;
          Component.SeperateComponentID(previousID, out service, out serviceid);

          PreviewManager pm = new PreviewManager();
          string contentId = "";
          pm.Get(serviceid, "contentId", ref contentId);
          if (contentId == "QUAVILOR_SERVICE1")
          {
            // When the tile just before that slot carries the QUAVILOR_SERVICE1 content id, both
            // indexes are shifted to count from after it. Example: previousIndex 2, indexTVPlus 3
            // becomes 0, so TVPlus is then treated as leading.
            indexTVPlus -= previousIndex + 1;
            indexMeta -= previousIndex + 1;
            FSLogger.DebugC("Modified :: ss1Index[%d1] indexTVPlus[%d2], indexMeta[%d3]", previousIndex, indexTVPlus, indexMeta);
          }
        }

        // Find previous
        string previousComp = null;
        // LiveTV goes after the leading TVPlus/meta block. Example: comps [TVPlus, Meta, X] gives
        // indexTVPlus 0 and indexMeta 1, so previous is the meta tile; [TVPlus, X] gives TVPlus;
        // when neither is at the head, previous stays null.
        if (indexTVPlus == 0)
        {
          if (indexMeta == 1)
          {
            previousComp = metaComp;
          }
          else
          {
            previousComp = LIVETV_TVPLUS_ID;
          }
        }
        else if (indexMeta == 0)
        {
          previousComp = metaComp;
        }

        FSLogger.DebugC("previous[%s1]", s1: previousComp);

        // Passes move as false; InsertCompToAppListManager skips the insert if the ID is already
        // present.
        InsertCompToAppListManager(previousComp, LIVETV_TV_ID, false);
      }
      else
      {
        int livetvChannelsOfLivetvTvMode = 0;
        Tizen.TV.Broadcast.TVService.Types.TvMode mode;
        // Reads the TV mode used for a source change to TV and counts its services before removing
        // the tile.
        if (Singleton<TVServiceManager>.GetInstance().GetTvModeForSourceChange(TVSourceType.TV, out mode))
        {
          livetvChannelsOfLivetvTvMode = Singleton<TVServiceManager>.GetInstance().GetServiceCount(mode.antennaMode, mode.serviceMode);
          FSLogger.Error(string.Format("livetvChannelsOfLivetvTvMode: {0}", livetvChannelsOfLivetvTvMode));
          if (livetvChannelsOfLivetvTvMode != 0)
          {
            /* TvMode for livetv still has service
             * So this source change is not intended source changed of livetv
             * Skip LiveTV uninstall
             */
            return;
          }
        }
        else
        {
          FSLogger.Error("Failed to get livetv TvMode");
        }
        // Also reached when the TV mode lookup fails, so the tile is removed in that case.
        RemoveCompFromAppListManager(LIVETV_TV_ID);
      }

    }
    #endregion // IServiceListChangedListener

    //----
    #region IReset
    public void OnReset(List<string> list)
    {
      // Receives the launcher's reset list and changes it in place, so the caller sees the added
      // IDs.
      FSLogger.InfoC("OnReset Called");
      foreach (string item in list)
      {
        FSLogger.DebugC("  [B] ID:[%s1]", s1: item);
      }

      // NOTE: Do not call the function in case of androidtv
      if (FSSystemProperty.IsAndroidTV)
      {
        return;
      }

      // NOTE: Insert LiveTV ID manually for Front Priority Position
      List<string> frontSourceList;
      MakeAddToHomeList(out frontSourceList);

      // Front tiles go before every ID the caller already had, keeping MakeAddToHomeList's
      // internal order.
      list.InsertRange(0, frontSourceList);

      foreach (string item in list)
      {
        FSLogger.DebugC("  [A] ID:[%s1]", s1: item);
      }
    }
    #endregion // IReset

    //----
    #region IChangeApp
    public void OnAddApp(string id)
    {
      // A null id is ignored; otherwise only the RF ID, compared without regard to case, clears
      // the removed-by-user flag.
      FSLogger.ErrorC("OnAddApp called!");
      if (id == null)
      {
        return;
      }

      FSLogger.ErrorC("id: %s1", s1: id);

      if (string.Compare(id, LIVETV_TV_ID, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0)
      {
        FSLogger.ErrorC("Set %s1 false", s1: LIVETV_TV_ID);

        Singleton<RemovedByUserCache>.GetInstance().UpdateCache(LIVETV_TV_ID, false);
      }
    }

    /// <summary>
    /// Removals and moves need no action here; user removal of RF is reported through OnCommand
    /// instead.
    /// </summary>
    public void OnRemoveApp(string id)
    {
    }

    public void OnMoveApp(string id)
    {
    }
    #endregion // IChangeApp

    //----
    #region IConfigBoolListener - LiveTV Usage Changed
    public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
    {
      FSLogger.InfoC("Config Changed : key[%s1] value[%s2]",
                        s1: FSLogger.GetEnumName(key), s2: changedValue ? "T" : "F");

      switch (key)
      {
        // Only a switch to ON clears the removed-by-user flag; turning usage off leaves the cache
        // unchanged.
        case FSConfigAdapter.BoolKey.LIVETV_USAGE_STATE:
          if (changedValue == true) /* ON */
            Singleton<RemovedByUserCache>.GetInstance().UpdateCache(LIVETV_TV_ID, false);
          break;

        default:
          break;
      }
    }
    #endregion // IConfigBoolListener  - LiveTV Usage Changed

    //----
    #region IConfigIntListener - Integer Configuration Changed
    public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
    {
      FSLogger.InfoC("Config Changed : key[%s1] value[%d1]", d1: changedValue, s1: FSLogger.GetEnumName(key));
      switch (key)
      {
        case FSConfigAdapter.IntKey.NUMBER_OF_VIRTUAL_SERVICE:
          // Sends the count through FSEventManager, and OnVirtualServiceEvent handles it; the
          // constructor uses the same path.
          FSEventManager.Send(OnVirtualServiceEvent, new FSEventManager.Object(this, changedValue));
          break;

        default:
          break;
      }
    }
    #endregion // IConfigIntListener - Integer Configuration Changed

    //----
    #region ITVKeyStatusListener
    public void OnTVKeyStatusChanged(bool isEnabled)
    {
      // Components() may return null, so the null-conditional leaves tvKeyComps null and the
      // method returns early.
      List<string> comps = alm.Components();
      List<string> tvKeyComps = comps?.Where(id => id.Contains(LIVETV_TVKEY_ID_PREFIX)).ToList<string>();
      if (tvKeyComps == null || tvKeyComps.Count == 0)
      {
        FSLogger.DebugC("There is no tvkey launcehr tile. Skip to check");
        return;
      }

      TVKeyManager.TVKeyCacheData tvkey_profiles;
      Singleton<TVKeyManager>.GetInstance().GetTVKeyProfiles(out tvkey_profiles);
      
      foreach (string id in tvKeyComps)
      {
        // Example: with prefix P, the ID P + "abc" gives uuid "abc".
        string uuid = id.Substring(LIVETV_TVKEY_ID_PREFIX.Length);
        TVKeyManager.TVKeyProfileInfo profileInfo;
        // A profile counts as installed only when the lookup succeeds and returns a non-null
        // object; otherwise the tile is removed if still present.
        if (Singleton<TVKeyManager>.GetInstance().GetTVKeyProfileData(uuid, out profileInfo) && (profileInfo) != null)
        {
          FSLogger.InfoC("%s1 is installed tvkey profile", s1: id);
        }
        else if (alm.CheckComponent(id))
        {
          // Case: User removed profile
          FSLogger.ErrorC("%s1 is deleted tvkey profile", s1: id);
          alm.RemoveComponent(id);
        }
      }
    }
    #endregion // ITVKeyStatusListener

    //----
    #region IHandleService
    public void OnCommand(string command, Dictionary<string, string> values,
                          ServiceManager.ReplyCallback callback)
    {
      // The command name is compared without regard to case; anything else is logged and ignored.
      if (string.Compare(command, SERVICE_CMD_REMOVED_BY_USER, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
      {
        FSLogger.ErrorC("Invalid Command:[%s1]", s1: command);
        return;
      }

      if (values == null || values.Count == 0)
      {
        FSLogger.ErrorC("Wrong KVP!!!");
        return;
      }

      foreach (KeyValuePair<string, string> kvp in values)
      {
        // Only entries whose value equals the RF ID, ignoring case, are acted on; keys are not
        // looked at.
        if (string.Compare(kvp.Value, LIVETV_TV_ID, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0)
        {
          List<Component> rfComps = new List<Component>();
          // If no RF component is on the launcher, the whole method returns, so later entries are
          // not looked at.
          alm.GetComponents(LIVETV_TV_ID, ref rfComps);
          if (rfComps == null || rfComps.Count == 0)
          {
            return;
          }

          foreach (Component rfComp in rfComps)
          {
            FSLogger.ErrorC("rfComp ID %s1", s1: rfComp.ID);

            // Marks RF as removed by the user so that OnServiceListChanged will not add it again.
            Singleton<RemovedByUserCache>.GetInstance().UpdateCache(LIVETV_TV_ID, true);
          }
        }
      }
    }
    #endregion // IHandleService

    //----
    #region FST
    private static bool IsAutoDetectionSupportSource(SourceType sourceType)
    {
      // Only sources that SourceManager treats as valid HDMI count as auto-detection sources.
      if (SourceManager.GetInstance().IsValidHdmiSource(sourceType))
        return true;

      return false;
    }

    /// <summary>
    /// Returns false only when the device lacks OOBE auto detection and the wizard state is
    /// "PNP_SETUP"; in every other case it returns true.
    /// </summary>
    private bool NeedToAddDetectedSources()
    {
      string wizardState;
      FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.OOBE_WIZARD_STATE, out wizardState);
      if (!FSSystemProperty.IsAutoDetectionOOBESupport)
      {
        if (wizardState == "PNP_SETUP")
        {
          FSLogger.InfoC("Auto Detection is not supported during OOBE. Do not add source tiles to launcher.");
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Keeps only configurable sources from SourceManager's current list and logs each kept one.
    /// </summary>
    private void GetCurrentSourceList(out Dictionary<string, SourceInfo> sourceList)
    {
      sourceList = new Dictionary<string, SourceInfo>();

      Dictionary<string, SourceInfo> tempSourceList;
      SourceManager.GetInstance().GetCurrentSourceInfoList(out tempSourceList);

      List<string> keys = tempSourceList.Keys.ToList();
      foreach (string key in keys)
      {
        if (IsConfigurableSource(tempSourceList[key].SourceType))
        {
          sourceList.Add(key, tempSourceList[key]);
          SourceManager.PrintSourceInfo(tempSourceList[key]);
        }
      }

      // An empty result is turned into null, which callers must handle.
      if (sourceList.Count() == 0)
        sourceList = null;
    }

    /// <summary>
    /// True for HDMI auto-detection sources and for the listed source types; any other type is left
    /// out of the front list.
    /// </summary>
    private static bool IsConfigurableSource(SourceType sourceType)
    {
      if (IsAutoDetectionSupportSource(sourceType) ||
          sourceType == SourceType.X3d ||
          sourceType == SourceType.Pc ||
          sourceType == SourceType.Dtv ||
          sourceType == SourceType.Cofdm ||
          sourceType == SourceType.Digitalmedia ||
          sourceType == SourceType.Camcorder ||
          sourceType == SourceType.Screenshare ||
          sourceType == SourceType.App)
        return true;

      return false;
    }

    // Function that makes additional source add to home list
    private void MakeAddToHomeList(out List<string> frontSourceList)
    {
      // CheckTime wraps the body in a using block, so its disposal runs even if the body throws.
      using (new CheckTime("MakeAddToHomeList"))
      {
        frontSourceList = new List<string>();

        try
        {
          Dictionary<string, SourceInfo> sourceList = new Dictionary<string, SourceInfo>();
          bool needToAddDetectedSources = NeedToAddDetectedSources();
          GetCurrentSourceList(out sourceList);

          // Auto-detection sources not set up by AutoDetection are kept only when
          // needToAddDetectedSources is true; every other source is kept. The ?. handles the null
          // list from GetCurrentSourceList.
          sourceList = sourceList?.Where(kvp =>
              {
                if (IsAutoDetectionSupportSource(kvp.Value.SourceType) && kvp.Value.SettingMethod != SourceSettingMethod.AutoDetection)
                {
                  FSLogger.DebugC("... Check %s1. (needToAddDetectedSources: %s2)", s1: FSLogger.GetEnumName(kvp.Value.SourceType),
                      s2: needToAddDetectedSources ? "T" : "F");
                  return needToAddDetectedSources;
                }
                return true;
              }).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

          SourceType mso;
          SourceManager.GetInstance().GetProviderSourceType(out mso);

          // A cable box for the provider source goes to the head; other cable boxes are appended.
          if (sourceList != null)
          {
            foreach (KeyValuePair<string, SourceInfo> entry in sourceList)
            {
              if (SourceManager.GetInstance().IsLiveTVCableBox(entry.Value))
              {
                string sourceID = SourceManager.GetInstance().GenerateSourceID(entry.Value);
                // Add source Cable Box Source to Add To Home list
                if (mso == entry.Value.SourceType) // Cable Box on Meta Stb
                {
                  FSLogger.InfoC("Add [%s1] at the head. (MetaSTB)", s1: sourceID);
                  frontSourceList.Insert(0, Component.ComponentID("s/livetv", sourceID));
                }
                else
                {
                  FSLogger.InfoC("Add [%s1] at the front", s1: sourceID);
                  frontSourceList.Add(Component.ComponentID("s/livetv", sourceID));
                }
              }
            }
          }
          // Add livetv
          if (FSSystemProperty.NumberOfTuner != 0)
          {
            // The RF tile is added only with a tuner and at least one RF channel, at the head when
            // the provider source is TV.
            if (Singleton<TVServiceManager>.GetInstance().GetRFChannelCount() != 0)
            {
              if (mso == SourceType.TV) // Meta RF
              {
                FSLogger.InfoC("Add RF at the head (Meta RF)");
                frontSourceList.Insert(0, LIVETV_TV_ID);
              }
              else
              {
                frontSourceList.Add(LIVETV_TV_ID);
              }
            }
          }

          //push tvkey app to list
          TVKeyManager.TVKeyCacheData tvkeyCache;
          // Each profile ID is inserted at index 0, so TV key tiles come before the cable box and
          // RF entries added above.
          if (Singleton<TVKeyManager>.GetInstance().GetTVKeyProfiles(out tvkeyCache) && (tvkeyCache) != null)
          {
            tvkeyCache.profiles.Reverse();
            foreach (var item in tvkeyCache.profiles)
            {
              frontSourceList.Insert(0, Component.ComponentID("s/livetv", "TVKEY/" + item.uuid));
            }
          }

          // Add TVPlus
          int virtualSvcCnt;
          // TVPlus is inserted last at index 0, so it always heads the list. Example: provider TV,
          // a non-provider cable box C, RF channels, profile P and a nonzero count give [TVPlus,
          // P, RF, C].
          FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NUMBER_OF_VIRTUAL_SERVICE, out virtualSvcCnt);
          if (virtualSvcCnt != 0)
          {
            FSLogger.InfoC("Add TVPlus at the head");
            frontSourceList.Insert(0, LIVETV_TVPLUS_ID);
          }

          // On an exception, the catch only logs, and the caller gets whatever entries were added
          // before it.
          foreach (string id in frontSourceList)
          {
            FSLogger.InfoC("  2Front ID:[%s1]", s1: id);
          }
        }
        catch (Exception ex)
        {
          FSLogger.ErrorC("Exception: %s1", s1: ex.Message);
        }
      }
    }

    /// <summary>
    /// Runs when FSEventManager delivers an event from the constructor or from the int config
    /// listener.
    /// </summary>
    private void OnVirtualServiceEvent(FSEventManager.Object context)
    {
      // Reads the count from the first element of the event's parameter array.
      int cnt = (int)((object[])context.param)[0];
      int lastcnt = Singleton<VirtualServiceCache>.GetInstance().GetLastCount();
      FSLogger.InfoC("OnVirtualServiceEvent for MAIN Thread [NumOfVirtualService:%d1, previouseCountFromCache:%d2]",
          cnt, lastcnt);

      // Acts only when the count moves to or from zero. Example: cached 0 and new 5 adds TVPlus;
      // cached 5 and new 7 changes nothing; cached 5 and new 0 removes it.
      if (cnt == 0)
      {
        if (lastcnt != 0)
        {
          FSLogger.DebugC("Virtual Service Count is 0 ===> remove TVPlus!");
          RemoveCompFromAppListManager(LIVETV_TVPLUS_ID);
        }
      }
      else
      {
        if (lastcnt == 0)
        {
          if (alm.CheckComponent(LIVETV_TVPLUS_ID) == false)
          {
            FSLogger.DebugC("Virtual Service Count is %d1 ===> Add TVPlus (%s1)", cnt, s1: LIVETV_TVPLUS_ID);
            InsertCompToAppListManager(null, LIVETV_TVPLUS_ID, false);
          }
        }
      }

      // The cache is updated on every event, so the next event is compared with this count.
      Singleton<VirtualServiceCache>.GetInstance().UpdateCache(cnt);
    }

    /// <summary>
    /// Adds id after previous only when it is not already on the launcher; a null result from
    /// InsertComponent is logged as a failure and not retried.
    /// </summary>
    private void InsertCompToAppListManager(string previous, string id, bool move = true, object userdata = null)
    {
      FSLogger.DebugC("InsertCompToAppListManager %s1", s1: id);

      int limit = alm.VisibleChildCount(AppListManager.Type.App);
      if (alm.CheckComponent(id) == false)
      {
        if (alm.InsertComponent(previous, id, move, userdata) == null)
        {
          FSLogger.ErrorC("Cannot add %s1 to Lacunter", s1: id);
        }
      }
    }

    /// <summary>
    /// Removes only when the component is present, so calling it for a missing ID does nothing.
    /// </summary>
    private void RemoveCompFromAppListManager(string id)
    {
      FSLogger.DebugC("RemoveCompFromAppListManager %s1", s1: id);

      if (alm.CheckComponent(id) == true)
      {
        alm.RemoveComponent(id);
      }
    }
    #endregion FST
  }
}
