// Stand-in for NUI's resource-ready signal of a view (Tizen.NUI.ViewResourceReadySignal): the
// callbacks connected to a view's native handle (HandleSignal); Emit (when the view's image is set,
// see Interop.ImageView.SetImage) calls each with the handle.
using System;

namespace Tizen.NUI
{
    public class ViewResourceReadySignal : HandleSignal<ViewResourceReadySignal>
    {
        public ViewResourceReadySignal(IntPtr cPtr, bool cMemoryOwn) : base(cPtr)
        {
        }
    }
}
