// Stand-in for the multi-view launcher (Tizen.TV.ScreenOnScreen.MVLauncher): this TV has no multi
// view, so a launch answers NotSupportMultiView and a forced or viewer launch starts nothing.
using Tizen.TV.ScreenOnScreen.Common.MVInfo;
using Tizen.TV.ScreenOnScreen.MVLaunchData;

namespace Tizen.TV.ScreenOnScreen
{
    public static class MVLauncher
    {
        public static MVLaunchResult LaunchMultiView(MVLaunchBy launchBy, string launchData) => MVLaunchResult.NotSupportMultiView;

        public static void ForceToLaunchMultiView(MVLaunchBy launchBy, string launchData)
        {
        }

        public static void LaunchTVViewerAppWithSourceInfo(MVInfo.MVScreenPosition position, MVLaunchSourceInfo sourceInfo)
        {
        }
    }
}
