using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeStyleTransfer
    {
        /*--------------- callback--------------*/
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void StyleTransferResult(IntPtr rgb_outputs, int nb_outputs, IntPtr usetData);

    }
}
