using System;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// The list's motion curves. CurrentProgress stamps the ratio with the present time and gives
    /// how far its motion has run, 0 to 1 (1 once it is over, or when it has no length);
    /// CalculateCurrentFloatFixed gives the value between a source and a destination at a progress,
    /// eased by the curve.
    /// </summary>
    internal static class CurveFunction
    {
        internal static float CurrentProgress(ref SRatio ratio)
        {
            ratio.current = FluxExLogger.GetTimeMS();
            long length = ratio.end - ratio.begin;
            if (length <= 0)
            {
                return 1.0f;
            }
            return (float)ratio.SpentTime() / length;
        }

        internal static float CalculateCurrentFloatFixed(float source, float destination, float progress, CurveType type)
        {
            return source + (destination - source) * Ease(Math.Clamp(progress, 0.0f, 1.0f), type);
        }

        private static float Ease(float t, CurveType type)
        {
            switch (type)
            {
                case CurveType.Line:
                    return t;
                case CurveType.FocusIn:
                case CurveType.UXScroll:
                    // decelerating: fast start, soft landing
                    return 1 - (1 - t) * (1 - t) * (1 - t);
                case CurveType.FocusOut:
                    return 1 - (1 - t) * (1 - t);
                case CurveType.Sin:
                    return (float)Math.Sin(t * Math.PI / 2);
                case CurveType.Sin2:
                    return (float)Math.Pow(Math.Sin(t * Math.PI / 2), 2);
                case CurveType.SinSin:
                    return (float)Math.Sin(Math.Sin(t * Math.PI / 2) * Math.PI / 2);
                case CurveType.Jump:
                    return t < 1 ? 0 : 1;
                case CurveType.Basic:
                case CurveType.Normal:
                default:
                    // ease in and out
                    return (float)(0.5 - 0.5 * Math.Cos(t * Math.PI));
            }
        }
    }
}
