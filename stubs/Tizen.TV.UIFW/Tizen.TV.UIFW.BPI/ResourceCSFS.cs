// Stand-in for the TV UI library's resource table (Tizen.TV.UIFW.BPI.ResourceCSFS): its callers
// alias it and use no member found so far.
namespace Tizen.TV.UIFW.BPI
{
    public static class ResourceCSFS
    {
    }
}
