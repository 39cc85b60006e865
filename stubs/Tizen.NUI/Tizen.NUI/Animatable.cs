// Stand-in for NUI's animatable handle (Tizen.NUI.Animatable): the base of every object that has
// properties (layers and views).
namespace Tizen.NUI
{
    public class Animatable : BaseHandle
    {
        public Animatable()
        {
        }

        public Animatable(global::System.IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
        {
        }
    }
}
