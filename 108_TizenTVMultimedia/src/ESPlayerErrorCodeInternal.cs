/*
 * Numeric result codes used by the player. ErrorType repeats these values member by member under
 * the same names, so a code can be turned into an ErrorType by parsing its name.
 */
namespace Tizen.TV.Multimedia
{
    internal enum ESPlayerErrorCodeInternal
    {
        TizenErrorPlayer = -0x01940000,

        /// <summary>
        /// The base has its low 16 bits clear, so OR acts like addition here. ESPlayerErrorClass is
        /// -0x01940000 + 0x20, and SeekFailed (| 0x01) is -0x01940000 + 0x21.
        /// </summary>
        ESPlayerErrorClass = TizenErrorPlayer | 0x20,

        /// <summary>
        /// The 0x1000 bit keeps custom codes apart from the 0x20 class, so DRMExpired (0x20 | 0x08)
        /// and NotSupportedFormat (0x1000 | 0x08) get different values.
        /// </summary>
        ESPlayerCustomErrorClass = TizenErrorPlayer | 0x1000,

        None = 0,

        OutOfMemory = -12,

        PermissionDenied = -13,

        InvalidParameter = -22,

        InvalidOperator = -38,

        SeekFailed = ESPlayerErrorClass | 0x01,

        InvalidState = ESPlayerErrorClass | 0x02,

        BufferSpace = -105,

        NotSupportedAudioCodec = ESPlayerErrorClass | 0x0E,

        NotSupportedVideoCodec = ESPlayerErrorClass | 0x0F,

        NotSupportedFile = ESPlayerErrorClass | 0x03,

        ConnectionFailed = ESPlayerErrorClass | 0x06,

        DRMExpired = ESPlayerErrorClass | 0x08,

        DRMNoLicense = ESPlayerErrorClass | 0x09,

        DRMFutureUse = ESPlayerErrorClass | 0x0A,

        NotPermitted = ESPlayerErrorClass | 0x0B,

        ResourceLimit = ESPlayerErrorClass | 0x0C,

        DRMDecryptionFailed = ESPlayerCustomErrorClass | 0x05,

        NotSupportedFormat = ESPlayerCustomErrorClass | 0x08,

        Unknown = ESPlayerCustomErrorClass | 0x09,
    }
}
