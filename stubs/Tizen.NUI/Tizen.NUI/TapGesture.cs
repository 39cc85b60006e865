// Stand-in for NUI's tap gesture (Tizen.NUI.TapGesture): the number of taps and touches and where.
namespace Tizen.NUI
{
    public class TapGesture : BaseHandle
    {
        public TapGesture()
        {
        }

        public TapGesture(uint numberOfTaps, Vector2 localPoint)
        {
            NumberOfTaps = numberOfTaps;
            LocalPoint = localPoint;
        }

        public uint NumberOfTaps { get; set; } = 1;

        public uint NumberOfTouches { get; set; } = 1;

        public GestureSourceType SourceType { get; set; } = GestureSourceType.Touch;

        public GestureSourceDataType SourceData { get; set; } = GestureSourceDataType.Invalid;

        public Vector2 ScreenPoint { get; set; } = new Vector2(0, 0);

        public Vector2 LocalPoint { get; set; } = new Vector2(0, 0);
    }
}
