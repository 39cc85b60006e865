/*
 * Binds the image enhancement library with the same create, init, run, deinit and destroy shape as
 * the other vision modules. Run takes nb_inputs NativeRgbData entries and a float scale_factor,
 * and returns an outputs pointer with nb_output; that pointer-and-count pair matches
 * NativeCommon.DeleteNativeRgbData.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeImageEnhancement
    {
        /*--------------- create--------------*/
        [DllImport(Libraries.ImageEnhancement, EntryPoint = "image_enhancement_create")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Create(out System.IntPtr handle);

        /*--------------- init--------------*/
        [DllImport(Libraries.ImageEnhancement, EntryPoint = "image_enhancement_init")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Init(System.IntPtr handle, Tizen.TV.Multimedia.Aifw.Core.ImageEnhancementType type);

        /*--------------- run--------------*/
        [DllImport(Libraries.ImageEnhancement, EntryPoint = "image_enhancement_run")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Run(System.IntPtr handle, System.IntPtr input_rgb, int nb_inputs, float scale_factor, out System.IntPtr outputs, out int nb_output);

        /// <summary>
        /// Deinit and Destroy both take the handle from Create, and each reports success or failure
        /// as an AifwCoreResult.
        /// </summary>
        [DllImport(Libraries.ImageEnhancement, EntryPoint = "image_enhancement_deinit")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Deinit(System.IntPtr handle);

        [DllImport(Libraries.ImageEnhancement, EntryPoint = "image_enhancement_destroy")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Destroy(System.IntPtr handle);
    }
}
