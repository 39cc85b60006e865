/*
 * Shows the channel keypad view. It builds the number pad and channel list layouts, loads channels
 * in the background and fills the list in timed batches. OnStart subscribes to EventMgr events and
 * calls OnCreate, which starts a one-shot timer. That tick loads defaultList and channelList on a
 * worker task, then, on the UI scheduler, creates the FilterInputBox and either starts the batch
 * display timer or switches to the empty view. Typed numbers arrive through OnSetMbrInputBoxEvent,
 * which restores the full list or prefix-filters defaultList and shows the matches through a
 * second batch timer. Both batch timers share StartIndex and displayList, and OnDestory bumps
 * loadGeneration so a late load continuation returns early.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.TV.FLUX;

using Tizen.NUI.BaseComponents;
using Tizen.Tv.App.CoBA.VRView.NUI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Keypad view for channel entry; it drives the list and filter layouts inherited from
    /// KeyPadBase through the batch timers below.
    /// </summary>
    class KeyPadChannel : KeyPadBase
    {
        /// <summary>
        /// Created lazily on the first get of Instance; the setter can replace it or set it to null
        /// so the next get builds a new view.
        /// </summary>
        private static KeyPadChannel instance;
        public static KeyPadChannel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadChannel();
                }

                return instance;
            }
            set
            {
                instance = value;
            }
        }
        /// <summary>
        /// True while the input box holds a blank value (" " or ""); a finished filter pass only
        /// starts showing its batches while this is false.
        /// </summary>
        bool isUpdateChannelList = true;
        bool isChannelsDisplay = true;
        /// <summary>
        /// Next list index to show; shared by DisplayChannelList and DisplayFilterList, and reset
        /// to 0 by each timer's start method.
        /// </summary>
        int StartIndex = 0;
        /// <summary>
        /// Maps an index in filterList to the index of the same channel in defaultList, so icons
        /// fetched for a match can be cached back on the defaultList entry.
        /// </summary>
        Dictionary<int, int> FilterDefaultPairDict = null;
        /// <summary>
        /// Makes OnFocusEvent skip sound and voice guidance for the first focus event it receives.
        /// </summary>
        private bool firstCreated = true;
        /// <summary>
        /// Captured by each channel load and bumped in OnDestory; a load whose captured value no
        /// longer matches skips its UI work.
        /// </summary>
        private int loadGeneration = 0;
        /// <summary>
        /// FILTER means the filter info row sits above the list, CHANNEL shows the full list, and
        /// EMPTY is used when the load found no channels.
        /// </summary>
        enum CurrentViewType
        {
            FILTER,
            CHANNEL,
            EMPTY
        }

        private CurrentViewType channelViewType = CurrentViewType.CHANNEL;

        private Tizen.NUI.Timer displayChannelListTimer = null;

        private Tizen.NUI.Timer channelListTimer = null;
        private Tizen.NUI.Timer getDefaultTimer = null;
        private string currentInput = null;
        private FilterInputBox filterInputBox = null;
        private ChannelList channelListH = null;
        /// <summary>
        /// Full list shown when no number is typed; filled by ChannelListMgr.GetChannelList on the
        /// worker task.
        /// </summary>
        private List<ChannelData> channelList = null;
        /// <summary>
        /// Channels from defaultList whose number starts with the typed digits; rebuilt on each
        /// input.
        /// </summary>
        private List<ChannelData> filterList = null;
        /// <summary>
        /// Holds the first batch of either list; it is passed to the ChannelList constructor or
        /// ResetData, and later batches go through AddData.
        /// </summary>
        private List<ChannelData> displayList = null;
        /// <summary>
        /// Source list for filtering, returned by ChannelListMgr.InitMgr; its IconUrl values also
        /// serve as an icon cache.
        /// </summary>
        private List<ChannelData> defaultList = null;
        private string mbrInputText = null;
        private Layout mainBoardLayout = null;
        private Layout arrowLayout = null;
        private Layout listBaseLayout = null;
        private Layout numberLayout = null;
        private Layout subDoneLayout = null;
        private Layout listLayout = null;
        private Layout filterInofLayout = null;
        private Divider filterDivider = null;

        /// <summary>
        /// Subscribed in OnStart and removed in OnDestory; with an empty body the event has no
        /// effect here, and the same holds for the next two handlers.
        /// </summary>
        private void OnAppPause()
        {
        }

        private void OnAppResume()
        {
        }

        private void OnAppTerminate()
        {
        }

        /// <summary>
        /// Refreshes the toggle row when the color toggle is active; the PIN, spin, zip and IP pad
        /// layouts leave it untouched.
        /// </summary>
        private void OnToggleUpdate()
        {
            if (!CheckApi.isSupportDefaultColorMode || AppStates.AppState == AppStates.APPSTATE.INIT)
            {
                return;
            }

            if (ViewTypes.realPadType == ResourceDef.LayoutNumPin
                || ViewTypes.realPadType == ResourceDef.LayoutNumSpin
                || ViewTypes.realPadType == ResourceDef.LayoutNumZip
                || ViewTypes.realPadType == ResourceDef.LayoutNumIp)
            {
                return;
            }

            UpdateToggleLayout(BaseLayout);
            OnUpdateLayout();
        }

        /// <summary>
        /// Entry point: it sets the view type, subscribes to app and UI events, allocates the
        /// working lists and then builds the layout through OnCreate.
        /// </summary>
        public override void OnStart()
        {
            ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_CHANNEL;
            channelViewType = CurrentViewType.CHANNEL;
            Window.Instance.SetAcceptFocus(false);
            EventMgr.Instance.FocusEvent += OnFocusEvent;
            EventMgr.Instance.PlayExitEvent += OnPlayExit;
            EventMgr.Instance.AppPauseHandlerEvent += OnAppPause;
            EventMgr.Instance.AppResumeHandlerEvent += OnAppResume;
            EventMgr.Instance.AppTerminateHandlerEvent += OnAppTerminate;
            EventMgr.Instance.ToggleUpdateEvent += OnToggleUpdate;
            EventMgr.Instance.RotationEvent += OnRotationEvent;

            filterList = new List<ChannelData>();
            displayList = new List<ChannelData>();
            FilterDefaultPairDict = new Dictionary<int, int>();
            // Cleared here and set again once a list or the empty-state input box exists, and
            // listeners hear the list is not yet created.
            CheckApi.IsFilterInputBoxCreate = false;
            EventMgr.Instance.OnChannelListCreatedEventHandler(false);
            OnCreate();
        }

        /// <summary>
        /// Adds the next eachCount channels and returns the new StartIndex. With 14 channels and
        /// eachCount 6, it adds 0–5, then 6–11, then 12–13, returning 6, 12 and then 18, which ends
        /// the timer.
        /// </summary>
        private int DisplayChannelList(int eachCount = 5)
        {
            CommLogger.Error(string.Format("Filter Count is: {0}", channelList.Count));
            int eachEndIndex = StartIndex + eachCount - 1;
            for (int i = StartIndex; i <= eachEndIndex && i < channelList.Count; i++)
            {
                // The first batch goes into displayList, which the ChannelList is built from
                // below; later batches are appended to that ChannelList one by one.
                if (StartIndex == 0)
                {
                    displayList.Add(channelList[i]);
                }

                if (StartIndex > (eachCount - 1))
                {
                    channelListH.AddData(channelList[i]);
                }
            }

            // Only the first batch creates channelListH, so a later batch can use AddData on it.
            if (StartIndex == 0)
            {
                channelListH = new ChannelList(listLayout, displayList);
                CheckApi.IsFilterInputBoxCreate = true;
            }

            StartIndex = eachEndIndex + 1;
            return StartIndex;
        }

        /// <summary>
        /// Detaches the tick handler before disposal, so a stopped timer cannot call back into this
        /// view.
        /// </summary>
        public void OnEndDisplayChannelListTimer()
        {
            if (displayChannelListTimer != null)
            {
                CommLogger.Error("Default List Timer End!!");
                displayChannelListTimer.Tick -= OnDisplayChannelListTimedEvent;
                displayChannelListTimer.Stop();
                displayChannelListTimer.Dispose();
                displayChannelListTimer = null;
            }
        }

        /// <summary>
        /// Tick handler: returning true keeps the timer firing for the next batch, and false stops
        /// it.
        /// </summary>
        private bool OnDisplayChannelListTimedEvent(object sender, Timer.TickEventArgs e)
        {
            int endIndex = 0;

            if (displayList == null)
            {
                CommLogger.Error("displayList is null");
                return false;
            }

            // TV Plus mode shows ten channels per tick and other modes six.
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                endIndex = DisplayChannelList(10);
            }
            else
            {
                endIndex = DisplayChannelList(6);
            }

            // Once every channel is shown, it stops the timer, starts the normal exit countdown
            // and reports the count, then tells listeners the list is created.
            if (endIndex >= channelList.Count)
            {
                OnEndDisplayChannelListTimer();
                ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                EventMgr.Instance.OnChListCntChgEvent(channelList.Count);
                EventMgr.Instance.OnChannelListCreatedEventHandler(true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Restarts batching from index 0 with an empty displayList; if displayList is already null
        /// (after OnDestory) no timer is started.
        /// </summary>
        public void OnStartDisplayChannelListTimer(uint ms)
        {
            if (displayChannelListTimer != null)
            {
                OnEndDisplayChannelListTimer();
            }
            CommLogger.Error("Start Timer 100 ms!");

            StartIndex = 0;
            if (displayList != null)
            {
                displayList.Clear();                
            }
            else
            {
                CommLogger.Error("displayList is null");
                return;
            }

            displayChannelListTimer = new Timer(ms);
            displayChannelListTimer.Tick += OnDisplayChannelListTimedEvent;
            displayChannelListTimer.Start();
        }

        /// <summary>
        /// Loads the channel data off the UI thread, then builds the list or the empty state in a
        /// continuation on the UI task scheduler.
        /// </summary>
        private void CreateChannelListTaskSchedule()
        {
            UITaskScheduleService.Instance.GetUITaskScheduler();
            // Captures the current generation so the continuation can tell whether OnDestory ran
            // while the load was in progress.
            int generation = loadGeneration;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                TvSourceMgr.CheckTVSrouce();
                defaultList = ChannelListMgr.InitMgr();

                channelList = ChannelListMgr.GetChannelList();
            }).ContinueWith((t) =>
            {
                // OnDestory increments loadGeneration, so a load that finishes after teardown
                // leaves the UI and event subscriptions alone.
                if (generation != loadGeneration)
                {
                    return;
                }
                // With channels, the input box is created without the empty flag and the batch
                // display timer starts; CheckApi.IsFilterInputBoxCreate is set by the first batch.
                if (channelList != null && channelList.Count > 0)
                {
                    
                    filterInputBox = new FilterInputBox(null, false);

                    BtnFocMgr.Instance.UpKeySwichModeSet(TypeDef.UPKeySwitchMode.Switch2ChannelList);
                    OnStartDisplayChannelListTimer(ResourceDef.DisplayTimer);
                }
                else
                {
                    // With no channels, the input box is placed in a filter info row inside
                    // listLayout and the view switches to EMPTY, so later input only updates text.
                    filterInputBox = new FilterInputBox(null, true);

                    BtnFocMgr.Instance.UpKeySwichModeSet(TypeDef.UPKeySwitchMode.Switch2EmptyListDone);
                    filterInofLayout = OnCreateFilterInfoLayout(40);
                    listLayout.Add(filterInofLayout);
                    filterInofLayout.Add(filterInputBox.rootLayout);
                    listLayout.UpdateLayout();
                    channelViewType = CurrentViewType.EMPTY;
                    CheckApi.IsFilterInputBoxCreate = true;
                }
                // Number input is handled only after the load completes; OnDestory removes this
                // handler again.
                EventMgr.Instance.SetMbrInputBoxHandlerEvent += OnSetMbrInputBoxEvent;
            }, UITaskScheduleService.Instance.GetUITaskScheduler());
        }

        private void CreateChannelList()
        {
            CreateChannelListTaskSchedule();
        }

        /// <summary>
        /// Plays the focus sound and speaks the focused name on focus-on events, except for the
        /// first event received.
        /// </summary>
        private void OnFocusEvent(string name, EventMgr.FocusState state)
        {
            if ((state == EventMgr.FocusState.On) && !firstCreated)
            {
                FeedBack.PlayFocusSound();
                TTSHelper.Instance.PlayFocusVoiceGuide(name);
            }

            firstCreated = false;
        }

        private void OnRotationEvent(bool isLandscape)
        {
        }

        

        /// <summary>
        /// Tears the view down: it stops pending loads, unsubscribes events, stops all three
        /// timers, destroys child views and clears every list before the base cleanup.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error(string.Format("{0}", channelViewType));
            loadGeneration++;
            CheckApi.IsFilterInputBoxCreate = false;
            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= OnSetMbrInputBoxEvent;
            EventMgr.Instance.AppPauseHandlerEvent -= OnAppPause;
            EventMgr.Instance.AppResumeHandlerEvent -= OnAppResume;
            EventMgr.Instance.AppTerminateHandlerEvent -= OnAppTerminate;
            EventMgr.Instance.ToggleUpdateEvent -= OnToggleUpdate;
            EventMgr.Instance.FocusEvent -= OnFocusEvent;
            EventMgr.Instance.RotationEvent -= OnRotationEvent;
            EventMgr.Instance.OnChannelListCreatedEventHandler(false);

            // Filter mode clears the key memory for this view type before leaving.
            if (channelViewType == CurrentViewType.FILTER)
            {
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.viewType), true);
            }
            OnEndTimer();
            OnEndDefaultTimer();
            OnEndDisplayChannelListTimer();
            if (FilterDefaultPairDict != null)
            {
                FilterDefaultPairDict.Clear();
                FilterDefaultPairDict = null;
            }

            if (displayList != null)
            {
                displayList.Clear();
                displayList = null;
            }
            if (channelListH != null)
            {
                channelListH.OnDestory();
                channelListH = null;
            }

            if (filterInputBox != null)
            {
                filterInputBox.OnDestory();
                filterInputBox = null;
            }
            
            // The manager is terminated before the list references are cleared and set to null.
            ChannelListMgr.TerminateMgr();

            if (filterList != null)
            {
                filterList.Clear();
                filterList = null;
            }

            if (channelList != null)
            {
                channelList.Clear();
                channelList = null;
            }

            if (defaultList != null)
            {
                defaultList.Clear();
                defaultList = null;
            }
            base.OnDestory();
        }

        /// <summary>
        /// On play exit, the main board fades to zero opacity, and ProgressFinished runs when the
        /// animation ends.
        /// </summary>
        private void OnPlayExit(string reason)
        {
            OnShowOpcAnimation(mainBoardLayout, 0.0f, new EventHandler(ProgressFinished));
        }

        /// <summary>
        /// Rebuilds filterList with the defaultList channels whose ChNumber starts with num. For
        /// numbers 5, 51, 6 and 52 with num "5", filterList becomes 5, 51, 52, and the map holds
        /// 0→0, 1→1 and 2→3.
        /// </summary>
        private void GetFilterList(string num)
        {
            string defaultname = null;
            CommLogger.Error(string.Format("======> {0}, {1}", num, defaultList?.Count));
            if (defaultList?.Count > 0)
            {
                filterList?.Clear();
                FilterDefaultPairDict?.Clear();
                for (int i = 0; i < defaultList?.Count; i++)
                {
                    defaultname = defaultList[i].ChNumber;
                    if (defaultname.StartsWith(num) && filterList != null)
                    {
                        filterList.Add(defaultList[i]);
                        // IndexOf finds the entry just added, so the key is its position in
                        // filterList and the value is its position in defaultList.
                        FilterDefaultPairDict?.Add(filterList.IndexOf(defaultList[i]), i);
                    }
                }
                CommLogger.Error(string.Format("======>>> {0}", filterList?.Count));
            }
        }
        
        /// <summary>
        /// Gives each filterList entry from startIndex to endIndex an icon URL. An icon not yet
        /// cached is fetched from ChannelListMgr and stored on both lists; a cached one is copied.
        /// </summary>
        private void GetFilterListLogo(int startIndex, int endIndex)
        {
            CommLogger.Error(string.Format("{0} , {1}", filterList?.Count, FilterDefaultPairDict?.Count));
            if (filterList?.Count > 0 && FilterDefaultPairDict?.Count > 0)
            {
                // The loop runs only when endIndex lies within filterList; otherwise no icons are
                // set.
                for (int i = startIndex; i <= endIndex && endIndex < filterList.Count; i++)
                {
                    int tmpI = FilterDefaultPairDict[i];
                    if (defaultList[tmpI] != null && defaultList[tmpI].IconUrl == null)
                    {
                        filterList[i].IconUrl = ChannelListMgr.GetIcon(filterList[i].chType, Convert.ToUInt64(filterList[i].ServiceID));
                        defaultList[tmpI].IconUrl = filterList[i].IconUrl;
                    }
                    else
                    {
                        filterList[i].IconUrl = defaultList[tmpI]?.IconUrl;
                    }
                }
            }
        }

        /// <summary>
        /// A blank input restores the full list. Other input clears the previous matches and
        /// schedules a new filter pass.
        /// </summary>
        private void ResetList(string num)
        {
            if (num == " " || num == "")
            {
                if (channelList == null)
                {
                    return;
                }

                // If the earlier load returned an empty list, the filter batch timer is stopped
                // and the list is fetched again.
                if (channelList?.Count == 0)
                {
                    OnEndDefaultTimer();
                    channelList = ChannelListMgr.GetChannelList();
                }

                // Reports the full count and replaces the shown items with the whole channel list.
                if (channelList?.Count > 0)
                {
                    EventMgr.Instance.OnChListCntChgEvent(channelList.Count);
                    channelListH.ResetData(channelList);
                }
            }
            else
            {
                if (filterList != null)
                {
                    filterList?.Clear();
                }

                // Each new input speaks the digits and stops the exit countdown before filtering
                // runs, posted to the UI task scheduler.
                TTSHelper.Instance.PlayVoiceGuide(num);
                ExitTimer.Instance.OnEndTimer();
                CreateFilterTaskSchedule(num);
            }
        }

        /// <summary>
        /// The filter pass and its continuation are both queued on the UI task scheduler, so
        /// filtering and icon lookup run on the UI thread.
        /// </summary>
        private void CreateFilterTaskSchedule(string num)
        {
            UITaskScheduleService.Instance.GetUITaskScheduler();
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                GetFilterList(num);
                if (filterList != null && filterList.Count > 0)
                {
                    GetFilterListLogo(0, filterList.Count - 1);
                }

            }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, UITaskScheduleService.Instance.GetUITaskScheduler()).ContinueWith((t) =>
            {
                CommLogger.Error(string.Format("isUpdateChannelList: {0}", isUpdateChannelList));
                // The posted filter may run after the input was cleared.
                // isUpdateChannelList is then true again, and the filtered batches must not
                // replace the restored full list.
                if (!isUpdateChannelList)
                {
                    OnStartDefaultTimer(ResourceDef.GetAllTimer, num);
                }
            }, UITaskScheduleService.Instance.GetUITaskScheduler());
        }

        /// <summary>
        /// Handles digits typed on the number pad. It mirrors the text into the input boxes, sets
        /// the blank flag and, unless the view is EMPTY, updates the list and the filter layout.
        /// </summary>
        private void OnSetMbrInputBoxEvent(string num)
        {
            CommLogger.Error(string.Format("====> {0}, {1}", num, channelViewType));

            // A blank value counts as cleared input: any running filter batches stop and the
            // channel title is shown again.
            if (num != null && (num == " " || num == ""))
            {
                isUpdateChannelList = true;

                OnEndDefaultTimer();
                EventMgr.Instance.OnNotifyChannelTitleDisplayEvent(true);
            }
            else
            {
                isUpdateChannelList = false;
                EventMgr.Instance.OnNotifyChannelTitleDisplayEvent(false);
            }
            // Outside the empty state, the list is reset or filtered, the filter row is added or
            // removed, and key memory for the view is cleared.
            if (channelViewType != CurrentViewType.EMPTY)
            {
                OnSetInputboxText(num);
                mbrInputText = num;
                filterInputBox.InputBox.Text = num;
                // A single space is stored as null in mbrInputText, while an empty string is kept
                // as is.
                if (num == " ")
                {
                    mbrInputText = null;
                }
                ResetList(num);

                UpdateChannelFilter(num);
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.viewType), true);
            }
            else
            {
                OnSetInputboxText(num);
                mbrInputText = num;
                filterInputBox.InputBox.Text = num;
                if (num == " ")
                {
                    mbrInputText = null;
                }
            }
        }

        /// <summary>
        /// Switches the layout between the full list and the filter view. Non-blank input in
        /// CHANNEL inserts the filter row, and blank input in FILTER removes it; other cases only
        /// log.
        /// </summary>
        private void UpdateChannelFilter(string num)
        {
            if (channelViewType == CurrentViewType.CHANNEL && num != " " && num != "")
            {
                // listLayout is taken out and added again after the filter info row, so the input
                // row sits above the list.
                listBaseLayout.Remove(listLayout);
                filterInofLayout = OnCreateFilterInfoLayout(40);
                listBaseLayout.Add(filterInofLayout);
                filterDivider = OnCreateFilterDivider(3);
                listBaseLayout.Add(listLayout);                
                filterInofLayout.Add(filterInputBox.rootLayout);
                listBaseLayout.UpdateLayout();
                channelViewType = CurrentViewType.FILTER;
                // The list stays hidden until DisplayFilterList shows the first filtered batch,
                // which avoids showing stale rows.
                listLayout.Hide();
            }
            else if(channelViewType == CurrentViewType.FILTER && (num == " " || num == ""))
            {
                listBaseLayout.Remove(filterInofLayout);
                DestroyUtility.DestroyView<Divider>(ref filterDivider);
                listBaseLayout.UpdateLayout();
                channelViewType = CurrentViewType.CHANNEL;
            }
            CommLogger.Error(string.Format("==>> {0}", channelViewType));
        }

        /// <summary>
        /// Full teardown: the view state is destroyed first, then the root base is removed.
        /// </summary>
        public override void OnEnd()
        {
            OnDestory();
            OnRemoveRootBase();
        }

        /// <summary>
        /// Builds the whole layout: the optional color toggle, the main board with its up arrow,
        /// the list area and the number pad. The channel load timer starts only when the app has
        /// left INIT.
        /// </summary>
        protected override void OnCreate()
        {
            CommLogger.Error("");
            BaseLayout.BackgroundColor = Color.Transparent;
            BaseLayout.LayoutParam.Align = Aligns.VCenter;
            BaseLayout.LayoutParam.ItemGap = 0;

            if (CheckApi.isSupportDefaultColorMode && AppStates.AppState != AppStates.APPSTATE.INIT)
            {
                Layout tmpToggleLayout = null;

                int count = LaunchCountMemory.ReadCurrentCount();
                int isSwitch = LaunchCountMemory.IsSwitch();
                CommLogger.Error(string.Format("launch count: {0}, isswitch: {1}", count, isSwitch));
                // The toggle is created with its flag set while the stored launch count is below
                // ResourceDef.MaxLaunchNum and IsSwitch returns 0, and that count is then
                // increased by one.
                if (count < ResourceDef.MaxLaunchNum && isSwitch == 0)
                {
                    tmpToggleLayout = CreateToggleLayout(BaseLayout, 42, true);
                    LaunchCountMemory.WriteCurrentCountToFile(count + 1);
                }
                else
                {
                    tmpToggleLayout = CreateToggleLayout(BaseLayout, 42, false);
                }

                // Products with a separate color key hide the toggle row.
                if (TVProductCheck.HasSeparatedColorKey())
                {
                    tmpToggleLayout.Hide();
                }
            }

            OnCreateViewLayout(XmlParse.Instance.ChLayout.MainBoardHeight, null);

            mainBoardLayout = OnCreateChMainBoardLayout(XmlParse.Instance.ChLayout.MainBoardHeight);
            Layout tmpToggleLayout1 = OnCreateUpArrowLayout(mainBoardLayout, ResourceDef.SWITCH_BUTTON_SETTING, XmlParse.Instance.BG.toggle_height);
            tmpToggleLayout1.ThemeBackgroundColorChip = ResourceDef.NUM_BG_THEM_VAL;

            listBaseLayout = OnCreateListBaseLayout();
            listBaseLayout.ThemeBackgroundColorChip = ResourceDef.CHNNAL_LIST_BG_THEME_VAL;
            listLayout = OnCreateChListLayout();
            
            numberLayout = OnCreateChNumLayout();
            numberLayout.ThemeBackgroundColorChip = ResourceDef.NUM_BG_THEM_VAL;
            OnShowOpcAnimation(mainBoardLayout, 1.0f, null);
            channelViewType = CurrentViewType.CHANNEL;
            CreatePadLayout(TypeDef.UPKeySwitchMode.Switch2ChannelList);
            // In the INIT state no channel load is scheduled here.
            if (AppStates.AppState != AppStates.APPSTATE.INIT)
            {
                OnUpdateLayout();
                OnStartTimer(ResourceDef.DisplayTimer);
            }

        }

        /// <summary>
        /// Stops the one-shot load timer and detaches its handler; a second call does nothing
        /// because the field is null.
        /// </summary>
        public void OnEndTimer()
        {
            if (channelListTimer != null)
            {
                CommLogger.Error("SettingList Timer End!!");
                channelListTimer.Tick -= OnChannelListTimedEvent;
                channelListTimer.Stop();
                channelListTimer.Dispose();
                channelListTimer = null;
            }
        }

        /// <summary>
        /// Builds the number rows, the done row, the keypad buttons in the given up-key mode, and
        /// the down arrow under numberLayout.
        /// </summary>
        private void CreatePadLayout(TypeDef.UPKeySwitchMode mode = TypeDef.UPKeySwitchMode.Switch2ChannelList)
        {

            OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight, null, numberLayout);

            subDoneLayout = OnCreateSubDoneLayout(0, XmlParse.Instance.ChLayout.ArrowHeight, numberLayout);
            OnCreateKeyPad(ViewTypes.KeyPadName, CurDirection, KeyPadBase.CreateBtnMethod.ALL, 0, mode);

            subDoneLayout.ThemeBackgroundColorChip = ResourceDef.ARROW_BG_THEME_VAL;

            Layout tmpToggleLayout = OnCreateDownArrowLayout(subDoneLayout, XmlParse.Instance.BG.toggle_height, false);
            tmpToggleLayout.ThemeBackgroundColorChip = ResourceDef.ARROW_BG_THEME_VAL;

            if (AppStates.AppState != AppStates.APPSTATE.INIT)
            {
                OnUpdateLayout();
            }
        }

        /// <summary>
        /// One-shot: it starts the channel load, disposes the timer and returns false, so the load
        /// runs once per OnStartTimer call.
        /// </summary>
        private bool OnChannelListTimedEvent(object sender, Timer.TickEventArgs e)
        {
            CommLogger.Error("Channel List Timer Come In !!");
            CreateChannelList();
            OnEndTimer();
            return false;
        }

        /// <summary>
        /// Replaces any running load timer, so only one load is scheduled at a time.
        /// </summary>
        public void OnStartTimer(uint ms)
        {
            if (channelListTimer != null)
            {
                OnEndTimer();
            }
            CommLogger.Error("Start Timer 50 ms!");
            channelListTimer = new Timer(ms);
            channelListTimer.Tick += OnChannelListTimedEvent;
            channelListTimer.Start();
        }

        /// <summary>
        /// Stops the filter batch timer; it is called when input is cleared, on reload of an empty
        /// list, on completion, and at teardown.
        /// </summary>
        public void OnEndDefaultTimer()
        {
            if (getDefaultTimer != null)
            {
                CommLogger.Error("Default List Timer End!!");
                getDefaultTimer.Tick -= OnDefaultListTimedEvent;
                getDefaultTimer.Stop();
                getDefaultTimer.Dispose();
                getDefaultTimer = null;
            }
        }

        /// <summary>
        /// Works like DisplayChannelList but over filterList; the first batch resets the existing
        /// channelListH instead of creating one.
        /// </summary>
        private int DisplayFilterList(int eachCount = 5)
        {
            CommLogger.Error(string.Format("Filter Count is: {0}", filterList.Count));
            // The first filtered batch shows the list that UpdateChannelFilter hid.
            if (channelViewType == CurrentViewType.FILTER && listLayout != null)
            {
                listLayout.Show();
                listBaseLayout.UpdateLayout();
            }
            int eachEndIndex = StartIndex + eachCount - 1;
            for (int i = StartIndex; i <= eachEndIndex && i < filterList.Count; i++)
            {
                if (StartIndex == 0)
                {
                    displayList.Add(filterList[i]);
                }

                if (StartIndex > (eachCount - 1))
                {
                   channelListH.AddData(filterList[i]);
                }
            }

            // Replaces the rows of the previous list or filter with the new first batch.
            if (StartIndex == 0)
            {
                channelListH.ResetData(displayList);
            }
            StartIndex = eachEndIndex + 1;
            return StartIndex;
        }

        /// <summary>
        /// Shows seven matches per tick. With 10 matches, the first tick shows 0–6 and returns 7;
        /// the second shows 7–9 and returns 14, which ends the timer.
        /// </summary>
        private bool OnDefaultListTimedEvent(object sender, Timer.TickEventArgs e)
        {
            if (filterList == null)
            {
                CommLogger.Error("filterList is null!");
                return false;
            }

            int endIndex = DisplayFilterList(7);
            CommLogger.Error(string.Format("Default List Timer Come In {0},{1}!!", endIndex, filterList.Count));
            if (endIndex >= filterList.Count)
            {
                OnEndDefaultTimer();
                // After the last filtered batch, the exit countdown restarts in input mode and the
                // match count is reported.
                ExitTimer.Instance.OnStartTimer(ResourceDef.InputSeconds, ExitTimer.TimerExitType.MBR_INPUT_EXIT);
                EventMgr.Instance.OnChListCntChgEvent(filterList.Count);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Restarts filtered batching from index 0. num is not read here, and no timer is created
        /// when displayList or filterList is null.
        /// </summary>
        public void OnStartDefaultTimer(uint ms, string num)
        {
            if (getDefaultTimer != null)
            {
                OnEndDefaultTimer();
            }
            
            CommLogger.Error("Start Timer 100 ms!");

            // StartIndex is shared with the channel batching, so this reset makes the next
            // DisplayFilterList call rebuild displayList from the first match.
            StartIndex = 0;
            if (displayList != null)
            {
                displayList.Clear();
            }
            else
            {
                CommLogger.Error("displayList is null");
                return;
            }

            if (filterList == null)
            {
                CommLogger.Error("filterList is null!");
            }
            else
            {
                getDefaultTimer = new Timer(ms);
                getDefaultTimer.Tick += OnDefaultListTimedEvent;
                getDefaultTimer.Start();
            }            
        }

        protected override void OnUpdate()
        {
        }
    }
}
