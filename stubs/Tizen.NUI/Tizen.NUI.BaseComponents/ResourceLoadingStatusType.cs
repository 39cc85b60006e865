// Stand-in for NUI's resource loading states (Tizen.NUI.BaseComponents.ResourceLoadingStatusType).
namespace Tizen.NUI.BaseComponents
{
    public enum ResourceLoadingStatusType
    {
        Invalid = -1,
        Preparing = 0,
        Ready,
        Failed,
    }
}
