// Stand-in for NUI's visual transform policies (Tizen.NUI.VisualTransformPolicyType): whether a
// visual's offset and size are relative to its view or in pixels.
namespace Tizen.NUI
{
    public enum VisualTransformPolicyType
    {
        Relative = 0,
        Absolute = 1,
    }
}
