using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Tizen.TV.Service.PhotoAnalysis
{
    /// <summary>
    /// Base data structure to store InputImageList.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    [StructLayout(LayoutKind.Sequential)]
    public struct InputImageList
    {
        /// <summary>
        /// Number of image list
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int Cnt;
        /// <summary>
        /// List of ImagePath
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=15)]
        public ImagePath[] Path;
        /// <summary>
        /// Screen width
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int ScreenWidth;
        /// <summary>
        /// Screen height
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int ScreenHeight;

    };

    /// <summary>
    /// Base data structure to store photo rectangle
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    [StructLayout(LayoutKind.Sequential)]
    public struct PhotoRect
    {
        /// <summary>
        /// Start point X 
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int Sx;
        /// <summary>
        /// Start point Y
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int Sy;
        /// <summary>
        /// Width
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int Width;
        /// <summary>
        /// Height
        /// </summary>
        /// <since_tizen> 5 </since_tizen> 
        public int Height;

    } ;

    /// <summary>
    /// Base data structure to store ResultLayout
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    [StructLayout(LayoutKind.Sequential)]
    public struct ResultLayout
    {
        
        /// <summary>
        /// Number of Image path
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int Cnt;

        /// <summary>
        /// List of ImagePath
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=15)] 
        public ImagePath[] Path;

        /// <summary>
        /// List of ImagePos
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=15)] 
        public ImagePos[] Pos;
    } ;

    /// <summary>
    /// Base data sturucture to store TypeResultInfo
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    [StructLayout(LayoutKind.Sequential)]
    public struct TypeResultInfo
    {
        /// <summary>
        /// Array of order
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=8)]
        public int[] Order;
        /// <summary>
        /// Array of Start Point X [BACK_GROUND +10 : EMPTY = -10 : other is original number(0 ~ )]
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=8)]
        public int[] Sx;
        /// <summary>
        /// Array of start point Y
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=8)]
        public int[] Sy;
        /// <summary>
        /// Array of width
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=8)]
        public int[] Width;
        /// <summary>
        /// Array of height
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=8)]
        public int[] Height;
    } ;
}
