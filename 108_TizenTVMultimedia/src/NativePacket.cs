using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Native ESPacket for ES.
    /// Implementation must match native interface ESPacket.
    /// </summary>
    [Description("@So : libesplusplayer.so@Function : get_size_of_esplusplayer_es_packet")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativePacket
    {
        /// <summary>
        /// Stream type of buffer.
        /// </summary>
        public StreamType type;

        /// <summary>
        /// Buffer address of memory.
        /// </summary>
        public IntPtr buffer;

        /// <summary>
        /// Buffer size.
        /// </summary>
        public uint bufferSize;

        /// <summary>
        /// Pts of buffer.
        /// </summary>
        public ulong pts;

        /// <summary>
        /// Duration of buffer.
        /// </summary>
        public ulong duration;

        /// <summary>
        /// A pointer to MatroskaColorInfo struct.
        /// MatroskaColorInfo struct will have details about buffer.
        /// </summary>
        public IntPtr matroskaColorInfo;

        /// <summary>
        /// A size of hdr10+ Dynamic metadata.
        /// It is used only with supporting H265 codec.
        /// </summary>
        public uint hdr10pMetadataSize;

        /// <summary>
        /// A pointer to hdr10+ Dynamic metadata.
        /// </summary>
        public IntPtr hdr10pMetadata;
    }
}
