using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Tizen.TV.Service.PhotoAnalysis.Interop
{
    internal partial class Interop
    {
        /// <summary>
        /// Init and Run both bind to the same native library by absolute path. Loading fails if the
        /// file is missing.
        /// </summary>
        public static class PhotoAnalysisApi
        {
            /// <summary>
            /// Interface for initialize face_analysis_module
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            [DllImport("/usr/lib/liblib-photo-analysis.so", CallingConvention = CallingConvention.Cdecl,EntryPoint = "PhotoAnalysis_Init")]
            public static extern void Init();

            /// <summary>
            /// Interface to photo analysis
            /// </summary>
            /// <param name="in_imageList">Image List</param>
            /// <param name="in_photoTemplate">Array of Photo Rectangle</param>
            /// <param name="crop_list">Output Crop List</param>
            /// <param name="cnt">Array length</param>
            /// <since_tizen> 5 </since_tizen>
            [DllImport("/usr/lib/liblib-photo-analysis.so", CallingConvention = CallingConvention.Cdecl,EntryPoint = "PhotoAnalysis_Run")]
            public static extern void Run(string[] in_imageList, PhotoRect[] in_photoTemplate, ref TypeResultInfo crop_list, int cnt);
        }
    }
}
