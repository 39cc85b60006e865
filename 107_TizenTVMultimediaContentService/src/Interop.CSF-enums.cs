using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia.ContentService
{
    /// <summary>
    /// parameter for ContentAgent callback
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Description("@So : /usr/lib/libcsf-content-agent.so@Function : get_size_of_csf_share_status_info_s")]
    public struct ShareStatusInfo
    {
        /// the total number of file which should share.
        public uint ulTotalFileCount;   //   unsigned  long

        /// the number of files which has been already shared
        public uint ulDoneFileCount;    //   unsigned  long

        /// the total amount of file size which should share.
        public ulong llTotalFileSize;  //   long  long

        /// the total amount of file size which has been already shared
        public ulong llSuccessFileSize; //   long  long

        /// current shared file size
        public ulong llCurFileSize;    //  long  long

        /// current shared file size but not entirely shared
        public ulong llProgressedFileSize;  //  long  long

        /// current shared file name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4096)]
        public string strCurrentFileName;   //   CsfStringT * char *
    }

    /// <summary>
    /// parameter for ContentAgent callback
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [Description("@So : /usr/lib/libcsf-content-agent.so@Function : get_size_of_csf_transfer_progress_data_s")]
    public struct TransferProgressData
    {

        /// <summary>Total share size of overall transferred file. It can't over than 2gbyte</summary>
        public double dltotal;   //   double

        /// <summary>Transffered file size within 2 gbyte</summary>
        public double dlnow;     //   double

        /// <summary> Reserved field</summary>
        public double ultotal;   //   double

        /// <summary>Reserved field</summary>
        public double ulnow;     //   double
    }

    /// <summary>
    /// parameter for ContentAgent callback
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ThumbResult
    {
        /// <summary>
        /// Fields stay in this declared order because sequential layout maps them one to one onto
        /// the native record, so reordering or inserting a field shifts every later offset. The
        /// path is held inline as a fixed block of 4352 characters rather than as a pointer, and
        /// longer text is cut to fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4352)]
        public string origin_path;
        /// <summary>
        /// Each ByValArray field is an inline block of exactly five slots. When this struct is sent
        /// to native code, the array must hold exactly five elements or marshaling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public IntPtr[] buffer;

        public int buffer_size;

        /// <summary>
        /// Five per-slot sizes, one for each slot of the buffer array above.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] buffers_size;

        public int image_width;
        public int image_height;
        public int image_depth;
        public int image_count;

        /// <summary>
        /// Five timestamps, one for each slot of the buffer array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public ulong[] time_stamp;

        public int flag_origin_image;
        /// <summary>
        /// A raw native pointer that the marshaler never follows or frees.
        /// </summary>
        public IntPtr buffer_preset;
    };
}
