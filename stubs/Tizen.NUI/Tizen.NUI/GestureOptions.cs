// Stand-in for NUI's gesture options (Tizen.NUI.GestureOptions): keeps the timings the app sets for the
// gesture detectors.
namespace Tizen.NUI
{
    public class GestureOptions
    {
        private static GestureOptions instance;

        public static GestureOptions Instance => instance ?? (instance = new GestureOptions());

        internal int DoubleTapTimeout { get; private set; } = 300;

        internal int LongPressMinimumHoldingTime { get; private set; } = 500;

        public void SetDoubleTapTimeout(int time)
        {
            DoubleTapTimeout = time;
        }

        public void SetLongPressMinimumHoldingTime(int time)
        {
            LongPressMinimumHoldingTime = time;
        }
    }
}
