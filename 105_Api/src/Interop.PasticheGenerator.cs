/*
 * P/Invoke bindings to the native pastiche generator, which reads an input image file and writes
 * the result to an output file. Create returns a handle. Init selects an engine and a target
 * style, Run processes files, and Deinit and Destroy end the handle's use.
 */
using System.Runtime.InteropServices;
using Tizen.TV.Multimedia.Aifw.Api;
using System;

internal static partial class Interop
{
    internal static partial class NativePasticheGenerator
    {
        [DllImport(Libraries.PasticheGenerator, EntryPoint = "pastiche_generator_create", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Create(out IntPtr handle);

        /// <summary>
        /// Both enums are passed as their int values, for example Johnson is 1 and Ink is 3.
        /// </summary>
        [DllImport(Libraries.PasticheGenerator, EntryPoint = "pastiche_generator_init", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Init(IntPtr handle, PasticheGeneratorEngine engine, PasticheGeneratorTargetStyle style);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ResultCallback(IntPtr output, int nb_output, IntPtr userData);

        [DllImport(Libraries.PasticheGenerator, EntryPoint = "pastiche_generator_run_file_in_out", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Run(IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string input_file, [MarshalAs(UnmanagedType.LPStr)] string output_file);

        /// <summary>
        /// This Run overload binds a different export that also takes a destination width and
        /// height.
        /// </summary>
        [DllImport(Libraries.PasticheGenerator, EntryPoint = "pastiche_generator_run_resized_file_in_out", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Run(IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string input_file, [MarshalAs(UnmanagedType.LPStr)] string output_file, int dst_width, int dst_height);

        [DllImport(Libraries.PasticheGenerator, EntryPoint = "pastiche_generator_deinit", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Deinit(IntPtr handle);

        /// <summary>
        /// The handle is passed by reference, so native code receives the address of the caller's
        /// variable and can write to it.
        /// </summary>
        [DllImport(Libraries.PasticheGenerator, EntryPoint = "pastiche_generator_destroy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Destroy(out IntPtr handle);
    }
}
