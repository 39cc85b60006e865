// Stand-in for NUI's text label signal (Tizen.NUI.TextLabelSignal), such as text-fit-changed: the
// callbacks connected to a label's native handle; Emit calls each with the handle.
using System;
using System.Collections.Generic;

namespace Tizen.NUI
{
    public class TextLabelSignal : IDisposable
    {
        private static readonly Dictionary<IntPtr, List<Delegate>> connections = new Dictionary<IntPtr, List<Delegate>>();
        private readonly IntPtr handle;

        public TextLabelSignal(IntPtr cPtr, bool cMemoryOwn)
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
