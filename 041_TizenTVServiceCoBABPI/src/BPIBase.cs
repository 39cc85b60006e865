using System;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;


using Tizen.TV.Service.CoBA.BPI.Library;

namespace Tizen.TV.Service.CoBA.BPI
{
    public enum BPIEvent
    {
        Unknown = 0,
        KeyBack,
        KeyHome,
        KeySource,
        KeyExit,
        Show,
        ShowFinished,
        Hide,
        HideTimeOut,
        ShowPopup,
        HidePopup,
        ShowContentBrowser,
        HideContentBrowser,
        KeyMultiView,
        PageLoadingCompleted,
        SideBarOpen,
        SidebarClose,
        ShowMenuByLongPress,
        WindowVisibilityOn,
        ShowMenuByArrow,
        ProcessTerminated,
        // Names the view-DB presentation (073) gives the events it receives by name.
        NONE = Unknown, KEY_BACK = KeyBack, KEY_HOME = KeyHome, KEY_SOURCE = KeySource, KEY_EXIT = KeyExit,
        SHOW_CONTENT_BROWSER = ShowContentBrowser, HIDE_CONTENT_BROWSER = HideContentBrowser,
        KEY_MULTIVIEW = KeyMultiView, SHOW_MENU_BY_LONG_PRESS = ShowMenuByLongPress,
        // Names the CoBA engine (120) uses: the same events, and its own ones.
        EVT_KEY_BACK = KeyBack,
        EVT_HOME = KeyHome,
        EVT_EXIT = KeyExit,
        EVENT_KEY_LONG_SMARTHUB = ShowMenuByLongPress,
        EVT_KEY_MENU = 100,
        EVENT_DATA_RESET,
        MAIN_CATEGORY_SHOW,
        PUSH_INSTALL,
        SYSTEM_LAYER_INFO_UPDATED,
        // Told by the engine's TV-service cache (120) when a channel search ends.
        E_CHANNEL_SEARCH,
        // Names the Setting package (006) uses.
        EFEntityHide = 106,
        EFEntityDone = 107,
        // Named by the home package (007).
        FAVORITE = 108,
        // Names the Source component (010) uses.
        SOURCE = KeySource,
        // Sent to the home Sidebar service (070) to switch to the page where a waiting tile is added.
        RequestSwitchPage = 109,
        // Events the Live TV component (008) listens for: the TV set up, the service list changed, the hotel mode
        // turned off, a manual (channel) lock done.
        TvConfigurationFinished = 130, SERVICE_LIST_CHANGED = 131, PowerHotelModeDisabled = 132, ManualLockDone = 133,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        EXIT_BUTTON_EVENT = KeyBack,
        KEY_EVENT = KeyExit,
        HOME_KEY_EVENT = KeyHome,
        SOURCE_KEY_EVENT = KeySource,
        HAMBURGER_BUTTON_EVENT = KeyMultiView,
    }

    public delegate void BPIEventDelegate(BPIEvent e);

    public enum RemoteType
    {
        IR = 0,
        Bluetooth,
        Mouse,
        STB,
        NORMAL,
        _1_2_X,
        // Named by the ViewPlugin key checker (127) as "no remote seen yet".
        None,
        // The name the ViewPlugin page part (128) uses.
        Normal = NORMAL,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        Bti = Bluetooth,
        // Names the VRView presentation (142) uses.
        NO_REMOTE = None, BT = Bluetooth, MOUSE = Mouse,
        PEA = Bluetooth, RCU = IR, IRTYPE_FLX = IR,
        // Names the ViewPlugin page (140) uses.
        Smart = Bluetooth, Movable,
    };

    public interface OnBPIListener
    {
        void OnBPIEvent(BPIEvent e);
    }

    public enum DimType
    {
        Transparent,
        Gray,
        Dim,
        NONE,
        SloiedDim,
        DefaultDim,
        Black,
        Light,
        AppsDim,
        // Names the Setting package (006) uses.
        DIMMED = 9,
        DimType2 = 10,
        DIM = Dim,
        DIM_1 = Dim,
        Small = 11,
        SIMPLE = 12,
        ThemeDefaultDim = 13,
        // Names the source widget (004) uses.
        BLACK = Black,
        Default = DefaultDim,
        Instant = 14,
        // Names the virtual remote's presentation (142) uses.
        QAVIEW = 15,
        // Names the home presentation (072) uses.
        TYPE_FULL = 16,
        Gradiant = 17,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        None = NONE,
        No_Dim = NONE,
        Long_Dim = DefaultDim,
        Silence = 18,
        // The dim the Live TV component (008) asks for over the app's base.
        AppBase = 30,
    };

    public enum EntityEventType
    {
        Focused,
        Unfocused,
        Selected,
        MenuSet,
        Show,
        Hide,
        // Names the view-DB presentation (073) uses (a move is gated as a menu selection there).
        OnFocused = Focused, OnUnfocused = Unfocused, OnSelected = Selected, OnMenuSelected = MenuSet,
        OnShow = Show, OnHide = Hide,
        // Told by the Live TV component (008) when its On Now row detects content.
        DETECTION_ON_NOW = 20,
    }

    public enum VisibleType
    {
        Window,
        View,
        All,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        WINDOW = Window,
        UI = View,
        WINDOW_AND_UI = All,
    }

    public delegate string GetPathHandler(string url, bool requestNotify);
    public delegate bool CheckShowStatusHandler();
    public delegate void UseDoneImageHandler(string url);

    public interface IEntityListenter
    {
        bool OnEntityPreCondition(EntityEventType eventType, object obj);
        void OnEntityPostCondition(EntityEventType eventType, object obj);
    }

    /// <summary>
    /// Contract that the dynamically loaded UI implementation provides to the service.
    /// </summary>
    public interface BPIBase
    {
        void RegisterEvent(OnBPIListener listener);
        void UnregisterEvent(OnBPIListener listener);

        object AddItem(object parent, Entity entity);
        object InsertItem(object parent, object previous, Entity entity);
        bool UpdateItem(object curr, Entity entity);
        bool RemoveItem(object curr);
        bool MoveItem(object parentObj, object previous, object curr);

        /// <summary>
        /// The timeout argument defaults to false.
        /// </summary>
        bool RequestMove(object obj, bool timeout = false);
        bool SetFocus(object curr);

        bool IsOnScreen(object curr);
        bool IsVisible(object curr);
        bool ShowMenu();

        Entity FocusedEntity();

        void Create();
        void Destroy();

        void Start();
        void Stop();
        void Pause();

        void SetWindowVisible(bool visible, bool keepVisible);

        DirectoryInfo DirInfo();
        ApplicationInfo AppInfo();
        void SetResourceRootDir(string dir);
        void SetGetURLHandler(GetPathHandler handler);
        void SetCheckShowStatusHandler(CheckShowStatusHandler handler);
        void SetUseDoneImageHandler(UseDoneImageHandler handler);
        void NotifyDownloadDone(string url);

        void RegisterApp(BPIMain app);
        void RunApplication(string[] args);

        // Message box
        void ShowMessageBox(MessageBox msgBox);

        // Show Toast Popup
        void ShowToastPopup(ToastPopup toastPopup);

        // Show Toast Debug Popup
        void ShowToastDebugPopup(ToastPopup toastPopup);

        // Register/Unregister external widget
        void RegisterWidget(ExternalWidget widget);
        void UnregisterWidget(ExternalWidget widget);

        // Menu visibility
        void VisibleChange(bool visible, bool ani = true, DimType type = DimType.Gray, bool keepVisible = false);

        // Menu Visible/MessageBox Visible/moving mode
        bool IsMenuVisible();
        bool IsMessageBoxVisible();
        bool IsMovingMode();

        // View factory
        bool RegisterViewFactory(object viewFactory);
        bool UnregisterViewFactory(object viewFactory);

        // Bulk operator
        IDisposable NewBulkOperation();

        // Property
        RemoteType RemoteType();
        int MainThreadID();

        LibraryBase GetLibrary();
        void Show(VisibleType type);
        void Hide(VisibleType type);

        int WindowID();
    }
}
