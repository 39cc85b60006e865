/*
 * Creates and wires up the media launcher manager, and keeps its tile list in line with outside
 * changes. Initialize runs Init on a parallel thread. Init registers for vconf changes, loads the
 * list unless this is an OS upgrade, clears it on reset, and asks the
 * "no_delete_on_smarthub_reset" service to keep both cache files. It then restores previews and
 * subscribes to config, disclaimer and source-list events. Insert keeps new tiles behind the
 * leading service tiles. The vconf and EOS callbacks parse another launcher's JSON list, either to
 * drop duplicates or to add tiles. Source-list events remap or remove source tiles.
 */
namespace Com.Quavilor.TV.Home.Media
{
  using System.Collections.Generic;
  using System;
  using Tizen.TV.Service.CoBA.BPI.Library;
  using Tizen.TV.Service.CoBA.Common;
  using Tizen.TV.Service.CoBA.Core;
  using Tizen.TV.Service.CoBA.Core.Manager;
  using Tizen.TV.Service.CoBA.Core.Util;
  using Tizen.TV.System;

  using Newtonsoft.Json.Linq;
  using System.Linq;
  public partial class MediaLauncherManager : LauncherManagerBase, IConfigStrListener, IDisclaimerChangedListener, IServiceReady, LauncherVconfManager.ILauncherVconfChanged, ITimer
  {
    /// <summary>
    /// The service is handed this name with the suffixes ".1" and ".2", one per dictionary entry.
    /// </summary>
    public static readonly string MEDIA_CACHE = ".appLayerCache";

    public MediaLauncherManager(string launcherLayerID, string categoryID, string cachePath = null) : base(launcherLayerID, categoryID, cachePath)
    {
    }

    /// <summary>
    /// Undoes the service-ready and source-list registrations made in Init; the service handle is
    /// set only when Init had to wait for the service.
    /// </summary>
    ~MediaLauncherManager()
    {
      if(registerServiceReady != null)
      {
        Singleton<ServiceManager>.GetInstance().UnregisterServiceReady("no_delete_on_smarthub_reset", registerServiceReady);
      }
      SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
      delegateSourceListChangedEvent = null;
    }

    /// <summary>
    /// Returns at once. Init and the vconf update run on a parallel thread, so the listeners Init
    /// registers may not be active yet when this returns.
    /// </summary>
    public override void Initialize()
    {
      FSParallelThread.Task(
        delegate(object o)
        {
          Init();
          Singleton<LauncherVconfManager>.GetInstance().UpdateLauncherVconf();
          return null;
        }
        , null);
    }

    private object registerServiceReady = null;

    private void Init()
    {
      Singleton<LauncherVconfManager>.GetInstance().RegisterListener(this);

      bool isOSUpgrade = Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade();

      // On an OS upgrade both the load and the reset clear are skipped, and the cached list is
      // used as it is.
      if(!isOSUpgrade)
      {
        LoadSmartHub();
      }

      // LoadSmartHub has already run by this point, so on a reset start the clear acts on the list
      // it just set.
      if(Singleton<ResetManager>.GetInstance().IsSmartHubReset() && !isOSUpgrade)
      {
        // ResetManager detected on smarthub reset, empty app layer of cache.
        ClearLauncherList();
      }

      // If the service is ready it is called now. Otherwise the handle is kept, and OnServiceReady
      // makes the same call later.
      if(Singleton<ServiceManager>.GetInstance().IsServiceReady("no_delete_on_smarthub_reset"))
      {
        Singleton<ServiceManager>.GetInstance().InvokeService("no_delete_on_smarthub_reset",
        new Dictionary<string, string> { { "0", MEDIA_CACHE + ".1" }, { "1", MEDIA_CACHE + ".2" } }
        );
      }
      else
      {
        registerServiceReady = Singleton<ServiceManager>.GetInstance().RegisterServiceReady("no_delete_on_smarthub_reset", this);
      }

      RestorePreviewDB();

      // Only MAKE_YOUR_SMARTHUB is watched here; ACCESS_TOKEN is watched only when
      // OnDisclaimerChanged registers it.
      FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.MAKE_YOUR_SMARTHUB, this);
      Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);

      delegateSourceListChangedEvent = OnSourceListChangedEvent;
      SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent);
    }

    /// <summary>
    /// Inserts a tile after previous, or at the front when previous is empty. It is never placed
    /// ahead of the leading run of Quavilor service tiles.
    /// </summary>
    public override void Insert(string previous, string id)
    {
      // Returns silently when CheckMax reports the limit for this ID; an ID already in the list
      // throws instead.
      if(LauncherCommon.CheckMax(id))
        return;

      FSLogger.DebugC("InsertComponent : %s / %s", previous, id);
      List<string> currentList = GetCurrentList();

      if(currentList.Contains(id))
      {
        throw new Exception("ID(" + id + ") is already existed in AppList");
      }

      // Insert over QUAVILOR_SERVICE
      // In the case that previous tile is quavilor service

      int previousIndex = 0;
      // The target index is just after previous; a previous that is not in the list throws.
      if(!string.IsNullOrEmpty(previous))
      {
        previousIndex = GetCurrentList().FindIndex(p => p == previous);
        if(previousIndex == -1)
          throw new Exception("previousIndex should not -1");

        previousIndex++;
      }

      //Find out the next webapp next to any quavilor service tile.
      int lastQuavilorService1Index = 0;
      PreviewManager previewMgr = new PreviewManager();
      // Counts the leading run of service tiles, taking contentId from the preview first and from
      // the downloadable-app info second. The count stops at the first tile that is not a service
      // tile.
      foreach(string key in currentList)
      {
        string contentId = ""; ;
        string tag;
        string instanceId;
        Component.SeperateComponentID(key, out tag, out instanceId);
        previewMgr.Get(instanceId, "contentId", ref contentId);
        FSLogger.DebugC("ID:%s / instanceID:%s / contentId:%s", key, instanceId, contentId);
        if(string.IsNullOrEmpty(contentId))
        {
          Tizen.TV.DownloadableApplications.DownloadableApp app = FSWebApp.GetAppInfoByStoreIdOrAppId(instanceId);
          if(app != null)
          {
            contentId = app.ContentID;
          }
          else
          {
            FSLogger.ErrorC("downloadableApp info is null. %s", instanceId);
          }

        }

        if(contentId == "QUAVILOR_SERVICE1")
        {
          lastQuavilorService1Index++;
        }
        else
        {
          break; // from there
        }
      }
      FSLogger.DebugC("previousIndex:%d, lastQuavilorService1Index:%d", previousIndex, lastQuavilorService1Index);

      // Example with list [S1, S2, A]: previous "" gives 0, raised to 2; previous S1 gives 1,
      // raised to 2; previous A gives 3, which stays.
      if(lastQuavilorService1Index > previousIndex)
      {
        previousIndex = lastQuavilorService1Index;
      }

      Insert(previousIndex, id);

      Notify(Tizen.TV.Service.CoBA.Core.ChangeType.INSERTED, id);
    }

    /// <summary>
    /// Acts only when the default disclaimer is agreed and an earlier load stored "NotAgree". With
    /// a token it reloads now; without one it waits for OnChange to see a non-empty token.
    /// </summary>
    public void OnDisclaimerChanged(object arg)
    {
      bool isDefaultAgree = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
      if(!isDefaultAgree)
        return;

      using(new CheckTime("DefaultDisclaimerAgree: " + isDefaultAgree))
      {
        string strWebcanShow;
        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MAKE_YOUR_SMARTHUB, out strWebcanShow);
        if(strWebcanShow == "NotAgree")
        {
          string strAccessToken;
          FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ACCESS_TOKEN, out strAccessToken);
          if(!string.IsNullOrEmpty(strAccessToken))
          {
            ReloadSmartHub(true);
          }
          else
          {
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.ACCESS_TOKEN, this);
          }
        }
      }
    }

    /// <summary>
    /// The deferred half of Init's service call, with the same two cache names.
    /// </summary>
    public void OnServiceReady(string command)
    {
      FSLogger.DebugC("%s", command);
      if(command == "no_delete_on_smarthub_reset")
      {
        Singleton<ServiceManager>.GetInstance().InvokeService("no_delete_on_smarthub_reset",
        new Dictionary<string, string> { { "0", MEDIA_CACHE + ".1" }, { "1", MEDIA_CACHE + ".2" } }
        );
      }
    }

    /// <summary>
    /// With force true, LoadSmartHub goes ahead whatever value MAKE_YOUR_SMARTHUB holds.
    /// </summary>
    internal void ReloadSmartHub(bool force = false)
    {
      LoadSmartHub(force);
    }

    /// <summary>
    /// Ignores the list key and empty values. It parses the other launcher's JSON without adding
    /// tiles, removes each ID through RemoveDuplicate, and sends MOVED only if at least one was
    /// removed. Errors are logged, not thrown.
    /// </summary>
    public void OnLauncherVconfChanged(string key, string value)
    {
      if(key == "db/eden/launcher/list")
      {
        // Nothing to do
        return;
      }
      FSLogger.DebugC("%s : %s", key, value);

      if(string.IsNullOrEmpty(value))
        return;

      try
      {
        List<string> otherLauncherList = GetOtherLauncherList(value);

        List<string> cacheLauncherList = GetCurrentList();

        int isUpdated = 0;

        foreach(string item in otherLauncherList)
        {
          FSLogger.ErrorC("otherLauncherList %s", item);
          if(RemoveDuplicate(item))
            isUpdated++;
        }

        if(isUpdated > 0)
          Notify(Tizen.TV.Service.CoBA.Core.ChangeType.MOVED);
      }
      catch(Exception e)
      {
        FSLogger.Exception(e);
      }
    }

    /// <summary>
    /// Parses with add set to true, so only the apps AddToHome accepts, and the source tiles, come
    /// back. Each one is handed to AddFromOtherLauncher.
    /// </summary>
    public void OnEosCategory(string category, string value)
    {
      FSLogger.DebugC("%s : %s", category, value);
      if(string.IsNullOrEmpty(value))
        return;

      try
      {
        List<string> otherLauncherList = GetOtherLauncherList(value, true);

        List<string> cacheLauncherList = GetCurrentList();

        foreach(string item in otherLauncherList)
        {
          FSLogger.ErrorC("otherLauncherList %s", item);
          AddFromOtherLauncher(item);
        }
      }
      catch(Exception e)
      {
        FSLogger.Exception(e);
      }
    }

    /// <summary>
    /// Expects {"app_layer":{"list":[{"id":..,"t":..,"src":..}]}}. With t = "app",
    /// {"id":"X","t":"app"} becomes ComponentID("d/webapp","X"). With t = "src", the numeric src is
    /// cast to SourceType and its class ID forms the tile. Entries missing id or t, or with another
    /// t, are skipped. A parse error is logged and the tiles gathered so far are returned.
    /// </summary>
    private List<string> GetOtherLauncherList(string value, bool add = false)
    {
      List<string> otherLauncherlist = new List<string>();
      try
      {
        JObject json_object;
        json_object = JObject.Parse(value);
        if((json_object["app_layer"] != null)
           && (json_object["app_layer"]["list"] != null))
        {
          JArray json_app_layer;
          json_app_layer = JArray.Parse(json_object["app_layer"]["list"].ToString());
          foreach(JToken j_array in json_app_layer)
          {
            if((j_array["id"] != null) && (j_array["t"] != null))
            {
              FSLogger.DebugC("%s %s", j_array["id"].ToString(), j_array["t"].ToString());
              string id = j_array["id"].ToString();
              switch(j_array["t"].ToString())
              {
                case "app":
                  {
                    string title, focused, unfocused, type;
                    if(add)
                    {
                      if(FSWebApp.AddToHome(id, out title, out focused, out unfocused, out type))
                      {
                        PreviewManager previewMgr = new PreviewManager();
                        previewMgr.Set(id, "focused_icon", focused);
                        previewMgr.Set(id, "unfocused_icon", unfocused);
                        previewMgr.Set(id, "title", title);
                        previewMgr.Set(id, "stored_id", id);
                        previewMgr.Set(id, "type", "WebAppLauncher");
                        previewMgr.Set(id, "default_focus", "true", true);
                        otherLauncherlist.Add(Component.ComponentID("d/webapp", id));
                      }
                    }
                    else
                    {
                      otherLauncherlist.Add(Component.ComponentID("d/webapp", id));
                    }
                    break;
                  }
                case "src":
                  {
                    if(j_array["src"] == null)
                    {
                      // continue inside the switch moves on to the next array entry.
                      continue;
                    }
                    if(string.IsNullOrEmpty(j_array["src"].ToString()))
                    {
                      FSLogger.ErrorC("src is empty : %s", value);
                      continue;
                    }
                    // A src that is not an integer throws; the catch below ends the loop and keeps
                    // the entries already gathered.
                    Tizen.TV.Service.CoBA.Core.Manager.SourceType src = (Tizen.TV.Service.CoBA.Core.Manager.SourceType)(Int32.Parse(j_array["src"].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
                    FSLogger.DebugC("%s : %s", FSLogger.GetEnumName(src), j_array["src"].ToString());
                    otherLauncherlist.Add(Component.ComponentID(SourceIDConverter.SourceClassID(src), id));
                    break;
                  }
                default:
                  continue;
              }
            }
          }
        }
      }
      catch(Exception e)
      {
        FSLogger.Exception(e);
      }
      foreach(var item in otherLauncherlist)
      {
        FSLogger.DebugC("%s", item);
      }
      return otherLauncherlist;
    }

    #region Corret Launcher List
    /// <summary>
    /// The delegate is stored so that the same instance can be unregistered in the finalizer.
    /// </summary>
    private Tizen.TV.Service.CoBA.Core.Manager.SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;

    private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
    {
      FSLogger.InfoC("MediaLauncherManager - SourceListChanged");
      if(UpdateSourceItems(e))
      {
        /* update source items */
        FSLogger.InfoC("Updated Source Items");
        Notify(Tizen.TV.Service.CoBA.Core.ChangeType.MOVED);
      }
    }
    /// <summary>
    /// Both steps always run because |= does not short-circuit: the MBR remaps first, then the
    /// removal of disconnected sources. The list is written back with SetAppList only if either
    /// step changed it.
    /// </summary>
    private bool UpdateSourceItems(SourceListChangedEventArgs args)
    {
      FSLogger.InfoC("MediaLauncherManager - SourceListChanged");
      if(args == null)
      {
        FSLogger.InfoC("SourceListChangedEventArgs is null");
        return false;
      }

      List<string> cacheLauncherList = GetCurrentList();

      foreach(string item in cacheLauncherList)
      {
        FSLogger.DebugC("    [ORG launcher tile] %s", item);
      }

      PrintSourceListChangedEventArgs(args);

      bool isUpdated = false;
      isUpdated |= ProcessMbrChangedList(args, ref cacheLauncherList);
      isUpdated |= RemoveNonExistItems(args, ref cacheLauncherList);

      if(isUpdated)
      {
        foreach(string item in cacheLauncherList)
        {
          FSLogger.InfoC("    [UPDATED launcher tile] %s", item);
        }

        SetAppList(cacheLauncherList.ToArray());
      }
      else
      {
        FSLogger.InfoC("    [NOT UPDATED]");
      }

      return isUpdated;
    }

    private void PrintSourceListChangedEventArgs(SourceListChangedEventArgs args)
    {
      FSLogger.DebugC("PrintSourceListChangedEventArgs");
      try
      {
        FSLogger.DebugC("  AddedList : %d", args.addedList.Count);
        foreach(string id in args.addedList)
        {
          FSLogger.DebugC("    SourceID : %s", id);
        }
        FSLogger.DebugC("  RemovedList : %d", args.removedList.Count);
        foreach(string id in args.removedList)
        {
          FSLogger.DebugC("    SourceID : %s", id);
        }
        FSLogger.DebugC("  ModifiedList : %d", args.modifiedList.Count);
        foreach(string id in args.modifiedList)
        {
          FSLogger.DebugC("    SourceID : %s", id);
        }

        FSLogger.DebugC("  MbrChangedList : %d", args.mbrChangedList.Count);
        foreach(KeyValuePair<string, string> pair in args.mbrChangedList)
        {
          FSLogger.DebugC("    SourceID : %s -> %s", pair.Key, pair.Value);
        }
      }
      catch(Exception e)
      {
        FSLogger.DebugC("Exception: %s", e.Message);
      }
    }

    /// <summary>
    /// mbrChangedList maps an old source ID to a new one. The first tile whose ID contains the old
    /// key is taken, and the new source's info must exist. A livetv tile whose new source has an
    /// MBR activity and is not a live TV input is replaced. A source.layer tile is rewritten in
    /// place and a RESETED notice carries the old and new IDs. Other tiles stay as they are.
    /// </summary>
    private bool ProcessMbrChangedList(SourceListChangedEventArgs args, ref List<string> cacheLauncherList)
    {
      bool isUpdated = false;
      foreach(KeyValuePair<string, string> candidate in args.mbrChangedList)
      {
        int ItemIndex = cacheLauncherList.FindIndex(item => item.Contains(candidate.Key));

        if(ItemIndex < 0) // doesn't exit in cache launcher list
        {
          FSLogger.InfoC("mbr changed item is not exitst : %s", candidate.Key);
          continue;
        }

        string orgId = cacheLauncherList[ItemIndex];

        SourceInfo sourceInfo;
        if(args.sourceInfoList.TryGetValue(candidate.Value, out sourceInfo) && sourceInfo != null)
        {
          string sourceTileLauncherId = Component.ComponentID(SourceIDConverter.SourceClassID(sourceInfo.SourceType), candidate.Value);
          if(sourceInfo.MbrActivityIndex != MbrActivityIndex.NONE
             && sourceInfo.SourceCategory != SourceCategory.LIVETV_INPUT
             && orgId.Contains("s/livetv"))
          {
            // Move last tile of livetv collection UI to the channel id tile. (Well-known bug)
            FSLogger.InfoC("Changed from STB(LiveTV: %s) to Other(Source: %s)", orgId, sourceTileLauncherId);
            int ItemIndexForDelete = ItemIndex - 1;
            // Trace with [A, L, B] and ItemIndex 1: the insert gives [A, N, L, B], and removing
            // the first L gives [A, N, B].
            cacheLauncherList.Insert(ItemIndex, sourceTileLauncherId);
            cacheLauncherList.Remove(orgId);

            isUpdated = true;
          }
          else if(orgId.Contains("s/source.layer"))
          {
            isUpdated = true;
            cacheLauncherList[ItemIndex] = sourceTileLauncherId;
            FSLogger.InfoC("Mbr changed %s -> %s", orgId, sourceTileLauncherId);

            // Move tile for map file to the correct instanceId
            Notify(Tizen.TV.Service.CoBA.Core.ChangeType.RESETED, orgId, false, sourceTileLauncherId);
          }
        }
      }

      return isUpdated;
    }

    /// <summary>
    /// Marks tiles whose type contains s/livetv or s/source.layer, whose instance prefix before "/"
    /// parses as a SourceType name, and whose full instanceId is missing from the current source
    /// list. For instance "P/q", only "P" is parsed, but "P/q" is the value looked up. The marked
    /// tiles are then removed from the list.
    /// </summary>
    private bool RemoveNonExistItems(SourceListChangedEventArgs args, ref List<string> cacheLauncherList)
    {
      bool isUpdated = false;
      /* find non-existed items in currentSourceList */
      List<string> currentSourceList;
      SourceManager.GetInstance().GetCurrentList(out currentSourceList);

      List<string> itemsToBeRemoved = cacheLauncherList.FindAll(id =>
     {
       string type;
       string instanceId;
       Component.SeperateComponentID(id, out type, out instanceId);
       if(string.IsNullOrEmpty(instanceId) || (!type.Contains("s/livetv") && !type.Contains("s/source.layer")))
       {
         // id is not source component
         return false;
       }
       string sourceId = instanceId.Contains("/") ? instanceId.Substring(0, instanceId.IndexOf("/")) : instanceId;
       try
       {
         SourceType sourceType = (SourceType)Enum.Parse(typeof(SourceType), sourceId);
       }
       catch(ArgumentException e)
       {
         FSLogger.DebugC(e.Message);
         FSLogger.DebugC("   [not source component] id: %s", id);
         return false;
       }

       if(currentSourceList.Contains(instanceId))
       {
         // source is not disconnected
         FSLogger.DebugC("   [connected source] id: %s", id);
         return false;
       }

       return true; // include id to itemsToBeRemoved
     });

      if(itemsToBeRemoved != null)
      {
        foreach(string item in itemsToBeRemoved)
        {
          FSLogger.InfoC("[Remove item]: %s", item);
          isUpdated = true;
          cacheLauncherList.Remove(item);
        }
      }

      return isUpdated;
    }
    #endregion // Corret Launcher List
  }
}
