/*
 * Holds the first-screen UI's shared constants, device flags and global hooks as static members.
 * Window size, the launch tick and each feature flag are computed on first read and kept in static
 * fields once a read succeeds, with null (or zero for the tick) meaning not yet computed.
 * ResetWindowSize is the only way to refresh a cached value. Derived sizes build on these: the
 * content view is the window width minus the 12-wide folded sidebar, and the extended sidebar is
 * 12 + 32 = 44. SendBpiEvent and SetAutoHide route events to IPCManager and to the AutoHide
 * delegate.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.System;
using System;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// First sceen GUI Config
    /// </summary>
    public class GUIDef
    {

        /// <summary>
        /// Null until the first WINDOW_WIDTH or WINDOW_HEIGHT read or a ResetWindowSize call; both
        /// dimensions come from this one cached object, so they always change together.
        /// </summary>
        private static UnitSize window_size = null;
        /// <summary>
        /// Zero marks the tick as not yet computed; because both possible results are nonzero, it
        /// is computed only on the first read.
        /// </summary>
        private static int timeoutTick = 0;

        /// <summary>
        ///  Window size
        /// </summary>
        public static int WINDOW_WIDTH { get { if (window_size == null) window_size = TVWindow.GetWindowUnitSize(Window.Instance); return window_size.Width; } }
        /// <summary>
        ///  Window size
        /// </summary>
        public static int WINDOW_HEIGHT { get { if (window_size == null) window_size = TVWindow.GetWindowUnitSize(Window.Instance); return window_size.Height; } }

        /// <summary>
        ///  Launch Timeout Tick
        /// </summary>
        public static int LAUNCH_TIMEOUT_TICK
        {
            get
            {
                if (timeoutTick == 0)
                {
                    // Debug mode doubles the tick from 200 to 400, and the choice is fixed after
                    // the first read even if the debug flag later changes.
                    timeoutTick = FSSystemProperty.IsDebugMode == true ? 400 : 200;
                }
                return timeoutTick;
            }
        }

        /// <summary>
        ///  Set Window Control
        /// </summary>
        public static bool WINDOW_CONTROL_ENABLE { get; set; } = true;

        /// <summary>
        ///  Reset Window size
        /// </summary>
        public static void ResetWindowSize()
        {
            // Overwrites the cache unconditionally, so the next read of the window sizes, and of
            // everything derived from them such as DEFAULT_CONTENT_VIEW_UNITSIZE and
            // MENU_UNIT_SIZE, reflects the current window.
            window_size = TVWindow.GetWindowUnitSize(Window.Instance);
        }

        /// <summary>
        ///  Window width(UnitSize)
        /// </summary>
        public static int WINDOW_UNIT_WIDTH { get { return WINDOW_WIDTH; } }

        /// <summary>
        ///  Window height(UnitSize)
        /// </summary>
        public static int WINDOW_UNIT_HEIGHT { get { return WINDOW_HEIGHT; } }

        /// <summary>
        ///  Side bar folded width
        /// </summary>
        public static int SIDEBAR_FOLDED_WIDTH { get { return 12; } }

        /// <summary>
        ///  Side bar spread width
        /// </summary>
        public static int SIDEBAR_SPREAD_WIDTH { get { return 32; } }

        /// <summary>
        ///  Side bar extended width
        /// </summary>
        public static int SIDEBAR_EXTENDED_WIDTH { get { return SIDEBAR_FOLDED_WIDTH + SIDEBAR_SPREAD_WIDTH; } }

        /// <summary>
        /// Default content view UnitSize
        /// </summary>
        public static UnitSize DEFAULT_CONTENT_VIEW_UNITSIZE { get { return new UnitSize(WINDOW_UNIT_WIDTH - SIDEBAR_FOLDED_WIDTH, WINDOW_UNIT_HEIGHT); } }

        /// <summary>
        /// Default Category Sync Range
        /// </summary>
        public static int DEFAULT_SYNC_RANGE { get { return -1; } }

        /// <summary>
        /// Retry delay time
        /// </summary>
        public static int RETRY_SLEEP_TIME { get { return 500; } }

        /// <summary>
        /// Nexthome App ID
        /// </summary>
        public static string NEXTHOME_APP_ID { get { return "com.quavilor.tv.csfs"; } }

        /// <summary>
        /// DB Key for first bringup test
        /// </summary>
        public static string FTE_KEY { get { return "db/first_screen/fte_status"; } }

        /// <summary>
        /// Nullable caches for the feature properties below: null means the value has not been read
        /// yet, and once a read succeeds the stored value is returned for the rest of the process;
        /// a getter whose read throws stores nothing.
        /// </summary>
        private static bool? animation_support = null;
        private static bool? premium_animation_support = null;
        private static bool? frame_portrait_tv_flag = null;
        private static bool? sero_tv_flag = null;
        private static bool? hotel_tv_flag = null;
        private static bool? android_TV = null;
        /// <summary>
        /// The chipset flags compare FSSystemProperty.Chipset exactly against fixed names, so any
        /// difference in case or spacing gives false.
        /// </summary>
        private static bool? oscars_chipset = null;
        private static bool? su2e_chipset = null;
        /// <summary>
        /// The port settings stay null after a failed read, so PBPStartPort and PBPNumOfPort try
        /// the configuration again on their next call.
        /// </summary>
        private static int? startPort = null;
        private static int? numOfPort = null;
        private static bool? isMLEDMultiviewSupport = null;
        private static bool? isMultiviewSupport = null;
        /// <summary>
        /// Unlike the port and flag caches, this combined result is stored even when it was built
        /// from fallback values after a failed read.
        /// </summary>
        private static bool? isMLEDModel = null;
        /// <summary>
        /// Animation Supported Model
        /// </summary>
        public static bool ANIMATION_SUPPORT { get { if (animation_support == null) animation_support = FSSystemProperty.IsAnimationSupport; return (bool)animation_support; } }

        /// <summary>
        /// Premium Animation Supported Model
        /// </summary>
        public static bool PREMIUM_ANIMATION_SUPPORT { get { if (premium_animation_support == null) premium_animation_support = FSSystemProperty.IsPremiumAnimationSupport; return (bool)premium_animation_support; } }

        /// <summary>
        /// Portrait TV Flag
        /// </summary>
        public static bool FRAME_POTRAIT_TV_FLAG { get { if (frame_portrait_tv_flag == null) frame_portrait_tv_flag = (Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_portrait_mode_support")); return (bool)frame_portrait_tv_flag; } }
        /// <summary>
        /// serotv flag
        /// </summary>
        public static bool SERO_TV_FLAG { get { if (sero_tv_flag == null) sero_tv_flag = (Config.system_info.GetCustomBoolean("com.quavilor/featureconf/display_rotator_supported")); return (bool)sero_tv_flag; } }

        /// <summary>
        ///  Hotel TV Flag
        /// </summary>
        public static bool HOTEL_TV_FLAG { get { if (hotel_tv_flag == null) hotel_tv_flag = (Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support")); return (bool)hotel_tv_flag; } }

        /// <summary>
        ///  android_TV flag
        /// </summary>
        public static bool ANDROID_TV_FLAG { get { if (android_TV == null) android_TV = (Config.system_info.GetCustomBoolean("com.quavilor/featureconf/android_on_tizen.support")); return (bool)android_TV; } }

        /// <summary>
        ///  Oscars chipset flag
        /// </summary>
        public static bool OSCARS_CHIPSET { get { if (oscars_chipset == null) oscars_chipset = FSSystemProperty.Chipset == "OSCARS"; return (bool)oscars_chipset; } }

        /// <summary>
        ///  Su2e chipset flag
        /// </summary>
        public static bool SU2E_CHIPSET { get { if (su2e_chipset == null) su2e_chipset = FSSystemProperty.Chipset == "KANTSU2E"; return (bool)su2e_chipset; } }


        /// <summary>
        /// Wheather current Model is M-LED Model or not.
        /// </summary>
        public static bool IsMLEDModel
        {
            get
            {
                if (isMLEDModel == null)
                {
                    // Both conditions must hold; && skips the port lookups entirely when the
                    // multiview flag is false, and a false produced by a failed read is cached
                    // here and not retried.
                    isMLEDModel = IsSupportMLEDMultiview && IsDevicePBPSupport();
                }
                return (bool)isMLEDModel;
            }
        }

        /// <summary>
        /// Configuration keys for the port and multiview lookups below, held as fields so the read
        /// and its failure log use the same string.
        /// </summary>
        private static readonly string VDFMS_PBP_HDMI_START_PORT = "com.quavilor/featureconf/pbp_hdmi.start_port";
        private static readonly string VDFMS_PBP_HDMI_NUM_OF_PORT = "com.quavilor/featureconf/pbp_hdmi.num_of_port";
        private static readonly string VDFMS_MLED_MULTIVIEW_SUPPORT = "com.quavilor/featureconf/4hdmi_multiview.support";
        private static readonly string FMS_MULTIVIEW_SUPPORT = "com.quavilor/featureconf/multiview.support";

        private static bool IsDevicePBPSupport()
        {
            // A zero from either port setting, including the 0 returned after a read failure,
            // makes the result false; for example, start port 0 with 2 ports gives false.
            bool supported = (PBPStartPort != 0) && (PBPNumOfPort != 0);
            // Logged at error level for both outcomes, so this line appears whether or not the
            // device supports the feature.
            FSLogger.ErrorC("IsDevicePBPSupport isSupport[%s1]", s1: supported ? "T" : "F");
            return supported;
        }
        /// <summary>
        /// Read lazily, and used in this class only by IsDevicePBPSupport.
        /// </summary>
        private static int PBPStartPort
        {
            get
            {
                if (startPort != null)
                {
                    return (int)startPort;
                }
                else
                {
                    try
                    {
                        startPort = Config.system_info.GetCustomInt(VDFMS_PBP_HDMI_START_PORT);
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Fail to get [%s1]. error [%s2]", s1: VDFMS_PBP_HDMI_START_PORT, s2: e.Message);
                        // Returns the fallback without storing it, leaving startPort null so the
                        // next read tries the configuration again.
                        return (0);
                    }
                    return (int)startPort;
                }
            }
        }
        /// <summary>
        /// Multiview support flag
        /// </summary>
        public static bool IsMultiViewSupport
        {
            get
            {
                if (isMultiviewSupport != null)
                {
                    return (bool)isMultiviewSupport;
                }
                else
                {
                    try
                    {
                        // Same pattern as the port getters: a successful read is cached, while an
                        // exception yields false without caching.
                        isMultiviewSupport = Config.system_info.GetCustomBoolean(FMS_MULTIVIEW_SUPPORT);
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Fail to get [%s1]. error [%s2]", s1: FMS_MULTIVIEW_SUPPORT, s2: e.Message);
                        return (false);
                    }
                    return (bool)isMultiviewSupport;
                }
            }
        }
        private static int PBPNumOfPort
        {
            get
            {
                if (numOfPort != null)
                {
                    return (int)numOfPort;
                }
                else
                {
                    try
                    {
                        numOfPort = Config.system_info.GetCustomInt(VDFMS_PBP_HDMI_NUM_OF_PORT);
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Fail to get [%s1]. error [%s2]", s1: VDFMS_PBP_HDMI_NUM_OF_PORT, s2: e.Message);
                        // This fallback of 0 is not cached, and IsDevicePBPSupport treats it as no
                        // support.
                        return (0);
                    }
                    return (int)numOfPort;
                }
            }
        }

        private static bool IsSupportMLEDMultiview
        {
            get
            {
                if (isMLEDMultiviewSupport == null)
                {
                    try
                    {
                        isMLEDMultiviewSupport = Config.system_info.GetCustomBoolean(VDFMS_MLED_MULTIVIEW_SUPPORT);
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Fail to get [%s1]. error [%s2]", s1: VDFMS_MLED_MULTIVIEW_SUPPORT, s2: e.Message);
                        // Returns false without caching, so a later read here tries again,
                        // although IsMLEDModel will already have cached its own result.
                        return false;
                    }
                }
                // Reached only when the cache holds a value, either from an earlier call or from
                // the successful read just above.
                return (bool)isMLEDMultiviewSupport;
            }
        }
        /// <summary>
        /// Mirrors FSSystemProperty.IsLightHome as read the first time, and keeps that value
        /// afterwards.
        /// </summary>
        public static bool LOW_PERF_MODEL { get { if (low_perf_model == null) low_perf_model = FSSystemProperty.IsLightHome; return (bool)low_perf_model; } }

        private static bool? low_perf_model = null;

        /// <summary>
        /// True for either listed chipset or for Tizen lite; || stops at the first true, so with
        /// SU2E_CHIPSET true the OSCARS_CHIPSET getter is never called and its cache stays empty.
        /// </summary>
        public static bool MID_PERF_MODEL { get { if (mid_perf_model == null) mid_perf_model = (SU2E_CHIPSET || OSCARS_CHIPSET) || FSSystemProperty.IsTizenLite; return (bool)mid_perf_model; } }

        private static bool? mid_perf_model = null;

        /// <summary>
        ///  System Tile packages launcher ID
        /// </summary>
        public static string SYSTEM_TILE_ID { get { return "d/menu.category"; } }

        /// <summary>
        /// Multiview Launcher ID
        /// </summary>
        public static string MULTIVIEW_LAUNCHER_ID { get { return "d/multiscreenlauncher"; } }

        /// <summary>
        /// Media Home tile ID
        /// </summary>
        public static string MEDIA_TILE_ID { get { return "d/media.category"; } }

        /// <summary>
        ///  First sceen BP ID
        /// </summary>
        public static string ROOT_ID { get { return "s/firstscreen"; } }

        /// <summary>
        ///  side bar App ID
        /// </summary>
        public static string SIDEBAR_PROCESS { get { return "com.quavilor.tv.home.sidebar"; } }

        /// <summary>
        ///  Virtual remote App ID
        /// </summary>
        public static string VIRTUAL_REMOTE_APPID { get { return "org.tizen.function-osd"; } }

        /// <summary>
        ///  Setting App ID
        /// </summary>
        public static string SETTING_TILE_ID { get { return "s/setting"; } }

        /// <summary>
        ///  Source App ID
        /// </summary>
        public static string SOURCE_TILE_ID { get { return "s/source"; } }

        /// <summary>
        /// MENU UNIT SIZE
        /// </summary>
        public static UnitSize MENU_UNIT_SIZE { get { return new UnitSize(WINDOW_UNIT_WIDTH, WINDOW_UNIT_HEIGHT); } }

        /// <summary>
        ///  Send BPI
        /// </summary>
        /// <param name="e">Send BPI code</param>
        public static void SendBpiEvent(BPIEvent e)
        {
            // Logs the event's enum name before handing it to the shared IPCManager instance, so
            // the log records each event even if sending then throws.
            FSLogger.InfoC("%s1", s1: FSLogger.GetEnumName(e));
            Singleton<IPCManager>.GetInstance().SendEvent(e);
        }

        /// <summary>
        ///  Set auto hide
        /// </summary>
        /// <param name="enable">auto hide flag</param>
        public static void SetAutoHide(bool enable)
        {
            // AutoHide is a public static delegate field; with nothing assigned this call does
            // nothing, and assigning it with = replaces any earlier handler.
            AutoHide?.Invoke(enable);
        }

        /// <summary>
        ///  Launch AppControl Args
        /// </summary>
        public static AppControlEventArgs ArgsAppControl = null;

        //  AUTO HIDE CONTROL
        /// <summary>
        ///  AutoHide event handler
        /// </summary>
        public static Action<bool> AutoHide = null;
        /// <summary>
        ///  SelfHide event handler
        /// </summary>
        public static Action<bool> SelfHide = null;

        /// <summary>
        /// A writable static field rather than readonly, so any code can change the value that
        /// every other reader sees.
        /// </summary>
        public static int TIZEN_LITE_ANIMATION_DURATION = 16;

        /// <summary>
        /// Edenview UI alphafunction - Elastic
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_ELASTIC = new AlphaFunction(Constant.CURVE_ELASTIC_V1, Constant.CURVE_ELASTIC_V2);

        /// <summary>
        /// Edenview UI alphafunction - Basic
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_BASIC = new AlphaFunction(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2);

        /// <summary>
        /// Edenview UI SCALE_NORMAL
        /// </summary>
        public static readonly Vector3 SCALE_NORMAL = new Vector3(1, 1, 1);

        /// <summary>
        /// Edenview UI SCALE_DISAPPEAR
        /// </summary>
        public static readonly Vector3 SCALE_DISAPPEAR = new Vector3(0.95f, 0.95f, 1);

        /// <summary>
        /// Edenview dummy focus
        /// </summary>
        public static bool DUMMY_FOCUS { get; set; } = false;
    }
}
