/*
 * Copies a managed image into unmanaged memory and wraps it in a NativeRgbData struct for the
 * native calls. The caller allocates the pixel buffer first and passes its pointer to
 * CreateNativeRgbData. It must then free both blocks with Marshal.FreeHGlobal, as
 * StyleTransfer.Run_ does.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia.Aifw.Core
{
    internal static class ImageUtility
    {
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Core";

        internal static IntPtr CreateNativeBuffer(byte[] input_buffer, int buffersize, int width, int height, int channel)
        {
            Log.Info(LogTag, $"buffersize: " + string.Format("{0}",buffersize));
            Log.Info(LogTag, $"width: " + string.Format("{0}",width));
            Log.Info(LogTag, $"height: " + string.Format("{0}",height));
            Log.Info(LogTag, $"channel: " + string.Format("{0}",channel));

            if (input_buffer == null)
            {
                throw new InvalidOperationException("image buffer is null");
            }

            // Zero or negative sizes are rejected before anything is allocated; channel is not
            // checked.
            if ((width <= 0 || height <= 0) || buffersize <= 0)
            {
                throw new InvalidOperationException("Invalid width, height or buffer size ");
            }

            IntPtr native_buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(buffersize);
            // Exactly buffersize bytes are copied, so input_buffer must hold at least that many or
            // Marshal.Copy throws.
            Marshal.Copy(input_buffer, 0, native_buffer, buffersize);

            return native_buffer;
        }

        internal static IntPtr CreateNativeRgbData(IntPtr native_rgb_buffer, int width, int height, int channel)
        {
            Interop.NativeRgbData rgbData;
            rgbData.buffer = native_rgb_buffer;
            rgbData.width = width;
            rgbData.height = height;
            rgbData.channel = channel;

            // Only the buffer pointer is stored in the struct, not the pixels; fDeleteOld is false
            // because the new block holds nothing to free.
            IntPtr native_rgb = Marshal.AllocHGlobal(Marshal.SizeOf(rgbData));
            Marshal.StructureToPtr(rgbData, native_rgb, false);

            return native_rgb;
        }
    }
}
