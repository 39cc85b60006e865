namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The values the components share: text point sizes (T28 is the 28 text size).
    /// </summary>
    public static class Constant
    {
        public const int T28 = 28;

        // A picker's unit size: its width for 1..5 spins (20 units each, 3 between two spins) and
        // its height (a spin's); a picker has at most SPINCONTROL_MAX_COUNT spins.
        internal static readonly int[] PickerWidth = { 20, 43, 66, 89, 112 };
        internal const int SPINCONTROL_MAX_COUNT = 5;
        internal const int INT_ZERO = 0;
        internal const int INT_ONE = 1;
        internal const int INT_NEGATIVE_ONE = -1;
        internal const float FLOAT_ZERO = 0.0f;
        // The control points of the basic curve (CurveValues.BasicCurve).
        public static readonly Tizen.NUI.Vector2 CURVE_BASIC_V1 = new Tizen.NUI.Vector2(0.17f, 0.17f);
        public static readonly Tizen.NUI.Vector2 CURVE_BASIC_V2 = new Tizen.NUI.Vector2(0.3f, 1.0f);
        // The control points of the elastic curve (an ease-out that overshoots, as CurveValues.ElasticCurve).
        public static readonly Tizen.NUI.Vector2 CURVE_ELASTIC_V1 = new Tizen.NUI.Vector2(0.34f, 1.56f);
        public static readonly Tizen.NUI.Vector2 CURVE_ELASTIC_V2 = new Tizen.NUI.Vector2(0.64f, 1.0f);
        // The value a log call passes for an unused number argument.
        public const int IntError = 9999999;
        internal const int PickerHeight = 9;
        // The pixel width of a text's outline.
        internal const float OutStrokeWidth = 2.0f;

        // Opacity of a shown, hidden and dimmed (disabled or dragged-over) view.
        internal const float OPACITY_ORIGINAL = 1.0f;
        internal const float OPACITY_HIDE = 0.0f;
        internal const float OPACITY_DIM = 0.4f;
        // Opacity of a pressed view (the edit-mode arrows of 103's NList).
        internal const float OPACITY_PRESSED = 0.6f;

        // Scale of a view at rest, focused, an image focused, and selected.
        internal const float SCALE_ORIGINAL = 1.0f;
        internal const float SCALE_FOCUS_IN = 1.1f;
        internal const float SCALE_IMAGE_FOCUS_IN = 1.1f;
        internal const float SCALE_SELECT = 1.05f;
        internal const float SCALE_APPEAR_01 = 0.925f;
        internal const float NORMAL_POPUP_SCALE_VALUE_PORTRAIT = 1.0f;
        internal const float ENLARGE_POPUP_SCALE_VALUE_PORTRAIT = 1.2f;
        internal const float NORMAL_POPUP_SCALE_VALUE_LANDSCAPE = 1.0f;
        internal const float ENLARGE_POPUP_SCALE_VALUE_LANDSCAPE = 1.2f;

        // Durations in milliseconds: a list's scroll step and the basic motion; the repeat-key
        // timer of a scroll fires this much before the scroll ends.
        internal const int DURATION_DEFAULT_SCROLL = 333;
        internal const int DURATION_BASIC_01 = 333;
        internal const int SCROOL_TIMER_RATIO = 33;

        // Pixels per millisecond that a long-pressed list scrolls.
        internal const float LONGPRESS_SCROOL_SPPED = 4.0f;
        internal const int DOUBLETAP_TIMEOUT = 300;
        internal const int MINIMUM_LONGPRESS_HOLDTIME = 500;

        // Text point sizes (each is its size).
        public const int T12 = 12;
        public const int T16 = 16;
        public const int T20 = 20;
        public const int T24 = 24;
        public const int T32 = 32;
        public const int T36 = 36;
        public const int T40 = 40;
        public const int T42 = 42;
        public const int T44 = 44;
        // Names the ViewPlugin Home tiles (139) use: the 60 text size, the text weights and the input kinds.
        public const int T60 = 60;
        public const string ONEUI_500 = "QuavilorOneUI_500";
        public const string ONEUI_700 = "QuavilorOneUI_700";

        public static class CInputEnabler
        {
            public const string Touch = "Touch";
            public const string Tap = "Tap";
        }
        internal const int T48 = 48;
        internal const int T52 = 52;
        internal const int T56 = 56;
        internal const int T64 = 64;
        internal const int T68 = 68;
        internal const int T72 = 72;
        internal const int T120 = 120;
        internal const int T144 = 144;

        // The two kinds of slider.
        internal const string HORIZONTAL = "Horizontal";
        internal const string VERTICAL = "Vertical";

        // Element names of the presets' trees.
        internal const string RootLayout = "RootLayout";
        internal const string Text = "Text";
        internal const string Button = "Button";
        internal const string More = "More";
        internal const string ScrollableText = "ScrollableText";
        internal const string TopShadow = "TopShadow";
        internal const string BottomShadow = "BottomShadow";
        internal const string ScrollShadowTop = "ScrollShadowTop";
        internal const string ScrollShadowBottom = "ScrollShadowBottom";
        internal const string ScrollBar = "ScrollBar";
        internal const string ComponentArea = "ComponentArea";
        internal const string MainImage = "MainImage";
        internal const string AdditionalInfo = "AdditionalInfo";
        internal const string ProgressInfo = "ProgressInfo";
        internal const string SubTextArea = "SubTextArea";
        internal const string SubTextLayout = "SubTextLayout";
        internal const string SubText1 = "SubText1";
        internal const string SubText2 = "SubText2";
        internal const string SubText3 = "SubText3";
        internal const string SubText4 = "SubText4";
        internal const string SubText5 = "SubText5";
    }
}
