// Stand-in for NUI's geometry (Tizen.NUI.Geometry): the vertices a renderer draws; callers only pass
// it on.
namespace Tizen.NUI
{
    public class Geometry : BaseHandle
    {
    }
}
