// Stand-in for NUI's text label signal (Tizen.NUI.TextLabelSignal), such as text-fit-changed: the
// callbacks connected to a label's native handle (HandleSignal); Emit calls each with the handle.
using System;

namespace Tizen.NUI
{
    public class TextLabelSignal : HandleSignal<TextLabelSignal>
    {
        public TextLabelSignal(IntPtr cPtr, bool cMemoryOwn) : base(cPtr)
        {
        }
    }
}
