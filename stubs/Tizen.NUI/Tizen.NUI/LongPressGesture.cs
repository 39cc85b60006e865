// Stand-in for NUI's long-press gesture (Tizen.NUI.LongPressGesture): its state, touches and where.
namespace Tizen.NUI
{
    public class LongPressGesture : Gesture
    {
        public LongPressGesture()
        {
        }

        public LongPressGesture(StateType state)
        {
            State = state;
        }

        public uint NumberOfTouches { get; set; } = 1;

        public Vector2 ScreenPoint { get; set; } = new Vector2(0, 0);

        public Vector2 LocalPoint { get; set; } = new Vector2(0, 0);
    }
}
