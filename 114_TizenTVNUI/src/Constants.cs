using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    // Called by All Components and VisualEffects, etc.
    internal static class Constants
    {
        public const float EPSILON = 0.000001f;

        // Time Duration (millisecond)
        public static readonly int DURATION_20FRAME = 334;

        public static readonly int DURATION_FOCUS_IN = 600;
        // The basic focus duration of a button, as a constant so enums can take it.
        public const int BASIC_DURATION = 600;
        public static readonly int DURATION_FOCUS_OUT = 850;
        public static readonly int DURATION_DIM_IN = DURATION_20FRAME;
        public static readonly int DURATION_DIM_OUT = DURATION_20FRAME;
        public static readonly int DURATION_SELECT_IN = 850;
        public static readonly int DURATION_SELECT_OUT = 1100;
        public static readonly int DURATION_PRESS = 167;//0.167
        public static readonly int DURATION_RELEASE = 417;//0.417
        public static readonly int DURATION_HIDE = DURATION_20FRAME;
        public static readonly int DURATION_APPEAR_SCALE = 700;
        public static readonly int DURATION_APPEAR_OPACITY = DURATION_20FRAME;
        public static readonly int DURATION_DISAPPEAR = 200; // 0.2 sec
        public static readonly int DURATION_SPINCONTROL_PRESS = 117;
        public static readonly int DURATION_SPINCONTROL_RELEASE = 217;
        // Duration for dim effect when focused out to disable state
        public static readonly int DURATION_PARALLAX_MOTION = 850;

        // For ScrollEvent
        public static readonly float SCROLL_SPEED = 1.6f; //item/sec
        public static readonly int SCROLL_MIN_REPEAT_DURATION = 50; //ms
        public static readonly int SCROLL_MAX_REPEAT_DURATION = 70; //ms

        // For Repeat KeyEvent
        public static readonly float REPEAT_KEY_DELAY = 0.35f; // From Keydown to first scroll action
        /// <summary>
        /// 70 ms converted to seconds gives 0.07 s between repeats. It depends on
        /// SCROLL_MAX_REPEAT_DURATION being initialised first in this class.
        /// </summary>
        public static readonly float REPEAT_KEY_INTERVAL = SCROLL_MAX_REPEAT_DURATION * 0.001f;

        // Scale Effect Dim Constant
        public static readonly float SCALE_ORIGINAL = 1.0f;
        public static readonly float SCALE_APPEAR = 0.925f;
        public static readonly float SCALE_ENLARGE = 1.2f;
        public static readonly float SCALE_FOCUS_IN = 1.08f;
        public static readonly float SCALE_IMAGE_FOCUS_IN = 1.2f;
        /// <summary>
        /// Press returns the item to its original scale, and release overshoots to the focus-in
        /// scale.
        /// </summary>
        public static readonly float SCALE_PRESS = SCALE_ORIGINAL;
        public static readonly float SCALE_RELEASE = 1.08f;
        public static readonly float SCALE_IMAGE_PRESS = 1.1f;
        public static readonly float SCALE_IMAGE_RELEASE = 1.2f;
        public static readonly float SCALE_SHRINK = 0.5f;

        // Opacity Effect Dim Constant
        public static readonly float OPACITY_ORIGINAL = 1.0f;
        public static readonly float OPACITY_HIDE = 0.0f;
        public static readonly float OPACITY_DIM = 0.4f;

        // Shadow Effect Dim Constant
        public static readonly float SHADOW_MARGIN = 4.0f;

        // Position and Size Effect Dim Constant
        public static readonly float ORIGIN_POSITIONX = 0.0f;
        public static readonly float ORIGIN_POSITIONY = 0.0f;
        public static readonly float SPINCONTROL_POSITIONY_OFFSET = 45.0f;

        // Curve Effect Dim Constant (Bezier Curve according to effect key)
        /*********************************************************
         * The four control points of a cubic Bezier curve,
         * and the first and fourth points are always (0, 0) and (1, 1)
         * For this reason, only two control points actually need to be passed.
         * *******************************************************/
        // Elastic Out V1 Curve
        public static readonly Vector2 CURVE_ELASTIC_V1 = new Vector2(0.21f, 2.0f);
        // Elastic Out V2 Curve
        public static readonly Vector2 CURVE_ELASTIC_V2 = new Vector2(0.54f, 1.0f);

        // Linear Curve
        public static readonly Vector2 CURVE_OUT_V1 = new Vector2(0.190f, 1.0f);
        public static readonly Vector2 CURVE_OUT_V2 = new Vector2(0.220f, 1.0f);

        // Basic Curve
        public static readonly Vector2 CURVE_BASIC_V1 = new Vector2(0.3f, 0.0f);
        public static readonly Vector2 CURVE_BASIC_V2 = new Vector2(0.15f, 1.0f);

        // Appear Curve
        public static readonly Vector2 CURVE_APPEARS_V1 = new Vector2(0.370f, 1.320f);
        public static readonly Vector2 CURVE_APPEARS_V2 = new Vector2(0.060f, 1.01f);

        // Breath Curve
        public static readonly Vector2 CURVE_BREATH_IN_V1 = new Vector2(0.5f, 0.0f);
        public static readonly Vector2 CURVE_BREATH_IN_V2 = new Vector2(0.7f, 1.0f);
        public static readonly Vector2 CURVE_BREATH_OUT_V1 = new Vector2(0.3f, 0.0f);
        public static readonly Vector2 CURVE_BREATH_OUT_V2 = new Vector2(0.4f, 1.0f);

        // Sine InOut Curve
        public static readonly Vector2 CURVE_SININOUT_V1 = new Vector2(0.3f, 0.0f);
        public static readonly Vector2 CURVE_SININOUT_V2 = new Vector2(0.3f, 1.0f);
        // Airy In Curve
        public static readonly Vector2 CURVE_AIRY_V1 = new Vector2(0.3f, 0.0f);
        public static readonly Vector2 CURVE_AIRY_V2 = new Vector2(0.7f, 1.0f);
        // EaseInOut Curve
        public static readonly Vector2 CURVE_EASEINOUT_V1 = new Vector2(0.5f, 0.1f);
        public static readonly Vector2 CURVE_EASEINOUT_V2 = new Vector2(0.3f, 1.0f);
    }
}
