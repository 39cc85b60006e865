using System.Runtime.InteropServices;

namespace  Tizen.TV.Service.PhotoAnalysis
{
    /// <summary>
    /// Base data structur for ImagePath list.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    [StructLayout(LayoutKind.Sequential)]
    public struct ImagePath
    {
        /// <summary>
        /// Image Path string
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
        public string Str;
    } ;
}
