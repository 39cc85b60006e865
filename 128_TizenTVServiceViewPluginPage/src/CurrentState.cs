/*
 * Keeps the view plugin page's process-wide UI state in static fields, so any component can read
 * or change it without holding an instance. Most flags are nullable fields that read as false (or
 * Normal) until first set. A few setters push changes outward: the show mode and pause flag go to
 * Vdb custom keys, the show state goes to the config adapter, the app UI type and window opacity,
 * the moving flag goes to vconf, and the FPS-limit and TVS auxiliary hints go to the window. Focus
 * changes and several lifecycle signals are broadcast through static events, which callers raise
 * through the matching Invoke helpers.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.FLUX;
using static Tizen.TV.FLUX.Component.ScrollView;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application;
using Tizen.TV.System;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class CurrentState
    {
        /// <summary>
        /// C# lets only the declaring class raise an event, so outside code raises each one through
        /// its Invoke helper. The null-conditional call makes raising with no subscribers a no-op.
        /// </summary>
        public static event Action ShowFinished;
        public static void ShowFinishedInvoke() { ShowFinished?.Invoke(); }
        public static event Action<bool> PopupVisibilityChanged;
        public static void PopupVisibilityChangedInvoke(bool visible) { PopupVisibilityChanged?.Invoke(visible); }
        public static event Action pageLoadingCompleted;
        public static void PageLoadingCompletedInvoke() { pageLoadingCompleted?.Invoke(); }
        /// <summary>
        /// FocusChanged has no helper; within this class it is raised only by the FocusedTile
        /// setter, when the tile actually changes.
        /// </summary>
        public static event Action FocusChanged;
        public static event Action WakeupByChannelKey;
        public static void WakeupByChannelKeyInvoke() { WakeupByChannelKey?.Invoke(); }

        /// <summary>
        /// Nullable backing fields let a getter tell "never set" apart from false; each getter
        /// below turns null into its default on first read.
        /// </summary>
        private static bool? shown = null;
        private static Tile focusedTile = null;
        /// <summary>
        /// Starts at None rather than null, so the CurrentMode getter's .Value is always readable.
        /// </summary>
        private static ShowMode? currentMode = ShowMode.None;
        private static string currShowState = null;
        /// <summary>
        /// The window hint id and the value last sent for it, cached so SetWindowHintLimitFPS adds
        /// the hint once and resends only changed values.
        /// </summary>
        private static uint? hintIdLimitFPS = null;
        private static string currentLimitFPS = null;
        private static bool? windowFocused = false;
        private static bool? portraitMode = false;
        private static bool? longPressed = false;
        private static bool? movingState = null;
        private static bool? menuDisplayed = null;
        private static bool? externalPageDisplayed = null;
        public enum AutoPlayType
        {
            Normal,
            FromLayer,
            FromBottom,
            FromSidebar,
            Resume,
            // Names the ViewPlugin Home tiles (139) use: the auto-play delays.
            NORMAL = Normal,
            NONE,
            FAST,
            LONG,
            TwoSecondsForTV,
            // Names the ViewPlugin page (140) uses.
            DefaultType = Normal,
        }

        private static AutoPlayType? autoPlayTimeForTV = null;
        private static bool? tvsSession = null;
        private static Timer checkTimer = null;
        private static bool? coldbootMode = null;
        private static bool pauseWithShow = false;
        private static bool? pigAutoplaySupport = null;
        /// <summary>
        /// Zero means the TVS hint has not been added yet.
        /// </summary>
        private static uint window_hint_tvs_id = 0;
        private static string windowHintTvsState = null;
        public static int MainThreadId { get; set; } = 0;

        public static bool Shown
        {
            get
            {
                if (!shown.HasValue) shown = false;
                return shown.Value;
            }

            set
            {
                shown = value;
            }
        }

        public static Tile FocusedTile
        {
            get
            {
                return focusedTile;
            }
            set
            {
                FSLogger.InfoC("FocusedTile : %s1 to %s2", focusedTile?.ToString(), value?.ToString());
                if (focusedTile != value)
                {
                    focusedTile = value;
                    // This applies only in the full show state. Focusing a tile whose current
                    // element is not playable, or that has no element, denies the FPS limit; a
                    // playable tile leaves the hint unchanged.
                    if (focusedTile != null && currShowState == "full")
                    {
                        if (!(focusedTile.CurrentElement?.Playable ?? false))
                        {
                            CurrentState.SetWindowHintLimitFPS(false);
                        }
                    }
                    // Raised only when the tile actually changed, including a change to null.
                    CurrentState.FocusChanged?.Invoke();
                }
            }
        }

        public static ShowMode CurrentMode
        {
            get
            {
                return currentMode.Value;
            }
            set
            {
                FSLogger.InfoC("request : %s1 -> %s2", FSLogger.GetEnumName(currentMode), FSLogger.GetEnumName(value));
                // The Vdb key is written only when the mode crosses into a different state group.
                // For example, System -> PartialUI stays Partial and writes nothing, while
                // PartialUI -> Home writes "full". Moving to a mode whose state is None writes
                // nothing and leaves the key at its last value.
                if (GetShowModeState(value) == ShowModeState.Partial)
                {
                    if (GetShowModeState(currentMode.Value) != ShowModeState.Partial)
                    {
                        Vdb.GetInstance().SetCustomKey("current_showmode", "partial");
                    }
                }
                else if (GetShowModeState(value) == ShowModeState.Full)
                {
                    if (GetShowModeState(currentMode.Value) != ShowModeState.Full)
                    {
                        Vdb.GetInstance().SetCustomKey("current_showmode", "full");
                    }
                }
                currentMode = value;
            }
        }

        /// <summary>
        /// Groups the modes: System, SystemLauncher and PartialUI are Partial; Home and
        /// PartialUIWithHome are Full; every other mode is None.
        /// </summary>
        public static ShowModeState GetShowModeState(ShowMode mode)
        {
            if (mode == ShowMode.System || mode == ShowMode.SystemLauncher || mode == ShowMode.PartialUI)
            {
                return ShowModeState.Partial;
            }
            if (mode == ShowMode.Home || mode == ShowMode.PartialUIWithHome)
            {
                return ShowModeState.Full;
            }
            return ShowModeState.None;
        }

        public static string CurrentShowState
        {
            get
            {
                // Loads lazily from the config adapter when the cached value is null or empty. If
                // the lookup fails, the getter returns the empty value and retries on the next
                // read.
                if (string.IsNullOrEmpty(currShowState))
                {
                    if(FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CURRENT_SHOW_STATE, out string value))
                    {
                        currShowState = value;
                    }
                }

                return currShowState;
            }
            set
            {
                FSLogger.DebugC("request : %s1 -> %s2", currShowState, value);
                // The branches test the old state first. Leaving an empty state stores "full";
                // leaving "partial_menu" stores "full" and switches the UI type to Launcher;
                // entering "partial_menu" stores "partial" and switches to Partial. Other
                // transitions leave the config and UI type alone. Exceptions are logged, so the
                // window update below still runs.
                if (currShowState != value)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(currShowState))
                        {
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.CURRENT_SHOW_STATE, "full");
                        }
                        else if (currShowState == "partial_menu")
                        {
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.CURRENT_SHOW_STATE, "full");
                            SetUITypeAsync(UIType.Launcher);
                        }
                        else if (value == "partial_menu")
                        {
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.CURRENT_SHOW_STATE, "partial");
                            SetUITypeAsync(UIType.Partial);
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }

                    // Window handling also keys off the old state. Leaving "full" makes the window
                    // non-opaque and transparent and accepts the FPS limit; entering "full" does
                    // the reverse. Example: "full" -> "partial_menu" stores config "partial", sets
                    // UI type Partial, then makes the window transparent with the limit accepted.
                    if (currShowState == "full")
                    {
                        Window.Instance.SetOpaqueState(false);
                        Window.Instance.SetTransparency(true);
                        CurrentState.SetWindowHintLimitFPS(true);
                    }
                    else if (value == "full")
                    {
                        Window.Instance.SetOpaqueState(true);
                        Window.Instance.SetTransparency(false);
                        CurrentState.SetWindowHintLimitFPS(false);
                    }

                    FSLogger.InfoC("set to -> %s1", value);
                    // The new value is cached only after the side effects, so the branches above
                    // can still compare against the previous state.
                    currShowState = value;
                }
            }
        }

        /// <summary>
        /// The first call adds the "wm.monitor.limit.fps" hint and keeps its id. Later calls reuse
        /// that id and send a value only when it differs from the last one, so repeated requests do
        /// nothing.
        /// </summary>
        public static void SetWindowHintLimitFPS(bool enableLimitFPS)
        {
            string state = enableLimitFPS ? "accept" : "deny";

            if (hintIdLimitFPS == null)
            {
                currentLimitFPS = state;
                hintIdLimitFPS = Window.Instance.AddAuxiliaryHint("wm.monitor.limit.fps", state);
                FSLogger.InfoC("wm.monitor.limit.fps -> %s1, hintId = %d1", state, hintIdLimitFPS.Value);
            }
            else if (currentLimitFPS != state)
            {
                currentLimitFPS = state;
                Window.Instance.SetAuxiliaryHintValue(hintIdLimitFPS.Value, state);
                FSLogger.InfoC("wm.monitor.limit.fps -> %s1, hintId = %d1", state, hintIdLimitFPS.Value);
            }
        }

        /// <summary>
        /// Wraps the application UI-type call in a timing scope and logs any exception instead of
        /// letting it reach the show-state setter.
        /// </summary>
        private static void SetUITypeAsync(UIType uIType)
        {
            try
            {
                using (new CheckTime("CT:SetUITypeAsync"))
                {
                    Tizen.TV.Application.AppContextExtension.SetUITypeAsync(uIType);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        public static bool WindowFocused
        {
            get
            {
                if (!windowFocused.HasValue) windowFocused = false;
                return windowFocused.Value;
            }

            set => windowFocused = value;
        }

        public static bool PortraitMode
        {
            get
            {
                if (!portraitMode.HasValue) portraitMode = false;
                return portraitMode.Value;
            }

            set => portraitMode = value;
        }

        public static List<Action<bool>> ContentVisibilityChanged = new List<Action<bool>>();

        public static bool LongPressed
        {
            get
            {
                if (!longPressed.HasValue) longPressed = false;
                return longPressed.Value;
            }
            set
            {
                longPressed = value;
            }
        }

        public static bool MovingState
        {
            get
            {
                if (!movingState.HasValue) movingState = false;
                return movingState.Value;
            }
            set
            {
                movingState = value;
                // The vconf key is written on every set, even when the value is unchanged. A
                // nonzero return is only logged, and the local flag keeps the new value.
                int ret = Vconf.SetInt("memory/eden/move_mode", movingState == true ? 1 : 0);
                if (ret != 0)
                {
                    FSLogger.ErrorC("Vconf.SetInt(memory/eden/move_mode) error. ret: %d1", ret);
                }
            }
        }

        public static string APP_TITLE { get; set; }

        public static bool MenuDisplayed
        {
            get
            {
                if (!menuDisplayed.HasValue) menuDisplayed = false;
                return menuDisplayed.Value;
            }
            set
            {
                menuDisplayed = value;
            }
        }

        public static bool ExternalPageDisplayed
        {
            get
            {
                if (!externalPageDisplayed.HasValue) externalPageDisplayed = false;
                return externalPageDisplayed.Value;
            }
            set
            {
                externalPageDisplayed = value;
            }
        }

        public static AutoPlayType AutoPlayTimeForTV
        {
            get
            {
                // Defaults to Normal, which the NORMAL and DefaultType aliases also equal.
                if (!autoPlayTimeForTV.HasValue) autoPlayTimeForTV = AutoPlayType.Normal;
                return autoPlayTimeForTV.Value;
            }
            set
            {
                autoPlayTimeForTV = value;
            }
        }

        public static bool TvsSession
        {
            get
            {
                if (!tvsSession.HasValue) tvsSession = false;
                return tvsSession.Value;
            }
            set
            {
                tvsSession = value;
            }
        }

        public static bool ColdbootMode
        {
            get
            {
                // An unset value reads as false without being stored, so a later first set still
                // counts as the initial one.
                if (!coldbootMode.HasValue)
                {
                    FSLogger.DebugC("no value!");
                    return false;
                }
                // Reading the flag while it is false is what stops and disposes the check timer;
                // until then the timer keeps running.
                if (coldbootMode == false)
                {
                    if (checkTimer != null)
                    {
                        checkTimer.Stop();
                        checkTimer.Dispose();
                        checkTimer = null;
                    }
                }
                return coldbootMode.Value;
            }
            set
            {
                // Only the very first set can start the timer, and only when that value is true.
                // The tick handler clears the flag and returns true, which keeps the timer
                // repeating until the getter disposes it.
                if (!coldbootMode.HasValue)
                {
                    if (value == true)
                    {
                        checkTimer = new Timer(60000);
                        checkTimer.Tick += (obj, args) =>
                        {
                            coldbootMode = false;
                            return true;
                        };
                        checkTimer.Start();
                    }
                }
                // Later sets change the flag without touching the timer.
                coldbootMode = value;
            }
        }

        public static bool PausedWithShow
        {
            get
            {
                return pauseWithShow;
            }
            set
            {
                if (pauseWithShow != value)
                {
                    pauseWithShow = value;
                    // Vdb is written only when the flag actually changes.
                    Vdb.GetInstance().SetCustomKey("need_return", value);
                }
            }
        }

        public static bool PIGAutoplaySupport
        {
            get
            {
                // Read once from system info and cached for the life of the process.
                if (!pigAutoplaySupport.HasValue)
                {
                    pigAutoplaySupport = system_info.GetCustomBoolean("com.quavilor/featureconf/eden.pig_autoplay_support");
                }
                return pigAutoplaySupport.Value;
            }
        }

        private static uint WindowHintTvsId
        {
            get
            {
                // The hint is added lazily on first use. Without PIG autoplay support nothing is
                // added, the id stays zero, and the check repeats on each read.
                if (window_hint_tvs_id == 0)
                {
                    if (CurrentState.PIGAutoplaySupport == true)
                    {
                        window_hint_tvs_id = Window.Instance.AddAuxiliaryHint("wm.tvs.win.use.tvs", "1");
                    }
                    FSLogger.InfoC("tvs hint id = %d1...", (int)window_hint_tvs_id);
                }
                return window_hint_tvs_id;
            }
        }

        public static string WindowHintTvsState
        {
            get
            {
                // Without PIG autoplay support the getter reports "0" and never touches the
                // window.
                if (CurrentState.PIGAutoplaySupport == true)
                {
                    return Window.Instance.GetAuxiliaryHintValue(WindowHintTvsId);
                }
                return "0";
            }
            set
            {
                if (CurrentState.PIGAutoplaySupport == true)
                {
                    // The cache starts null, so the first set always reaches the window, and
                    // identical later values are skipped. Without support, sets are ignored and
                    // not cached.
                    if (windowHintTvsState != value)
                    {
                        Window.Instance.SetAuxiliaryHintValue(WindowHintTvsId, value);
                        FSLogger.InfoC("tvs hint change - %s1", value);
                        windowHintTvsState = value;
                    }
                }
            }
        }

        private static bool? isWideWindow = null;
        public static bool IsWideWindow
        {
            get
            {
                // Computed once; after that the cached value is returned even if the window size
                // changes.
                if (!isWideWindow.HasValue)
                {
                    isWideWindow = false;

                    UnitSize windowSize = TVWindow.GetWindowUnitSize(Window.Instance);
                    if (windowSize != null && windowSize.Height != 0 && windowSize.Width != 0)
                    {
                        // This makes the check independent of orientation: width is the longer
                        // side and height the shorter.
                        int width = (windowSize.Width > windowSize.Height) ? windowSize.Width : windowSize.Height;
                        int height = (windowSize.Width > windowSize.Height) ? windowSize.Height : windowSize.Width;

                        // A window counts as wide when long/short >= 7/3, checked as width*3 >=
                        // height*7 to stay in integers. 1920x1080 gives 5760 vs 7560, so it is not
                        // wide; 2560x1080 gives 7680 vs 7560, so it is wide. A missing or
                        // zero-sized window stays false.
                        if (!(width * 3 < height * 7))
                        {
                            FSLogger.ErrorC("windowSize[%d1x%d2], isWideWindow[T]", windowSize.Width, windowSize.Height);
                            isWideWindow = true;
                        }
                    }
                }
                return (bool)isWideWindow;
            }
        }

        private static FocusState focusedState = null;
        public static FocusState FocusedState
        {
            get
            {
                // A None focus state is created on first read, so callers never get null;
                // assigning null makes the next read create a fresh None state.
                if (focusedState == null)
                    focusedState = new FocusState(FocusType.None);
                return focusedState;
            }
            set
            {
                focusedState = value;
            }
        }
        public static FocusType FocusedViewType()
        {
            return FocusedState.Type;
        }
        public static bool IsFocused(FocusType type)
        {
            return (FocusedState.Type == type);
        }

        /// <summary>
        /// Maps a focus type to the area focus should return to. Each menu maps to its page,
        /// SideBar and ExternalPage map to themselves, and any other type, including None, falls
        /// back to SideBar.
        /// </summary>
        public static FocusType ReturnFocusType()
        {
            switch (FocusedState.Type)
            {
                case FocusType.SideBar:
                    return FocusType.SideBar;
                case FocusType.Page:
                case FocusType.LauncherMenu:
                    return FocusType.Page;
                case FocusType.SystemPage:
                case FocusType.SystemMenu:
                    return FocusType.SystemPage;
                case FocusType.PartialPage:
                case FocusType.PartialMenu:
                    return FocusType.PartialPage;
                case FocusType.ExternalPage:
                    return FocusType.ExternalPage;
                default:
                    return FocusType.SideBar;
            }
        }
        public static ScrollItemLayout.ScrollTypes CurrentScrollType { get; set; } = ScrollItemLayout.ScrollTypes.Slider;
        public static bool LowMemory { get; set; } = false;
        public static bool FirstFocus { get; set; } = false;
        public static bool IsResume { get; set; } = false;
        public static bool IsResumeByReturnOrExit { get; set; } = false;
        public static bool ShowLoading { get; set; } = false;
        public static RecentAppSupportType ShownWithRecentApp { get; set; } = RecentAppSupportType.None;
        public static bool LineEffect { get; set; } = false;
        public static bool DisableAutoUpdateVideoGeometry { get; set; } = false;
        public static bool ManualScreenGeometryUpdate { get; set; } = false;
        public static RemoteType LastInputRemoteType { get; set; } = RemoteType.Normal;

        /// <summary>
        /// Swaps Left and Right only; any other direction, including None, is left as it is.
        /// </summary>
        public static void ReverseCurrentDireciton()
        {
            if (CurrentFocusDirection == FocusMoveDirection.Left)
                CurrentFocusDirection = FocusMoveDirection.Right;
            else if (CurrentFocusDirection == FocusMoveDirection.Right)
                CurrentFocusDirection = FocusMoveDirection.Left;
        }
        public static FocusMoveDirection CurrentFocusDirection { get; set; } = FocusMoveDirection.None;
        public static bool TtsEnabled { get; set; } = false;
        public static bool IsColdBoot { get; set; } = false;
        public static bool IsInstantOn { get; set; } = false;
        public static bool WaitingPause { get; set; } = false;
    }
}
