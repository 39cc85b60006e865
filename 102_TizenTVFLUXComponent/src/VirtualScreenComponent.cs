/*
 * Wraps one platform virtual screen in a UI component, keeping the native screen's rectangle,
 * state name, focus, screensaver and dim overlay in step with the component's on-screen layout.
 * Layout passes reach SetGeometry, which compares a snapshot of the last sent state and position
 * with the current values and only then converts the size to pixels and pushes it through
 * VirtualScreenLinker. In sync states the final state change waits for a frame-rendered callback
 * shared through VirtualScreenComponentManager. A native resize callback records the real window
 * size, which sizes the inner line drawn while the component has focus. Bindable properties
 * forward their changes to private setters that drive the thumbnail, screensaver timer, video
 * canvas and inner line.
 */
extern alias TVSystem;
using Tizen.NUI.Binding;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System;
using System.ComponentModel;
using TVSystem::Tizen.TV.System;
using Config = TVSystem::Tizen.TV.System.Config;
using Tizen.TV.Application.Window;

namespace Tizen.TV.FLUX.Component
{
    public class VirtualScreenComponent : ContainerComponent
    {
        /// <summary>
        /// Theme key for the inner line color; SetColorByPropertyInternal routes this key to
        /// InnerLineColor, and Initialize and InnerLineColorChip read or write the same theme
        /// entry.
        /// </summary>
        public const string LineThemeColor = "InnerLineColor";
        /// <summary>
        /// Theme key whose color chip DimColorChip reads and writes.
        /// </summary>
        public const string DimThemeColor = "DimColor";
        /// <summary>
        /// Video canvas child that is attached only while animation support is off;
        /// UpdateVideoCanvasView adds or removes it.
        /// </summary>
        private VideoCanvasView videoCanvasView;
        /// <summary>
        /// Created lazily by the InnerLine property, added on focus gain and removed on focus loss.
        /// </summary>
        private InnerLine innerLine;
        /// <summary>
        /// The base preset cast to this component's preset type; gives access to RootLayout and the
        /// thumbnail image.
        /// </summary>
        internal VirtualScreenComponentPreset virtualScreenComponentPreset;
        private Timer screenSaverTimer;
        private bool supportAnimation;
        private FluxAnimationPlayer fadeoutAnimation;
        /// <summary>
        /// Snapshot of the state name, including any sync suffix, as of the last geometry push;
        /// IsPreEqualToCurrentValue compares it first.
        /// </summary>
        private string preState;
        /// <summary>
        /// The pre* fields hold the screen position, local position and size from the last push,
        /// truncated to int, so unchanged layouts can skip native calls.
        /// </summary>
        private int preScreenPositionX;
        private int preScreenPositionY;
        private int prePositionX;
        private int prePositionY;
        private int preSizeWidth;
        private int preSizeHeight;
        /// <summary>
        /// When true, layout passes no longer push geometry on their own and only
        /// ForceUpdateScreenGeometry or an iconify request does.
        /// </summary>
        public bool ManualScreenGeometryUpdate { get; set; } = false;
        internal bool iconifyState = false; // indicate if it is in iconified state
        /// <summary>
        /// Set only for the duration of ForceUpdateScreenGeometry so NeedUpdateGeometry returns
        /// true regardless of the manual flag or the snapshot.
        /// </summary>
        private bool forceUpdate = false; // indicate if initial update geometry is required
        /// <summary>
        /// Filled only by the native resize callback for this virtual screen ID; stays 0 x 0 until
        /// the first nonzero report.
        /// </summary>
        private readonly Size2D realWindowSize = new Size2D(0,0); // store real window size, can't not be set from component
        /// <summary>
        /// Reused result object for CalculateInnerLineSize, so each call returns this same instance
        /// with new values.
        /// </summary>
        private readonly Size2D innerLineSize = new Size2D(0,0); // one of broder size and innerLine size is bigger than the other
        private bool innerLineVisible = true;
        /// <summary>
        /// Held in milliseconds; 0 means no interval has been chosen yet, which makes
        /// StartScreenSaverTimer read it from system config.
        /// </summary>
        private uint screenSaverTimeInterval = 0;
        private readonly uint secondToMillsecond = 1000;
        private bool screenSaverEnabled = true;
        /// <summary>
        /// Holds the delegate created in SetGeometry that is passed to the window's frame-rendered
        /// callback in sync states.
        /// </summary>
        private Window.FrameCallbackType frameRenderCallback = null;  // To be used to sync geometry
        private bool thumbnailVisible = false;
        /// <summary>
        /// Passed to SetVirtualScreenDimAlpha when the thumbnail is hidden; the 24 variant is
        /// passed when it is shown.
        /// </summary>
        private readonly int DimWindowDepth32 = 1;
        private readonly int DimWindowDepth24 = 0;
        private string innerLineOption = "FitIn";
        private bool autoUpdateLayoutWindowResized = true;
        /// <summary>
        /// Suffix appended to the state name to form the sync variant of a state sent to the native
        /// side.
        /// </summary>
        private readonly string SYNC = "SYNC";

        /// <summary>
        /// Order matters: the ID and state are set first because Initialize, the first geometry
        /// call and the state registration all read them.
        /// </summary>
        public VirtualScreenComponent(string preset = "C_VirtualScreenComponent_01", int virtualScreenID = 0, String virtualScreenState = "", bool isSupportAnimation = false) : base(preset)
        {
            // Goes through the bindable property, whose change handler copies the value into
            // privateVirtualScreenID.
            VirtualScreenID = virtualScreenID;
            // The state setter also seeds preState with the raw name and registers it with the
            // manager.
            VirtualScreenState = virtualScreenState;
            Initialize(isSupportAnimation);
            /* the size & position of new virtual screen is same as the app's window, it doesn't need call SetGeometry when init VS */
            VirtualScreenRect rect = MakeVirtualScreenRect(0, 0, 1, 1);
            // Sends a 1 x 1 rectangle at the origin without touching the pre* snapshot, so the
            // first real layout pass still sees a difference and pushes a full geometry.
            SetVirtualScreenGeometry(VirtualScreenComponentManager.Instance.IsSyncState(VirtualScreenState), rect);
            // enable focus only via touch and Tap on app-level
            InputEnabler["Touch"] = true;
            // Only touch and tap are switched on here, so focus on this component comes from
            // pointer input.
            InputEnabler["Tap"] = true;
            VirtualScreenComponentManager.Instance.AddStateName(this.VirtualScreenState);
        }

        /// <summary>Whether it is the first time to update screen geometry</summary>
        /// <param name="void"></param>
        /// <returns></returns>
        public void ForceUpdateScreenGeometry()
        {
            // Raising the flag before SetGeometry makes NeedUpdateGeometry return true even when
            // ManualScreenGeometryUpdate is set or nothing has changed; clearing it afterwards
            // returns later layout passes to the normal comparison.
            this.forceUpdate = true;
            FluxLogger.InfoP("CurrentValue ID :%d1 WorldPosition :[%d2,%d3] ,ScreenPosition : [%d4, %d5]", this?.ID ?? 0, (int)WorldPositionX, (int)WorldPositionY, (int)ScreenPosition.X, (int)ScreenPosition.Y);
            FluxLogger.InfoP(" Position : [%d1, %d2], Size : [%d3,%d4], Scale:%f1 ", Position2D.X, Position2D.Y, CurrentSize.Width, CurrentSize.Height, 9999999, null, null, null, null, null, WorldScale.X);
            // Called with default arguments, so this takes the non-iconified path and also
            // refreshes the pre* snapshot.
            SetGeometry();
            this.forceUpdate = false;
        }

        /// <summary>
        /// UpdateLayout is called while window resized
        /// </summary>
        /// <param name="void"></param>
        /// <returns></returns>
        public override void UpdateLayout()
        {
            // Both conditions must hold to skip: a resize in progress and the app having turned
            // AutoUpdateLayoutWindowResized off. Outside a resize, layout passes still run.
            if (PolicyManager.Instance.IsChangingSize && !this.autoUpdateLayoutWindowResized)
            {
                //This is called by ContainerBase when Window Resize is triggered.
                // When AutoUpdateLayoutWindowResized is false, control by app-level developer.
                return;
            }
            FluxLogger.InfoP("CurrentValue ID :%d1 WorldPosition :[%d2,%d3] ,ScreenPosition : [%d4, %d5]", this?.ID ?? 0, (int)WorldPositionX, (int)WorldPositionY, (int)ScreenPosition.X, (int)ScreenPosition.Y);
            FluxLogger.InfoP(" Position : [%d1, %d2], Size : [%d3,%d4], Scale:%f1 ", Position2D.X, Position2D.Y, CurrentSize.Width, CurrentSize.Height, 9999999, null, null, null, null, null, WorldScale.X);
            // Runs before the base layout, using the current size and positions; SetGeometry
            // itself decides through NeedUpdateGeometry whether anything is sent.
            SetGeometry();   // To check whether it is need to set geometry no matter it uses default scale or resize scale
            base.UpdateLayout();
        }

        public override void OnFocusGained()
        {
            /*
             * When multiple VirtualScreens in the same app are stacking and the lower VirtualScreen is touched.
             * The raised VirtualScreen needs to raise again to stay above the lower one.
             */
            Add(InnerLine);
            // Adding the inner line first, then raising it, keeps the outline above the thumbnail
            // and content views that were added earlier.
            this.InnerLine.RaiseToTop();
            base.OnFocusGained();
        }

        public override void OnFocusLost()
        {
            // The outline is detached on focus loss, so only the focused virtual screen shows it.
            Remove(InnerLine);
            base.OnFocusLost();
        }

        /// <summary>
        /// Turn OFF screensaver
        /// </summary>
        /// <param name="void"></param>
        /// <returns></returns>
        public void HideScreenSaver()
        {
            // Turns the native screensaver off at once; the timer restart below makes it come back
            // on after one more full interval without a further call.
            VirtualScreenLinker.Instance().VirtualScreenScreenSaverOff(VirtualScreenID);
            // Restart ScreenSaver Timer
            if (this.screenSaverEnabled)
            {
                // When screensaver is disabled the timer is left as it is, so the screensaver
                // stays off until re-enabled.
                StartScreenSaverTimer();
            }
        }

        /// <summary>
        /// Start ScreenSaver Timer
        /// </summary>
        /// <param name="void"></param>
        /// <returns></returns>
        public void StartScreenSaverTimer()
        {
            // The timer is created once. Unless the app has already set an interval, it comes from
            // system config, in seconds, and is converted to milliseconds. When the config value is
            // 0, a 1000 ms interval is used. A config of 30 gives 30000 ms.
            if (this.screenSaverTimer == null)
            {
                // When the value of screen saver timeout is "0", this feature is not configurable
                if (this.screenSaverTimeInterval == 0)
                {
                    // The config value is read twice, once for the test and once for the product;
                    // the result is then kept in the field and later calls reuse it.
                    this.screenSaverTimeInterval = ((uint)Config.system_info.GetCustomInt("com.quavilor/featureconf/screensaver.timeout") > 0) ?
                        (uint)Config.system_info.GetCustomInt("com.quavilor/featureconf/screensaver.timeout") * this.secondToMillsecond : this.secondToMillsecond;
                }
                // Timer and handler are created only once per component; later calls just start
                // the existing timer again.
                this.screenSaverTimer = new Timer(this.screenSaverTimeInterval);
                this.screenSaverTimer.Tick += ScreenSaverTimerTick;
            }
            FluxLogger.InfoP("screenSaverTimeInterval:%d1 VirtualScreenID:%d2", this.screenSaverTimeInterval, VirtualScreenID);
            // Runs on every call, including from HideScreenSaver, so each call restarts the
            // countdown.
            this.screenSaverTimer.Start();
        }

        public void RaiseToTop()
        {
            /*
             * When multiple virtual screens in the same app are stacking and the lower virtual screen is touched.
             * The raised VirtualScreen needs to raise again to stay above the lower one.
             */
            bool syncState = VirtualScreenComponentManager.Instance.IsSyncState(this.VirtualScreenState);
            FluxLogger.InfoP("VirtualScreenState :%s1, syncState :%d1 VirtualScreenID:%d2", Convert.ToInt32(syncState), VirtualScreenID, 0, 0, 0, VirtualScreenState);
            // In a sync state the focus request is stored in the manager and applied later by
            // RequestGeometrySyncTime after a frame is rendered; otherwise focus is set on the
            // native side right away.
            if (syncState)
            {
                VirtualScreenComponentManager.Instance.FocusedVirtualScreenID = VirtualScreenID; // Use the last focused virtual screen in VirtualScreenComponentManager
            }
            else
            {
                Tizen.TV.Application.Window.VirtualScreenLinker.Instance().SetVirtualScreenFocus(VirtualScreenID);
            }
        }

        /// <summary>
        /// Iconify
        /// </summary>
        /// <param name="isIconfied">whether isIconified or not</param>
        /// <param name="x">target x</param>
        /// <param name="y">target y</param>
        /// <param name="h">target width</param>
        /// <param name="w">target height</param>
        public void Iconify(bool isIconfied = false, int x = 0, int y = 0, int w = 0, int h = 0)
        {
            FluxLogger.InfoP("VirtualScreenComponent ID:[%d1], iconifyState: [%s1] ", ID, 9999999, 9999999, 9999999, 9999999, isIconfied.ToString());
            // Recorded before the geometry call so the flag is already current when the native
            // state change is requested.
            this.iconifyState = isIconfied;
            // With isIconfied true the rectangle is sent as given, skipping the change check and
            // the pixel conversion; with false it falls back to the normal layout-driven path.
            SetGeometry(isIconfied, x, y, w, h);
        }

        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            switch (property)
            {
                // Inner line color requests are applied directly to the inner line's border; any
                // other property is tried on the base class, and false means neither handled it.
                case LineThemeColor:
                    InnerLineColor = color;
                    return true;
                default:
                    if (base.SetColorByPropertyInternal(property, color))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        internal void StartAnimation()
        {
            FluxLogger.InfoP("ID:%d1 VirtualScreenID :%d2", this.ID, VirtualScreenID);
            // Hides the component and turns on native move/resize sync with an empty rectangle;
            // StopAnimation undoes both.
            this.Hide();
            VirtualScreenLinker.Instance().SetVirtualScreenMoveResizeSyncOn(VirtualScreenID, 0, 0, 0, 0);
        }

        internal void StopAnimation()
        {
            FluxLogger.InfoP("ID:%d1 VirtualScreenID :%d2", this.ID, VirtualScreenID);
            // Layout is refreshed before showing and before sync is turned off, so the native
            // screen gets the final geometry first.
            UpdateLayout();
            this.Show();
            VirtualScreenLinker.Instance().SetVirtualScreenMoveResizeSyncOff(VirtualScreenID);
        }

        internal InnerLine InnerLine
        {
            get
            {
                // Created centered on its parent so a size different from the component's stays
                // centered over it.
                if (innerLine == null)
                {
                    innerLine = new InnerLine()
                    {
                        PivotPoint = Tizen.NUI.PivotPoint.Center,
                        ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                        PositionUsesPivotPoint = true,
                    };
                    // The inner getter call runs after the field is assigned, so it returns this
                    // same instance; clearing the BorderColor preset and chip leaves the border
                    // color set only through InnerLineColor.
                    this.InnerLine.ThemeColor["BorderColor"].ColorPreset = null;
                    this.InnerLine.ThemeColor["BorderColor"].ColorChip = null;
                }
                // Every read recalculates the size, so callers such as OnFocusGained always get an
                // outline matching the latest real window size.
                UpdateInnerLineSize();
                return innerLine;
            }
        }

        internal Color InnerLineColor
        {
            get
            {
                // Reading or writing the color goes through the InnerLine getter, which creates
                // the inner line if it does not exist yet.
                return this.InnerLine?.BorderColor;
            }
            set
            {
                if (this.InnerLine != null)
                {
                    this.InnerLine.BorderColor = value;
                }
            }
        }

        internal Color DimColor
        {
            get
            {
                // The dim color is the RootLayout background; both get and set do nothing useful
                // when the preset has no RootLayout.
                return virtualScreenComponentPreset.RootLayout?.BackgroundColor;
            }
            set
            {
                if (virtualScreenComponentPreset.RootLayout != null)
                {
                    virtualScreenComponentPreset.RootLayout.BackgroundColor = value;
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            // Managed cleanup runs only for explicit disposal; base.Dispose runs in both cases.
            if (type == DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
                // You should release all of your own disposable objects here.
                VirtualScreenLinker.Instance().RemoveVirtualScreenWindowResizeCallback(GetRealWindowSize);
                VirtualScreenLinker.Instance().DeleteVirtualScreen(VirtualScreenID);
                // The canvas is detached from the view tree before being destroyed.
                RemoveChildView(videoCanvasView);
                DestroyUtility.DestroyView(ref videoCanvasView);
                DestroyUtility.DestroyView(ref innerLine);
                frameRenderCallback = null;
                if (this.screenSaverTimer != null)
                {
                    // The tick handler is detached before the timer is destroyed.
                    this.screenSaverTimer.Tick -= ScreenSaverTimerTick;
                    DestroyUtility.DestroyTimer(ref this.screenSaverTimer);
                }
                DestroyUtility.DestroyFluxAnimationPlayer(ref fadeoutAnimation);
            }
            base.Dispose(type);
        }

        internal override void SetGeometry(bool isIconified= false, int x = 0, int y = 0, int w = 0, int h = 0)
        {
            // Iconify path: sends the caller's rectangle, requests the plain state at once, and
            // returns without updating the pre* snapshot or registering a frame callback.
            if (isIconified)
            {
                FluxLogger.InfoP("isIconified :%d1 ID :%d2 VirtualScreenID :%d3", Convert.ToInt32(isIconified), this?.ID ?? 0, VirtualScreenID);
                FluxLogger.InfoP("position: [%d1, %d2], Size:[%d3,%d4]", x, y, w, h);
                VirtualScreenRect iconifiedRect = MakeVirtualScreenRect(x, y, w, h);
                SetVirtualScreenGeometry(VirtualScreenComponentManager.Instance.IsSyncState(this.VirtualScreenState), iconifiedRect);
                VirtualScreenLinker.Instance().RequestVirtualScreenStateChange(VirtualScreenState);
                return;
            }
            // The normal path leaves here when nothing changed, when manual geometry mode is on
            // without a forced update, or when the state name is unchanged along with all
            // positions and sizes.
            if (!NeedUpdateGeometry())
            {
                return;
            }
            FluxLogger.InfoP("PreValue pixel ID :%d1 VirtualScreenID: %d2 ScreenPosition : [%d3, %d4]", this?.ID ?? 0, VirtualScreenID, preScreenPositionX, preScreenPositionY);
            FluxLogger.InfoP("Position : [%d1, %d2], Size : [%d3,%d4]", prePositionX, prePositionY, preSizeWidth, preSizeHeight);
            FluxLogger.InfoP("CurrentValue ID: %d1  VirtualScreenID: %d2  WorldPosition:[%d3, %d4]", this?.ID ?? 0, VirtualScreenID, (int)WorldPositionX, (int)WorldPositionY);
            FluxLogger.InfoP("ScreenPosition : [%d1, %d2], Position : [%d3, %d4]", (int)ScreenPosition.X, (int)ScreenPosition.Y, Position2D.X, Position2D.Y);
            FluxLogger.InfoP("Size : [%d1,%d2], Scale:%f1", CurrentSize.Width, CurrentSize.Height, 9999999, 9999999, 9999999, null, null, null, null, null, WorldScale.X);
            /* NOTE: The rect here depends on SW resolution (1920x1080) instead of PS' resolution (960x540) to void rounding inaccuracy*/
            int widthInSWPixel = (int)(this.CurrentSize.Width * WorldScale.X);
            // Example: a width of 0.4 with scale 1 truncates to 0 and is sent as 1; a width of 960
            // at scale 2 gives 1920.
            if (widthInSWPixel == 0)
            {
                widthInSWPixel = 1; // To avoid divide by zero error at native
            }
            int heightInSWPixel = (int)(this.CurrentSize.Height * WorldScale.Y);
            if (heightInSWPixel == 0)
            {
                heightInSWPixel = 1;
            }
            // The position is ScreenPosition and the size is CurrentSize times WorldScale, both
            // truncated to int.
            VirtualScreenRect rect = MakeVirtualScreenRect((int)ScreenPosition.X, (int)ScreenPosition.Y, widthInSWPixel, heightInSWPixel);
            // The snapshot is taken before the native calls, so the next layout pass compares
            // against what is being sent now.
            UpdatePreValueToCurrentValue();
            // update the utilities here which need to be updated right after state is changed, no need to wait until geometry is finished
            bool syncState = VirtualScreenComponentManager.Instance.IsSyncState(VirtualScreenState);
            SetVirtualScreenGeometry(syncState, rect);
            UpdateInnerLineSize();
            // A new delegate is made on every push; the one stored in the field is the latest.
            frameRenderCallback = new Window.FrameCallbackType(RequestGeometrySyncTime);
            PrintStateLog();
            // Sync states defer the state change to the next rendered frame; the manager flag
            // keeps a single frame callback pending across every component that shares the
            // manager.
            if (syncState)
            {
                if (!VirtualScreenComponentManager.Instance.RenderCallbackRegistered)
                {
                    Window.Instance.AddFrameRenderedCallback(frameRenderCallback, 0);
                    VirtualScreenComponentManager.Instance.RenderCallbackRegistered = true;
                }
            }
            else
            {
                // Non-sync states are requested from the native side right away.
                VirtualScreenLinker.Instance().RequestVirtualScreenStateChange(VirtualScreenState);
            }
        }

        private string GetCurrentState()
        {
            // Example: with state "A", returns "ASYNC" when the manager reports A as a sync state
            // and "A" otherwise.
            return VirtualScreenComponentManager.Instance.IsSyncState(this.VirtualScreenState) ? VirtualScreenState + SYNC : VirtualScreenState;
        }

        private void UpdatePreValueToCurrentValue()
        {
            // Stores the sync-aware state name, unlike the state setter, which stores the raw
            // name.
            preState = GetCurrentState();
            preScreenPositionX = (int)ScreenPosition.X;
            preScreenPositionY = (int)ScreenPosition.Y;
            preSizeWidth = (int)CurrentSize.Width;
            preSizeHeight = (int)CurrentSize.Height;
            prePositionX = (int)PositionX;
            prePositionY = (int)PositionY;
        }

        private void PrintStateLog()
        {
            bool syncState = VirtualScreenComponentManager.Instance.IsSyncState(this.VirtualScreenState);
            FluxLogger.InfoP("ID :%d1 VirtualScreenID :%d2  State: [%s1] RegisterRenderCallback :%d3 ",this?.ID ?? 0,
                              VirtualScreenID, Convert.ToInt32(VirtualScreenComponentManager.Instance.RenderCallbackRegistered), 9999999, 9999999, VirtualScreenState + (syncState ? SYNC: ""));
        }

        /// <summary>This function checks whether update screen geometry is needed or skip.</summary>
        /// <param name="void"></param>
        /// <returns></returns>
        private bool NeedUpdateGeometry()
        {

            // Checked in order: a forced update always wins, manual mode then blocks, and only
            // otherwise is the snapshot compared.
            if (this.forceUpdate)
            {
                FluxLogger.InfoP(" Force Geometry Update ");
                return true;
            }
            else if (ManualScreenGeometryUpdate)
            {
                FluxLogger.InfoP(" Manual Geometry Update. ");
                return false;
            }
            else
            {
                return !IsPreEqualToCurrentValue();
            }
        }

        /// <summary>Compare pre value and current value and check whether it is need update geometry again.</summary>
        /// <param name="void"></param>
        /// <returns></returns>
        private bool IsPreEqualToCurrentValue()
        {
            string curState = GetCurrentState();
            // A changed state name alone is enough to push geometry again. Setting a new state
            // stores the raw name, so entering a sync state yields "ASYNC" against "A" and forces
            // a push.
            if (preState.CompareTo(curState) != 0)
            {
                FluxLogger.InfoP("StateChange: PreState [%s1] vs CurState [%s2]", 9999999, 9999999, 9999999, 9999999, 9999999, preState, curState);
                return false;
            }
            else if (preScreenPositionX == (int)ScreenPosition.X &&
                preScreenPositionY == (int)ScreenPosition.Y &&
                prePositionX == PositionX &&
                prePositionY == PositionY &&
                preSizeWidth == SizeWidth &&
                preSizeHeight == SizeHeight)
            {
                FluxLogger.InfoP("SKIP: PreValue is Same CurrentValue pixel ID :%d1 VirtualScreenID :%d2", this?.ID ?? 0, VirtualScreenID);
                FluxLogger.InfoP("SKIP: PreScreenPosition : [%d1, %d2] | CurScreenPosition : [%d3, %d4]", preScreenPositionX, preScreenPositionY, (int)ScreenPosition.X, (int)ScreenPosition.Y);
                FluxLogger.InfoP("SKIP: PrePosition : [%d1, %d2], PreSize : [%d3 x %d4]", prePositionX, prePositionY, preSizeWidth, preSizeHeight);
                FluxLogger.InfoP("SKIP: CurPosition : [%d1, %d2], CurSize : [%d3 x %d4]", (int)PositionX, (int)PositionY, (int)SizeWidth, (int)SizeHeight);
                return true;
            }
            else
            {
                return false;
            }
        }

        private void RequestGeometrySyncTime(int frameID)
        {
            // If the view is already gone, the flag is cleared so another component can register a
            // frame callback.
            if (!this.HasBody())
            {
                VirtualScreenComponentManager.Instance.RenderCallbackRegistered = false;
                return;
            }
            FluxLogger.InfoP("ID :%d1 VirtualScreenID :%d2 RequestGeometrySyncTime State:%s1", this?.ID ?? 0, VirtualScreenID, 9999999, 9999999, 9999999, VirtualScreenState + SYNC);
            // Zero means no deferred focus; a stored ID set by RaiseToTop in a sync state is
            // applied now and then cleared.
            if (VirtualScreenComponentManager.Instance.FocusedVirtualScreenID != 0)
            {
                VirtualScreenLinker.Instance().SetVirtualScreenFocus(VirtualScreenComponentManager.Instance.FocusedVirtualScreenID);
                VirtualScreenComponentManager.Instance.FocusedVirtualScreenID = 0; // Reset Focused VirtualScreen to 0
            }
            // The sync variant of the state is requested only after a frame has been rendered.
            VirtualScreenLinker.Instance().RequestVirtualScreenStateChange(VirtualScreenState + SYNC);
            // Clearing the flag lets the next sync-state geometry push register a fresh frame
            // callback.
            VirtualScreenComponentManager.Instance.RenderCallbackRegistered = false;  // Do it only when render callback registered.
        }

        private VirtualScreenRect MakeVirtualScreenRect(int x, int y, int width, int height)
        {
            // A struct laid out for marshalling into the native geometry call.
            VirtualScreenRect rect;
            rect.x = x;
            rect.y = y;
            rect.width = width;
            rect.height = height;
            return rect;
        }

        private void SetVirtualScreenGeometry(bool syncState, VirtualScreenRect rect)
        {
            // The rectangle is copied into unmanaged memory because the native call takes a
            // pointer; the block lives only for the two calls below.
            IntPtr rectPointer = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(global::System.Runtime.InteropServices.Marshal.SizeOf(typeof(VirtualScreenRect)));
            // false is passed for fDeleteOld because the block is freshly allocated and holds no
            // previous structure.
            global::System.Runtime.InteropServices.Marshal.StructureToPtr(rect, rectPointer, false);
            String nowState = syncState ? VirtualScreenState + SYNC : VirtualScreenState;
            FluxLogger.InfoP("VirtualScreenID: %d1 VirtualScreenState:%s1 nowState:%s2", VirtualScreenID, 9999999, 9999999, 9999999, 9999999, virtualScreenState, nowState);
            // Geometry is sent twice: once under the current name, which carries the sync suffix
            // in sync states, and once under the plain name. In non-sync states both calls use the
            // same name.
            VirtualScreenLinker.Instance().SetVirtualScreenGeometry(nowState, VirtualScreenID, rectPointer);
            VirtualScreenLinker.Instance().SetVirtualScreenGeometry(VirtualScreenState, VirtualScreenID, rectPointer);
            // Freed right after use; zeroing the local only keeps it from pointing at released
            // memory.
            global::System.Runtime.InteropServices.Marshal.FreeHGlobal(rectPointer);
            rectPointer = IntPtr.Zero;
        }

        private void Initialize(bool isSupportAnimation)
        {
            // Null when the preset is not a VirtualScreenComponentPreset, in which case later
            // preset accesses would fail.
            virtualScreenComponentPreset = this.preset as VirtualScreenComponentPreset;
            // The video canvas is attached only when animation support is off.
            UpdateVideoCanvasView(isSupportAnimation);
            Focusable = true;
            // Registers the resize report handler that fills realWindowSize; Dispose removes it.
            VirtualScreenLinker.Instance().SetVirtualScreenWindowResizeCallback(GetRealWindowSize);
            this.ThemeColor[LineThemeColor].ColorChip = "CC_BG1100"; // Not use ColorPreset's BoundChanged() to update ColorChip either.
            thumbnailVisible = false;
            // With thumbnailVisible false, HideThumbnail only logs and returns, so no fade, dim or
            // image change happens at construction.
            HideThumbnail();
        }

        private void UpdateVideoCanvasView(bool animation)
        {
            // Without animation the canvas is created once, attached and pushed to the bottom so
            // it stays under content, thumbnail and inner line.
            if (!animation)
            {
                if (videoCanvasView == null)
                {
                    videoCanvasView = new VideoCanvasView();
                }
                AddChildView(videoCanvasView);
                videoCanvasView?.LowerToBottom();
            }
            else
            {
                // With animation the canvas is only detached and kept, so turning animation off
                // again reattaches the same instance.
                if (videoCanvasView == null)
                {
                    return;
                }
                RemoveChildView(videoCanvasView);
            }
        }

        private void GetRealWindowSize(int vsid, int pid, int resid, int width, int height, IntPtr data)
        {
            // The callback is shared by every virtual screen, so reports for other IDs are
            // ignored.
            if (vsid == VirtualScreenID)
            {
                // Zero-sized reports are ignored, keeping the last valid size.
                if (width != 0 && height != 0)
                {
                    FluxLogger.InfoP("GetRealWindowSize VSID :%d1 resid: %d2 , real window width : %d3, real window height :%d4", vsid, resid, width, height);
                    realWindowSize.Width = width;
                    realWindowSize.Height = height;
                }
            }
        }

        /// <summary>calculate the size of innerLine according to real window size </summary>
        /// <param name="void"></param>
        /// <returns></returns>
        private void UpdateInnerLineSize()
        {
            if (innerLine == null)
            {
                return;
            }
            // "KeepRatio" makes the outline match the component's own size; every other value,
            // including the default "FitIn", follows the real window aspect ratio.
            if (innerLineOption == "KeepRatio" || realWindowSize == null)
            {   // keep innerLine size same with its owner component
                innerLine.SizeWidth = (float)Size2D.Width;
                innerLine.SizeHeight = (float)Size2D.Height;
                FluxLogger.InfoP("innerLineOption:%s1 ScreenPosition : [%d1, %d2] innerLine width(px) : %d3, height(px): %d4", (int)innerLine.ScreenPosition.X, (int)innerLine.ScreenPosition.Y, innerLine.Size2D.Width, innerLine.Size2D.Height, 9999999, innerLineOption);
                return;
            }
            // The real window size is chosen when it exceeds the component in either dimension,
            // otherwise the component size; the choice only decides the orientation branch in
            // CalculateInnerLineSize.
            Size2D size = ((realWindowSize.Width > Size2D.Width) || (realWindowSize.Height > Size2D.Height)) ? realWindowSize : Size2D;
            innerLine.Size2D = CalculateInnerLineSize(size.Width, size.Height);
            FluxLogger.InfoP("realWindowSizeWidth : %d1, realWindowSizeHeight:%d2, this Size(px) w:%d3, h:%d4",
                realWindowSize.Width, realWindowSize.Height, Size2D.Width, Size2D.Height);
            FluxLogger.InfoP("innerLine ScreenPosition : [%d1, %d2] width(px) : %d3, height(px): %d4",
                (int)innerLine.ScreenPosition.X, (int)innerLine.ScreenPosition.Y, innerLine.Size2D.Width, innerLine.Size2D.Height);
        }

        private Size2D CalculateInnerLineSize(int width, int height)
        {
            double aspectRatio;
            // Landscape branch: example with a real window of 1920 x 1080 and a component width of
            // 400 gives ratio 0.5625, width 400 and height ceil(225) = 225.
            if (width > height)
            {
                // The ratio always comes from realWindowSize, while the resulting size is scaled
                // from the component's own Size2D.
                aspectRatio = (double)realWindowSize.Height / (double)realWindowSize.Width;
                innerLineSize.Width = Size2D.Width;
                innerLineSize.Height = (int)Math.Ceiling(aspectRatio * Size2D.Width);
            }
            else
            {
                // Portrait branch: example with a real window of 1080 x 1920 and a component
                // height of 600 gives ratio 0.5625, width ceil(337.5) = 338 and height 600.
                aspectRatio = (double)realWindowSize.Width / (double)realWindowSize.Height;
                innerLineSize.Width = (int)Math.Ceiling(aspectRatio * Size2D.Height);
                innerLineSize.Height = Size2D.Height;
            }
            return innerLineSize;
        }

        private void StopScreenSaverTimer()
        {
            // Does nothing if the timer was never started; otherwise turns the screensaver off
            // before stopping, so it does not stay on.
            if (this.screenSaverTimer != null)
            {
                VirtualScreenLinker.Instance().VirtualScreenScreenSaverOff(VirtualScreenID);
                this.screenSaverTimer.Stop();
                FluxLogger.InfoP("StopScreenSaverTimer  VirtualScreenID %d1", VirtualScreenID);
            }
        }

        bool ScreenSaverTimerTick(object source, Timer.TickEventArgs e)
        {
            // Returning true keeps the timer repeating, so the screensaver-on request is sent
            // again on every interval until the timer is stopped or restarted.
            VirtualScreenLinker.Instance().VirtualScreenScreenSaverOn(VirtualScreenID);
            FluxLogger.InfoP("ScreenSaverTime Interval: %d1 , VirtualScreenID %d2", this.screenSaverTimeInterval, VirtualScreenID);
            return true; // Return false to stop the timer after function call left
        }

        private void HideThumbnail()
        {
            // Hiding an already hidden thumbnail is a no-op apart from logging.
            if (!thumbnailVisible)
            {
                FluxLogger.InfoP("thumbnailVisible : %d1", Convert.ToInt32(thumbnailVisible));
                return;
            }
            if (fadeoutAnimation == null)
            {
                // The fade-out player is created on first use and kept for later hides; Dispose
                // destroys it.
                fadeoutAnimation = new FluxAnimationPlayer(MotionTypes.FadeOut_03);
            }
            // Ends any fade still playing before a new one starts.
            StopThumbnailAnimation();
            if (virtualScreenComponentPreset.ThumbnailImage != null)
            {
                // Laying out the root first gives the thumbnail its current geometry before the
                // fade plays.
                virtualScreenComponentPreset.RootLayout?.UpdateLayout();
                fadeoutAnimation.Play(virtualScreenComponentPreset.ThumbnailImage, null);
            }
            thumbnailVisible = false;
            // Keeps the inner line above the thumbnail layer after the change.
            this.innerLine?.RaiseToTop();
            this.virtualScreenComponentPreset.ThumbnailImage?.Hide();
            // The dim alpha is set before the dim is disabled.
            VirtualScreenLinker.Instance().SetVirtualScreenDimAlpha(VirtualScreenID, DimWindowDepth32);
            VirtualScreenLinker.Instance().DisableVirtualScreenDim(VirtualScreenID);
        }

        private void ShowThumbnail()
        {
            FluxLogger.InfoP("%s1.%d1 thumbnailVisible :%d2", ID, Convert.ToInt32(thumbnailVisible), 9999999, 9999999, 9999999, this?.GetType().Name);
            // Showing an already visible thumbnail returns at once.
            if (thumbnailVisible)
            {
                return;
            }
            StopThumbnailAnimation();
            if (virtualScreenComponentPreset.ThumbnailImage != null)
            {
                virtualScreenComponentPreset.RootLayout?.UpdateLayout();
                virtualScreenComponentPreset.ThumbnailImage.Show();
            }
            thumbnailVisible = true;
            this.innerLine?.RaiseToTop();
            // Turns the native dim on with the arguments shown, then sets its alpha with the 24
            // variant.
            VirtualScreenLinker.Instance().EnableVirtualScreenDim(VirtualScreenID, 0, 0, 0, 0, 0xFF);
            VirtualScreenLinker.Instance().SetVirtualScreenDimAlpha(VirtualScreenID, DimWindowDepth24);
        }

        private void StopThumbnailAnimation()
        {
            FluxLogger.DebugP("");
            // Only a playing animation is reset; StopFinal ends it at its final frame rather than
            // leaving it partway.
            if (fadeoutAnimation?.State == FluxAnimationPlayer.States.Playing)
            {
                fadeoutAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            }
        }

        #region Properties

        /// <summary>
        /// Every bindable property below follows the same pattern: the public property calls
        /// GetValue/SetValue, the change handler forwards to a private property that applies side
        /// effects, and the default creator reads that private property back.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty VirtualScreenIDProperty = BindableProperty.Create("VirtualScreenID", typeof(int), typeof(VirtualScreenComponent), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent page = (VirtualScreenComponent)bindable;
                // Only stores the value; nothing is sent to the native side when the ID changes.
                page.privateVirtualScreenID = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent page = (VirtualScreenComponent)bindable;
                return page.privateVirtualScreenID;
            }
        );
        private int privateVirtualScreenID { get; set; }
        /// <summary>
        /// Virtual Screen ID
        /// </summary>
        /// <param name="value">Virtual Screen ID.</param>
        /// <returns>Virtual Screen ID.</returns>
        public int VirtualScreenID
        {
            get
            {
                return (int)GetValue(VirtualScreenIDProperty);
            }
            set
            {
                SetValue(VirtualScreenIDProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty VirtualScreenStateProperty = BindableProperty.Create("VirtualScreenState", typeof(string), typeof(VirtualScreenComponent), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateVirtualScreenState = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateVirtualScreenState;
            }
        );
        private string virtualScreenState;
        private string privateVirtualScreenState
        {
            get
            {
                return virtualScreenState;
            }
            set
            {
                // preState receives the raw name, so if the new state is a sync state the next
                // change check sees a mismatch with the suffixed current name and pushes geometry.
                preState = virtualScreenState = value;
                // Registers the name with the manager, which IsSyncState later consults.
                VirtualScreenComponentManager.Instance.AddStateName(VirtualScreenState);
            }
        }
        public string VirtualScreenState
        {
            get
            {
                return (string)GetValue(VirtualScreenStateProperty);
            }
            set
            {
                SetValue(VirtualScreenStateProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DimColorChipProperty = BindableProperty.Create("DimColorChip", typeof(string), typeof(VirtualScreenComponent), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateDimColorChip = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateDimColorChip;
            }
        );
        private string privateDimColorChip
        {
            get
            {
                return this.ThemeColor[DimThemeColor].ColorChip;
            }
            set
            {
                // Writes the chip straight into the dim theme entry.
                this.ThemeColor[DimThemeColor].ColorChip = value;
            }
        }
        /// <summary>
        /// provides access to the color chip name for the Dim overlay 
        /// </summary>
        /// <param name="private">sets the color chip to be use in the Dim overlay.</param>
        /// <returns>current color chip name used in the Dim Overlay.</returns>
        public string DimColorChip
        {
            get
            {
                return (string)GetValue(DimColorChipProperty);
            }
            set
            {
                SetValue(DimColorChipProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InnerLineColorChipProperty = BindableProperty.Create("InnerLineColorChip", typeof(string), typeof(VirtualScreenComponent), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateInnerLineColorChip = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateInnerLineColorChip;
            }
        );
        private string privateInnerLineColorChip
        {
            get
            {
                return this.ThemeColor[LineThemeColor].ColorChip;
            }
            set
            {
                // Same theme entry that Initialize seeds with a default chip.
                this.ThemeColor[LineThemeColor].ColorChip = value;
            }
        }
        /// <summary>
        /// provides access to the InnerLine color chip name
        /// </summary>
        /// <param name="private">sets the color chip to be use in the InnerLine.</param>
        /// <returns>current color chip name used in the InnerLine.</returns>
        public string InnerLineColorChip
        {
            get
            {
                return (string)GetValue(InnerLineColorChipProperty);
            }
            set
            {
                SetValue(InnerLineColorChipProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InnerLineWidthProperty = BindableProperty.Create("InnerLineWidth", typeof(int), typeof(VirtualScreenComponent), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateInnerLineWidth = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateInnerLineWidth;
            }
        );
        private int privateInnerLineWidth
        {
            get
            {
                // Both get and set go through InnerLine, which creates the outline on first use.
                return this.InnerLine.LineWidth;
            }
            set
            {
                this.InnerLine.LineWidth = value;
            }
        }
        /// <summary>
        /// provides access to the InnerLine border width
        /// </summary>
        /// <param name="private">sets the border width to be use in the InnerLine.</param>
        /// <returns>current border width used in the InnerLine.</returns>
        public int InnerLineWidth
        {
            get
            {
                return (int)GetValue(InnerLineWidthProperty);
            }
            set
            {
                SetValue(InnerLineWidthProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InnerLineVisibleProperty = BindableProperty.Create("InnerLineVisible", typeof(bool), typeof(VirtualScreenComponent), default(bool),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateInnerLineVisible = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateInnerLineVisible;
            }
        );
        private bool privateInnerLineVisible
        {
            get
            {
                return innerLineVisible;
            }
            set
            {
                innerLineVisible = value;
                // Only toggles visibility; whether the outline is attached still depends on focus.
                if (innerLineVisible)
                {
                    this.InnerLine.Show();
                }
                else
                {
                    this.InnerLine.Hide();
                }
            }
        }
        /// <summary>
        /// Provides control for InnerLine visible/hidden.
        /// </summary>
        /// <param name="private">sets the visibility to be use in the InnerLine.</param>
        /// <returns>current visibility used in the InnerLine.</returns>
        public bool InnerLineVisible
        {
            get
            {
                return (bool)GetValue(InnerLineVisibleProperty);
            }
            set
            {
                SetValue(InnerLineVisibleProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScreenSaverTimeIntervalProperty = BindableProperty.Create("ScreenSaverTimeInterval", typeof(uint), typeof(VirtualScreenComponent), default(uint),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateScreenSaverTimeInterval = (uint)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateScreenSaverTimeInterval;
            }
        );
        private uint privateScreenSaverTimeInterval
        {
            get
            {
                return screenSaverTimeInterval;
            }
            set
            {
                // The value is taken in seconds and stored in milliseconds: 5 becomes 5000. A
                // nonzero value set before the timer exists also stops StartScreenSaverTimer from
                // reading system config.
                screenSaverTimeInterval = value * secondToMillsecond;
                if(this.screenSaverTimer != null)
                {
                    // A running timer gets the new interval at once.
                    this.screenSaverTimer.Interval = this.screenSaverTimeInterval;
                }
            }
        }
        public uint ScreenSaverTimeInterval
        {
            get
            {
                return (uint)GetValue(ScreenSaverTimeIntervalProperty);
            }
            set
            {
                SetValue(ScreenSaverTimeIntervalProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScreenSaverEnabledProperty = BindableProperty.Create("ScreenSaverEnabled", typeof(bool), typeof(VirtualScreenComponent), default(bool),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateScreenSaverEnabled = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateScreenSaverEnabled;
            }
        );

        private bool privateScreenSaverEnabled
        {
            get
            {
                return screenSaverEnabled;
            }
            set
            {
                screenSaverEnabled = value;
                // Enabling starts or restarts the timer; disabling stops it and turns the native
                // screensaver off.
                if (screenSaverEnabled)
                {
                    StartScreenSaverTimer();
                }
                else
                {
                    StopScreenSaverTimer();
                }
            }
        }
        public bool ScreenSaverEnabled
        {
            get
            {
                return (bool)GetValue(ScreenSaverEnabledProperty);
            }
            set
            {
                SetValue(ScreenSaverEnabledProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SupportAnimationProperty = BindableProperty.Create("SupportAnimation", typeof(bool), typeof(VirtualScreenComponent), default(bool),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateSupportAnimation = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateSupportAnimation;
            }
        );
        private bool privateSupportAnimation
        {
            get
            {
                return supportAnimation;
            }
            set
            {
                supportAnimation = value;
                // True detaches the video canvas, false attaches it again.
                UpdateVideoCanvasView(supportAnimation);
            }
        }
        public bool SupportAnimation
        {
            get
            {
                return (bool)GetValue(SupportAnimationProperty);
            }
            set
            {
                SetValue(SupportAnimationProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ThumbnailResourceURLProperty = BindableProperty.Create("ThumbnailResourceURL", typeof(string), typeof(VirtualScreenComponent), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateThumbnailResourceURL = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateThumbnailResourceURL;
            }
        );
        private string privateThumbnailResourceURL
        {
            get
            {
                // Null until a resource URL has been set, since the image is created on first set.
                return virtualScreenComponentPreset.ThumbnailImage == null ? null : virtualScreenComponentPreset.ThumbnailImage.ResourceUrl;
            }
            set
            {
                if (virtualScreenComponentPreset.ThumbnailImage == null)
                {
                    // On first set, the image box is created, placed first in the root layout and
                    // lowered to the bottom so it sits under other content.
                    virtualScreenComponentPreset.CreateImageBox();
                    virtualScreenComponentPreset.RootLayout?.AddToFirst(virtualScreenComponentPreset.ThumbnailImage);
                    virtualScreenComponentPreset.ThumbnailImage.LowerToBottom();
                }
                virtualScreenComponentPreset.ThumbnailImage.ResourceUrl = value;
            }
        }
        /// <summary>
        /// provides access to the Thumbnail ResourceURL.
        /// ResrouceURL is a image path(or id).
        /// </summary>
        /// <param name="private">image path(or id)</param>
        /// <returns>image path(or id)</returns>
        public string ThumbnailResourceURL
        {
            get
            {
                return (string)GetValue(ThumbnailResourceURLProperty);
            }
            set
            {
                SetValue(ThumbnailResourceURLProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ThumbnailVisibleProperty = BindableProperty.Create("ThumbnailVisible", typeof(bool), typeof(VirtualScreenComponent), default(bool),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateThumbnailVisible = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateThumbnailVisible;
            }
        );
        private bool privateThumbnailVisible
        {
            get
            {
                return thumbnailVisible;
            }
            set
            {
                // No need to record the value of property, therefore don't setValue again
                if (value)
                {
                    ShowThumbnail();
                }
                else
                {
                    HideThumbnail();
                }
            }
        }
        /// <summary>
        /// Provides control for thumbnail visible/hidden.
        /// </summary>
        /// <param name="private">sets the visibility to be use in the thumbnail.</param>
        /// <returns>current visibility used in the thumbnail.</returns>
        public bool ThumbnailVisible
        {
            get
            {
                return (bool)GetValue(ThumbnailVisibleProperty);
            }
            set
            {
                SetValue(ThumbnailVisibleProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InnerLineOptionProperty = BindableProperty.Create("InnerLineOption", typeof(string), typeof(VirtualScreenComponent), default(string),
           propertyChanged: (bindable, oldValue, newValue) =>
           {
               VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
               comp.privateInnerLineOption = (string)newValue;
           },
           defaultValueCreator: (bindable) =>
           {
               VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
               return comp.privateInnerLineOption;
           }
        );
        private string privateInnerLineOption
        {
            get
            {
                return innerLineOption;
            }
            set
            {
                innerLineOption = value;
                // Applied immediately, and only if the inner line already exists.
                UpdateInnerLineSize();
            }
        }
        /// <summary>
        /// Provide control of InnerLine size resize according to real window size
        /// </summary>
        /// <param name="private">'KeepRatio' sets the innerline keep the same size with VirtualScreenComp; 'FitIn'(default) sets the innerline to the real window size</param>
        /// <returns>the value of 'InnerLineOption'</returns>
        public string InnerLineOption
        {
            get
            {
                return (string)GetValue(InnerLineOptionProperty);
            }
            set
            {
                SetValue(InnerLineOptionProperty, value);
            }
        }

        /// <summary>
        /// Has no default creator and no getter on the public property, so the content can only be
        /// assigned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty VSComponentContentProperty = BindableProperty.Create(
            "VSComponentContent", typeof(ComponentBase), typeof(VirtualScreenComponent), default(object),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateVSComponentContent = (ComponentBase)newValue;
            }
        );
        private ComponentBase privateVSComponentContent
        {
            set
            {
                // Content goes into the preset's RootLayout; if no such element is found, the
                // assignment does nothing.
                Layout rootLayout = GetElement("RootLayout") as Layout;
                if (rootLayout != null)
                {
                    // State propagation is only ever turned on here, never off.
                    if (value.EnablePropagateState)
                    {
                        rootLayout.EnablePropagateState = true;
                    }
                    // Only one component will be set to VSComponentContent
                    rootLayout.Add(value);
                }
            }
        }
        /// <summary>
        /// set ComponentBase instance to the content of VirtualScreenComponent
        /// </summary>
        /// <param name="ComponentBase value">ComponentBase instance</param>
        /// <returns>(not applicable)</returns>
        public ComponentBase VSComponentContent
        {
            set
            {
                SetValue(VSComponentContentProperty, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoUpdateLayoutWindowResizedProperty = BindableProperty.Create(
            "AutoUpdateLayoutWindowResized", typeof(bool), typeof(VirtualScreenComponent), default(bool),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                comp.privateAutoUpdateLayoutWindowResized = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                VirtualScreenComponent comp = (VirtualScreenComponent)bindable;
                return comp.privateAutoUpdateLayoutWindowResized;
            }
        );
        private bool privateAutoUpdateLayoutWindowResized
        {
            get
            {
                return autoUpdateLayoutWindowResized;
            }
            set
            {
                // Read by UpdateLayout; when false, layout passes triggered by a window resize
                // skip geometry and base layout.
                autoUpdateLayoutWindowResized = value;
            }
        }
        /// <summary>
        /// provides access to AutoUpdateLayoutWindowResized.
        /// </summary>
        /// <param name="private">sets AutoUpdateLayoutWindowResized value.</param>
        /// <returns>current value of AutoUpdateLayoutWindowResized value.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool AutoUpdateLayoutWindowResized
        {
            get
            {
                return (bool)GetValue(AutoUpdateLayoutWindowResizedProperty);
            }
            set
            {
                SetValue(AutoUpdateLayoutWindowResizedProperty, value);
            }
        }
        #endregion Properties
    }
}
