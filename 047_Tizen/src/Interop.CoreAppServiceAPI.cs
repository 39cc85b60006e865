/*
 * Declares the native entry points for subtitle and audio track information: two calls return list
 * sizes and four take an index into those lists. The audio-encoding and subtitle-mode calls
 * declare Cdecl and marshal their int results straight into the enums of ServiceEncodingType; the
 * other four return plain ints.
 */
using System.Runtime.InteropServices;
using ServiceEncodingType;

internal static class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// An absolute path, so the loader opens exactly this file rather than searching the
        /// library paths.
        /// </summary>
        public const string CapiCoreAppAPI = "/usr/lib/libcoreapp-api.so";
    }

    internal static class CoreAppServiceAPI
    {
        [DllImport(Libraries.CapiCoreAppAPI, EntryPoint = "get_size_of_subtitle_list")]
        internal static extern int get_size_of_subtitle_list();

        [DllImport(Libraries.CapiCoreAppAPI, EntryPoint = "get_size_of_audio_list")]
        internal static extern int get_size_of_audio_list();

        [DllImport(Libraries.CapiCoreAppAPI, EntryPoint = "get_subtitle_language_code_for_index")]
        internal static extern int get_subtitle_language_code_for_index(int index);

        [DllImport(Libraries.CapiCoreAppAPI, EntryPoint = "get_audio_language_code_for_index")]
        internal static extern int get_audio_language_code_for_index(int index);

        [DllImport(Libraries.CapiCoreAppAPI, CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_audio_encoding_for_index")]
        internal static extern AudioEncoding get_audio_encoding_for_index(int index);

        [DllImport(Libraries.CapiCoreAppAPI, CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_subtitle_mode_for_index")]
        internal static extern SubtitleMode get_subtitle_mode_for_index(int index);
    }
}
