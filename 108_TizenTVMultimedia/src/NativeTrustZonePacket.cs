using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Native ESTzPacket struct containing handle of encrypted packet for trust zone.
    /// Implementation must match native interface ESTzPacket.
    /// </summary>
    [Description("@So : libesplusplayer.so@Function : get_size_of_esplusplayer_es_tz_packet")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativeTrustZonePacket
    {
        /// <summary>
        /// Stream type of buffer.
        /// </summary>
        public StreamType type;

        /// <summary>
        /// A handle of memory.
        /// </summary>
        public uint handle;

        /// <summary>
        /// A buffer size.
        /// </summary>
        public uint handleSize;

        /// <summary>
        /// PTS of buffer.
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
    }
}
