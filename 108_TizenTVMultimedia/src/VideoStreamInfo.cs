using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Native VideoStreamInfo for ES.
    /// Implementation must match native interface VideoStreamInfo.
    /// </summary>
    [Description("@So : libesplusplayer.so@Function : get_size_of_esplusplayer_video_stream_info")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativeVideoStreamInfo
    {
        /// <summary>
        /// Codec data of current stream.
        /// </summary>
        public IntPtr codecData;

        /// <summary>
        /// Codec data size of current stream.
        /// </summary>
        public uint codecDataLength;

        /// <summary>
        /// Mime type of stream.
        /// </summary>
        public VideoMimeType mimeType;

        /// <summary>
        /// Frame width of video to be decoded in pixel.
        /// </summary>
        public uint width;

        /// <summary>
        /// Frame height of video to be decoded in pixel.
        /// </summary>
        public uint height;

        /// <summary>
        /// Resizable max frame width of video to be decoded in pixel.
        /// </summary>
        public uint maxWidth;

        /// <summary>
        /// Resizable max frame height of video to be decoded in pixel.
        /// </summary>
        public uint maxHeight;

        /// <summary>
        /// Framerate numerator.
        /// </summary>
        public uint framerateNum;

        /// <summary>
        /// Framerate denominator.
        /// </summary>
        public uint framerateDen;
    }
}
