// Stand-in for the TV UI config library's model settings (Tizen.TV.UIFW.UIConfig.ModelConfigUtil):
// its callers import its members (using static) and call none found so far.
namespace Tizen.TV.UIFW.UIConfig
{
    public static class ModelConfigUtil
    {
    }
}
