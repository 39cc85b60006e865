/*
 * Shows a recent app inside a home tile, either as a live virtual screen bound to that app's
 * process or as a thumbnail layout with the entity's icon and title. Create builds the virtual
 * screen component and the thumbnail layout, and UpdateView reads the app id, lock flag and icons
 * from the entity. Focusing the tile starts a one-shot timer, whose tick either tears the live
 * screen down and keeps the thumbnail, or hides the thumbnail and presents the live screen.
 * Unfocusing stops the timer and shows the thumbnail again. SetVSC and SetWind attach the app's
 * PID to screen 101 and show the wind; UnsetVSC and UnsetWind undo this. recentPID and isSetVSC
 * are static, so every instance of this class shares them.
 */
using System;
using Newtonsoft.Json.Linq;
using Tizen.TV.Application.Window;
using Tizen.TV.Broadcast;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.NUI.GenericComponents;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.Applications;
using static Tizen.TV.FLUX.Component.Constant;
using static Tizen.TV.Service.CoBA.Core.Vdb;
using static Tizen.TV.Service.ViewPlugin.Page.CurrentState;

namespace Tizen.TV.Service.ViewPlugin
{
    using NUI = Tizen.NUI;

    /// <summary>
    /// VPVirtualScreenView Class.
    /// </summary>
    internal class VPVirtualScreenView : VPFlexibleViewBase, IChangeValue
    {
        // Application States
        private enum AppState
        {
            /// <summary>
            /// The numeric values matter: OnAppStateChanged compares the event's raw int state
            /// against (int)Foreground, which is 2, and the shown code uses no other member.
            /// </summary>
            Undefined = 0,
            Launch = 1,
            Foreground = 2,
            Background = 3,
            Focus = 4,
        }

        /// <summary>
        /// Alloc passes this value as the class id of every instance it creates.
        /// </summary>
        public static readonly string CLASS_ID = "VirtualScreenView";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display recent app.";

        private VirtualScreenComponent virtualScreenComponent;
        private Layout thumbnailLayout;
        private TextBox textBox;

        /// <summary>
        /// -1 means no app PID is assigned to the virtual screen. OnPresented goes on only while it
        /// is -1, SetVSC stores the looked-up PID, and UnsetVSC resets it.
        /// </summary>
        private static int recentPID = -1;
        /// <summary>
        /// Passed to the VirtualScreenComponent constructor in CreateVSC.
        /// </summary>
        private string VirtualStateName = "FLUX";
        private Wind wind = null;
        /// <summary>
        /// Becomes true only after SetVSC has assigned a valid PID. It decides whether DestroyVSC
        /// calls UnsetVSC and whether SetWind shows the wind.
        /// </summary>
        private static bool isSetVSC = false;
        private string topmostAppID = null;
        private string topmostAppStoreID = null;
        /// <summary>
        /// PID of the fixed app id looked up in Create, registered as the parent PID of screen 101.
        /// It stays -1 if the lookup throws.
        /// </summary>
        private int myPID = -1;
        /// <summary>
        /// The same id is used for the component and for every VirtualScreenLinker call, so they
        /// all refer to one screen.
        /// </summary>
        private readonly int virtualScreenID = 101;
        /// <summary>
        /// UpdateView recomputes this from CommonApp.IsRunning. IsThumbnailVisibleCase and
        /// ApplicationTerminated only ever set it to true.
        /// </summary>
        private bool isAppTerminated = false;
        private bool isAppLocked = false;
        /// <summary>
        /// UpdateView falls back to focusedIcon when the home extension gives no lock icon.
        /// </summary>
        private string lockFocusedIcon = "";
        private string focusedIcon = "";
        /// <summary>
        /// Set by OnSelected when a running, locked app is selected while the component shows its
        /// thumbnail. OnAppStateChanged then forwards the selection once that PID reaches the
        /// foreground. Focus, unfocus and UnsetVSC clear it.
        /// </summary>
        private bool isLockedAppSelected = false;
        /// <summary>
        /// The 500 interval applies only until OnFocused sets Interval before each Start.
        /// </summary>
        private NUI.Timer thumbnailTimer = new NUI.Timer(500);
        /// <summary>
        /// Snapshot of CurrentState.FocusedTile taken by IsOtherTileFocused. FocusChanged re-checks
        /// focus only while this snapshot is null.
        /// </summary>
        private Tile FocusedTile = null;
        private VirtualScreenController screenController = null;

        /// <summary>
        /// VPVirtualScreenView constructor
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public VPVirtualScreenView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugEnter();
            // Thumbnail timer handler
            thumbnailTimer.Tick += (source, args) =>
            {
                // True means the live screen should not be used: no TYPE1 recent-app support, or
                // the app is terminated or in the background, or portrait mode, or lock state.
                bool visible = IsThumbnailVisibleCase();
                if (visible)
                {
                    FSLogger.Info("Not visible case. Need to destroy VSC.");
                    // Thumbnail case: take the component out of thumbnail mode, tear down the live
                    // screen, then show the layout thumbnail and reset the controller's show
                    // state.
                    UpdateVSCThumbnailVisible(false);
                    DestroyVSC();
                    ShowThumbnail(true);
                }
                else
                {
                    // Live case: hide both thumbnails, let OnPresented attach the app's screen,
                    // and ask for the window FPS limit.
                    UpdateVSCThumbnailVisible(false);
                    thumbnailLayout.Hide();
                    OnPresented();
                    CurrentState.SetWindowHintLimitFPS(true);
                }

                FSLogger.Debug("onShowTimer with thumbnail: %s1", visible ? "T" : "F");
                // Returning false from a NUI timer tick stops the timer, so each Start in
                // OnFocused yields at most one tick.
                return false;
            };
            FSLogger.DebugExit();
        }

        /// <summary>
        /// Alloc new instance of the class
        /// </summary>
        /// <param name="parent"> parent ViewPlugin</param>
        /// <param name="instanceId"> Id of ViewPlugin instance</param>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugEnter("Alloc : %s1 %s2", instanceId, CLASS_ID);
            // The instance is only constructed here; the framework is expected to call Create
            // afterwards.
            VPVirtualScreenView viewPlugin = new VPVirtualScreenView(parent, CLASS_ID, instanceId);
            return viewPlugin;
        }

        /// <summary>
        /// TileView Full Home S - create
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugEnter("Create: %s1 - %s2", ClassID, InstanceID);
            // Sets the list effect flag and a line-style focus effect before the base view is
            // created.
            NoListEffect = true;
            FocusLine = FocusLineEffect.Line; // change view effect
            // Every handler added here is removed in Destroy by UnregisterEventHandler.
            RegisterEventHandler();
            // The controller must exist before GetAppPid, whose catch block calls
            // screenController.UpdateCurrentShowState; a failed lookup would otherwise dereference
            // null.
            screenController = new VirtualScreenController(); // Virtual screen controller
            myPID = GetAppPid("com.quavilor.tv.csfs");
            using (var checkTime = new CheckTime("Create VirtualScreenView", "Create"))
            {
                // base.Create runs before CreateVSC, which adds the component to MyFluxView and
                // sizes it from viewSize.
                base.Create(myView, entity);
                checkTime.Check("Start");
                CreateVSC();

                // create thumbnail layout
                thumbnailLayout = new Layout(LayoutTypes.Box);
                thumbnailLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                thumbnailLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;

                // The layout is added after the component, and CreateVSC already lowered the
                // component to the bottom, so the thumbnail draws over the live screen.
                myView.Add(thumbnailLayout);

                // create text box
                textBox = new TextBox("C_TextBoxMultiLine_01")
                {
                    Name = "EdenVSTextBox",
                    ThemeTextColorChip = "CC_Basic1100",
                    TextWeight = "QuavilorOneUI_700",
                    PointSize = PortraitMode ? T40 : T44,
                    HorizontalAlign = NUI.HorizontalAlignment.Center,
                    VerticalAlign = NUI.VerticalAlignment.Center
                };
                // TextBox should not catch any input.
                textBox.InputEnabler["Touch"] = false;
                // Touch and tap are disabled so the text box never takes input meant for the tile.
                textBox.InputEnabler["Tap"] = false;

                textBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                textBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;

                thumbnailLayout.Add(textBox);

                // UpdateView sets sizes and text on textBox and thumbnailLayout, so it must run
                // after both are created.
                UpdateView(entity);
            }
            FSLogger.DebugExit();
        }

        /// <summary>
        /// TileView Full Home S - destroy
        /// </summary>
        public override void Destroy()
        {
            FSLogger.DebugEnter();
            // Handlers are removed first, so no app or focus event reaches members that are
            // disposed below.
            UnregisterEventHandler();
            UpdateVSCThumbnailVisible(false);
            DestroyVSC();
            EraseUtil.DisposeAndErase(ref textBox);
            EraseUtil.DisposeAndErase(ref thumbnailLayout);
            EraseUtil.DisposeAndEraseTimer(ref thumbnailTimer);
            FocusedTile = null;
            // InitInstantOn is called only when IsViewPluginRecycled is false, that is, unless the
            // view is shown with page focus on the page tile "d/media.category".
            screenController.Dispose();
            if (!IsViewPluginRecycled())
            {
                // To recover from VPVirtualScreenView preload
                screenController.InitInstantOn();
            }
            base.Destroy();
            FSLogger.DebugExit();
        }

        /// <summary>
        /// Destroy VSC and Wind
        /// </summary>
        private void DestroyVSC()
        {
            FSLogger.Debug("isSetVSC: %s1", isSetVSC ? "T" : "F");
            // The PID is unassigned only when SetVSC succeeded. The wind is hidden subject to
            // UnsetWind's own rule, and the component is disposed either way.
            if (isSetVSC)
            {
                UnsetVSC();
            }
            UnsetWind();
            EraseUtil.DisposeAndErase(ref virtualScreenComponent);
            FSLogger.DebugExit();
        }

        /// <summary>
        /// On Focused event of VPVirtualScreenView Plugin
        /// </summary>
        /// <param name="notifyEvent"></param>
        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugEnter();
            // Clears any pending locked selection left from an earlier focus.
            isLockedAppSelected = false;

            base.OnFocused(notifyEvent);
            // OnPresented can attach the live screen right away. It does so only when no PID is
            // assigned, recent-app support is TYPE1, the mode is not WAKE_UP and this tile holds
            // focus.
            OnPresented();
            FocusLineVisible = true;

            // Stopping first restarts the countdown, so a tick from an earlier focus cannot fire
            // with the old interval.
            if (thumbnailTimer.IsRunning())
            {
                thumbnailTimer.Stop();
            }

            thumbnailTimer.Interval = HomeVideoUtil.GetAutoPlayTimerForTV();
            FSLogger.Info("AutoPlay time = %d1", thumbnailTimer.Interval);
            thumbnailTimer.Start();
            // The auto-play type is reset here, and the next auto-tune time is reserved for this
            // entity.
            CurrentState.AutoPlayTimeForTV = CurrentState.AutoPlayType.NONE;
            // need to reserve next autoplay time
            Singleton<AutoTuneTimeManager>.GetInstance().UpdateAutoTuneTime(this.MyEntity?.ID);

            // bp_id is read from the current element's UI JSON; a missing key gives null through
            // ?. and is passed on as is.
            JObject data = JObject.Parse(MyEntity?.CurrentElement?.UIJson);
            screenController.SetAppData(MyEntity?.ID, data["bp_id"]?.ToString(), topmostAppStoreID, isAppLocked);
            screenController.OnFocused();

            FSLogger.DebugExit();
        }

        /// <summary>
        /// On Unfocused event of VPVirtualScreenView Plugin
        /// </summary>
        /// <param name="notifyEvent"></param>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugEnter();
            // The FPS limit requested by the timer tick is released as soon as focus leaves.
            CurrentState.SetWindowHintLimitFPS(false);
            isLockedAppSelected = false;
            FocusLineVisible = false;

            // This becomes true only when the timer had not fired yet and no PID was assigned.
            // Example: the tile is focused and left before the interval ends, so the thumbnail is
            // shown with the show state reset. If the timer had already fired,
            // ShowThumbnail(false) keeps that state.
            var recentAppTimerWasRunning = false;
            if (thumbnailTimer.IsRunning())
            {
                FSLogger.Info("isSetVSC: %s1", isSetVSC ? "T" : "F");
                if (!isSetVSC)
                {
                    recentAppTimerWasRunning = true;
                }
                thumbnailTimer.Stop();
            }

            // While the loading indicator is shown, the thumbnail is not redrawn.
            if (!CurrentState.ShowLoading)
            {
                ShowThumbnail(recentAppTimerWasRunning);
            }

            screenController.OnUnfocused();
            base.OnUnfocused(selected, notifyEvent);
            FSLogger.DebugExit();
        }

        /// <summary>
        /// On select key event of VPVirtualScreenView Plugin
        /// </summary>
        public override void OnSelected()
        {
            FSLogger.Debug("OnSelected %s1 - %s2 ", ClassID, InstanceID);
            isLockedAppSelected = false;
            base.OnSelected();

            // The controller call is delayed only for a locked, running app whose thumbnail is
            // visible. The flag lets OnAppStateChanged forward the selection once that app is in
            // the foreground.
            if (isAppLocked && IsVSCThumbnailVisible() && CommonApp.IsRunning(topmostAppID)) // App is running
            {
                // If "OnAppChanged" is called too late after app state is changed to FG.
                // It can naturally call "AIAgentOnSelectedApp" because of focus
                // To avoid pin popup, wait to be app resumed.
                FSLogger.Info("To avoid pin popup, wait to be app resumed.");
                isLockedAppSelected = true;
            }
            else
            {
                screenController.OnSelected();
            }
        }

        /// <summary>
        /// Update size of all components
        /// </summary>
        public override void Update(Entity entity)
        {
            FSLogger.DebugEnter();
            // The base update runs before UpdateView reads sizes and data from the entity.
            base.Update(entity);
            UpdateView(entity);
            FSLogger.DebugExit();
        }

        /// <summary>
        /// Get the Doxygen comment of VPVirtualScreenView
        /// </summary>
        /// <returns> Doxygen comment </returns>
        public override string Doxygen()
        {
            return VPVirtualScreenView.DOXYGEN;
        }

        /// <summary>
        /// Create VirtualScreenComponent
        /// </summary>
        private void CreateVSC()
        {
            // Screen id 101 and VirtualStateName tie this component to the linker calls in SetVSC
            // and UnsetVSC.
            virtualScreenComponent = new VirtualScreenComponent("C_VirtualScreenComponent_01", virtualScreenID, VirtualStateName, false);
            virtualScreenComponent.Name = "EdenVSComponent";
            virtualScreenComponent.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            virtualScreenComponent.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;

            // VirtualScreenComponent should not catch any input.
            virtualScreenComponent.InputEnabler["Touch"] = false;
            virtualScreenComponent.InputEnabler["Tap"] = false;
            // The component stays hidden until OnPresented calls Show after binding an app.
            virtualScreenComponent.Hide(); // initially invisible
            MyFluxView.Add(virtualScreenComponent);
            // Kept at the bottom so the thumbnail layout and text draw over the live screen.
            virtualScreenComponent.LowerToBottom(); // Always use virtual screen as background.

            virtualScreenComponent.UnitSize = viewSize;
            virtualScreenComponent.UpdateLayout();

            // The parent PID is registered here and again in SetVSC when the component already
            // exists.
            VirtualScreenLinker.Instance().SetParentPID(virtualScreenID, myPID);
        }

        /// <summary>
        /// Show thumbnail (visualized last frame)
        /// </summary>
        /// <param name="isAlways"> updating recentShownPoint flag (false: called if different App, true: called not different camp) </param>
        private void ShowThumbnail(bool isAlways = true)
        {
            // Only isAlways == true resets the controller's show state. The thumbnail is shown
            // either way.
            if (isAlways)
            {
                screenController.UpdateCurrentShowState(false);
            }

            UpdateVSCThumbnailVisible(true);
            // The icon is chosen after the component switches to thumbnail mode and before the
            // layout is shown.
            UpdateThumbnail();
            thumbnailLayout.Show();
        }
        /// <summary>
        /// Update VPVirtualScreenView
        /// </summary>
        void UpdateView(Entity entity)
        {
            FSLogger.DebugError("CurrentMode = %s1", FSLogger.GetEnumName(CurrentMode));
            UIData data = GetUIData(entity);

            // Resolves the entity's focused_icon to a local path, which later serves as the normal
            // thumbnail and as the fallback lock icon.
            rmInstance.GetLocalPath(entity, data.focused_icon, out focusedIcon);
            CalculateImageSize(focusedIcon);
            // Sizes are pushed to the view, component, layout and text box only when viewSize
            // differs from the current unit size.
            if (MyFluxView.UnitSize != viewSize)
            {
                MyFluxView.UnitSize = viewSize;
                if (virtualScreenComponent != null)
                {
                    virtualScreenComponent.UnitSize = viewSize;
                    virtualScreenComponent.UpdateLayout();
                }
                thumbnailLayout.UnitSize = viewSize;
                textBox.UnitSize = viewSize;
                thumbnailLayout.UpdateLayout();
            }
            textBox.Text = data.title ?? "";
            textBox.PointSize = PortraitMode ? T40 : T44;
            textBox.UpdateLayout();

            // With no home extension, the app ids are null, the app counts as unlocked, and the
            // lock icon equals the focused icon.
            HomeExtension extension = GetHomeExtension(data);
            topmostAppID = extension?.app_id;
            topmostAppStoreID = extension?.app_store_id;
            isAppLocked = extension?.is_lock ?? false;
            lockFocusedIcon = extension?.lock_focused_icon ?? focusedIcon;

            FSLogger.DebugD("title: %s1, app_id: %s2, app_store_id: %s3", textBox.Text, extension?.app_id, extension?.app_store_id);
            FSLogger.DebugD("is_lock: %s1", isAppLocked ? "T" : "F");

            // A null or unknown app id counts as not running here, so the thumbnail path is
            // expected.
            isAppTerminated = !CommonApp.IsRunning(topmostAppID);
            UpdateThumbnail();
            // App data goes to the controller only while focused, the same call OnFocused makes on
            // entry.
            if (Focused)
            {
                screenController.SetAppData(MyEntity?.ID, (string)data.bp_id, topmostAppStoreID, isAppLocked);
            }
        }

        /// <summary>
        /// Update thumbnail image
        /// </summary>
        private void UpdateThumbnail()
        {
            // The lock icon is used when the controller reports lock state for this app's lock
            // flag; otherwise the focused icon is used.
            if (screenController.IsLockState(isAppLocked))
            {
                thumbnailLayout.BackgroundImage = lockFocusedIcon;
            }
            else
            {
                thumbnailLayout.BackgroundImage = focusedIcon;
            }
        }

        /// <summary>
        /// Update VSC thumbnail visible
        /// </summary>
        /// <param name="visible">VSC thumbnail visible</param>
        private void UpdateVSCThumbnailVisible(bool visible)
        {
            // PortraitMode and virtualScreenComponent == null
            if (virtualScreenComponent == null)
            {
                // Nothing to update once DestroyVSC has removed the component or before CreateVSC
                // has made one.
                return;
            }

            FSLogger.InfoD("UnitSize[%d1, %d2] CurrentSize[%d3, %d4]", virtualScreenComponent.UnitSize.Width, virtualScreenComponent.UnitSize.Height,
                   (int)(virtualScreenComponent.CurrentSize.Width * virtualScreenComponent.WorldScale.X),
                   (int)(virtualScreenComponent.CurrentSize.Height * virtualScreenComponent.WorldScale.Y));

            // Manual geometry updates are turned on only when asked to be visible and the rendered
            // width is non-zero. Example: CurrentSize.Width is 0 before layout, so this is false
            // even for visible == true.
            virtualScreenComponent.ManualScreenGeometryUpdate = virtualScreenComponent.CurrentSize.Width * virtualScreenComponent.WorldScale.X == 0 ? false : visible;
            FSLogger.InfoD("ManualScreenGeometryUpdate[%s1]", virtualScreenComponent.ManualScreenGeometryUpdate ? "T" : "F");
            virtualScreenComponent.ThumbnailVisible = visible;
            virtualScreenComponent.UpdateLayout();
        }

        /// <summary>
        /// Check VSC thumbnail visible
        /// </summary>
        private bool IsVSCThumbnailVisible()
        {
            if (virtualScreenComponent == null)
            {
                // Without a component there is no thumbnail, so OnSelected and
                // ApplicationTerminated treat it as not visible.
                return false;
            }

            return virtualScreenComponent.ThumbnailVisible;
        }

        /// <summary>
        /// On Presented
        /// </summary>
        private void OnPresented()
        {
            FSLogger.Info("AppID: %s1 PID: %d1 ShownWithRecentApp: %s2", topmostAppID, recentPID, FSLogger.GetEnumName(CurrentState.ShownWithRecentApp));

            // show recent app as soon as double press home key
            if (!(recentPID == -1 &&
                CurrentState.ShownWithRecentApp == RecentAppSupportType.TYPE1 &&
                CurrentState.GetShowModeState(CurrentState.CurrentMode) != ShowModeState.WAKE_UP && !IsOtherTileFocused()))
            {
                return;
            }

            // A rotation-driven update leaves the current screen binding as it is.
            if (screenController.IsUpdateByRotation())
            {
                return;
            }

            // SetVSC runs first because SetWind shows the wind only once isSetVSC is true. ?.
            // covers a component that could not be made.
            SetVSC();
            SetWind();
            virtualScreenComponent?.Show();
        }

        /// <summary>
        /// Check other tile focus
        /// </summary>
        private bool IsOtherTileFocused()
        {
            // The snapshot is stored even when it is null, which lets FocusChanged retry later.
            FocusedTile = CurrentState.FocusedTile;
            if (CurrentState.FocusedTile != null)
            {
                if (CurrentState.FocusedTile.InstanceID != InstanceID)
                {
                    FSLogger.Info("Other tile is focused. Focused tile: " + CurrentState.FocusedTile?.ID);
                    screenController.UpdateCurrentShowState(false); // Reset recentShownPoint
                    return true;
                }
            }
            else
            {
                // A missing focused tile counts as another tile having focus, so OnPresented does
                // nothing.
                FSLogger.Error("FocusedTile is null");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set VSC
        /// </summary>
        private void SetVSC()
        {
            // Recreates the component if DestroyVSC removed it; otherwise only the parent PID is
            // registered again.
            if (virtualScreenComponent == null)
            {
                FSLogger.Error("Need to create VSC");
                CreateVSC();
            }
            else
            {
                VirtualScreenLinker.Instance().SetParentPID(virtualScreenID, myPID);
            }

            // The show state is raised before the PID lookup; a failed lookup lowers it again in
            // GetAppPid's catch.
            screenController.UpdateCurrentShowState(true); // Set recentShownPoint to UP
            recentPID = GetAppPid(topmostAppID);
            FSLogger.Info("PID: %d1", recentPID);

            // With no PID the screen is not assigned and isSetVSC keeps its value, so SetWind
            // skips the wind.
            if (recentPID == -1)
            {
                return;
            }

            VirtualScreenLinker.Instance().VirtualScreenAssignPID(recentPID, virtualScreenID);
            isSetVSC = true;
        }

        /// <summary>
        /// Unset VSC
        /// </summary>
        private void UnsetVSC()
        {
            FSLogger.Info("recentPID: %d1", recentPID);
            // Passes -1 as the screen id for the recorded PID, then clears the shared PID and flag
            // for all instances.
            VirtualScreenLinker.Instance().VirtualScreenAssignPID(recentPID, -1);
            recentPID = -1;
            isSetVSC = false;
            isLockedAppSelected = false;
        }

        /// <summary>
        /// Set Wind
        /// </summary>
        private void SetWind()
        {
            // The wind is shown only when an app PID is bound to the virtual screen.
            if (!isSetVSC)
            {
                FSLogger.Info("no show wind");
                return;
            }
            if (wind == null)
            {
                // The wind is fetched lazily once and reused on later calls.
                wind = WindManager.GetWind();
            }
            FSLogger.DebugError("ShowWind");
            wind.ShowWind();
        }

        /// <summary>
        /// Unset Wind
        /// </summary>
        private void UnsetWind()
        {
            FSLogger.DebugEnter();
            if (wind == null)
            {
                FSLogger.DebugError("wind is null");
                return;
            }

            // In landscape, while the view counts as recycled, the wind is left visible.
            if (!CurrentState.PortraitMode && IsViewPluginRecycled()) // Do not hide Wind
            {
                FSLogger.Info("Do not hide wind");
                return;
            }

            FSLogger.DebugError("HideWind");
            wind.HideWind();
            FSLogger.DebugExit();
        }

        private bool IsViewPluginRecycled()
        {
            // A null selected page tile becomes "", which never matches, so the view is then not
            // recycled.
            string focusedPageId = CurrentStateManager.SelectedPageTile?.ID ?? "";
            FSLogger.Info("Shown: %s1 FocusToPage: %s2 PageId: %s3",
                FSLogger.GetEnumName(CurrentState.CurrentMode), CurrentState.IsFocused(FocusType.FOCUS_TO_PAGE) ? "T" : "F", focusedPageId);
            // True only when shown, focus is on the page, and the selected page tile id equals
            // "d/media.category".
            return CurrentState.Shown && CurrentState.IsFocused(FocusType.FOCUS_TO_PAGE) && focusedPageId == "d/media.category";
        }

        /// <summary>
        /// Get the application pid
        /// </summary>
        /// <param name="appID"> application ID </param>
        private int GetAppPid(string appId)
        {
            // Any exception from the running-context lookup, such as one for an app that is not
            // running, gives -1 and also resets the controller's show state.
            int pid = -1;
            try
            {
                using (var appContext = new ApplicationRunningContext(appId))
                {
                    pid = appContext.ProcessId;
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugError("[%s1] Invalid %s2", appId, e.Message);
                screenController.UpdateCurrentShowState(false); // Reset recentShownPoint
                return -1;
            }
            return pid;
        }

        /// <summary>
        /// Check the condition to show VSC thumbnail
        /// </summary>
        /// <returns> if not meet the VSC condition, return true</returns>
        private bool IsThumbnailVisibleCase()
        {
            // A null or empty app id skips the process checks, so isAppTerminated keeps its value
            // from UpdateView.
            if (!String.IsNullOrEmpty(topmostAppID))
            {
                try
                {
                    if (!ApplicationManager.IsRunning(topmostAppID))
                    {
                        isAppTerminated = true;
                    }
                    else
                    {
                        using (ApplicationRunningContext runningContext = new ApplicationRunningContext(topmostAppID))
                        {
                            FSLogger.InfoD("%s1 status = %s2", topmostAppID, runningContext.State.ToString());
                            // A backgrounded app is treated like a terminated one, so its
                            // thumbnail is kept instead of the live screen.
                            if (runningContext.State == ApplicationRunningContext.AppState.Background)
                            {
                                isAppTerminated = true;
                            }
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    FSLogger.DebugError("InvalidOperation - %s1 is not exist!!", topmostAppID);
                }
                catch (ArgumentException e) // To avoid Tizen/Tizen.Applications/ApplicationRunningContext.cs:114
                {
                    FSLogger.DebugD("ArgumentException: %s1", e.Message);
                }
                catch (Exception exception)
                {
                    FSLogger.Exception(exception);
                }
            }

            FSLogger.InfoD("ShownWithRecentApp: %s1, isAppTerminated: %s2, PortraitMode: %s3", FSLogger.GetEnumName(CurrentState.ShownWithRecentApp), isAppTerminated ? "T" : "F", PortraitMode ? "T" : "F");
            // True unless TYPE1, not terminated and landscape all hold; lock state forces true.
            // Example: TYPE1, foreground app, landscape, unlocked gives false, so the tick
            // presents the live screen.
            return !(CurrentState.ShownWithRecentApp == RecentAppSupportType.TYPE1 && !isAppTerminated && !PortraitMode) || screenController.IsLockState();
        }

        // Application Terminated event handler
        private void ApplicationTerminated(object sender, ApplicationTerminatedEventArgs e)
        {
            // Acts only with TYPE1 support and when the app is locked or the component thumbnail
            // is hidden; otherwise a thumbnail is already visible.
            if (CurrentState.ShownWithRecentApp != RecentAppSupportType.TYPE1 || (!isAppLocked && IsVSCThumbnailVisible()))
            {
                return;
            }

            // ?. lets null event args or a missing context fall through without a match.
            if (topmostAppID == e?.ApplicationRunningContext?.ApplicationId)
            {
                FSLogger.Error("Terminated App: %s1", topmostAppID);
                isAppTerminated = true;
                ShowThumbnail(true);
            }
        }

        private void OnAppStateChanged(object sender, Tizen.TV.Application.AppStateChangeEventArgs e)
        {
            // All three must hold: the PID matches the assigned app, a locked selection is
            // pending, and the new state is Foreground (2).
            if (e.Pid != recentPID || !isLockedAppSelected || e.State != (int)AppState.Foreground)
            {
                return;
            }

            screenController.OnSelected();
        }

        /// <summary>
        /// Only the string-key overload responds; these two do nothing.
        /// </summary>
        public void OnChangeValue(StringKey key, string value) { }
        public void OnChangeValue(IntegerKey key, int value) { }

        /// <summary>
        /// Variable changed event handler
        /// </summary>
        /// <param name="key">variable key</param>
        /// <param name="value">variable value</param>
        public void OnChangeValue(string key, object value)
        {
            // This log runs for every key before the key check.
            FSLogger.Info("vs_hide. isSetVSC: %s1", isSetVSC ? "T" : "F");
            if (key != "vs_hide")
            {
                return;
            }

            // Only a boolean true triggers teardown: the live screen is destroyed and the
            // controller is disposed and re-initialised. False or non-bool values are ignored.
            if (value is bool visible && visible == true)
            {
                UpdateVSCThumbnailVisible(false);
                DestroyVSC();
                screenController.Dispose();
                screenController.InitInstantOn();
            }
        }

        /// <summary>
        /// Register event handler
        /// </summary>
        private void RegisterEventHandler()
        {
            // Must stay in step with UnregisterEventHandler, which removes exactly these five
            // subscriptions.
            Singleton<Vdb>.GetInstance().RegisterListener("vs_hide", this);
            ApplicationManager.ApplicationTerminated += ApplicationTerminated;
            Tizen.TV.Application.AppManagerExtension.appStateChanged += OnAppStateChanged;
            CurrentState.FocusChanged += FocusChanged;
            CurrentState.WakeupByChannelKey += WakeupByChannelKey;
        }

        /// <summary>
        /// Unregister event handler
        /// </summary>
        private void UnregisterEventHandler()
        {
            Singleton<Vdb>.GetInstance().UnregisterListener("vs_hide", this);
            ApplicationManager.ApplicationTerminated -= ApplicationTerminated;
            Tizen.TV.Application.AppManagerExtension.appStateChanged -= OnAppStateChanged;
            CurrentState.FocusChanged -= FocusChanged;
            CurrentState.WakeupByChannelKey -= WakeupByChannelKey;
        }

        private void FocusChanged()
        {
            FSLogger.Info("Focused tile: %s1 -> %s2", FocusedTile?.ID, CurrentState.FocusedTile?.ID);

            // Focus is re-checked only when no snapshot was stored; IsOtherTileFocused then stores
            // one and may reset the show state.
            if(FocusedTile == null)
            {
                IsOtherTileFocused();
            }
        }

        private void WakeupByChannelKey()
        {
            FSLogger.Error("WakeupByChannelKey - Hide Recent App");
            // Switches the component to its thumbnail state without tearing it down; it does
            // nothing when no component exists.
            UpdateVSCThumbnailVisible(true);
        }
    }
}
