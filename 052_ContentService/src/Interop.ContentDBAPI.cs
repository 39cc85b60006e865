using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    /// <summary>
    /// Provides the native function to manage the preview metadata.
    /// </summary>
    internal static class ContentDBAPI
    {
        /// <summary>
        /// Get preview metadata
        /// </summary>
        /// <param name="packageName">The preview package name</param>
        /// <returns>preview metdata of the package</returns>
        [DllImport(Libraries.ContentDBAPI, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "get_preview_metadata")]
        internal static extern IntPtr GetPreviewMetadata(string packageName);

        /// <summary>
        /// Free allocated json data
        /// </summary>
        /// <param name="jsonPtr">The json pointer</param>
        /// <returns>true if the request is successful, false otherwise</returns>
        [DllImport(Libraries.ContentDBAPI, EntryPoint = "finalize_json_bytes")]
        internal static extern bool FinalizeNativeJson(IntPtr jsonPtr);

        /// <summary>
        /// Set preview metadata
        /// If the previous metadata is existed, update the new metadata
        /// Otherwise create the new preview metadata
        /// </summary>
        /// <param name="jsonStr">preview metadata</param>
        /// <param name="packageName">package name of the content provider(service).</param>
        /// <return>true if the request is successful, false otherwise</return>
        [DllImport(Libraries.ContentDBAPI,CallingConvention =CallingConvention.Cdecl,CharSet =CharSet.Ansi,EntryPoint="set_preview_metadata")]
        internal static extern bool SetPreviewMetadata(string jsonStr, string packageName);
    }
}
