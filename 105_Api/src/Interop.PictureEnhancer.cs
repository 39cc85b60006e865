/*
 * P/Invoke bindings to the native picture enhancer, which turns an image file into another file in
 * the mode chosen at Init. Create, Init, RunFile, Deinit and Destroy share one handle, named
 * player in the later calls.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Multimedia.Aifw.Api;

internal static partial class Interop
{
    internal static partial class NativePictureEnhancer
    {
        [DllImport(Libraries.PictureEnhancer, EntryPoint = "picture_enhancer_create", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Create(out IntPtr handle);
        
        /// <summary>
        /// type is passed as an int: 1 selects OneToOneEnhancement and 2 selects DynamicPhoto.
        /// </summary>
        [DllImport(Libraries.PictureEnhancer, EntryPoint = "picture_enhancer_init", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Init(IntPtr handle, PictureEnhancerType type);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ResultCallback(IntPtr output, int nb_output, IntPtr userData);
        
        /// <summary>
        /// Both paths are marshaled as narrow, null-terminated strings through LPStr.
        /// </summary>
        [DllImport(Libraries.PictureEnhancer, EntryPoint = "picture_enhancer_run_file_in_out", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult RunFile(IntPtr player, [MarshalAs(UnmanagedType.LPStr)] string src_file, [MarshalAs(UnmanagedType.LPStr)] string dest_file);
        
        [DllImport(Libraries.PictureEnhancer, EntryPoint = "picture_enhancer_deinit", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Deinit(IntPtr player);
        
        /// <summary>
        /// The handle is passed by reference, so native code may write back to the caller's
        /// variable.
        /// </summary>
        [DllImport(Libraries.PictureEnhancer, EntryPoint = "picture_enhancer_destroy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Destroy(out IntPtr player);
    }
}
