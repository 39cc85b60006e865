// Stand-in for Tizen.TV.UI.SharedAPI.WindowAttribute (TV shared UI API): a window's position,
// size and rotation on a screen of the given resolution.
namespace Tizen.TV.UI.SharedAPI
{
    public class WindowAttribute
    {
        public (int, int) Position { get; set; }

        public (int, int) Size { get; set; }

        public int Degree { get; set; }

        public (int, int) BaseScreenResolution { get; set; }
    }
}
