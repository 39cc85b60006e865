using System;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Small number helpers of the components.
    /// </summary>
    internal static class MathUtil
    {
        /// <summary>
        /// The value held between min and max (note the order: the upper bound comes first).
        /// </summary>
        internal static T Clamp<T>(T value, T max, T min) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                return min;
            }
            if (value.CompareTo(max) > 0)
            {
                return max;
            }
            return value;
        }
    }
}
