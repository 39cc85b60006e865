using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class KeyLockControl
    {
        // KeyLock_setControl
        [DllImport(Libraries.KeyLockControl, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int KeyLock_setControl(Tizen.TV.System.KeyLockControlMan.KeyLockType_k type, char onoff);

        // KeyLock_getControl
        [DllImport(Libraries.KeyLockControl, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int KeyLock_getControl(Tizen.TV.System.KeyLockControlMan.KeyLockType_k type, out string onoff);
    }
}
