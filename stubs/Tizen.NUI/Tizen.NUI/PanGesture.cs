// Stand-in for NUI's pan gesture (Tizen.NUI.PanGesture): how far and how fast a drag has moved.
namespace Tizen.NUI
{
    public class PanGesture : Gesture
    {
        public Vector2 Velocity { get; set; } = new Vector2(0, 0);

        public Vector2 Displacement { get; set; } = new Vector2(0, 0);

        public Vector2 Position { get; set; } = new Vector2(0, 0);

        public Vector2 ScreenVelocity { get; set; } = new Vector2(0, 0);

        public Vector2 ScreenDisplacement { get; set; } = new Vector2(0, 0);

        public Vector2 ScreenPosition { get; set; } = new Vector2(0, 0);

        public uint NumberOfTouches { get; set; } = 1;
    }
}
