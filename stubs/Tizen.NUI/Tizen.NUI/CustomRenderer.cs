// Stand-in for NUI's custom renderer (Tizen.NUI.CustomRenderer): the callers only name the class.
namespace Tizen.NUI
{
    public class CustomRenderer : BaseHandle
    {
    }
}
