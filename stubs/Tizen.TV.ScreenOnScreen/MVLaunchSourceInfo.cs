// Stand-in for the multi-view launch data of a source (Tizen.TV.ScreenOnScreen.MVLaunchData.MVLaunchSourceInfo) (made from the launch data's JSON).
namespace Tizen.TV.ScreenOnScreen.MVLaunchData
{
    public class MVLaunchSourceInfo
    {
    }
}
