/*
 * Links a phone-driven setup session to the TV wizard pages. It watches vconf keys for easy-setup
 * and IoT thing state, and registers itself on the TCP "oobe" channel of MobileConnectionManager
 * once the IoT thing reports ready. JSON requests from the phone are routed by their "step" field
 * to a Process method, which replies on the same channel, passes the raw JSON to the registered
 * IWizardMobilePage with that key, or stays silent when a native page owns the step. Status and
 * RealConnected hold the connection state, and every change is pushed to all registered pages. A
 * 120 second timer marks a silent connection as Delaying, and a 500 ms timer defers some requests
 * that arrive while the connection is being restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Tizen.TV.Logger;
using Tizen.TV.Application.Window;
using Tizen.TV.Service.Wizard.Core.Utils;
namespace Tizen.TV.Service.Wizard.Core
{
    internal class WizardMobileConnectManager : Singleton<WizardMobileConnectManager>, IMobileConnectionListner
    {
        /// <summary>
        /// Changes to this key reach ChangeHandler, but only EASY_SETUP_STATUS_VCONF has a branch
        /// there, so a change here only produces log lines.
        /// </summary>
        private const string NETWORK_STATUS_VCONF = "db/wizard/network_setting_status";
        private const string WIZARD_SETTING_BY_MOBILE = "db/wizard/setting_by_mobile";
        /// <summary>
        /// Holds a JSON object whose "page" and "mobilename" fields drive ChangeHandler.
        /// OnDelayingTimer, CloudConnectionChanged and ProcessExitRequest also read the phone's
        /// name from it.
        /// </summary>
        private const string EASY_SETUP_STATUS_VCONF = "db/easysetup/mobile_oobe";
        /// <summary>
        /// Compared against IOT_THING_STATUS_READY both at start-up and in the change callback,
        /// before the TCP handler is registered.
        /// </summary>
        private const string IOT_THING_STATUS = "memory/iot/thing/thing_status";
        private const int IOT_THING_STATUS_READY = 1;
        private const string CHANNEL = "oobe";
        private const string TV_NAME_VCONF = "db/menu/network/devicename/tv_name";
        /// <summary>
        /// Milliseconds without a phone message before OnDelayingTimer moves the connection from an
        /// active state to Delaying: 120000 ms is two minutes.
        /// </summary>
        private const int WIZARD_DELAYING_TIME = 120000;
        /// <summary>
        /// Milliseconds that a deferred notifyPageChanged or exit request waits in Step and
        /// ReceivedData before OnMessageTimer runs it.
        /// </summary>
        private const int WIZARD_MESSAGE_TIME = 500;
        /// <summary>
        /// Header values of the last initialize request. SendGetPageList copies them into its
        /// reply, which can be sent later than the request itself.
        /// </summary>
        private string InitializeStep;
        private Timer TimeoutDelaying = null;
        private Timer MessageDelaying = null;
        /// <summary>
        /// Unconnected, EasySetup, IoTCloud or Delaying. IsMobileConnected treats every value
        /// except Unconnected as connected.
        /// </summary>
        private MobileConnectionStatuses Status = MobileConnectionStatuses.Unconnected;
        /// <summary>
        /// Set when the easy-setup key reports "setting" or when a MobileInitial wizard starts, and
        /// cleared on disconnect and exit. While Status is Unconnected, only a true value lets a
        /// phone message promote the session to IoTCloud.
        /// </summary>
        private bool RealConnected = false;
        /// <summary>
        /// featureVersion string from the initialize request. It is returned by GetMobileVersion
        /// and sent back in the TV-initiated exit message.
        /// </summary>
        private string Version = "";
        /// <summary>
        /// Numeric version from the initialize request, used as the version of the TV-initiated
        /// exit message.
        /// </summary>
        private double OriVersion = 0.0;
        private string CurrentPageName = "";
        /// <summary>
        /// Set when a message arrives during a reconnection, either Unconnected with RealConnected
        /// or Delaying. It makes notifyPageChanged and exit wait for the message timer, and
        /// OnMobileConnectionEvent clears it after each dispatch.
        /// </summary>
        private bool IsExceptionCase = false;
        /// <summary>
        /// Step and ReceivedData hold the one request deferred by ResetMessageTimer. A second
        /// deferred request before the timer fires overwrites both.
        /// </summary>
        private string Step = "";
        private string ReceivedData = "";
        /// <summary>
        /// Page names from the phone's list that the TV can show, rebuilt on each getPageList
        /// initialize request.
        /// </summary>
        private List<string> VisiblePageList = null;
        /// <summary>
        /// The phone's full page list from the last initialize request. Its order decides the order
        /// of the getPageList reply.
        /// </summary>
        private List<string> MobilePageList = null;
        /// <summary>
        /// Registered TV pages keyed by page name. Phone steps and condition targets are matched
        /// against these keys.
        /// </summary>
        private Dictionary<string, IWizardMobilePage> pagelist = new Dictionary<string, IWizardMobilePage>();
        /// <summary>
        /// Pages answered by native code. When a step or target is in this list and no registered
        /// page matched, no reply is sent from here.
        /// </summary>
        private List<string> NativePageList = null;
        /// <summary>
        /// Together with InitializeStep, these are copied from the initialize request so a delayed
        /// SendGetPageList can echo the phone's header.
        /// </summary>
        private int InitializeSeqNum = 0;
        private double InitializeVersion = 0.0;

        /// <summary>
        /// Clears the setting-by-mobile flag as soon as the singleton is created, so a value left
        /// from an earlier run is not seen as an active phone session.
        /// </summary>
        public WizardMobileConnectManager()
        {
            Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 0);
        }

        /// <summary>
        /// Adds pages without replacing: if a key is already registered, the first page kept for it
        /// wins and the new one is only logged.
        /// </summary>
        public void RegisterPageForMobile(Dictionary<string, IWizardMobilePage> pages)
        {
            FSLogger.Info("RegisterPageForMobile");
            foreach (KeyValuePair<string, IWizardMobilePage> item in pages)
            {
                FSLogger.Info("item.Key :" + item.Key);

                if (pagelist.ContainsKey(item.Key))
                {
                    FSLogger.Info("already contained :" + item.Key);
                    continue;
                }

                FSLogger.Info(string.Format("key:{0}, value:{1}", item.Key, item.Value));
                pagelist.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Replaces the native page list with a copy of the given names. Later changes to the
        /// caller's list do not affect it.
        /// </summary>
        public void RegisterNativePageList(List<string> pages)
        {
            if (NativePageList == null)
            {
                NativePageList = new List<string>();
                NativePageList.AddRange(pages);
            }
            else
            {
                NativePageList.Clear();
                NativePageList.AddRange(pages);
            }
        }
        /// <summary>
        /// Registers this object with MobileConnectionManager right away when the IoT thing status
        /// is already ready. Otherwise it waits for IOTStatusChangedHandler to do so. Failures are
        /// only logged.
        /// </summary>
        private void InitializeIOTThing()
        {
            try
            {
                int iotStatus=0;
                Vconf.GetInt(IOT_THING_STATUS, out iotStatus);
                FSLogger.Info(string.Format("iotStatus:{0}", iotStatus));
                if (iotStatus == IOT_THING_STATUS_READY)
                {
                    Singleton<MobileConnectionManager>.GetInstance().RegisterMobileConnectionHandler(this, MobileConnectionType.Tcp, CHANNEL);
                }
                else
                {
                    Vconf.NotifyKeyChanged(IOT_THING_STATUS, IOTStatusChangedHandler, IntPtr.Zero);
                }
            }
            catch (Exception e)
            {
                FSLogger.Info(string.Format("Exception is occurred:{0}", e));
            }
        }
        /// <summary>
        /// Resets the session, subscribes to easy-setup and network key changes, and for a
        /// MobileInitial wizard starts at once in a pending state. In that state Status stays
        /// Unconnected but RealConnected is true and the delaying timer runs, so the first phone
        /// message promotes the session to IoTCloud in OnMobileConnectionEvent.
        /// </summary>
        public void Initialize()
        {
            FSLogger.Info("Initialize");
            Status = MobileConnectionStatuses.Unconnected;
            Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 0);
            if (Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.MobileInitial)
            {
                InitializeIOTThing();
            }
            // Both keys share ChangeHandler, which reads the changed key's name from the node to
            // tell them apart.
            Vconf.NotifyKeyChanged(EASY_SETUP_STATUS_VCONF, ChangeHandler, IntPtr.Zero);
            Vconf.NotifyKeyChanged(NETWORK_STATUS_VCONF, ChangeHandler, IntPtr.Zero);
            if (Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.MobileInitial)
            {
                Status = MobileConnectionStatuses.Unconnected;
                RealConnected = true;
                Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 2);
                ResetDelayingTimer();
                // Only pages already registered receive this call, so pages added later miss the
                // pending-connection notice.
                foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                {
                    item.Value.OnMobileConnected(MobileConnectionStatuses.Unconnected);
                }
            }
        }
        /// <summary>
        /// Unregisters the channel handler, drops all pages, clears the flag, stops the vconf
        /// callbacks and disposes both timers. All steps run in order inside one try, so an
        /// exception skips the remaining steps and is only logged.
        /// </summary>
        public void Destroy()
        {
            try
            {
                Singleton<MobileConnectionManager>.GetInstance().UnregisterMobileConnectionHandler(this, MobileConnectionType.Tcp, CHANNEL);
                if (pagelist != null)
                {
                    pagelist.Clear();
                }
                Status = MobileConnectionStatuses.Unconnected;
                Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 0);
                Vconf.IgnoreKeyChanged(EASY_SETUP_STATUS_VCONF, ChangeHandler);
                Vconf.IgnoreKeyChanged(NETWORK_STATUS_VCONF, ChangeHandler);
                Vconf.IgnoreKeyChanged(IOT_THING_STATUS, IOTStatusChangedHandler);
                TimeoutDelaying.Stop();
                TimeoutDelaying.Dispose();
                TimeoutDelaying = null;
                MessageDelaying.Stop();
                MessageDelaying.Dispose();
                MessageDelaying = null;
            }
            catch (Exception e)
            {
                FSLogger.Error("Exception:" + e.Message);
            }
        }

        /// <summary>
        /// Returns true for EasySetup, IoTCloud and Delaying alike, not only for a live cloud link.
        /// </summary>
        public bool IsMobileConnected()
        {
            FSLogger.Info(string.Format("IsMobileConnected:{0}", Status));
            return (Status == MobileConnectionStatuses.Unconnected ? false : true);
        }

        public string GetMobileVersion()
        {
            FSLogger.Info("GetMobileVersion:[" + Version + "]");
            return Version;
        }

        /// <summary>
        /// Ends the session from the TV side. The phone is sent an exit message only in IoTCloud or
        /// Delaying, not in EasySetup. Afterwards every page gets OnMobileUnConnected with an empty
        /// name and the TVBackKey reason. Returns at once when already Unconnected.
        /// </summary>
        public void SetUnConnectedByTV()
        {
            if (Status == MobileConnectionStatuses.Unconnected)
            {
                return;
            }
            if (Status == MobileConnectionStatuses.IoTCloud || Status == MobileConnectionStatuses.Delaying)
            {
                ExitRequestData exitRequestData = new ExitRequestData();
                exitRequestData.version = OriVersion;
                exitRequestData.featureVersion = Version;
                exitRequestData.step = "exit";
                // Fixed sequence number for this TV-initiated message. It is not taken from any
                // request.
                exitRequestData.seqNum = 3;
                exitRequestData.submit = new ExitRequestData.Submit();
                exitRequestData.submit.action = "exit";
                string json = JsonConvert.SerializeObject(exitRequestData);
                FSLogger.Info("exitRequestData:" + json);
                Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);
            }
            Status = MobileConnectionStatuses.Unconnected;
            RealConnected = false;
            Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 0);
            Screensaver.Reset();
            foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
            {
                var page = item.Value;
                page.OnMobileUnConnected("", MobileUnConntionReasons.TVBackKey);
            }
        }
        /// <summary>
        /// Stores the name only. GetTVCurrentPageName returns it, and nothing in this class changes
        /// it.
        /// </summary>
        public void SetTVCurrentPage(string name)
        {
            CurrentPageName = name;
        }
        public string GetTVCurrentPageName()
        {
            return CurrentPageName;
        }
        /// <summary>
        /// Runs on each change of the IoT thing status key. On the ready value it registers the
        /// channel handler and removes itself, so registration happens once per wait.
        /// </summary>
        private void IOTStatusChangedHandler(IntPtr node, IntPtr userData)
        {
            try
            {
                int iotStatus = 0;
                Vconf.GetInt(IOT_THING_STATUS, out iotStatus);
                FSLogger.Info(string.Format("iotStatus:{0}", iotStatus));
                if (iotStatus == IOT_THING_STATUS_READY)
                {
                    Singleton<MobileConnectionManager>.GetInstance().RegisterMobileConnectionHandler(this, MobileConnectionType.Tcp, CHANNEL);
                    Vconf.IgnoreKeyChanged(IOT_THING_STATUS, IOTStatusChangedHandler);
                }
            }
            catch (Exception e)
            {
                FSLogger.Info(string.Format("Exception is occurred:{0}", e));
            }
        }
        /// <summary>
        /// Reacts to easy-setup and network key changes unless a cloud session is active. Network
        /// changes fall through with no action. For the easy-setup key the JSON "page" value
        /// decides what happens: "setting" and "disconnect" go first to the "wizard-error" page,
        /// "complete" and "exit" go only to the "wizard-progress" page, and "connecting" may reload
        /// the promotion page.
        /// </summary>
        private void ChangeHandler(IntPtr key, IntPtr data)
        {
            try
            {
                FSLogger.Info("ChangeHandler");
                // The callback gets a pointer to a native key node. It is marshalled to read the
                // key's name as an ANSI string.
                VconfKeyNode node = Marshal.PtrToStructure<VconfKeyNode>(key);
                string keyname = Marshal.PtrToStringAnsi(node.keyname);

                FSLogger.Info("keyname: " + keyname);

                // While the cloud session is active, easy-setup changes are ignored, so a late
                // "disconnect" here cannot end that session.
                if (Status == MobileConnectionStatuses.IoTCloud)
                {
                    FSLogger.Info("CONNECTED_IOT_CLOUD");
                    return;
                }

                if (keyname == EASY_SETUP_STATUS_VCONF)
                {
                    string value = Vconf.GetString(EASY_SETUP_STATUS_VCONF);
                    FSLogger.Info("string = " + value);
                    // A missing "page" or "mobilename" field makes ToString fail on null. The
                    // outer catch logs that and nothing is updated.
                    JObject root = JObject.Parse(value);
                    string page = root["page"].ToString();
                    string mobileName = root["mobilename"].ToString();
                    FSLogger.Info("page:" + page);
                    if (page == "setting" || page == "disconnect")
                    {
                        Screensaver.Reset();
                        foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                        {
                            if (item.Key == "wizard-error")
                            {
                                item.Value.OnMessageFromMobile(value);
                                break;
                            }
                        }
                    }
                    else if (page == "complete" || page == "exit")
                    {
                        foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                        {
                            if (item.Key == "wizard-progress")
                            {
                                item.Value.OnMessageFromMobile(value);
                                break;
                            }
                        }
                    }
                    else if (page == "connecting")
                    {
                        FSLogger.Info("db/easysetup/mobile_oobe is connecting.");
                        // Reloads the promotion page only when it is the current page of an OOBE
                        // wizard. In every case the method returns without changing the connection
                        // state.
                        if (Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.OOBE && Singleton<WizardContext>.GetInstance().CurrentPageName == "mobile-promotion")
                        {
                            Screensaver.Reset();
                            WizardPageControl.GotoSpecificPage("mobile-promotion");
                        }
                        return;
                    }
                    // Only "setting" and "disconnect" reach this point, since "connecting"
                    // returned and "complete"/"exit" match neither branch below.
                    if (page == "setting")
                    {
                        Status = MobileConnectionStatuses.EasySetup;
                        RealConnected = true;
                        foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                        {
                            item.Value.OnMobileConnected(MobileConnectionStatuses.EasySetup);
                        }
                        // In OOBE, the channel handler is registered only after the easy-setup
                        // connection is confirmed. A MobileInitial wizard registers it in
                        // Initialize instead.
                        if (Singleton<WizardContext>.GetInstance().WizardType == SetupTypes.OOBE)
                        {
                            InitializeIOTThing();
                        }
                    }
                    else if (page == "disconnect")
                    {
                        Status = MobileConnectionStatuses.Unconnected;
                        RealConnected = false;
                        Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 0);
                        foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                        {
                            // The phone's name from the same JSON is passed along with the
                            // EasySetupPINFailed reason.
                            item.Value.OnMobileUnConnected(mobileName, MobileUnConntionReasons.EasySetupPINFailed);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("Exception:" + e.Message);
            }
        }
        /// <summary>
        /// Fires once when the delaying timer expires. If a session is active, it moves to
        /// Delaying, disposes the timer and tells every page, with the phone's name read from the
        /// easy-setup key. The disposed timer is set to null so the next ResetDelayingTimer creates
        /// a fresh one.
        /// </summary>
        private void OnDelayingTimer()
        {
            FSLogger.Info("OnDelayingTimer");
            try
            {
                if (Status != MobileConnectionStatuses.Unconnected)
                {
                    Status = MobileConnectionStatuses.Delaying;
                    TimeoutDelaying.Stop();
                    TimeoutDelaying.Dispose();
                    TimeoutDelaying = null;
                    
                    string easySetupStr = Vconf.GetString(EASY_SETUP_STATUS_VCONF);
                    FSLogger.Info("easySetupStr:" + easySetupStr);
                    JObject root = JObject.Parse(easySetupStr);

                    string mobileName = root["mobilename"].ToString();
                    FSLogger.Info("mobileName:" + mobileName);
                    foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                    {
                        item.Value.OnMobileDelaying(mobileName);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("Exception:" + e.Message);
            }
        }
        /// <summary>
        /// Runs the request that OnMobileConnectionEvent deferred, by deserializing ReceivedData
        /// again according to Step. Any other Step is only logged.
        /// </summary>
        private void OnMessageTimer()
        {
            FSLogger.Info("Step = " + Step + ", ReceivedData = " + ReceivedData);
            try
            {
            if (Step == "notifyPageChanged")
            {
                NotifyPageChangedRequestData notifyPageChangedRequestData = JsonConvert.DeserializeObject<NotifyPageChangedRequestData>(ReceivedData);
                if (notifyPageChangedRequestData != null)
                {
                    ProcessNotifyPageChangedRequest(notifyPageChangedRequestData);
                }
            }
            else if (Step == "exit")
            {
                ExitRequestData exitRequestData = JsonConvert.DeserializeObject<ExitRequestData>(ReceivedData);
                if (exitRequestData != null)
                {
                    ProcessExitRequest(exitRequestData);
                }
            }
            else
            {
                FSLogger.Error("Error state!");
            }
            }
            catch (Exception e)
            {
                FSLogger.Error("Exception:" + e.Message);
            }
            // Outside the try, so the timer is disposed even when processing threw, and the next
            // deferred request starts a new one.
            if (MessageDelaying != null)
            {
                MessageDelaying.Stop();
                MessageDelaying.Dispose();
                MessageDelaying = null;
            }
        }
        /// <summary>
        /// Handles the phone's "Connection" report, for OOBE and MobileInitial wizards only. FALSE
        /// always ends the session with the IoTCloudFailed reason. TRUE starts a cloud session only
        /// when a real connection exists and no cloud or delaying state is already active.
        /// </summary>
        private void CloudConnectionChanged(bool connected)
        {
            FSLogger.Info(string.Format("connected:{0}", connected));
            if (Singleton<WizardContext>.GetInstance().WizardType != SetupTypes.OOBE &&  Singleton<WizardContext>.GetInstance().WizardType != SetupTypes.MobileInitial)
            {
                FSLogger.Error("this type wizard is NOT supported");
                return;
            }
            if (!connected)
            {
                // RealConnected is not cleared here, unlike the exit paths. A later phone message
                // while Unconnected can still promote the session.
                Status = MobileConnectionStatuses.Unconnected;
                Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 0);
                string easySetupStr = Vconf.GetString(EASY_SETUP_STATUS_VCONF);

                JObject root = JObject.Parse(easySetupStr);
                if (root == null)
                {
                    FSLogger.Error("<<WARN: NOT JSON TYPE MESSAGE>>");
                    return;
                }
                string mobileName = root["mobilename"].ToString();
                FSLogger.Info("mobileName:" + mobileName);
                foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                {
                    item.Value.OnMobileUnConnected(mobileName, MobileUnConntionReasons.IoTCloudFailed);
                }
                return;
            }
            
            // Repeated TRUE reports are ignored while IoTCloud or Delaying. A report with no prior
            // "setting" or MobileInitial start is also ignored.
            if (Status == MobileConnectionStatuses.IoTCloud || Status == MobileConnectionStatuses.Delaying || !RealConnected)
            {
                return;
            }
            Status = MobileConnectionStatuses.IoTCloud;
            Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 2);
            ResetDelayingTimer();
            foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
            {
                item.Value.OnMobileConnected(MobileConnectionStatuses.IoTCloud);
            }
        }

        /// <summary>
        /// Entry point for every phone message on the oobe channel. A "Connection" field is handled
        /// on its own. Otherwise the connection state is refreshed: a pending session is promoted
        /// to IoTCloud, and an active one restarts the timer or recovers from Delaying. The message
        /// is then dispatched by "step", and unknown steps go to ProcessSendMessageRequest. Any
        /// exception, including a missing "step", is logged and the message is dropped.
        /// </summary>
        public void OnMobileConnectionEvent(MobileConnectionType connectionType, string channelName, string data)
        {
            try
            {
                FSLogger.Info("data:" + data);
                JObject root = JObject.Parse(data);
                if (root == null)
                {
                    FSLogger.Error("mobileData is null");
                    return;
                }

                if (root["Connection"] != null)
                {
                    string connection = root["Connection"].ToString();
                    if (!string.IsNullOrEmpty(connection))
                    {
                        // Only the exact text "TRUE" counts as connected. Any other non-empty
                        // value, for example "true", is treated as a disconnect.
                        CloudConnectionChanged(connection.Equals("TRUE") ? true : false);
                    }
                    return;
                }

                // An Unconnected status with RealConnected true is the pending state left by
                // Initialize or a cloud FALSE report. The message itself re-establishes the cloud
                // session.
                if (Status == MobileConnectionStatuses.Unconnected)
                {
                    if (!RealConnected)
                    {
                        FSLogger.Error("already mobile oobe exit.");
                        return;
                    }
                    Status = MobileConnectionStatuses.IoTCloud;
                    Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 2);
                    ResetDelayingTimer();
                    // Marks this message as arriving during a reconnection. notifyPageChanged and
                    // exit below are then deferred until after the pages handle OnMobileConnected.
                    IsExceptionCase = true;
                    foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                    {
                        item.Value.OnMobileConnected(MobileConnectionStatuses.IoTCloud);
                    }
                }
                else
                {
                    // In an active state this restarts the delaying timer. From Delaying it also
                    // sets IsExceptionCase and returns to IoTCloud.
                    ResetConnectStatus();
                }

                string step = root["step"].ToString();
                FSLogger.Info("step:" + step);

                if (step.Equals("initialize"))
                {
                    Screensaver.Reset();
                    InitializeRequestData initializeRequestData = JsonConvert.DeserializeObject<InitializeRequestData>(data);
                    if (initializeRequestData != null)
                    {
                        ProcessInitializeRequest(initializeRequestData);
                    }
                }
                else if (step.Equals("checkToSkip"))
                {
                    CheckToSkipRequestData checkToSkipRequestData = JsonConvert.DeserializeObject<CheckToSkipRequestData>(data);
                    if (checkToSkipRequestData != null)
                    {
                        ProcessCheckToSkipRequest(checkToSkipRequestData);
                  
                    }
                }
                else if (step.Equals("yourTvNamePage"))
                {
                    YourTvNamePageRequestData yourTvNamePageRequestData = JsonConvert.DeserializeObject<YourTvNamePageRequestData>(data);
                    if (yourTvNamePageRequestData != null)
                    {
                        ProcessYourTvNamePageRequestData(yourTvNamePageRequestData);
                    }
                }
                else if (step.Equals("notifyPageChanged"))
                {
                    NotifyPageChangedRequestData notifyPageChangedRequestData = JsonConvert.DeserializeObject<NotifyPageChangedRequestData>(data);
                    if (notifyPageChangedRequestData != null)
                    {
                        Screensaver.Reset();
                        // A deferred request is handled by OnMessageTimer after
                        // WIZARD_MESSAGE_TIME; no reply is sent before then.
                        if (IsExceptionCase)
                        {
                            Step = step;
                            ReceivedData = data;
                            ResetMessageTimer();
                        }
                        else
                        {
                            ProcessNotifyPageChangedRequest(notifyPageChangedRequestData);
                        }
                    }
                }
                else if (step.Equals("condition"))
                {
                    ConditionRequestData conditionRequestData = JsonConvert.DeserializeObject<ConditionRequestData>(data);
                    if (conditionRequestData != null)
                    {
                        ProcessConditionRequest(conditionRequestData);
                    }
                }
                else if (step.Equals("exit"))
                {
                    ExitRequestData exitRequestData = JsonConvert.DeserializeObject<ExitRequestData>(data);
                    if (exitRequestData != null)
                    {
                        Screensaver.Reset();
                        if (IsExceptionCase)
                        {
                            Step = step;
                            ReceivedData = data;
                            ResetMessageTimer();
                        }
                        else
                        {
                            ProcessExitRequest(exitRequestData);
                        }
                    }
                }
                else
                {
                    ProcessSendMessageRequest(data);
                }
                // Cleared after every dispatch that does not throw, so the flag applies only to
                // the message that set it.
                IsExceptionCase = false;
            }
            catch (Exception e)
            {
                FSLogger.Error("Exception:" + e.Message);
            }
        }

        /// <summary>
        /// Records the request header, then, for the getPageList action, builds VisiblePageList. A
        /// phone page is kept when a registered page with that name is active for mobile, or when
        /// no match is found and IsMobileOnlyPage accepts it. The reply is sent now only if a
        /// native list is registered; otherwise SendGetPageList must be called later with one.
        /// </summary>
        private void ProcessInitializeRequest(InitializeRequestData initializeRequestData)
        {
            try
            {
                FSLogger.Info("ProcessInitializeRequest");
                OriVersion = initializeRequestData.version;
                Version = initializeRequestData.featureVersion;
                InitializeSeqNum = initializeRequestData.seqNum;
                InitializeStep = initializeRequestData.step;
                InitializeVersion = initializeRequestData.version;
                // The header fields above are stored even for other actions. A later
                // SendGetPageList would then echo this request's header.
                if (initializeRequestData.request.action != "getPageList")
                {
                    FSLogger.Info("action is NOT getPageList");
                    return;
                }
                if (VisiblePageList == null)
                {
                    VisiblePageList = new List<string>();
                }
                else
                {
                    VisiblePageList.Clear();
                }
                if (MobilePageList == null)
                {
                    MobilePageList = new List<string>();
                }
                else
                {
                    MobilePageList.Clear();
                }
                MobilePageList = initializeRequestData.request.data.list.ToList();

                Dictionary<string, PageData> allPageList = Singleton<WizardAppManager>.GetInstance().AllPageList;
                foreach (string item in initializeRequestData.request.data.list)
                {
                    bool found = false;
                    foreach (KeyValuePair<string, IWizardMobilePage> pair in pagelist)
                    {
                        if (item.Equals(pair.Key) && pair.Value.WhetherActivityForMobile())
                        {
                            VisiblePageList.Add(item);
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        foreach (KeyValuePair<string, PageData> pair in allPageList)
                        {
                            if (item.Equals(pair.Value))
                            {
                                found = true;
                                VisiblePageList.Add(item);
                                break;
                            }
                        }

                        // Names matched by no registered or known page count as mobile-only and
                        // stay visible, except the one name IsMobileOnlyPage excludes.
                        if (IsMobileOnlyPage(found, item))
                        {
                            FSLogger.Info("mobileOnlyPage:" + item);
                            VisiblePageList.Add(item);
                        }
                    }
                }

                if (NativePageList != null)
                {
                    SendGetPageList(NativePageList);
                }
            }
            catch (Exception e)
            {
                FSLogger.Info(string.Format("Exception is occurred:{0}", e));
            }
        }

        /// <summary>
        /// True when the page was not found among TV pages and is not the excluded registration
        /// page name. For example, (false, "x") gives true, and (true, "x") gives false.
        /// </summary>
        private bool IsMobileOnlyPage(bool found, string pageName)
        {
            FSLogger.Info(string.Format("found:{0}, pageName:{1}", found, pageName));
            if (found || pageName == "ug-sso-tv-registration-page")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replies to the stored initialize request with the phone's pages that appear in both
        /// VisiblePageList and nativePageList, in the phone's order. For example, mobile [a,b,c],
        /// visible [a,c], native [c] gives [c]. A name listed twice by the phone is listed twice in
        /// the reply. Returns without sending when no getPageList request has been processed.
        /// </summary>
        public void SendGetPageList(List<string> nativePageList)
        {
            if (VisiblePageList == null || MobilePageList == null)
            {
                FSLogger.Error("Not get the nativePageList or MobilePageList!!");
                return;
            }
            FSLogger.Info("MobilePageList:" + String.Join(",", MobilePageList));
            FSLogger.Info("nativePageList:" + String.Join(",", nativePageList));
            FSLogger.Info("VisiblePageList:" + String.Join(",", VisiblePageList));

            List<string> list = new List<string>();
            foreach (string item in MobilePageList)
            {
                foreach (string visiblePageName in VisiblePageList)
                {
                    bool found = false;
                    foreach (string nativePageName in nativePageList)
                    {
                        if (item.Equals(visiblePageName) && item.Equals(nativePageName))
                        {
                            list.Add(item);
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }

            InitializeResponseData initializeResponseData = new InitializeResponseData();
            initializeResponseData.error = "0";
            initializeResponseData.featureVersion = Version;
            initializeResponseData.seqNum = InitializeSeqNum;
            initializeResponseData.step = InitializeStep;
            initializeResponseData.version = InitializeVersion;
            initializeResponseData.response = new InitializeResponseData.Response();
            initializeResponseData.response.action = "getPageList";
            initializeResponseData.response.data = new InitializeResponseData.Data();
            initializeResponseData.response.data.list = list.ToList();
            initializeResponseData.response.data.modelid = WizardConfigUtil.GetModelID();
            // The ".utf8" suffix is removed from the language value before it is sent as the
            // locale.
            initializeResponseData.response.data.locale = WizardConfigUtil.GetCurrentLanguage().Replace(".utf8", "");
            initializeResponseData.response.data.firmcode = WizardConfigUtil.GetFirmCode();
            initializeResponseData.response.data.duid = WizardConfigUtil.GetDUID();
            initializeResponseData.response.data.mvpdAutoDetection = WizardFeatureUtil.IsSupportAutoDetection() ? "on" : "off";
            initializeResponseData.response.data.isSupportOC = (WizardFeatureUtil.GetTVModelType() == TVModelType.Commercial) ? "no" : "yes";
            // ISDB is sent as "4". Every other standard is sent as its enum's integer value
            // written as a string.
            initializeResponseData.response.data.dtvStandardType = (WizardAntennaUtil.GetDTVStandard() == WizardAntennaUtil.TVStandardType.ISDB) ? "4" :
                ((int)WizardAntennaUtil.GetDTVStandard()).ToString();
            initializeResponseData.response.data.smartHubCountry = WizardConfigUtil.GetCountryCode();
            initializeResponseData.response.data.isSupportSC = WizardFeatureUtil.FlagSupportSmartControl() ? "yes" : "no";
            initializeResponseData.response.data.isSupportIRBlaster = WizardFeatureUtil.FlagSupportIRBlasterForBuiltIn() ? "yes" : "no";
            initializeResponseData.response.data.isEUType = WizardFeatureUtil.CheckDVB();
            initializeResponseData.response.data.wizardVersion = GetWizardVersion();

            string json = JsonConvert.SerializeObject(initializeResponseData);
            FSLogger.Info("ResponseData:" + json);
            Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);
        }
        
        
        /// <summary>
        /// Reads the whole version file, preferring the copy under /opt when it exists. The text is
        /// returned as-is, with no trimming, so a trailing newline in the file stays in the value.
        /// If the file cannot be opened, the exception reaches the caller.
        /// </summary>
        private string GetWizardVersion()
        {
            string strFilePath = "/usr/apps/com.quavilor.tv.wizard/version.txt";
            if (File.Exists("/opt" + strFilePath))
            {
                strFilePath = "/opt" + strFilePath;
            }

            using (FileStream fileStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
            {
                byte[] buffer = new byte[fileStream.Length];
                int restData = (int)fileStream.Length;
                int offset = 0;
                // Read may return fewer bytes than asked for, so the loop keeps reading until the
                // file length is filled or a read returns 0.
                while (restData > 0)
                {
                    int reqlen = fileStream.Read(buffer, offset, restData);
                    if (reqlen == 0)
                    {
                        break;
                    }
                    offset += reqlen;
                    restData -= reqlen;
                }

                // Decodes with Encoding.Default. If the loop ended early, the unread tail of the
                // buffer is still zero bytes and is decoded too.
                String version = Encoding.Default.GetString(buffer);
                FSLogger.Info("version:" + version);
                return version;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the registered native names. When no native list is
        /// registered, an exception is logged and the result is false.
        /// </summary>
        private bool HasNativePage(string nativePage)
        {
            if (NativePageList == null)
            {
                FSLogger.Exception(new Exception("NativePageList should be NOT null"));
                return false;
            }
            foreach (string item in NativePageList)
            {
                if (item == nativePage)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Walks the phone's candidate pages in order and picks the first one the TV should show.
        /// Native pages are passed over but remembered. A registered page is chosen if it declines
        /// to skip for the mapped direction. An unregistered, non-native page is chosen as
        /// mobile-only. With no pick, native code answers if a native page was seen; otherwise an
        /// error reply is sent.
        /// </summary>
        private void ProcessCheckToSkipRequest(CheckToSkipRequestData checkToSkipRequestData)
        {
            FSLogger.Info("ProcessCheckToSkipRequest");
            string nextPageName = "";
            bool natievePage = false;
            foreach (string item in checkToSkipRequestData.request.data.list)
            {
                // The native check comes first, so a name that is both native and registered is
                // treated as native and never asked about skipping.
                if (HasNativePage(item))
                {
                    natievePage = true;
                    continue;
                }

                bool found = false;
                bool foundContinue = true;
                foreach (KeyValuePair<string, IWizardMobilePage> pair in pagelist)
                {
                    if (pair.Key == item)
                    {
                        found = true;
                        WizardAppUtil wizardAppUtil = new WizardAppUtil();
                        // The direction string is looked up by indexer, so an unknown direction
                        // throws. The exception is caught in OnMobileConnectionEvent and no reply
                        // is sent.
                        if (!pair.Value.WhetherSkipForMobile(wizardAppUtil.PageMovingDir[checkToSkipRequestData.request.data.direction]))
                        {
                            nextPageName = pair.Key;
                            foundContinue = false;
                            FSLogger.Info("nextPageName:" + nextPageName);
                            break;
                        }
                    }
                }
                // For example, [nativeA, regB (skips), newC] gives newC: nativeA sets the native
                // flag, regB is found and skipped, and newC is found nowhere, so it is
                // mobile-only.
                if (IsMobileOnlyPage(found, item))
                {
                    nextPageName = item;
                    FSLogger.Info("nextPageName:" + nextPageName);
                    break;
                }
                if (!foundContinue)
                {
                    break;
                }
            }

            CheckToSkipResponseData checkToSkipResponseData = new CheckToSkipResponseData();
            checkToSkipResponseData.featureVersion = checkToSkipRequestData.featureVersion;
            checkToSkipResponseData.seqNum = checkToSkipRequestData.seqNum;
            checkToSkipResponseData.step = checkToSkipRequestData.step;
            checkToSkipResponseData.version = checkToSkipRequestData.version;
            if (string.IsNullOrEmpty(nextPageName))
            {
                if (natievePage)
                {
                    FSLogger.Info("It should be treated by Native");
                    return;
                }
                checkToSkipResponseData.error = "1";
                checkToSkipResponseData.response = new CheckToSkipResponseData.Response();
                checkToSkipResponseData.response.action = "checkToSkip";
                checkToSkipResponseData.response.data = "Not Found. there is no next/prev page";
            }
            else
            {
                checkToSkipResponseData.error = "0";
                checkToSkipResponseData.response = new CheckToSkipResponseData.Response();
                checkToSkipResponseData.response.action = "checkToSkip";
                checkToSkipResponseData.response.data = nextPageName;
            }
            string json = JsonConvert.SerializeObject(checkToSkipResponseData);
            FSLogger.Info("ResponseData:" + json);
            Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);
        }
        /// <summary>
        /// Tells every registered page about the phone's page change, with the direction mapped
        /// through PageMovingDir, then replies OK. The reply is sent only after all pages have
        /// handled the change.
        /// </summary>
        private void ProcessNotifyPageChangedRequest(NotifyPageChangedRequestData notifyPageChangedRequestData)
        {
            FSLogger.Info("ProcessNotifyPageChangedRequest");
            if (notifyPageChangedRequestData.request.action != "notifyPageChanged")
            {
                FSLogger.Info("action is NOT notifyPageChanged");
                return;
            }

            foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
            {
                WizardAppUtil wizardAppUtil = new WizardAppUtil();
                PageMovingDirections moveDir = wizardAppUtil.PageMovingDir[notifyPageChangedRequestData.request.data.direction];
                string currentPage = notifyPageChangedRequestData.request.data.currentPage;
                string previousPage = notifyPageChangedRequestData.request.data.previousPage;
                item.Value.OnStepChangedForMobile(currentPage, previousPage, moveDir);
            }

            NotifyPageChangedResponseData notifyPageChangedResponseData = new NotifyPageChangedResponseData();
            notifyPageChangedResponseData.featureVersion = notifyPageChangedRequestData.featureVersion;
            notifyPageChangedResponseData.seqNum = notifyPageChangedRequestData.seqNum;
            notifyPageChangedResponseData.step = notifyPageChangedRequestData.step;
            notifyPageChangedResponseData.version = notifyPageChangedRequestData.version;
            notifyPageChangedResponseData.error = "0";
            notifyPageChangedResponseData.response = new NotifyPageChangedResponseData.Response();
            notifyPageChangedResponseData.response.action = "notifyPageChanged";
            notifyPageChangedResponseData.response.status = "OK";
            notifyPageChangedResponseData.response.statusDiscription = "";
            string json = JsonConvert.SerializeObject(notifyPageChangedResponseData);
            FSLogger.Info("ResponseData:" + json);
            Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);
        }
        /// <summary>
        /// Writes the submitted TV name to its vconf key and replies OK without checking the
        /// request's action. The reply action is "setYourTvName", not the step name.
        /// </summary>
        private void ProcessYourTvNamePageRequestData(YourTvNamePageRequestData yourTvNamePageRequestData)
        {
            Vconf.SetString(TV_NAME_VCONF, yourTvNamePageRequestData.submit.data.tvName);
            YourTvNamePageResponseData yourTvNamePageResponseData = new YourTvNamePageResponseData();
            yourTvNamePageResponseData.featureVersion = yourTvNamePageRequestData.featureVersion;
            yourTvNamePageResponseData.seqNum = yourTvNamePageRequestData.seqNum;
            yourTvNamePageResponseData.step = yourTvNamePageRequestData.step;
            yourTvNamePageResponseData.version = yourTvNamePageRequestData.version;
            yourTvNamePageResponseData.error = "0";
            yourTvNamePageResponseData.response = new YourTvNamePageResponseData.Response();
            yourTvNamePageResponseData.response.action = "setYourTvName";
            yourTvNamePageResponseData.response.status = "OK";
            yourTvNamePageResponseData.response.statusDescription = "";
            string json = JsonConvert.SerializeObject(yourTvNamePageResponseData);
            FSLogger.Info("ResponseData:" + json);
            Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);
        }
        /// <summary>
        /// Handles any step with no branch of its own. The raw JSON goes to the registered page
        /// whose key equals the step. If none matches and the step is not native, a "notFoundPage"
        /// error is built from the raw header fields.
        /// </summary>
        private void ProcessSendMessageRequest(string data)
        {
            JObject root = JObject.Parse(data);
            if (root == null)
            {
                FSLogger.Error("jobject is null");
                return;
            }

            string step = root["step"].ToString();
            bool found = false;
            foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
            {
                if (item.Key == step)
                {
                    FSLogger.Info("mobile to [" + step + "]");
                    item.Value.OnMessageFromMobile(data);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                if (HasNativePage(step))
                {
                    FSLogger.Info("It should be treated by Native");
                    return;
                }
                SendMessageResponseData sendMessageResponseData = new SendMessageResponseData();
                sendMessageResponseData.featureVersion = root["featureVersion"].ToString();
                sendMessageResponseData.seqNum = root["seqNum"].ToObject<int>();
                sendMessageResponseData.step = root["step"].ToString();
                // Read as an int here, while other replies copy the request's typed version field.
                sendMessageResponseData.version = root["version"].ToObject<int>();
                sendMessageResponseData.error = "1";
                sendMessageResponseData.response = new SendMessageResponseData.Response();
                sendMessageResponseData.response.action = "notFoundPage";
                string json = JsonConvert.SerializeObject(sendMessageResponseData);
                FSLogger.Info("ResponseData:" + json);
                Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);

            }
        }
        /// <summary>
        /// Answers condition queries by target. "wizard-framework" is answered here, where chipSet
        /// gives "1" without MBR support and "0" with it, and any other check item gives an empty
        /// result. "wizard-portland-complete" always gets "0". Any other target is forwarded to the
        /// matching registered page, or, if none exists and the target is not native, gets a FAIL
        /// reply.
        /// </summary>
        private void ProcessConditionRequest(ConditionRequestData conditionRequestData)
        {
            FSLogger.Info("ProcessConditionRequest");
            if (conditionRequestData.request.action != "condition")
            {
                FSLogger.Info("action is NOT condition");
                return;
            }
            ConditionResponseData conditionResponseData = new ConditionResponseData();
            conditionResponseData.featureVersion = conditionRequestData.featureVersion;
            conditionResponseData.seqNum = conditionRequestData.seqNum;
            conditionResponseData.step = conditionRequestData.step;
            conditionResponseData.version = conditionRequestData.version;
            conditionResponseData.response = new ConditionResponseData.Response();
            conditionResponseData.response.data = new ConditionResponseData.Data();
            conditionResponseData.response.action = "condition";
            if (conditionRequestData.request.data.target == "wizard-framework")
            {
                string checkResult = "";
                if (conditionRequestData.request.data.checkItem == "restoreTotalNum")
                {
                    FSLogger.Error("not supported yet");
                }
                else if (conditionRequestData.request.data.checkItem == "chipSet")
                {
                    if (!WizardFeatureUtil.IsMBRSupported())
                    {
                        checkResult = "1";
                    }
                    else
                    {
                        checkResult = "0";
                    }
                }
                conditionResponseData.error = "0";
                conditionResponseData.response.status = "OK";
                conditionResponseData.response.statusDescription = "";
                conditionResponseData.response.data.target = "wizard-framework";
                conditionResponseData.response.data.checkResult = checkResult;
                string json = JsonConvert.SerializeObject(conditionResponseData);
                FSLogger.Info("ResponseData:" + json);
                Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);
            }
            else if (conditionRequestData.request.data.target == "wizard-portland-complete")
            {
                // A different check item is only logged. The same success reply with checkResult
                // "0" is still sent.
                if (conditionRequestData.request.data.checkItem != "isSupoport")
                {
                    FSLogger.Error("wrong parameter for target or checkItem");
                }
                conditionResponseData.error = "0";
                conditionResponseData.response.data.target = "wizard-portland-complete";
                conditionResponseData.response.data.checkResult = "0";
                conditionResponseData.response.status = "OK";
                conditionResponseData.response.statusDescription = "success";
                string json = JsonConvert.SerializeObject(conditionResponseData);
                FSLogger.Info("ResponseData:" + json);
                Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);
            }
            else
            {
                if (conditionRequestData.step != "condition")
                {
                    FSLogger.Info("step is NOT condition");
                    return;
                }
                bool found = false;
                foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                {
                    if (item.Key == conditionRequestData.request.data.target)
                    {
                        FSLogger.Info("mobile to [" + item.Key + "]");
                        // The page receives the data object's ToString text, not the raw JSON
                        // message.
                        item.Value.OnMessageFromMobile(conditionRequestData.request.data.ToString());
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    if (HasNativePage(conditionRequestData.request.data.target))
                    {
                        FSLogger.Info("It should be treated by Native");
                        return;
                    }
                    conditionResponseData.error = "1";
                    conditionResponseData.response.status = "FAIL";
                    string json = JsonConvert.SerializeObject(conditionResponseData);
                    FSLogger.Info("ResponseData:" + json);
                    Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL);

                }
            }
        }
        /// <summary>
        /// Ends the session at the phone's request, but only when the submit action is "exit". The
        /// state is cleared before pages are notified with the MobileBackKey reason and the phone's
        /// name from the easy-setup key. The OK reply is sent last. If the easy-setup JSON cannot
        /// be read, the state is already cleared but pages are not notified and no reply is sent.
        /// </summary>
        private void ProcessExitRequest(ExitRequestData exitRequestData)
        {
            if (exitRequestData.submit.action != "exit")
            {
                return;
            }
            try
            {
                Status = MobileConnectionStatuses.Unconnected;
                Vconf.SetInt(WIZARD_SETTING_BY_MOBILE, 0);
                RealConnected = false;
                string easySetupStr = Vconf.GetString(EASY_SETUP_STATUS_VCONF);
                JObject root = JObject.Parse(easySetupStr);
                if (root == null)
                {
                    FSLogger.Error("<<WARN: NOT JSON TYPE MESSAGE>>");
                    return;
                }
                string mobileName = root["mobilename"].ToString();
                FSLogger.Info("mobileName:" + mobileName);
                foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                {
                    item.Value.OnMobileUnConnected(mobileName, MobileUnConntionReasons.MobileBackKey);
                }
                ExitResponseData exitResponseData = new ExitResponseData();
                exitResponseData.featureVersion = exitRequestData.featureVersion;
                exitResponseData.seqNum = exitRequestData.seqNum;
                exitResponseData.step = exitRequestData.step;
                exitResponseData.version = exitRequestData.version;
                exitResponseData.error = "0";
                exitResponseData.response = new ExitResponseData.Response();
                exitResponseData.response.action = "exit";
                exitResponseData.response.status = "OK";
                exitResponseData.response.statusDescription = "";
                string json = JsonConvert.SerializeObject(exitResponseData);

                FSLogger.Info("ResponseData:" + json);
                Singleton<MobileConnectionManager>.GetInstance().Send(MobileConnectionType.Tcp, json, CHANNEL); 
            }
            catch (Exception e)
            {
                FSLogger.Error("e:" + e.Message);
            }
        }
        /// <summary>
        /// Called for each phone message while a session is active. It restarts the delaying timer
        /// and, from Delaying, returns to IoTCloud and notifies every page again.
        /// </summary>
        private void ResetConnectStatus()
        {
            FSLogger.Info(string.Format("Status:{0}", Status));
            if (Status != MobileConnectionStatuses.Unconnected)
            {
                ResetDelayingTimer();
                if (Status == MobileConnectionStatuses.Delaying)
                {
                    IsExceptionCase = true;
                    Status = MobileConnectionStatuses.IoTCloud;
                    foreach (KeyValuePair<string, IWizardMobilePage> item in pagelist)
                    {
                        item.Value.OnMobileConnected(MobileConnectionStatuses.IoTCloud);
                    }
                }
            }
        }
        /// <summary>
        /// Creates a one-shot 500 ms timer, since the tick returns false, which calls
        /// OnMessageTimer. If a timer is still pending, only its interval is assigned again, and
        /// the newest Step and ReceivedData are the ones replayed.
        /// </summary>
        private void ResetMessageTimer()
        {
            FSLogger.Info("ResetMessageTimer");
            if (MessageDelaying == null)
            {
                MessageDelaying = new Timer(WIZARD_MESSAGE_TIME);
                MessageDelaying.Tick += (object source, Timer.TickEventArgs e) =>
                {
                    OnMessageTimer();
                    return false;
                };
                MessageDelaying.Start();
            }
            else
            {
                MessageDelaying.Interval = WIZARD_MESSAGE_TIME;
            }
        }
        /// <summary>
        /// Creates the one-shot delaying timer if it does not exist. If it exists, only its
        /// interval is assigned again. OnDelayingTimer disposes it and sets it to null when it
        /// fires, so the next call creates it again.
        /// </summary>
        private void ResetDelayingTimer()
        {
            FSLogger.Info("ResetDelayingTimer");
            if (TimeoutDelaying == null)
            {
                TimeoutDelaying = new Timer(WIZARD_DELAYING_TIME);
                TimeoutDelaying.Tick += (object source, Timer.TickEventArgs e) =>
                {
                    OnDelayingTimer();
                    return false;
                };
                TimeoutDelaying.Start();
            }
            else
            {
                TimeoutDelaying.Interval = WIZARD_DELAYING_TIME;
            }
        }
    }
}
