/*
 * Gathers static values used by the plugin's UI: fixed tile widths, device-class flags, resource
 * file paths and animation easing curves. The chipset and performance flags are read from
 * FSSystemProperty once and cached in nullable fields, while resource paths are rebuilt by
 * ResourceUtility on every access. MID_PERF_MODEL is derived from the two chipset flags, so
 * reading it also fills their caches.
 */
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin
{
    public class VPGUIDef
    {
        /// <summary>
        /// Fixed widths returned as plain ints; the portrait variant is narrower.
        /// </summary>
        public static int DEFAULT_ONNOW_TILE_WIDTH
        {
            get
            {
                return 48;
            }
        }

        public static int DEFAULT_ONNOW_TILE_WIDTH_PORTRAIT
        {
            get
            {
                return 38;
            }
        }


        public static bool OSCARS_CHIPSET
        {
            get
            {
                // A null field means the value has not been read yet. After the first access, the
                // cached comparison result is returned even if the property later changes.
                if(oscars_chipset == null)
                {
                    oscars_chipset = (FSSystemProperty.Chipset == "OSCARS");
                }
                return (bool)oscars_chipset;
            }
        }

        public static bool SU2E_CHIPSET
        {
            get
            {
                if(su2e_chipset == null)
                {
                    su2e_chipset = (FSSystemProperty.Chipset == "KANTSU2E");
                }
                return (bool)su2e_chipset;
            }
        }

        public static bool LOW_PERF_MODEL
        {
            get
            {
                if(low_perf_model == null)
                {
                    low_perf_model = FSSystemProperty.IsLightHome;
                }
                return (bool)low_perf_model;
            }
        }

        public static bool MID_PERF_MODEL
        {
            get
            {
                if(mid_perf_model == null)
                {
                    // True when either chipset flag holds or the platform reports IsTizenLite. It
                    // does not consult LOW_PERF_MODEL, so both flags can be true at once.
                    mid_perf_model = (SU2E_CHIPSET || OSCARS_CHIPSET) || FSSystemProperty.IsTizenLite;
                }
                return (bool)mid_perf_model;
            }
        }

        public static string CONTENT_TILE_LOCK
        {
            get
            {
                // The lock icon's extension depends on IsTizenLite: the webp file there, the svg
                // file otherwise.
                string lockIconExtend = FSSystemProperty.IsTizenLite ? "webp": "svg";
                return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_icon_app_locked." + lockIconExtend);
            }
        }

        public static string BADGE_NUM(int num)
        {
            // The number is formatted straight into the file name, so 3 maps to
            // noti_i_icon_badge_3.svg. No range check is made, so a number without a matching file
            // still yields a path.
            return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "noti_i_icon_badge_" + num.ToString() + ".svg");
        }

        public static string ROUND_STROKE
        {
            get { return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "i_img_uiplate_round_stroke_hc.webp"); }
        }

        public static string APP_MASKING_FOCUSED
        {
            get { return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "multiview_appicon_masking_eden_preview_f.png"); }
        }

        public static string APP_MASKING_UNFOCUSED
        {
            get { return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "multiview_appicon_masking_eden_preview_n.png"); }
        }

        public static string TOPBANNER_BOTTOM_GRADIENT
        {
            get { return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_bg_banner_gradient_bottom.webp"); }
        }

        public static string TOPBANNER_RIGHT_GRADIENT
        {
            get { return ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_bg_banner_gradient_right.9.webp"); }
        }

        /* variables */
        private static bool? oscars_chipset = null;
        /// <summary>
        /// Backing caches for the flag properties above, together with oscars_chipset; null marks a
        /// value not yet read.
        /// </summary>
        private static bool? su2e_chipset = null;
        private static bool? low_perf_model = null;
        private static bool? mid_perf_model = null;

        /* public variables */
        public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC = new AlphaFunction(new Vector2(0.348f, 1.796f), new Vector2(0.013f, 1.000f));
        /// <summary>
        /// Each curve is a cubic Bezier built from two control points, as NUI AlphaFunction takes
        /// them. This one's y values of 0 and 1 keep progress within 0 to 1. Curves with a control
        /// y above 1, such as ALPHAFUNCTION_ELASTIC, overshoot the target before settling.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_BASIC = new AlphaFunction(new Vector2(0.300f, 0.000f), new Vector2(0.000f, 1.000f));
        public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC_PRINCIPLE = new AlphaFunction(new Vector2(0.210f, 2.000f), new Vector2(0.540f, 1.000f));
        public static readonly AlphaFunction ALPHAFUNCTION_FOCUS_OUT = new AlphaFunction(new Vector2(0.260f, 0.600f), new Vector2(0.000f, 1.150f));
        public static readonly AlphaFunction ALPHAFUNCTION_IN_OUT = new AlphaFunction(new Vector2(0.210f, 1.610f), new Vector2(0.550f, 1.170f));
        public static readonly AlphaFunction ALPHAFUNCTION_BREATH_IN = new AlphaFunction(new Vector2(0.500f, 0.000f), new Vector2(0.700f, 1.000f));
        public static readonly AlphaFunction ALPHAFUNCTION_OUT = new AlphaFunction(new Vector2(0.190f, 1.000f), new Vector2(0.220f, 1.000f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_BASIC = new AlphaFunction(new Vector2(0.300f, 0.000f), new Vector2(0.150f, 1.000f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_OUT = new AlphaFunction(new Vector2(0.150f, 1.000f), new Vector2(0.350f, 1.000f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_APPEAR_02 = new AlphaFunction(new Vector2(0.320f, 1.350f), new Vector2(0.300f, 1.000f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_ELASTIC = new AlphaFunction(new Vector2(0.210f, 1.500f), new Vector2(0.540f, 1.000f));
    }
}
