using System.ComponentModel;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    /// <summary>
    /// Field order and types must match the native RGB struct exactly, because instances are copied
    /// byte for byte with StructureToPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Description("@So : /usr/lib/libaifw_core_common.so@Function : get_size_of_aifw_rgb_s")]
    internal struct NativeRgbData
    {
        /// <summary>
        /// Address of pixel data in unmanaged memory; managed arrays are not placed here directly.
        /// </summary>
        internal System.IntPtr buffer;     //!< buffer
        internal int width;                         //!< n pixel width
        internal int height;                      //!< n pixel height
        internal int channel;                    //!< n channel rgb = 3
    }

    /// <summary>
    /// Sequential layout of four ints must match the native box struct used for face detection
    /// output.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Description("@So : /usr/lib/libaifw_core_common.so@Function : get_size_of_aifw_box_s")]
    internal struct NativeBoxData
    {
        internal int x; //!< Box x point
        internal int y; //!< Box y point
        internal int width;//!< Box width
        internal int height;//!< Box height
    }
}
