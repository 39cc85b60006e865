// Stand-in for NUI's image fitting modes (Tizen.NUI.FittingModeType): how a loaded image is fitted
// to the size asked for.
namespace Tizen.NUI
{
    public enum FittingModeType
    {
        ShrinkToFit,
        ScaleToFill,
        FitWidth,
        FitHeight,
        NoFilter,
        Center,
        Fill,
    }
}
