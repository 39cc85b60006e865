using System;
using System.ComponentModel;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// The ImageEnhancementType Type
    /// </summary>
    public enum ImageEnhancementType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// aie (Aalysis Image Enhancement) provides image quality enhancement based on image anlysis.
        /// This can be used to improve the image quality of normal images.
        /// </summary>
        Aie = 1,

        /// <summary>
        /// aisr (Aalysis Image Super-Resolution) provides image quality enhancement based image anlysis upscaling the resolution of the image.
        /// </summary>
        [Obsolete("Deprecated since 8.8.0. Do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        Aisr = 2,
    }
}
