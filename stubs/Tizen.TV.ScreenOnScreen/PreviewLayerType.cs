// Stand-in for the multi-view preview layers (Tizen.TV.ScreenOnScreen.MVPreviewData.PreviewLayerType).
namespace Tizen.TV.ScreenOnScreen.MVPreviewData
{
    public enum PreviewLayerType
    {
        MultiScreen,
        TVPLUS,
        PreviewLayerSRC,
    }
}
