using System;
using System.Runtime.InteropServices;
using Tizen.TV.Security;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Callback function invoked when file system is changed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void StorageFstypeChangedCb(IntPtr devicePath, int fsType, IntPtr userData);

    /// <summary>
    /// Callback function invoked when mount path is changed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void StorageMountPathChangedCb(IntPtr devicePath, IntPtr mountPath, IntPtr userData);
}
