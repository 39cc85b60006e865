/*
 * Binds the library that the StyleTransfer class drives. Create yields a handle, Init sets the
 * engine and target style, and Run or RunAsync process images. Deinit followed by Destroy releases
 * the handle, after which the class sets its handle to IntPtr.Zero.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeStyleTransfer
    {
        /*--------------- create--------------*/
        [DllImport(Libraries.StyleTransfer, EntryPoint = "style_transfer_create")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Create(out IntPtr handle);

        /*--------------- init--------------*/
        [DllImport(Libraries.StyleTransfer, EntryPoint = "style_transfer_init")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Init(IntPtr handle, Tizen.TV.Multimedia.Aifw.Core.StyleTransferEngine engine, Tizen.TV.Multimedia.Aifw.Core.StyleTransferTargetStyle style);

        /// <summary>
        /// The handle parameter is named player here. Results go to a StyleTransferResult callback
        /// with an output array and its count, and the delegate must stay reachable until the
        /// callback fires.
        /// </summary>
        [DllImport(Libraries.StyleTransfer, EntryPoint = "style_transfer_run_async")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult RunAsync(IntPtr player, IntPtr input_rgb, int nb_inputs, StyleTransferResult callback, IntPtr userdata = default(IntPtr));
        
        /// <summary>
        /// StyleTransfer.Run_ passes nb_inputs as 1 and throws unless nb_output is 1 and outputs is
        /// non-zero.
        /// </summary>
        [DllImport(Libraries.StyleTransfer, EntryPoint = "style_transfer_run")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Run(IntPtr handle, IntPtr input_rgb, int nb_inputs, out IntPtr outputs, out int nb_output);

        /*--------------- deinit  / destroy--------------*/
        [DllImport(Libraries.StyleTransfer, EntryPoint = "style_transfer_deinit")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Deinit(IntPtr player);

        [DllImport(Libraries.StyleTransfer, EntryPoint = "style_transfer_destroy")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Destroy(IntPtr player);
    }
}
