/*
 * Holds small shared types for the list layout. These are a set of named curve kinds, a scale
 * record that keeps current, source and destination values with a ratio, and the
 * visibility-checker contract that ListHVisibilityChecker implements.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component.Extension.Internal;

namespace Tizen.TV.FLUX.Component.Extension
{
    internal enum CurveType
    {
        Normal,
        UXScroll,
        FocusIn,
        FocusOut,
        Sin2,
        Sin,
        SinSin,
        Jump,
        Line,
        Basic
    }
    internal struct SScale
    {
        public float curr;
        public float sour;
        public float dest;
        public SRatio ratio;
    }
    /// <summary>
    /// Implementations return an index into items, or -1 when no item is visible.
    /// </summary>
    internal interface IVisibilityChecker
    {
        int FindVisibleItemIndex(List<NListItem> items, View clipRoot, float widthScaleValue, bool completeVisible = false, bool backwardIteration = false);
        int FindLoopVisibleItemIndex(List<NListItem> items, View clipRoot, float widthScaleValue, int firstIndex, int lastIndex, bool completeVisible = false, bool backwardIteration = false);
    }

}
