namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The type of audio mime for audio ouput.
    /// </summary>
    public enum AudioMimeType
    {
        /// <summary>
        /// Unknown type means only pcm audio datas. [in pcm mode only]
        /// </summary>
        Unknown,

        /// <summary>
        /// AAC[MPEG2-part7] format. 
        /// </summary>
        Aac,

        /// <summary>
        /// MPEG audio layer 2 format.
        /// </summary>
        Mp2,

        /// <summary>
        /// MPEG audio layer 3 format.
        /// </summary>
        Mp3,

        /// <summary>
        /// AC-3[aka. Dolby Digital] format.
        /// </summary>
        Ac3,

        /// <summary>
        /// E-AC-3[aka. Dolby Digital plus] format.
        /// </summary>
        Eac3,

        /// <summary>
        /// Ogg Vorbis format.
        /// </summary>
        Vorbis,

        /// <summary>
        /// OPUS format.
        /// </summary>
        Opus,

        /// <summary>
        /// PCM 16bit signed little-endian
        /// </summary>
        PcmS16le,

        /// <summary>
        /// PCM 16bit signed big-endian
        /// </summary>
        PcmS16be,

        /// <summary>
        /// PCM 16bit unsigned little-endian
        /// </summary>
        PcmU16le,

        /// <summary>
        /// PCM 16bit unsigned big-endian
        /// </summary>
        PcmU16be,

        /// <summary>
        /// PCM 24bit signed little-endian
        /// </summary>
        PcmS24le,

        /// <summary>
        /// PCM 24bit signed big-endian
        /// </summary>
        PcmS24be,

        /// <summary>
        /// PCM 24bit unsigned little-endian
        /// </summary>
        PcmU24le,

        /// <summary>
        /// PCM 24bit unsigned big-endian
        /// </summary>
        PcmU24be,

        /// <summary>
        /// PCM 32bit signed little-endian
        /// </summary>
        PcmS32le,

        /// <summary>
        /// PCM 32bit signed big-endian
        /// </summary>
        PcmS32be,

        /// <summary>
        /// PCM 32bit unsigned little-endian
        /// </summary>
        PcmU32le,

        /// <summary>
        /// PCM 32bit unsigned big-endian
        /// </summary>
        PcmU32be
    }
}
