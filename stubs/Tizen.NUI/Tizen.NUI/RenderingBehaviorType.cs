// Stand-in for NUI's rendering behaviours (Tizen.NUI.RenderingBehaviorType): whether a window draws
// only when something changed or every frame.
namespace Tizen.NUI
{
    public enum RenderingBehaviorType
    {
        IfRequired,
        Continuously,
    }
}
