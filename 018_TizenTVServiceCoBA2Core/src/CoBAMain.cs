/*
 * Hosts the service's lifecycle callbacks and ties them to shared singletons and managers.
 * OnCreate builds the app list, power and image managers, starts the BPI factory and audio
 * feedback, and registers for FACTORY_MODE changes. OnAppControlReceived turns incoming
 * app-control entries into KPI references, component enable/disable calls, add-to-home actions and
 * values stored in Vdb. The FACTORY_MODE value is tracked in prevContrast across OnHide, OnChange
 * and OnShow so that a change triggers a full app list update. Locale changes fan out
 * per-component updates through the event queue, and OnTerminate releases what OnCreate built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.CoBA;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using Newtonsoft.Json;

namespace Tizen.TV.Service.CoBA2.Core
{
    internal class CoBAMain : BPIMain, IConfigIntListener
    {
        /// <summary>
        /// Guards OnCreate against running twice. StartBPI and the end of OnCreate set it, and
        /// StopBPI clears it.
        /// </summary>
        private bool flagStart = false;
        private static readonly uint TIMER_UPDATE = 30000;
        private AppListManager alm = null;
        private FSPowerManager powerManager = null;
        private BPIImageManager imageManagerBPI = null;
        /// <summary>
        /// -1 means no FACTORY_MODE value has been recorded yet. OnHide stores the current value,
        /// OnChange seeds it with the opposite value, and OnShow compares it with the live value.
        /// </summary>
        private int prevContrast = -1;
        private string  initialFocusID;
        private bool audioFeedback;
        /// <summary>
        /// Set when an app control has already switched the page and added the source component.
        /// The next OnResume then skips doing it again, and it is always cleared there.
        /// </summary>
        private bool addSource = false;

        /// <summary>
        /// Only stores the arguments. No manager exists until OnCreate runs.
        /// </summary>
        public CoBAMain(string initialFocusID, bool audioFeedback)
        {
            FSLogger.DebugC("initialFocusID=%s1, audioFeedback=%s2", initialFocusID, audioFeedback?"T":"F");
            this.initialFocusID = initialFocusID;
            this.audioFeedback = audioFeedback;
        }

        public string Title
        {
            get
            {
                return "CoreMain";
            }
        }

        private int ckperf = 0;
        /// <summary>
        /// Re-posts itself at high priority through the event queue until its third run, which sets
        /// Vdb Idle to 1. OnCreate posts the first run, so ckperf goes 1, 2, 3, and Idle is set
        /// only after the queue has processed this event twice more.
        /// </summary>
        private void CheckPerformance(FSEventManager.Object obj)
        {
            FSLogger.CheckTimeC("CheckPerformance - %d1", ++ckperf);
            if (ckperf == 3)
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.Idle, 1);
            else
                FSEventManager.Send(CheckPerformance, new FSEventManager.Object(0), Priority.Hight);

        }

        public void OnCreate()
        {
            FSLogger.DebugC("OnCreate");
            using (new CheckTime("OnCreate", "OnCreate"))
            {
                FSLogger.DebugC("A");
                // Re-entry guard: a second OnCreate after a successful start returns without
                // rebuilding anything.
                if (flagStart == true)
                {
                    FSLogger.DebugC("A");
                    return;
                }
                try
                {
                    string path = Singleton<ResourceManager>.GetInstance().Path();
                    FSLogger.CheckTimeC("------------------ OnCreate Start --------------------- " + "BEGIN : resource package: %s1", path);

                    // Starts the performance chain before the heavy setup below, so its events
                    // queue up alongside that work.
                    FSEventManager.Send(CheckPerformance,new FSEventManager.Object(0), Priority.Hight);

                    alm = new AppListManager(null);
                    alm.SetInitialFocusID(initialFocusID);

                    powerManager = new FSPowerManager();

                    // The resource root has to be set before Create, so the factory builds from
                    // the resource package path read above.
                    BPIFactory2.GetInstance().SetResourceRootDir(path);
                    BPIFactory2.GetInstance().Create();

                    Singleton<CommandManager>.GetInstance();

                    // FACTORY_MODE registration runs as a parallel task. OnChange callbacks can
                    // therefore arrive only after that task has run, not immediately after
                    // OnCreate returns.
                    FSParallelThread.Task( (object o) =>
                    {
                        FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.FACTORY_MODE, this);

                        return null;
                    },  null, false, 5000);

                    imageManagerBPI = new BPIImageManager();
                    imageManagerBPI.Create();

                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                // Kept in a separate try, so BPI is still started even if part of the setup above
                // threw.
                try
                {
                    // ====== resource load done =====
                    FSLogger.DebugC("OnCreate End");
                    // ====== BPI START =====
                    StartBPI();
                    FSLogger.DebugC("OnCreate Done");

                    Singleton<VoiceManager>.GetInstance();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                // Set even when either block caught an exception. A failed start is therefore
                // never retried by a later OnCreate.
                flagStart = true;
            }
        }

        /// <summary>
        /// Only seeds prevContrast while it is still -1, and stores the inverse of the new value so
        /// that the next OnShow sees a difference. For example, if FACTORY_MODE changes to 1 before
        /// any OnHide, prevContrast becomes 0, and OnShow reads 1 ≠ 0 and calls UpdateAll. Values
        /// other than 0 or 1 leave it at -1.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.IntKey.FACTORY_MODE:
                {
                    if (prevContrast == -1)
                    {
                        if (changedValue == 0)
                            prevContrast = 1;
                        else if (changedValue == 1)
                            prevContrast = 0;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Entries are first scanned into local flags and values, then acted on after the loop.
        /// Caller id is written to Vdb at the end unless an early return below is taken.
        /// </summary>
        public void OnAppControlReceived(AppControlEventArgs e)
        {
            FSLogger.DebugC("OnAppControlReceive: " + e);
            FSLogger.DebugC("OnAppControlReceive: %s1", e?.CallerAppId);

            bool icTrayIconInfoChanged = false;
            bool taAddAppByStoreId = false;
            bool tncShowNotiChanged = false;
            string appId = "";
            string perfMonPath = "";
            int perfMonLineNum = 0;


            //when  WebRuntime is launched
            if (e.receivedApp.CallerApplicationId == GetCurrentDefaultAssistantAppID())
            {
                Singleton<BixbyManager>.GetInstance().Initialize();
            }

            if (e.control != null)
            {
                // Each key is matched against the first branch that fits, in order. The
                // enable/disable branches break out of the loop, so entries after them are not
                // examined.
                foreach (var entry in e.control)
                {
                    FSLogger.DebugC("OnShow   %s1 = %s2", entry.Key, entry.Value);
                    if (entry.Key == "entry_point")//this is only key for now
                    {
                        switch (entry.Value)
                        {
                            case "smarthub_key":
                                Singleton<KPILogger>.GetInstance().SetInReference("smarthub_key");
                                break;
                            case "exit_key":
                                Singleton<KPILogger>.GetInstance().SetInReference("exit_key");
                                break;
                            case "source_key":
                                Singleton<KPILogger>.GetInstance().SetInReference("source_key");
                                break;
                            case "cold_booting":
                            case "booting":
                                Singleton<KPILogger>.GetInstance().SetInReference("booting");
                                break;
                        }
                    }
                    else if(entry.Key=="icon_updated" && entry.Value == "1")
                    {
                        icTrayIconInfoChanged = true;
                    }
                    else if (entry.Key.Contains("appId"))
                    {
                        appId = entry.Value;
                        taAddAppByStoreId = true;
                    }
                    else if(entry.Key=="tnc_show" && entry.Value == "1")
                    {
                        tncShowNotiChanged = true;
                    }
                    else if(entry.Key=="PERFMON_PATH")
                    {
                        perfMonPath = entry.Value;
                    }
                    else if(entry.Key == "PERFMON_LINE_NUM")
                    {
                        // Parsed with NumberStyles.Any and the invariant culture. A value that
                        // does not parse throws out of this method, before anything below runs.
                        perfMonLineNum = int.Parse(entry.Value, NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                    else if(entry.Key == "disable_comp")
                    {
                        // Ends the foreach, so flags for entries later in the control are not
                        // collected.
                        ControlComponent(e.CallerAppId, entry.Value, false);
                        break;
                    }
                    else if(entry.Key == "enable_comp")
                    {
                        ControlComponent(e.CallerAppId, entry.Value, true);
                        break;
                    }
                    else if(entry.Key == "__COBA_REQUEST_FOCUS_GROUPTAG__")
                    {
                        // The focus request is posted to the event queue. alm is checked when the
                        // event runs, not when it is posted.
                        FSEventManager.Send((FSEventManager.Object o) =>
                        {
                            if(alm != null)
                            {
                                alm.SetFocusOnShow();
                            }
                            
                        }, null, Priority.Middle);
                    }
                }

                //HPLAU-2302
                if (FSSystemProperty.IsEdenProfile)
                {
                    if (taAddAppByStoreId)
                    {
                        // The store-id add is issued only when AddToHomeManager reports it has not
                        // already been added.
                        if (!Singleton<AddToHomeManager>.GetInstance().CheckAddApp(appId))
                        {
                            Singleton<WebAppCommon>.GetInstance().AddToHomeByStoreId(appId);
                        }
                    }
                    if (Singleton<AddToHomeManager>.GetInstance().HasAddInfo(AddToHomeManager.AddType.Source))
                    {
                         Singleton<AddToHomeManager>.GetInstance().SwitchPageAndAddComponent(AddToHomeManager.AddType.Source);
                         // Adding this entry to the control means it is included in the
                         // AppControlData JSON stored below. The flag stops the next OnResume from
                         // repeating the switch.
                         e.control.Add("addSource", "true");
                         addSource = true;
                    }
                }//HPLAU-2302

                if (icTrayIconInfoChanged)
                {
                    /* This code works independently. 
                     * Do not use this code from CoBA addons (ex. DA app)
                     * DA app should launch CoBA with WebApp side API only. e.g. __CoBA__.triggerOpen() 
                     */
                    FSEventManager.Send(OnWASIconUpdated, new FSEventManager.Object(null), Priority.Middle);
                }

                if (tncShowNotiChanged)
                {
                    // A shown message ends handling early, which skips the perfmon save, the
                    // AppControlData store and the CallerAppId store. The network message is tried
                    // before the disclaimer.
                    if (Message.Show(Message.Type.NetworkDisable, e.CallerAppId, true))
                    {
                        FSLogger.DebugC("NetworkDisable return");
                        return;
                    }
                    if (Message.Show(Message.Type.DisclaimerWarning, e.CallerAppId, true))
                    {
                        FSLogger.DebugC("DisclaimerWarning return");
                        return;
                    }
                }

                // Both a path and a positive line count are needed. A perfmon request returns
                // without storing AppControlData or CallerAppId.
                if (!String.IsNullOrEmpty(perfMonPath) && perfMonLineNum > 0)
                {
                    FSLogger.DebugC("Save Perfmon Log : %s1, Line :%d1", perfMonPath, perfMonLineNum);
                    FSLogger.SaveLatestLog(perfMonPath, perfMonLineNum);
                    return;
                }
                else
                {
                    string strCallerInfoContrl = JsonConvert.SerializeObject(e.control);
                    Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.AppControlData, strCallerInfoContrl);
                    FSLogger.DebugC("OnAppControlReceive    ========= END");
                }

            }/*e.control!=null*/
            // Reached even when e.control is null, so the caller id is still recorded.
            Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.CallerAppId, e.CallerAppId);
        }

        /// <summary>
        /// Reads the configured assistant id and maps "org.tizen.voice-app" or an empty value to
        /// "org.tizen.voice-client". If reading throws, the same default is returned.
        /// </summary>
        private static String GetCurrentDefaultAssistantAppID()
        {
            String ret = "org.tizen.voice-client";
            try
            {
                string vconfAppID;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.AssistantAppID, out vconfAppID);
                FSLogger.DebugC("vconfAppID: %s1", vconfAppID);

                if (vconfAppID == "org.tizen.voice-app" || String.IsNullOrEmpty(vconfAppID))
                    vconfAppID = "org.tizen.voice-client";

                ret = vconfAppID;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return ret;
        }

        /// <summary>
        /// Runs from the event queue, as posted by OnAppControlReceived for the icon_updated flag,
        /// and times the call.
        /// </summary>
        public void OnWASIconUpdated(FSEventManager.Object obj)
        {
            using (new CheckTime("OnWASIconUpdated -> FSWebApp", "OnWASIconUpdated"))
            {
                Singleton<WebAppCommon>.GetInstance().OnWASIconUpdated();
            }
        }

        /// <summary>
        /// Starts the factory before audio feedback. Audio feedback runs only when requested at
        /// construction.
        /// </summary>
        private void StartBPI()
        {
            FSLogger.DebugC("StartBPI");
            flagStart = true;

            BPIFactory2.GetInstance().Start();

            if (audioFeedback)
                Singleton<AudioFeedback>.GetInstance().Start();

        }

        /// <summary>
        /// Tears down in the reverse order of StartBPI: audio feedback first, then the factory.
        /// </summary>
        private void StopBPI()
        {
            FSLogger.DebugC("StopBPI");
            flagStart = false;
            if (audioFeedback)
                Singleton<AudioFeedback>.GetInstance().Stop();
            BPIFactory2.GetInstance().Stop();
        }

        /// <summary>
        /// Ignores requests with an empty component id or caller id, and otherwise delegates to
        /// ComponentControlManager with both ids.
        /// </summary>
        void ControlComponent(string callerId, string compId, bool enable)
        {
            using (new CheckTime(string.Format("ControlComponent {0}, {1}, enable :{2}", compId, callerId, enable), "ControlComponent"))
            {
                if (String.IsNullOrEmpty(compId))
                {
                    FSLogger.DebugC("CompID is empty");
                    return;
                }

                if (string.IsNullOrEmpty(callerId))
                {
                    FSLogger.DebugC("callerId is empty");
                    return;
                }

                if (enable)
                {
                    Singleton<ComponentControlManager>.GetInstance().MakeComponentEnable(compId, callerId);
                }
                else
                {
                    Singleton<ComponentControlManager>.GetInstance().MakeComponentDisable(compId, callerId);
                }
            }
        }

        public void OnHide()
        {
            FSLogger.DebugC("OnHide");

            // Records FACTORY_MODE at hide time. OnShow refreshes the app list only if the value
            // differs when shown again.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FACTORY_MODE, out prevContrast);
            Singleton<Vdb>.GetInstance().ResetOnHide();
        }

        public void OnLocaleChanged(string changedLocale)
        {
            FSLogger.DebugC("OnLocaleChanged");

            Singleton<MenuLanguageUtil>.GetInstance().UpdateMenuLanguage();
            // Reads the language back after UpdateMenuLanguage has refreshed it, so the fan-out
            // uses the new value.
            UpdateLanguageAll(Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage());
        }

        /// <summary>
        /// Updates the first-screen page and its direct children synchronously, then queues one
        /// CbLanguageUpdate per grandchild. Children of d/menu.category are inserted at the front
        /// in their own order, so they are processed first. For example, children A (a1, a2) then
        /// menu (m1, m2) give the queue order m1, m2, a1, a2.
        /// </summary>
        private void UpdateLanguageAll(string lang)
        {
            using (new CheckTime("UpdateLanguageAll : " + lang, "UpdateLanguageAll"))
            {
                List<Component> firstScreenPages = new List<Component>();
                AppListManager.GetInstance().GetComponents("s/firstscreen", ref firstScreenPages);

                // Uses the first match for "s/firstscreen". GetComponents must have returned at
                // least one page.
                Component firstScreenPage = firstScreenPages[0];
                firstScreenPage.UpdateElements();
                firstScreenPage.UpdateItem();

                List<Component> comps =  firstScreenPage.ChildAll();

                List<Component> comps2 = new List<Component>();

                foreach (var comp in comps)
                {
                    comp.UpdateElements();
                    comp.UpdateItem();

                    List<Component> childAll =  comp.ChildAll();
                    if (childAll != null)
                    {
                        // On Android TV, children of d/media.category are not queued, though the
                        // category itself was already updated above.
                        if(FSSystemProperty.IsAndroidTV && comp.ID == "d/media.category")
                        {
                            FSLogger.ErrorC("Ignore language change for AoT media");
                        }
                        else if (comp.ID == "d/menu.category")
                        {
                            int i = 0;
                            foreach (var comp2 in childAll)
                            {
                                comps2.Insert(i, comp2);
                                ++i;
                            }
                        }
                        else
                        {
                            foreach (var comp2 in childAll)
                            {
                                comps2.Add(comp2);
                            }
                        }
                    }
                }

                foreach (var comp in comps2)
                {
                    FSEventManager.Send(CbLanguageUpdate, new FSEventManager.Object(comp, lang), Priority.Middle);
                }
            }
        }

        /// <summary>
        /// The language is the first element of the event param. An event whose language no longer
        /// matches the current menu language is dropped, so only the latest locale change takes
        /// effect if changes arrive quickly.
        /// </summary>
        private static void CbLanguageUpdate(FSEventManager.Object obj)
        {
            using (new CheckTime("CbLanguageUpdate", "CbLanguageUpdate"))
            {
                Component comp = obj.userdata as Component;
                string lang = ((object[])obj.param)[0].ToString();

                if (lang != Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage())
                {
                    return;
                }

                if (comp != null)
                {

                    FSLogger.DebugC("ID:%s1", comp.ID);
                    comp.UpdateAll();
                }
            }
        }

        public void OnLowMemory()
        {
            FSLogger.DebugC("OnLowMemory");
        }

        public void OnPause()
        {
            FSLogger.DebugC("OnPause");
        }

        public void OnResume()
        {
            // Repeats the source switch for add info that no app control handled, for example when
            // the paired id arrived while suspended.
            if (Singleton<AddToHomeManager>.GetInstance().HasAddInfo(AddToHomeManager.AddType.Source) && !addSource)
            {
                /* For handling below cases when addApp is switched to source during reset
                 * 1. Pre-loaded Apps
                 * 2. Paired appId is sent when CoBA is in suspended state
                 */
                Singleton<AddToHomeManager>.GetInstance().SwitchPageAndAddComponent(AddToHomeManager.AddType.Source);
            }
            addSource = false;
            FSLogger.DebugC("OnResume");
            FSLogger.CheckTimeC("alm:%s1", alm?.ToString());
            Singleton<KPILogger>.GetInstance().SetInReference("resume");
        }

        public void OnShow()
        {
            FSLogger.DebugC("OnShow");

            int nowContrast;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FACTORY_MODE, out nowContrast);
            // A refresh needs a recorded value that differs from the current one. It is skipped
            // when prevContrast is still -1.
            if (prevContrast != -1 && prevContrast != nowContrast)
                alm?.UpdateAll();
            
            if (audioFeedback)
            {
                // The open sound plays only on the Eden profile and only when audio feedback was
                // enabled at construction.
                if(FSSystemProperty.IsEdenProfile)
                    Singleton<AudioFeedback>.GetInstance().Play(AudioFeedback.Pattern.Home_Open);
            }

            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.DISCONNECTED_FROM_CE, 0);
        }

        public void OnTerminate()
        {
            FSLogger.DebugC("OnTerminate");
            // Unregisters first, so no FACTORY_MODE callback arrives while the managers below are
            // being released.
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.FACTORY_MODE, this);

            // Power state is set back to POWER_ON before the image manager and app list are
            // released.
            powerManager?.SetPowerState(FSPowerManager.State.POWER_ON);

            imageManagerBPI.Destroy();
            imageManagerBPI = null;

            alm.Finish();
            alm = null;

            Singleton<CommandManager>.GetInstance().Finish();
        }
    }
}
