// Stand-in for NUI's vector paint base (Paint): what a stroke or fill is painted with.
namespace Tizen.NUI
{
    internal class Paint
    {
    }
}
