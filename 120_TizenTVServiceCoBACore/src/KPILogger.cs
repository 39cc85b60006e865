/*
 * Turns home-screen events into KPI event logs and sends them in the background. Platform events
 * arrive through OnBPIEvent, and menu-page changes arrive through the Menu_Name config listener.
 * Entering or leaving the "d/media.category" page starts a show or hide report. Hide reasons and
 * selected components are set by callers beforehand, and they are reset after each report. Every
 * send passes through Send, which checks KPI support, disclaimer agreement and the network before
 * SendEvent hands the log to Tizen.TV.Logger on a parallel task.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Logger;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
  public sealed class KPILogger : Singleton<KPILogger>, OnBPIListener, IConfigStrListener, IAdditionalConfigStrListener
  {
    /// <summary>
    /// Config key whose value becomes targetGroup; the constructor reads it, and
    /// IAdditionalConfigStrListener.OnChange keeps it current.
    /// </summary>
    private static string ugVconf = "rtc/db/comss/targetgrouptag/terra";
    private string beforeInref = "";
    /// <summary>
    /// Holds the literal text "null" rather than a null reference whenever no group is configured.
    /// </summary>
    private string targetGroup = "null";
    private string inReference = null;
    private string extraReference = null;
    private string barReference = null;
    private string barHideReason = null;
    private string fileFirstTime = ".saveFirstTime";
    private DateTime lastShowTime = DateTime.Now;
    /// <summary>
    /// Reason reported with the next media hide; it returns to "External" after each
    /// SendHideKPIEvent that reports.
    /// </summary>
    private string hideReason = "External";
    private Component selectedComp = null;
    private Component selectedCategoryComp = null;
    /// <summary>
    /// For example, a TizenYear of "24" gives 2000 + 24 - 1 = 2023; SendHideKPIEvent reports zero
    /// duration when lastShowTime's year is below this.
    /// </summary>
    private static readonly int productYear = 2000 + int.Parse(FSSystemProperty.TizenYear, NumberStyles.Any, (IFormatProvider) CultureInfo.InvariantCulture) - 1;
    private string currentPage = "";
    /// <summary>
    /// For example, a TizenYear of "24" gives "24_smarthub", which SendEvent uses when no service
    /// name is passed.
    /// </summary>
    internal static string SERVICE_NAME = FSSystemProperty.TizenYear + "_smarthub";
    /// <summary>
    /// Left empty until IsKPISupport first computes and caches the answer.
    /// </summary>
    private bool? supportKPI = new bool?();

    private KPILogger()
    {
      using (new CheckTime(nameof (KPILogger), ".ctor"))
      {
        // When KPI is unsupported, nothing is registered, and targetGroup stays "null".
        if (!this.IsKPISupport)
          return;
        BPIFactory.GetInstance().RegisterEvent(this);
        FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.Menu_Name, this);
        FSConfigAdapter.GetInstance().RegisterConfigStrChanged(KPILogger.ugVconf, this);
        FSConfigAdapter.GetInstance().GetConfigStr(KPILogger.ugVconf, out this.targetGroup);
        // GetConfigStr can leave the value null or empty, so the "null" text is restored here.
        if (!string.IsNullOrEmpty(this.targetGroup))
          return;
        this.targetGroup = "null";
      }
    }

    ~KPILogger()
    {
      if (!this.IsKPISupport)
        return;
      BPIFactory.GetInstance().UnregisterEvent(this);
      FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.Menu_Name, this);
      FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(KPILogger.ugVconf, this);
    }

    /// <summary>
    /// Maps known launch sources to short codes; an unknown value leaves inReference unchanged. Two
    /// calls in a row with "resume" give "rtkey", because beforeInref remembers the previous raw
    /// value.
    /// </summary>
    public void SetInReference(string str)
    {
      if (string.IsNullOrEmpty(str))
        return;
      FSLogger.DebugC("before:%s1 / now:%s2", this.beforeInref, str);
      switch (str)
      {
        case "booting":
        case "cold_booting":
          this.inReference = "astart";
          break;
        case "smarthub_key":
          this.inReference = "shkey";
          break;
        case "source_key":
          this.inReference = "srckey";
          break;
        case "exit_key":
          this.inReference = "exkey";
          break;
        case "androidmenu_key":
          this.inReference = "amkey";
          break;
      }
      if (this.beforeInref == "resume" && str == "resume")
        this.inReference = "rtkey";
      this.beforeInref = str;
      FSLogger.DebugC("KPI inReference:%s1", this.inReference);
    }

    public void SetExtraReference(string str)
    {
      if (string.IsNullOrEmpty(str))
        return;
      FSLogger.DebugC("KPI extraReference:%s1", str);
      this.extraReference = str;
    }

    internal static void ReleaseInstance()
    {
      KPILogger instance = Singleton<KPILogger>.GetInstance();
      if (instance == null)
        return;
      instance = null;
    }

    internal void SetHideReason(string reason, Component clickedComp = null)
    {
      // clickedComp may be null; it is then sent as "no selected content" with the next media
      // hide.
      FSLogger.DebugC(clickedComp?.ID);
      this.hideReason = reason;
      this.selectedComp = clickedComp;
    }

    internal void SetBarHideReason(string reason, Component clickedComp)
    {
      // Stores the state reported by the next SendHideSideBarEvent, which resets it afterwards.
      FSLogger.DebugC(clickedComp.ID);
      this.barHideReason = reason;
      this.selectedCategoryComp = clickedComp;
    }

    void IConfigStrListener.OnChange(FSConfigAdapter.StrKey key, string changedValue)
    {
      if (key != FSConfigAdapter.StrKey.Menu_Name)
        return;
      FSLogger.DebugC("%s1, %s2", this.currentPage, changedValue);
      // Only a change between the media page and any other page matters: leaving it reports a
      // hide, and entering it reports a show. currentPage starts as "", so the first change to the
      // media page counts as a show.
      if (this.currentPage == "d/media.category" && changedValue != "d/media.category")
        this.HideMedia();
      else if (this.currentPage != "d/media.category" && changedValue == "d/media.category")
        this.SendShowKPIEvent();
      this.currentPage = changedValue;
    }

    private void HideMedia()
    {
      // Media hide is not reported in sidebar mode, which reports through SendHideSideBarEvent
      // instead.
      if (FSSystemProperty.IsSidebarMode)
        return;
      // Impressions are sent from here only when ContentKPIManager reports no UG support, and they
      // run on their own parallel task.
      if (!Singleton<ContentKPIManager>.GetInstance().IsUGSupported())
        FSParallelThread.Task(o =>
        {
          try
          {
            this.SendImpressionEvent();
          }
          catch (Exception ex)
          {
            FSLogger.Exception(ex);
          }
          return null;
        }, null, false, 5000);
      // The hide report is queued through FSEventManager rather than sent inline; SendHideKPIEvent
      // then reads hideReason and selectedComp as they are at that time.
      FSEventManager.Send<FSEventManager.Object>(o => this.SendHideKPIEvent("d/media.category"), null, FSEventManager.Priority.IGNORE_NOW, nameof (HideMedia));
    }

    void IAdditionalConfigStrListener.OnChange(string key, string changedValue)
    {
      if (!(key == KPILogger.ugVconf))
        return;
      this.targetGroup = changedValue;
    }

    void OnBPIListener.OnBPIEvent(BPIEvent e)
    {
      FSLogger.DebugC("[Event Received] %s1", FSLogger.GetEnumName(e));
      string str = "";
      switch (e)
      {
        case BPIEvent.Show:
          this.SendShowKPIEvent();
          break;
        case BPIEvent.Hide:
          this.HideMedia();
          break;
        case BPIEvent.EVENT_KEY_LONG_SMARTHUB:
          Singleton<KPILogger>.GetInstance().SetExtraReference("longpress");
          break;
        // Remembers the current menu page as the bar reference for the next sidebar hide report,
        // and drops any earlier category selection.
        case BPIEvent.EVENT_DATA_RESET:
          FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.Menu_Name, out str);
          this.barReference = str;
          this.selectedCategoryComp = null;
          break;
        case BPIEvent.MAIN_CATEGORY_SHOW:
          this.SendHideSideBarEvent();
          break;
      }
    }

    /// <summary>
    /// The event is dropped silently unless KPI is supported, the disclaimer is agreed and the
    /// network is up. After those checks it fills the shared fields and asks the data for its event
    /// name, category and description.
    /// </summary>
    internal void Send(KPIData data, string serviceName = null)
    {
      if (!this.IsKPISupport)
        return;
      bool agreed = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
      FSLogger.DebugC("agreed : %s1", agreed ? "T" : "F");
      if (!agreed)
      {
        FSLogger.DebugC("KPI block duo to not agreed.");
      }
      else
      {
        bool isNetwork = FSNetworkUtil.FlagNetworkConnected();
        if (!isNetwork)
        {
          FSLogger.DebugC("KPILogger Network connect fail");
        }
        else
        {
          FSLogger.DebugC("%s1, %s2 KPILogger Send", serviceName, FSLogger.GetEnumName(data.TcName));
          string entryPoint;
          // InReference is taken from this config entry on every send, not from the inReference
          // field.
          FSConfigAdapter.GetInstance().GetConfigStr("memory/eden/home_entrypoint", out entryPoint);
          data.InReference = entryPoint;
          data.ExtraReference = this.extraReference;
          data.ugTargetGruop = this.targetGroup;
          string eventName;
          string category;
          string desc;
          data.GetEventInformation(data.TcName, out eventName, out category, out desc);
          // An empty description means the data has no event to log, so nothing is sent.
          if (string.IsNullOrEmpty(desc))
            return;
          try
          {
            this.SendEvent(eventName, category, desc, serviceName);
          }
          catch (Exception ex)
          {
            FSLogger.Exception(ex);
          }
        }
      }
    }

    internal void SendMenuHide(KPIData data, string serviceName)
    {
      this.Send(data, serviceName);
    }

    private void SendEvent(string eventName, string category, string desc, string serviceName = null)
    {
      // Runs off the caller's thread, so Send returns before the log is written. Logger failures
      // are caught here, and LoggerException is recorded by its message only.
      FSParallelThread.Task(o =>
      {
        FSLogger.DebugC("SendEvent %s1 Run", eventName);
        try
        {
          if (string.IsNullOrEmpty(serviceName))
            serviceName = KPILogger.SERVICE_NAME;
          FSLogger.DebugC("serviceName:%s1 / eventName:%s2 / category:%s3", serviceName, eventName, category);
          FSLogger.DebugC("desc:%s1", desc);
          Tizen.TV.Logger.Logger.AddEventLogSync(serviceName, eventName, category, desc);
        }
        catch (LoggerException ex)
        {
          FSLogger.DebugC("MESSAGE %s1", ex.Message);
        }
        catch (Exception ex)
        {
          FSLogger.Exception(ex);
        }
        return null;
      }, null, false, 5000);
    }

    private void SendShowKPIEvent()
    {
      if (FSSystemProperty.IsSidebarMode)
        return;
      FSParallelThread.Task(o =>
      {
        try
        {
          using (new CheckTime("SendShowKPIEvent", "SendShowKPIEvent"))
          {
            string str;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.Menu_Name, out str);
            // The page is read again inside the task, so a show is not recorded if the user
            // already left the media page before the task ran.
            if (str != "d/media.category")
              return null;
            // Marks the start time that SendHideKPIEvent subtracts when it works out the viewing
            // duration.
            this.lastShowTime = DateTime.Now;
            KPIManager.SendShowMedia();
          }
        }
        catch (Exception ex)
        {
          FSLogger.Exception(ex);
        }
        return null;
      }, null, false, 5000);
    }

    private void SendImpressionEvent()
    {
      try
      {
        Dictionary<string, ContentKPIManager.SendData> impressionData = Singleton<ContentKPIManager>.GetInstance().GetImpressionData();
        if (impressionData == null || impressionData.Count == 0)
          return;
        // Each impression entry produces three sends: content, content titles and group.
        foreach (KeyValuePair<string, ContentKPIManager.SendData> keyValuePair in impressionData)
        {
          FSLogger.DebugC("%s1 %s2 %s3 %s4 %s5", keyValuePair.Key, keyValuePair.Value.groupPos, keyValuePair.Value.groupTitle, keyValuePair.Value.contentPos, keyValuePair.Value.contentTitles);
          KPIData contentData = new KPIData();
          contentData.TcName = KPIData.TcNameType.CONTENT_IMPRESSION_HOME;
          contentData.GroupTitle = keyValuePair.Value.groupTitle;
          contentData.GroupPos = keyValuePair.Value.groupPos;
          contentData.ContentPos = keyValuePair.Value.contentPos;
          // Removes the last '|' and everything after it; for example, "1|2|3|" becomes "1|2|3".
          int contentPosEnd = contentData.ContentPos.LastIndexOf('|');
          if (contentPosEnd != -1)
            contentData.ContentPos = contentData.ContentPos.Substring(0, contentPosEnd);
          this.Send(contentData);
          // The same KPIData object is reused, so the second send also carries the trimmed
          // ContentPos.
          contentData.TcName = KPIData.TcNameType.VW_CONTENT_IMPRESSION_HOME;
          contentData.ContentTitles = keyValuePair.Value.contentTitles;
          int contentTitlesEnd = contentData.ContentTitles.LastIndexOf('|');
          if (contentTitlesEnd != -1)
            contentData.ContentTitles = contentData.ContentTitles.Substring(0, contentTitlesEnd);
          // Titles are cut to at most 50 characters after the trailing '|' part is removed.
          int length = contentData.ContentTitles.Length > 50 ? 50 : contentData.ContentTitles.Length;
          contentData.ContentTitles = contentData.ContentTitles.Substring(0, length);
          this.Send(contentData);
          KPIData groupData = new KPIData();
          groupData.TcName = KPIData.TcNameType.GROUP_IMPRESSION_HOME;
          groupData.GroupTitle += keyValuePair.Value.groupTitle;
          groupData.GroupPos += keyValuePair.Value.groupPos;
          this.Send(groupData);
        }
      }
      catch (Exception ex)
      {
        FSLogger.Error(ex);
      }
    }

    private void SendHideKPIEvent(string page)
    {
      using (new CheckTime(nameof (SendHideKPIEvent), nameof (SendHideKPIEvent)))
      {
        FSLogger.DebugC(page);
        if (this.selectedComp == null)
          FSLogger.DebugC("sel null");
        FSPowerManager fsPowerManager = new FSPowerManager();
        // An instant-off power state overrides any reason set by callers, and drops the clicked
        // component.
        if (fsPowerManager.PowerState() == FSPowerManager.State.INSTANT_OFF)
        {
          this.hideReason = "Instant off";
          this.selectedComp = null;
        }
        if (this.hideReason == null)
          FSLogger.DebugC("hideReason null");
        // Only media-page hides that have a reason are reported; the state is kept unchanged
        // otherwise.
        if (!(page == "d/media.category") || this.hideReason == null)
          return;
        // For example, a show at 10:00:00 and a hide at 10:00:45.7 give 45.7 seconds, which is
        // sent as 45.
        double duration = this.lastShowTime.Year >= KPILogger.productYear ? DateTime.Now.Subtract(this.lastShowTime).TotalSeconds : 0.0;
        FSLogger.DebugC("F/S is HIDE (reason %s1, duration launcher %f1", this.hideReason, duration);
        KPIManager.SendHideMedia((int) duration, this.hideReason, this.selectedComp);
        // Resets to the defaults, so a later hide with no new SetHideReason is reported as
        // "External" with no component.
        this.hideReason = "External";
        this.selectedComp = null;
        PreviewManager.GetInstance().ClearMemory();
      }
    }

    private void SendHideSideBarEvent()
    {
      if (!FSSystemProperty.IsSidebarMode)
        return;
      FSParallelThread.Task(o =>
      {
        try
        {
          using (new CheckTime("SendHideSideBarEvent", "SendHideSideBarEvent"))
          {
            // Reports the reference and reason recorded earlier by EVENT_DATA_RESET and
            // SetBarHideReason, then clears the reason and category selection for the next report.
            KPIManager.SendHideSideBar(this.barReference, this.barHideReason, this.selectedCategoryComp);
            this.barHideReason = "External";
            this.selectedCategoryComp = null;
          }
        }
        catch (Exception ex)
        {
          FSLogger.Exception(ex);
        }
        return null;
      }, null, false, 5000);
    }

    private bool IsKPISupport
    {
      get
      {
        // Works out the answer once and caches it: true only on the Eden profile when sidebar mode
        // is on or DB.PACKAGE_NAME matches the given package name, and false in every other case.
        if (!this.supportKPI.HasValue)
        {
          this.supportKPI = new bool?(false);
          if (!FSSystemProperty.IsEdenProfile)
            this.supportKPI = new bool?(false);
          else if (FSSystemProperty.IsSidebarMode)
            this.supportKPI = new bool?(true);
          else if (DB.PACKAGE_NAME == "com.quavilor.tv.home.media")
            this.supportKPI = new bool?(true);
        }
        return this.supportKPI.Value;
      }
    }
  }
}
