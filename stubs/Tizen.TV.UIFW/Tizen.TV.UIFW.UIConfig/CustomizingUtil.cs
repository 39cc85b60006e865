// Stand-in for the TV UI config library's customizing settings
// (Tizen.TV.UIFW.UIConfig.CustomizingUtil): its callers import its members (using static) and call
// none found so far.
namespace Tizen.TV.UIFW.UIConfig
{
    public static class CustomizingUtil
    {
    }
}
