// Stand-in for NUI's handle registry (Tizen.NUI.Registry): the managed object over a native handle.
using System;

namespace Tizen.NUI
{
    internal static class Registry
    {
        internal static BaseHandle GetManagedBaseHandleFromNativePtr(IntPtr cPtr) => NativeHandles.Owner(cPtr);

        internal static BaseHandle GetManagedBaseHandleFromNativePtr(BaseHandle baseHandle) => baseHandle == null ? null : NativeHandles.Owner(BaseHandle.getCPtr(baseHandle).Handle) ?? baseHandle;
    }
}
