// Part of the NUI stand-in: the native side of a signal kept per handle (the base of TextLabelSignal
// and ViewResourceReadySignal): the callbacks connected to a native handle, one table per kind of
// signal (TSignal); Emit calls each with the handle.
using System;
using System.Collections.Generic;

namespace Tizen.NUI
{
    public abstract class HandleSignal<TSignal> : IDisposable where TSignal : HandleSignal<TSignal>
    {
        private static readonly Dictionary<IntPtr, List<Delegate>> connections = new Dictionary<IntPtr, List<Delegate>>();
        private readonly IntPtr handle;

        protected HandleSignal(IntPtr cPtr)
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
