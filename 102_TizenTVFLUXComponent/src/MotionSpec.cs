/*
 * Maps each motion type to a start time, an end time and an easing curve held in a static lookup
 * table. Fixed scale factors for the normal, focused, tile-focused and selected states sit
 * alongside the table.
 */
using System.Collections.Generic;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The timing of a motion (start and end time in milliseconds, curve) and the scale values of
    /// the focus motions.
    /// </summary>
    internal class MotionSpec
    {
        /// <summary>
        /// Scale factors are relative to the normal size: focus grows a view by 5% (tiles by 10%),
        /// and selection shrinks it by 5%.
        /// </summary>
        internal const float NomalScaleValue = 1.0f;
        internal const float FocusInScaleValue = 1.05f;
        internal const float ImageTileFocusInScaleValue = 1.1f;
        internal const float SelectInScaleValue = 0.95f;

        internal MotionSpec(int startTime, int endTime, AlphaFunction.BuiltinFunctions curve)
        {
            StartTime = startTime;
            EndTime = endTime;
            // The curve is turned into an AlphaFunction once, and that object is shared by every
            // user of the spec.
            Curve = new AlphaFunction(curve);
        }

        internal int StartTime { get; }

        internal int EndTime { get; }

        internal AlphaFunction Curve { get; }

        /// <summary>
        /// Built once for the process, and motion types not listed here have no entry. Times are in
        /// milliseconds from the motion's start, so FadeIn_03 waits 167 ms and then changes over
        /// 333 ms until 500 ms, while FadeOut_03 is done in 100 ms. Appearing and entering motions
        /// ease out, leaving ones ease in, and fades are linear.
        /// </summary>
        internal static readonly Dictionary<MotionTypes, MotionSpec> specTable = new Dictionary<MotionTypes, MotionSpec>
        {
            { MotionTypes.Basic_01, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.BasicIn_02, new MotionSpec(0, 500, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.BasicOut_01, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.EaseIn) },
            { MotionTypes.Appear_01, new MotionSpec(0, 500, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Appear_03, new MotionSpec(0, 667, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Disappear_01, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.EaseIn) },
            { MotionTypes.FadeIn_01, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.Linear) },
            { MotionTypes.FadeIn_02, new MotionSpec(0, 500, AlphaFunction.BuiltinFunctions.Linear) },
            { MotionTypes.FadeIn_03, new MotionSpec(167, 500, AlphaFunction.BuiltinFunctions.Linear) },
            { MotionTypes.FadeOut_01, new MotionSpec(0, 167, AlphaFunction.BuiltinFunctions.Linear) },
            { MotionTypes.FadeOut_02, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.Linear) },
            { MotionTypes.FadeOut_03, new MotionSpec(0, 100, AlphaFunction.BuiltinFunctions.Linear) },
            { MotionTypes.FocusIn_01, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.FocusOut_01, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Scroll_01, new MotionSpec(0, 333, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Scroll_04, new MotionSpec(0, 500, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Scroll_05, new MotionSpec(0, 667, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Scroll_06, new MotionSpec(0, 250, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Select_In, new MotionSpec(0, 167, AlphaFunction.BuiltinFunctions.EaseOut) },
            { MotionTypes.Select_Out, new MotionSpec(0, 167, AlphaFunction.BuiltinFunctions.EaseOut) },
        };
    }
}
