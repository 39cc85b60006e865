// Stand-in for the multi-view library's screen information (Tizen.TV.ScreenOnScreen.Common.MVInfo.MVInfo):
// the screen slots an app can be placed in.
namespace Tizen.TV.ScreenOnScreen.Common.MVInfo
{
    public class MVInfo
    {
        public enum MVScreenPosition
        {
            Full,
            Left,
            Right,
        }
    }
}
