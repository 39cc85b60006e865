/*
 * Converts animation descriptions into values the engine can run. A curve name goes through
 * GetAnimationCurve and a TV motion type through TVMotionCuveTable, and each gives an
 * AnimationCurve. That curve then picks either a cubic Bezier AlphaFunction from NUIAlphaFunction
 * or a PhysicsAnimation builtin from PhysicsAlphaFunction. All three tables are public static
 * fields built once when the class is initialized. Every caller shares the same entries, including
 * the same AlphaFunction objects. The two curve tables use nullable keys, so a nullable curve such
 * as AnimationAttributes.CurveType can be passed as a key without a cast.
 */
using System.Collections.Generic;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class AnimationStyle
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Any other text, including null, falls to Linear:
        /// "Elastic" gives Elastic, while "elastic" or "" gives Linear.
        /// </summary>
        public static AnimationCurve GetAnimationCurve(string style)
        {
            switch (style)
            {
                case "Elastic":
                    return AnimationCurve.Elastic;
                case "Out":
                    return AnimationCurve.Out;
                case "Basic":
                    return AnimationCurve.Basic;
                case "BreathIn":
                    return AnimationCurve.BreathIn;
                case "BreathOut":
                    return AnimationCurve.BreathOut;
                case "Airy":
                    return AnimationCurve.Airy;
                case "SinInOut":
                    return AnimationCurve.SinInOut;
                default:
                    return AnimationCurve.Linear;
            }
        }

        /// <summary>
        /// Focus-in and select-out use Elastic, focus-out and select-in use Out, and every other
        /// listed motion uses Basic. Reading it with the indexer throws KeyNotFoundException for a
        /// motion type not listed here.
        /// </summary>
        public static Dictionary<TVMotionType, AnimationCurve> TVMotionCuveTable = new Dictionary<TVMotionType, AnimationCurve>
        {
            {TVMotionType.FocusIn, AnimationCurve.Elastic},
            {TVMotionType.FocusOut, AnimationCurve.Out},
            {TVMotionType.SelectIn, AnimationCurve.Out},
            {TVMotionType.SelectOut, AnimationCurve.Elastic},
            {TVMotionType.DimIn, AnimationCurve.Basic},
            {TVMotionType.DimOut, AnimationCurve.Basic},
            {TVMotionType.PressFeedback, AnimationCurve.Basic},
            {TVMotionType.Appear, AnimationCurve.Basic},
            {TVMotionType.Disappear, AnimationCurve.Basic},
            {TVMotionType.Show, AnimationCurve.Basic},
            {TVMotionType.Hide, AnimationCurve.Basic},
            {TVMotionType.Scroll, AnimationCurve.Basic},

        };

        /// <summary>
        /// Each entry except Linear is built from two control points in Constants. Some curves
        /// reuse another curve's points: AppearP and AppearS both use the APPEARS pair, and BounceS
        /// and BounceL both use the BASIC pair. MaterialFriction and MaterialDeceleration have
        /// entries only in the physics table below. A null key cannot be looked up in a Dictionary.
        /// </summary>
        public static Dictionary<AnimationCurve?, AlphaFunction> NUIAlphaFunction = new Dictionary<AnimationCurve?, AlphaFunction>
        {
            {AnimationCurve.Basic, new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2) },
            {AnimationCurve.Elastic, new AlphaFunction(Constants.CURVE_ELASTIC_V1, Constants.CURVE_ELASTIC_V2) },
            {AnimationCurve.Out, new AlphaFunction(Constants.CURVE_OUT_V1, Constants.CURVE_OUT_V2) },
            {AnimationCurve.Linear, new AlphaFunction(AlphaFunction.BuiltinFunctions.Linear) },
            {AnimationCurve.BreathIn, new AlphaFunction(Constants.CURVE_BREATH_IN_V1, Constants.CURVE_BREATH_IN_V2) },
            {AnimationCurve.BreathOut, new AlphaFunction(Constants.CURVE_BREATH_OUT_V1, Constants.CURVE_BREATH_OUT_V2) },
            {AnimationCurve.Airy, new AlphaFunction(Constants.CURVE_AIRY_V1, Constants.CURVE_AIRY_V2) },
            {AnimationCurve.SinInOut, new AlphaFunction(Constants.CURVE_SININOUT_V1, Constants.CURVE_SININOUT_V2) },
            {AnimationCurve.AppearP, new AlphaFunction(Constants.CURVE_APPEARS_V1, Constants.CURVE_APPEARS_V2) },
            {AnimationCurve.AppearS, new AlphaFunction(Constants.CURVE_APPEARS_V1, Constants.CURVE_APPEARS_V2) },
            {AnimationCurve.BounceS, new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2) },
            {AnimationCurve.BounceL, new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2) },
            {AnimationCurve.EaseInOUt, new AlphaFunction(Constants.CURVE_EASEINOUT_V1, Constants.CURVE_EASEINOUT_V2) }
        };

        /// <summary>
        /// Some curves map to another curve's builtin. Linear and MaterialFriction both map to
        /// OutTV, and MaterialDeceleration maps to BasicTV. Airy and EaseInOUt appear only in the
        /// alpha table above, so lookups must match the table in use.
        /// </summary>
        public static Dictionary<AnimationCurve?, PhysicsAnimation.BuiltinFunctions> PhysicsAlphaFunction = new Dictionary<AnimationCurve?, PhysicsAnimation.BuiltinFunctions>
        {
            { AnimationCurve.Basic, PhysicsAnimation.BuiltinFunctions.BasicTV },
            { AnimationCurve.Elastic, PhysicsAnimation.BuiltinFunctions.ElasticTV },
            { AnimationCurve.Out, PhysicsAnimation.BuiltinFunctions.OutTV },
            { AnimationCurve.Linear, PhysicsAnimation.BuiltinFunctions.OutTV },
            { AnimationCurve.BreathIn, PhysicsAnimation.BuiltinFunctions.BreathInTV },
            { AnimationCurve.BreathOut, PhysicsAnimation.BuiltinFunctions.BreathOutTV },
            { AnimationCurve.SinInOut, PhysicsAnimation.BuiltinFunctions.SinInOutTV },
            { AnimationCurve.AppearP, PhysicsAnimation.BuiltinFunctions.AppearsTV },
            { AnimationCurve.AppearS, PhysicsAnimation.BuiltinFunctions.AppearSTV },
            { AnimationCurve.BounceS, PhysicsAnimation.BuiltinFunctions.BounceSTV },
            { AnimationCurve.BounceL, PhysicsAnimation.BuiltinFunctions.BounceLTV },
            { AnimationCurve.MaterialFriction, PhysicsAnimation.BuiltinFunctions.OutTV },
            { AnimationCurve.MaterialDeceleration, PhysicsAnimation.BuiltinFunctions.BasicTV }
        };
    }
}
