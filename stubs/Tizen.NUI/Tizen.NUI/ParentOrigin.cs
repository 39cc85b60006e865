// Stand-in for NUI's anchor constants (Tizen.NUI.ParentOrigin): fractions of the parent's size.
namespace Tizen.NUI
{
    public static class ParentOrigin
    {
        public static float Top => 0.0f;
        public static float Bottom => 1.0f;
        public static float Left => 0.0f;
        public static float Right => 1.0f;
        public static float Middle => 0.5f;
        public static Position TopLeft => new Position(0.0f, 0.0f, 0.5f);
        public static Position TopCenter => new Position(0.5f, 0.0f, 0.5f);
        public static Position TopRight => new Position(1.0f, 0.0f, 0.5f);
        public static Position CenterLeft => new Position(0.0f, 0.5f, 0.5f);
        public static Position Center => new Position(0.5f, 0.5f, 0.5f);
        public static Position CenterRight => new Position(1.0f, 0.5f, 0.5f);
        public static Position BottomLeft => new Position(0.0f, 1.0f, 0.5f);
        public static Position BottomCenter => new Position(0.5f, 1.0f, 0.5f);
        public static Position BottomRight => new Position(1.0f, 1.0f, 0.5f);
    }
}
