/*
 * Builds the channel keypad screen: a main board with a number pad, a done/arrow area and a
 * channel list. The list is loaded on a background task and then added to the screen in batches by
 * UI timers. Text events from the input box filter the default list by channel-number prefix,
 * again off the UI thread, and move the view between CHANNEL, FILTER and EMPTY layouts. OnStart
 * subscribes to events and calls OnCreate, which arms channelListTimer; that timer's tick loads
 * the list, whose continuation starts the display batches and subscribes to input-box text events.
 * StartIndex and displayList are shared by the unfiltered and filtered batch displays, and
 * OnDestory stops all three timers before releasing the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Loader;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Tizen.TV.Application;
using Tizen.System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV;
using Tizen.Applications;
using Tizen.TV.System;
using System.Threading.Tasks;

namespace Com.Quavilor.TV.VirtualRemote
{
    class KeyPadChannel : KeyPadBase
    {
        private static KeyPadChannel instance = null;
        /// <summary>
        /// Created lazily on first read; assigning null drops the shared reference and then forces
        /// a full garbage collection.
        /// </summary>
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
                if (instance == null)
                {
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// CHANNEL shows the full list, FILTER puts the input box in a filter info layout above the
        /// list, and EMPTY is used when loading returned no channels.
        /// </summary>
        enum CurrentViewType
        {
            FILTER,
            CHANNEL,
            EMPTY
        }

        /// <summary>
        /// True while the input box is blank; filter results are only displayed when this is false
        /// at the moment a filter task completes.
        /// </summary>
        bool isUpdateChannelList = true;
        bool isChannelsDisplay = true;
        /// <summary>
        /// Next index to copy in a batch display; both batch methods advance it by their batch
        /// size, and their start-timer methods reset it to 0.
        /// </summary>
        int StartIndex = 0;
        /// <summary>
        /// Maps a position in filterList to the position of the same entry in defaultList, so icons
        /// fetched for filtered entries are cached back into defaultList.
        /// </summary>
        Dictionary<int, int> FilterDefaultPairDict = null;
        /// <summary>
        /// Lets the first focus event after creation pass without a sound or voice guide.
        /// </summary>
        bool firstCreated = true;
        CurrentViewType channelViewType = CurrentViewType.CHANNEL;

        
        /// <summary>
        /// displayChannelListTimer adds the unfiltered list in batches, channelListTimer delays
        /// list loading after layout creation, and getDefaultTimer adds filter results in batches.
        /// </summary>
        Timer displayChannelListTimer = null;
        Timer channelListTimer = null;
        Timer getDefaultTimer = null;

        private string currentInput = null;
        private FilterInputBox filterInputBox = null;

        private ChannelList channelListH = null;
        private List<ChannelData> channelList = null;
        private List<ChannelData> filterList = null;
        private List<ChannelData> displayList = null;
        
        /// <summary>
        /// Source for prefix filtering, filled by ChannelListMgr.InitMgr; channelList, from
        /// GetChannelList, is the source for the unfiltered display.
        /// </summary>
        private List<ChannelData> defaultList = null;

        /// <summary>
        /// Guards filterList between the background filter task and the clear done in ResetList.
        /// </summary>
        private readonly object filterLock = new object();
        /// <summary>
        /// Raised for each filter request; a finished filter task only displays its results if no
        /// newer request has started since.
        /// </summary>
        private int filterGeneration = 0;

        string mbrInputText = null;

        Layout mainBoardLayout = null,
               arrowLayout = null,
               listBaseLayout = null,
               numberLayout = null,
               subDoneLayout = null,
               listLayout = null,
               filterInofLayout = null;
        Divider filterDivider = null;

        private void OnAppPause()
        {
            DeActiveBlurView();
        }

        private void OnAppResume()
        {
            ActiveBlurView();
        }

        private void OnAppTerminate()
        {
            DeActiveBlurView();
        }

        /// <summary>
        /// Rebuilds the toggle area on the base layout, then refreshes the whole layout.
        /// </summary>
        private void OnToggleUpdate()
        {
            UpdateToggleLayout(BaseLayout);
            OnUpdateLayout();
        }

        /// <summary>
        /// The lists and the pair map are allocated before OnCreate, because the batch display and
        /// filter code add to them without creating them. Listeners are told that the channel list
        /// is not yet created.
        /// </summary>
        public override void OnStart()
        {
            KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_CHANNEL;

            channelViewType = CurrentViewType.CHANNEL;
            Tizen.NUI.Window.Instance.SetAcceptFocus(false);
            EventMgr.Instance.FocusEvent += OnFocusEvent;
            EventMgr.Instance.PlayExitEvent += OnPlayExit;
            EventMgr.Instance.AppPauseHandlerEvent += OnAppPause;
            EventMgr.Instance.AppResumeHandlerEvent += OnAppResume;
            EventMgr.Instance.AppTerminateHandlerEvent += OnAppTerminate;
            EventMgr.Instance.ToggleUpdateEvent += OnToggleUpdate;
            // RCU lock management add START
            EventMgr.Instance.RotationEvent += OnRotationEvent;
            // RCU lock management add END
            filterList = new List<ChannelData>();
            displayList = new List<ChannelData>();
            FilterDefaultPairDict = new Dictionary<int, int>();
            CheckApi.IsFilterInputBoxCreate = false;
            EventMgr.Instance.OnChannelListCreatedEventHandler(false);
            OnCreate();
        }

        //EFL: just copy from channel_list
        private int DisplayChannelList(int eachCount=5)
        {
            CommLogger.Error(string.Format("Filter Count is: {0}",channelList.Count));
            int eachEndIndex = StartIndex + eachCount - 1;
            //Copy to display_list
            for (int curIndex = StartIndex; curIndex <= eachEndIndex && curIndex < channelList.Count; curIndex++)
            {
                if (StartIndex == 0)
                {
                    displayList.Add(channelList[curIndex]);
                }
                if (StartIndex > eachCount - 1)
                {
                    channelListH.AddData(channelList[curIndex]);
                }
            }
            if (StartIndex == 0)
            {
                channelListH = new ChannelList(listLayout, displayList);
                CheckApi.IsFilterInputBoxCreate = true;
            }
            // The returned index can exceed the list count; the caller treats any value at or past
            // Count as finished.
            StartIndex = eachEndIndex + 1;
            return StartIndex;
        }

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
        /// Returning true keeps the NUI timer ticking and false stops it. A null displayList means
        /// the view was destroyed, so the timer stops without doing anything.
        /// </summary>
        private bool OnDisplayChannelListTimedEvent(object sender, Timer.TickEventArgs e)
        {
            if (displayList == null)
            {
                CommLogger.Error("displayList is null");
                return false;
            }
            int endIndex = 0;
            // TV Plus mode adds 10 entries per tick; other modes add 6.
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                endIndex = DisplayChannelList(10);
            }
            else
            {
                endIndex = DisplayChannelList(6);
            }
            // After the last batch the timer is released, the keypad exit timer is started, and
            // the channel count and list-created state are reported.
            if (endIndex >= channelList.Count)
            {
                OnEndDisplayChannelListTimer();
                KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
                EventMgr.Instance.OnChListCntChgEvent(channelList.Count);
                EventMgr.Instance.OnChannelListCreatedEventHandler(true);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Any running batch timer is replaced and the batch restarts from index 0 with an empty
        /// displayList. After OnDestory displayList is null, so no timer is started.
        /// </summary>
        public void OnStartDisplayChannelListTimer(uint ms)
        {
            // Clear & Create again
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
        /// The background task checks the TV source and loads both the default and the display
        /// lists. The continuation runs on the UI scheduler because it creates views. The input-box
        /// event is subscribed only here, so text events that arrive before loading finishes are
        /// not handled.
        /// </summary>
        private void CreateChannelListTaskSchedule()
        {
            UITaskScheduleService.Instance.GetUITaskScheduler();

            Task.Factory.StartNew(() =>
            {
                //Create Input Box and Channel List
                TvSourceMgr.CheckTVSrouce();
                defaultList = ChannelListMgr.InitMgr();
                channelList = ChannelListMgr.GetChannelList();
            }).ContinueWith(task =>
            {
                // With channels, batch display starts and the up key moves to the list. With none,
                // the input box is placed in a filter info layout inside listLayout, the view
                // becomes EMPTY, and the up key moves to the empty-list done button.
                if (channelList != null && channelList.Count > 0)
                {
                    filterInputBox = new FilterInputBox(null, false);
                    BtnFocMgr.Instance.UpKeySwichModeSet(BtnFocMgr.UPKeySwitchMode.Switch2ChannelList);
                    OnStartDisplayChannelListTimer(ResourceDef.DisplayTimer);
                }
                else
                {
                    filterInputBox = new FilterInputBox(null, true);
                    BtnFocMgr.Instance.UpKeySwichModeSet(BtnFocMgr.UPKeySwitchMode.Switch2EmptyListDone);
                    filterInofLayout = OnCreateFilterInfoLayout(40);
                    listLayout.Add(filterInofLayout);
                    filterInofLayout.Add(filterInputBox.rootLayout);
                    listLayout.UpdateLayout();
                    channelViewType = CurrentViewType.EMPTY;
                    CheckApi.IsFilterInputBoxCreate = true;
                }
                EventMgr.Instance.SetMbrInputBoxHandlerEvent += OnSetMbrInputBoxEvent;
            }, UITaskScheduleService.Instance.GetUITaskScheduler());
        }

        private void CreateChannelList()
        {
            CreateChannelListTaskSchedule();
        }

        /// <summary>
        /// Plays the focus sound and voice guide only for focus-on events after the first event;
        /// the first event of any state only clears firstCreated.
        /// </summary>
        private void OnFocusEvent(string name, EventMgr.FocusState state)
        {
            if(state==EventMgr.FocusState.On && !firstCreated)
            {
                FeedBack.PlayFocusSound();
                TTSHelper.Instance.PlayFocusVoiceGuide(name);
            }
            firstCreated = false;
        }

        /// <summary>
        /// Subscribed and unsubscribed together with the other events; it has no effect.
        /// </summary>
        private void OnRotationEvent(bool isLandscape)
        {
        }

        /// <summary>
        /// In FILTER view the remembered key is removed. All timers are stopped before the lists
        /// are cleared and nulled, and later timer starts return early on a null displayList.
        /// </summary>
        public override void OnDestory()
        {
            CommLogger.Error(string.Format("{0}",channelViewType));
            CheckApi.IsFilterInputBoxCreate = false;
            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            EventMgr.Instance.SetMbrInputBoxHandlerEvent -= OnSetMbrInputBoxEvent;
            EventMgr.Instance.AppPauseHandlerEvent -= OnAppPause;
            EventMgr.Instance.AppResumeHandlerEvent -= OnAppResume;
            EventMgr.Instance.AppTerminateHandlerEvent -= OnAppTerminate;
            EventMgr.Instance.ToggleUpdateEvent -= OnToggleUpdate;
            EventMgr.Instance.FocusEvent -= OnFocusEvent;
            // RCU lock management add START
            EventMgr.Instance.RotationEvent -= OnRotationEvent;
            // RCU lock management add END
            EventMgr.Instance.OnChannelListCreatedEventHandler(false);
            if(channelViewType==CurrentViewType.FILTER)
            {
                KeyMemory.Remove();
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
            if(channelListH!=null)
            {
                channelListH.OnDestory();
                channelListH = null;
            }
            if(filterInputBox!=null)
            {
                filterInputBox.OnDestory();
                filterInputBox = null;
            }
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
        /// Fades the main board to opacity 0 and calls ProgressFinished when the animation ends.
        /// </summary>
        private void OnPlayExit()
        {
            OnShowOpcAnimation(mainBoardLayout, 0.0f, ProgressFinished);
        }

        /// <summary>
        /// Rebuilds filterList with the defaultList entries whose channel number starts with num,
        /// recording each entry's source index. Example: defaultList numbers "21","1","10" and num
        /// "1" give filterList "1","10" and the map {0→1, 1→2}. An empty num matches every entry.
        /// </summary>
        private void GetFilterList(string num)
        {
            string service_Num = null;
            CommLogger.Error(string.Format("======> {0}, {1}", num, defaultList?.Count));
            if (defaultList?.Count > 0)
            {
                filterList?.Clear();
                FilterDefaultPairDict?.Clear();

                //Filter the channel list
                for (int i = 0; i < defaultList?.Count; i ++)
                {
                    service_Num = defaultList[i].ChNumber;
                    if (service_Num.StartsWith(num) && filterList!=null)
                    {
                        filterList.Add(defaultList[i]);
                        FilterDefaultPairDict?.Add(filterList.IndexOf(defaultList[i]), i);
                    }
                }
                CommLogger.Error(string.Format("======>>> {0}", filterList?.Count));
            }
        }

        /// <summary>
        /// For each filtered index from startIndex to endIndex, it fetches the icon when the
        /// matching default entry has none and stores it on both entries; otherwise it copies the
        /// cached icon. Nothing runs unless endIndex is inside filterList.
        /// </summary>
        private void GetFilterListLogo(int startIndex, int endIndex)
        {
            CommLogger.Error(string.Format("{0} , {1}", filterList?.Count, FilterDefaultPairDict?.Count));
            if (filterList != null && filterList?.Count > 0 && FilterDefaultPairDict != null && FilterDefaultPairDict?.Count > 0)
            {
                for (int i = startIndex; (i <= endIndex && endIndex < filterList.Count); i++)
                {
                    int defaultIndex = FilterDefaultPairDict[i];
                    if (defaultList[defaultIndex] != null && defaultList[defaultIndex]?.IconUrl == null)
                    {
                        filterList[i].IconUrl = ChannelListMgr.GetIcon(filterList[i].chType, Convert.ToUInt64(filterList[i].ServiceID));
                        defaultList[defaultIndex].IconUrl = filterList[i].IconUrl;
                    }
                    else
                    {
                        filterList[i].IconUrl = defaultList[defaultIndex]?.IconUrl;
                    }
                }
            }
        }

        /// <summary>
        /// A single space means the input was cleared. Any other text clears the old results,
        /// speaks the text, stops the keypad exit timer and starts a new filter task.
        /// </summary>
        private void ResetList(string num)
        {
            if (num == " ")
            {
                // An empty list is fetched again; if it now has entries, the view is reset to the
                // full list and its count is reported.
                if(channelList?.Count==0)
                {
                    OnEndDefaultTimer();
                    channelList = ChannelListMgr.GetChannelList();
                }
                if(channelList?.Count>0)
                {
                    //Update channel list
                    EventMgr.Instance.OnChListCntChgEvent(channelList.Count);
                    channelListH.ResetData(channelList);
                }
            }
            else
            {
                OnEndDefaultTimer();
                lock (filterLock)
                {
                    filterList?.Clear();
                }
                TTSHelper.Instance.PlayVoiceGuide(num);
                KeyPadMgr.Instance.OnEndTimer();
                CreateFilterTaskSchedule(num);
            }
        }

        /// <summary>
        /// Filtering and icon lookup run in the background under filterLock; the continuation runs
        /// on the UI scheduler. Example: typing "1" then "12" starts generations 1 and 2; when
        /// generation 1 finishes, filterGeneration is 2, so only the "12" results are displayed.
        /// </summary>
        private void CreateFilterTaskSchedule(string num)
        {
            UITaskScheduleService.Instance.GetUITaskScheduler();

            int generation = ++filterGeneration;
            Task.Factory.StartNew(() =>
            {
                lock (filterLock)
                {
                    GetFilterList(num);

                    if (filterList != null && filterList.Count > 0)
                    {
                        GetFilterListLogo(0, filterList.Count - 1);
                    }
                }
            }).ContinueWith(task =>
            {
                CommLogger.Error(string.Format("isUpdateChannelList: {0}", isUpdateChannelList));
                // Results are shown only for the newest request and only when the input was not
                // blank when the request finished.
                if(!isUpdateChannelList && generation == filterGeneration)
                {
                    OnStartDefaultTimer(ResourceDef.GetAllTimer, num);
                }
            }, UITaskScheduleService.Instance.GetUITaskScheduler());
        }

        /// <summary>
        /// A space or an empty string marks the input as blank and stops any filter display; other
        /// text allows filter results to be shown. In EMPTY view only the texts are updated and no
        /// filtering happens.
        /// </summary>
        private void OnSetMbrInputBoxEvent(string num)
        {
            CommLogger.Error(string.Format("====> {0}, {1}", num, channelViewType));
            if (num != null && (num == " " || num == ""))
            {
                // when back entry, don't update channel list
                isUpdateChannelList = true;
                OnEndDefaultTimer();

                // Movie bottomTitle Entry/Exit || Roaming Mode, channel Title String
                EventMgr.Instance.OnNotifyChannelTitleDisplayEvent(true);
            }
            else
            {
                // backspaced or updown entry, allow channel list update
                isUpdateChannelList = false;

                // Roaming Mode, NoChannel title String
                // roaming mode control should be aligned with no channel string
                EventMgr.Instance.OnNotifyChannelTitleDisplayEvent(false);
            }

            if (channelViewType == CurrentViewType.EMPTY)
            {
                OnSetInputboxText(num);
                CheckApi.SetChannelInputBoxStat(num);
                mbrInputText = num;
                filterInputBox.InputBox.Text = num;

                if (num == " ")
                {
                    // mbrInputText keeps the typed text, but a single space is stored as null.
                    mbrInputText = null;
                }
            }
            else
            {
                CheckApi.SetChannelInputBoxStat(num);
                OnSetInputboxText(num);
                mbrInputText = num;
                filterInputBox.InputBox.Text = num;
                if (num == " ")
                {
                    mbrInputText = null;
                }

                // An empty string takes ResetList's filtering branch, but its results are never
                // shown because isUpdateChannelList is true.
                ResetList(num);

                UpdateChannelFilter(num);
                KeyMemory.Remove();     // if action is up/down, memory readed channel is invalid, because user intention is change channel
            }
        }

        /// <summary>
        /// Switches between views only on CHANNEL with non-blank text or FILTER with a single
        /// space. An empty string or any other combination leaves the view unchanged.
        /// </summary>
        private void UpdateChannelFilter(string num)
        {
            // listLayout is removed and added again so that the filter info layout sits above it.
            // listLayout stays hidden until DisplayFilterList shows it with the first batch of
            // results.
            if (channelViewType == CurrentViewType.CHANNEL && num != " " && num != "")
            {
                //Remove channel list
                listBaseLayout.Remove(listLayout);
                //Add filter result layout
                filterInofLayout = OnCreateFilterInfoLayout(40);
                listBaseLayout.Add(filterInofLayout);
                filterDivider = OnCreateFilterDivider(3);
                //Add Channel list
                listBaseLayout.Add(listLayout);
               
                filterInofLayout.Add(filterInputBox.rootLayout);
                listBaseLayout.UpdateLayout();
                channelViewType = CurrentViewType.FILTER;
                listLayout.Hide();
            }
            else if(channelViewType == CurrentViewType.FILTER && num == " ")
            {
                //Remove FilterResult Layout and Divider
                listBaseLayout.Remove(filterInofLayout);
                DestroyUtility.DestroyView<Divider>(ref filterDivider);
                //Redraw the layout, channel list will be shown automatically
                listBaseLayout.UpdateLayout();
                channelViewType = CurrentViewType.CHANNEL;
            }
            CommLogger.Error(string.Format("==>> {0}", channelViewType));
        }

        /// <summary>
        /// Releases the view's state and subscriptions, then removes its root from the window.
        /// </summary>
        public override void OnEnd()
        {
            OnDestory();
            OnRemoveRootBase();
        }

        /// <summary>
        /// The toggle is only built when default color mode is supported and the app is not in
        /// INIT. In INIT state the layout is neither refreshed nor is the list-loading timer
        /// started.
        /// </summary>
        protected override void OnCreate()
        {
            CommLogger.Error("");
            //Create Base
            BaseLayout.BackgroundColor = Color.Transparent;
            BaseLayout.LayoutParam.Align = Aligns.Center;//(item diretion, border gap, align(start, end, middle, sitch file to start/end/middle) )
            BaseLayout.LayoutParam.ItemGap = 0;
            if(CheckApi.isSupportDefaultColorMode && !(AppEntry.AppState == AppEntry.APPSTATE.INIT))
            {
                //To avoid null toggle layout pointers
                Layout toggleLayout = null;
                int launchCount = LaunchCountMemory.ReadCurrentCount();
                int isswitch = LaunchCountMemory.IsSwitch();
                CommLogger.Error(string.Format("launch count: {0}, isswitch: {1}", launchCount, isswitch));
                //Create toggle, means whether show 'sav' label and animation
                if (launchCount < ResourceDef.MaxLaunchNum && isswitch == (int)ModeType.SAV)
                {
                    toggleLayout = CreateToggleLayout(BaseLayout, 42, true);
                    LaunchCountMemory.WriteCurrentCountToFile(launchCount + 1);
                }
                else
                {
                    toggleLayout = CreateToggleLayout(BaseLayout, 42, false);
                }
                if(CheckApi.IsTizenLite())
                {
                    toggleLayout.Hide();
                }
            }
            OnCreateViewLayout(XmlParse.Instance.ChLayout.MainBoardHeight, null);
            mainBoardLayout = OnCreateChMainBoardLayout(XmlParse.Instance.ChLayout.MainBoardHeight);
            CheckApi.SetChannelInputBoxStat(null);      //set to default value, as the memory state may be left over from the previous time
            listBaseLayout = OnCreateListBaseLayout();
            listBaseLayout.ThemeBackgroundColorChip = ResourceDef.CHNNAL_LIST_BG_THEME_VAL;
            listLayout = OnCreateChListLayout();
            numberLayout = OnCreateChNumLayout();
            numberLayout.ThemeBackgroundColorChip = ResourceDef.NUM_BG_THEM_VAL;
            OnShowOpcAnimation(mainBoardLayout, 1.0f, null);
            channelViewType = CurrentViewType.CHANNEL;
            CreatePadLayout();
            if (!(AppEntry.AppState == AppEntry.APPSTATE.INIT))
            {
                OnUpdateLayout();
                OnStartTimer(ResourceDef.DisplayTimer);
            }
            
        }

        /// <summary>
        /// Idempotent: it only unhooks and disposes a timer that exists.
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
        /// Builds the number pad, the done row, the keypad buttons and the down arrow inside
        /// numberLayout. The layout is refreshed only outside INIT state.
        /// </summary>
        private void CreatePadLayout(BtnFocMgr.UPKeySwitchMode mode= BtnFocMgr.UPKeySwitchMode.Switch2ChannelList)
        {
            //Create sub number layout
            OnCreateSubNumLayout(0, XmlParse.Instance.BG.SubNumberHeight, numberLayout);
            //Create sub done layout：Invisible
            subDoneLayout = OnCreateSubDoneLayout(0, XmlParse.Instance.ChLayout.ArrowHeight, numberLayout);
            //Create keypad layout
            OnCreateKeyPad(KeyPadMgr.Instance.CurKeyPadName, CurDirection, KeyPadBase.CreateBtnMethod.ALL,mode);
            //Create down arrow
            subDoneLayout.ThemeBackgroundColorChip = ResourceDef.ARROW_BG_THEME_VAL; //transparent
            Layout arrowLayout = OnCreateDownArrowLayout(subDoneLayout,XmlParse.Instance.BG.toggle_height);
            arrowLayout.ThemeBackgroundColorChip = ResourceDef.ARROW_BG_THEME_VAL;
            if (!(AppEntry.AppState == AppEntry.APPSTATE.INIT))
            {
                OnUpdateLayout();
            }
        }

        /// <summary>
        /// One-shot: the list is loaded on the first tick, then the timer is disposed and false is
        /// returned so it does not repeat.
        /// </summary>
        private bool OnChannelListTimedEvent(object sender, Timer.TickEventArgs e)
        {
            //Delay channel list creating until creating down arrow completed
            CommLogger.Error("Channel List Timer Come In !!");
            CreateChannelList();
            OnEndTimer();
            return false;
        }

        /// <summary>
        /// Any pending load timer is replaced, so only one load is scheduled.
        /// </summary>
        public void OnStartTimer(uint ms)
        {
            //Clear & Create again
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
        /// Idempotent; called before each new filter and when the input is cleared, so stale
        /// batches stop.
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

        //EFL: just copy from channel_list
        private int DisplayFilterList(int eachCount=5)
        {
            CommLogger.Error(string.Format("Filter Count is: {0}", filterList.Count));
            //Before First Adding clear add_layout
            if (channelViewType == CurrentViewType.FILTER && listLayout != null)
            {
                listLayout.Show();
                listBaseLayout.UpdateLayout();
            }
            int eachEndIndex = StartIndex + eachCount - 1;
            //Copy to display_list
            for (int curIndex = StartIndex; curIndex <= eachEndIndex && curIndex < filterList.Count; curIndex++)
            {
                if (StartIndex == 0)
                {
                    displayList.Add(filterList[curIndex]);
                }
                if (StartIndex > eachCount - 1)
                {
                    channelListH.AddData(filterList[curIndex]);
                }
            }

            if (StartIndex == 0)
            {
                channelListH.ResetData(displayList);
            }

            StartIndex = eachEndIndex + 1;
            return StartIndex;
        }

        //EFL-Porting : Create timer callback
        private bool OnDefaultListTimedEvent(object sender, Timer.TickEventArgs e)
        {
            if (filterList == null)
            {
                CommLogger.Error("filterList is null!");
                return false;
            }
            int endIndex = DisplayFilterList(7);
            CommLogger.Error(string.Format("Default List Timer Come In {0},{1}!!", endIndex, filterList.Count));
            //End of All List
            if (endIndex >= filterList.Count)
            {
                OnEndDefaultTimer();
                KeyPadMgr.Instance.OnStartTimer(ResourceDef.InputSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
                EventMgr.Instance.OnChListCntChgEvent(filterList.Count);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Restarts the filtered batch display from index 0. It does nothing if the view was
        /// destroyed (null lists). The num argument is not used.
        /// </summary>
        public void OnStartDefaultTimer(uint ms, string num)
        {
            //Clear & Create again
            if (getDefaultTimer != null)
            {
                OnEndDefaultTimer();
            }
            CommLogger.Error("Start Timer 100 ms!");
            StartIndex = 0;
            //Cleat display_list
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
                return;
            }
            getDefaultTimer = new Timer(ms);
            getDefaultTimer.Tick += OnDefaultListTimedEvent;
            getDefaultTimer.Start();
        }

        /// <summary>
        /// Nothing is refreshed on update for this view.
        /// </summary>
        protected override void OnUpdate()
        {
        }
    }
}
