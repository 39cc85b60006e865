using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class InternalStorage
    {
        // internal_storage_clean_up_unnecessary_files
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "internal_storage_clean_up_unnecessary_files")]
        internal static extern int internal_storage_clean_up_unnecessary_files_0();

    }
}
