/*
 * Runs the setting key pad screen. It builds the layouts and their entry animations, then fills a
 * grouped settings list from `EntityMgr.Instance.EntityDataList` and tears all of it down on exit
 * or end. The usual order is: `OnStart` subscribes to events and calls `OnCreate`, which calls
 * `CreateLayouts` unless `OnPreCreate` already did. The display timer (or `SettingKeyPadShow`
 * after the intro animation) then reaches `OnDisplayTimedEvent`, which calls `CreateSettingList`.
 * On a first show, the list starts with one entry and `IdleCallbackFunction` adds the rest, one
 * per idle pass, chained through a 5 ms timer. The list, its group cache and several layouts are
 * static, so they outlive one instance and a later show can reuse them.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Single-instance view reached through `Instance`; its static fields are shared with whatever
    /// instance `Instance` holds next.
    /// </summary>
    internal class KeyPadSetting : KeyPadBase
    {
        /// <summary>
        /// Set to true after the first `CreateSettingList` call and never cleared here, so every
        /// later rebuild takes the path that adds all entries at once.
        /// </summary>
        private static bool flagShowSetting = false;
        private static BlurView BlurView = null;
        /// <summary>
        /// Outer index is the group number. Group 0 is created first, and each separator entry in
        /// the data opens a new group. The same outer list is handed to the `SettingsList`
        /// constructor.
        /// </summary>
        private static List<List<EntityData>> entityDataListCatch = null;
        /// <summary>
        /// While non-null, `CreateSettingList` reattaches this list to the new `settingLayout`
        /// instead of rebuilding it.
        /// </summary>
        private static SettingsList settingList = null;
        public static string KeyPadType { get; set; }
        public static string LastCaller { get; set; }

        /// <summary>
        /// Snapshot of `AppStates.AppState` taken in `OnStart`; `CreateSettingList` compares it
        /// with `INIT` to choose the progressive path.
        /// </summary>
        private AppStates.APPSTATE state = AppStates.APPSTATE.NONE;
        /// <summary>
        /// Indexes into `EntityDataList` of visible entries whose addition is deferred to idle
        /// passes; sized to the full entity count.
        /// </summary>
        private int[] ListIndex = null;
        /// <summary>
        /// Next slot of `ListIndex` that `IdleCallbackFunction` will add; all additions are done
        /// once it reaches `indexoflist`.
        /// </summary>
        private int Index = 0;
        /// <summary>
        /// Number of slots of `ListIndex` filled by `CreateSettingList`.
        /// </summary>
        private int indexoflist = 0;
        private EventMgr.ViewChangeType ChangeType = EventMgr.ViewChangeType.Number2Option;
        private string SwitchKeyName = "";
        /// <summary>
        /// Set when a down-key switch starts; only `OnStart` clears it, so later switch events are
        /// ignored until then.
        /// </summary>
        private bool IsSwitching = false;
        /// <summary>
        /// Set by `OnPreCreate` so `OnCreate` does not build the layouts a second time.
        /// </summary>
        private bool IsPreCreate = false;
        private Timer focusTimer = null;
        private Timer displayListTimer = null;
        private Timer createListTimer = null;
        private Layout blurParent = null;
        private Layout fakeview = null;

        private ImageBox settingIcon = null;
        private ImageBox numberIcon = null;
        private ImageBox optionIcon = null;
        private static Layout mainBoard = null;
        private static Layout downLayout = null;
        private static Layout settingLayout = null;

        private static Layout toggleLayout = null;

        private static Layout entryBg = null;
        private Tap tap = null;

        private static KeyPadSetting instance;

        /// <summary>
        /// Created lazily on first read. The setter can replace the instance or set it to null, and
        /// the next read then creates a fresh one.
        /// </summary>
        public static KeyPadSetting Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadSetting();
                }
                return instance;
            }
            set
            {

                instance = value;
            }
        }

        /// <summary>
        /// Unhooks, stops, disposes and clears the display timer; does nothing when none exists.
        /// </summary>
        public void OnEndDisplayListTimer()
        {
            if (displayListTimer != null)
            {
                CommLogger.Error("Default List Timer End!!");
                displayListTimer.Tick -= OnDisplayTimedEvent;
                displayListTimer.Stop();
                displayListTimer.Dispose();
                displayListTimer = null;
            }
        }

        /// <summary>
        /// Ends any running display timer first, so only one `OnDisplayTimedEvent` handler is ever
        /// attached. The handler returns false, so the timer fires once after
        /// `ResourceDef.DisplayTimer` ms.
        /// </summary>
        public void OnStartDisplayTimer()
        {
            if (displayListTimer != null)
            {
                OnEndDisplayListTimer();
            }

            displayListTimer = new Timer(ResourceDef.DisplayTimer);
            displayListTimer.Tick += OnDisplayTimedEvent;
            displayListTimer.Start();
        }

        /// <summary>
        /// Returns false without queuing when no app object exists; callers then run the callback
        /// directly instead.
        /// </summary>
        public bool AddIdle(Delegate func)
        {
            if (AppEntry.Instance.App == null)
            {
                CommLogger.Error("Can not add the idle function!");
                return false;
            }
            return AppEntry.Instance.App.AddIdle(func);
        }

        public void OnEndFocTimer()
        {
            if (focusTimer != null)
            {
                CommLogger.Error("SettingList Timer End!!");
                focusTimer.Tick -= OnFocTimedEvent;
                focusTimer.Stop();
                focusTimer.Dispose();
                focusTimer = null;
            }
        }

        /// <summary>
        /// Replaces any running focus timer. `OnFocTimedEvent` keeps it ticking every `ms` until
        /// group 0 of the cache holds an entry.
        /// </summary>
        public void OnStartFocTimer(uint ms)
        {
            if (focusTimer != null)
            {
                OnEndFocTimer();
            }
            CommLogger.Error("Start Timer 100 ms!");
            focusTimer = new Timer(ms);
            focusTimer.Tick += OnFocTimedEvent;
            focusTimer.Start();
        }

        public void OnEndCreateListTimer()
        {
            if (createListTimer != null)
            {
                CommLogger.Error("Create List Timer End!!");
                createListTimer.Tick -= OnCreateListTimedEvent;
                createListTimer.Stop();
                createListTimer.Dispose();
                createListTimer = null;
            }
        }

        /// <summary>
        /// A one-shot 5 ms timer whose tick queues the next idle pass, so each deferred list item
        /// is added in its own idle cycle.
        /// </summary>
        public void OnStartCreateListTimer()
        {
            if (createListTimer != null)
            {
                OnEndCreateListTimer();
            }
            createListTimer = new Timer(5);
            createListTimer.Tick += OnCreateListTimedEvent;
            createListTimer.Start();
        }
        /// <summary>
        /// `IsSwitching` is reset and the state snapshotted before anything else, because
        /// `CreateSettingList` and `OnSwitchEvent` read them. Each subscription here is undone in
        /// `OnDestory`. `UpdateSettingListHandlerEvent` is subscribed later, in
        /// `OnDisplayTimedEvent`, once the list exists.
        /// </summary>
        public override void OnStart()
        {
            CommLogger.Error("---------<< OnStart >>------------");
            IsSwitching = false;
            state = AppStates.AppState;

            EventMgr.Instance.PlayExitEvent += OnPlayExit;
            EventMgr.Instance.AppResumeHandlerEvent += OnAppResumeEvent;
            EventMgr.Instance.AppPauseHandlerEvent += OnAppPauseEvent;
            EventMgr.Instance.ToggleUpdateEvent += OnToggleUpdate;
            EventMgr.Instance.SwitchEvent += OnSwitchEvent;
            EventMgr.Instance.RotationEvent += OnRotationEvent;
            EventMgr.Instance.TvAccessChangeCbEvent += OnTvAccessChangeEvent;
            tap = new Tap(OnDetected);
            KeyMap.Instance.GrabDirectionKey();
            if (entityDataListCatch == null)
            {
                entityDataListCatch = new List<List<EntityData>>();
            }

            OnCreate();
        }
        /// <summary>
        /// Destroys the list and empties every cached group, so the next `CreateSettingList` builds
        /// from scratch. `flagShowSetting` stays true, so that rebuild adds all entries at once.
        /// </summary>
        public void OnDestorySettingList()
        {
            CommLogger.Error("---------<< OnDestorySettingList >>------------");
            if (settingList != null)
            {
                settingList.OnDestory();
                settingList = null;
            }

            if (entityDataListCatch != null)
            {

                for (int i = 0; i < entityDataListCatch.Count; i++)
                {
                    entityDataListCatch[i].Clear();
                }
                entityDataListCatch = null;
            }
        }


        /// <summary>
        /// Unsubscribing and stopping timers comes first, so no event or tick reaches the list or
        /// the layouts after they are removed.
        /// </summary>
        public override void OnEnd()
        {
            OnDestory();
            OnDestorySettingList();
            OnRemoveRootBase();
        }

        /// <summary>
        /// Builds the layouts ahead of `OnStart` and flags it so `OnCreate` skips the build; launch
        /// mode "init" builds nothing.
        /// </summary>
        public void OnPreCreate()
        {
            if (EntryParameters.launch_mode == "init")
            {
                CommLogger.Error("Current State is: init, Do nothing!!");
                return;
            }
            IsPreCreate = true;
            CreateLayouts();
        }

        /// <summary>
        /// Unsubscribes everything `OnStart` and `OnDisplayTimedEvent` added, and stops all three
        /// timers before the base class disposes the views.
        /// </summary>
        public override void OnDestory()
        {
            EventMgr.Instance.PlayExitEvent -= OnPlayExit;
            EventMgr.Instance.AppResumeHandlerEvent -= OnAppResumeEvent;
            EventMgr.Instance.AppPauseHandlerEvent -= OnAppPauseEvent;
            EventMgr.Instance.ToggleUpdateEvent -= OnToggleUpdate;
            EventMgr.Instance.SwitchEvent -= OnSwitchEvent;
            EventMgr.Instance.RotationEvent -= OnRotationEvent;
            EventMgr.Instance.TvAccessChangeCbEvent -= OnTvAccessChangeEvent;
            EventMgr.Instance.UpdateSettingListHandlerEvent -= OnUpdateSettingList;
            FocusManager.Instance.ClearFocus();
            OnEndDisplayListTimer();
            OnEndFocTimer();
            OnEndCreateListTimer();
            SubMenuUtil.Instance.HideSubMenu();
            ToastImagePopupView.Instance.Dispose();
            ToastPopupView.Instance.Dispose();
            CbMessageBox.Instance.Dispose();
            tap?.Dispose();
            // The static list only has its handlers detached here, so a later show can reattach it
            // in `CreateSettingList`.
            if (settingList != null)
            {
                settingList.RemoveEvent();
            }
            CommLogger.Error(string.Format("LoadingFinished: {0}", CheckApi.IsLoadingFinished));
            // If idle loading had not finished, the partly filled list is destroyed and the flag
            // forced to true, so the next show rebuilds the list instead of reusing a partial one.
            if (CheckApi.IsLoadingFinished == false)
            {
                Instance.OnDestorySettingList();
                CheckApi.IsLoadingFinished = true;
            }
            // The deferred-item bookkeeping is reset so a leftover idle pass finds `Index` not
            // below `indexoflist` and adds nothing.
            Index = 0;
            indexoflist = 0;
            ListIndex = null;

            base.OnDestory();
        }

        /// <summary>
        /// Launch mode "init" shows nothing. On Lite products `CreateLayouts` takes the branch that
        /// never starts the display timer, so it is started here instead.
        /// </summary>
        protected override void OnCreate()
        {
            if (EntryParameters.launch_mode == "init")
            {
                CommLogger.Error("Current State is: init, Do nothing!!");
                return;
            }

            if (IsPreCreate == false)
            {
                CreateLayouts();
            }

            if (TVProductCheck.IsLite())
            {
                OnStartDisplayTimer();
            }
        }
        protected override void OnUpdate()
        {

        }



        /// <summary>
        /// Fades `mainBoard` to 0 with `ProgressFinished` as the completion callback, then drops
        /// any half-loaded list. It then removes the stored key memory for the number, option and
        /// setting views.
        /// </summary>
        private void OnPlayExit(string reason)
        {
            FocusManager.Instance.ClearFocus();
            OnShowOpcAnimation(mainBoard, 0.0f, ProgressFinished);
            OnDestoryFakeView();
            CommLogger.Error(string.Format("LoadingFinished: {0}", CheckApi.IsLoadingFinished));
            if (CheckApi.IsLoadingFinished == false)
            {
                Instance.OnDestorySettingList();
                CheckApi.IsLoadingFinished = true;
            }
            KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_NUMBER), true);
            KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_OPTION), true);
            KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_SETTING), true);
        }
        /// <summary>
        /// Undoes `OnAppPauseEvent`: restores the input region and the blur, and restarts the
        /// normal exit countdown of `ResourceDef.ExitSeconds`.
        /// </summary>
        private void OnAppResumeEvent()
        {
            SetInputRegion();
            VrBlurView.Active();
            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
        }

        /// <summary>
        /// Chooses between three displays. On a non-Lite, non-`INIT` product with a switch count of
        /// 0 it plays the icon intro. With any other switch count on such a product it shows the
        /// settings layout directly. In every other case, including Lite products and `INIT` state,
        /// it fades in `mainBoard` only.
        /// </summary>
        private void CreateLayouts()
        {
            CommLogger.Error("[EntityDataListCache]: CreateLayouts");
            BaseLayout.BackgroundColor = new Color(0, 0, 0, 0);
            BaseLayout.LayoutParam.Align = Aligns.CENTER;

            if (EnviromentCheck.IsSupportMouse())
            {
                tap?.Attach(BaseLayout);
            }

            // Read once so the toggle choice and the animation choice below agree.
            int switchcount = LaunchCountMemory.IsSwitch();

            // Discards animations still queued in the base before new ones are added and played by
            // `PlayAni` at the end.
            ClearAni();
            fakeview = OnCreateFakeView(BaseLayout, 52 + 34 + 15, false);
            // Reset so later checks see null unless a toggle is built below.
            toggleLayout = null;

            if (CheckApi.isSupportDefaultColorMode && AppStates.AppState != AppStates.APPSTATE.INIT)
            {
                int count = LaunchCountMemory.ReadCurrentCount();
                CommLogger.Error(string.Format("launch count: {0}, isswitch: {1}", count, switchcount));

                // The toggle gets true only while the stored launch count is below
                // `ResourceDef.MaxLaunchNum` on a non-switch launch, and each such launch adds one
                // to the count. If the limit were 3, launches reading 0, 1 and 2 would write 1, 2
                // and 3, and the fourth would take the else branch.
                if (count < ResourceDef.MaxLaunchNum && switchcount == 0)
                {
                    CommLogger.Error("[TOGGLELAYOUT]: Create Toggle");
                    toggleLayout = CreateToggleLayout(fakeview, 48 + 4, true);
                    LaunchCountMemory.WriteCurrentCountToFile(count + 1);
                }
                else
                {
                    CommLogger.Error("[TOGGLELAYOUT]: Create Toggle");
                    toggleLayout = CreateToggleLayout(fakeview, 48 + 4, false);
                }
            }

            blurParent = OnCreateViewLayout(48, fakeview);
            mainBoard = OnCreateMainBoard();
            if (EnviromentCheck.IsSupportMouse())
            {
                tap?.Attach(blurParent);
            }

            if (TVProductCheck.IsLite() == false && AppStates.AppState != AppStates.APPSTATE.INIT)
            {
                // The toggle stays hidden until `SettingKeyPadShow` and the blur starts invisible;
                // that handler later animates both in.
                if (switchcount == 0)
                {
                    CommLogger.Info(string.Format("toggleLayout: {0}", toggleLayout));
                    if (toggleLayout != null)
                    {
                        CommLogger.Error("[TOGGLELAYOUT]: toggleLayout.Hide");
                        toggleLayout.Hide();
                    }

                    BlurView = VrBlurView.GetBlurView();
                    if (BlurView != null)
                    {
                        BlurView.Opacity = 0.0f;
                    }

                    entryBg = CreateEntryBg(blurParent, 48);

                    settingIcon = CreateSettingButton(blurParent);
                    numberIcon = CreateNumberButton(blurParent);
                    optionIcon = CreateOptionButton(blurParent);

                    settingIcon.Opacity = 0.0f;
                    numberIcon.Opacity = 0.0f;
                    optionIcon.Opacity = 0.0f;
                    // The entry background starts at zero scale, and the scale animation queued
                    // below acts on it from there.
                    entryBg.Scale = new Vector3(0.0f, 0.0f, 1);

                    AddOpacityAni(settingIcon, 1.0f, 134, 500, null);
                    AddOpacityAni(numberIcon, 1.0f, 134, 500, null);
                    AddOpacityAni(optionIcon, 1.0f, 134, 500, null);
                    AddScaleAni(entryBg, true, 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                    // `SettingKeyPadShow` runs when these intro animations finish; it removes
                    // itself so it runs once per intro.
                    AddAniFinishFunction(SettingKeyPadShow);
                }
                else
                {
                    settingLayout = OnCreateSettingLayout(42);
                    downLayout = OnCreateDownArrowLayout(mainBoard, 6, true);

                    // In TV access mode the down arrow is neither tappable nor visible.
                    if (!TVAccess.IsTVAccessMode)
                    {
                        tap?.Attach(downLayout);
                    }
                    else
                    {
                        downLayout.Opacity = 0;
                    }

                    // With a switch count of 4, `mainBoard` appears at once with the arrow hidden;
                    // `OnDisplayTimedEvent` later fades the arrow in and slides the settings into
                    // place for this same count.
                    if (switchcount == 4)
                    {
                        mainBoard.Opacity = 1.0f;
                        downLayout.Opacity = 0.0f;
                    }
                    else
                    {
                        AddOpacityAni(mainBoard, 1.0f, 0, 500, null);
                    }
                    OnStartDisplayTimer();
                }
            }
            else
            {
                // Lite or `INIT` path; no display timer is started here, and only `OnCreate`
                // starts one, for Lite products.
                settingLayout = OnCreateSettingLayout(42);
                downLayout = OnCreateDownArrowLayout(mainBoard, 6, true);
                if (!TVAccess.IsTVAccessMode)
                {
                    tap?.Attach(downLayout);
                }
                else
                {
                    downLayout.Opacity = 0;
                }
                AddOpacityAni(mainBoard, 1.0f, 0, 500, null);
            }

            PlayAni();

            OnUpdateLayout();
        }

        /// <summary>
        /// Second stage of the intro. The entry background shrinks and fades, the icons fade (and
        /// two of them move) away, and the settings layout and `mainBoard` fade in while the
        /// settings layout grows from 0.9 scale. The display timer starts last, so the list is
        /// built after this stage is queued.
        /// </summary>
        private void SettingKeyPadShow(object sender, EventArgs e)
        {
            RemoveAniFinishFunction(SettingKeyPadShow);
            ClearAni();
            if (toggleLayout != null)
            {
                toggleLayout.Show();
                CommLogger.Error("[TOGGLELAYOUT]: toggleLayout.Show()");
            }

            AddScaleAni(entryBg, false, 0, 133, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
            AddOpacityAni(entryBg, 0.0f, 0, 133, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));

            settingLayout = OnCreateSettingLayout(42);
            downLayout = OnCreateDownArrowLayout(mainBoard, 6, true);
            // The arrow starts transparent; outside TV access mode it fades in after a delay of 99
            // + 284 = 383.
            downLayout.Opacity = 0;
            if (!TVAccess.IsTVAccessMode)
            {
                tap?.Attach(downLayout);
                AddOpacityAni(downLayout, 1.0f, 99 + 284, 500, null);
            }
            // In TV access mode the icons vanish at once instead of animating away.
            if (TVAccess.IsTVAccessMode)
            {
                settingIcon.Opacity = 0.0f;
                optionIcon.Opacity = 0.0f;
                numberIcon.Opacity = 0.0f;
            }
            else
            {
                AddMoveAni(numberIcon, DisplayMetrics.Instance.UnitToPixel(42), 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                AddOpacityAni(numberIcon, 0.0f, 99 + 267, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                AddOpacityAni(settingIcon, 0.0f, 0, 166, null);
                AddOpacityAni(optionIcon, 0.0f, 0, 166, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                // The option icon slides down by 33 units from its current position as it fades.
                AddMoveAni(optionIcon, optionIcon.PositionY + DisplayMetrics.Instance.UnitToPixel(33), 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
            }

            mainBoard.Opacity = 0.0f;
            settingLayout.Opacity = 0.0f;

            settingLayout.Scale = new Vector3(0.9f, 0.9f, 1);
            AddOpacityAni(settingLayout, 1.0f, 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
            AddOpacityAni(mainBoard, 1.0f, 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
            AddScaleAni(settingLayout, true, 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
            if (BlurView != null)
            {
                AddOpacityAni(BlurView, 1.0f, 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
            }
            OnUpdateLayout();
            PlayAni();
            OnStartDisplayTimer();
        }

        /// <summary>
        /// Kept in a field so `OnCreateListTimedEvent` can queue the same callback again for each
        /// later pass.
        /// </summary>
        private delegate void IdleCallbackFunctionDelegate();
        private IdleCallbackFunctionDelegate IdleEventDelegate;

        /// <summary>
        /// One-shot handler (it returns false). It re-grabs keys, announces the UI and builds the
        /// list. It removes the update handler before adding it, so repeated shows never attach it
        /// twice.
        /// </summary>
        private bool OnDisplayTimedEvent(object sender, Timer.TickEventArgs e)
        {
            KeyMap.Instance.UnGrabKey();
            KeyMap.Instance.GrabKey();
            EventMgr.Instance.OnUIShowEvent();
            CreateSettingList();
            EventMgr.Instance.UpdateSettingListHandlerEvent -= OnUpdateSettingList;
            EventMgr.Instance.UpdateSettingListHandlerEvent += OnUpdateSettingList;
            // The switch-count-4 case of `CreateLayouts` left the arrow hidden, and here it is
            // faded in over 333.
            if (TVProductCheck.IsLite() == false && AppStates.AppState != AppStates.APPSTATE.INIT && LaunchCountMemory.IsSwitch() == 4)
            {
                ClearAni();
                if (!TVAccess.IsTVAccessMode)
                {
                    AddOpacityAni(downLayout, 1.0f, 0, 333, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                }

                settingLayout.Opacity = 0.0f;
                // The settings layout is moved up 2 units and then animated down by 2 units, so it
                // ends where it started while fading in.
                settingLayout.UnitPositionY -= 2;
                AddMoveAni(settingLayout, settingLayout.PositionY + DisplayMetrics.Instance.UnitToPixel(2), 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                AddOpacityAni(settingLayout, 1.0f, 0, 500, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));

                PlayAni();
            }
            return false;
        }

        /// <summary>
        /// Builds or reattaches the settings list. `isHit` is true only on reattachment, where
        /// focus is set directly, so the focus-polling timer is skipped.
        /// </summary>
        private void CreateSettingList()
        {
            CommLogger.Error(string.Format("============> Count : {0}, {1},{2}, {3}, {4}", EntityMgr.Instance.EntityDataList.Count, settingLayout, flagShowSetting, state, settingList));

            bool isHit = false;
            if (settingList == null)
            {
                if (entityDataListCatch == null)
                {
                    CommLogger.Debug("Create the entityDataListCatch");
                    entityDataListCatch = new List<List<EntityData>>();
                }

                // Progressive path, taken only on the first show outside `INIT` with at least one
                // entity. The list is built from the first visible entry, and the other visible
                // entries are deferred to idle passes.
                if (state != AppStates.APPSTATE.INIT && flagShowSetting == false && EntityMgr.Instance.EntityDataList.Count != 0)
                {
                    ListIndex = new int[EntityMgr.Instance.EntityDataList.Count];
                    Index = 0;
                    indexoflist = 0;
                    int cnt = 0;
                    // Separator entries only open a new group and are never added. For example,
                    // entries [A, separator, B, C], all visible: A goes into group 0 and creates
                    // the list. B and C are mapped to group 1 in `GroupDictionary`, so `ListIndex`
                    // starts [2, 3] and `indexoflist` is 2.
                    entityDataListCatch.Add(new List<EntityData>());
                    CommLogger.Info(string.Format("Add to entityDataListCatch: {0}", entityDataListCatch.Count));
                    for (int i = 0; i < EntityMgr.Instance.EntityDataList.Count; i++)
                    {
                        if (EntityMgr.Instance.EntityDataList[i].currentData.item_separator == true)
                        {
                            cnt++;
                            entityDataListCatch.Add(new List<EntityData>());
                            CommLogger.Info(string.Format("Add to entityDataListCatch: {0}, seporate: {1}", entityDataListCatch.Count, EntityMgr.Instance.EntityDataList[i].entity.ID));
                            continue;
                        }
                        // Invisible entries are only logged; they are neither cached nor deferred.
                        if (EntityMgr.Instance.EntityDataList[i].entity.Visible == true)
                        {
                            CommLogger.Error(string.Format("Add Item :{0} , {1}", cnt, EntityMgr.Instance.EntityDataList[i].entity.ID));
                            // Records each visible entry's group so `IdleCallbackFunction` can
                            // find it by ID later.
                            GroupDictionary.Instance.OnCreate(EntityMgr.Instance.EntityDataList[i].entity.ID, cnt);
                            if (settingList == null)
                            {
                                entityDataListCatch[cnt].Add(EntityMgr.Instance.EntityDataList[i]);
                                settingList = new SettingsList(settingLayout, entityDataListCatch);
                            }
                            else
                            {
                                ListIndex[indexoflist] = i;
                                indexoflist++;
                            }
                        }
                        else
                        {
                            CommLogger.Error(string.Format("Entity: {0}, Visible: {1}", EntityMgr.Instance.EntityDataList[i].entity.ID, EntityMgr.Instance.EntityDataList[i].entity.Visible));
                        }
                    }

                    IdleEventDelegate = new IdleCallbackFunctionDelegate(IdleCallbackFunction);
                    // If no idle callback can be queued, the first pass runs now; its own timer
                    // then keeps the chain going.
                    if (AddIdle(IdleEventDelegate) == false)
                    {
                        CommLogger.Error("Add idle Event Delegate fail!!");
                        IdleCallbackFunction();
                    }
                }
                else
                {
                    // Rebuild path, taken in `INIT` state, after the first show, or with no
                    // entities. Every visible entry is cached by group and one list is built from
                    // them all.
                    int cnt = 0;
                    entityDataListCatch.Add(new List<EntityData>());
                    CommLogger.Info(string.Format("Add to entityDataListCatch: {0}", entityDataListCatch.Count));
                    for (int i = 0; i < EntityMgr.Instance.EntityDataList.Count; i++)
                    {
                        if (EntityMgr.Instance.EntityDataList[i].currentData.item_separator == true)
                        {
                            cnt++;
                            entityDataListCatch.Add(new List<EntityData>());
                            CommLogger.Info(string.Format("Add to entityDataListCatch: {0}, seporate: {1}", entityDataListCatch.Count, EntityMgr.Instance.EntityDataList[i].entity.ID));
                            continue;
                        }

                        if (EntityMgr.Instance.EntityDataList[i].entity.Visible == true)
                        {
                            GroupDictionary.Instance.OnCreate(EntityMgr.Instance.EntityDataList[i].entity.ID, cnt);
                            entityDataListCatch[cnt].Add(EntityMgr.Instance.EntityDataList[i]);
                            CommLogger.Info(string.Format("Add to entityDataListCatch: {0}", entityDataListCatch.Count));
                        }
                        else
                        {
                            CommLogger.Error(string.Format("Entity: {0}, Visible: {1}", EntityMgr.Instance.EntityDataList[i].entity.ID, EntityMgr.Instance.EntityDataList[i].entity.Visible));
                        }


                    }
                    CommLogger.Error(string.Format("============> Count : {0}, {1}", EntityMgr.Instance.EntityDataList.Count, entityDataListCatch.Count));
                    // On Freestyle or smart monitor products with every group empty, a placeholder
                    // entry with the settings icons goes into the last group. The exit countdown
                    // is started so the screen does not stay open with only that entry.
                    if ((TVProductCheck.IsFreestyle() || TVProductCheck.IsSmartMonitor()) && entityDataListCatch.TrueForAll(group => group.Count == 0))
                    {
                        EntityData dummy = new EntityData();
                        dummy.currentData = new UIData();
                        dummy.currentData.focused_icon = ResourceDef.SETTINGICON_FOCUS;
                        dummy.currentData.unfocused_icon = ResourceDef.SETTINGICON_UNFOCUS;
                        dummy.currentData.subtitle = ResourceDef.SETTINGICON_SUBTITLE;
                        dummy.currentEntityIndex = 0;
                        ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                        entityDataListCatch[cnt].Add(dummy);
                    }
                    settingList = new SettingsList(settingLayout, entityDataListCatch);
                }
            }
            else
            {
                // Reuse path: the kept list is attached to the newly created `settingLayout` and
                // its handlers are restored before focus is set.
                settingList.AddTo(settingLayout);
                settingList.AddEvent();
                settingLayout.UpdateLayout();
                settingList.OnSetFocus();
                isHit = true;
                EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.SHOW, "", null);
                EventMgr.Instance.OnUIResumShowEvent();
            }
            flagShowSetting = true;
            if (!isHit)
            {
                // After a fresh build, focus is set by the 100 ms polling timer once group 0 has
                // an entry.
                OnStartFocTimer(100);
            }
            OnUpdateLayout();
            EventMgr.Instance.OnUIResumShowEvent();
            CommLogger.Error(string.Format("============> Count : {0}, {1}", EntityMgr.Instance.EntityDataList.Count, settingLayout));
        }

        /// <summary>
        /// Adds one deferred entry per pass into the group recorded for its ID, then starts the 5
        /// ms timer that queues the next pass. With `indexoflist` 3, passes one to three raise
        /// `Index` to 1, 2 and 3. Focus is set after the first pass, and the third sets
        /// `IsLoadingFinished`. When nothing was deferred, the first pass only marks loading
        /// finished.
        /// </summary>
        private void IdleCallbackFunction()
        {
            // Cleared at every pass so teardown during loading can tell the list is partial.
            CheckApi.IsLoadingFinished = false;
            CommLogger.Error(string.Format("IdleCallbackFunction {0}/{1}, {2}", Index, indexoflist, CheckApi.IsLoadingFinished));
            if (Index < indexoflist)
            {
                CommLogger.Error(string.Format("add item {0}/{1}/{2}", Index, ListIndex[Index], EntityMgr.Instance.EntityDataList[ListIndex[Index]].entity.ID));
                int groupindex = GroupDictionary.Instance.OnGetGroupIndex(EntityMgr.Instance.EntityDataList[ListIndex[Index]].entity.ID);
                settingList?.AddData(groupindex, EntityMgr.Instance.EntityDataList[ListIndex[Index++]]);
                OnStartCreateListTimer();
            }

            if (Index >= indexoflist)
            {
                CommLogger.Error("Loading finished!!");
                CheckApi.IsLoadingFinished = true;
            }
            else
            {
                if (Index == 1)
                {
                    settingList?.OnSetFocus();
                }
            }
        }

        /// <summary>
        /// Returns true to keep polling while the cache is missing or group 0 is empty. Once group
        /// 0 has an entry, it loads group 0's data, focuses the list, ends the timer and reports
        /// the show.
        /// </summary>
        private bool OnFocTimedEvent(object sender, Timer.TickEventArgs e)
        {
            if (entityDataListCatch == null || entityDataListCatch.Count == 0)
            {
                CommLogger.Error("Exception: entityDataListCatch is null");
                return true;
            }

            CommLogger.Error(string.Format("OnFocTimedEvent Timer Come In {0}!!", entityDataListCatch[0].Count));
            if (entityDataListCatch[0].Count >= 1)
            {
                settingList.ChangeAllSettingData(0);
                settingList.OnSetFocus();
                OnEndFocTimer();

                EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.SHOW, "", null);
                EventMgr.Instance.OnUIResumShowEvent();
                return false;
            }

            return true;
        }

        /// <summary>
        /// One-shot (it returns false); it only queues the next idle pass, or runs that pass
        /// directly if queuing fails.
        /// </summary>
        private bool OnCreateListTimedEvent(object sender, Timer.TickEventArgs e)
        {
            if (!AddIdle(IdleEventDelegate))
            {
                CommLogger.Error("Add idle Event Delegate fail!!");
                IdleCallbackFunction();
            }
            else
            {
                CommLogger.Error("Add idle Event Delegate!!");
            }

            return false;
        }

        /// <summary>
        /// Adds entities pushed after the list was built. Null entities or blank IDs are ignored,
        /// and two special IDs are handled apart from the rest. Other entities go into
        /// `ResourceDef.EditableGroup` only if visible and not already in that cached group, as
        /// checked by `List.Contains`.
        /// </summary>
        private void OnUpdateSettingList(EntityData entityData)
        {
            if (entityDataListCatch == null)
            {
                CommLogger.Error("EntityDataListCatch is null!!");
                return;
            }

            CommLogger.Error(string.Format("EntityDataListCatch Count: {0}", entityDataListCatch.Count));

            if (entityData == null || entityData.entity == null || string.IsNullOrWhiteSpace(entityData.entity.ID))
            {
                CommLogger.Error("Null entity !!");
                return;
            }

            CommLogger.Error("OnUpdateSettingList : " + entityData.entity.ID);

            // This ID only appends an empty group to the cache and adds nothing to the list.
            if (entityData.entity.ID == "s/setting.layer.editlayer")
            {
                entityDataListCatch.Add(new List<EntityData>());
                CommLogger.Error("Need to Add a new Group!");
                return;
            }
            else if (entityData.entity.ID == "s/setting.layer.edit")
            {
                settingList.AddData(ResourceDef.ListEditGroup, entityData);
                return;
            }

            if (settingList != null && settingLayout != null && !entityDataListCatch[ResourceDef.EditableGroup].Contains(entityData) && entityData.entity.Visible == true)
            {
                // On Freestyle or smart monitor products, the "more" entry replaces the group's
                // data when that group's first entry has a null entity.
                if ((TVProductCheck.IsFreestyle() || TVProductCheck.IsSmartMonitor()) && entityData.entity.ID == "s/setting.layer.more" && entityDataListCatch[ResourceDef.EditableGroup][0].entity == null)
                {
                    CommLogger.Error("Change Data!");
                    settingList.ChangeAllSettingData(ResourceDef.EditableGroup, entityData);
                    return;
                }
                CommLogger.Error("Add Data!");
                settingList.AddData(ResourceDef.EditableGroup, entityData);
            }
        }

        /// <summary>
        /// Uses the same condition under which `CreateLayouts` builds the toggle.
        /// </summary>
        private void OnToggleUpdate()
        {
            if (CheckApi.isSupportDefaultColorMode && AppStates.AppState != AppStates.APPSTATE.INIT)
            {
                UpdateToggleLayout(BaseLayout);
            }
        }

        /// <summary>
        /// Acts only on the down key, outside `INIT`, and when no switch is already running. It
        /// raises the `Setting2Num` view change, fades the settings out, and nudges the arrow down
        /// one unit and back while it fades. `IsSwitching` then blocks further switches.
        /// </summary>
        private void OnSwitchEvent(EventMgr.ViewChangeType changetype, string keyname)
        {
            CommLogger.Info(string.Format("IsSwitching: {0}", IsSwitching));
            if (AppStates.AppState != AppStates.APPSTATE.INIT && !IsSwitching)
            {
                if (keyname == ResourceDef.DownKey)
                {
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Setting2Num, "Down");
                    ClearAni();
                    IsSwitching = true;
                    ChangeType = changetype;
                    SwitchKeyName = keyname;

                    AddOpacityAni(settingLayout, 0f, 167, 333, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));

                    if (!TVAccess.IsTVAccessMode)
                    {
                        AddOpacityAni(downLayout, 0.0f, 167, 333, null);

                        AddMoveAni(downLayout, downLayout.PositionY + DisplayMetrics.Instance.UnitToPixel(1), 0, 166, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                        AddMoveAni(downLayout, downLayout.PositionY, 167, 333, new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f)));
                    }

                    AddAniFinishFunction(SwitchPad);
                    PlayAni();
                }
            }
        }

        /// <summary>
        /// Only detaches itself from the animation-finished event so it does not fire for later
        /// animations.
        /// </summary>
        private void SwitchPad(object sender, EventArgs e)
        {
            RemoveAniFinishFunction(SwitchPad);
        }

        /// <summary>
        /// Closes the popups and turns off the blur; `OnAppResumeEvent` turns the blur back on.
        /// </summary>
        private void OnAppPauseEvent()
        {
            CommLogger.Error("OnAppPause Event");
            ToastImagePopupView.Instance.Dispose();
            ToastPopupView.Instance.Dispose();
            CbMessageBox.Instance.Dispose();
            VrBlurView.DeActive();
        }
        /// <summary>
        /// Only the arrow's visibility changes; its tap attachment is left as it was.
        /// </summary>
        private void OnTvAccessChangeEvent(bool val)
        {
            CommLogger.Error(string.Format("Tv Access Mode: {0}, Set DownLayout", val));
            if (val)
            {
                downLayout.Opacity = 0;
            }
            else
            {
                downLayout.Opacity = 1;
            }
        }

        /// <summary>
        /// Handles taps on the layouts `tap` was attached to. The down icon sends key code 116
        /// through `KeyMap` when not in TV access mode, and taps on "blurViewParent" are ignored.
        /// Any other tapped layout, only with mouse support, exits with `EXIT_REASON_ETC` and sets
        /// the pad-show vconf value to 0.
        /// </summary>
        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Error("OnDetected");
            Layout layout = e.View as Layout;
            if (null == layout)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }
            CommLogger.Error(layout.Name + " click");

            if (layout.Name == "downIcon" && !TVAccess.IsTVAccessMode)
            {
                KeyMap.Instance.SendKey(116);
            }
            else if (layout.Name == "blurViewParent")
            {
                CommLogger.Error("Tap: " + layout.Name);
                return;
            }
            else
            {
                if (EnviromentCheck.IsSupportMouse())
                {
                    EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                    CheckApi.SetPadShowVconf(0);
                }
            }
        }

        /// <summary>
        /// The input region depends on orientation, so it is recomputed on every rotation.
        /// </summary>
        private void OnRotationEvent(bool isLandscape)
        {
            SetInputRegion();
        }
    }
}
