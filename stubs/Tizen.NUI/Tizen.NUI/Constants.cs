// Stand-in for NUI's constants holder (Tizen.NUI.Constants): the callers only name the class.
namespace Tizen.NUI
{
    public static class Constants
    {
    }
}
