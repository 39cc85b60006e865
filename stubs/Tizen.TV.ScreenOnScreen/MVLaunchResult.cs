// Stand-in for the multi-view library's launch results (Tizen.TV.ScreenOnScreen.MVLaunchResult).
namespace Tizen.TV.ScreenOnScreen
{
    public enum MVLaunchResult
    {
        Succeed,
        NotSupportMultiView,
        NotSupport4HDMIMultiView,
    }
}
