using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Native DRMInfo for ES.
    /// Implementation must match native DRMInfo.
    /// </summary>
    [Description("@So : libesplusplayer.so@Function : get_size_of_esplusplayer_drm_info")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativeDRMInfo
    {
        /// <summary>
        /// Javascript-based handle to DRM instance.
        /// Must be >0.
        /// </summary>
        public int handle;

        /// <summary>
        /// Identifies the block cipher algorithm.
        /// The value ES_CIPHER_ALGORITHM_AES_CTR indicates that only the cipher phase is used.
        /// </summary>
        public DRMESCipherAlgorithm algorithm;

        /// <summary>
        /// Identifies the media codec format.
        /// Keyframe detection is needed for ES_MEDIA_FORMAT_H264 and ES_MEDIA_FORMAT_H265.
        /// </summary>
        public DRMESMediaFormat format;

        /// <summary>
        /// Selects the current processing phase.
        /// </summary>
        public DRMESCipherPhase phase;

        /// <summary>
        /// The base address of the buffer containing a unique ID for each decryption envelope.
        /// </summary>
        public IntPtr kid;

        /// <summary>
        /// The size of the buffer in bytes containing a unique ID for each decryption envelope.
        /// </summary>
        public uint kidLength;

        /// <summary>
        /// The base address of the buffer containing a unique ID for each initialization vector.
        /// </summary>
        public IntPtr iv;

        /// <summary>
        /// The size of the buffer in bytes containing a unique ID for each initialization vector.
        /// </summary>
        public uint ivLength;

        /// <summary>
        /// The base address of the pointer containing slice information.
        /// Offsets are located at intervals of 3 addresses in buffer.
        /// The first address is the size of unencrypted units,
        /// the second is the size of encrypted units, and the third is the buffer type(inbuffer or outbuffer) that needs to be replaced.
        /// ex) buffer 0x00001000 0x10000000 1, 0x00000005 0x00000080 1, 0x00000005 0x00001000 2, …
        /// </summary>
        public IntPtr subData;

        /// <summary>
        /// The base address of the buffer that contains slice offset and size information.
        /// </summary>
        public IntPtr splitOffsets;

        /// <summary>
        /// Whether out buffer is to be used or not.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool useOutBuffer;

        /// <summary>
        /// Indicates whether the pattern is to be used or not.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool usePattern;

        /// <summary>
        /// The size of crypted byte block in one pattern.
        /// </summary>
        public uint cryptByteBlock;

        /// <summary>
        /// The size of skipped byte block in one pattern.
        /// </summary>
        public uint skipByteBlock;
    }
}
