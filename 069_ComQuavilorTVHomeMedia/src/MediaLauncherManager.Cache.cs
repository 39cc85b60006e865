/*
 * Builds the media app layer's tile list from a JSON result of first-time setup and keeps its
 * preview data filled in. LoadSmartHub reads the result file, or the raw data file if that comes
 * back empty. It splits the entries into service-group tiles (contentId QUAVILOR_SERVICE1) and
 * other web apps, and writes preview metadata for them. It then sets the list with the service
 * tiles first. If there is no data, or parsing fails, a one-second timer polls for an access token
 * and then asks MakeNextHome to produce the data; success writes "done" to MAKE_YOUR_SMARTHUB,
 * which OnChange turns into a forced reload. Icons that fail validation are downloaded, and
 * IconResult writes them into the preview once two downloads have succeeded.
 */
namespace Com.Quavilor.TV.Home.Media
{
  using System;
  using Tizen.TV.Service.CoBA.BPI;
  using Tizen.TV.Service.CoBA.BPI.Library;
  using Tizen.TV.Service.CoBA.Common;
  using Tizen.TV.Service.CoBA.Core;
  using Tizen.TV.Service.CoBA.Core.Manager;
  using Tizen.TV.Service.CoBA.Core.Util;
  using System.Collections.Generic;
  using System.IO;
  using Newtonsoft.Json;
  public partial class MediaLauncherManager : LauncherManagerBase, IConfigStrListener, IDisclaimerChangedListener, IServiceReady, LauncherVconfManager.ILauncherVconfChanged, ITimer
  {
    private static readonly string MYSH_RESULT_FILE = "/home/owner/share/voltapps/firstscreen_data/FromSmarthubToFS.txt";
    private static readonly string MYSH_RAW_DATA_FILE = "/home/owner/share/voltapps/firstscreen_data/makeYourSmartDataAssist.txt";

    /// <summary>
    /// Config listener. A value of "done" on MAKE_YOUR_SMARTHUB forces a reload. A non-empty
    /// ACCESS_TOKEN also forces a reload. Any other key throws, so only these two keys may be
    /// registered with this listener.
    /// </summary>
    public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
    {
      switch(key)
      {
        case FSConfigAdapter.StrKey.MAKE_YOUR_SMARTHUB:
          if(changedValue == "done")
          {
            ReloadSmartHub(true);
          }
          break;
        case FSConfigAdapter.StrKey.ACCESS_TOKEN:
          if(!string.IsNullOrEmpty(changedValue))
          {
            // The token listener is removed before reloading, so one registration (made in
            // OnDisclaimerChanged) causes at most one reload from a token change.
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.ACCESS_TOKEN, this);

            ReloadSmartHub(true);
          }
          break;
        default:
          throw new Exception(string.Format("Unknown key:{0}", key));
      }
    }

    /// <summary>
    /// Strips every tile whose component type is "d/webapp", plus the s/livetv@TVPLUS tile, and
    /// keeps all the others in order. The reset flag is deleted first, then listeners get a DELETED
    /// notification.
    /// </summary>
    public override void ClearLauncherList()
    {
      Singleton<ResetManager>.GetInstance().DeleteSHResetFlag();

      FSLogger.DebugC("%s", "Delete all webapps");
      List<string> currentList = new List<string>(GetCurrentList());
      List<string> clearedList = new List<string>();
      foreach(string key in currentList)
      {
        string compType;
        string instanceId;
        Component.SeperateComponentID(key, out compType, out instanceId);
        if(compType != "d/webapp" && key != "s/livetv@TVPLUS")
        {
          clearedList.Add(key);
        }
        // Only the browser tile's saved LAST_URL is cleared here; whether the tile itself stays
        // depends on its component type above.
        if(key == "org.tizen.browser")
        {
          FSLogger.DebugC("%s", "Change for empty value");
          FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.LAST_URL, "");
        }
      }
      SetAppList(clearedList.ToArray());

      Notify(Tizen.TV.Service.CoBA.Core.ChangeType.DELETED);
    }

    /// <summary>
    /// Created on first use and reused afterwards; retry counts the ticks that found no access
    /// token.
    /// </summary>
    private Tizen.TV.Service.CoBA.BPI.Library.CSTimer timer = null;
    private int retry = 0;

    /// <summary>
    /// Resets the retry count and restarts the 1000 ms timer. Stop comes before Start, so calling
    /// this while the timer runs restarts it rather than starting a second one.
    /// </summary>
    private void StartMYSHTimer()
    {
      retry = 0;
      if(timer == null)
      {
        timer = BPIFactory.GetInstance().GetLibrary().GetTimer(1000);
        timer.SetHandler(this);
      }
      timer.Stop(true);
      timer.Start();
    }

    /// <summary>
    /// The return value tells the timer whether to keep ticking: true while waiting for the token,
    /// false once it exists or the retries run out. Trace: retry goes 0→1→2→3→4 over four empty
    /// ticks, and the fifth empty tick sees 4 &gt; 3 and stops, so five ticks in all.
    /// </summary>
    public bool OnTimer()
    {
      FSLogger.DebugC("%d", retry);

      string accessToken;
      FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ACCESS_TOKEN, out accessToken);
      if(string.IsNullOrEmpty(accessToken))
      {
        if(retry > 3)
        {
          FSLogger.ErrorC("atoken is null after retry done");
          return false;
        }
        else
        {
          retry++;
          return true;
        }
      }
      else
      {
        CheckMakeYourSmartHub();
        return false;
      }
    }

    private void CheckMakeYourSmartHub()
    {
      MYSHManager myshManager = new MYSHManager();
      myshManager.Start();
    }

    /// <summary>
    /// Listener that requests the data from MakeNextHome. On success it stores "done", which
    /// reaches OnChange and reloads the list. On failure it retries for as long as Vdb
    /// CHANGE_APP_LAYER reads 0, with no upper limit on attempts.
    /// </summary>
    class MYSHManager : MakeYourSmarthub.ISmartHubListener
    {
      private MakeNextHome syncMYSH = new MakeNextHome();

      public void Start()
      {
        syncMYSH.RequestMakeYourSmartHub(this);
      }

      public void OnComplete(bool success)
      {
        FSLogger.ErrorC("OnComplete:%s", success ? "TRUE" : "FALSE");
        if(success)
        {
          // save done
          FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.MAKE_YOUR_SMARTHUB, "done");
        }
        else
        {
          FSLogger.ErrorC("ChangeAppLayer:%d", Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.CHANGE_APP_LAYER));
          if(Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.CHANGE_APP_LAYER) == 0)
          {
            // The retry is posted as an event; its handler then waits 1000 ms asynchronously
            // before requesting again with the same listener.
            FSEventManager.Send(CbRetryMakeYourSmartHub, new FSEventManager.Object(this));
          }
        }
      }

      public void CbRetryMakeYourSmartHub(FSEventManager.Object obj)
      {
        RetryMakeYourSmartHub();
      }

      async public void RetryMakeYourSmartHub()
      {
        await System.Threading.Tasks.Task.Delay(1000);
      
        syncMYSH.RequestMakeYourSmartHub(this);
      }
    }
    /// <summary>
    /// Set after the first parse failure has been logged and the timer started. Once it is true,
    /// later failures neither log nor restart the timer.
    /// </summary>
    private bool exception = false;
    private void LoadSmartHub(bool force = false)
    {
      using(CheckTime t = new CheckTime("LoadSmartHub", "LoadSmartHub"))
      {
        string str_can_show;
        var show_smarthub = FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MAKE_YOUR_SMARTHUB, out str_can_show);
        FSLogger.DebugC("RET: %s KEY_MAKE_YOUR_SMARTHUB:%d->%s", show_smarthub ? "TRUE" : "FALSE", str_can_show == null ? 0 : str_can_show.Length, str_can_show == null ? "NULL" : str_can_show);
        FSLogger.DebugC("force: %s", force ? "TRUE" : "FALSE");

        PreviewManager previewMgr = new PreviewManager();

        // Without force, the load goes ahead only when the value is "reset" or "done". Any other
        // value keeps the current list, including null, "finish" and "NotAgree". For example, Init
        // calls this without force, so once a load has stored "finish", the next start returns
        // here.
        if(str_can_show != "reset" && str_can_show != "done" && !force)
        {
          // previous was rendered fine
          return;
        }

        List<string> lists = new List<string>();
        List<string> quavilorServices = new List<string>();
        int agreeDefaultDisclaimer;
        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AGREED_DEFAULT_DISCLAIMER, out agreeDefaultDisclaimer);
        FSLogger.DebugC("isAgree:%d", agreeDefaultDisclaimer);
        // The data is consumed only when the default disclaimer is agreed (value 1). "finish" is
        // stored before reading, so later unforced loads skip this work whatever the outcome.
        if(agreeDefaultDisclaimer == 1)
        {
          List<string> otherApps = new List<string>();
          FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.MAKE_YOUR_SMARTHUB, "finish");

          FSLogger.DebugC("%s", "LoadSmartHub START");
          string text = "";
          // One retry after 50 ms on IOException. Load already turns a missing file or directory
          // into "". A second IOException propagates out of LoadSmartHub.
          try
          {
            text = Load(MYSH_RESULT_FILE);
          }
          catch(IOException ex)
          {
            FSLogger.DebugC("> %s", ex.Message);
            System.Threading.Thread.Sleep(50);
            text = Load(MYSH_RESULT_FILE);
          }
          // An empty result, from a missing or empty file, falls back to the raw data file.
          if(text == "")
          {
            text = Load(MYSH_RAW_DATA_FILE);
          }
          FSLogger.DebugC("%s", "DEBUG");
          if(text != null && text != "")
          {
            FSLogger.DebugC("%s", "DEBUG prev JsonConvert.DeserializeObject<List<SmartHub>>(text);");
            try
            {
              FSLogger.DebugC("TEXT:%s", text);
              List<SmartHub> smartHubList = JsonConvert.DeserializeObject<List<SmartHub>>(text);
              FSLogger.DebugC("%s", "DEBUG next JsonConvert.DeserializeObject<List<SmartHub>>(text);");

              int i = 0;
              if(smartHubList != null)
              {
                foreach(SmartHub hub in smartHubList)
                {
                  i++;
                  FSLogger.DebugC("----------------- %d", i);
                  FSLogger.DebugC("appId           : %s", hub.appId);
                  FSLogger.DebugC("appType         : %s", hub.appType);
                  FSLogger.DebugC("focusedIcon     : %s", hub.focusedIcon);
                  FSLogger.DebugC("icon_r          : %s", hub.icon_r);
                  FSLogger.DebugC("icon            : %s", hub.icon);
                  FSLogger.DebugC("launcherApp     : %s", hub.launcherApp);
                  FSLogger.DebugC("contentId       : %s", hub.contentId);
                  FSLogger.DebugC("normalIcon      : %s", hub.normalIcon);
                  FSLogger.DebugC("order           : %s", hub.order);
                  FSLogger.DebugC("title           : %s", hub.title);
                  FSLogger.DebugC("titleLang       : %s", hub.titleLang);
                  FSLogger.DebugC("url             : %s", hub.url);

                  // Skips entries whose launcherApp contains "false", whose appId contains
                  // "TV_PLUS", or whose app is revoked.
                  if(hub.launcherApp.Contains("false") || hub.appId.Contains("TV_PLUS") ||
                     Singleton<WebAppCommon>.GetInstance().IsRevoked(hub.appId))
                    continue;

                  string storeId = hub.appId;
                  string id = Component.ComponentID("d/webapp", storeId);
                  // "SS1" is treated the same as "QUAVILOR_SERVICE1", so both end up in the
                  // service group.
                  if(hub.contentId == "SS1")
                  {
                    hub.contentId = "QUAVILOR_SERVICE1";
                  }

                  // Within each group a component ID is added once; repeated entries only refresh
                  // the preview data.
                  if(hub.contentId == "QUAVILOR_SERVICE1")
                  {
                    if(!quavilorServices.Contains(id))
                      quavilorServices.Add(id);
                  }
                  else
                  {
                    if(!otherApps.Contains(id))
                      otherApps.Add(id);
                  }
                  // When both icons pass validation they are stored directly. Otherwise hub.icon
                  // is downloaded, and the two icon slots share one IconResult so that its success
                  // count can reach two.
                  if(ImageChecker.CheckImageValidation(hub.focusedIcon) && ImageChecker.CheckImageValidation(hub.normalIcon))
                  {
                    previewMgr.Set(storeId, "focused_icon", hub.focusedIcon);
                    previewMgr.Set(storeId, "unfocused_icon", hub.normalIcon);
                  }
                  else
                  {
                    IconResult iresult = new IconResult(storeId);
                    FSWebApp.Icons icons = new FSWebApp.Icons(
                    new FSWebApp.Icons.Icon(iresult),
                    new FSWebApp.Icons.Icon(iresult),
                    new FSWebApp.Icons.Icon(null));
                    FSWebApp.RequestIcon(hub.appId, hub.icon, ref icons);
                  }

                  previewMgr.Set(storeId, "title", hub.title);
                  previewMgr.Set(storeId, "stored_id", hub.appId);
                  previewMgr.Set(storeId, "contentId", hub.contentId);
                  previewMgr.Set(storeId, "type", "WebAppLauncher");
                  previewMgr.Set(storeId, "default_focus", "true", true);
                }
              }

              FSLogger.DebugC("%s", "AppLayerCache STEP3");
              Notify(Tizen.TV.Service.CoBA.Core.ChangeType.MOVED);
            }
            catch(Exception e)
            {
              // Logs and starts the token timer only on the first failure; any tiles already
              // collected are still set below.
              if(!exception)
              {
                FSLogger.Exception(e);
                StartMYSHTimer();
                // NOTE: a flag variable is essential to preventing many exception log messages.
                exception = true;
              }
            }
          }
          else
          {
            StartMYSHTimer();
          }
          // Final order: other apps, then whatever the reset listeners add or change, then the
          // service tiles put at index 0. Example: services [S], others [A, B], and a listener
          // that appends L give [S, A, B, L].
          lists = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Concat(lists, otherApps));
          HandlerManager.GetInstance().InvokeResetListener(ref lists);
          // Quavilor service tiles always go ahead of every other tile, including any the reset
          // listeners added.
          lists.InsertRange(0, quavilorServices);
          foreach(string name in lists)
          {
            FSLogger.DebugC("name:%s", name);
          }

          SetAppList(lists.ToArray());
          previewMgr.Save();
        }
        else
        {
          // "NotAgree" lets OnDisclaimerChanged reload later. Outside a reset, the list is rebuilt
          // from the reset listeners alone.
          FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.MAKE_YOUR_SMARTHUB, "NotAgree");
          if(!Singleton<ResetManager>.GetInstance().IsSmartHubReset())
          {
            HandlerManager.GetInstance().InvokeResetListener(ref lists);

            foreach(string name in lists)
            {
              FSLogger.DebugC("name:%s", name);
            }

            SetAppList(lists.ToArray());
          }
        }
        Load();
      }
    }

    /// <summary>
    /// AddToHome supplies the title and icon paths for each ID, and IDs it rejects get no preview
    /// entry. Previews are saved once, after the loop, and the method returns true in every case.
    /// </summary>
    bool RestoreWebAppData(List<string> lists)
    {
      using(new CheckTime(string.Format("RestoreWebAppData:count:{0}", lists.Count)))
      {
        PreviewManager previewMgr = new PreviewManager();
        foreach(string id in lists)
        {
          string title, focusStr, unfocusStr, type;
          bool ret = FSWebApp.AddToHome(id, out title, out focusStr, out unfocusStr, out type);
          if(ret)
          {
            FSLogger.DebugC("id:%s, title:%s, focus:%s, unfocus:%s", id, title, focusStr, unfocusStr);
            previewMgr.Set(id, "focused_icon", focusStr);
            previewMgr.Set(id, "unfocused_icon", unfocusStr);
            previewMgr.Set(id, "title", title);
            previewMgr.Set(id, "stored_id", id);
            previewMgr.Set(id, "type", "WebAppLauncher");
            previewMgr.Set(id, "default_focus", "true", true);
          }
        }
        previewMgr.Save();

        return true;
      }
    }

    /// <summary>
    /// Takes a snapshot of the list on the calling thread, then works on a parallel thread. It
    /// collects the app IDs that have no focused_icon preview and restores them. The browser key
    /// serves as its own app ID. Live TV tiles and keys with no instance part are skipped. Save
    /// runs only if something needed restoring.
    /// </summary>
    private void RestorePreviewDB()
    {
      //NOTE: Should not modify the current list not to cause deadlock by using GetCurrentlist, LauncherList or others.
      List<string> oldCuccentList = new List<string>(GetCurrentList());
      FSParallelThread.Task(
        delegate(object o)
        {
          using(new CheckTime("RestorePreviewDB"))
          {
            List<string> lists = new List<string>();
            var previewMgr = new PreviewManager();
            foreach(var item in oldCuccentList)
            {
              FSLogger.DebugC("APPKEY:%s", item);
              string tag, appId;
              Component.SeperateComponentID(item, out tag, out appId);
              if(item == "org.tizen.browser")
              {
                appId = item;
              }
              else
              {
                if(string.IsNullOrEmpty(appId))
                  continue;
                else if(tag == "s/livetv")
                  continue;
              }

              string checkIcon = "";
              if(previewMgr.Get(appId, "focused_icon", ref checkIcon))
              {
              }
              else
              {
                lists.Add(appId);
                FSLogger.DebugC("Restored ID: <%s>", appId);
              }
            }

            if(lists.Count > 0)
            {
              RestoreWebAppData(lists);
              Save();
            }
          }
          return null;
        }
        , null);
    }

    /// <summary>
    /// Opens the file with FileShare.ReadWrite, so a file another writer still holds open can be
    /// read. A missing file or directory yields "". Any other error is logged and rethrown to the
    /// caller.
    /// </summary>
    private string Load(string filename)
    {
      FSLogger.DebugC("Load:%s", filename);
      string text = null;

      try
      {
        FileInfo fi = new FileInfo(filename);
        using(FileStream fs = fi.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using(StreamReader sr = new StreamReader(fs))
        {
          text = sr.ReadToEnd();
        }
      }
      catch(DirectoryNotFoundException e)
      {
        FSLogger.DebugC("> %s", e.Message);
        return "";
      }
      catch(FileNotFoundException e)
      {
        FSLogger.DebugC("> %s", e.Message);
        return "";
      }
      catch(Exception e)
      {
        FSLogger.Exception(e);
        throw e;
      }
      return text;
    }

    /// <summary>
    /// Fields bind by name from the JSON entries; every value is a string, including order.
    /// </summary>
    class SmartHub
    {
      public string appId;
      public string appType;
      public string focusedIcon;
      public string icon;
      public string icon_r;
      public string launcherApp;
      public string contentId;
      public string normalIcon;
      public string order;
      public string title;
      public string titleLang;
      public string url;
    };

    /// <summary>
    /// Counts successful downloads, and WARN_INVALID_DRM counts as success. File names containing
    /// 104X104.png or 208X208.png go to the unfocused slot and any other name to the focused slot.
    /// Only at exactly the second success does it post the update, which writes both icons into the
    /// preview and makes every matching component visible and refreshed.
    /// </summary>
    class IconResult : FSFileDownloader.FSResult
    {
      private int successCount = 0;
      private string storeId = "";
      private string focused = "";
      private string unfocused = "";

      public IconResult(string storeId)
      {
        this.storeId = storeId;
      }

      override public void OnFSResult(FSDLResult result, FSDownloadManager.FSUrl url)
      {
        FSLogger.ErrorC("OnFSResult %s, %s, %s, %d", url.srcUrl, url.fullfilename, result, successCount);

        if(result == FSDLResult.SUCCEEDED || result == FSDLResult.WARN_INVALID_DRM)
        {
          successCount++;
          if(url.fullfilename.Contains("104X104.png") ||
             url.fullfilename.Contains("208X208.png"))
          {
            unfocused = url.fullfilename;
          }
          else
          {
            focused = url.fullfilename;
          }

          if(successCount == 2)
          {
            FSEventManager.Send(delegate (FSEventManager.Object obj)
            {
              var mgr = new AppListManager(null);
              List<Component> components = new List<Component>();
              string id = Component.ComponentID("d/webapp", storeId);
              mgr.GetComponents(id, ref components);

              FSLogger.DebugC("Update %s", id);
              foreach(var account in components)
              {
                FSLogger.DebugC("%s", account.ID);
                var pm = new PreviewManager();
                pm.Set(storeId, "focused_icon", focused);
                pm.Set(storeId, "unfocused_icon", unfocused, true);
                account.Visible = true;
                account.UpdateAll();
              }
            });
          }
          base.OnFSResult(result, url);
        }
      }
    };
  }
}
