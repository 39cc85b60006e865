/*
 * Builds a panel of labels showing the server type, version strings, the SES version and API
 * level, app sync progress and the state of a built-in upgrader, with two On/Off radio groups and
 * a DebugInfo button that opens a popup of device diagnostics. The constructor lays out the child
 * views, fills most labels from system config and vconf, and sends a launch request to the SES
 * app, whose reply fills two more labels. It also subscribes to app launch/terminate events and to
 * a file watcher. Callbacks from the file watcher and the vconf key watch are posted onto the
 * SynchronizationContext captured in the constructor before they touch any label. The upgrader
 * state kept by the launch/terminate events gates UpdatePackageInfo. The bPopup flag and popupCtr
 * decide where focus lands when the panel regains it.
 */
using System;
using System.IO;
using System.Threading;

using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Applications;
using Tizen.TV.NUI;
using Tizen.TV.NUI.Components;
using Tizen.TV.System;

using Newtonsoft.Json;
using Tizen.TV.DownloadableApplications.ComSS;
using Config = Tizen.TV.System.Config; // Config.system_info names the namespace

namespace AppInfoViewer
{
    /// <summary>
    /// Panel whose labels, radio items and DebugInfo button all live inside infoView, while
    /// helpView and the popups are added to this view directly.
    /// </summary>
    class InfoAreaView : View
    {
        /// <summary>
        /// Item count for each radio group. Both groups and DisableServerUpgradeSetting loop from 0
        /// to this value, while texts, names and focus links are set by hand for indexes 0 and 1,
        /// so a change here needs matching edits there.
        /// </summary>
        private static readonly int NUM_ENABLE_OPTION = 2;
        /// <summary>
        /// Prefixes for the download and install labels, which later get ": id" or ": -" appended.
        /// </summary>
        private static readonly string DOWNLOAD_INFO_PREFIX = "Downloading";
        private static readonly string INSTALL_INFO_PREFIX = "Installing";
        /// <summary>
        /// Target of the launch request in GetSESInfo; that app's reply supplies the sesV and
        /// sesApiLevel values.
        /// </summary>
        private static readonly string SES_APPID = "com.quavilor.tizen.update-client";

        /// <summary>
        /// Values are cast from the integer TV_BUILD_DEVELOPING_LEVEL, so declaration order
        /// matters: 0 is OPERATING, 1 DEVELOPMENT, 2 DEVELOPING. Any other integer still casts, and
        /// ToString then prints the bare number.
        /// </summary>
        enum InfolinkServerType
        {
            OPERATING,
            DEVELOPMENT,
            DEVELOPING
        }

        /// <summary>
        /// The member name is printed through ToString into inUpgradeText, so renaming a member
        /// changes what the screen shows.
        /// </summary>
        enum UpgraderType
        {
            Ready,
            Running
        }

        /// <summary>
        /// True while the DebugInfo popup is open. DebugInfoPopup sets it, Back in
        /// DebugInfoPopupKeyEvent clears it, and ViewFocusGained reads it.
        /// </summary>
        public bool bPopup;
        /// <summary>
        /// CreateInfoText and CreateButtonItem add into this view, so it must exist before they
        /// run; the constructor creates it first.
        /// </summary>
        View infoView = null;
        View helpView = null;

        /// <summary>
        /// These labels are assigned in CreateInfoText, called from the constructor. The event
        /// handlers and post callbacks write to them without null checks, so those handlers must
        /// not fire before construction finishes.
        /// </summary>
        public TextLabel serverTypeText;
        public TextLabel infolinkText;
        public TextLabel fwkVersionText;
        public TextLabel sesVersionText;
        public TextLabel sesApiLevelText;
        public TextLabel appSyncStatus;
        public TextLabel inUpgradeText;
        /// <summary>
        /// Both labels sit on the upgrader row, at x 450 with y 75 and 115. They start empty and
        /// are filled only around upgrader activity.
        /// </summary>
        public TextLabel downloadInfoText;
        public TextLabel installInfoText;
        
        /// <summary>
        /// Each group makes its two items mutually exclusive. The arrays keep direct access by
        /// index for check state, enabling and focus links.
        /// </summary>
        private RadioButtonGroup serverEnabledItemGroup = null;
        private RadioItem[] serverEnabledItems = null;
        private RadioButtonGroup WASAppAutoUpdateItemGroup = null;
        private RadioItem[] WASAppAutoUpdateItems = null;

        /// <summary>
        /// Watches the downloading-info file. RegisterEventHandler creates it and
        /// UnregisterEventHandler disposes it.
        /// </summary>
        private FileSystemWatcher fileSystemWatcher = null;
        /// <summary>
        /// UI-thread context captured at construction. The constructor must run on a thread where
        /// SynchronizationContext.Current is set, otherwise every Post through this field fails.
        /// </summary>
        private SynchronizationContext mainContext = null;
        /// <summary>
        /// Seeded from ApplicationManager.IsRunning in CreateInfoText, then switched by
        /// ApplicationLaunched and ApplicationTerminated.
        /// </summary>
        private UpgraderType upgraderType = UpgraderType.Ready;

        /// <summary>
        /// Created by DebugInfoPopup and disposed and set to null on Back, so it is null whenever
        /// no popup is open.
        /// </summary>
        public Popup popupCtr;
        public Popup WASDebugInfoPopupCtr;

        public Button WASDebugInfobutton = null;

        public InfoAreaView() 
        {
            // The capture has to precede RegisterEventHandler and the NotifyKeyChanged call in
            // CreateInfoText, because the callbacks those register post through this context.
            mainContext = SynchronizationContext.Current;
            this.Name = "infoArea View";

            this.BackgroundColor = Color.Transparent;
            this.Position2D = new Position2D(0, 0);
            this.Size2D = new Size2D(ComData.INFOAREA_W, ComData.INFOAREA_H);

            this.Focusable = true;

            // infoView sits below the title and list areas, and its height leaves 20 pixels of
            // margin plus room for the help strip.
            infoView = new View()
            {
                BackgroundColor = new Color(0.75f, 0.74f, 0.74f, 0.8f),
                Position2D = new Position2D(20, ComData.TITLEAREA_H + ComData.LISTAREA_H),
                Size2D = new Size2D(ComData.INFOAREA_W - 40, ComData.INFOAREA_H - 20 - 30),//30은 help view
                Focusable = true
            };
            this.Add(infoView);

            // The help strip is placed 165 pixels below the top of infoView. Focusable is false,
            // so focus navigation never lands on it.
            helpView = new HelpView()
            {
                Position2D = new Position2D(20, ComData.TITLEAREA_H + ComData.LISTAREA_H + 165),
                Size2D = new Size2D(ComData.INFOAREA_W - 40, 40),
                Focusable = false
            };
            this.Add(helpView);

            // Focus given to the panel itself is passed on to a child in ViewFocusGained.
            this.FocusGained += new System.EventHandler(ViewFocusGained);
            this.KeyEvent += ViewKeyEvent;

            // Order matters. CreateInfoText creates the SES labels before GetSESInfo sends the
            // request whose reply writes them, and all labels exist before RegisterEventHandler
            // starts the events that update them.
            CreateInfoText();
            GetSESInfo();
            RegisterEventHandler();
        }

        ~InfoAreaView()
        {
            // Detaches the launch and terminate handlers and disposes the watcher when the object
            // is finalized.
            UnregisterEventHandler();
        }

        private void RegisterEventHandler()
        {
            // Launch and terminate notifications for every app arrive here. The handlers filter
            // for the upgrader package id.
            TriggerAdapter.Instance.ApplicationLaunchedHandler += new EventHandler<ApplicationLaunchedEventArgs>(ApplicationLaunched);
            TriggerAdapter.Instance.ApplicationTerminatedHandler += new EventHandler<ApplicationTerminatedEventArgs>(ApplicationTerminated);
            // The watcher covers DOWNLOADING_INFO_NAME in this folder. The read in
            // OnFileSystemChangedPostCallback joins the two constants with no separator, so the
            // folder path has to end with one for the read to hit the watched file.
            fileSystemWatcher = new FileSystemWatcher(ComDef.INFO_FOLDER_PATH);
            // The filter limits events to that single file name.
            fileSystemWatcher.Filter = ComDef.DOWNLOADING_INFO_NAME;
            // Changed and Deleted share one handler, which tells them apart by ChangeType. Created
            // and Renamed are not subscribed.
            fileSystemWatcher.Changed += new FileSystemEventHandler(OnFileSystemChanged);
            fileSystemWatcher.Deleted += new FileSystemEventHandler(OnFileSystemChanged);

            // Events start flowing as soon as EnableRaisingEvents is true; IncludeSubdirectories
            // is set afterwards.
            fileSystemWatcher.EnableRaisingEvents = true;
            fileSystemWatcher.IncludeSubdirectories = false;
        }

        private void UnregisterEventHandler()
        {
            // Removing a freshly built delegate works because delegate equality compares target
            // and method, so it matches the one added in RegisterEventHandler.
            TriggerAdapter.Instance.ApplicationLaunchedHandler -= new EventHandler<ApplicationLaunchedEventArgs>(ApplicationLaunched);
            TriggerAdapter.Instance.ApplicationTerminatedHandler -= new EventHandler<ApplicationTerminatedEventArgs>(ApplicationTerminated);
            // The null-conditional call plus the reset to null make a second call harmless.
            fileSystemWatcher?.Dispose();
            fileSystemWatcher = null;
        }

        /// <summary>
        /// Asks the SES app for its info with a "getInfo" extra, and the answer arrives later in
        /// AppLaunched. If sending throws, only a log line records it, and both SES labels keep
        /// "-".
        /// </summary>
        private void GetSESInfo()
        {
            var request = new AppControl();
            request.ApplicationId = SES_APPID;
            // If ExtraData is null the key is not added, but the request is still sent.
            request.ExtraData?.Add("getInfo", "getInfo");

            try
            {
                AppControl.SendLaunchRequest(request, AppLaunched);
            }
            catch (Exception e)
            {
                Log.Info("AppInfoViewer", e.Message);
            }
        }

        private void OnFileSystemChangedPostCallback(object obj)
        {
            // Runs on the UI context with the ChangeType that OnFileSystemChanged boxed. On
            // Changed, the whole file text is shown after the prefix, so file content "abc" gives
            // "Downloading: abc". On Deleted the label shows "Downloading: -". Any other change
            // type leaves the label as it is.
            System.IO.WatcherChangeTypes type = (System.IO.WatcherChangeTypes)obj;
            Log.Info("AppInfoViewer", string.Format("type: {0}", type));
            
            if(type == System.IO.WatcherChangeTypes.Changed)
            {
                string id = File.ReadAllText(ComDef.INFO_FOLDER_PATH + ComDef.DOWNLOADING_INFO_NAME);
                Log.Info("AppInfoViewer", "id: " + id);
                downloadInfoText.Text = DOWNLOAD_INFO_PREFIX + ": " + id;
            }
            else if(type == System.IO.WatcherChangeTypes.Deleted)
            {
                downloadInfoText.Text = DOWNLOAD_INFO_PREFIX + ": -";
            }
        }

        private void OnFileSystemChanged(object source, FileSystemEventArgs args)
        {
            // FileSystemWatcher raises this on a worker thread. Only the change type is posted, so
            // both the file read and the label write happen on the UI thread.
            mainContext.Post(OnFileSystemChangedPostCallback, args.ChangeType);
        }

        private void AppLaunched(AppControl launchReqest, AppControl replyRequest, AppControlReplyResult result)
        {
            // Reply handler for the SES request. A reply with no extra data leaves both labels at
            // "-". Each key is optional and only updates its own label, and the reply result value
            // is not checked.
            if (replyRequest.ExtraData == null)
            {
                return;
            }
            if (replyRequest.ExtraData.TryGet("sesV", out string sesV))
            {
                Log.Info("AppInfoViewer", "SES version: " + sesV);
                sesVersionText.Text = sesV;
            }

            if (replyRequest.ExtraData.TryGet("sesApiLevel", out string sesApiLevel))
            {
                Log.Info("AppInfoViewer", "SES api level: " + sesApiLevel);
                sesApiLevelText.Text = sesApiLevel;
            }
        }

        private void OnAppSyncStatusChangedPostCallback(object obj)
        {
            // Maps boot_status to text: 8 gives "Done", any value below 3 (negatives included)
            // gives "Not Start", and everything else gives "Running", so both 5 and 9 show
            // "Running". The text is assigned only when it differs.
            int value = 0;
            Tizen.TV.System.Vconf.GetInt("memory/was/boot_status", out value);
            if (value == 8)
            {
                if (appSyncStatus.Text != "Done")
                    appSyncStatus.Text = "Done";
            }
            else if (value < 3)
            {
                if (appSyncStatus.Text != "Not Start")
                    appSyncStatus.Text = "Not Start";
            }
            else if (value !=8)
            {
                if (appSyncStatus.Text != "Running")
                    appSyncStatus.Text = "Running";
            }
        }

        public void AppSyncStatusChanged(IntPtr node, IntPtr userData)
        {
            // The vconf key-change callback ignores node and userData. It only posts to the UI
            // thread, where the callback reads the key again.
            mainContext.Post(OnAppSyncStatusChangedPostCallback, (IntPtr)0);
        }

        private void CreateInfoText()
        {
            // Titles form three columns at x 5, 700 and 1300, with rows 35 pixels apart (5, 40,
            // 75, 110). Value labels are placed right of each title at fixed x offsets, so
            // changing a title's text may need a new offset for its value.
            CreateInfoText("- BuiltIn Server Upgrade Enabled: ", new Position2D(5, 5), true);
            CreateInfoText("- Server Type: ", new Position2D(5, 40), true);
            CreateInfoText("- Built-in App Upgrader State: ", new Position2D(5, 75), true);
            CreateInfoText("- WAS App Auto Update: ", new Position2D(5, 110), true);
            

            CreateInfoText("- Infolink Version: ", new Position2D(700, 5), true);
            CreateInfoText("- C# Framework Version: ", new Position2D(700, 40), true);
            CreateInfoText("- SES Version: ", new Position2D(700, 75), true);
            CreateInfoText("- SES API Level: ", new Position2D(700, 110), true);
            

            CreateInfoText("- AppSync: ", new Position2D(1300, 5), true);

            // Cast into InfolinkServerType; for example, level 1 shows "DEVELOPMENT".
            InfolinkServerType serverType = (InfolinkServerType)Config.system_info.GetInt(Config.SystemInfoKeye.TV_BUILD_DEVELOPING_LEVEL);
            serverTypeText = CreateInfoText(serverType.ToString(), new Position2D(165, 40));

            infolinkText = CreateInfoText(ComUtils.GetInfoLink(), new Position2D(900, 5));
            fwkVersionText = CreateInfoText(ComUtils.GetFwVersion(), new Position2D(980, 40));
            // Both SES labels start at "-" and are overwritten only if AppLaunched receives the
            // matching keys.
            sesVersionText = CreateInfoText("-", new Position2D(855, 75));
            sesApiLevelText = CreateInfoText("-", new Position2D(880, 110));

            // Reads the initial value, then registers for changes. The ternary matches
            // OnAppSyncStatusChangedPostCallback: 8 is Done, above 2 is Running, the rest is Not
            // Start. A change notified before appSyncStatus exists is only queued through Post, so
            // it runs after the constructor returns on the UI thread.
            int value = 0;
            Tizen.TV.System.Vconf.GetInt("memory/was/boot_status", out value);
            Tizen.TV.System.Vconf.NotifyKeyChanged("memory/was/boot_status", AppSyncStatusChanged, (IntPtr)0);
            appSyncStatus = CreateInfoText(value == 8 ? "Done" : value > 2 ? "Running" : "Not Start", new Position2D(1430, 5));

            // Seeds the upgrader state from whether its package is running now; later changes come
            // only from the launch and terminate events.
            bool isRunning = ApplicationManager.IsRunning(ComDef.UPGRADER_PACKAGE_ID);
            upgraderType = isRunning ? UpgraderType.Running : UpgraderType.Ready;
            inUpgradeText = CreateInfoText(upgraderType.ToString(), new Position2D(335, 75));
            // Both labels start empty. ApplicationLaunched puts "-" placeholders in them, and
            // ApplicationTerminated empties them again.
            downloadInfoText = CreateInfoText("", new Position2D(450, 75));
            installInfoText = CreateInfoText("", new Position2D(450, 115));
            // Runs last because it also adds into infoView and reads vconf to set the initial
            // checks.
            CreateButtonItem();
        }

        private TextLabel CreateInfoText(string text, Position2D position, bool title = false)
        {
            // Every label is left-aligned, 40 points and 40 pixels high, and added to infoView.
            // Title labels get an underline and the title font style, value labels the info style.
            TextLabel textLeble = new TextLabel()
            {
                HorizontalAlignment = HorizontalAlignment.Begin,
                VerticalAlignment = VerticalAlignment.Center,
                Text = text,
                PointSize = 40, 
                SizeHeight = 40,
                Position2D = position
            };
            if (title)
            {
                textLeble.UnderlineEnabled = true;
                Style.SetFontStyle(textLeble, FontStyle.R_BLACKTEXT_TITLEITEM);
            }
            else
            {
                Style.SetFontStyle(textLeble, FontStyle.R_BLACKTEXT_INFO);
            }
            this.infoView.Add(textLeble);

            return textLeble;
        }

        private void CreateButtonItem()
        {
            // Builds two On/Off groups and the DebugInfo button, then links them into a left/right
            // focus ring: server On, server Off, WAS On, WAS Off, DebugInfo, and back to server
            // On.
            serverEnabledItemGroup = new RadioButtonGroup();
            serverEnabledItems = new RadioItem[NUM_ENABLE_OPTION];

            int xPos = 380;
            int yPos = 5;
            // Items are 90 wide and 100 apart, so the server group sits at x 380 and 480 on row y
            // 5.
            for (int i = 0; i < NUM_ENABLE_OPTION; i++)
            {
                serverEnabledItems[i] = new RadioItem(RadioItemStyle.GetAttributes());
                serverEnabledItems[i].Size = new Size(90, 40, 0);
                serverEnabledItems[i].Position = new Position(xPos, yPos, 0);
                this.infoView.Add(serverEnabledItems[i]);
                // Adding to the group makes selecting one item clear the other.
                serverEnabledItemGroup.Add(serverEnabledItems[i]);
                xPos += 100;
            }

            serverEnabledItems[0].Text = " On";
            serverEnabledItems[1].Text = " Off";

            // Both items share one Name, so code looking items up by name cannot tell On from Off.
            serverEnabledItems[0].Name = "serverEnabledItems";
            serverEnabledItems[1].Name = "serverEnabledItems";

            WASAppAutoUpdateItemGroup = new RadioButtonGroup();
            WASAppAutoUpdateItems = new RadioItem[NUM_ENABLE_OPTION];

            // The WAS group sits at x 300 and 400 on row y 110, beside the fourth title.
            xPos = 300;
            yPos = 110;
            for (int i = 0; i < NUM_ENABLE_OPTION; i++)
            {
                WASAppAutoUpdateItems[i] = new RadioItem(RadioItemStyle.GetAttributes());
                WASAppAutoUpdateItems[i].Size = new Size(90, 40, 0);
                WASAppAutoUpdateItems[i].Position = new Position(xPos, yPos, 0);
                this.infoView.Add(WASAppAutoUpdateItems[i]);
                WASAppAutoUpdateItemGroup.Add(WASAppAutoUpdateItems[i]);
                xPos += 100;
            }

            WASAppAutoUpdateItems[0].Text = " On";
            WASAppAutoUpdateItems[1].Text = " Off";

            WASAppAutoUpdateItems[0].Name = "WASAppAutoUpdateItems";
            WASAppAutoUpdateItems[1].Name = "WASAppAutoUpdateItems";


            // The DebugInfo button sits at x 1500 on the same row as the WAS group.
            var DebugInfoButton = new Button("C_ButtonBasic_WhiteText")
            {
                Size = new Size(170, 40, 0),
                BackgroundColor = new Color(0.75f, 0.74f, 0.74f, 0.8f),
                Text = "DebugInfo",
                Focusable = true,
                Position = new Position(1500, 110, 0)
            };
            // Its key handler opens the popup on Return and moves focus on the arrow keys.
            DebugInfoButton.KeyEvent += DebugInfoButtonKeyPressed;
            infoView.Add(DebugInfoButton);

            // Left and right links close the ring, so pressing Left on server On wraps to
            // DebugInfo.
            serverEnabledItems[0].LeftFocusableView = DebugInfoButton;
            serverEnabledItems[0].RightFocusableView = serverEnabledItems[1];

            serverEnabledItems[1].LeftFocusableView = serverEnabledItems[0];
            serverEnabledItems[1].RightFocusableView = WASAppAutoUpdateItems[0];

            WASAppAutoUpdateItems[0].LeftFocusableView = serverEnabledItems[1];
            WASAppAutoUpdateItems[0].RightFocusableView = WASAppAutoUpdateItems[1];

            WASAppAutoUpdateItems[1].LeftFocusableView = WASAppAutoUpdateItems[0];
            WASAppAutoUpdateItems[1].RightFocusableView = DebugInfoButton;

            DebugInfoButton.LeftFocusableView = WASAppAutoUpdateItems[1];
            DebugInfoButton.RightFocusableView = serverEnabledItems[0];

            // Initial check states are set only after the items exist. SetCurrentState may also
            // disable the server items here.
            SetCurrentState();
            SetWASAppAutoUpdateCurrentState();
        }

        private void AddWASDebugInfo()
        {
            // Adds a WASDebugInfo button into popupCtr and focuses it, so popupCtr must already
            // exist when this runs.
            WASDebugInfobutton = new Button("C_ButtonBasic_WhiteText")
            {
                Size = new Size(170, 40, 0),
                BackgroundColor = new Color(0.75f, 0.74f, 0.74f, 0.8f),
                Text = "WASDebugInfo",
                Focusable = true,
                Position = new Position(150, 850, 0)
            };
            Log.Info("AppInfoViewer", "1");
            WASDebugInfobutton.KeyEvent += WASDebugInfoButtonKeyPressed;
            Log.Info("AppInfoViewer", "2");
            popupCtr.Add(WASDebugInfobutton);
            Log.Info("AppInfoViewer", "3");
            FocusManager.Instance.SetCurrentFocusView(WASDebugInfobutton);//focus create
            Log.Info("AppInfoViewer", "4");
        }

        private void WASDebugInfoPopup()
        {
            Log.Info("AppInfoViewer", "WASDebugInfoPopup");
            // Opens a second popup on this view showing a fixed two-line text. Back in
            // WASDebugInfoPopupKeyEvent disposes it and returns focus to popupCtr.
            WASDebugInfoPopupCtr = new Popup("C_PopupBasic_WhiteRight");
            this.Add(WASDebugInfoPopupCtr);
            WASDebugInfoPopupCtr.Size = new Size(1000, 1000, 0);
            WASDebugInfoPopupCtr.TitleText = "WASDebugInfo";
            WASDebugInfoPopupCtr.ParentOrigin = ParentOrigin.TopLeft;

            string temp = "[1] was1 : " + "\n[2] was2 : ";
            TextLabel temp2 = new TextLabel
            {
                Text = temp,
                TextColor = Color.White,
                PointSize = 20,

                Position = new Position(120, 150, 0),

                MultiLine = true
            };
            WASDebugInfoPopupCtr.Add(temp2);

            WASDebugInfoPopupCtr.Focusable = true;
            WASDebugInfoPopupCtr.KeyEvent += WASDebugInfoPopupKeyEvent;
            FocusManager.Instance.SetCurrentFocusView(WASDebugInfoPopupCtr);
        }


        private void DebugInfoPopup()
        {
            // Gathers diagnostics into a 24-line text and shows it in a popup. Steps: normal-TV
            // state, fast-boot flag, epop info, ComSS error code and message, then the main list
            // from AppManager.GetDebugInfo, rebuilt from config and vconf if that block throws.
            // Finally it focuses the popup and sets bPopup.
            popupCtr = new Popup("C_PopupBasic_WhiteRight");
            this.Add(popupCtr);

            popupCtr.Size = new Size(1800, 1000, 0);
            popupCtr.TitleText = "Information";
            popupCtr.ParentOrigin = ParentOrigin.TopLeft;
            popupCtr.PivotPoint = PivotPoint.TopLeft;

            
            
            // Maps blocked_serial to text: "" stays "", "tv_ok" gives "Y", and any other value v
            // gives "N(v)". A null value also falls to the last branch and gives "N()".
            string tempStr = Vconf.GetString("db/tv-viewer/blocked_serial");
            string normalTv = "";
            if (tempStr == "")
            {
                normalTv = "";
            }
            else if (tempStr == "tv_ok")
            {
                normalTv = "Y";
            }
            else
            {
                normalTv = "N" + "(" + tempStr + ")";
            }


            // Only the presence of the file decides ON or OFF; its contents are not read.
            string fastBootStatus = File.Exists("/tmp/FACTORY_PRODCUTION") ? "ON" : "OFF";


            // This id is used both to look up the app version and as the search key inside the WAS
            // config string.
            string webidstr = Config.system_info.GetCustomString("com.quavilor/featureconf/epop.webid");
            string epopversion = "";
            string epopinfo = "";
            Tizen.TV.DownloadableApplications.AppDB App = new Tizen.TV.DownloadableApplications.AppDB();
            // If the lookup throws, epopversion stays "" and only a log line records the failure.
            try
            {
                epopversion = App.GetDownloadableApp(webidstr).Version;
            }
            catch
            {
                Tizen.Log.Info("AppInfoViewer", "GetDownloadableApp return fail");
            }
            // The value "NONE" skips the config search, so epop falls back to the id and version
            // form.
            if (webidstr != "NONE")
            {
                string WASINNERTEST = "";
                Interop.WASDBAPI.WASInnerGetConfigInfo("RESERVED_13", out WASINNERTEST);
                Log.Info("AppInfoViewer", "call WASINNERTEST end");
                Log.Info("AppInfoViewer", WASINNERTEST);
                // Search from the first occurrence of the id. epopinfo is the text after the first
                // '@' up to the first '#', or to the end when there is no '#'. For example,
                // "W1@abc#x" gives "abc". With no '@', IndexOf returns -1, so the text is taken
                // from the start of the suffix.
                int epopinfo_index = WASINNERTEST.IndexOf(webidstr);
                if (epopinfo_index != -1)
                {
                    string findepopinfo = WASINNERTEST.Substring(epopinfo_index);
                    Log.Info("AppInfoViewer", findepopinfo);
                    if (findepopinfo.IndexOf("#") != -1)
                        epopinfo = findepopinfo.Substring(findepopinfo.IndexOf("@") + 1, findepopinfo.IndexOf("#") - findepopinfo.IndexOf("@") - 1);
                    else
                        epopinfo = findepopinfo.Substring(findepopinfo.IndexOf("@") + 1);
                    Log.Info("AppInfoViewer", findepopinfo);
                }
            }
            string epop = "";
            // Fallback used when no info was parsed, for example "W1(ver:2.0)", or "W1(ver:)" when
            // the version lookup failed.
            if (epopinfo == "")
                epop = webidstr + "(ver:" + epopversion + ")";
            else
                epop = epopinfo;
            Log.Info("AppInfoViewer", "epopinfo : " + epop);
 


            //comss error code, eror msg
            ComSSAPI comssapi = new ComSSAPI();
            // Both ComSS values are read through out parameters before either branch builds the
            // text, so they appear in both versions of the list.
            string comssErrorCode = string.Empty;
            comssapi.GetTermError(out comssErrorCode);

            string comssErrorMsg = string.Empty;
            comssapi.GetTermErrorInfo(out comssErrorMsg);

            string aaa = "";
            // Any exception inside this block, including one from GetDebugInfo or from any
            // property read, switches to the catch branch. That branch rebuilds all 24 lines from
            // config and vconf, using fixed "NONE" or "NG" text for fields it cannot read.
            try
            {
                Tizen.TV.DownloadableApplications.AppManager test = new Tizen.TV.DownloadableApplications.AppManager();
                Tizen.TV.DownloadableApplications.AppManager.DebugInfo info = test.GetDebugInfo();

                aaa = "[1] apps_db_status : " + info.AppsDBStatus + "\n" +
                    "[2] category_type : " + info.CategoryType + "\n" +
                    "[3] chip_info : " + info.ChipInfo + "\n" +
                    "[4] country : " + info.Country + "\n" +
                    "[5] duid : " + info.Duid + "\n" +
                    "[6] hwduid : " + Vconf.GetString("db/comss/hwduid") + "\n" +
                    "[7] pre_hwduid : " + Vconf.GetString("rtc/db/comss/pre_hwduid") + "\n" +
                    "[8] firmware_version : " + info.FirmwareVer + "\n" +
                    "[9] hubsite_status : " + info.HubsiteStatus + "\n" +
                    "[10] lineup_model : " + info.Lineup + "\n" +
                    "[11] local_set : " + info.LocalSet + "\n" +
                    "[12] local_time : " + info.LocalTime + "\n" +  //(converted to tv time)

                    "[13] mac_addr : " + info.Mac + "\n" +
                    "[14] model_id : " + info.ModelId + "\n" +
                    "[15] product_type : " + info.ProductType + "\n" +
                    "[16] server_type : " + info.ServerType + "\n" +
                    "[17] sync_status : " + info.SyncStatus + "\n" +
                    "[18] webapp_launchfail : " + info.WebAppLaunchFail + "\n" +
                    "[19] sw_version : " + Config.system_info.GetString(Config.SystemInfoKeye.TV_BUILD_VERSION_STRING) + "\n" +
                    "[20] normal_tv(STC): " + normalTv + "\n" +
                    "[21] fast boot in production: " + fastBootStatus + "\n" +
                    "[22] epop_info : " + epop +  "\n" +
                    "[23] comss_error_code : " + comssErrorCode +  "\n" +
                    "[24] comss_error_msg : " + comssErrorMsg
                     ;
            }
            catch
            {
                // Maps 0 to operating and 1 to development, and sends every other value, even
                // out-of-range ones, to developing.
                int serverTypeValue = Config.system_info.GetInt(Config.SystemInfoKeye.TV_BUILD_DEVELOPING_LEVEL);
                String lineup = "";
                if (serverTypeValue == 0)
                {
                    lineup = "operating";
                }
                else if (serverTypeValue == 1)
                {
                    lineup = "development";
                }
                else
                {
                    lineup = "developing";
                }

                // A null pre_mac becomes "", and a value longer than 12 characters keeps only its
                // first 12.
                string preMac = Vconf.GetString("rtc/db/comss/pre_mac") ?? "";
                aaa = "[1] apps_db_status : NONE" + "\n" +
                    "[2] category_type : " + Config.system_info.GetString(Config.SystemInfoKeye.POSTLOAD_LINEUP) + "\n" +
                    "[3] chip_info : " + Config.system_info.GetCustomString("com.quavilor/featureconf/product.chipset") + "\n" +
                    "[4] country : " + Vconf.GetString("db/comss/countrycode") + "\n" +
                    "[5] duid : " + Vconf.GetString("db/comss/duid") + "\n" +
                    "[6] hwduid : " + Vconf.GetString("db/comss/hwduid") + "\n" +
                    "[7] pre_hwduid : " + Vconf.GetString("rtc/db/comss/pre_hwduid") + "\n" +
                    "[8] firmware_version : " + Vconf.GetString("db/comss/infolinkversion") + "\n" +
                    "[9] hubsite_status : NONE" + "\n" +
                    "[10] lineup_model : " + Config.system_info.GetString(Config.SystemInfoKeye.POSTLOAD_BUILD_MODEL) + "\n" +
                    "[11] local_set : " + Config.system_info.GetString(Config.SystemInfoKeye.TVSERVICE_COUNTRY_CODE) + "\n" +
                    "[12] local_time : " + DateTime.Now.ToLocalTime().ToString(ComDef.DATE_TIME_FORMAT) + "\n" +  //(converted to tv time)

                    "[13] mac_addr : " + (preMac.Length > 12 ? preMac.Substring(0, 12) : preMac) + "\n" +
                    "[14] model_id : " + Vconf.GetString("db/comss/modelid") + "\n" +
                    "[15] product_type : " + Config.system_info.GetCustomString("com.quavilor/featureconf/product_type_for_model_binding") + "\n" +
                    "[16] server_type : " + lineup + "\n" +
                    "[17] sync_status : NG" + "\n" +
                    "[18] webapp_launchfail : " + Vconf.GetString("rtc/memory/WebApp/LaunchFail") + "/" + Vconf.GetString("rtc/litewas/webapp/launch_fail") + "\n" +
                    "[19] sw_version : " + Config.system_info.GetString(Config.SystemInfoKeye.TV_BUILD_VERSION_STRING) + "\n" +
                    "[20] normal_tv(STC): " + normalTv + "\n" +
                    "[21] fast boot in production: " + fastBootStatus + "\n" +
                    "[22] epop_info : " + epop + "\n" +
                    "[23] comss_error_code : " + comssErrorCode + "\n" +
                    "[24] comss_error_msg : " + comssErrorMsg;
            }
            // The label is 500 by 1000 with auto scroll, placed at (120, 150) inside the popup.
            TextLabel temp = new TextLabel
            {
                Text = aaa,
                TextColor = Color.White,
                PointSize = 20,

                Position = new Position(120, 150, 0),

                MultiLine = true,
                EnableAutoScroll = true,
                Size2D = new Size2D(500, 1000)
            };
            popupCtr.Add(temp);

            Log.Info("AppInfoViewer", "DebugInfoButtonKeyPressed");
            // The popup is made focusable and focused so that its key handler receives Back.
            // bPopup is set last, after the popup is ready.
            popupCtr.Focusable = true;
            popupCtr.KeyEvent += DebugInfoPopupKeyEvent;
            FocusManager.Instance.SetCurrentFocusView(popupCtr);
            bPopup = true;        
        }

        public bool DebugInfoPopupKeyEvent(object source, View.KeyEventArgs e)
        {
            Log.Info("AppInfoViewer", "DebugInfoPopupKeyEvent check ");
            Log.Info("AppInfoViewer", "DebugInfoPopupKeyEvent " + e.Key.KeyPressedName);
            // Back hides and disposes the popup, clears bPopup, and returns focus to the panel,
            // whose FocusGained handler then moves it to a child. Returning true consumes every
            // key while the popup has focus.
            if (e.Key.KeyPressedName == "XF86Back")
            {
                popupCtr.Hide();
                popupCtr.Dispose();
                popupCtr = null;

                bPopup = false;
                FocusManager.Instance.SetCurrentFocusView(this);
            }
            return true;
        }

        public bool DebugInfoButtonKeyPressed(object source, View.KeyEventArgs e)
        {
            Log.Info("AppInfoViewer", "DebugInfoButtonKeyPressed");
            // Acts on key-down only. Down or Right goes to server On, Up or Left goes to WAS Off,
            // and Return opens the popup. Every key is consumed by returning true.
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Down" ||
                    e.Key.KeyPressedName == "Right")
                {
                    FocusManager.Instance.SetCurrentFocusView(serverEnabledItems[0]);
                }
                else if (e.Key.KeyPressedName == "Up" ||
                    e.Key.KeyPressedName == "Left")
                {
                    FocusManager.Instance.SetCurrentFocusView(WASAppAutoUpdateItems[1]);
                }
                else if (e.Key.KeyPressedName == "Return")
                {
                    DebugInfoPopup();
                }
            }
            return true;
        }

        public bool WASDebugInfoPopupKeyEvent(object source, View.KeyEventArgs e)
        {
            Log.Info("AppInfoViewer", "WASDebugInfoPopupKeyEvent " + e.Key.KeyPressedName);
            // Back closes the WAS popup and hands focus back to popupCtr. Returning false lets
            // every key continue to other handlers.
            if (e.Key.KeyPressedName == "XF86Back")
            {
                WASDebugInfoPopupCtr.Hide();
                WASDebugInfoPopupCtr.Dispose();
                WASDebugInfoPopupCtr = null;

                FocusManager.Instance.SetCurrentFocusView(popupCtr);
            }
            return false;
        }

        public bool WASDebugInfoButtonKeyPressed(object source, View.KeyEventArgs e)
        {
            Log.Info("AppInfoViewer", "WASDebugInfoButtonKeyPressed " + e.Key.State.ToString() + " " + e.Key.KeyPressedName);
            // Opens the WAS popup on a Return key-down; other keys are consumed without effect.
            if (e.Key.State == Key.StateType.Down)
            {            
                if (e.Key.KeyPressedName == "Return")
                {
                    WASDebugInfoPopup();
                }
            }
            return true;
        }

        private void CreateServerEnabledItem()
        {
        }

        private bool CheckDebugMode()
        {
            bool debug = false;
            // Debug mode is on if either file exists.
            if (File.Exists("/etc/debug") || File.Exists("/etc/perf"))
            {
                debug = true;
            }

            return debug;
        }

        private void DisableServerUpgradeSetting()
        {
            // Disables and unfocuses both server items. ViewFocusGained checks item 0's Focusable
            // to detect this state.
            for (int i = 0; i < NUM_ENABLE_OPTION; i++)
            {
                serverEnabledItems[i].StateEnable = false;
                serverEnabledItems[i].Focusable = false;
            }
        }

        // check current status
        private void SetCurrentState()
        {
            int ret;
            bool enabled;
            // A non-zero return means the read failed; the items are then disabled with neither
            // one checked. Otherwise false checks Off and true checks On. Outside debug mode the
            // items are disabled afterwards, so the check still shows the current value but cannot
            // be changed.
            ret = Vconf.GetBool(ComDef.VCONF_SERVER_UPGRADE_ENABLED, out enabled);

            if (ret != 0)
            {
                Log.Info("AppInfoViewer", "failed to get vconf value " + ret);
                DisableServerUpgradeSetting();
                return;
            }

            if (enabled == false)
            {
                serverEnabledItems[1].CheckState = true;
            }
            else
            {
                serverEnabledItems[0].CheckState = true;
            }

            if (CheckDebugMode() == false)
            {
                Log.Info("AppInfoViewer", "only allowed for debug/perf mode");
                DisableServerUpgradeSetting();
            }
        }

        private void SetWASAppAutoUpdateCurrentState()
        {
            // The file's presence checks Off and its absence checks On; its contents are not read.
            if (File.Exists("/opt/share/webappservice/common/app_update_fail"))
            {
                WASAppAutoUpdateItems[1].CheckState = true;
            }
            else
            {
                WASAppAutoUpdateItems[0].CheckState = true;
            }
        }

        void ViewFocusGained(object sender, System.EventArgs e)
        {
            Log.Info("AppInfoViewer", "ViewFocusGained");
            // When the server items are disabled, focus goes to the first WAS item, or to the
            // popup if one is open.
            if (serverEnabledItems[0].Focusable == false)
            {
                Log.Info("AppInfoViewer", "server items disabled");
                // The cast is required because Popup and RadioItem have no common type the
                // conditional operator could infer.
                FocusManager.Instance.SetCurrentFocusView(bPopup ? (View)popupCtr : WASAppAutoUpdateItems[0]);
            }
            else
            {
                Log.Info("AppInfoViewer", "InfoArea FocusGained");
                // With the items enabled, focus first goes to server On and is then moved to the
                // popup if one is open, so an open popup always wins.
                FocusManager.Instance.SetCurrentFocusView(serverEnabledItems[0]);
                if (bPopup == true)
                {
                    Log.Info("AppInfoViewer", "Popup FocusGained");
                    FocusManager.Instance.SetCurrentFocusView(popupCtr);
                }
            }
        }

        private bool ViewKeyEvent(object source, View.KeyEventArgs e)
        {
            Log.Info("AppInfoViewer", "ViewKeyEvent " + e.Key.KeyPressedName);
            // Only Up on key-down acts, sending focus to the UpFocusableView set on this view.
            // Returning false lets all keys reach other handlers.
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Up")
                {
                    FocusManager.Instance.SetCurrentFocusView(this.UpFocusableView);      
                }
            }
            return false;
        }

        public void UpdatePackageInfo(string packageId, InstallStates state)
        {
            // Ignored unless the upgrader is running. Completed or Uninstalled resets the label to
            // "Installing:"; any other state S for package p shows "S: p".
            if (upgraderType != UpgraderType.Running)
            {
                return;
            }

            if (state == InstallStates.Completed || state == InstallStates.Uninstalled)
            {
                installInfoText.Text = INSTALL_INFO_PREFIX + ":";
            }
            else
            {
                installInfoText.Text = state.ToString() + ": " + packageId;
            }
        }

        private void ApplicationLaunched(object sender, ApplicationLaunchedEventArgs arg)
        {
            // A null running context is logged and ignored. For the upgrader package, this marks
            // the upgrader as running and puts "-" placeholders in both progress labels.
            if (arg.ApplicationRunningContext == null)
            {
                Log.Info("AppInfoViewer", "arg.ApplicationRunningContext is NULL");
                return;
            }
            Log.Info("AppInfoViewer", arg.ApplicationRunningContext.PackageId);
            if (arg.ApplicationRunningContext.PackageId.Equals(ComDef.UPGRADER_PACKAGE_ID))
            {
                upgraderType = UpgraderType.Running;
                inUpgradeText.Text = upgraderType.ToString();

                downloadInfoText.Text = DOWNLOAD_INFO_PREFIX + ": -";
                installInfoText.Text = INSTALL_INFO_PREFIX + ": - ";
            }
        }

        private void ApplicationTerminated(object sender, ApplicationTerminatedEventArgs arg)
        {
            // When the upgrader package terminates, the state returns to Ready and both progress
            // labels are emptied, which also stops UpdatePackageInfo from writing.
            if (arg.ApplicationRunningContext == null)
            {
                Log.Info("AppInfoViewer", "arg.ApplicationRunningContext is NULL");
                return;
            }

            Log.Info("AppInfoViewer", arg.ApplicationRunningContext.PackageId);
            if (arg.ApplicationRunningContext.PackageId.Equals(ComDef.UPGRADER_PACKAGE_ID))
            {
                upgraderType = UpgraderType.Ready;
                inUpgradeText.Text = upgraderType.ToString();

                downloadInfoText.Text = "";
                installInfoText.Text = "";
            }
        }

        private void ApiVersionChanged(IntPtr node, IntPtr userData)
        {
            // Has the vconf notify signature and replaces fwkVersionText with the current value of
            // the API version key.
            fwkVersionText.Text = Vconf.GetString(ComDef.VCONF_TIZEN_API_VERSION);
        }
    }  
}
