// Stand-in for NUI's accessibility entry (Tizen.NUI.Accessibility.Accessibility): the callers
// found so far only import its namespace.
namespace Tizen.NUI.Accessibility
{
    public static class Accessibility
    {
    }
}
