// Part of the NUI stand-in: the native side of NUI's handles. Each handle is a number given by
// New; the properties set through it (by property index) are kept and read back, and the managed
// object that owns it can be found again (Registry).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Tizen.NUI
{
    internal static class NativeHandles
    {
        private static long next;
        private static readonly Dictionary<IntPtr, Dictionary<int, object>> properties = new Dictionary<IntPtr, Dictionary<int, object>>();
        private static readonly Dictionary<IntPtr, WeakReference<BaseHandle>> owners = new Dictionary<IntPtr, WeakReference<BaseHandle>>();
        private static readonly object sync = new object();

        internal static IntPtr New() => (IntPtr)Interlocked.Increment(ref next);

        internal static void Register(IntPtr handle, BaseHandle owner)
        {
            lock (sync)
            {
                owners[handle] = new WeakReference<BaseHandle>(owner);
            }
        }

        internal static BaseHandle Owner(IntPtr handle)
        {
            lock (sync)
            {
                return owners.TryGetValue(handle, out WeakReference<BaseHandle> owner) && owner.TryGetTarget(out BaseHandle target) ? target : null;
            }
        }

        internal static void Set(IntPtr handle, int index, object value)
        {
            lock (sync)
            {
                if (!properties.TryGetValue(handle, out Dictionary<int, object> values))
                {
                    properties[handle] = values = new Dictionary<int, object>();
                }
                values[index] = value;
            }
        }

        internal static object Get(IntPtr handle, int index)
        {
            lock (sync)
            {
                return properties.TryGetValue(handle, out Dictionary<int, object> values) && values.TryGetValue(index, out object value) ? value : null;
            }
        }

        internal static void Delete(IntPtr handle)
        {
            lock (sync)
            {
                properties.Remove(handle);
                owners.Remove(handle);
            }
        }
    }
}
