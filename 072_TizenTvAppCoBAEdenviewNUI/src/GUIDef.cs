using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
	/// <summary>
	/// Shared layout constants and cached device features; cached values are read once on first
	/// access and kept for the process lifetime.
	/// </summary>
	public class GUIDef
	{
		//Window variable
		private static UnitSize window_size = null;

		/// <summary>
		/// The window size is cached on first read; call ResetWindowSize after the window changes,
		/// or these keep the old size.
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

		private static int timeoutTick = 0;

		public static int LAUNCH_TIMEOUT_TICK
		{
			get
			{
				// Zero means not yet computed; debug mode doubles the timeout from 200 to 400
				// ticks.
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
		/// Folded plus spread width, 12 + 24 = 36 units.
		/// </summary>
		public static int SIDEBAR_EXTENDED_WIDTH { get => SIDEBAR_FOLDED_WIDTH + SIDEBAR_SPREAD_WIDTH; }
		/// <summary>
		/// Content area is the window minus the folded sidebar, e.g. a 192-unit window leaves 180
		/// units.
		/// </summary>
		public static UnitSize DEFAULT_CONTENT_VIEW_UNITSIZE { get => new UnitSize(WINDOW_UNIT_WIDTH - SIDEBAR_FOLDED_WIDTH, WINDOW_UNIT_HEIGHT); }
		public static string NEXTHOME_APP_ID { get => "com.quavilor.tv.csfs"; }

		public static bool WINDOW_CONTROL_ENABLE { get; set; } = true;

		/// <summary>
		/// Nullable so the first read queries the system property and later reads reuse the cached
		/// result.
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
		public static bool FRAME_POTRAIT_TV_FLAG
		{
			get
			{
				if(frame_portrait_tv_flag == null)
				{
                    // Read once from the system feature config and cached; a change at runtime is
                    // not seen.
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
		public static readonly Tizen.NUI.Vector3 SCALE_DISAPPEAR = new Tizen.NUI.Vector3(0.95f, 0.95f, 1f);

		// BPI event sending
		public static Action<Tizen.TV.Service.CoBA.BPI.BPIEvent> BpiEvent = null;
		public static Action<bool> AutoHide = null;

		public static void SendBpiEvent(Tizen.TV.Service.CoBA.BPI.BPIEvent e)
		{
			BpiEvent?.Invoke(e);
		}

		public static void SetAutoHide(bool enable)
		{
			AutoHide?.Invoke(enable);
		}

		public static string SYSTEM_TILE_ID { get => "d/menu.category"; }
		public static string MEDIA_TILE_ID { get => "d/media.category"; }
		public static string SETTING_TILE_ID { get => "s/setting"; }
		public static string SOURCE_TILE_ID { get => "s/source"; }

		public static UnitSize MENU_UNIT_SIZE { get => new UnitSize(WINDOW_UNIT_WIDTH, WINDOW_UNIT_HEIGHT); }
	}
}
