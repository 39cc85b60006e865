// Stand-in for the multi-view library's launch callers (Tizen.TV.ScreenOnScreen.MVLaunchBy).
namespace Tizen.TV.ScreenOnScreen
{
    public enum MVLaunchBy
    {
        SourcesMediaSection,
        ForceMultiViewInterface,
    }
}
