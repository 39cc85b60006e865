/*
 * Shared GUI constants for the view plugins. It defines easing curves as cubic Bézier
 * AlphaFunctions, each built from two control points. It also holds a window auxiliary hint id
 * that is added on first read and then cached. The resource paths are properties that resolve
 * through ResourceUtility on every access rather than being stored.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin
{
    public class VPGUIDef
    {

		/// <summary>
		/// Each curve takes two Bézier control points; a y value above 1.0, such as 1.796 here,
		/// makes the animation overshoot its target before settling.
		/// </summary>
		public readonly static AlphaFunction ALPHAFUNCTION_ELASTIC = new AlphaFunction(new Vector2(0.348f, 1.796f), new Vector2(0.013f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_BASIC = new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.0f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_ELASTIC_PRINCIPLE = new AlphaFunction(new Vector2(0.21f, 2.00f), new Vector2(0.54f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_FOCUS_OUT = new AlphaFunction(new Vector2(0.26f, 0.6f), new Vector2(0.0f, 1.15f));
		public readonly static AlphaFunction ALPHAFUNCTION_IN_OUT = new AlphaFunction(new Vector2(0.21f, 1.61f), new Vector2(0.55f, 1.17f));
		public readonly static AlphaFunction ALPHAFUNCTION_BREATH_IN = new AlphaFunction(new Vector2(0.5f, 0.0f), new Vector2(0.7f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_OUT = new AlphaFunction(new Vector2(0.19f, 1.0f), new Vector2(0.22f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_FLUX_BASIC = new AlphaFunction(new Vector2(0.3f, 0.0f), new Vector2(0.15f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_FLUX_OUT = new AlphaFunction(new Vector2(0.15f, 1.0f), new Vector2(0.35f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_FLUX_APPEAR_02 = new AlphaFunction(new Vector2(0.32f, 1.35f), new Vector2(0.3f, 1.0f));
		public readonly static AlphaFunction ALPHAFUNCTION_FLUX_ELASTIC = new AlphaFunction(new Vector2(0.21f, 1.50f), new Vector2(0.54f, 1.0f));

		public static uint WINDOW_HINT_TVS_ID
        {
            get
            {
				// Zero means the hint has not been added yet, so a returned id of 0 would cause
				// the hint to be added again on the next read.
				if(window_hint_tvs_id == 0)
				{
					window_hint_tvs_id = Tizen.NUI.Window.Instance.AddAuxiliaryHint("wm.tvs.win.use.tvs", "0");
					FSLogger.DebugC("%d1...", window_hint_tvs_id);
				}

                return window_hint_tvs_id;
            }
        }

		/// <summary>
		/// Cache for WINDOW_HINT_TVS_ID, shared by all callers for the life of the process.
		/// </summary>
		private static uint window_hint_tvs_id = 0;

		//content tile
		public static string CONTENT_TILE_PLAY { get => ResourceUtility.GetCommonResourcePath("i_icon_thumbnailinfo_play"); }

		/// <summary>
		/// Builds the badge file name from the number and the platform; for example, num 3 gives
		/// eden_i_icon_badge_3.svg, or eden_i_icon_badge_3.png on Tizen Lite.
		/// </summary>
		public static string BADGE_NUM(int num)
		{
			return ResourceUtility.GetResourcePath("com.quavilor.tv.coba.edenview", "eden_i_icon_badge_" + num.ToString() + (FSSystemProperty.IsTizenLite ? ".png" : ".svg"));
		}

		/// <summary>
		/// Expression-bodied getters like this one look up the path again on every read.
		/// </summary>
		public static string ROUND_STROKE
		{
			get => ResourceUtility.GetResourcePath("com.quavilor.tv.coba.edenview", "eden_i_img_uiplate_round_stroke_hc.png");
		}

		public static string APP_MASKING_FOCUSED
		{
			get => ResourceUtility.GetResourcePath("com.quavilor.tv.coba.edenview", "multiview_appicon_masking_eden_preview_f.png");
		}

		public static string APP_MASKING_UNFOCUSED
		{
			get => ResourceUtility.GetResourcePath("com.quavilor.tv.coba.edenview", "multiview_appicon_masking_eden_preview_n.png");
		}

		public static string FOCUSED_INNERLINE
		{
			get => ResourceUtility.GetCommonResourcePath("i_img_c_imagetile_innerline_f.9.png");
		}

		public static string UNFOCUSED_INNERLINE
		{
			get => ResourceUtility.GetCommonResourcePath("i_img_c_imagetile_innerline_n.9.png");
		}
	}
}
