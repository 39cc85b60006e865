using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeSaliencyDetection
    {
        /*--------------- callback--------------*/
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SaliencyDetectionResult(IntPtr rgb_output, IntPtr usetData);
    }
}
