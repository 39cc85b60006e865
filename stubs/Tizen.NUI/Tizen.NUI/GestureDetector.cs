// Stand-in for NUI's gesture detector base (Tizen.NUI.GestureDetector): keeps the views it is
// attached to.
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class GestureDetector : BaseHandle
    {
        private readonly List<View> _attached = new List<View>();

        public void Attach(View view)
        {
            if (view != null && !_attached.Contains(view))
            {
                _attached.Add(view);
            }
        }

        public void Detach(View view) => _attached.Remove(view);

        public void DetachAll() => _attached.Clear();

        /// <summary>
        /// Lets the detector go (NUI's handle Reset).
        /// </summary>
        public void Reset() => Dispose();

        public uint GetAttachedViewCount() => (uint)_attached.Count;

        public View GetAttachedView(uint index) => index < _attached.Count ? _attached[(int)index] : null;
    }
}
