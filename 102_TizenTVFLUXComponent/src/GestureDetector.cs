using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The components' pointer rules: a gesture counts unless it came from a mouse button other
    /// than the primary one, and a wheel turn is read as the arrow key it stands for (down/right
    /// for a positive direction, up/left for a negative one; mirrored left and right when asked).
    /// </summary>
    public class GestureDetector
    {
        private static GestureDetector instance;

        private GestureDetector()
        {
        }

        public static GestureDetector Instance => instance ?? (instance = new GestureDetector());

        /// <summary>
        /// Drops the shared detector; Instance makes a new one.
        /// </summary>
        public void Dispose()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public bool IsPrimaryMouseButton(Gesture gesture) => gesture == null || IsPrimary(gesture.SourceType, gesture.SourceData);

        public bool IsPrimaryMouseButton(TapGesture gesture) => gesture == null || IsPrimary(gesture.SourceType, gesture.SourceData);

        /// <summary>
        /// "Right" or "Left" (swapped when reverse is set), or null for no turn.
        /// </summary>
        public string ConvertWheelEventToHorizontal(View.WheelEventArgs e, bool reverse = false)
        {
            int direction = e?.Wheel?.Direction ?? 0;
            if (direction == 0)
            {
                return null;
            }
            return (direction > 0) != reverse ? "Right" : "Left";
        }

        /// <summary>
        /// "Down" or "Up", or null for no turn.
        /// </summary>
        public string ConvertWheelEventToVertical(View.WheelEventArgs e)
        {
            int direction = e?.Wheel?.Direction ?? 0;
            if (direction == 0)
            {
                return null;
            }
            return direction > 0 ? "Down" : "Up";
        }

        private static bool IsPrimary(GestureSourceType type, GestureSourceDataType data)
            => type != GestureSourceType.Mouse || data == GestureSourceDataType.MousePrimary;
    }
}
