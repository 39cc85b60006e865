using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeImageEnhancement
    {
        /*--------------- callback--------------*/
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ImageEnhancementResult(System.IntPtr rgb_outputs, int nb_outputs, System.IntPtr usetData);
    }
}
