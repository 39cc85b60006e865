// Stand-in for NUI's visual fitting modes (Tizen.NUI.VisualFittingModeType): how a visual is
// placed in its view.
namespace Tizen.NUI
{
    public enum VisualFittingModeType
    {
        FitKeepAspectRatio,
        Fill,
        OverFitKeepAspectRatio,
        Center,
        FitWidth,
        FitHeight,
    }
}
