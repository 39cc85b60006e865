/*
 * Binds the native display-capture library: asynchronous and synchronous capture requests for an
 * app type, mode, size and app strings, plus a synchronous capture to file.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    /// <summary>
    /// The to-file call takes one raw pointer to request data laid out in native memory.
    /// </summary>
    internal static class Capture
    {
        // Capture
        [DllImport(Libraries.Capture)]
        public static extern int dc_request_capture(Tizen.TV.System.Capture.AppType appType, Tizen.TV.System.Capture.CaptureMode captureMode, int width, int height, string appID, string appInfo);

        // Capture Sync
        [DllImport(Libraries.Capture)]
        public static extern int dc_request_capture_sync(Tizen.TV.System.Capture.AppType appType, Tizen.TV.System.Capture.CaptureMode captureMode, int width, int height, string appID, string appInfo);

        // Capture to File
        [DllImport(Libraries.Capture, EntryPoint = "dc_request_capture_to_file_sync")]
        public static extern int dc_request_capture_to_file_sync(IntPtr requestedCaptureData);
    }
}
