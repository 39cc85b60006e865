/*
 * Supplies the page plugin's global UI settings as static members: resource image paths, device
 * capability flags, window and layout sizes in units, colour chip and font weight names, animation
 * curves, and a mapping from a requested font size to a point-size constant. Most device flags are
 * read lazily: a nullable backing field stays null until the first read, then holds the queried
 * value for the rest of the process, so later changes on the device are not seen. Window size uses
 * the same pattern but can be refreshed with ResetWindowSize, and the layout sizes derived from it
 * are recomputed on every read. The remaining members are fixed constants or settable statics
 * shared across the plugin.
 */
using System.IO;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Config = Tizen.TV.System.Config;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class VPGUIConfig
    {
        /// <summary>
        /// The file extension is chosen on every read from FSSystemProperty.IsTizenLite, giving the
        /// webp file when it is true and the svg file otherwise; unlike the flags below, these path
        /// properties are not cached and resolve the path anew on each access.
        /// </summary>
        public static string DIVIDER => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_icon_list_text_divider." + (FSSystemProperty.IsTizenLite ? "webp" : "svg"));
        public static string DYNAMIC_DIM_IMAGE => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_dynamic_dim.webp");
        public static string TOPBANNER_BOTTOM_GRADIENT => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_bg_banner_gradient_bottom.webp");

        /// <summary>
        /// Lighting images come in pairs of a normal and a vertical file; within each pair only the
        /// file name differs.
        /// </summary>
        public static string LIGHTING_MEDIA => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_modelighting_media.svg");
        public static string LIGHTING_MEDIA_VERTICAL => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_modelighting_media_vertical.svg");
        public static string LIGHTING_GAME => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_modelighting_game.svg");
        public static string LIGHTING_GAME_VERTICAL => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_modelighting_game_vertical.svg");
        public static string LIGHTING_AMBIENT => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_modelighting_ambient.svg");
        public static string LIGHTING_AMBIENT_VERTICAL => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_modelighting_ambient_vertical.svg");

        /// <summary>
        /// Null means not yet queried; the getter fills it on first read and returns the stored
        /// value afterwards.
        /// </summary>
        private static bool? tizen_lite_flag = null;

        public static bool TIZEN_LITE_FLAG
        {
            get
            {
                if (!tizen_lite_flag.HasValue)
                {
                    tizen_lite_flag = FSSystemProperty.IsTizenLite;
                }

                return tizen_lite_flag.Value;
            }
        }

        /// <summary>
        /// Caches the result of comparing the chipset name with a fixed string; the comparison is
        /// exact and case-sensitive, so any other spelling yields false.
        /// </summary>
        private static bool? oscars_chipset = null;

        public static bool OSCARS_CHIPSET
        {
            get
            {
                if (!oscars_chipset.HasValue)
                {
                    oscars_chipset = FSSystemProperty.Chipset == "OSCARS";
                }

                return oscars_chipset.Value;
            }
        }

        private static bool? su2e_chipset = null;

        public static bool SU2E_CHIPSET
        {
            get
            {
                if (!su2e_chipset.HasValue)
                {
                    su2e_chipset = FSSystemProperty.Chipset == "KANTSU2E";
                }

                return su2e_chipset.Value;
            }
        }

        /// <summary>
        /// Same lazy pattern as the flags above, but tested with == null and unwrapped by a cast,
        /// which behaves the same as HasValue and Value.
        /// </summary>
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

        private static bool? low_perf_model = null;

        public static bool LOW_PERF_MODEL
        {
            get
            {
                if (low_perf_model == null)
                {
                    low_perf_model = FSSystemProperty.IsLightHome;
                }

                return (bool)low_perf_model;
            }
        }

        private static bool? mid_perf_model = null;

        public static bool MID_PERF_MODEL
        {
            get
            {
                if (mid_perf_model == null)
                {
                    // Derived from other flags instead of its own platform property: true when
                    // either chipset check matches or IsTizenLite is true. The || operators stop
                    // at the first true value, so a read may populate one or both chipset caches
                    // as a side effect.
                    mid_perf_model = (SU2E_CHIPSET || OSCARS_CHIPSET) || FSSystemProperty.IsTizenLite;
                }

                return (bool)mid_perf_model;
            }
        }

        public static uint ONSHOW_INTERVAL
        {
            get
            {
                // 500 on low-performance models and 100 otherwise; since LOW_PERF_MODEL is cached,
                // the interval stays fixed after the first read.
                return (uint)((LOW_PERF_MODEL) ? 500 : 100);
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

        private static bool? frame_portrait_tv_flag = null;

        public static bool FRAME_POTRAIT_TV_FLAG
        {
            get
            {
                if (!frame_portrait_tv_flag.HasValue)
                {
                    // Read once from the system configuration key and cached like the other flags.
                    frame_portrait_tv_flag = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_portrait_mode_support");
                }

                return frame_portrait_tv_flag.Value;
            }
        }

        private static bool? sero_tv_flag = null;

        public static bool SERO_TV_FLAG
        {
            get
            {
                if (!sero_tv_flag.HasValue)
                {
                    sero_tv_flag = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/display_rotator_supported");
                }

                return sero_tv_flag.Value;
            }
        }

        private static bool? show_image_size = null;

        public static bool SHOW_IMAGE_SIZE_FLAG
        {
            get
            {
                if (!show_image_size.HasValue)
                {
                    // Driven by a marker file on disk whose presence turns the flag on; existence
                    // is checked only on the first read, so creating or deleting the file later
                    // has no effect until the process restarts.
                    show_image_size = File.Exists("/home/owner/share/showimagesize");
                }

                return show_image_size.Value;
            }
        }

        private static bool? usingNaturalList = null;

        public static bool USING_NATURAL_LIST
        {
            get
            {
                if (!usingNaturalList.HasValue)
                {
                    // Inverted marker: the natural list is used unless this file exists, and the
                    // check happens once.
                    usingNaturalList = !File.Exists("/home/owner/share/originallist");
                }

                return (bool)usingNaturalList;
            }
        }

        /// <summary>
        /// Plain settable static with no default, so it is null until some code assigns it.
        /// </summary>
        public static string WALL_MODE { get; set; }

        /// <summary>
        /// Shared cache for both WINDOW_WIDTH and WINDOW_HEIGHT; whichever is read first queries
        /// the window, and the other reuses that result.
        /// </summary>
        static UnitSize window_size = null;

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
        /// Re-queries the window unconditionally, so later width and height reads, and every layout
        /// size derived from them, reflect the new window size.
        /// </summary>
        public static void ResetWindowSize()
        {
            window_size = TVWindow.GetWindowUnitSize(Window.Instance);
        }

        public static UnitSize WINDOW_SIZE
        {
            get
            {
                // Builds a new UnitSize on each read from the cached width and height.
                return new UnitSize(WINDOW_WIDTH, WINDOW_HEIGHT);
            }
        }

        // Whether style changes occur or not
        public static bool STYLE_ONLY_PREVIEW { get; set; } = false;

        // Layer Animation
        public static int TIZEN_LITE_ANIMATION_DURATION = 16;

        /// <summary>
        /// Each curve is a cubic Bezier given by two control points; a y value above 1, as 1.796
        /// here, makes the animated value overshoot its target before settling.
        /// </summary>
        public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC = new AlphaFunction(new Vector2(0.348f, 1.796f), new Vector2(0.013f, 1));
        public static readonly AlphaFunction ALPHAFUNCTION_BASIC = new AlphaFunction(new Vector2(0.3f, 0f), new Vector2(0.0f, 1f));
        public static readonly AlphaFunction ALPHAFUNCTION_ELASTIC_PRINCIPLE = new AlphaFunction(new Vector2(0.21f, 2f), new Vector2(0.54f, 1f));
        public static readonly AlphaFunction ALPHAFUNCTION_FOCUS_OUT = new AlphaFunction(new Vector2(0.26f, 0.6f), new Vector2(0.0f, 1.15f));
        public static readonly AlphaFunction ALPHAFUNCTION_IN_OUT = new AlphaFunction(new Vector2(0.21f, 1.61f), new Vector2(0.55f, 1.17f));
        public static readonly AlphaFunction ALPHAFUNCTION_BREATH_IN = new AlphaFunction(new Vector2(0.5f, 0f), new Vector2(0.7f, 1.0f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_BREATH_IN = new AlphaFunction(new Vector2(0.3f, 0f), new Vector2(0.7f, 1.0f));
        public static readonly AlphaFunction ALPHAFUNCTION_OUT = new AlphaFunction(new Vector2(0.19f, 1f), new Vector2(0.22f, 1f));

        // Layer Titan Animation
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_BASIC = new AlphaFunction(new Vector2(0.3f, 0f), new Vector2(0.15f, 1f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_OUT = new AlphaFunction(new Vector2(0.15f, 1), new Vector2(0.35f, 1));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_ELASTIC = new AlphaFunction(new Vector2(0.21f, 1.5f), new Vector2(0.54f, 1f));
        public static readonly AlphaFunction ALPHAFUNCTION_FLUX_SCROLL_1 = new AlphaFunction(new Vector2(0.5f, 1f), new Vector2(0.3f, 1));

        /// <summary>
        /// SCALE_DISAPPEAR shrinks x and y to 95 percent while z stays at 1, so only the on-screen
        /// size changes.
        /// </summary>
        public static readonly Vector3 SCALE_NORMAL = new Vector3(1.0f, 1.0f, 1.0f);
        public static readonly Vector3 SCALE_DISAPPEAR = new Vector3(0.95f, 0.95f, 1.0f);

        public static int WINDOW_UNIT_WIDTH => WINDOW_WIDTH;
        public static int WINDOW_UNIT_HEIGHT => WINDOW_HEIGHT;

        public static int SIDEBAR_FOLDED_WIDTH => 12;
        /// <summary>
        /// Window width minus the folded sidebar; for a window 192 units wide this is 192 - 12 =
        /// 180. It is recomputed on each read, so it follows ResetWindowSize.
        /// </summary>
        public static int CONTENT_WIDTH => (WINDOW_WIDTH - SIDEBAR_FOLDED_WIDTH);
        public static int PARTIAL_CONTENT_HEIGHT => 12;
        public static UnitSize DEFAULT_CONTENT_VIEW_UNITSIZE => new UnitSize(WINDOW_UNIT_WIDTH - SIDEBAR_FOLDED_WIDTH, WINDOW_HEIGHT);

        public static int DEFAULT_TITLE_HEIGHT => 7;
        public static int DEFAULT_CONTENT_HEIGHT => 26;

        public static float DEFAULT_FOCUSED_SCALE => 1.2f;
        public static float DEFAULT_SELECTED_SCALE => 1.1f;
        public static int DEFAULT_CONTENT_WIDTH => 50;

        // UNIT properties
        public static bool USING_PERFLIST => true;

        public static string DEFAULT_TITLE_WEIGHT => "QuavilorOneUI_600";
        public static string DEFAULT_TITLE_COLOR_CHIP => "CC_Basic180";
        public static string DEFAULT_LAYER_COLORCHIP => "CC_BG200";
        public static string MENU_COLORCHIP { get; set; } = "CC_BG4100";

        public static string DEFAULT_SUBTITLE_WEIGHT => "QuavilorOneUI_400";
        public static string DEFAULT_SUBTITLE_COLOR_CHIP => "CC_Basic160";
        public static int DEFAULT_SUBTITLE_FONT_SIZE => 20;
        public static int DEFAULT_SUBTITLE_HEIGHT => 4;

        public static string DEFAULT_LAYER_TYPE => ("list");
        public static string DEFAULT_TITLE_TYPE => ("layer");
        public static int DEFAULT_TITLE_FONT_SIZE => 28;
        public static int DEFAULT_SINGLELAYER_HEIGHT => 43;

        public static string DEFAULT_FOCUS_TYPE => "lastposition";
        public static string DEFAULT_SCROLL_TYPE => "offset";
        public static int DEFAULT_SCROLL_OFFSET => 8 * 4;

        public static int DEFAULT_GROUP_GAP => 5;
        public static int DEFAULT_TITLE_GAP => 1;
        public static int DEFAULT_ITEM_GAP => 2;
        public static bool DEFAULT_REMIND_ENABLED => true;
        public static int DEFAULT_LIST_LEFT_PADDING => 11;
        public static string DEFAULT_TITLE_SHOW_ATTRIBUTE => "AlwaysOn";
        public static int DEFAULT_LIST_TOP_PADDING => 3;

        public static string DEFAULT_DESCRIPTION_TYPE => "off";

        /// <summary>
        /// Built from the title and content heights plus fixed margins: 3 + 7 + 1 + 26 + 15 = 52
        /// units, so changing either height changes this value too.
        /// </summary>
        public static int DEFAULT_LAYER_HEIGHT => 3 + DEFAULT_TITLE_HEIGHT + 1 + DEFAULT_CONTENT_HEIGHT + 15;

        public static int DEFAULT_ONNOW_TILE_WIDTH => 48;
        public static int DEFAULT_ONNOW_TILE_WIDTH_PORTRAIT => 38;

        /// <summary>
        /// Like DIVIDER, picks the webp or svg file on every read from IsTizenLite.
        /// </summary>
        public static string METACTRIC_ICON => ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "home_i_icon_list_metacritic." + (FSSystemProperty.IsTizenLite ? "webp" : "svg"));
        /// <summary>
        /// Maps a size to the smallest point-size constant whose bucket covers it, testing upper
        /// bounds in ascending order so the first match wins; for example 22 fails the 16 and 20
        /// checks and returns T24, and 41 returns T42. Sizes of 16 or less, including zero and
        /// negatives, give T16, and anything above 68 gives T72.
        /// </summary>
        public static int GetPointSize(int size)
        {

            if(size <= 16)
            {
                return Constant.T16;

            }else if(size <= 20)
            {
                return Constant.T20;

            }
            else if (size <= 24)
            {
                return Constant.T24;

            }
            else if(size <= 28)
            {
                return Constant.T28;

            }
            else if (size <= 32)
            {
                return Constant.T32;

            }
            else if (size <= 36)
            {
                return Constant.T36;

            }
            else if (size <= 40)
            {
                return Constant.T40;
            }
            else if(size <= 42)
            {
                return Constant.T42;

            }
            else if(size <= 44)
            {
                return Constant.T44;

            }else if(size <= 48)
            {
                return Constant.T48;

            }else if(size <= 52)
            {
                return Constant.T52;

            }
            else if (size <= 56)
            {
                return Constant.T56;

            }
            else if (size <= 60)
            {
                return Constant.T60;

            }
            else if (size <= 64)
            {
                return Constant.T64;

            }
            else if (size <= 68)
            {
                return Constant.T68;

            }
            else return Constant.T72;
        }
    }
}
