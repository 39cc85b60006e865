using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Native AudioStreamInfo for ES.
    /// Implementation must match native interface AudioStreamInfo.
    /// </summary>
    [Description("@So : libesplusplayer.so@Function : get_size_of_esplusplayer_audio_stream_info")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativeAudioStreamInfo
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
        public AudioMimeType mimeType;

        /// <summary>
        /// Bitrate of stream.
        /// </summary>
        public uint bitrate;

        /// <summary>
        /// Number of channels.
        /// </summary>
        public uint channels;

        /// <summary>
        /// Audio sample rate.
        /// </summary>
        public uint sampleRate;
    }
}
