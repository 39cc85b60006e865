// Stand-in for NUI's resource-ready signal of a view (Tizen.NUI.ViewResourceReadySignal): the
// callbacks connected to a view's native handle; Emit (when the view's image is set, see
// Interop.ImageView.SetImage) calls each with the handle.
using System;
using System.Collections.Generic;

namespace Tizen.NUI
{
    public class ViewResourceReadySignal : IDisposable
    {
        private static readonly Dictionary<IntPtr, List<Delegate>> connections = new Dictionary<IntPtr, List<Delegate>>();
        private readonly IntPtr handle;

        public ViewResourceReadySignal(IntPtr cPtr, bool cMemoryOwn)
        {
            handle = cPtr;
        }

        public bool Empty()
        {
            lock (connections)
            {
                return !connections.TryGetValue(handle, out List<Delegate> list) || list.Count == 0;
            }
        }

        public void Connect(Delegate func)
        {
            lock (connections)
            {
                if (!connections.TryGetValue(handle, out List<Delegate> list))
                {
                    connections[handle] = list = new List<Delegate>();
                }
                list.Add(func);
            }
        }

        public void Disconnect(Delegate func)
        {
            lock (connections)
            {
                if (connections.TryGetValue(handle, out List<Delegate> list))
                {
                    list.Remove(func);
                }
            }
        }

        internal static void Emit(IntPtr handle)
        {
            Delegate[] callbacks;
            lock (connections)
            {
                callbacks = connections.TryGetValue(handle, out List<Delegate> list) ? list.ToArray() : Array.Empty<Delegate>();
            }
            foreach (Delegate callback in callbacks)
            {
                callback.DynamicInvoke(handle);
            }
        }

        public void Dispose()
        {
        }
    }
}
