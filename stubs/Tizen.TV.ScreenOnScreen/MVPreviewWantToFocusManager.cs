// Stand-in for the multi-view preview focus table (Tizen.TV.ScreenOnScreen.MVPreviewData.MVPreviewWantToFocusManager):
// with no multi view on this TV no preview layer asks for the focus.
namespace Tizen.TV.ScreenOnScreen.MVPreviewData
{
    public static class MVPreviewWantToFocusManager
    {
        public static bool GetValue(PreviewLayerType type) => false;
    }
}
