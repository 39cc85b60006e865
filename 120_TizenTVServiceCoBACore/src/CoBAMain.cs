/*
 * Runs the service's lifecycle: the host calls OnCreate once to build the app list manager, the
 * BPI factory and the image manager, load the apps and start BPI, then calls OnAppControlReceived
 * for each launch request and OnShow, OnHide, OnResume and OnTerminate as the state changes.
 * OnAppControlReceived reads the app-control key/value pairs to set the KPI entry reference,
 * toggle components, request focus, show popups or save a perfmon log, and records the caller ID
 * and the serialized control in the Vdb singleton. The flagStart, alm, imageManagerBPI and
 * cntOnResume fields carry state between these callbacks, and OnTerminate releases what OnCreate
 * built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Tizen.TV.ContextAware;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Implements the BPIMain callbacks; the constructor only stores the launch options, and
    /// nothing is loaded until OnCreate runs.
    /// </summary>
    internal class CoBAMain : BPIMain
    {
        /// <summary>
        /// Set true at the end of OnCreate and by StartBPI, so a second OnCreate returns early;
        /// StopBPI clears it.
        /// </summary>
        private bool flagStart = false;
        /// <summary>
        /// Built in OnCreate and set to null in OnTerminate; callbacks that can run outside that
        /// span use ?. so they skip it when it is null.
        /// </summary>
        private AppListManager alm = null;
        private static readonly uint TIMER_UPDATE = 30000;
        /// <summary>
        /// Handed to the app list manager in OnCreate before LoadApp runs, so the first load can
        /// use it.
        /// </summary>
        private string initialFocusID;
        /// <summary>
        /// Gates every AudioFeedback call: Start in StartBPI, Stop in StopBPI and the open sound in
        /// OnShow.
        /// </summary>
        private bool audioFeedback;
        private BPIImageManager imageManagerBPI = null;
        /// <summary>
        /// Passed unchanged to AppListManager.LoadApp during OnCreate.
        /// </summary>
        private int loadDepth;
        /// <summary>
        /// Incremented both by CheckPerformance, which OnCreate queues, and by each OnResume;
        /// OnResume refocuses only when the count is non-zero. Example: if the queued
        /// CheckPerformance has already run, the count is 1 at the first OnResume, so that first
        /// resume already calls SetFocusOnShow.
        /// </summary>
        private int cntOnResume = 0;

        public string Title => "CoreMain";
        /// <summary>
        /// Only logs and stores the options; no manager or singleton is touched here.
        /// </summary>
        public CoBAMain(string initialFocusID, bool audioFeedback, int loadDepth)
        {
            FSLogger.DebugC("initialFocusID=%s1, audioFeedback=%s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, initialFocusID, audioFeedback ? "T" : "F", null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, ".ctor", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 367);
            this.initialFocusID = initialFocusID;
            this.audioFeedback = audioFeedback;
            this.loadDepth = loadDepth;
        }

        /// <summary>
        /// Runs as a queued event sent from OnCreate; besides logging the time, it bumps
        /// cntOnResume and sets the Idle key in Vdb to 1.
        /// </summary>
        private void CheckPerformance(FSEventManager.Object obj)
        {
            this.cntOnResume++;
            FSLogger.CheckTimeC("CheckPerformance", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "CheckPerformance", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 30);
            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.Idle, 1);
        }

        /// <summary>
        /// Builds and starts the service in a fixed order. The resource path is read first because
        /// both the timing log and SetResourceRootDir need it, and the factory is created before
        /// the image manager and the app load. Each of the two try blocks logs and swallows its own
        /// exception, so a failure while loading apps still lets StartBPI run, and flagStart is set
        /// either way.
        /// </summary>
        public void OnCreate()
        {
            FSLogger.DebugC("OnCreate", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 36);
            using (new CheckTime("OnCreate", "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 38))
            {
                FSLogger.DebugC("A", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 40);
                // Guards against a repeated OnCreate; without it the managers and factory would be
                // built a second time.
                if (flagStart)
                {
                    FSLogger.DebugC("A", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 43);
                    return;
                }
                try
                {
                    string path = Singleton<ResourceManager>.GetInstance().Path();
                    FSLogger.CheckTimeC("------------------ OnCreate Start --------------------- BEGIN : resource package: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, path, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 50);
                    // Queued at medium priority instead of called directly, so CheckPerformance
                    // runs later on the event loop and not inside OnCreate.
                    FSEventManager.Send(CheckPerformance, new FSEventManager.Object(0), FSEventManager.Priority.Medium, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 51);
                    alm = new AppListManager(null);
                    // The focus ID must be set before LoadApp below so the initial load uses it.
                    alm.SetInitialFocusID(initialFocusID);
                    BPIFactory.GetInstance().SetResourceRootDir(path);
                    BPIFactory.GetInstance().Create();
                    // Context-aware start-up runs as a parallel task so it doesn't hold up the app
                    // load that follows; the delegate returns null because it has no result to
                    // pass back.
                    FSParallelThread.Task(delegate
                    {
                        // Checked on the task itself; without context-aware support the task does
                        // nothing.
                        if (FSSystemProperty.IsContextAwareSupport)
                        {
                            using (new CheckTime("ContextAwareManager.InitService", "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 64))
                            {
                                bool initResult = ContextAwareManager.InitService();
                                FSLogger.DebugC("ContextAwareManager.InitService %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, initResult ? "T" : "F", null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 67);
                            }
                        }
                        return null;
                    }, null, false, 5000);
                    // Created after the factory; OnTerminate destroys it and clears the field.
                    imageManagerBPI = new BPIImageManager();
                    imageManagerBPI.Create();
                    using (new CheckTime("OnCreate:LoadApp", "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 76))
                    {
                        // Loads the apps to the configured depth, then refreshes everything on the
                        // factory's extension instance; when GetExtInstance returns null the
                        // refresh is skipped.
                        alm.LoadApp(loadDepth);
                        BPIFactory.GetExtInstance()?.UpdateAll();
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 84);
                }
                // A separate try, so BPI still starts even if building or loading above threw.
                try
                {
                    FSLogger.DebugC("OnCreate End", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 89);
                    // StartBPI sets flagStart itself, then starts the factory and, when
                    // audioFeedback is on, the audio feedback.
                    StartBPI();
                    FSLogger.DebugC("OnCreate Done", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 91);
                    // The result is discarded; the call only obtains the VoiceManager instance.
                    Singleton<VoiceManager>.GetInstance();
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex, "OnCreate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 99);
                }
                // Set whatever happened in the two try blocks, so a later OnCreate never retries a
                // failed start.
                flagStart = true;
            }
        }

        /// <summary>
        /// Handles one launch request in two passes: first every key/value pair of e.control is
        /// read to set flags, then the flags are acted on in a fixed order (key-entry focus, icon
        /// update, popups, perfmon log), and last the serialized control and the caller ID are
        /// stored in Vdb. A shown popup or a perfmon save returns early, which skips storing
        /// AppControlData and CallerAppId. When e.control is null only CallerAppId is stored.
        /// </summary>
        public void OnAppControlReceived(AppControlEventArgs e)
        {
            FSLogger.DebugC("OnAppControlReceive: %s1,%s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.CallerAppId, e.ToString(), null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 107);
            bool iconUpdated = false;
            bool addToHome = false;
            bool tncShow = false;
            string storeId = "";
            string perfmonPath = "";
            int perfmonLineNum = 0;
            bool keyEntry = false;
            // The manager singleton below is initialized only when the caller matches the
            // configured default assistant app ID.
            if (e.receivedApp.CallerApplicationId == GetCurrentDefaultAssistantAppID())
            {
                Singleton<Tizen.TV.Service.CoBA.Core.Manager.BixbyManager>.GetInstance().Initialize();
            }

            if (e.control != null)
            {
                foreach (KeyValuePair<string, string> item in e.control)
                {
                    // Set by enable_comp or disable_comp so that no pair after one component
                    // change is read. For example, if the pairs come as entry_point, disable_comp,
                    // tnc_show, the tnc_show pair is never seen.
                    bool stopLoop = false;
                    FSLogger.DebugC("OnShow   %s1 = %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, item.Key, item.Value, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 126);
                    switch (item.Key)
                    {
                        // Each recognised entry point records its KPI reference and continues with
                        // the next pair; the key-based ones also set keyEntry. Cold and regular
                        // boot record the same booting reference. Any other value reaches the
                        // break and is only logged.
                        case "entry_point":
                            switch (item.Value)
                            {
                                case "no_sign_popup":
                                    Singleton<KPILogger>.GetInstance().SetInReference("no_sign_popup");
                                    continue;
                                case "smarthub_key":
                                    Singleton<KPILogger>.GetInstance().SetInReference("smarthub_key");
                                    keyEntry = true;
                                    continue;
                                case "source_key":
                                    Singleton<KPILogger>.GetInstance().SetInReference("source_key");
                                    keyEntry = true;
                                    continue;
                                case "androidmenu_key":
                                    Singleton<KPILogger>.GetInstance().SetInReference("androidmenu_key");
                                    keyEntry = true;
                                    continue;
                                case "multiview_key":
                                    Singleton<KPILogger>.GetInstance().SetInReference("multiview_key");
                                    keyEntry = true;
                                    continue;
                                case "cold_booting":
                                case "booting":
                                    Singleton<KPILogger>.GetInstance().SetInReference("booting");
                                    continue;
                            }
                            break;
                        case "icon_updated":
                            // Only the exact string "1" sets the flag; any other value leaves it
                            // false.
                            if (item.Value == "1")
                            {
                                iconUpdated = true;
                            }
                            break;
                        case "tnc_show":
                            if (item.Value == "1")
                            {
                                tncShow = true;
                            }
                            break;
                        case "PERFMON_PATH":
                            perfmonPath = item.Value;
                            break;
                        case "PERFMON_LINE_NUM":
                            // Parsed with the invariant culture and NumberStyles.Any; the number
                            // is used only together with a non-empty PERFMON_PATH and only when it
                            // is above zero.
                            perfmonLineNum = int.Parse(item.Value, NumberStyles.Any, CultureInfo.InvariantCulture);
                            break;
                        default:
                            // disable_comp and enable_comp pass the value as the component ID and
                            // the caller app ID to ControlComponent, then stop the loop; the
                            // focus-request key only queues SetFocusOnShow; any other key is
                            // ignored.
                            if (!(item.Key == "disable_comp"))
                            {
                                if (item.Key == "enable_comp")
                                {
                                    ControlComponent(e.CallerAppId, item.Value, enable: true);
                                    stopLoop = true;
                                }
                                else if (item.Key == "__COBA_REQUEST_FOCUS_GROUPTAG__")
                                {
                                    // Focus is set through a queued event, and alm?. skips it if
                                    // the manager is gone by the time the event runs.
                                    FSEventManager.Send<FSEventManager.Object>(o => alm?.SetFocusOnShow(), null, FSEventManager.Priority.Medium, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 191);
                                }
                            }
                            else
                            {
                                ControlComponent(e.CallerAppId, item.Value, enable: false);
                                stopLoop = true;
                            }
                            break;
                    }
                    if (stopLoop)
                    {
                        break;
                    }
                }
                // After a key entry, focus is restored only when the cursor type config is 1 and
                // the cursor colour config is "full"; any other combination leaves focus alone
                // here.
                if (keyEntry)
                {
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.UiStylesCursorTypes, out int cursorType);
                    if (cursorType == 1)
                    {
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.UiStylesCursorColor, out string cursorColor);
                        if (cursorColor == "full")
                        {
                            FSEventManager.Send<FSEventManager.Object>(o => alm?.SetFocusOnShow(), null, FSEventManager.Priority.Medium, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 206);
                        }
                    }
                }
                if (addToHome)
                {
                    Singleton<WebAppCommon>.GetInstance().AddToHomeByStoreId(storeId);
                }
                if (iconUpdated)
                {
                    // The icon refresh is queued, so this handler finishes before OnWASIconUpdated
                    // runs.
                    FSEventManager.Send(OnWASIconUpdated, new FSEventManager.Object(null), FSEventManager.Priority.Medium, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 222);
                }
                // When Message.Show returns true for NetworkDisable, the disclaimer check is
                // skipped and the handler returns, leaving AppControlData and CallerAppId
                // unchanged; the same holds for DisclaimerWarning.
                if (tncShow)
                {
                    if (Message.Show(Message.Type.NetworkDisable, e.CallerAppId, true))
                    {
                        FSLogger.DebugC("NetworkDisable return", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 229);
                        return;
                    }
                    if (Message.Show(Message.Type.DisclaimerWarning, e.CallerAppId, true))
                    {
                        FSLogger.DebugC("DisclaimerWarning return", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 235);
                        return;
                    }
                }
                // Both values are needed. For example, PERFMON_PATH set with PERFMON_LINE_NUM at 0
                // or missing skips the save and goes on to store the control data; a save returns
                // without storing it.
                if (!string.IsNullOrEmpty(perfmonPath) && perfmonLineNum > 0)
                {
                    string format = "Save Perfmon Log : %s1, Line :%d1";
                    string logPath = perfmonPath;
                    FSLogger.DebugC(format, perfmonLineNum, 9999999L, 9999999L, 9999999L, 9999999L, logPath, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 242);
                    FSLogger.SaveLatestLog(perfmonPath, perfmonLineNum);
                    return;
                }
                // The whole control is stored as JSON, including the keys already acted on above.
                string controlJson = JsonConvert.SerializeObject(e.control);
                Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.AppControlData, controlJson);
                FSLogger.DebugC("OnAppControlReceive    ========= END", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnAppControlReceived", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 249);
            }
            // Reached on every path that doesn't return early, including when e.control is null.
            Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.CallerAppId, e.CallerAppId);
        }

        /// <summary>
        /// Returns the configured assistant app ID, replacing an empty value or org.tizen.voice-app
        /// with org.tizen.voice-client; if reading the config throws, the same
        /// org.tizen.voice-client default is returned.
        /// </summary>
        private static string GetCurrentDefaultAssistantAppID()
        {
            string appId = "org.tizen.voice-client";
            try
            {
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.VoiceAssistantAppId, out string vconfAppId);
                FSLogger.DebugC("vconfAppID: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, vconfAppId, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "GetCurrentDefaultAssistantAppID", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 263);
                if (vconfAppId == "org.tizen.voice-app" || string.IsNullOrEmpty(vconfAppId))
                {
                    vconfAppId = "org.tizen.voice-client";
                }
                appId = vconfAppId;
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex, "GetCurrentDefaultAssistantAppID", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 274);
            }
            return appId;
        }

        /// <summary>
        /// Event handler queued from OnAppControlReceived; the event object is ignored, and the
        /// web-app icon update is timed by CheckTime.
        /// </summary>
        public void OnWASIconUpdated(FSEventManager.Object obj)
        {
            using (new CheckTime("OnWASIconUpdated -> FSWebApp", "OnWASIconUpdated", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 282))
            {
                Singleton<WebAppCommon>.GetInstance().OnWASIconUpdated();
            }
        }

        /// <summary>
        /// Order: flag first, then the factory, then audio feedback; StopBPI reverses the last two,
        /// stopping audio before the factory.
        /// </summary>
        private void StartBPI()
        {
            FSLogger.DebugC("StartBPI", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "StartBPI", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 290);
            flagStart = true;
            BPIFactory.GetInstance().Start();
            if (audioFeedback)
            {
                Singleton<AudioFeedback>.GetInstance().Start();
            }
        }

        private void StopBPI()
        {
            FSLogger.DebugC("StopBPI", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "StopBPI", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 301);
            flagStart = false;
            if (audioFeedback)
            {
                Singleton<AudioFeedback>.GetInstance().Stop();
            }
            BPIFactory.GetInstance().Stop();
        }

        /// <summary>
        /// An empty compId or callerId logs and returns without calling ComponentControlManager;
        /// the CheckTime scope times the call, including these early returns.
        /// </summary>
        private void ControlComponent(string callerId, string compId, bool enable)
        {
            using (new CheckTime(string.Format("ControlComponent {0}, {1}, enable :{2}", compId, callerId, enable), "ControlComponent", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 312))
            {
                if (string.IsNullOrEmpty(compId))
                {
                    FSLogger.DebugC("CompID is empty", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "ControlComponent", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 316);
                    return;
                }
                if (string.IsNullOrEmpty(callerId))
                {
                    FSLogger.DebugC("callerId is empty", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "ControlComponent", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 322);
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

        /// <summary>
        /// Only the Vdb state is reset; the managers and BPI stay as built, so a later OnShow
        /// doesn't need OnCreate again.
        /// </summary>
        public void OnHide()
        {
            FSLogger.DebugC("OnHide", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnHide", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 339);
            Singleton<Vdb>.GetInstance().ResetOnHide();
        }

        /// <summary>
        /// Menu-language strings are updated before alm redraws its items, so UpdateAll sees the
        /// new language; alm?. skips the redraw if OnCreate hasn't built the manager.
        /// </summary>
        public void OnLocaleChanged(string changedLocale)
        {
            FSLogger.DebugC("OnLocaleChanged", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnLocaleChanged", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 345);
            Singleton<MenuLanguageUtil>.GetInstance().UpdateMenuLanguage();
            alm?.UpdateAll();
        }

        public void OnLowMemory()
        {
            FSLogger.DebugC("OnLowMemory", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnLowMemory", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 352);
        }

        public void OnPause()
        {
            FSLogger.DebugC("OnPause", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnPause", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 357);
        }

        /// <summary>
        /// Records the resume KPI reference every time and restores focus through alm only when
        /// cntOnResume is already non-zero; the count is logged before it is incremented.
        /// </summary>
        public void OnResume()
        {
            FSLogger.DebugC("OnResume : %d1", cntOnResume, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnResume", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 375);
            FSLogger.CheckTimeC("alm:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, alm.ToString(), null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnResume", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 376);
            Singleton<KPILogger>.GetInstance().SetInReference("resume");
            if (cntOnResume != 0)
            {
                alm?.SetFocusOnShow();
            }
            cntOnResume++;
        }

        /// <summary>
        /// Plays the open sound only when audio feedback was enabled at construction, and resets
        /// the FocusMove key in Vdb to 0 on every show.
        /// </summary>
        public void OnShow()
        {
            FSLogger.DebugC("OnShow", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnShow", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 387);
            if (audioFeedback)
            {
                Singleton<AudioFeedback>.GetInstance().Play(AudioFeedback.Pattern.Home_Open);
            }
            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.FocusMove, 0);
        }

        /// <summary>
        /// Releases what OnCreate built: the context-aware service, the image manager, the app list
        /// manager and the KPI logger instance. Setting the fields to null makes the ?. guards in
        /// other callbacks skip their work afterwards.
        /// </summary>
        public void OnTerminate()
        {
            FSLogger.DebugC("OnTerminate", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "OnTerminate", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Core/Tizen.TV.Service.CoBA.Core/CoBA/CoBAMain.cs", 398);
            // Uses the same support check as the start-up task in OnCreate, so FiniService runs
            // only where InitService could have run.
            if (FSSystemProperty.IsContextAwareSupport)
            {
                ContextAwareManager.FiniService();
            }
            imageManagerBPI.Destroy();
            imageManagerBPI = null;
            alm.Finish();
            alm = null;
            KPILogger.ReleaseInstance();
        }
    }
}
