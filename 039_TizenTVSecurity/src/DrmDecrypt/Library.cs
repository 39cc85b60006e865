using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Security.DrmDecrypt
{
    /// <summary>
    /// Internal Library class 
    /// </summary>
    internal class Library
    {
        /// <summary>
        /// Native library path constant for the DRM decrypt wrapper.
        /// </summary>
        internal const string Name = "/usr/lib/libdrmdecrypt.so.0";
    }
}
