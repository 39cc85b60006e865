using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The animation curves of the FLUX motion guide: linear, the basic ease, the elastic
    /// overshoot and the list scroll curve.
    /// </summary>
    internal static class CurveValues
    {
        internal static AlphaFunction Linear => new AlphaFunction(AlphaFunction.BuiltinFunctions.Linear);

        internal static AlphaFunction BasicCurve => new AlphaFunction(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2);

        internal static AlphaFunction ElasticCurve => new AlphaFunction(AlphaFunction.BuiltinFunctions.EaseOutBack);

        internal static AlphaFunction ScrollCurve01 => new AlphaFunction(new Vector2(0.25f, 0.1f), new Vector2(0.25f, 1.0f));
    }
}
