/*
 * Central static store of window dimensions, layout constants, tile and app identifiers, animation
 * curves and device feature flags. Most device values are read lazily from system properties or
 * system_info on first access and cached in nullable or zero-valued backing fields, so later reads
 * reuse the first result. Window size is cached the same way until ResetWindowSize reads it again.
 * SendBpiEvent and SetAutoHide forward to delegates that other code assigns, and SendBpiEvent also
 * passes the event to the IPCManager singleton.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
	public class GUIDef
	{
		//Window variable
		private static UnitSize window_size = null;

		/// <summary>
		/// Width and height share one cached size, so after the window changes ResetWindowSize has
		/// to be called or these keep returning the first values read.
		/// </summary>
		public static int WINDOW_WIDTH
		{
			get
			{
				if (window_size == null)
				{
					window_size = TVWindow.GetWindowUnitSize(Window.Instance);
				}

				return window_size.Width;
			}
		}
		public static int WINDOW_HEIGHT
		{
			get
			{
				if (window_size == null)
				{
					window_size = TVWindow.GetWindowUnitSize(Window.Instance);
				}

				return window_size.Height;
			}
		}

		/// <summary>
		/// Zero means not computed yet; LAUNCH_TIMEOUT_TICK fills it once.
		/// </summary>
		private static int timeoutTick = 0;

		/// <summary>
		/// Debug mode gives 400 ticks instead of 200. The choice is fixed after the first read,
		/// because later reads find a nonzero cache.
		/// </summary>
		public static int LAUNCH_TIMEOUT_TICK
		{
			get
			{
				if (timeoutTick == 0)
				{
					if (FSSystemProperty.IsDebugMode)
					{
						timeoutTick = 400;
					}
					else
					{
						timeoutTick = 200;
					}
				}
				return timeoutTick;
			}
		}

		/// <summary>
		/// Reads the size unconditionally, unlike the lazy getters, which read only when nothing is
		/// cached.
		/// </summary>
		public static void ResetWindowSize()
        {
			window_size = TVWindow.GetWindowUnitSize(Window.Instance);
		}

		public static int WINDOW_UNIT_WIDTH { get => WINDOW_WIDTH; }
		public static int WINDOW_UNIT_HEIGHT { get => WINDOW_HEIGHT; }

		// Service Specific Define
		public static int SIDEBAR_FOLDED_WIDTH { get => 12; }
		public static int SIDEBAR_SPREAD_WIDTH { get => 24; }
		/// <summary>
		/// Folded plus spread width: 12 + 24 = 36 units.
		/// </summary>
		public static int SIDEBAR_EXTENDED_WIDTH { get => SIDEBAR_FOLDED_WIDTH + SIDEBAR_SPREAD_WIDTH; }
		/// <summary>
		/// Content area is the full window minus the folded sidebar; for a window 192 units wide it
		/// is 180 units wide. A new UnitSize is built on each read.
		/// </summary>
		public static UnitSize DEFAULT_CONTENT_VIEW_UNITSIZE { get => new UnitSize(WINDOW_UNIT_WIDTH - SIDEBAR_FOLDED_WIDTH, WINDOW_UNIT_HEIGHT); }
		public static string NEXTHOME_APP_ID { get => "com.quavilor.tv.csfs"; }

		public static bool WINDOW_CONTROL_ENABLE { get; set; } = true;

		/// <summary>
		/// A null backing field means the value has not been read yet. Each flag property below
		/// reads its source once and returns the cached value from then on.
		/// </summary>
		private static bool? tizen_lite_flag = null;
		public static bool TIZEN_LITE_FLAG
		{
			get
			{
				if (tizen_lite_flag == null)
				{
					tizen_lite_flag = FSSystemProperty.IsTizenLite;
				}
				return (bool)tizen_lite_flag;
			}
		}

		private static bool? animation_support = null;
		public static bool ANIMATION_SUPPORT
		{
			get
			{
				if (animation_support == null)
				{
					animation_support = FSSystemProperty.IsAnimationSupport;
				}
				return (bool)animation_support;
			}
		}

		private static bool? premium_animation_support = null;
		public static bool PREMIUM_ANIMATION_SUPPORT
		{
			get
			{
				if (premium_animation_support == null)
				{
					premium_animation_support = FSSystemProperty.IsPremiumAnimationSupport;
				}
				return (bool)premium_animation_support;
			}
		}

		public static int TIZEN_LITE_ANIMATION_DURATION = 16;

		private static bool? frame_portrait_tv_flag = null;
		/// <summary>
		/// Reads one custom boolean feature key from system_info on first access, as the next two
		/// flags also do.
		/// </summary>
		public static bool FRAME_POTRAIT_TV_FLAG
		{
			get
			{
				if(frame_portrait_tv_flag == null)
				{
                    frame_portrait_tv_flag = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_portrait_mode_support");
				}
				return (bool)frame_portrait_tv_flag;
			}
		}

		private static bool? sero_tv_flag = null;
		public static bool SERO_TV_FLAG
		{
			get
			{
				if (sero_tv_flag == null)
				{
					sero_tv_flag = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/display_rotator_supported");
				}
				return (bool)sero_tv_flag;
			}
		}

		private static bool? android_TV = null;
		public static bool ANDROID_TV_FLAG
		{
			get
			{
				if (android_TV == null)
				{
					android_TV = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/android_on_tizen.support");
				}
				return (bool)android_TV;
			}
		}
        // Dummy focus
        public static bool DUMMY_FOCUS { get; set; } = false;

        // Alpha function
        public static readonly Tizen.NUI.AlphaFunction ALPHAFUNCTION_FLUX_ELASTIC = new Tizen.NUI.AlphaFunction(Constant.CURVE_ELASTIC_V1, Constant.CURVE_ELASTIC_V2);
		public static readonly Tizen.NUI.AlphaFunction ALPHAFUNCTION_FLUX_BASIC = new Tizen.NUI.AlphaFunction(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2);

		// Component Size & Position
		public static readonly Tizen.NUI.Vector3 SCALE_NORMAL = new Tizen.NUI.Vector3(1f, 1f, 1f);
		/// <summary>
		/// Tooltips start at this 95% scale before animating to SCALE_NORMAL; z stays at 1 in both.
		/// </summary>
		public static readonly Tizen.NUI.Vector3 SCALE_DISAPPEAR = new Tizen.NUI.Vector3(0.95f, 0.95f, 1f);

		// BPI event sending
		public static Action<Tizen.TV.Service.CoBA.BPI.BPIEvent> BpiEvent = null;
		/// <summary>
		/// Assigned elsewhere; while null, SetAutoHide does nothing.
		/// </summary>
		public static Action<bool> AutoHide = null;

		/// <summary>
		/// Notifies the local BpiEvent listener first, if one is set. The event then goes to the
		/// IPCManager singleton whether or not BpiEvent is set.
		/// </summary>
		public static void SendBpiEvent(Tizen.TV.Service.CoBA.BPI.BPIEvent e)
		{
			BpiEvent?.Invoke(e);
			Singleton<Tizen.TV.Service.ViewPlugin.Common.IPCManager>.GetInstance().SendEvent(e);
		}

		public static void SetAutoHide(bool enable)
		{
			AutoHide?.Invoke(enable);
		}

		public static string SYSTEM_TILE_ID { get => "d/menu.category"; }
		public static string MEDIA_TILE_ID { get => "d/media.category"; }
		public static string SETTING_TILE_ID { get => "s/setting"; }
		public static string SOURCE_TILE_ID { get => "s/source"; }

		/// <summary>
		/// Full window size, unlike DEFAULT_CONTENT_VIEW_UNITSIZE, which subtracts the folded
		/// sidebar.
		/// </summary>
		public static UnitSize MENU_UNIT_SIZE { get => new UnitSize(WINDOW_UNIT_WIDTH, WINDOW_UNIT_HEIGHT); }

		// Members of the other copy of this class (011's src/CoBA GUIDef), which stays out of the build.
		public static int DEFAULT_SYNC_RANGE { get => -1; }
		public static int RETRY_SLEEP_TIME { get => 500; }
		public static string FTE_KEY { get => "db/first_screen/fte_status"; }
		public static string MULTIVIEW_LAUNCHER_ID { get => "d/multiscreenlauncher"; }
		public static string ROOT_ID { get => "s/firstscreen"; }
		public static string SIDEBAR_PROCESS { get => "com.quavilor.tv.home.sidebar"; }

		private static bool? hotel_tv_flag = null;
		/// <summary>
		/// Same lazy one-time read of a feature key as the flags above.
		/// </summary>
		public static bool HOTEL_TV_FLAG { get { if (hotel_tv_flag == null) hotel_tv_flag = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support"); return (bool)hotel_tv_flag; } }

		private static bool? oscars_chipset = null;
		private static bool? su2e_chipset = null;
		/// <summary>
		/// Each chipset string comparison is done once and cached; both results feed
		/// MID_PERF_MODEL.
		/// </summary>
		public static bool OSCARS_CHIPSET { get { if (oscars_chipset == null) oscars_chipset = FSSystemProperty.Chipset == "OSCARS"; return (bool)oscars_chipset; } }
		public static bool SU2E_CHIPSET { get { if (su2e_chipset == null) su2e_chipset = FSSystemProperty.Chipset == "KANTSU2E"; return (bool)su2e_chipset; } }

		private static bool? low_perf_model = null;
		private static bool? mid_perf_model = null;
		/// <summary>
		/// Taken directly from IsLightHome.
		/// </summary>
		public static bool LOW_PERF_MODEL { get { if (low_perf_model == null) low_perf_model = FSSystemProperty.IsLightHome; return (bool)low_perf_model; } }
		/// <summary>
		/// True for either listed chipset or for a Tizen Lite device, evaluated once and then
		/// cached.
		/// </summary>
		public static bool MID_PERF_MODEL { get { if (mid_perf_model == null) mid_perf_model = (SU2E_CHIPSET || OSCARS_CHIPSET) || FSSystemProperty.IsTizenLite; return (bool)mid_perf_model; } }

		private static readonly string FMS_MULTIVIEW_SUPPORT = "com.quavilor/featureconf/multiview.support";
		private static bool? isMultiviewSupport = null;
		/// <summary>
		/// A failed read is logged and returns false without caching anything, so the next access
		/// tries again; successful reads are cached like the other flags.
		/// </summary>
		public static bool IsMultiViewSupport
		{
			get
			{
				if (isMultiviewSupport != null)
					return (bool)isMultiviewSupport;
				try
				{
					isMultiviewSupport = (bool)Tizen.TV.System.Config.system_info.GetCustomBoolean(FMS_MULTIVIEW_SUPPORT);
				}
				catch (Exception e)
				{
					FSLogger.ErrorC("Fail to get [%s1]. error [%s2]", s1: FMS_MULTIVIEW_SUPPORT, s2: e.Message);
					return false;
				}
				return (bool)isMultiviewSupport;
			}
		}
	}
}
