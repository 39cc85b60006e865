// Stand-in for NUI's animation curve (Tizen.NUI.AlphaFunction): keeps which curve it is.
namespace Tizen.NUI
{
    /// <summary>
    /// Only records its arguments here, while NUI's AlphaFunction hands them to a native animation
    /// curve.
    /// </summary>
    public class AlphaFunction : BaseHandle
    {
        public enum BuiltinFunctions
        {
            Default,
            Linear,
            Reverse,
            EaseInSquare,
            EaseOutSquare,
            EaseIn,
            EaseOut,
            EaseInOut,
            EaseInSine,
            EaseOutSine,
            EaseInOutSine,
            Bounce,
            Sin,
            EaseOutBack,
        }

        public AlphaFunction()
        {
        }

        public AlphaFunction(BuiltinFunctions function)
        {
            BuiltinFunction = function;
        }

        public AlphaFunction(Vector2 controlPoint0, Vector2 controlPoint1)
        {
            ControlPoint0 = controlPoint0;
            ControlPoint1 = controlPoint1;
        }

        public BuiltinFunctions BuiltinFunction { get; } = BuiltinFunctions.Default;

        public Vector2 ControlPoint0 { get; }

        public Vector2 ControlPoint1 { get; }
    }
}
