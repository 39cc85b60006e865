using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Tizen.TV.Service.PhotoAnalysis.Interop
{
    internal partial class Interop
    {
        /// <summary>
        /// Uses the same native library as PhotoAnalysisApi, but has no initialization entry of its
        /// own.
        /// </summary>
        public static class AutoLayoutApi
        {
            /// <summary>
            /// Interface to run auto layout
            /// </summary>
            /// <param name="in_imageList">Input Image List</param>
            /// <param name="is_shuffle">shuffle</param>
            /// <param name="out_result">Output Result</param>
            /// <since_tizen> 5 </since_tizen>
           [DllImport("/usr/lib/liblib-photo-analysis.so", CallingConvention = CallingConvention.Cdecl, EntryPoint = "AutoLayout_Run")]
            public static extern void Run(ref InputImageList in_imageList, int is_shuffle, ref ResultLayout out_result);
        }
    }
}
