using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeFaceDetection
    {
        /*--------------- callback--------------*/
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void FaceDetectionResult(System.IntPtr rgb_output, System.IntPtr usetData);
    }
}
